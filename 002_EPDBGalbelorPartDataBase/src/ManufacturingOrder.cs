/*
 * A Windows form for one PCBA that shows its manufacturing orders and delivery notes (DNs) in an
 * upper list, and in a lower list the part numbers needed, stocked, prepared, sent, supplied or
 * returned for the selected order. Selecting an upper row runs RefreshOnIndexChanged, which resets
 * the quantity filter to Synthesis and calls UpdateParams. A new choice in either filter combo, or
 * Return in the criteria box, goes through UpdateFilter, which builds a condition and passes it to
 * UpdateParams. UpdateParams picks the list parameters for the current quantity filter and fills
 * the `$` placeholders through ManageSpecialChar; for the Synthesis-type filters it also merges
 * stock and booking tables keyed on Part Number before computing remaining quantities. The text of
 * m_CBQtyFilter is shared state that UpdateParams, UpdateEnableButton, ExportCurrentTable and
 * several properties all branch on, so the same filter strings must match in every one of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Tools;
using CustomMessage = Tools.CustomMessage;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    public class ManufacturingOrder : FormTemplate
    {
        #region Components
        /// <summary>
        /// One database connection for the whole form, passed to every helper built in the
        /// constructor and to both lists; every request in this class is sent through its
        /// SendRequest.
        /// </summary>
        private ManageDataBase m_ConnectedDataBase;
        private RequestSimplifier m_RequestSimplifier;
        private ManageStock m_StockManagement;
        private ManageDataTable m_DataTableManager;

        /// <summary>
        /// One parameter pair per quantity filter, each carrying SqlList and SmartSqlList settings
        /// that UpdateParams copies into the delivery list. "Sent only" and "Sent only (ALL DNs)"
        /// share m_ParamsListSentOnly, and Synthesis, Remaining and To return share
        /// m_ParamsListSynthesis.
        /// </summary>
        private SqlListParameters m_ParamsListStockOnly;
        private SqlListParameters m_ParamsListSentOnly;
        private SqlListParameters m_ParamsListInPrep;
        private SqlListParameters m_ParamsListSuppliedByMfr;
        private SqlListParameters m_ParamsListSynthesis;
        private SqlListParameters m_ParamsListAll;
        private SqlListParameters m_ParamsListReturned;

        /// <summary>
        /// Excel templates for the export, one per quantity filter; unlike the list parameters, the
        /// two sent filters have separate templates. ExportCurrentTable passes the chosen one
        /// through Utils.ChangeExcelParam together with the wildcard dictionary before exporting.
        /// </summary>
        private ExportExcel m_ExcelParamsStockOnly;
        private ExportExcel m_ExcelParamsSentOnlyAll;
        private ExportExcel m_ExcelParamsSentOnly;
        private ExportExcel m_ExcelParamsInPrep;
        private ExportExcel m_ExcelParamsSuppliedByMfr;
        private ExportExcel m_ExcelParamsSynthesis;
        private ExportExcel m_ExcelParamsAll;
        private ExportExcel m_ExcelParamsReturned;
        private ExportExcel m_ExcelParamsRemaining;
        private ExportExcel m_ExcelParamsToReturn;

        /// <summary>
        /// Builds the SELECT text from list parameters and the condition fragments that are spliced
        /// into its WHERE clause.
        /// </summary>
        private MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        
        public SmartSqlList m_SqlListDelivery = null;
        public CreateButtonArea m_BtnArea;
        public CreateButtonArea m_BtnAreaRight;
        public CreateButtonArea m_BtnAreaBottom;
        /// <summary>
        /// Filled only in the constructor; UpdateParams appends one blank row per entry, with the
        /// entry in Description, when the filter is All or Stock only.
        /// </summary>
        private string[] m_astrWrongSC_PN;
        private Label m_lbTitleSqlListMfr = null;
        private SqlList m_SqlListMfr = null;
        private Label m_lbTitlePCBA = null;
        private Label m_lbTitle = null;
        /// <summary>
        /// Index, in the right button area, of the button whose text RefreshOnIndexChanged switches
        /// between "Send Delivery Note" and "Modify Delivery Note".
        /// </summary>
        private int m_iIndexButtonModificationBN = 0;
        private Label m_lbQtyFilter = null;
        public ComboBox m_CBQtyFilter = null;
        private Label m_lbFilter = null;
        private Label m_lbCriteria = null;
        private TextBox m_TBCriteria = null;
        private ComboBox m_CBFilter = null;
        /// <summary>
        /// Last MFG order seen by RefreshOnIndexChanged; a selection event on the same order skips
        /// the reset to Synthesis and the rebuild of the DN combo.
        /// </summary>
        private string m_OldSelectedMFGOrder = null;
        private Panel m_PanelBtnArea = null;
        private Panel m_PanelBtnRight = null;
        private Panel m_PanelBottom = null;
        /// <summary>
        /// Holds 1 until FastSearchPN stores the real button index; UpdateFilter uses it to set
        /// that button's text back once the criteria box is empty.
        /// </summary>
        private int m_iIndexButtonClearFilter = 1;
        /// <summary>
        /// Two-state toggle for the fast search button: SearchPN copies the selected part number
        /// into the criteria, ClearFilter empties it.
        /// </summary>
        private SearchMode m_TSearchMode = SearchMode.SearchPN;
        private Label m_lbDescDNPotRet = null;
        private ComboBox m_CBDNPotReturn = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Quantity of booking returned (== 0 if not return, this item only use with Qty Filter "To return"
        /// </summary>
        public int m_iPotentialReturned { get { return (m_CBQtyFilter.Text.ToUpper() == "To return"
                                                         .ToUpper()) ? (Utils.StringToInt(m_SqlListDelivery.GetData("Potential returned Qty"))) : 0; } }
        /// <summary>
        ///     Get next item in current SqlList
        /// </summary>
        public string m_strNextPN { get { return m_SqlListDelivery.GetNextData("Part Number"); } }
        /// <summary>
        ///     Get previous item in current SqlList
        /// </summary>
        public string m_strPreviousPN { get { return m_SqlListDelivery.GetPreviousData("Part Number"); } }
        /// <summary>
        ///     Get Part Number selected on the List
        /// </summary>
        public string m_strPartNumberSelected { get { return m_SqlListDelivery.GetData("Part Number"); } }
        /// <summary>
        ///     Get Part Number selected in MFG field
        /// </summary>
        public string m_strSelectedMFGOrder { get { return m_SqlListMfr.GetData("MFG Order"); } }
        /// <summary>
        /// Return the remaining quantity of selected PN in the current DN
        /// </summary>
        public int m_iRemainQuantity
        {
            get 
            {
                // Required quantity of the selected part minus its in-prep and sent total over
                // every DN of the selected order; SetConditionAllDN turns the `='$AllDN'`
                // placeholder into an in(...) list. Example: Required Qty 10 with 4 already booked
                // gives 6.
                return Convert.ToInt32(m_SqlListDelivery.GetData("Required Qty")) -
                        m_RequestSimplifier.GetInPrepSentTot(m_strPartNumberSelected, SetConditionAllDN(
                                                                          "`BOMorder`.`DN N°`='$AllDN'", ""));
            }
        }
        /// <summary>
        ///     Get the DN number re-affect in DN to currently selected PCB, only for the returned item
        /// </summary>
        public string m_strReAffectDN { get { return m_CBDNPotReturn.Text; } }
        /// <summary>
        ///     Get DN Number in MFG field
        /// </summary>
        public string m_strSelectedDN { get { return m_SqlListMfr.GetData("DN N°"); } }
        /// <summary>
        ///     Control if the DN is sent or not with the selected MFR
        /// </summary>
        public bool m_bIsDNSent { get { return m_SqlListMfr.GetData("DN Sent") == true.ToString(); } }
        /// <summary>
        ///     Get the selected PCBA
        /// </summary>
        public string m_strPCBASelected { set { m_lbTitlePCBA.Text = value; } get { return m_lbTitlePCBA.Text; } }
        /// <summary>
        ///     Get the BOMorderID of the Sql List Fabrication
        /// </summary>
        public int m_iBOMorderID
        {
            get
            {
                // -1 means no usable ID; it is returned for filters whose table has no "N°"
                // column.
                int l_iID = -1;

                if (m_CBQtyFilter.Text.ToUpper() == "In prep. only".ToUpper() ||
                    m_CBQtyFilter.Text.ToUpper() == "All".ToUpper() ||
                    m_CBQtyFilter.Text.ToUpper() == "Supplied by MFR".ToUpper() ||
                    m_CBQtyFilter.Text.ToUpper() == "To return".ToUpper())
                {
                    // Only these four filters read "N°"; for any other filter the value stays -1.
                    l_iID = Convert.ToInt32(m_SqlListDelivery.GetData("N°")); // if we don't work in the same stock, no col ID
                }

                // An ID of 0, for example from an empty cell, is reported as -1, so callers have a
                // single "no ID" value to test.
                return l_iID == 0 ? -1 : l_iID;
            }
        }

        #endregion //Components

        #region Constructor
#pragma warning disable 1591
        /// <summary> For the Designer</summary>
        public ManufacturingOrder()
        {
            // Designer-only constructor; none of the helpers or list parameters are set, so the
            // methods that query the database cannot run from this instance.
            InitializeComponent();
            Show();
        }

        public ManufacturingOrder(ManageDataBase x_DataBase, string x_strPCB, SqlListParameters x_ParamsListMfr, ActionSQlList x_ActSqlListDelivery,
                                  SqlListParameters x_ParamsListStockOnly, SqlListParameters x_ParamsListSentOnly, SqlListParameters x_ParamsListInPrep,
                                  SqlListParameters x_ParamsListSuppliedByMfr, SqlListParameters x_ParamsListSynthesis,
                                  SqlListParameters x_ParamsListAll, SqlListParameters x_ParamsListReturned,
                                  List<MainForm.STParamsButton> x_ActButtonArea, List<MainForm.STParamsButton> x_ActButtonAreaRight,
                                  List<MainForm.STParamsButton> x_ActButtonAreaBottom, int x_iIndexButtonSentModification,
                                  ExportExcel x_ExcelParamsStockOnly, ExportExcel x_ExcelParamsSentOnlyAll, ExportExcel x_ExcelParamsSentOnly,
                                  ExportExcel x_ExcelParamsInPrep, ExportExcel x_ExcelParamsSuppliedByMfr, ExportExcel x_ExcelParamsSynthesis,
                                  ExportExcel x_ExcelParamsAll, ExportExcel x_ExcelParamsReturned, ExportExcel x_ExcelParamsRemaining,
                                  ExportExcel x_ExcelParamsToReturn)
        {
            // The designer controls must exist before anything below touches the lists, combos or
            // panels.
            InitializeComponent();

            // initialize Database
            m_ConnectedDataBase = x_DataBase;
            // Goes through the m_strPCBASelected setter, so the PCBA name is held in the title
            // label's text, and every later query reads it back from there.
            m_strPCBASelected = x_strPCB;

            // initialize parametrer an excel parameters
            m_ParamsListStockOnly = x_ParamsListStockOnly;
            m_ParamsListSentOnly = x_ParamsListSentOnly;
            m_ParamsListInPrep = x_ParamsListInPrep;
            m_ParamsListSuppliedByMfr = x_ParamsListSuppliedByMfr;
            m_ParamsListSynthesis = x_ParamsListSynthesis;
            m_ParamsListAll = x_ParamsListAll;
            m_ParamsListReturned = x_ParamsListReturned;

            m_ExcelParamsStockOnly = x_ExcelParamsStockOnly;
            m_ExcelParamsSentOnly = x_ExcelParamsSentOnly;
            m_ExcelParamsInPrep = x_ExcelParamsInPrep;
            m_ExcelParamsSuppliedByMfr = x_ExcelParamsSuppliedByMfr;
            m_ExcelParamsSynthesis = x_ExcelParamsSynthesis;
            m_ExcelParamsAll = x_ExcelParamsAll;
            m_ExcelParamsReturned = x_ExcelParamsReturned;
            m_ExcelParamsSentOnlyAll = x_ExcelParamsSentOnlyAll;
            m_ExcelParamsRemaining = x_ExcelParamsRemaining;
            m_ExcelParamsToReturn = x_ExcelParamsToReturn;

            // Initialize simplifier
            m_DataTableManager = new ManageDataTable(m_ConnectedDataBase);
            // The table, request and stock helpers all share the same connection and are used by
            // UpdateParams, SetConditionAllDN and the export.
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            m_StockManagement = new ManageStock(m_ConnectedDataBase);

            m_iIndexButtonModificationBN = x_iIndexButtonSentModification;

            // Configure MFR list
            m_SqlListMfr.m_Params = x_ParamsListMfr.SqlList;
            m_SqlListMfr.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListMfr.m_ActionOnList.m_ActSelectedIndexChanged = () => { RefreshOnIndexChanged(); };

            // Configure Delivery List
            m_SqlListDelivery.m_Params = m_ParamsListStockOnly.SqlList;
            m_SqlListDelivery.m_ParamsSmartList = m_ParamsListStockOnly.SmartSqlList;
            m_SqlListDelivery.m_ConnectedDataBase = m_ConnectedDataBase;
            // The caller's action object replaces whatever the delivery list had, so row events on
            // the lower list are handled outside this class.
            m_SqlListDelivery.m_ActionOnList = x_ActSqlListDelivery;

            // Add element to Qty Filter ComboBox
            m_CBQtyFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            // These strings must match the case labels in UpdateParams and ExportCurrentTable, the
            // keys in InitDictionnaryEnableButton and the comparisons in the properties, letter
            // for letter; a mismatch falls into a default branch or leaves the buttons unchanged.
            m_CBQtyFilter.Items.AddRange(new string[]{"All", "Stock only", "Sent only (ALL DNs)", "Sent only",
                                                      "In prep. only", "Supplied by MFR", "Remaining",
                                                      "Synthesis", "To return", "Returned"});
            // Set before InitEvent attaches the handlers, so this first value triggers no filter
            // update.
            m_CBQtyFilter.Text = "Synthesis";

            // Add element to Filter ComboBox
            m_CBFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            // These values select the condition built in UpdateFilter; its default branch shows an
            // error for anything else.
            m_CBFilter.Items.AddRange(new string[] { "Part Number", "Description", "Location", "Qty OK",
                                                     "Qty KO", "Stock Level", "Stock Level %" });
            m_CBFilter.Text = "Part Number";

            // Create Buttons
            m_BtnArea = new CreateButtonArea(m_PanelBtnArea);
            m_BtnArea.m_PaddingHorizontal = 10;
            m_BtnArea.m_iWidthButton = 110;
            m_BtnArea.m_iBtnPerCol = 1;
            m_BtnArea.CreateButton(4); // 4 buttons
            m_BtnArea.ChangeParameter(x_ActButtonArea);
            m_PanelBtnArea.Size = m_BtnArea.GetSize();

            m_BtnAreaRight = new CreateButtonArea(m_PanelBtnRight);
            m_BtnAreaRight.m_PaddingHorizontal = 10;
            m_BtnAreaRight.m_iWidthButton = 130;
            m_BtnAreaRight.m_iBtnPerCol = 1;
            m_BtnAreaRight.CreateButton(3); // 3 buttons
            m_BtnAreaRight.ChangeParameter(x_ActButtonAreaRight);
            m_PanelBtnRight.Size = m_BtnAreaRight.GetSize();

            m_BtnAreaBottom = new CreateButtonArea(m_PanelBottom);
            m_BtnAreaBottom.m_PaddingHorizontal = 10;
            m_BtnAreaBottom.m_iWidthButton = 110;
            m_BtnAreaBottom.m_iBtnPerCol = 1;
            // The nine bottom buttons line up with the nine flags per filter returned by
            // InitDictionnaryEnableButton.
            m_BtnAreaBottom.CreateButton(9); // 9 buttons
            m_BtnAreaBottom.ChangeParameter(x_ActButtonAreaBottom);
            m_PanelBottom.Size = m_BtnAreaBottom.GetSize();

            // Check SC/PN
            m_astrWrongSC_PN = m_RequestSimplifier.GetAllWrongSC_PN(m_strPCBASelected, true);
            if (m_astrWrongSC_PN.Length != 0)
            {
                CustomMessage.MessageDetails.Show("Error SC_PN", string.Format("There {0} {1} wrong SC_PN\nMore details in {2} Stock (or all)",
                                                  (m_astrWrongSC_PN.Length > 1 ? "are" : "is"), m_astrWrongSC_PN.Length, m_lbQtyFilter.Text), m_astrWrongSC_PN,
                                                  MessageBoxIcon.Hand, false);
            }

            // The buttons are enabled for Synthesis before the form is shown; InitEvent then loads
            // the MFR list, and ResizeComponents lays out controls whose sizes depend on that
            // list.
            UpdateEnableButton();
            Show();
            InitEvent();
            ResizeComponents();
        }

        private void RefreshOnIndexChanged()
        {
            // Reacts only when a non-null MFG order differs from the one last seen; reselecting
            // the same order, or a selection with no order, keeps the current filter and DN combo.
            if (m_OldSelectedMFGOrder != m_SqlListMfr.GetData("MFG Order")
                && m_SqlListMfr.GetData("MFG Order") != null)
            {
                // Setting the combo text after InitEvent can raise its SelectedIndexChanged
                // handler when the value changes, which runs UpdateFilter and UpdateEnableButton.
                m_OldSelectedMFGOrder = m_SqlListMfr.GetData("MFG Order");

                // when change of MFG order, the list is automatically on Synthesis
                m_CBQtyFilter.Text = "Synthesis";

                // add all DN not sent to the combo box to set DN potential return
                m_CBDNPotReturn.Items.Clear();
                // A blank first item lets the user leave the re-affect DN unset; m_strReAffectDN
                // then returns an empty string.
                m_CBDNPotReturn.Items.Add("");
                m_CBDNPotReturn.Items.AddRange(m_RequestSimplifier.GetDNNotSent(m_strPCBASelected, m_strSelectedMFGOrder));
                m_CBDNPotReturn.SelectedItem = "";
            }

            // Other filters already refreshed their buttons through the combo handler; Synthesis
            // may not change the combo, so the buttons are refreshed here for the new DN state.
            if (m_CBQtyFilter.Text.ToUpper() == "Synthesis".ToUpper())
            {
                UpdateEnableButton();
            }

            // Refresh text of modification button
            if (m_bIsDNSent == true)
            {
                // The text follows the sent flag of the selected row in the MFR list.
                m_BtnAreaRight?.ChangeText(m_iIndexButtonModificationBN, "Modify Delivery Note");
            }
            else
            {
                m_BtnAreaRight?.ChangeText(m_iIndexButtonModificationBN, "Send Delivery Note");
            }

            // Always reloads the delivery list, even when the order did not change, so the
            // DN-dependent filters follow the selected row.
            UpdateParams();
        }
        private void InitEvent()
        {
            // Event on Filter Qty Changed
            m_CBQtyFilter.SelectedIndexChanged += (sender,e) =>
            {
                // UpdateFilter reapplies the criteria to the list of the new quantity filter, then
                // the buttons are enabled for that filter.
                UpdateFilter();
                UpdateEnableButton();

                if (m_CBQtyFilter.Text.ToUpper() == "Remaining".ToUpper())
                {
                    // Bottom button 5 is relabelled for Remaining, since the MFR supply action
                    // applies to what is still to prepare; every other filter shows the reset
                    // label.
                    m_BtnAreaBottom.ChangeText(5, "Set MFR supply");
                }
                else
                {
                    m_BtnAreaBottom.ChangeText(5, "Reset MFR supply");
                }
            };

            // Event on Key Down criteria
            m_TBCriteria.KeyDown += (sender,x_Keys) =>
            {
                // Only the Return key applies a typed criterion; other keys just edit the text.
                if (x_Keys.KeyData == Keys.Return)
                {
                    UpdateFilter();
                }
            };

            // Event on criteria Filter changed
            m_CBFilter.SelectedIndexChanged += (sender,e) =>
            {
                // Changing the filter type applies at once with whatever text is in the criteria
                // box.
                UpdateFilter();
            };

            // Update MFR list
            RefreshMfrList();
            // An empty MFR list gets the delivery list loaded directly here.
            if (m_SqlListMfr.m_iTotRow <= 0)
            {
                UpdateFilter();
            }
        }
        private void ResizeComponents()
        {
            // Horizontal gap between each label and its control in the filter row.
            int l_iPadding = 20;
            // Vertical gap between the button panel and the filter row.
            int l_iPadding2 = 5;

            // Centres the title and the PCBA name as one block. Example: form width 1204, title
            // 585, PCBA label 146 gives X = (1204 - 585 - 146) / 2 = 236.
            m_lbTitle.Location = new System.Drawing.Point((this.Size.Width - m_lbTitle.Size.Width - m_lbTitlePCBA.Size.Width) / 2, 0);
            // The PCBA label sits right after the title, vertically centred on it, because the two
            // use different font sizes.
            m_lbTitlePCBA.Location = new System.Drawing.Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePCBA.Size.Height) / 2);  // align text on title

            // The re-affect DN label and combo sit under the end of the title.
            m_lbDescDNPotRet.Location = new System.Drawing.Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + m_lbTitle.Size.Height);
            m_CBDNPotReturn.Location = new System.Drawing.Point(m_lbDescDNPotRet.Width + m_lbDescDNPotRet.Location.X, m_lbDescDNPotRet.Location.Y);

            // From here every control is placed below the one above it, so reordering these lines
            // breaks the stacking.
            m_lbTitleSqlListMfr.Location = new System.Drawing.Point(0, m_lbTitlePCBA.Location.Y + m_lbTitlePCBA.Size.Height + 10);
            m_SqlListMfr.Location = new System.Drawing.Point(0, m_lbTitleSqlListMfr.Location.Y + m_lbTitleSqlListMfr.Size.Height);
            // AdjustSize fixes the MFR list at the form width and 180 pixels, and the panels below
            // are placed from its resulting size.
            m_SqlListMfr.AdjustSize(new System.Drawing.Size(this.Size.Width, 180));

            m_PanelBtnArea.Location = new System.Drawing.Point(0, m_SqlListMfr.Size.Height + m_SqlListMfr.Location.Y);
            // The right button panel is aligned with the form's right edge, minus its own padding
            // and 10 more pixels.
            m_PanelBtnRight.Location = new System.Drawing.Point(this.Size.Width - m_PanelBtnRight.Size.Width - m_BtnAreaRight.m_PaddingHorizontal - 10, m_PanelBtnArea.Location.Y);

            // we take the height of m_TBCriteria as reference, the y location is the highest component
            m_lbCriteria.Location = new System.Drawing.Point(0, l_iPadding2 + m_PanelBtnArea.Location.Y + m_PanelBtnArea.Size.Height + (m_TBCriteria.Size.Height - m_lbCriteria.Size.Height) / 2);
            // The criteria box sets the row top; the labels are shifted down by half the height
            // difference so their text lines up with it.
            m_TBCriteria.Location = new System.Drawing.Point(l_iPadding + m_lbCriteria.Location.X + m_lbCriteria.Size.Width, l_iPadding2 + m_PanelBtnArea.Location.Y + m_PanelBtnArea.Size.Height);

            m_lbFilter.Location = new System.Drawing.Point(l_iPadding + m_TBCriteria.Location.X + m_TBCriteria.Size.Width, m_lbCriteria.Location.Y);
            m_CBFilter.Location = new System.Drawing.Point(l_iPadding + m_lbFilter.Location.X + m_lbFilter.Size.Width, m_TBCriteria.Location.Y);

            m_lbQtyFilter.Location = new System.Drawing.Point(l_iPadding + m_CBFilter.Location.X + m_CBFilter.Size.Width, m_lbCriteria.Location.Y);
            m_CBQtyFilter.Location = new System.Drawing.Point(l_iPadding + m_lbQtyFilter.Location.X + m_lbQtyFilter.Size.Width, m_TBCriteria.Location.Y);

            // The delivery list starts under the quantity filter combo, and the bottom button
            // panel follows its adjusted height.
            m_SqlListDelivery.Location = new System.Drawing.Point(0, m_CBQtyFilter.Location.Y + m_CBQtyFilter.Size.Height);
            m_SqlListDelivery.AdjustSize(new System.Drawing.Size(this.Size.Width, 500));

            m_PanelBottom.Location = new System.Drawing.Point(0, m_SqlListDelivery.Location.Y + m_SqlListDelivery.Size.Height);
        }

        #endregion //Constructor

        #region Methods

        /// <summary>
        ///     Refresh Sql List Mfr
        /// </summary>
        public void RefreshMfrList()
        {
            // The default refresh does not restore the previous selections.
            RefreshMfrList(false);
        }
        /// <summary>
        ///     Refresh Sql List Mfr, set to Synthesis enum
        /// </summary>
        /// <param name="l_bSameIndex">Reset to synthesis (false) or reset index (true)</param>
        public void RefreshMfrList(bool l_bSameIndex)
        {
            // Row positions and row count are saved before the list is re-queried so the view can
            // come back to the same place.
            int l_iIndexMfr = m_SqlListMfr.m_iCurrentRowSelect;
            int l_iIndexDelivery = m_SqlListDelivery.m_iCurrentRowSelect;
            int l_iTotDeliveryBefore = m_SqlListDelivery.m_iTotRow;
            var l_strCurrentFilter = m_CBQtyFilter.Text;

            // do not move lines below
            string l_strRequestSqlListMFG = m_RequestCreator.SelectInMultitable(m_SqlListMfr.m_Params);

            // The PCBA name is escaped before it is placed in the SQL text.
            l_strRequestSqlListMFG = l_strRequestSqlListMFG.Replace("$CurrentPCB", MySql.Data.MySqlClient.MySqlHelper.EscapeString(m_strPCBASelected));
            // Assigning the new table reloads the MFR list; rows may have been added or removed
            // since the last load.
            m_SqlListMfr.m_CurrentDataTable = m_ConnectedDataBase.SendRequest(l_strRequestSqlListMFG);

            // With l_bSameIndex, the same MFR row is selected again, the delivery list is rebuilt,
            // and the previous quantity filter is put back.
            if (l_bSameIndex == true)
            {
                // Move to previous row if the row is not delete
                m_SqlListMfr.GoToRow(l_iIndexMfr);

                // Refresh params to the new MFGOrder
                UpdateParams();

                // Move the desgin to the line without doublon
                if (l_strCurrentFilter.ToUpper() != "Synthesis".ToUpper())
                {
                    // do this before go to row, to update info as the filter use the current MFG order
                    m_CBQtyFilter.Text = l_strCurrentFilter;
                }
                // Moves by the change in row count so the same line stays selected. Example: row 7
                // of 20, and 19 rows after the refresh, gives row 6.
                m_SqlListDelivery.GoToRow(l_iIndexDelivery + (m_SqlListDelivery.m_iTotRow - l_iTotDeliveryBefore));      
            }

            // The MFR list size can change with its content, so everything below it is laid out
            // again.
            ResizeComponents();
        }

        /// <summary>
        ///     Refresh Sql List Delivery
        /// </summary>
        /// <param name="x_strRequestSqlListDelivery">Request for sql list</param>
        public void RefreshList(string x_strRequestSqlListDelivery)
        {
            // Runs the request as given, with no placeholder substitution, and shows the result.
            RefreshList(m_ConnectedDataBase.SendRequest(x_strRequestSqlListDelivery));
        }
        /// <summary>
        ///     Display a data table in Sql List Delivery
        /// </summary>
        /// <param name="x_DataTableToDisplay">Data table to display</param>
        public void RefreshList(DataTable x_DataTableToDisplay)
        {
            // The list is resized to the form width and 500 pixels after each new table, because
            // the content changes its layout.
            m_SqlListDelivery.m_CurrentDataTable = x_DataTableToDisplay;
            m_SqlListDelivery.AdjustSize(new System.Drawing.Size(this.Size.Width, 500));
        }

        /// <summary>
        ///     Update parameters of Sql List Delivery to show appropriate element and can add a
        /// custom condition (in the sql search or in the result datatable)
        /// </summary>
        /// <param name="x_strCondition">Condition request, if use on Sql search, this request must be an
        /// Sql request and if used on datatable, this request must be C# valid</param>
        /// <param name="x_bCondOnDataTable">Indicate if the condition is for the sql request or for the
        /// result data table, true for data table (c#), false for sql search</param>
        public void UpdateParams(string x_strCondition, bool x_bCondOnDataTable)
        {
            // The wait cursor covers the several requests below; it is reset only at the end, so
            // an exception thrown on the way leaves it set.
            Utils.WaitCursor();

            DataTable l_DataTableSynthesis = null;
            DataTable l_DataTableMfr = null;

            string l_strRequestSqlList;
            string l_strRequestMfrSql = "";

            // DataTable.Select expressions on the computed column: positive means still to
            // prepare, negative means more booked than required.
            string l_strCondRemaining = "`Remaining Qty to prepare` > 0";
            string l_strCondPotRet = "`Remaining Qty to prepare` < 0";

            #region Switch Filter Qty
            // Chooses the list parameters for the current filter; the default branch shows an
            // error and keeps the previous parameters.
            switch (m_CBQtyFilter.Text)
            {
                case "Stock only":
                    #region Stock only
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListStockOnly.SmartSqlList;
                    m_SqlListDelivery.m_Params = m_ParamsListStockOnly.SqlList;
                    #endregion //Stock only
                    break;
                case "Sent only (ALL DNs)":
                case "Sent only":
                    #region Send only & Send Only All
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListSentOnly.SmartSqlList;
                    m_SqlListDelivery.m_Params = m_ParamsListSentOnly.SqlList;
                    #endregion //Send only & Send Only All
                    break;
                case "In prep. only":
                    #region In prep only
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListInPrep.SmartSqlList;
                    m_SqlListDelivery.m_Params = m_ParamsListInPrep.SqlList;
                    #endregion //In prep only
                    break;
                case "Supplied by MFR":
                    #region Supplied by MFR
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListSuppliedByMfr.SmartSqlList;
                    m_SqlListDelivery.m_Params = m_ParamsListSuppliedByMfr.SqlList;
                    #endregion //Supplied by MFR
                    break;
                case "Synthesis":
                case "Remaining":
                case "To return":
                    #region Synthesis
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListSynthesis.SmartSqlList;
                    m_SqlListDelivery.m_Params = m_ParamsListSynthesis.SqlList;
                    #endregion //Synthesis
                    break;
                case "All":
                    #region All
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListAll.SmartSqlList;
                    m_SqlListDelivery.m_Params = m_ParamsListAll.SqlList;
                    #endregion //All
                    break;
                case "Returned":
                    #region Returned
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListReturned.SmartSqlList;
                    m_SqlListDelivery.m_Params = m_ParamsListReturned.SqlList;
                    #endregion //Returned
                    break;

                default:
                    #region Default
                    MessageBox.Show("Error switch\nParameters not found in ManufacturingOrder.cs l178", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    #endregion //Default
                    break;
            }
            #endregion //Switch Filter Qty

            // The base request is built from the parameters just chosen, with its placeholders
            // still in place.
            l_strRequestSqlList = m_RequestCreator.SelectInMultitable(m_SqlListDelivery.m_Params);

            // Apply parameter only in sql list
            if (x_strCondition != null && x_bCondOnDataTable == false)
            {
                // For SQL-side conditions, the condition is inserted after every "WHERE" in the
                // request and joined by AND to the conditions already there.
                l_strRequestSqlList = l_strRequestSqlList.Replace("WHERE", "WHERE " + x_strCondition + " AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            }

            // Manage Special char
            l_strRequestSqlList = ManageSpecialChar(l_strRequestSqlList);
            // Only "Sent only" narrows the result to the selected DN; if no DN is selected, the
            // condition compares against the text "[Error no DN selected]".
            if (m_CBQtyFilter.Text == "Sent only")
            {
                l_strRequestSqlList = l_strRequestSqlList.Replace("WHERE", "WHERE " + m_RequestCreator.CreateCondition("BL", "DN N°",
                                                                                      m_SqlListMfr.GetData("DN N°") ?? "[Error no DN selected]") + " AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            }

            // Update data table depend Qty filter
            if (m_CBQtyFilter.Text == "Synthesis" || m_CBQtyFilter.Text == "Remaining" || m_CBQtyFilter.Text == "To return")
            {
                #region Synthesis
                // Get data table sql list
                l_DataTableSynthesis = m_ConnectedDataBase.SendRequest(l_strRequestSqlList);
                // Part Number is made the primary key so that Merge below updates matching rows
                // instead of appending new ones.
                l_DataTableSynthesis.PrimaryKey = new DataColumn[]{l_DataTableSynthesis.Columns["Part Number"]};
                l_DataTableSynthesis = m_DataTableManager.ConvertToInt64(l_DataTableSynthesis);

                // get data table Stock
                l_DataTableMfr = m_StockManagement.SumStockPN(m_DataTableManager.DataColumn(l_DataTableSynthesis, "Part Number"));
                // Stock sums are fetched for the same part numbers and merged onto them by key,
                // adding the stock columns to each part's row.
                l_DataTableMfr.PrimaryKey = new DataColumn[]{l_DataTableMfr.Columns["Part Number"]};
                l_DataTableMfr = m_DataTableManager.ConvertToInt64(l_DataTableMfr);
                l_DataTableSynthesis.Merge(l_DataTableMfr);

                // get data table Booking
                l_strRequestMfrSql = m_StockManagement.SumSentInPrepRqst(m_DataTableManager.DataColumn(l_DataTableSynthesis, "Part Number"));
                // Booking sums are limited to the selected order's DNs; To return counts only the
                // sent DNs, through `$AllDNSent`, because returns concern goods already sent.
                l_strRequestMfrSql = m_CBQtyFilter.Text == "To return" ? l_strRequestMfrSql.Replace("WHERE", "WHERE `BOMorder`.`DN N°`='$AllDNSent' AND ").TrimEnd(new char[] { 'D', 'N', 'A' })
                                                                : l_strRequestMfrSql.Replace("WHERE", "WHERE `BOMorder`.`DN N°`='$AllDN' AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
                l_strRequestMfrSql = ManageSpecialChar(l_strRequestMfrSql);

                // Remove sent and return in remaining
                if (m_CBQtyFilter.Text == "Remaining" || m_CBQtyFilter.Text == "To return")
                {
                    // For Remaining and To return, only bookings not marked returned are counted.
                    // The same request with Returned='1' lists the returned part numbers, and
                    // those rows are dropped from the table.
                    l_strRequestMfrSql = l_strRequestMfrSql.Replace("WHERE", "WHERE `BOMorder`.`Returned`='0' AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
                    l_DataTableSynthesis = m_DataTableManager.RemoveRows(l_DataTableSynthesis, "Part Number", m_DataTableManager.DataColumn(
                                                                                                                m_ConnectedDataBase.SendRequest(l_strRequestMfrSql.Replace("`Returned`='0'", "`Returned`='1'")),
                                                                                                                                          "Part Number"));
                }

                // The booking totals are merged by Part Number, as with the stock totals.
                l_DataTableMfr = m_ConnectedDataBase.SendRequest(l_strRequestMfrSql);
                l_DataTableMfr.PrimaryKey = new DataColumn[]{l_DataTableMfr.Columns["Part Number"]};   // Need a primary key
                l_DataTableMfr = m_DataTableManager.ConvertToInt64(l_DataTableMfr);
                // The next step computes Remaining Qty to prepare = Required Qty - In prep/Sent
                // Qty; for example 10 required and 4 booked gives 6. Parts with no booking get
                // their empty cells set to 0.
                l_DataTableSynthesis.Merge(l_DataTableMfr);

                // Substract booking from RQST, Merge and save result in qty remaining
                l_DataTableSynthesis = m_DataTableManager.ComputeSubstract(l_DataTableSynthesis,
                                                                           "Required Qty",
                                                                           new string[] { "In prep/Sent Qty" },
                                                                           "Remaining Qty to prepare");

                // Default value to 0 instead null
                l_DataTableSynthesis = m_DataTableManager.SetDefaultValue(l_DataTableSynthesis);
                #endregion //Synthesis
            }

            // if filter to remaining then apply it to the list
            if (m_CBQtyFilter.Text == "Remaining")
            {
                #region Remaining
                // Remaining keeps only parts with a positive remainder; when none match, Clone
                // returns an empty table with the same columns, since CopyToDataTable throws on an
                // empty sequence.
                l_DataTableSynthesis = l_DataTableSynthesis.Select(l_strCondRemaining).Any() ? l_DataTableSynthesis.Select(l_strCondRemaining).CopyToDataTable() :
                                                                                                l_DataTableSynthesis.Clone();
                #endregion //Remaining
            }

            if (m_CBQtyFilter.Text == "To return")
            {
                #region Pot Return
                // The DN's sent state comes from the selected MFR row.
                if (m_bIsDNSent == false)
                {
                    // not use when the DN is not sent, we don't have enought information
                    l_DataTableSynthesis = l_DataTableSynthesis.Clone();
                }
                else
                {
                    // Keeps only parts booked beyond their requirement. Example: 10 required and
                    // 13 sent gives -3, which is kept.
                    l_DataTableSynthesis = l_DataTableSynthesis.Select(l_strCondPotRet).Any() ? l_DataTableSynthesis.Select(l_strCondPotRet).CopyToDataTable() :
                                                                                                    l_DataTableSynthesis.Clone();

                    // Remove qty <= 0
                    l_DataTableSynthesis = m_DataTableManager.ComputeSubstract(l_DataTableSynthesis, "Remaining Qty to prepare", 0);
                }
                #endregion //Pot Return
            }

            // The all filter has special case, all filter show all elements and not element without stock or booking like the others filters
            if (m_CBQtyFilter.Text == "All")
            {
                #region All
                // All re-queries instead of reusing the synthesis table and merges in the sent,
                // in-prep and MFR-supplied tables.
                l_DataTableSynthesis = m_ConnectedDataBase.SendRequest(l_strRequestSqlList);
                l_DataTableSynthesis = m_DataTableManager.ConvertToInt64(l_DataTableSynthesis);
                l_DataTableSynthesis.Merge(DataTableSent());                                       // add all element in Send state DN
                l_DataTableSynthesis.Merge(DataTableInPrep());                                     // add all element in In prep state DN
                l_DataTableSynthesis.Merge(DataTableSupplied());                                   // add all element supplied

                l_DataTableSynthesis = m_DataTableManager.SetDefaultValue(l_DataTableSynthesis);
                #endregion //All
            }

            // If is null, we take data in sql list
            if (l_DataTableSynthesis == null)
            {
                // The single-table filters (Stock only, both Sent only, In prep. only, Supplied by
                // MFR, Returned) reach here with no table yet and use the plain request.
                l_DataTableSynthesis = m_ConnectedDataBase.SendRequest(l_strRequestSqlList);
            }

            //  Manage condition on datatable
            if (x_strCondition != null && x_bCondOnDataTable == true)
            {
                // The condition is a DataTable expression; if it references a column this table
                // lacks or is malformed, Select throws EvaluateException, the table stays
                // unfiltered and the criteria box is cleared.
                try
                {
                    l_DataTableSynthesis = l_DataTableSynthesis.Select(x_strCondition).Any() ? l_DataTableSynthesis.Select(x_strCondition).CopyToDataTable() : 
                                                                                                l_DataTableSynthesis.Clone();
                }
                catch (EvaluateException)
                {
                    // dot not match this filter
                    m_TBCriteria.Text = "";     // clear criteria
                }
            }

            // Show SC/PN error in data base
            if (m_astrWrongSC_PN.Length != 0 && (m_CBQtyFilter.Text.ToUpper() == "All".ToUpper() ||
                                                 m_CBQtyFilter.Text.ToUpper() == "Stock only".ToUpper()))
            {
                // The primary key is removed and Part Number is allowed to be null, because the
                // added rows have no part number.
                l_DataTableSynthesis.PrimaryKey = null;
                l_DataTableSynthesis.Columns["Part Number"].AllowDBNull = true;
                for (int i = 0; i < m_astrWrongSC_PN.Length; i++)
                {
                    // Each new row is appended, so the last row is the one that receives the
                    // message.
                    l_DataTableSynthesis.Rows.Add();

                    // last added will be always the current item displayed
                    m_DataTableManager.SafeActionColumn(l_DataTableSynthesis, () =>
                    {
                        l_DataTableSynthesis.Rows[l_DataTableSynthesis.Rows.Count - 1]["Description"] =
                                m_astrWrongSC_PN[i];
                    });

                }
            }

            // Change name
            switch (m_CBQtyFilter.Text)
            {
                // To return exposes the computed column under the name that m_iPotentialReturned
                // reads.
                case "To return":
                    l_DataTableSynthesis.Columns["Remaining Qty to prepare"].ColumnName = "Potential returned Qty";
                    break;
            }

            // The cursor is reset only after the table reaches the list.
            RefreshList(l_DataTableSynthesis);
            Utils.DefaultCursor();
        }

        /// <summary>
        ///     Update parameters of Sql List
        /// </summary>
        public void UpdateParams()
        {
            // With no condition, the full list for the filter is shown and any leftover criteria
            // text is cleared.
            UpdateParams(null, false);
            m_TBCriteria.Text = "";
        }

        /// <summary>
        /// Update Filter
        /// </summary>
        public void UpdateFilter()
        {
            // Null means no condition; the default is filtering the DataTable unless a case
            // switches to SQL.
            string l_strCondition = null;
            bool l_bIsCondOnDataTable = true;
            int l_iQty = 0;

            // Only the stock-level filters need a number; other filters use the text as is.
            if (m_CBFilter.Text == "Stock Level" || m_CBFilter.Text == "Stock Level %")
            {
                try
                {
                    l_iQty = Convert.ToInt32(m_TBCriteria.Text);
                }
                catch
                {
                    // Text that is not a number is replaced with "0", and l_iQty keeps its value
                    // of 0.
                    m_TBCriteria.Text = "0";
                }
            }


            // Part Number and Description are applied in SQL; Location and the quantity checks are
            // applied to the merged DataTable, since they use columns that exist only after
            // merging.
            switch (m_CBFilter.Text)
            {
                case "Part Number":
                    // Empty criteria gives no condition, which shows the whole list.
                    l_strCondition = m_TBCriteria.Text == "" ? null :
                                     m_RequestCreator.CreateCondition(new Condition()
                                     {
                                         Table = "PartNumber",
                                         Restriction = "Part Number=" + m_TBCriteria.Text
                                     });

                    l_bIsCondOnDataTable = false;
                    break;
                case "Description":
                    l_strCondition = m_TBCriteria.Text == "" ? null :
                                     m_RequestCreator.CreateCondition(new Condition()
                                     {
                                         Table = "PartNumber",
                                         Restriction = "Short Description=" + m_TBCriteria.Text
                                     });

                    l_bIsCondOnDataTable = false;
                    break;
                case "Location":
                    l_strCondition = m_TBCriteria.Text == "" ? null :
                                     m_RequestCreator.CreateCondition(new Condition()
                                     {
                                         Table = "Location",
                                         Restriction = "Location=" + m_TBCriteria.Text
                                     });

                    l_bIsCondOnDataTable = true;
                    break;
                case "Qty KO":
                    // Qty KO is a shortage after counting stock and bookings: 10 required, 6 in
                    // stock and 2 booked gives 2 > 0. The criteria text is ignored by this and the
                    // next case.
                    l_strCondition = "(`Required Qty`-`Stock Qty`-`In prep/Sent Qty`)>'0'";
                    l_bIsCondOnDataTable = true;
                    break;
                case "Qty OK":
                    // Qty OK is the opposite test: no shortage, so a difference of 0 or less.
                    l_strCondition = "(`Required Qty`-`Stock Qty`-`In prep/Sent Qty`)<'1'";
                    l_bIsCondOnDataTable = true;
                    break;
                case "Stock Level":
                    // Shortage above a fixed amount. Example: criteria 5 matches parts short by 6
                    // or more.
                    l_strCondition = $"(`Required Qty`-`Stock Qty`-`In prep/Sent Qty`)>'{l_iQty}'";
                    l_bIsCondOnDataTable = true;
                    break;
                case "Stock Level %":
                    // Shortage above a percentage of stock. Example: 50 becomes 0.5, so with 6 in
                    // stock a part matches when it is short by more than 3. InvariantCulture keeps
                    // the decimal point a dot, as the expression needs.
                    l_strCondition = $"(`Required Qty`-`Stock Qty`-`In prep/Sent Qty`)>({(l_iQty / 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture)}*`Stock Qty`)";
                    l_bIsCondOnDataTable = true;
                    break;

                #region Default
                default:
                    MessageBox.Show("Error switch in ManufacturingOrder.cs l435", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                    #endregion //Default
            }

            // Once the criteria box is cleared by hand, the fast-search button goes back to
            // offering the part number search.
            if (m_TSearchMode == SearchMode.ClearFilter && m_TBCriteria.Text == "")
            {
                m_TSearchMode = SearchMode.SearchPN;
                m_BtnAreaBottom.ChangeText(m_iIndexButtonClearFilter, "get PN(shift + Dclic)");
            }
            
            // Both paths rebuild the list; the no-condition path also clears the criteria text.
            if (l_strCondition != null)
            {
                UpdateParams(l_strCondition, l_bIsCondOnDataTable);
            }
            else
            {
                UpdateParams();
            }
        }

        /// <summary>
        ///     Change all special char in string
        /// </summary>
        /// <param name="x_strRequest">Request with special char</param>
        /// <returns>Request without special char</returns>
        private string ManageSpecialChar(string x_strRequest)
        {
            // Works on a copy of the request string, with every placeholder replaced in a fixed
            // order.
            string l_strReturn = x_strRequest;
            int l_iPCBQty;

            try
            {
                // Convert.ToInt32 returns 0 for a null string; text that is not a number throws
                // and is caught below, so a missing or invalid Boards Qty gives 0.
                l_iPCBQty = Convert.ToInt32(m_SqlListMfr.GetData("Boards Qty"));
            }
            catch
            {
                l_iPCBQty = 0;
            }

            // The form with a leading backtick is replaced first and the backtick is consumed with
            // it; both forms must run before `$CurrentPCB`, which is a prefix of `$CurrentPCBQty`.
            // Example: 5 boards turns the placeholder into "5*", a multiplier for the text that
            // follows.
            l_strReturn = l_strReturn.Replace("`$CurrentPCBQty", l_iPCBQty.ToString()+"*");                      // Must be before $CurrentPCB
            l_strReturn = l_strReturn.Replace("$CurrentPCBQty", l_iPCBQty.ToString() + "*");                     // Must be before $CurrentPCB
            // The PCBA name and the MFG order are escaped before insertion; with no selected
            // order, the order placeholder becomes an empty string.
            l_strReturn = l_strReturn.Replace("$CurrentPCB", MySql.Data.MySqlClient.MySqlHelper.EscapeString(m_strPCBASelected));
            l_strReturn = l_strReturn.Replace("$SelectedMFGOrder", MySql.Data.MySqlClient.MySqlHelper.EscapeString(m_SqlListMfr.GetData("MFG Order") ?? ""));          // Set MFGOrder
            // `$AllMFGOrder` becomes an in(...) list of every order shown in the MFR list.
            l_strReturn = l_strReturn.Contains("$AllMFGOrder") ? SetConditionAllMFGorder(l_strReturn) : l_strReturn; // Set All MFGOrder
            // `$AllDNSent` must be handled before `$AllDN`, because the `$AllDN` check also
            // matches inside `$AllDNSent` and would fill it with every DN, not just the sent ones.
            // SetConditionAllDN replaces both forms in one pass.
            l_strReturn = l_strReturn.Contains("$AllDNSent") ? SetConditionAllDN(l_strReturn, m_RequestCreator.CreateCondition("BL", "Sent", "1")) : l_strReturn;
            l_strReturn = l_strReturn.Contains("$AllDN") ? SetConditionAllDN(l_strReturn, "") : l_strReturn;         // Set all DN

            return l_strReturn;
        }

        /// <summary>
        ///     Set condition to "all" with all participant of the current optimisation order
        /// </summary>
        /// <param name="x_strRequest">Request to update all</param>
        /// <returns>Resquest update</returns>
        public string SetConditionAllMFGorder(string x_strRequest)
        {
            // Builds an in(...) list from the MFG Order column of the MFR list.
            string l_strCondition = "in(";
            string[] l_astrColumn = m_SqlListMfr.GetColumn("MFG Order");

            // With no column, the list holds a single error text, which keeps the SQL valid.
            l_strCondition += l_astrColumn == null ? "'[Error no MFG Order Selected]'" : "";
            for (int i = 0; l_astrColumn != null && i < l_astrColumn.Length; i++)
            {
                // Each value is escaped and quoted, with commas between values. Example: orders 12
                // and 13 give in('12','13').
                l_strCondition += $"'{MySql.Data.MySqlClient.MySqlHelper.EscapeString(l_astrColumn[i])}'";
                if (i != l_astrColumn.Length - 1)
                {
                    l_strCondition += ",";
                }
            }

            // Only the exact text `='$AllMFGOrder'` is replaced, so the placeholder must be
            // written with that equals sign and those quotes in the parameters.
            return x_strRequest.Replace("='$AllMFGOrder'", l_strCondition + ")");
        }

        /// <summary>
        ///     Set condition to "all" with all participant of current DeliveryNote
        /// </summary>
        /// <param name="x_strRequest">Request to update all</param>
        /// <param name="x_strCondition">Condition for the selection</param>
        /// <returns>Resquest update</returns>
        public string SetConditionAllDN(string x_strRequest, string x_strCondition)
        {
            // Lists the DNs of the selected MFG order, narrowed by x_strCondition (empty for all
            // DNs), and builds an in(...) list from them.
            string l_strCondition = "in(";
            string[] l_astrColumn = m_strSelectedMFGOrder == null ? new string[] { } :
                                                                    m_RequestSimplifier.DNMfgOrder(m_strSelectedMFGOrder, x_strCondition);

            // No order or no DN gives in('[Error no DN Selected]'), keeping the SQL valid.
            l_strCondition += l_astrColumn.Length == 0 ? "'[Error no DN Selected]'" : "";
            for (int i = 0; i <l_astrColumn.Length; i++)
            {
                l_strCondition += $"'{MySql.Data.MySqlClient.MySqlHelper.EscapeString(l_astrColumn[i])}'";
                if (i != l_astrColumn.Length - 1)
                {
                    l_strCondition += ",";
                }
            }

            // Both placeholders are replaced with the same list, so one call fills whichever is
            // present. Example: DNs 7 and 9 give `DN N°`in('7','9').
            x_strRequest = x_strRequest.Replace("='$AllDNSent'", l_strCondition + ")");
            x_strRequest = x_strRequest.Replace("='$AllDN'", l_strCondition + ")");

            return x_strRequest;
        }
        /// <summary>
        ///     get datatable for the Qty Filter "All"
        /// </summary>
        /// <returns>Datatable with element in sent state</returns>
        public DataTable DataTableSent()
        {
            DataTable l_DataTableMfrSent;
            // Same steps as the list queries: build, fill placeholders, query, convert counts to
            // Int64 so the tables merge with matching column types.
            string l_strRequestSqlListSent = m_RequestCreator.SelectInMultitable(m_ParamsListSentOnly.SqlList);

            l_strRequestSqlListSent = ManageSpecialChar(l_strRequestSqlListSent);
            l_DataTableMfrSent = m_ConnectedDataBase.SendRequest(l_strRequestSqlListSent);

            return m_DataTableManager.ConvertToInt64(l_DataTableMfrSent);
        }
        /// <summary>
        ///     get datatable for the Qty Filter "All"
        /// </summary>
        /// <returns>Datatable with element in prep state</returns>
        public DataTable DataTableInPrep()
        {
            DataTable l_DataTableMfrInPrep;
            // In-prep rows for the All filter, built the same way as DataTableSent.
            string l_strRequestSqlListInPrep = m_RequestCreator.SelectInMultitable(m_ParamsListInPrep.SqlList);

            l_strRequestSqlListInPrep = ManageSpecialChar(l_strRequestSqlListInPrep);
            l_DataTableMfrInPrep = m_ConnectedDataBase.SendRequest(l_strRequestSqlListInPrep);

            return m_DataTableManager.ConvertToInt64(l_DataTableMfrInPrep);
        }

        /// <summary>
        ///     get datatable for the Qty Filter "All"
        /// </summary>
        /// <returns>Datatable with element supplied manualy by MFR</returns>
        public DataTable DataTableSupplied()
        {
            DataTable l_DataTableMfrSupplied;
            // MFR-supplied rows for the All filter, built the same way as DataTableSent.
            string l_strRequestSqlListSupplied = m_RequestCreator.SelectInMultitable(m_ParamsListSuppliedByMfr.SqlList);

            l_strRequestSqlListSupplied = ManageSpecialChar(l_strRequestSqlListSupplied);
            l_DataTableMfrSupplied = m_ConnectedDataBase.SendRequest(l_strRequestSqlListSupplied);

            return m_DataTableManager.ConvertToInt64(l_DataTableMfrSupplied);
        }
        /// <summary>
        ///     Export current Table
        /// </summary>
        public void ExportCurrentTable()
        {
            // local declaration
            ExportExcel l_ExcelParams = null;
            // Clone data table to export to avoid modification on main data table
            DataTable l_DataTableToExport = m_SqlListDelivery.m_CurrentDataTable.Copy();
            // get wild char, no modification on dictionary to keep restricted access to variables
            Dictionary<string, string> l_DicoWildChar = IniDictionnaryWildChar();
            // Kept as the file name only when no case matches, in which case l_ExcelParams stays
            // null and nothing is exported.
            string l_strNameOfFileToSave = "Error";

            #region Switch Qty Filter
            switch (m_CBQtyFilter.Text)
            {
                case "Stock only":
                    #region Stock only
                    // Adds an index column and an empty "Left Qty" column to the exported copy.
                    ManageDataTable.AddColumnIndex(l_DataTableToExport);
                    ManageDataTable.AddEmptyColumn(l_DataTableToExport, "Left Qty", 7);
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsStockOnly, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_ODR{m_strSelectedMFGOrder}";

                    // SafeActionColumn works on the table set in m_Datatable, so that table is
                    // assigned first; the column is removed only if it exists.
                    m_DataTableManager.m_Datatable = l_DataTableToExport;
                    m_DataTableManager.SafeActionColumn("Remaining Stock Qty", () =>
                    {
                        l_DataTableToExport.Columns.Remove("Remaining Stock Qty");
                    });
                    #endregion //Stock only
                    break;
                case "Sent only (ALL DNs)":
                    #region Sent Only (ALL DN)
                    ManageDataTable.AddColumnIndex(l_DataTableToExport);
                    // The shared column gets a name matching the filter, here "Sent Qty"; "In
                    // prep. only" and "Supplied by MFR" below rename it the same way.
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "Sent Qty";
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsSentOnlyAll, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_Sent_ODR{m_strSelectedMFGOrder}";
                    #endregion //Sent Only (ALL DN)
                    break;
                case "Sent only":
                    #region Sent Only (current DN)
                    ManageDataTable.AddColumnIndex(l_DataTableToExport);
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "Sent Qty";
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsSentOnly, l_DicoWildChar);
                    // The file name carries the DN, because this filter covers only the selected
                    // DN; the others carry the MFG order. Example: PCBA ABC, DN 7 gives
                    // ABC_Stock_Sent_DN7.
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_Sent_DN{m_strSelectedDN}";
                    #endregion //Sent Only (current DN)
                    break;
                case "In prep. only":
                    #region In prep only
                    ManageDataTable.AddColumnIndex(l_DataTableToExport);
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "In prep. Qty";
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsInPrep, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_Prep_ODR{m_strSelectedMFGOrder}";
                    #endregion //In prep only
                    break;
                case "Supplied by MFR":
                    #region Supplied by MFR
                    ManageDataTable.AddColumnIndex(l_DataTableToExport);
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "MFR supplied Qty";
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsSuppliedByMfr, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_Supplied_MFR_ODR{m_strSelectedMFGOrder}";
                    #endregion //Supplied by MFR
                    break;
                case "Synthesis":
                    #region Synthesis
                    // The synthesis-type exports get no index column, and "N°" is dropped if
                    // present.
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsSynthesis, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_Synth_ODR{m_strSelectedMFGOrder}";

                    m_DataTableManager.m_Datatable = l_DataTableToExport;
                    m_DataTableManager.SafeActionColumn("N°", () =>
                    {
                        l_DataTableToExport.Columns.Remove("N°");
                    });
                    #endregion //Synthesis
                    break;
                case "Remaining":
                    #region Remaining
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsRemaining, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_Remain_ODR{m_strSelectedMFGOrder}";

                    m_DataTableManager.m_Datatable = l_DataTableToExport;
                    m_DataTableManager.SafeActionColumn("N°", () =>
                    {
                        l_DataTableToExport.Columns.Remove("N°");
                    });
                    #endregion //Remaining
                    break;
                case "To return":
                    #region Pot Return
                    // The booked column is renamed "In Sent Qty", since this filter counts only
                    // sent DNs.
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "In Sent Qty";
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsToReturn, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_Return_ODR{m_strSelectedMFGOrder}";

                    m_DataTableManager.m_Datatable = l_DataTableToExport;
                    m_DataTableManager.SafeActionColumn("N°", () =>
                    {
                        l_DataTableToExport.Columns.Remove("N°");
                    });
                    #endregion //Pot Return
                    break;
                case "All":
                    #region All
                    // All gets the empty "Left Qty" column like Stock only, passed 8 instead of 7.
                    ManageDataTable.AddColumnIndex(l_DataTableToExport);
                    ManageDataTable.AddEmptyColumn(l_DataTableToExport, "Left Qty", 8);
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsAll, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_All_ODR{m_strSelectedMFGOrder}";
                    #endregion //All
                    break;
                case "Returned":
                    #region Returned
                    ManageDataTable.AddColumnIndex(l_DataTableToExport);
                    l_ExcelParams = Utils.ChangeExcelParam(m_ExcelParamsReturned, l_DicoWildChar);
                    l_strNameOfFileToSave = $"{m_strPCBASelected}_Stock_Returned_ODR{m_strSelectedMFGOrder}";
                    #endregion //Returned
                    break;

                #region Default
                default:
                    MessageBox.Show("Error switch\nParameters not found in ManufacturingOrder.cs l676\nCan't export the list", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    #endregion //Default
                    break;
            }
            #endregion //Switch Qty Filter

            // launch export
            if (l_ExcelParams != null)
            {
                // The row count is taken from the displayed table; the copy is sorted by Part
                // Number through Select and saved under the PCBA path, with trailing backslashes
                // trimmed and "\Stock\" added.
                if (m_SqlListDelivery.m_CurrentDataTable.Rows.Count > 0)
                {
                    // note: .copy doesn't keep order, we need to create a copy with an other element 
                    ManageStock.ExportTable(l_DataTableToExport.Select(null, "Part Number").Any() ? l_DataTableToExport.Select(null, "Part Number").CopyToDataTable() : l_DataTableToExport.Clone(), l_ExcelParams,
                                            m_RequestSimplifier.PathPCBA(m_strPCBASelected).TrimEnd(new char[] { '\\' }) + "\\Stock\\", true,
                                            l_strNameOfFileToSave, true);
                }
                else
                {
                    MessageBox.Show("Nothing to export...", "Export list empty", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        ///     Initlaize the dictionary about the enable/disable of buttons
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, bool[]> InitDictionnaryEnableButton()
        {
            /// The first element of each array is the current print stock: true for enable, false for disable
            /// The second element of each array is the compare print stock: true for enable, false for disable
            /// The third element of each array is the not DN sent print: true for enable, false for disable

            #region Dictionnary of enable button
            Dictionary<string, bool[]> l_DicoEnableButton = new Dictionary<string, bool[]>();
            // The flags are rebuilt on every call from the current DN state. Adding is allowed
            // only on an unsent, selected DN; return management only once the DN is sent.
            l_DicoEnableButton.Add("All", new bool[] { true, true, true, // Enable button
                                                        !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable adding (DN is not send and DN is select)
                                                        false,  // Enable Prep only manage
                                                        false,  // Enable Qty supplied by MFR manage
                                                        m_bIsDNSent, // Enable return manage (when the DN is send without error)
                                                        true,
                                                        true});
            l_DicoEnableButton.Add("Stock only", new bool[] { true, true, true, // Enable button
                                                               false,  // Enable adding
                                                               !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable Prep only manage
                                                               false,  // Enable Qty supplied by MFR manage
                                                               m_bIsDNSent, // Enable return manage (when the DN is send without error)
                                                               true,
                                                               true});
            l_DicoEnableButton.Add("Sent only (ALL DNs)", new bool[] { true, true, true, // Enable button
                                                                    false,  // Enable adding
                                                                    !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable Prep only manage
                                                                    false,  // Enable Qty supplied by MFR manage
                                                                    m_bIsDNSent, // Enable return manage (when the DN is send without error)
                                                                    true,
                                                                    true});
            l_DicoEnableButton.Add("Sent only", new bool[] { true, true, true, // Enable button
                                                               false,  // Enable adding
                                                               !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable Prep only manage
                                                               false,  // Enable Qty supplied by MFR manage
                                                               m_bIsDNSent, // Enable return manage (when the DN is send without error)
                                                               true,
                                                               true});
            l_DicoEnableButton.Add("In prep. only", new bool[] { true, true, true, // Enable button
                                                                 !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable adding
                                                                 !m_bIsDNSent,  // Enable Prep only manage
                                                                 false,  // Enable Qty supplied by MFR manage
                                                                 m_bIsDNSent,       // Enable return manage (when the DN is send without error)
                                                                 true,
                                                                 true});
            l_DicoEnableButton.Add("Supplied by MFR", new bool[] { true, true, true, // Enable button
                                                                  !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable adding
                                                                  !m_bIsDNSent,  // Enable Prep only manage
                                                                  true,             // Enable Qty supplied by MFR manage
                                                                  m_bIsDNSent,       // Enable return manage (when the DN is send without error)
                                                                  true,
                                                                  true});
            l_DicoEnableButton.Add("Remaining", new bool[] { true, true, true, // Enable button
                                                              false,         // Enable adding
                                                              !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable Prep only manage
                                                              true,             // Enable Qty supplied by MFR manage
                                                               m_bIsDNSent,       // Enable return manage (when the DN is send without error)
                                                              true,
                                                              true});
            l_DicoEnableButton.Add("Synthesis", new bool[] { true, true, true, // Enable button
                                                             false,         // Enable adding
                                                             !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable Prep only manage
                                                              false,  // Enable Qty supplied by MFR manage
                                                              m_bIsDNSent,       // Enable return manage (when the DN is send without error)
                                                              true,
                                                              true});
            l_DicoEnableButton.Add("To return", new bool[] { true, true, true, // Enable button
                                                             false,         // Enable adding
                                                             !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable Prep only manage
                                                              false,  // Enable Qty supplied by MFR manage
                                                              m_bIsDNSent,       // Enable return manage (when the DN is send without error)
                                                              true,
                                                              true});
            l_DicoEnableButton.Add("Returned", new bool[] { true, true, true, // Enable button
                                                             false,         // Enable adding
                                                             !m_bIsDNSent && (m_strSelectedDN ?? "") != "",  // Enable Prep only manage
                                                              false,  // Enable Qty supplied by MFR manage
                                                              m_bIsDNSent,       // Enable return manage (when the DN is send without error)
                                                              true,
                                                              true});
            #endregion //Dictionnary of enable button

            return l_DicoEnableButton;
        }

        /// <summary>
        ///     Update enable button function of qty filter
        /// </summary>
        private void UpdateEnableButton()
        {
            // The whole dictionary is built on each call, so the flags follow the current MFR
            // selection.
            Dictionary<string, bool[]> l_DicoEnableButton = InitDictionnaryEnableButton();

            // Update
            if (l_DicoEnableButton.ContainsKey(m_CBQtyFilter.Text))
            {
                // An unknown filter text leaves the buttons as they were.
                m_BtnAreaBottom.EnableButton(l_DicoEnableButton[m_CBQtyFilter.Text]);
            }
        }

        /// <summary>
        ///     Initlaize wild char dictionnary
        /// </summary>
        /// <returns>The dictionnary with implemented wild char</returns>
        private Dictionary<string, string> IniDictionnaryWildChar()
        {
            // Placeholders that ChangeExcelParam fills in the Excel template; values from the MFR
            // list can be null when no row is selected.
            var l_DicoWildChar = new Dictionary<string, string>();
            l_DicoWildChar.Add("$MFGName", m_SqlListMfr.GetData("MFG Name"));
            l_DicoWildChar.Add("$AssemblyType", m_SqlListMfr.GetData("Type"));
            l_DicoWildChar.Add("$PCBQuantity", m_SqlListMfr.GetData("Boards Qty"));
            l_DicoWildChar.Add("$MFGOrder", m_strSelectedMFGOrder);

            l_DicoWildChar.Add("$PCBDesc", m_RequestSimplifier.DataPCBA(m_strPCBASelected, "Description"));
            l_DicoWildChar.Add("$CurrentPCB", m_strPCBASelected);
            l_DicoWildChar.Add("$DNN°", m_strSelectedDN);

            return l_DicoWildChar;
        }

        /// <summary>
        ///     Fast search of part number to select selected
        /// </summary>
        /// <param name="x_iButtonIndex">Button index</param>
        public void FastSearchPN(int x_iButtonIndex)
        {
            // The index is stored so UpdateFilter can relabel this button when the criteria box is
            // cleared by hand.
            m_iIndexButtonClearFilter = x_iButtonIndex;
            switch (m_TSearchMode)
            {
                case SearchMode.SearchPN:
                    #region Search
                    // The part number of the selected row becomes the criterion; setting the
                    // filter combo to "Part Number" can itself raise its handler and refilter.
                    m_TBCriteria.Text = m_SqlListDelivery.GetData("Part Number");
                    m_CBFilter.Text = "Part Number";

                    m_BtnAreaBottom.ChangeText(x_iButtonIndex, "Clear filter (shift + Dclic)");
                    m_TSearchMode = SearchMode.ClearFilter;
                    #endregion //Search
                    break;
                case SearchMode.ClearFilter:
                    #region Clear
                    // Clearing the criteria box makes UpdateFilter show the unfiltered list.
                    m_TBCriteria.Text = "";

                    m_BtnAreaBottom.ChangeText(x_iButtonIndex, "get PN (shift + Dclic)");
                    m_TSearchMode = SearchMode.SearchPN;
                    #endregion //Clear
                    break;
            }

            // Always refilters, so the list follows the mode just switched to.
            UpdateFilter();
        }

        #endregion //Methods

        #region Designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container when called from Dispose; the form's base class
            // does the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lbTitleSqlListMfr = new System.Windows.Forms.Label();
            this.m_lbTitlePCBA = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_lbQtyFilter = new System.Windows.Forms.Label();
            this.m_CBQtyFilter = new System.Windows.Forms.ComboBox();
            this.m_lbFilter = new System.Windows.Forms.Label();
            this.m_lbCriteria = new System.Windows.Forms.Label();
            this.m_TBCriteria = new System.Windows.Forms.TextBox();
            this.m_CBFilter = new System.Windows.Forms.ComboBox();
            this.m_PanelBtnArea = new System.Windows.Forms.Panel();
            this.m_PanelBtnRight = new System.Windows.Forms.Panel();
            this.m_PanelBottom = new System.Windows.Forms.Panel();
            this.m_lbDescDNPotRet = new System.Windows.Forms.Label();
            this.m_CBDNPotReturn = new System.Windows.Forms.ComboBox();
            this.m_SqlListDelivery = new GUI.SmartSqlList();
            this.m_SqlListMfr = new GUI.SqlList();
            this.SuspendLayout();
            // 
            // m_lbTitleSqlListMfr
            // 
            this.m_lbTitleSqlListMfr.AutoSize = true;
            this.m_lbTitleSqlListMfr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListMfr.Location = new System.Drawing.Point(75, 67);
            this.m_lbTitleSqlListMfr.Name = "m_lbTitleSqlListMfr";
            this.m_lbTitleSqlListMfr.Size = new System.Drawing.Size(302, 17);
            this.m_lbTitleSqlListMfr.TabIndex = 4;
            this.m_lbTitleSqlListMfr.Text = "Manufacturing Orders && Delivery Notes :";
            // 
            // m_lbTitlePCBA
            // 
            this.m_lbTitlePCBA.AutoSize = true;
            this.m_lbTitlePCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePCBA.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePCBA.Location = new System.Drawing.Point(786, 15);
            this.m_lbTitlePCBA.Name = "m_lbTitlePCBA";
            this.m_lbTitlePCBA.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitlePCBA.TabIndex = 1;
            this.m_lbTitlePCBA.Text = "Not Inizialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(195, 8);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(585, 32);
            this.m_lbTitle.TabIndex = 0;
            this.m_lbTitle.Text = "MANUFACTURING ORDER & DN(s) PCBA :";
            // 
            // m_lbQtyFilter
            // 
            this.m_lbQtyFilter.AutoSize = true;
            this.m_lbQtyFilter.Location = new System.Drawing.Point(462, 300);
            this.m_lbQtyFilter.Name = "m_lbQtyFilter";
            this.m_lbQtyFilter.Size = new System.Drawing.Size(54, 13);
            this.m_lbQtyFilter.TabIndex = 12;
            this.m_lbQtyFilter.Text = "Qty filter : ";
            // 
            // m_CBQtyFilter
            // 
            this.m_CBQtyFilter.FormattingEnabled = true;
            this.m_CBQtyFilter.Location = new System.Drawing.Point(522, 295);
            this.m_CBQtyFilter.Name = "m_CBQtyFilter";
            this.m_CBQtyFilter.Size = new System.Drawing.Size(135, 21);
            this.m_CBQtyFilter.TabIndex = 13;
            // 
            // m_lbFilter
            // 
            this.m_lbFilter.AutoSize = true;
            this.m_lbFilter.Location = new System.Drawing.Point(256, 298);
            this.m_lbFilter.Name = "m_lbFilter";
            this.m_lbFilter.Size = new System.Drawing.Size(38, 13);
            this.m_lbFilter.TabIndex = 10;
            this.m_lbFilter.Text = "Filter : ";
            // 
            // m_lbCriteria
            // 
            this.m_lbCriteria.AutoSize = true;
            this.m_lbCriteria.Location = new System.Drawing.Point(12, 297);
            this.m_lbCriteria.Name = "m_lbCriteria";
            this.m_lbCriteria.Size = new System.Drawing.Size(45, 13);
            this.m_lbCriteria.TabIndex = 8;
            this.m_lbCriteria.Text = "Criteria :";
            // 
            // m_TBCriteria
            // 
            this.m_TBCriteria.Location = new System.Drawing.Point(63, 296);
            this.m_TBCriteria.Name = "m_TBCriteria";
            this.m_TBCriteria.Size = new System.Drawing.Size(187, 20);
            this.m_TBCriteria.TabIndex = 9;
            // 
            // m_CBFilter
            // 
            this.m_CBFilter.FormattingEnabled = true;
            this.m_CBFilter.ItemHeight = 13;
            this.m_CBFilter.Location = new System.Drawing.Point(300, 295);
            this.m_CBFilter.Name = "m_CBFilter";
            this.m_CBFilter.Size = new System.Drawing.Size(156, 21);
            this.m_CBFilter.TabIndex = 11;
            // 
            // m_PanelBtnArea
            // 
            this.m_PanelBtnArea.Location = new System.Drawing.Point(51, 215);
            this.m_PanelBtnArea.Name = "m_PanelBtnArea";
            this.m_PanelBtnArea.Size = new System.Drawing.Size(267, 46);
            this.m_PanelBtnArea.TabIndex = 6;
            // 
            // m_PanelBtnRight
            // 
            this.m_PanelBtnRight.Location = new System.Drawing.Point(390, 215);
            this.m_PanelBtnRight.Name = "m_PanelBtnRight";
            this.m_PanelBtnRight.Size = new System.Drawing.Size(267, 46);
            this.m_PanelBtnRight.TabIndex = 7;
            // 
            // m_PanelBottom
            // 
            this.m_PanelBottom.Location = new System.Drawing.Point(69, 602);
            this.m_PanelBottom.Name = "m_PanelBottom";
            this.m_PanelBottom.Size = new System.Drawing.Size(603, 95);
            this.m_PanelBottom.TabIndex = 15;
            // 
            // m_lbDescDNPotRet
            // 
            this.m_lbDescDNPotRet.AutoSize = true;
            this.m_lbDescDNPotRet.Location = new System.Drawing.Point(596, 55);
            this.m_lbDescDNPotRet.Name = "m_lbDescDNPotRet";
            this.m_lbDescDNPotRet.Size = new System.Drawing.Size(173, 13);
            this.m_lbDescDNPotRet.TabIndex = 2;
            this.m_lbDescDNPotRet.Text = "Selected DN (pot. return re-affect) :";
            // 
            // m_CBDNPotReturn
            // 
            this.m_CBDNPotReturn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CBDNPotReturn.FormattingEnabled = true;
            this.m_CBDNPotReturn.ItemHeight = 13;
            this.m_CBDNPotReturn.Location = new System.Drawing.Point(775, 52);
            this.m_CBDNPotReturn.Name = "m_CBDNPotReturn";
            this.m_CBDNPotReturn.Size = new System.Drawing.Size(76, 21);
            this.m_CBDNPotReturn.TabIndex = 3;
            // 
            // m_SqlListDelivery
            // 
            this.m_SqlListDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListDelivery.Location = new System.Drawing.Point(69, 346);
            this.m_SqlListDelivery.m_RowSelection = true;
            this.m_SqlListDelivery.m_strDesc = "PNs && locations";
            this.m_SqlListDelivery.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListDelivery.Name = "m_SqlListDelivery";
            this.m_SqlListDelivery.Size = new System.Drawing.Size(1059, 239);
            this.m_SqlListDelivery.TabIndex = 14;
            // 
            // m_SqlListMfr
            // 
            this.m_SqlListMfr.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListMfr.Location = new System.Drawing.Point(78, 87);
            this.m_SqlListMfr.m_RowSelection = true;
            this.m_SqlListMfr.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListMfr.Name = "m_SqlListMfr";
            this.m_SqlListMfr.Size = new System.Drawing.Size(1144, 102);
            this.m_SqlListMfr.TabIndex = 5;
            // 
            // ManufacturingOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1204, 862);
            this.Controls.Add(this.m_CBDNPotReturn);
            this.Controls.Add(this.m_lbDescDNPotRet);
            this.Controls.Add(this.m_PanelBottom);
            this.Controls.Add(this.m_PanelBtnRight);
            this.Controls.Add(this.m_PanelBtnArea);
            this.Controls.Add(this.m_lbFilter);
            this.Controls.Add(this.m_lbCriteria);
            this.Controls.Add(this.m_TBCriteria);
            this.Controls.Add(this.m_CBFilter);
            this.Controls.Add(this.m_lbQtyFilter);
            this.Controls.Add(this.m_CBQtyFilter);
            this.Controls.Add(this.m_SqlListDelivery);
            this.Controls.Add(this.m_lbTitleSqlListMfr);
            this.Controls.Add(this.m_SqlListMfr);
            this.Controls.Add(this.m_lbTitlePCBA);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "ManufacturingOrder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ManufacturingOrder";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion //Designer 
#pragma warning restore 1591

        /// <summary>
        /// The two states of the fast search button, held in m_TSearchMode and switched by
        /// FastSearchPN and UpdateFilter.
        /// </summary>
        private enum SearchMode
        {
            SearchPN = 0,
            ClearFilter
        }
    }

}
