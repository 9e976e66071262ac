using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Stock of one part number: its stock locations, the parts in preparation and the potential
    /// returns from the manufacturer.
    /// </summary>
    public partial class PNStockView : FormTemplate
    {
        #region Variable
        /// <summary>
        /// The connected data base.
        /// </summary>
        ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Add helping method for data request and work
        /// </summary>
        RequestSimplifier m_RequestSimplifier;
        /// <summary>
        /// Button area for the part selection
        /// </summary>
        CreateButtonArea m_BtnAreaSelect;
        /// <summary>
        /// Button area at the bottom of the form
        /// </summary>
        CreateButtonArea m_BtnAreaBottom;
        /// <summary>
        /// Gets the part number shown, kept in the title label.
        /// </summary>
        public string m_strPartNumberSelected
        {
            get { return m_lbTitlePN.Text; }
        }
        /// <summary>
        /// Gets the case of the part number shown.
        /// </summary>
        public string m_CurrentCase
        {
            get { return m_RequestSimplifier.DataPartNumber(m_strPartNumberSelected, "Case"); }
        }
        /// <summary>
        /// Run on a double click on the case picture; read at click time, so it can be set after
        /// the constructor.
        /// </summary>
        public Action m_ActDClickPicture = () => { };
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PNStockView"/> class.
        /// </summary>
        /// <param name="x_DataBase">The data base.</param>
        /// <param name="x_strPartNumber">The part number shown.</param>
        /// <param name="x_ParamsStock">The list of the stock locations ($CurrentPN).</param>
        /// <param name="x_ParamsInPrep">The list of the parts in preparation ($CurrentPN).</param>
        /// <param name="x_ParamsPotRet">The list of the potential returns ($CurrentPN).</param>
        /// <param name="x_BtnBottom">The buttons at the bottom of the form.</param>
        /// <param name="x_BtnSelect">The previous / next / first / last buttons.</param>
        /// <param name="x_ActSqlList">The actions on the stock location list.</param>
        public PNStockView(ManageDataBase x_DataBase, string x_strPartNumber, SqlListParameters x_ParamsStock, SqlListParameters x_ParamsInPrep, SqlListParameters x_ParamsPotRet,
                                List<MainForm.STParamsButton> x_BtnBottom, List<MainForm.STParamsButton> x_BtnSelect, ActionSQlList x_ActSqlList)
        {
            InitializeComponent();
            m_ConnectedDataBase = x_DataBase;
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            m_lbTitlePN.Text = x_strPartNumber;

            m_BtnAreaSelect = new CreateButtonArea(m_PanelBtnSelect);
            m_BtnAreaSelect.m_iBtnPerCol = 2;
            m_BtnAreaSelect.m_iWidthButton = 100;
            m_BtnAreaSelect.m_PaddingVertical = 5;
            m_BtnAreaSelect.m_PaddingHorizontal = 10;
            m_BtnAreaSelect.CreateButton(4);
            m_BtnAreaSelect.ChangeParameter(x_BtnSelect);
            m_PanelBtnSelect.Size = m_BtnAreaSelect.GetSize();

            m_BtnAreaBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnAreaBottom.m_iBtnPerCol = 1;
            m_BtnAreaBottom.m_iWidthButton = 130;
            m_BtnAreaBottom.CreateButton(4);
            m_BtnAreaBottom.ChangeParameter(x_BtnBottom);
            m_PanelBtnBottom.Size = m_BtnAreaBottom.GetSize();

            // "$CurrentPN" in the three lists is replaced by the part number, so they show only
            // that part.
            m_SqlListStock.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListStock.m_Params = Utils.ChangeSqlListParameters(x_ParamsStock, InitDictionnaryWildChar()).SqlList;
            m_SqlListStock.m_ActionOnList = x_ActSqlList;
            m_SqlListInPrep.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListInPrep.m_Params = Utils.ChangeSqlListParameters(x_ParamsInPrep, InitDictionnaryWildChar()).SqlList;
            m_SqlListPotRet.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListPotRet.m_Params = Utils.ChangeSqlListParameters(x_ParamsPotRet, InitDictionnaryWildChar()).SqlList;

            m_CasePicture.DoubleClick += (sender, e) => { m_ActDClickPicture(); };

            // Shown before the lists are filled, so the caller finds the form as soon as the
            // constructor returns.
            Show();
            RefreshAll();
        }

        private Dictionary<string, string> InitDictionnaryWildChar()
        {
            Dictionary<string, string> dicReturnDic = new Dictionary<string, string>();
            dicReturnDic.Add("$CurrentPN", m_strPartNumberSelected);

            return dicReturnDic;
        }

        /// <summary>
        /// Reads the three lists and the case picture again, then lays the form out.
        /// </summary>
        public void RefreshAll()
        {
            m_SqlListStock.RefreshData();
            m_SqlListInPrep.RefreshData();
            m_SqlListPotRet.RefreshData();

            m_CasePicture.ImageLocation = m_RequestSimplifier.PathImageCasePN(m_strPartNumberSelected);
            // An empty path means no image exists for the case, so the error image is shown in its
            // place.
            if (m_CasePicture.ImageLocation == "")
            {
                m_CasePicture.Image = m_CasePicture.ErrorImage;
            }

            ResizeComponents();
        }

        /// <summary>
        /// Gets the value of a column in the selected stock location.
        /// </summary>
        /// <param name="x_strColumn">The column, e.g. "ID".</param>
        /// <returns>The value, or null when no row is selected.</returns>
        public string GetInfoSelected(string x_strColumn)
        {
            return m_SqlListStock.GetData(x_strColumn);
        }

        /// <summary>
        /// Places each control under the one above it, so the lists must be filled first.
        /// </summary>
        private void ResizeComponents()
        {
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePN.Size.Width) / 2, 0);
            m_lbTitlePN.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePN.Size.Height) / 2);

            m_CasePicture.Location = new Point(Size.Width - m_CasePicture.Size.Width - 20, 0);
            m_PanelBtnSelect.Location = new Point(Size.Width - m_PanelBtnSelect.Size.Width - 20, m_CasePicture.Location.Y + m_CasePicture.Size.Height);

            m_lbStock.Location = new Point(0, m_PanelBtnSelect.Location.Y + m_PanelBtnSelect.Size.Height);
            m_SqlListStock.Location = new Point(0, m_lbStock.Location.Y + m_lbStock.Size.Height);
            m_SqlListStock.AdjustSize(new Size(Size.Width, 200));

            m_lbInPrep.Location = new Point(0, m_SqlListStock.Location.Y + m_SqlListStock.Size.Height);
            m_SqlListInPrep.Location = new Point(0, m_lbInPrep.Location.Y + m_lbInPrep.Size.Height);
            m_SqlListInPrep.AdjustSize(new Size(Size.Width, 150));

            m_lbPotRet.Location = new Point(0, m_SqlListInPrep.Location.Y + m_SqlListInPrep.Size.Height);
            m_SqlListPotRet.Location = new Point(0, m_lbPotRet.Location.Y + m_lbPotRet.Size.Height);
            m_SqlListPotRet.AdjustSize(new Size(Size.Width, 150));

            m_PanelBtnBottom.Location = new Point(0, m_SqlListPotRet.Location.Y + m_SqlListPotRet.Size.Height);
        }
    }
}
