/*
 * Builds ParamsTab objects for the PN, MPN, Case and PCBA tabs. Each method sets a fixed button
 * count and the tab titles, and passes the caller's filter parameters, SQL list parameters and
 * button parameter list through unchanged. Each one wraps x_Refresh in a lambda, so the caller's
 * action runs every time the tab calls m_Refresh. The methods share no state and can be called in
 * any order.
 */
using Tools;
using System.Windows.Forms;
using System;
using System.Collections.Generic;

namespace EPDB_GalbelorPartDataBase
{
    internal class CreateParamsTab
    {
        /// <summary>
        /// The class has no fields, so one instance can build any number of tabs.
        /// </summary>
        public CreateParamsTab()
        {
        }

        /// <summary>Define all the parameters to create PN tabs</summary>
        public ParamsTab ParamsPN(Action x_Refresh, List<MainForm.STParamsButton> x_ActButtonArea, FilterParameters x_FilterParams, SqlListParameters x_SqlListParams, Action x_ActionRadioButtonChanged)
        {
            // Only the PN tab sets m_strOption and m_ActRadioButtonChanged. The other three
            // factories leave both at their defaults. The PN tab has four options, one of which
            // carries a ";Checked" suffix, and 14 buttons.
            return new ParamsTab
            {
                m_Refresh = () =>
                {
                    x_Refresh();
                },
                m_ParamsButton = x_ActButtonArea,
                m_iNbButton = 14,
                m_strTabTitle = "PN",
                m_strTitle = "Find Part Number",
                x_ParamsFilter = x_FilterParams,
                x_ParamsSqlList = x_SqlListParams,
                m_strOption = new string[] { "all", "design;Checked", "stock", "quality" },
                m_ActRadioButtonChanged = x_ActionRadioButtonChanged,
            };
        }

        /// <summary>Define all the parameters to create MPN tabs</summary>
        public ParamsTab ParamsMPN(Action x_Refresh, List<MainForm.STParamsButton> x_ActButtonArea, FilterParameters x_FilterParams, SqlListParameters x_SqlListParams)
        {
            // The MPN tab has 6 buttons and no options or radio-change action.
            return new ParamsTab
            {
                m_Refresh = () =>
                {
                    x_Refresh();
                },
                m_ParamsButton = x_ActButtonArea,
                m_iNbButton = 6,
                m_strTabTitle = "MPN",
                m_strTitle = "Find Manufacturer Part Number",
                x_ParamsFilter = x_FilterParams,
                x_ParamsSqlList = x_SqlListParams,
            };
        }

        /// <summary>Define all the parameters to create Case tabs</summary>
        public ParamsTab ParamsCase(Action x_Refresh, List<MainForm.STParamsButton> x_ActButtonArea, FilterParameters x_FilterParams, SqlListParameters x_SqlListParams)
        {
            // The Case tab has 14 buttons, like PN, but no options.
            return new ParamsTab
            {
                m_Refresh = () =>
                {
                    x_Refresh();
                },
                m_ParamsButton = x_ActButtonArea,
                m_iNbButton = 14,

                m_strTabTitle = "Case",
                m_strTitle = "Find Case",

                x_ParamsFilter = x_FilterParams,
                x_ParamsSqlList = x_SqlListParams
            };
        }

        /// <summary>Define all the parameters to create PCBA tabs</summary>
        public ParamsTab ParamsPCBA(Action x_Refresh, List<MainForm.STParamsButton> x_ActButtonArea, FilterParameters x_FilterParams, SqlListParameters x_SqlListParams)
        {
            // The PCBA tab has 21 buttons, the most of these four tabs.
            return new ParamsTab
            {
                m_Refresh = () =>
                {
                    x_Refresh();
                },
                m_ParamsButton = x_ActButtonArea,
                m_iNbButton = 21,

                m_strTabTitle = "PCBA",
                m_strTitle = "Find PCBA",

                x_ParamsFilter = x_FilterParams,
                x_ParamsSqlList = x_SqlListParams,
            };
        }
    }
}
