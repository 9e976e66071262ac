/*
 * Shows one manufacturer part number record: its manufacturer, item number and purchasing/quality
 * status sit above a SmartSqlList of part numbers, with a case picture and two button areas beside
 * it. The constructor wires the database, the list parameters (with "$CurrentMFGID" replaced by
 * the record ID) and the buttons, fills the list, then calls GetData for the header labels and
 * picture. After that, a change of selection calls GetData again only when the selected part
 * number differs. ResizeComponent then stacks the controls from top to bottom, based on the form
 * width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public partial class MPNDetails : FormTemplate
    {
        #region Field
        private Tools.ManageDataBase m_ConnectedDataBase;

        private Tools.RequestSimplifier m_RequestSimplifier;
        private Tools.SqlListParameters m_ParamsList;

        //For Btn Tools
        private CreateButtonArea m_BtnTools;

        private CreateButtonArea m_BtnBottom;

        /// <summary>
        /// Part number that the last GetData call was made for. The selection handler compares
        /// against it to skip reloading when the part number has not changed.
        /// </summary>
        private string m_strOldPartNumber;

        /// <summary>
        /// Concatenated into the "ID=" query condition and into the wildcard dictionary, so it must
        /// be set before InitWildChar and GetData run.
        /// </summary>
        public string m_strMPNID;

        #endregion

        #region Property
        public string m_strCase
        {
            get { return m_SqlListMPN.GetData("Case"); }
        }

        public string m_strPartNumber
        {
            get { return m_SqlListMPN.GetData("Part Number"); }
        }

        public string m_strShortDesc
        {
            get { return m_SqlListMPN.GetData("Short Description"); }
        }

        private string m_strMfrName
        {
            get { return m_lbManufacturerState.Text; }
            set
            {
                m_lbManufacturerState.Text = value;
            }
        }

        /// <summary>
        /// The setter writes the value to both the info label and the title label next to "MPN :".
        /// </summary>
        private string m_strMPNItemNo
        {
            get { return m_lbMPNState.Text; }
            set
            {
                m_lbMPNState.Text = value;
                m_lbTitleMPN.Text = value;
            }
        }

        private string m_strPurchasingQualityStatus
        {
            get { return m_lbPurchQualStatusState.Text; }
            set
            {
                m_lbPurchQualStatusState.Text = value;
                // Runs after the text is set, because SetColorPurchStatus reads the text back
                // through this property.
                SetColorPurchStatus(m_lbPurchQualStatusState);
            }
        }
        #endregion

        Tools.MySQLRequestCreator m_RequestCreator = new Tools.MySQLRequestCreator();
        #region Constructor
        //Constructor for designer
        public MPNDetails()
        {
            InitializeComponent();
        }

        public MPNDetails(Tools.ManageDataBase x_ConnectedDataBase, string x_strMPNID,
            Tools.SqlListParameters x_ParamsSqlList, Tools.ActionSQlList x_ActionList,
            List<MainForm.STParamsButton> x_ActBtnTools, List<MainForm.STParamsButton> x_ActBtnBottom,
            Action x_ActDClickPicture)
        {
            InitializeComponent();
            m_ConnectedDataBase = x_ConnectedDataBase;
            m_strMPNID = x_strMPNID;
            // InitWildChar reads m_strMPNID, so the assignment on the line above has to come
            // first.
            m_ParamsList = Tools.Utils.ChangeSqlListParameters(x_ParamsSqlList, InitWildChar());
            m_BtnTools = new CreateButtonArea(m_PanelBtnTools);
            m_BtnTools.m_iBtnPerCol = 2;
            m_BtnTools.m_PaddingHorizontal = 2;
            m_BtnTools.m_PaddingVertical = 2;
            m_BtnTools.m_iWidthButton = 80;
            m_BtnTools.CreateButton(4);
            m_BtnTools.ChangeParameter(x_ActBtnTools);
            // The panel is resized to the size reported by the button area, so ResizeComponent
            // places it by its real size.
            m_PanelBtnTools.Size = m_BtnTools.GetSize();
            m_BtnBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnBottom.m_iBtnPerCol = 2;
            m_BtnBottom.m_PaddingHorizontal = 2;
            m_BtnBottom.m_PaddingVertical = 2;
            m_BtnBottom.m_iWidthButton = 180;
            m_BtnBottom.CreateButton(9);
            m_BtnBottom.ChangeParameter(x_ActBtnBottom);
            m_PanelBtnBottom.Size = m_BtnBottom.GetSize();
            m_SqlListMPN.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListMPN.m_Params = m_ParamsList.SqlList;
            m_SqlListMPN.m_ParamsSmartList = m_ParamsList.SmartSqlList;
            m_SqlListMPN.m_ActionOnList = x_ActionList;
            //Sql List Part for MPN
            //------------------------
            m_SqlListMPN.m_strDesc = "PN(s)";
            // The list must be filled before the part number is read on the next line; GetData
            // also reads it.
            m_SqlListMPN.RefreshAll();
            m_strOldPartNumber = m_SqlListMPN.GetData("Part Number");
            // Must be created before GetData, which uses it to find the case picture path.
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            GetData();
            ResizeComponent();
            // Replaces any selection handler already set on the action object passed in.
            m_SqlListMPN.m_ActionOnList.m_ActSelectedIndexChanged = () =>
            {
                if (m_strOldPartNumber != m_SqlListMPN.GetData("Part Number"))
                {
                    m_strOldPartNumber = m_SqlListMPN.GetData("Part Number");
                    GetData();
                }
            };

            m_CasePicture.DoubleClick += (sender, e) =>
            {
                x_ActDClickPicture();
            };

            // Puts the info panel behind the other controls in the z-order, so the title and list
            // are drawn over it wherever they overlap.
            m_PanelInfo.SendToBack();
            this.Show();
        }
        #endregion

        #region Method
        public void RefreshList()
        {
            m_SqlListMPN.RefreshAll();
        }

        /// <summary>
        /// The colour is taken from the stored status text, not from the label passed in. The
        /// checks run in the order Approved, Restricted, Forbidden, and Contains is case-sensitive.
        /// Text that matches none of them, such as the empty string set when no row is found,
        /// leaves the previous colour in place.
        /// </summary>
        public void SetColorPurchStatus(Label x_lbToColor)
        {
            if (m_strPurchasingQualityStatus.Contains("Approved"))
            {
                x_lbToColor.ForeColor = Color.Green;
            }
            else if (m_strPurchasingQualityStatus.Contains("Restricted"))
            {
                x_lbToColor.ForeColor = Color.FromArgb(255, 128, 0);
            }
            else if (m_strPurchasingQualityStatus.Contains("Forbidden"))
            {
                x_lbToColor.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Reads the record's item number, manufacturer name and status by joining MfrPartNumber to
        /// MfrName and PurchasingQualityStatus on their ID fields, filtered on m_strMPNID. Only the
        /// first row is used, and no row blanks all three labels. It then loads the case picture
        /// for the part number currently selected in the list.
        /// </summary>
        private void GetData()
        {
            DataTable TableResult = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new ParamsSqlList
            {
                Tables = new Table[3]
                {
                    new Table{ TableName = "MfrPartNumber", Columns= new Column[]{ new Column{Field ="Mfr Item No"}} },
                    new Table{ TableName = "MfrName", Columns = new Column[]{ new Column{ Field = "Manufacturer Name" } } },
                    new Table{ TableName = "PurchasingQualityStatus", Columns = new Column[]{ new Column{ Field = "Purchasing and quality status" } } }
                },
                Associations = new Association[2]
                {
                    new Association{ TableName1 = "MfrPartNumber", Field1 = "Manufacturer Name", TableName2 = "MfrName", Field2 = "ID" },
                    new Association{ TableName1 = "MfrPartNumber", Field1 = "Purchasing & Quality Status", TableName2 = "PurchasingQualityStatus", Field2 = "ID"}
                },
                Conditions = new Condition[1]
                {
                    new Condition{ Table = "MfrPartNumber", Restriction = "ID="+m_strMPNID}
                }
            }), ManageDataBase.Access.Read);

            if (TableResult.Rows.Count > 0)
            {
                m_strMfrName = TableResult.Rows[0]["Manufacturer Name"].ToString();
                m_strMPNItemNo = TableResult.Rows[0]["Mfr Item No"].ToString();
                m_strPurchasingQualityStatus = TableResult.Rows[0]["Purchasing and quality status"].ToString();
            }
            else
            {
                m_strMfrName = "";
                m_strMPNItemNo = "";
                m_strPurchasingQualityStatus = "";
            }

            m_CasePicture.ImageLocation = m_RequestSimplifier.PathImageCasePN(m_SqlListMPN.GetData("Part Number"));
            m_CasePicture.SizeMode = PictureBoxSizeMode.Zoom;
            // An empty path gives no image to load, so the error image is assigned directly.
            if (m_CasePicture.ImageLocation == "")
            {
                m_CasePicture.Image = m_CasePicture.ErrorImage;
            }
            
        }

        //Init WildCard.
        public Dictionary<string, string> InitWildChar()
        {
            // Maps a placeholder that may appear in the list parameters to this record's ID.
            Dictionary<string, string> ReplaceWildChar = new Dictionary<string, string>();
            ReplaceWildChar.Add("$CurrentMFGID", m_strMPNID);
            return ReplaceWildChar;
        }

        public void ResizeComponent()
        {
            // Centres the title pair across the form. For example, a width of 1017 with label
            // widths 97 and 146 gives X = (1017 - 97 - 146) / 2 = 387.
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitleMPN.Size.Width) / 2, 0);
            // Follows directly after the title and is vertically centred on it.
            m_lbTitleMPN.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleMPN.Size.Height) / 2);
            m_CasePicture.Location = new Point(Size.Width - m_CasePicture.Size.Width - 20, 0);
            m_PanelBtnTools.Location = new Point(Size.Width - m_PanelBtnTools.Size.Width - 20, m_CasePicture.Location.Y + m_CasePicture.Size.Height);
            m_PanelInfo.Location = new Point(0, m_lbTitleMPN.Location.Y + m_lbTitleMPN.Size.Height);
            // The list starts below whichever is lower: the bottom of the info panel or the bottom
            // of the tool buttons.
            m_SqlListMPN.Location = new Point(0, new int[] { m_PanelInfo.Location.Y + m_PanelInfo.Size.Height, m_PanelBtnTools.Location.Y + m_PanelBtnTools.Size.Height }.Max());
            m_SqlListMPN.AdjustSize(new Size(Size.Width, 250));
            // Uses the list's size after AdjustSize, so the bottom buttons sit right under the
            // list.
            m_PanelBtnBottom.Location = new Point(0, m_SqlListMPN.Size.Height + m_SqlListMPN.Location.Y);
        }
        #endregion
    }
}
