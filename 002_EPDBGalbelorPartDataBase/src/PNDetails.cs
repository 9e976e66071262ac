/*
 * Shows the details of one part number: its own row, its multi-source and ECAD status, its stock
 * counts, a case picture and the list of attached MPN rows, with four button areas built from
 * caller-supplied parameter lists. The full constructor wires the database into the two lists and
 * the helpers, builds the buttons, shows the form and then calls InitData. InitData queries the
 * statuses, stock and picture, then RefreshLists reloads both lists filtered on the selected part
 * number and calls ResizeComponent to lay every control out again. The selected part number is
 * held only in the title label's text, and every query reads it from there.
 */
using GUI;
using static EPDB_GalbelorPartDataBase.MainForm;
using Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace EPDB_GalbelorPartDataBase
{
    public partial class PNDetails : FormTemplate
    {
        #region Declaration

        /// <summary>
        /// Used only to get the image path of the part's case in InitData.
        /// </summary>
        RequestSimplifier m_RequestSimplifier;
        /// <summary>
        /// Supplies the stock counts in InitData; its boolean argument there chooses between part
        /// counts and record counts.
        /// </summary>
        ManageStock m_StockManagement;

        /// <summary>
        /// Each button area is bound to one designer panel, and CreateButton later resizes that
        /// panel to the area's size.
        /// </summary>
        CreateButtonArea m_BtnAreaStock;
        CreateButtonArea m_BtnAreaTools;
        CreateButtonArea m_BtnAreaLastTools;
        CreateButtonArea m_BtnAreaBottom;

        public ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Assigned by InitializeComponent, so it must not be touched before that call.
        /// </summary>
        public SqlList m_SqlListPN;

        /// <summary>
        /// Has no backing field: it reads and writes the title label text, which shows "Not
        /// Inizialized" until a part number is set.
        /// </summary>
        public string m_strPNSelected { set { m_lbTitlePN.Text = value; } get { return m_lbTitlePN.Text; } }
        /// <summary>
        /// These three read a column of the current row in a list by its header text, so they
        /// depend on those column names existing in the list parameters.
        /// </summary>
        public string m_strCurrentCase { get { return m_SqlListPN.GetData("Case"); } }
        public string m_strCurrentMPN { get { return m_SqlListMPN.GetData("ID"); } }
        public string m_strCurrentMfrItemNo { get { return m_SqlListMPN.GetData("Mfr Item No"); } }

        /// <summary>
        /// The text is written first because the colour test reads it back through the getter: any
        /// text containing "Approved" turns green, and anything else, including "PN not found",
        /// turns red.
        /// </summary>
        string m_strMultiSourceStatus { set { m_lbMultiSourceStatusState.Text = value; m_lbMultiSourceStatusState.ForeColor = m_strMultiSourceStatus.Contains("Approved") ? Color.Green : Color.Red; } get { return m_lbMultiSourceStatusState.Text; } }
        string m_strECADStatus { set { m_lbECADStatusState.Text = value; m_lbECADStatusState.ForeColor = m_strECADStatus.Contains("Approved") ? Color.Green : Color.Red; } get { return m_lbECADStatusState.Text; } }
        /// <summary>
        /// Formats a count with a plural only above one, for example 3 gives "3 parts" in green, 1
        /// gives "1 part" in green, and 0 or a negative value gives a singular text in red.
        /// </summary>
        int m_iStock { set { m_lbStockState.Text = string.Format("{0} part",value); m_lbStockState.Text += value > 1 ? "s" : ""; m_lbStockState.ForeColor = value <= 0 ? Color.Red : Color.Green; } }
        int m_iStockPrep { set { m_lbInPrepState.Text = string.Format("{0} part", value); m_lbInPrepState.Text += value > 1 ? "s" : ""; m_lbInPrepState.ForeColor = value <= 0 ? Color.Red : Color.Green; } }
        int m_iStockPotRet { set { m_lbPotReturnState.Text = string.Format("{0} part", value); m_lbPotReturnState.Text += value > 1 ? "s" : ""; m_lbPotReturnState.ForeColor = value <= 0 ? Color.Red : Color.Green; } }
        /// <summary>
        /// A zero or negative record count hides the label, and nothing in this class shows it
        /// again; 2 gives "2 records".
        /// </summary>
        int m_iStockRecord { set { m_lbStockStateRecord.Text = string.Format("{0} record", value); m_lbStockStateRecord.Text += value > 1 ? "s" : ""; if (0 >= value) { m_lbStockStateRecord.Hide(); } } }
        int m_iStockPrepRecord { set { m_lbInPrepStateRecord.Text = string.Format("{0} record", value); m_lbInPrepStateRecord.Text += value > 1 ? "s" : ""; if (0 >= value) { m_lbInPrepStateRecord.Hide(); } } }
        int m_iStockPotRetRecord { set { m_lbPotReturnStateRecord.Text = string.Format("{0} record", value); m_lbPotReturnStateRecord.Text += value > 1 ? "s" : ""; if (0 >= value) { m_lbPotReturnStateRecord.Hide(); } } }

        /// <summary>
        /// The two heights are the target heights passed to AdjustSize for the lists, and the
        /// margin spaces the status labels inside the info panel.
        /// </summary>
        int m_iHeightSqlListPN = 120;
        int m_iHeightSqlListMPN = 250;
        int m_iMargin = 20;

        /// <summary>
        /// One request builder shared by every query of this form.
        /// </summary>
        MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();

        /// <summary>
        /// Default empty lists, replaced by the constructor arguments before CreateButton reads
        /// them.
        /// </summary>
        public List<STParamsButton> m_ActBtnStock = new List<STParamsButton>();
        public List<STParamsButton> m_ActToolsBtn = new List<STParamsButton>();
        public List<STParamsButton> m_ActLastToolsBtn = new List<STParamsButton>();
        public List<STParamsButton> m_ActBottomBtn = new List<STParamsButton>();

        #endregion

        /// <summary>
        /// Only builds and shows the controls; the database and helpers stay null, so the data
        /// methods cannot run on an instance made this way.
        /// </summary>
        public PNDetails()
        {
            InitializeComponent();

            this.Show();
        }

        public PNDetails(ManageDataBase x_DataBase, SqlListParameters x_ParamSqlListPN, SqlListParameters x_ParamSqlListMPN, string x_strPN, 
            List<STParamsButton> x_ActBtnStock, List<STParamsButton> x_ActToolsBtn, List<STParamsButton> x_ActLastToolsBtn, List<STParamsButton> x_ActBottomBtn,ActionSQlList x_ActSqlListPN, ActionSQlList x_ActSqlListMPN, Action x_ActDClickOnPitcure)
        {
            // Controls must exist before anything below assigns to them.
            InitializeComponent();

            m_ConnectedDataBase = x_DataBase;
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            m_StockManagement = new ManageStock(m_ConnectedDataBase);

            // Set before InitData because every query takes the part number from the title label.
            m_strPNSelected = x_strPN;

            // The parameter lists must be in place before CreateButton passes them to the button
            // areas.
            m_ActBottomBtn = x_ActBottomBtn;
            m_ActBtnStock = x_ActBtnStock;
            m_ActLastToolsBtn = x_ActLastToolsBtn;
            m_ActToolsBtn = x_ActToolsBtn;

            m_SqlListPN.m_Params = x_ParamSqlListPN.SqlList;
            m_SqlListPN.m_ConnectedDataBase = m_ConnectedDataBase;
            // Turns row selection off for the part list, overriding the designer value, while the
            // MPN list keeps it on.
            m_SqlListPN.m_RowSelection = false;
            m_SqlListPN.m_ActionOnList = x_ActSqlListPN;

            m_SqlListMPN.m_Params = x_ParamSqlListMPN.SqlList;
            m_SqlListMPN.m_ConnectedDataBase = x_DataBase;
            m_SqlListMPN.m_RowSelection = true;
            m_SqlListMPN.m_ActionOnList = x_ActSqlListMPN;

            // The caller's action is invoked with no arguments on each double-click of the
            // picture.
            m_CasePicture.DoubleClick += (sender, e) => { x_ActDClickOnPitcure(); };

            CreateButton();

            this.Show();

            // Runs after the form is shown, so the later layout is computed on a visible form.
            InitData();
        }

        /// <summary>
        /// Stacks the controls from the top, each placed from the previous control's bottom or
        /// right edge, so one moved control shifts all those after it. The title pair is centred:
        /// with a form width of 1204, a title 205 wide and a part number label 146 wide, x is (1204
        /// - 205 - 146) / 2 = 426.
        /// </summary>
        public void ResizeComponent()
        {
            //Resize Title
            m_lbTitle.Location = new Point((this.Size.Width - m_lbTitle.Size.Width - m_lbTitlePN.Size.Width) / 2, 0);
            // Vertically centres the part number label on the title, for example heights 32 and 25
            // give an offset of 3.
            m_lbTitlePN.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePN.Size.Height)/2);

            //Resize Title SqlList
            m_lbTitleSqlListPN.Location = new Point(0, m_lbTitle.Size.Height + m_lbTitle.Location.Y);

            //Resize SQLList
            m_SqlListPN.Location = new Point(0, m_lbTitleSqlListPN.Location.Y + m_lbTitleSqlListPN.Height);
            // The list takes the full form width with the fixed height from m_iHeightSqlListPN.
            m_SqlListPN.AdjustSize(new Size(this.Size.Width, m_iHeightSqlListPN));

            m_PanelInfo.Location = new Point(0, m_SqlListPN.Location.Y + m_SqlListPN.Size.Height);
            // With label widths 130 and 86 and heights 13 and 13, the panel becomes 216 by 13 + 13
            // + 40 = 66.
            m_PanelInfo.Size = new Size(m_lbMultiSourceStatus.Width + m_lbMultiSourceStatusState.Width, m_lbMultiSourceStatus.Height + m_lbECADStatus.Height + m_iMargin *2);
            m_GBStockInfo.Location = new Point(0, m_PanelInfo.Size.Height + m_PanelInfo.Location.Y);
            m_lbMultiSourceStatus.Location = new Point(0, m_iMargin);
            // Places the ECAD label one margin below the multi-source label, for example 20 + 20 +
            // 13 = 53.
            m_lbECADStatus.Location = new Point(0, m_iMargin + m_lbMultiSourceStatus.Location.Y + m_lbMultiSourceStatus.Size.Height);
            m_lbMultiSourceStatusState.Location = new Point(m_lbMultiSourceStatus.Location.X + m_lbMultiSourceStatus.Size.Width, m_lbMultiSourceStatus.Location.Y);
            m_lbECADStatusState.Location = new Point(m_lbECADStatus.Location.X + m_lbECADStatus.Size.Width, m_lbECADStatus.Location.Y);

            // Record labels sit just right of their state labels, whose auto-sized widths depend
            // on the texts set in InitData.
            m_lbStockStateRecord.Location = new Point(m_lbStockState.Location.X + m_lbStockState.Size.Width, m_lbStockState.Location.Y);
            m_lbInPrepStateRecord.Location = new Point(m_lbInPrepState.Location.X + m_lbInPrepState.Size.Width, m_lbInPrepState.Location.Y);
            m_lbPotReturnStateRecord.Location = new Point(m_lbPotReturnState.Location.X + m_lbPotReturnState.Size.Width, m_lbPotReturnState.Location.Y);

            // The stock buttons start at the rightmost right edge of the three record labels;
            // hidden labels still count, since they keep their size.
            m_PanelBtnStock.Location = new Point(new int[] { m_lbStockStateRecord.Location.X + m_lbStockStateRecord.Size.Width , m_lbInPrepStateRecord.Location.X + m_lbInPrepStateRecord.Size.Width, m_lbPotReturnStateRecord.Location.X + m_lbPotReturnStateRecord.Size.Width}.Max(), 7);
            
            // Widens the group box to enclose the stock button panel plus 5 pixels.
            m_GBStockInfo.Size = new Size(5+m_PanelBtnStock.Location.X + m_PanelBtnStock.Size.Width, m_GBStockInfo.Size.Height);

            //Resize Button
            m_PanelBtnTools.Location = new Point(new int[] { m_GBStockInfo.Location.X + m_GBStockInfo.Size.Width , m_lbMultiSourceStatusState.Location.X + m_lbMultiSourceStatusState.Size.Width}.Max(), m_SqlListPN.Size.Height + m_SqlListPN.Location.Y);

            m_PanelBtnLastTools.Location = new Point(m_PanelBtnTools.Location.X + m_PanelBtnTools.Size.Width, m_PanelBtnTools.Location.Y);
            m_CasePicture.Location = new Point(m_PanelBtnLastTools.Location.X + m_PanelBtnLastTools.Size.Width + 10, m_PanelBtnLastTools.Location.Y);
            // The picture is fixed at 150 wide and as tall as the tools panel, 10 pixels right of
            // the last tools panel.
            m_CasePicture.Size = new Size(150, m_PanelBtnTools.Size.Height);
            m_CasePicture.Cursor = Cursors.Hand;

            m_lbTitleSqlListMPN.Location = new Point(0, m_GBStockInfo.Location.Y + m_GBStockInfo.Height);
            m_SqlListMPN.Location = new Point(0, m_lbTitleSqlListMPN.Location.Y + m_lbTitleSqlListMPN.Height);
            m_SqlListMPN.AdjustSize(new Size(this.Size.Width, m_iHeightSqlListMPN));

            // The bottom buttons go directly under the MPN list.
            m_PanelBtnBottom.Location = new Point(0, m_SqlListMPN.Location.Y + m_SqlListMPN.Size.Height);
            
        }

        /// <summary>
        /// Loads statuses, then the part counts (false flag) and record counts (true flag) for the
        /// selected part number, then the picture, then the lists.
        /// </summary>
        public void InitData()
        {
            GetMultiSourceStatus();
            GetECADStatus();

            m_iStock = m_StockManagement.GetStock(m_strPNSelected, false);
            m_iStockPrep = m_StockManagement.GetStockPrep(m_strPNSelected, false);
            m_iStockPotRet = m_StockManagement.GetStockPotRet(m_strPNSelected, false);

            m_iStockRecord = m_StockManagement.GetStock(m_strPNSelected, true);
            m_iStockPrepRecord = m_StockManagement.GetStockPrep(m_strPNSelected, true);
            m_iStockPotRetRecord = m_StockManagement.GetStockPotRet(m_strPNSelected, true);

            m_CasePicture.ImageLocation = m_RequestSimplifier.PathImageCasePN(m_strPNSelected);
            m_CasePicture.SizeMode = PictureBoxSizeMode.Zoom;
                // When the path comes back empty the error image is set directly as the displayed
                // image.
                if(m_CasePicture.ImageLocation == "")
            {
                m_CasePicture.Image = m_CasePicture.ErrorImage;
            }

            RefreshLists();
        }

        /// <summary>
        /// Filters the part list on the PartNumber table and the MPN list on the PartNumberAssembly
        /// table, both by "Part Number" equal to the selected part number, then lays out again
        /// since the reloaded contents can change the sizes.
        /// </summary>
        void RefreshLists()
        {
            m_SqlListPN.RefreshData(m_RequestCreator.CreateCondition("PartNumber", "Part Number", m_strPNSelected));
            m_SqlListMPN.RefreshData(m_RequestCreator.CreateCondition("PartNumberAssembly", "Part Number", m_strPNSelected));

            ResizeComponent();
        }

        /// <summary>
        /// Each area is configured, given a fixed button count (1, 7, 8 and 12), given its
        /// parameter list and then measured, and ResizeComponent relies on the panel sizes set
        /// here.
        /// </summary>
        void CreateButton()
        {
            //Stock Button Area
            m_BtnAreaStock = new CreateButtonArea(m_PanelBtnStock);
            m_BtnAreaStock.m_PaddingHorizontal = 0;
            m_BtnAreaStock.m_PaddingVertical = 0;
            m_BtnAreaStock.m_iWidthButton = 80;
            m_BtnAreaStock.CreateButton(1);
            m_BtnAreaStock.ChangeParameter(m_ActBtnStock);
            m_PanelBtnStock.Size = m_BtnAreaStock.GetSize();

            //Tools Button Area
            m_BtnAreaTools = new CreateButtonArea(m_PanelBtnTools);
            m_BtnAreaTools.m_PaddingHorizontal = 20;
            m_BtnAreaTools.m_iWidthButton = 130;
            m_BtnAreaTools.m_iBtnPerCol = 4;
            m_BtnAreaTools.CreateButton(7);
            m_BtnAreaTools.ChangeParameter(m_ActToolsBtn);
            m_PanelBtnTools.Size = m_BtnAreaTools.GetSize();

            //Last Tools Button Area
            m_BtnAreaLastTools = new CreateButtonArea(m_PanelBtnLastTools);
            m_BtnAreaLastTools.m_PaddingHorizontal = 0;
            m_BtnAreaLastTools.m_iWidthButton = 100;
            m_BtnAreaLastTools.m_iBtnPerCol = 4;
            m_BtnAreaLastTools.CreateButton(8);
            m_BtnAreaLastTools.ChangeParameter(m_ActLastToolsBtn);
            m_PanelBtnLastTools.Size = m_BtnAreaLastTools.GetSize();

            //Bottom Button Area
            m_BtnAreaBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnAreaBottom.m_PaddingHorizontal = 10;
            m_BtnAreaBottom.m_iWidthButton = 140;
            m_BtnAreaBottom.m_iBtnPerCol = 2;
            m_BtnAreaBottom.CreateButton(12);
            m_BtnAreaBottom.ChangeParameter(m_ActBottomBtn);
            m_PanelBtnBottom.Size = m_BtnAreaBottom.GetSize();
        }

        /// <summary>
        /// Joins PartNumber to MultiSourceStatus where PartNumber "Multi-Source Status" equals
        /// MultiSourceStatus "ID", filtered on the selected part number, with read access.
        /// </summary>
        public void GetMultiSourceStatus()
        {
            //Get MultiSource Status:
            DataTable dt = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable
                (new Table[] 
                {
                    new Table()
                    {
                        TableName = "MultiSourceStatus",
                        Columns = new Column[] //Select column of destination
                        {
                            new Column()
                            {
                                Field = "Multi-source status",
                            },
                        }
                    },
                    new Table()
                    {
                        TableName = "PartNumber",
                        Columns = new Column[] //Column with reference
                        {
                            new Column()
                            {
                                Field = "Part Number",
                            },    
                        }
                    }
                },
                new Association[]
                {
                    new Association()
                    {
                        TableName1 = "PartNumber",
                        TableName2 = "MultiSourceStatus",
                        Field1 = "Multi-Source Status",
                        Field2 = "ID"
                    }
                },m_RequestCreator.CreateCondition("PartNumber", "Part Number", m_strPNSelected)), ManageDataBase.Access.Read);

            // Only the first cell of the first row is used; no row shows "PN not found", which the
            // setter colours red.
            m_strMultiSourceStatus = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "PN not found";
        }

        //Get ECAD Status:
        public void GetECADStatus()
        {
            // Same join pattern as GetMultiSourceStatus, through PartNumber "ECAD Status" to
            // ECADStatus "ID", but selecting the PartNumber "ECAD Status" column instead of "Part
            // Number".
            DataTable dt = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable
                (new Table[] 
                {
                    new Table()
                    {
                        TableName = "ECADStatus",
                        Columns = new Column[] //Select column of destination
                        {
                            new Column()
                            {
                                Field = "ECAD status",
                            },
                        }
                    },
                    new Table()
                    {
                        TableName = "PartNumber",
                        Columns = new Column[] //Column with reference
                        {
                            new Column()
                            {
                                Field = "ECAD Status",
                            },    
                        }
                    }
                },
                new Association[]
                {
                    new Association()
                    {
                        TableName1 = "PartNumber",
                        TableName2 = "ECADStatus",
                        Field1 = "ECAD Status",
                        Field2 = "ID"
                    }
                },m_RequestCreator.CreateCondition("PartNumber", "Part Number", m_strPNSelected)),ManageDataBase.Access.Read);

            // As above, an empty result shows "PN not found" in red.
            m_strECADStatus = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString(): "PN not found";
        }

    }
}
