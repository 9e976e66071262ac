using System;
using System.Collections.Generic;
using GUI;
using static EPDB_GalbelorPartDataBase.MainForm;
using Tools;


namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// This class contains all the finelds needed to create the tabpages
    /// </summary>
    public class ParamsTab
    {
        /// <summary>
        /// Parameters about the filter component 
        /// </summary>
        public FilterParameters x_ParamsFilter { get; set; }

        /// <summary>
        /// Parameters about the sqllist / smartsqllist component 
        /// </summary>
        public SqlListParameters x_ParamsSqlList { get; set; }

        /// <summary>
        /// Name displayed on the title of tabpage
        /// </summary>
        public string m_strTabTitle { get; set; } = "Not inizialized";

        /// <summary>
        /// Title displayed on tabpage
        /// </summary>
        public string m_strTitle { get; set; } = "Not inizialized";

        /// <summary>
        /// Parameters for buttons on top 
        /// </summary>
        public List<STParamsButton> m_ParamsButton { get; set; }

        /// <summary>
        /// Number of button on top of tabpage
        /// </summary>
        public int m_iNbButton { get; set; } = 0;

        /// <summary>
        /// Option of radio button
        /// </summary>
        public string[] m_strOption { get; set; }  // radiobutton to choose between footprint / is part

        /// <summary>
        /// Action to call when a refresh has to be done (can refer to a procedure in mainform)
        /// </summary>
        public Action m_Refresh = () => { };

        /// <summary>
        /// Action used when state is changed
        /// </summary>
        public Action m_ActRadioButtonChanged = () => { };


    }
}
