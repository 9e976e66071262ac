using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Tools;
using EPDB_GalbelorPartDataBase;

namespace EPDB_GalbelorPartDataBase
{
    public partial class SearchPNinPCBA : FormTemplate
    {
        #region Variable
        /// <summary>
        /// Add helping method for data request and work
        /// </summary>
        Tools.RequestSimplifier m_RequestSimplifier;
        /// <summary>
        /// Gets or sets the connected data base.
        /// </summary>
        /// <value>
        /// The connected data base.
        /// </value>
        public ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Button area for the part selection
        /// </summary>
        CreateButtonArea m_BtnAreaSelect;
        /// <summary>
        /// Button area at the bottom of the form
        /// </summary>
        CreateButtonArea m_BtnAreaBottom;
        /// <summary>
        /// Gets or sets the part number selected.
        /// </summary>
        /// <value>
        /// The part number selected.
        /// </value>
        public string m_strPartNumberSelected
        {
            // The part number is kept only in the title label, so the displayed text and this
            // value can never differ.
            get
            {
                return m_lbTitlePN.Text;
            }
            set
            {
                m_lbTitlePN.Text = value;
            }
        }
        /// <summary>
        /// Gets the current case if it is set
        /// </summary>
        /// <value>
        /// The case.
        /// </value>
        public string m_strCurrentCase
        {
            // Reads the case from the info control, which is only filled after GetData has run.
            get
            {
                return m_InfoCase.m_strCase;
            }
        }
        /// <summary>
        /// Gets the selected PCBA in the smart sql list
        /// </summary>
        /// <value>
        /// The selected PCBA.
        /// </value>
        public string m_strSelectedPCBA
        { get { return m_SmartSqlList.GetData("PCB"); } }
        /// <summary>
        /// The table manager
        /// </summary>
        ManageDataTable m_TableManager = new ManageDataTable();
        /// <summary>
        /// Active if the list is condensed
        /// </summary>
        bool m_IsCondensed = false;
        /// <summary>
        /// Builds the SQL condition on the part number when no filter condition is active.
        /// </summary>
        public MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchPNinPCBA"/> class.
        /// </summary>
        public SearchPNinPCBA()
        {
            // The form is shown before anything is bound, so this constructor is only usable as an
            // empty shell.
            InitializeComponent();
            Show();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchPNinPCBA"/> class.
        /// </summary>
        /// <param name="x_DataBase">The x_ data base.</param>
        /// <param name="x_strPartNumber">The x_ part number.</param>
        /// <param name="x_ParamsSqlList">The x_ params SQL list.</param>
        /// <param name="x_ButtonSelect"></param>
        /// <param name="x_ButtonBottomArea">The x_ button bottom area.</param>
        /// <param name="x_ActionDClicPicture"></param>
        /// <param name="x_ActionSqlList">The x_ action SQL list.</param>
        /// <param name="x_ParamFilter">The x_ parameter filter.</param>
        public SearchPNinPCBA(ManageDataBase x_DataBase, string x_strPartNumber, SqlListParameters x_ParamsSqlList, List<MainForm.STParamsButton> x_ButtonSelect,
                                List<MainForm.STParamsButton> x_ButtonBottomArea, Action x_ActionDClicPicture, ActionSQlList x_ActionSqlList, FilterParameters x_ParamFilter)
        {
            // The designer controls must exist before any member below is assigned.
            InitializeComponent();
            m_ConnectedDataBase = x_DataBase;
            m_RequestSimplifier = new Tools.RequestSimplifier(m_ConnectedDataBase);
            m_strPartNumberSelected = x_strPartNumber;

            m_SmartSqlList.m_ConnectedDataBase = m_ConnectedDataBase;
            // The list takes both parameter sets from one SqlListParameters object, so both come
            // from the same caller.
            m_SmartSqlList.m_Params = x_ParamsSqlList.SqlList;
            m_SmartSqlList.m_ParamsSmartList = x_ParamsSqlList.SmartSqlList;
            m_SmartSqlList.m_ActionOnList = x_ActionSqlList;
            m_SmartSqlList.m_strDesc = " PN(s) in PCBA(s)";

            // Previous filters are cleared before new parameters are attached, so Initialization
            // only sees the parameters passed in.
            m_FilterPCB.ClearAllFilter();
            m_FilterPCB.m_ConnectedDatabase = m_ConnectedDataBase;
            m_FilterPCB.m_Params = x_ParamFilter.Filter;
            m_FilterPCB.m_TextBoxAssociation.AddRange(x_ParamFilter.TextBox);
            m_FilterPCB.Initialization();
            // Validating a filter text box replaces the part-number restriction with the filter
            // condition.
            m_FilterPCB.m_ActValidationTextBox = () => { RefreshList(m_FilterPCB.m_strCondtion); };
            m_FilterPCB.AutoAdjustColumn();

            m_BtnAreaSelect = new CreateButtonArea(m_PanelBtnSelect);
            m_BtnAreaSelect.m_iBtnPerCol = 2;
            m_BtnAreaSelect.m_iWidthButton = 100;
            m_BtnAreaSelect.m_PaddingVertical = 5;
            m_BtnAreaSelect.m_PaddingHorizontal = 10;
            // Four buttons are created in a two-per-column grid before the caller's parameters are
            // applied to them.
            m_BtnAreaSelect.CreateButton(4);
            m_BtnAreaSelect.ChangeParameter(x_ButtonSelect);

            m_BtnAreaBottom = new CreateButtonArea(m_PanelBottomBtn);
            m_BtnAreaBottom.m_iBtnPerCol = 4;
            m_BtnAreaBottom.m_iWidthButton = 130;
            m_BtnAreaBottom.m_PaddingVertical = 5;
            m_BtnAreaBottom.m_PaddingHorizontal = 10;
            // Six buttons are created; ResizeComponents reads m_Button[5], so this count must stay
            // at least six.
            m_BtnAreaBottom.CreateButton(6);
            m_BtnAreaBottom.ChangeParameter(x_ButtonBottomArea);

            //Initialize picture double click
            m_CasePicture.DoubleClick += (object sender, EventArgs e) => { x_ActionDClicPicture(); };

            //Trigger a search with the PN selected
            m_SmartSqlList.m_ActionOnList.m_ActSelectedIndexChanged = () =>
            {
                //Retrieve the part number
                string l_strPN = m_SmartSqlList.GetData("Part Number");
                // GetData returns null when no row is selected, and that case is ignored.
                if (l_strPN != null)
                {
                    //Request a new search only if the PN is different with the old PN value
                    if (l_strPN.ToUpper() != m_strPartNumberSelected.ToUpper())
                    {
                        // The comparison ignores case, so "abc" and "ABC" do not trigger a new
                        // search.
                        m_strPartNumberSelected = l_strPN;
                        // Only the case info and picture are refreshed here; the list keeps its
                        // current rows.
                        GetData();
                    }
                }
            };
            
            // RefreshList loads the case data before it fills the list, and the form is shown
            // before its layout is computed from real sizes.
            RefreshList(null);
            Show();
            ResizeComponents();
        }
        /// <summary>
        /// Refresh all data according to the part number and the database chosen
        /// </summary>
        private void GetData()
        {
            // Must run before the picture path is built, since the path comes from the case read
            // here.
            m_InfoCase.Init(m_ConnectedDataBase, m_strPartNumberSelected);

            m_CasePicture.ImageLocation = m_RequestSimplifier.PathImageCase(m_InfoCase.m_strCase);
            // An empty path means no image exists for the case, so the error image is shown in its
            // place.
            if (m_CasePicture.ImageLocation == "")
            {
                m_CasePicture.Image = m_CasePicture.ErrorImage;
            }
        }
        /// <summary>
        /// Refreshes the list.
        /// </summary>
        /// <param name="x_strCondition">Condition to restrict result.</param>
        public void RefreshList(string x_strCondition)
        {
            // Null, empty or "1" all mean no real filter, so the list falls back to the
            // part-number restriction, the case of that part number is read again and the
            // filter boxes are emptied.
            if (x_strCondition == null || x_strCondition == "" || x_strCondition == "1")
            {
                GetData();
                m_SmartSqlList.RefreshAll(m_RequestCreator.CreateCondition("BOM", "Part Number", m_strPartNumberSelected));
                m_FilterPCB.ClearAllTextBox();
            }
            else
            {
                m_SmartSqlList.RefreshAll(x_strCondition);
            }
            m_SmartSqlList.AdjustSize();
        }
        /// <summary>
        /// Call all method to adjust the component to the form size
        /// </summary>
        private void ResizeComponents()
        {
            //Display list
            m_SmartSqlList.AdjustSize(new System.Drawing.Size(Size.Width, 500));
            // The window width follows the list, plus 20 pixels of margin.
            Size = new System.Drawing.Size(m_SmartSqlList.Size.Width + 20, Size.Height);

            //Case title
            m_lbTitle.Location = new System.Drawing.Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePN.Size.Width) / 2, 0);
            // The part number is placed right after the title and centred on its height; for a
            // title 32 high and a label 25 high, it sits 3 pixels lower.
            m_lbTitlePN.Location = new System.Drawing.Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePN.Size.Height) / 2);


            m_InfoCase.AutoResize();
            m_InfoCase.Location = new System.Drawing.Point(0, m_lbTitle.Location.Y + m_lbTitle.Size.Height + 20);

            m_CasePicture.SizeMode = PictureBoxSizeMode.Zoom;
            m_CasePicture.Size = new System.Drawing.Size(100, 100);
            m_CasePicture.BorderStyle = BorderStyle.FixedSingle;
            m_CasePicture.Cursor = Cursors.Hand;
            // The picture is pinned 20 pixels from the right edge, at the top.
            m_CasePicture.Location = new System.Drawing.Point(Size.Width - m_CasePicture.Size.Width - 20, 0);

            //Button Part Selection
            m_PanelBtnSelect.Size = m_BtnAreaSelect.GetSize();
            // The selection buttons sit just under the picture and are right-aligned with it.
            m_PanelBtnSelect.Location = new System.Drawing.Point(Size.Width - m_PanelBtnSelect.Size.Width - 20, m_CasePicture.Location.Y + m_CasePicture.Size.Height);

            //List
            m_SmartSqlList.Location = new System.Drawing.Point(0, m_PanelBtnSelect.Location.Y + m_PanelBtnSelect.Size.Height - m_SmartSqlList.m_ParamsSmartList.HeaderHeight);

            //Button Bottom Area
            m_PanelBottomBtn.Size = m_BtnAreaBottom.GetSize();
            // The bottom buttons start right under the list, so the list must be placed first.
            m_PanelBottomBtn.Location = new System.Drawing.Point(0, m_SmartSqlList.Location.Y + m_SmartSqlList.Size.Height);

            //Filter information
            m_lbInfo.Location = new System.Drawing.Point(m_BtnAreaBottom.m_Button[5].Location.X + m_PanelBottomBtn.Location.X, 
                                    m_BtnAreaBottom.m_Button[5].Location.Y + m_PanelBottomBtn.Location.Y);
            
            //Filter
            m_FilterPCB.Location = new System.Drawing.Point(m_lbInfo.Location.X, m_lbInfo.Location.Y + m_lbInfo.Size.Height);
            // The list is moved up by the header height, so its header lines up with the bottom of
            // the selection buttons.
            m_FilterPCB.BorderStyle = BorderStyle.None;
        }
        /// <summary>
        /// Action when clicking on the button condensed list
        /// </summary>
        public void CondenseList()
        {
            // Going back to the detailed view reloads the data, since condensing replaced the
            // table in the list.
            if (m_IsCondensed)
            {
                RefreshList(m_FilterPCB.m_strCondtion);
                m_SmartSqlList.m_strDesc = " PN(s) in PCBA(s)";
                m_BtnAreaBottom.ChangeText(0, "Condensed list");
                m_IsCondensed = false;
            }
            else
            {
                // "Part Reference" is merged over rows that share the other three columns, and only
                // the table from the returned tuple is kept.
                m_SmartSqlList.m_CurrentDataTable = m_TableManager.CondenseList(m_SmartSqlList.m_CurrentDataTable,
                                                                            new Tools.Column { Alias = "Part Reference" },
                                                                            new Tools.Column[] { new Tools.Column { Alias = "Part Number" },
                                                                            new Tools.Column { Alias = "PCB" },
                                                                            new Tools.Column { Alias = "Short Description" } })
                                                                            .Item1;
                m_SmartSqlList.m_strDesc = " PCBA(s)";
                // The header is refreshed without a new query, so the condensed table stays
                // displayed.
                m_SmartSqlList.RefreshHeader();
                m_BtnAreaBottom.ChangeText(0, "View Detailled");
                m_IsCondensed = true;
            }
        }
    }
}
