/*
 * Shows the stock situation of one PCBA for a chosen build quantity: an upper list with the PCBA's
 * own data and a lower list of its part numbers with stock, required and remaining quantities. The
 * constructor stores five query parameter sets and five export templates, one for each entry of
 * the quantity filter combo. UpdateParams picks the set that matches that combo, runs the query
 * with placeholders filled in by ManageSpecialChar, and adds stock sums, remaining stock and wrong
 * SC_PN rows to the table. It then hands the table to RefreshLists, which applies the criteria
 * filter and reloads both lists. Control events and FastSearchPN go back through UpdateParams, and
 * ExportCurrentTable reads the table left in the lower list.
 */
using GUI;
using Tools;
using CustomMessage = Tools.CustomMessage;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Form whose state lives mostly in its controls: the title label holds the PCBA name and the
    /// quantity text box holds the build quantity that queries and exports read.
    /// </summary>
    public class PCBAStockDetails : FormTemplate
    {
        /// <summary>
        /// Height given to the upper PCBA list by ResizeComponents; changes take effect on the next
        /// resize.
        /// </summary>
        public int m_iHeightSqlListPCBA = 100;
        MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        private ManageDataBase m_ConnectedDataBase;
        private SqlListParameters m_ParamsSqlListDetailsAll;
        private SqlListParameters m_ParamsSqlListDetailsDetails;
        private SqlListParameters m_ParamsSqlListDetailsSum;
        private SqlListParameters m_ParamsSqlListDetailsInPrep;
        private SqlListParameters m_ParamsSqlListDetailsPotRet;
        private ExportExcel m_ExportSqlListStockDetails;
        private ExportExcel m_ExportSqlListStockSum;
        private ExportExcel m_ExportSqlListStockInPrep;
        private ExportExcel m_ExportSqlListStockPotRet;
        private ExportExcel m_ExportSqlListStockAll;
        private RequestSimplifier m_RequestSimplifier;
        private ManageStock m_StockManagement;
        private ManageDataTable m_DataTableManager;
        private CreateButtonArea m_ButtonCreator;
        /// <summary>
        /// SC_PN entries reported as wrong for this PCBA; it stays null until the constructor
        /// fetches it after the first UpdateParams.
        /// </summary>
        private string[] m_astrWrongSCPN;

        /// <summary>
        /// Reads the Part Number cell of the row selected in the lower list.
        /// </summary>
        public string m_strPartNumberSelected { get => m_SqlListPCBAStock.GetData("Part Number"); }
        /// <summary>
        /// The PCBA name is stored only as the title label text, so ManageSpecialChar, the export
        /// and the SC_PN lookup all read it from there.
        /// </summary>
        public string m_PCBASelected { 
            get => m_lbTitlePCBA.Text; 
            set => m_lbTitlePCBA.Text = value;
        }
        public int m_iQty
        {
            // Throws when the box does not hold an integer; SetQuantity keeps the box numeric by
            // restoring a value on bad input.
            get => Convert.ToInt32(m_TBPCBAQty.Text);
            set
            {
                m_TBPCBAQty.Text = value.ToString();
                m_iOldQty = m_iQty;
            }
        }
        /// <summary>
        /// Fallback quantity that SetQuantity restores when the typed text cannot be converted.
        /// </summary>
        public int m_iOldQty;
        /// <summary>
        /// Index of the bottom button whose caption toggles between get PN and Clear filter;
        /// FastSearchPN sets it so RefreshLists can reset that caption.
        /// </summary>
        private int m_iIndexButtonClearFilter = 0;
        //====================================CONSTRUCTOR AND INIT============================================
        public PCBAStockDetails()
        {
            InitializeComponent();
            Show();
        }

        //Constrructor with form params
        public PCBAStockDetails(ManageDataBase x_DataBase, string x_strPCBA, SqlListParameters x_ParamsSqlListPCBA, ActionSQlList x_ActSqlListPCBA, SqlListParameters x_ParamsSqlListOptAll, SqlListParameters x_ParamsSqlListOptDetails, SqlListParameters x_ParamsSqlListOptSum, SqlListParameters x_ParamsSqlListOptInPrep, SqlListParameters x_ParamsSqlListOptPotRet, List<MainForm.STParamsButton> x_ActBottomBtn, ExportExcel x_ExportSqlListStockDetails, ExportExcel x_ExportSqlListStockSum, ExportExcel x_ExportSqlListStockInPrep, ExportExcel x_ExportSqlListStockPotRet, ExportExcel x_ExportSqlListStockAll)
        {
            // Both constructors call Show themselves, so creating the form displays it.
            InitializeComponent();

            //initialization
            m_ConnectedDataBase = x_DataBase;
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            m_StockManagement = new ManageStock(m_ConnectedDataBase);
            m_PCBASelected = x_strPCBA;
            // Starts at a quantity of 1, so the first queries are computed for a single board.
            m_iQty = 1;
            m_ParamsSqlListDetailsAll = x_ParamsSqlListOptAll;
            m_ParamsSqlListDetailsDetails = x_ParamsSqlListOptDetails;
            m_ParamsSqlListDetailsSum = x_ParamsSqlListOptSum;
            m_ParamsSqlListDetailsInPrep = x_ParamsSqlListOptInPrep;
            m_ParamsSqlListDetailsPotRet = x_ParamsSqlListOptPotRet;
            m_ExportSqlListStockInPrep = x_ExportSqlListStockInPrep;
            m_ExportSqlListStockDetails = x_ExportSqlListStockDetails;
            m_ExportSqlListStockSum = x_ExportSqlListStockSum;
            m_ExportSqlListStockPotRet = x_ExportSqlListStockPotRet;
            m_ExportSqlListStockAll = x_ExportSqlListStockAll;
            m_DataTableManager = new ManageDataTable(m_ConnectedDataBase);

            //creating frames
            //Button
            m_ButtonCreator = new CreateButtonArea(m_PanelBottomBtn);
            m_ButtonCreator.m_PaddingHorizontal = 50;
            m_ButtonCreator.m_iWidthButton = 130;
            m_ButtonCreator.m_iBtnPerCol = 1;
            // Six buttons, one per column, built from the actions the caller passed in; the panel
            // is then sized to fit them.
            m_ButtonCreator.CreateButton(6);
            m_ButtonCreator.ChangeParameter(x_ActBottomBtn);
            m_PanelBottomBtn.Size = m_ButtonCreator.GetSize();

            //lists
            m_SqlListPCBA.m_Params = x_ParamsSqlListPCBA.SqlList;
            m_SqlListPCBA.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListPCBA.m_RowSelection = false;
            m_SqlListPCBA.m_ActionOnList = x_ActSqlListPCBA;

            //m_SqlListPCBAStock sql and smart list
            m_SqlListPCBAStock.m_Params = m_ParamsSqlListDetailsSum.SqlList;
            m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsSum.SmartSqlList;
            m_SqlListPCBAStock.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListPCBAStock.m_ActionOnList = x_ActSqlListPCBA;
            m_SqlListPCBAStock.m_strDesc = "PNs && locations";

            //filters
            m_CBQtyFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            m_CBQtyFilter.Items.AddRange(new string[] { "All", "Stock details", "Stock sum", "In prep.", "Potential Mfr return" });
            // Default texts are set before InitEvents wires the change handlers, so these
            // assignments do not trigger a reload; the first load is the explicit UpdateParams
            // call below.
            m_CBQtyFilter.Text = "Stock sum";
            m_CBFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            m_CBFilter.Items.AddRange(new string[] { "Part Number", "Description", "Stock OK", "Stock KO", "Stock Level", "Stock Level %" });
            m_CBFilter.Text = "Part Number";

            UpdateParams();
            Show();
            ResizeComponents();
            // Fetched after the first UpdateParams, so that first load has no wrong SC_PN rows;
            // they are added only by later loads with Stock details or All selected.
            m_astrWrongSCPN = m_RequestSimplifier.GetAllWrongSC_PN(m_PCBASelected, true);
            if (m_astrWrongSCPN.Length != 0)
            {
                // Picks the verb from the count, for example 1 entry gives "There is 1 wrong
                // SC_PN" and 3 give "There are 3 wrong SC_PN".
                CustomMessage.MessageDetails.Show("Error SC_PN", String.Format("There {0} {1} wrong SC_PN\nSelect stock details (in {2}) to view details (or all)",
                    m_astrWrongSCPN.Length > 1 ? "are" : "is", m_astrWrongSCPN.Length, m_lbQtyFilter.Text), m_astrWrongSCPN, MessageBoxIcon.Error, false);
            }

            m_SqlListPCBA.Focus();

            //events
            InitEvents();
        }
        /// <summary>
        /// Stays null unless designer components are added; Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Lays the controls out top to bottom from the current form width; RefreshLists calls it
        /// after each reload because the lists can change size.
        /// </summary>
        private void ResizeComponents()
        {
            int iDistanceBetweenSqlList = 20;// Distance entre les deux listes
            int iPaddingVertical = 5;

            //L'esemble des formulaires utilisé pour l'affichage esthétique
            //Position title
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePCBA.Size.Width) / 2, 0);
            m_lbTitlePCBA.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePCBA.Size.Height) / 2);
            //Position Qty PCBA
            m_lbPCBAQty.Location = new Point((Size.Width - m_lbPCBAQty.Size.Width - m_TBPCBAQty.Size.Width) / 2, m_lbTitlePCBA.Location.Y + m_lbTitlePCBA.Size.Height + Math.Max(m_lbPCBAQty.Size.Height, m_TBPCBAQty.Size.Height) - m_lbPCBAQty.Size.Height);
            m_TBPCBAQty.Location = new Point(m_lbPCBAQty.Location.X + m_lbPCBAQty.Size.Width, m_lbPCBAQty.Location.Y + (m_lbPCBAQty.Size.Height - m_TBPCBAQty.Size.Height) / 4);

            //Sql list PCBA
            m_lbTitleSqlListPCBA.Location = new Point(0, m_TBPCBAQty.Size.Height + m_TBPCBAQty.Location.Y);
            m_SqlListPCBA.Location = new Point(0, m_lbTitleSqlListPCBA.Location.Y + m_lbTitleSqlListPCBA.Height);
            m_SqlListPCBA.AdjustSize(new Size(Size.Width, m_iHeightSqlListPCBA));


            //Les filtres
            //Position filtre
            m_lbCriteria.Location = new Point(0, iPaddingVertical + m_SqlListPCBA.Location.Y + m_SqlListPCBA.Size.Height + (m_TBCriteria.Size.Height - m_lbCriteria.Size.Height) / 2);
            // The criteria box, filter combo, quantity filter and colour checkbox follow each
            // other left to right, each 20 pixels after the end of the previous control.
            m_TBCriteria.Location = new Point(iDistanceBetweenSqlList + m_lbCriteria.Location.X + m_lbCriteria.Size.Width, iPaddingVertical + m_SqlListPCBA.Location.Y + m_SqlListPCBA.Size.Height);
            m_lbFilter.Location = new Point(iDistanceBetweenSqlList + m_TBCriteria.Location.X + m_TBCriteria.Size.Width, m_lbCriteria.Location.Y);
            m_CBFilter.Location = new Point(iDistanceBetweenSqlList + m_lbFilter.Location.X + m_lbFilter.Size.Width, m_TBCriteria.Location.Y);
            m_lbQtyFilter.Location = new Point(iDistanceBetweenSqlList + m_CBFilter.Location.X + m_CBFilter.Size.Width, m_lbCriteria.Location.Y);
            m_CBQtyFilter.Location = new Point(iDistanceBetweenSqlList + m_lbQtyFilter.Location.X + m_lbQtyFilter.Size.Width, m_TBCriteria.Location.Y);
            m_CheckBoxColor.Location = new Point(iDistanceBetweenSqlList + m_CBQtyFilter.Location.X + m_CBQtyFilter.Size.Width, m_lbCriteria.Location.Y);

            //SqlList account
            m_SqlListPCBAStock.Location = new Point(0, Math.Max(m_TBCriteria.Location.Y + m_TBCriteria.Height, m_TBCriteria.Location.Y + m_TBCriteria.Height));
            // The lower list always gets a height of 500, whatever the number of rows; the button
            // panel goes right under it.
            m_SqlListPCBAStock.AdjustSize(new Size(Size.Width, 500));

            //Positionnnement des boutons
            m_PanelBottomBtn.Location = new Point(0, m_SqlListPCBAStock.Location.Y + m_SqlListPCBAStock.Size.Height);
        }

        /// <summary>
        /// State of the FastSearchPN toggle: SearchPN means the next click filters on the selected
        /// part number, ClearFilter means it empties the criteria.
        /// </summary>
        SearchMode m_TSearchMode = SearchMode.SearchPN;
        enum SearchMode { SearchPN, ClearFilter };
        private void InitEvents()
        {
            // Each keystroke updates the quantity, but the lists reload only on Validated, when
            // focus leaves the box.
            m_TBPCBAQty.TextChanged += delegate
            {
                SetQuantity(m_TBPCBAQty.Text);
            };
            m_TBPCBAQty.Validated += delegate
            {
                Utils.WaitCursor();
                UpdateParams();
                Utils.DefaultCursor();
            };
            m_TBPCBAQty.KeyDown += delegate(object sender, KeyEventArgs x_KeyPressed)
            {
                // Return moves focus to the next control, which validates the box and so triggers
                // the reload above.
                if (x_KeyPressed.KeyCode == Keys.Return) SelectNextControl(ActiveControl, true, true, true, true);
            };
            // Colours are applied again each time the lower list gets new data bound.
            m_SqlListPCBAStock.m_ActionOnList.m_ActDataBinded += delegate
            {
                SetColor();
            };
            m_CheckBoxColor.CheckedChanged += delegate
            {
                SetColor();
            };
            m_CBQtyFilter.SelectedIndexChanged += delegate
            {
                UpdateParams();
            };
            m_CBFilter.SelectedIndexChanged += delegate
            {
                UpdateParams();
            };
            m_TBCriteria.KeyDown += delegate(object sender, KeyEventArgs x_KeyPressed)
            {
                if(x_KeyPressed.KeyCode == Keys.Return)
                {
                   UpdateParams();
                }
            };
        }

        /// <summary>
        /// Filters the table built by UpdateParams with a DataTable.Select expression chosen from
        /// the filter combo and criteria text, then reloads both lists.
        /// </summary>
        void RefreshLists(DataTable x_DataTable)
        {
            string strConditions = "";
            switch (m_CBFilter.Text)
            {
                case "Part Number":
                case "Description":
                    if (m_TBCriteria.Text != "") 
                        strConditions = m_RequestCreator.CreateCondition("", m_CBFilter.Text, m_TBCriteria.Text).TrimStart('`').Replace(".", "");
                    break;
                case "Stock OK":
                    // Remaining quantities are integers here, so > -1 keeps rows with zero or more
                    // left.
                    strConditions = "`Remaining Stock Qty` > -1";
                    break;
                case "Stock KO":
                    strConditions = "`Remaining Stock Qty` < 0";
                    break;
                case "Stock Level":
                    if (m_TBCriteria.Text != "")
                        strConditions = "`Remaining Stock Qty` < " + m_TBCriteria.Text;
                    break;
                case "Stock Level %":
                    if (m_TBCriteria.Text != "")
                        strConditions = "`Remaining Stock Qty` < " + m_TBCriteria.Text + " * " + "`Stock Qty`";
                    break;
                default:
                    break;
            }

            if(strConditions != "")
                m_SqlListPCBAStock.m_CurrentDataTable = x_DataTable.Select(strConditions).Any() ? x_DataTable.Select(strConditions).CopyToDataTable() : x_DataTable.Clone();
            else
                m_SqlListPCBAStock.m_CurrentDataTable = x_DataTable;

            // If the user emptied the criteria while the toggle button showed Clear filter, the
            // toggle returns to its get PN state so caption and mode agree.
            if (m_TSearchMode == SearchMode.ClearFilter && m_TBCriteria.Text == "")
            {
                m_TSearchMode = SearchMode.SearchPN;
                m_ButtonCreator.ChangeText(m_iIndexButtonClearFilter, "get PN(shift + Dclic)");
            }
            

            // The upper list is queried again on every refresh so that quantity placeholders
            // follow the current quantity.
            m_SqlListPCBA.m_CurrentDataTable = m_ConnectedDataBase.SendRequest(ManageSpecialChar(m_RequestCreator.SelectInMultitable(m_SqlListPCBA.m_Params)),ManageDataBase.Access.Read);
            ResizeComponents();
        }

        //Need to call this function each request done
        public void UpdateParams()
        {
            DataTable dt = null;
            DataTable dtPrep = null;
            //Changing request parameters
            switch (m_CBQtyFilter.Text)
            {
                case "All":
                    m_SqlListPCBAStock.m_Params = m_ParamsSqlListDetailsAll.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsAll.SmartSqlList;
                    break;
                case "Stock details":
                    m_SqlListPCBAStock.m_Params = m_ParamsSqlListDetailsDetails.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsDetails.SmartSqlList;
                    break;
                case "Stock sum":
                    m_SqlListPCBAStock.m_Params = m_ParamsSqlListDetailsSum.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsSum.SmartSqlList;
                    break;
                case "In prep.":
                    m_SqlListPCBAStock.m_Params = m_ParamsSqlListDetailsInPrep.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsInPrep.SmartSqlList;
                    break;
                case "Potential Mfr return":
                    m_SqlListPCBAStock.m_Params = m_ParamsSqlListDetailsPotRet.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsPotRet.SmartSqlList;
                    break;
                default:
                    // Only reached if the combo text is none of the five entries added in the
                    // constructor; the list then keeps its previous parameters.
                    MessageBox.Show("Params not inizialized\nPCBAStockDetails.cs l65", "Error switch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            

            string strRequest;
            //Sql list home
            if (m_CBQtyFilter.Text != "All")
            {
                strRequest = m_RequestCreator.SelectInMultitable(m_SqlListPCBAStock.m_Params); 
                strRequest = ManageSpecialChar(strRequest);
                dt = m_ConnectedDataBase.SendRequest(strRequest, ManageDataBase.Access.Read);
            }
            else 
            {
                // All has no query of its own for the base rows: it starts from the Stock details
                // query and merges the other sets in below.
                strRequest = m_RequestCreator.SelectInMultitable(m_ParamsSqlListDetailsDetails.SqlList);
                strRequest = ManageSpecialChar(strRequest);
                dt = m_ConnectedDataBase.SendRequest(strRequest, ManageDataBase.Access.Read);
            }

            switch (m_CBQtyFilter.Text)
            {
                case "Stock sum":
                    // Adds the per part number sums to the query result; MissingSchemaAction.Add
                    // creates sum columns the result lacks.
                    dt.Merge(GetStockSum(dt), false, MissingSchemaAction.Add);
                    dt = m_DataTableManager.SetDefaultValue(dt);
                    // The rename has to come before ComputeSubstract, which is given the column
                    // under its new name Stock Sum.
                    dt.Columns["Stock Qty"].ColumnName = "Stock Sum";
                    dt = m_DataTableManager.ComputeSubstract(dt, "Stock Sum", new string[] { "Required Qty" }, "Remaining Stock Qty");
                    break;
                case "Potential Mfr return":
                    dt = AddRemainingStock(dt);
                    break;
                case "All":
                    // In prep. and Potential Mfr return rows are queried and merged into the
                    // detail rows, and the return rows get their Remaining Stock Qty first.
                    dtPrep = m_ConnectedDataBase.SendRequest(ManageSpecialChar(m_RequestCreator.SelectInMultitable(m_ParamsSqlListDetailsInPrep.SqlList)), ManageDataBase.Access.Read);
                    dtPrep = m_DataTableManager.ConvertToInt64(dtPrep);
                    dt.Merge(dtPrep, false, MissingSchemaAction.Add);
                    dtPrep = m_ConnectedDataBase.SendRequest(ManageSpecialChar(m_RequestCreator.SelectInMultitable(m_ParamsSqlListDetailsPotRet.SqlList)), ManageDataBase.Access.Read);
                    dtPrep = m_DataTableManager.ConvertToInt64(AddRemainingStock(dtPrep));
                    dt.Merge(dtPrep, false, MissingSchemaAction.Add);
                    dt = m_DataTableManager.SetDefaultValue(dt);
                    break;
                default:
                    break;
            }

            // Wrong SC_PN rows are added only for Stock details and All.
            if ((m_astrWrongSCPN != null && m_astrWrongSCPN.Length != 0 && m_CBQtyFilter.Text == "Stock details") || m_CBQtyFilter.Text == "All")
            {
                for (int i = 0; i < m_astrWrongSCPN.Length; i++)
                {
                    dt.Rows.Add();
                    m_DataTableManager.SafeActionColumn(dt, delegate 
                    {
                        // Each wrong SC_PN becomes a shortage row with its text as Description and
                        // no stock, e.g. a quantity of 5 gives Required 5 and Remaining -5, so it
                        // turns red and counts as Stock KO.
                        dt.Rows[dt.Rows.Count - 1]["Description"] = m_astrWrongSCPN[i];
                        dt.Rows[dt.Rows.Count - 1]["Required Qty"] = m_iQty;
                        dt.Rows[dt.Rows.Count - 1]["Stock Qty"] = 0;
                        dt.Rows[dt.Rows.Count - 1]["Remaining Stock Qty"] = -m_iQty;
                    });
                }
            }
            

            // Wrong SC_PN rows are added before filtering, so the criteria filter applies to them
            // too.
            RefreshLists(dt);
        }

        private DataTable GetStockSum(DataTable x_DataTable)
        {
            // Sums the stock of the part numbers in the table's Part Number column.
            DataTable dtStockSum = m_StockManagement.SumStockPN(m_DataTableManager.DataColumn(x_DataTable, "Part Number"));
            // The key on Part Number is what lets AddRemainingStock look rows up with Rows.Find.
            dtStockSum.PrimaryKey = new DataColumn[] { dtStockSum.Columns["Part Number"] };
            return dtStockSum;
        }

        /// <summary>Adds the "Remaining Stock Qty" of the rows: the stock sum of their part number (0 without stock)</summary>
        private DataTable AddRemainingStock(DataTable x_DataTable)
        {
            DataTable l_StockSum = GetStockSum(x_DataTable);
            // Columns.Add throws if the table already has a Remaining Stock Qty column, so the
            // input must come without one.
            x_DataTable.Columns.Add("Remaining Stock Qty", typeof(long));
            foreach (DataRow l_Row in x_DataTable.Rows)
            {
                // Find returns null for a part number with no stock entry, and the
                // null-conditional chain then falls back to 0.
                l_Row["Remaining Stock Qty"] = l_StockSum.Rows.Find(l_Row["Part Number"])?["Stock Qty"] ?? 0;
            }
            return x_DataTable;
        }

        //Function to manage wild char (or often forgotten ?)
        private string ManageSpecialChar(string x_strRequest)
        {
            string strReturn = x_strRequest;
            // Order matters: the backticked token is replaced first by the bare number; the plain
            // token then gets the number and a multiplication sign, e.g. 3*; $CurrentPCB comes
            // last because it is a prefix of $CurrentPCBQty and would otherwise leave a stray Qty
            // behind.
            strReturn = strReturn.Replace("`$CurrentPCBQty`", m_iQty.ToString());
            strReturn = strReturn.Replace("$CurrentPCBQty", m_iQty.ToString() + "*");
            // The PCBA name is escaped with MySqlHelper before it goes into the query text.
            strReturn = strReturn.Replace("$CurrentPCB", MySql.Data.MySqlClient.MySqlHelper.EscapeString(m_PCBASelected));

            return strReturn;
        }

        private void SetQuantity(string x_strText)
        {
            //si on supprime ou on voudrait avoir une valeur vide, on remplace automatiquement par zéro
            try
            {
                // An emptied box becomes 0 and the text is selected, so the next keystroke
                // replaces the 0.
                if (x_strText == "")
                {
                    m_iQty = 0;
                    m_TBPCBAQty.SelectAll();
                }
                else
                {
                    // Text such as 12a, or a number too large for an int, throws here and is
                    // handled by the catch.
                    m_iQty = Convert.ToInt32(x_strText);
                }
            }
            //en prévision des lettres rentrées par erreur
            catch
            {
                // Puts back the last accepted quantity.
                m_iQty = m_iOldQty;
            }
        }

        private void SetColor()
        {
            if (m_CheckBoxColor.Checked)
            {
                // Rows with zero or more left are green and rows in shortage are red, matching the
                // Stock OK and Stock KO filters.
                m_SqlListPCBAStock.ChangeColor(new Condition() { Table = "Remaining Stock Qty", Restriction = ">-1" }, Color.ForestGreen);
                m_SqlListPCBAStock.ChangeColor(new Condition() { Table = "Remaining Stock Qty", Restriction = "<0" }, Color.IndianRed);
            }
            else
            {
                m_SqlListPCBAStock.ResetColor();
            }
        }

        /// <summary>
        /// Called from a bottom button; the first click filters the list on the selected part
        /// number, the next one clears the criteria, and each click reloads.
        /// </summary>
        public void FastSearchPN(int x_iButtonIndex)
        {
            m_iIndexButtonClearFilter = x_iButtonIndex;
            switch (m_TSearchMode)
            {
                case SearchMode.SearchPN:
                    m_TBCriteria.Text = m_SqlListPCBAStock.GetData("Part Number");
                    // If the filter was not on Part Number already, changing it fires
                    // SelectedIndexChanged, which also runs UpdateParams before the call below.
                    m_CBFilter.Text = "Part Number";
                    m_ButtonCreator.ChangeText(x_iButtonIndex, "Clear filter (shift + Dclic)");
                    m_TSearchMode = SearchMode.ClearFilter;
                    break;
                case SearchMode.ClearFilter:
                    m_TBCriteria.Text = "";
                    m_ButtonCreator.ChangeText(x_iButtonIndex, "get PN (shift + Dclic)");
                    m_TSearchMode = SearchMode.SearchPN;
                    break;
            }

            UpdateParams();
        }

        /// <summary>
        /// Exports what the lower list shows, already filtered, with the template that matches the
        /// quantity filter.
        /// </summary>
        public void ExportCurrentTable()
        {
            ExportExcel exp = null;
            Dictionary<string, string> dicoWcWord = IniDictionnaryWildChar();
            // This is the list's own table, so the columns added below go into the displayed table
            // itself.
            DataTable dt = m_SqlListPCBAStock.m_CurrentDataTable;
            switch (m_CBQtyFilter.Text)
            {
                case "All":
                    exp = Utils.ChangeExcelParam(m_ExportSqlListStockAll, dicoWcWord);
                    ManageDataTable.AddColumnIndex(dt);
                    break;
                case "Stock details":
                    exp = Utils.ChangeExcelParam(m_ExportSqlListStockDetails, dicoWcWord);
                    ManageDataTable.AddColumnIndex(dt);
                    break;
                case "Stock sum":
                    exp = Utils.ChangeExcelParam(m_ExportSqlListStockSum, dicoWcWord);
                    // The blank columns get names of one, two and three spaces because a DataTable
                    // needs unique column names.
                    ManageDataTable.AddEmptyColumn(dt, " ", dt.Columns.Count);
                    ManageDataTable.AddEmptyColumn(dt, "  ", dt.Columns.Count);
                    ManageDataTable.AddEmptyColumn(dt, "   ", dt.Columns.Count);
                    ManageDataTable.AddEmptyColumn(dt, "Remarks", dt.Columns.Count);
                    ManageDataTable.AddColumnIndex(dt);
                    break;
                case "In prep.":
                    exp = Utils.ChangeExcelParam(m_ExportSqlListStockInPrep, dicoWcWord);
                    ManageDataTable.AddEmptyColumn(dt, "Conditioning", dt.Columns.Count);
                    ManageDataTable.AddEmptyColumn(dt, "Remarks", dt.Columns.Count);
                    ManageDataTable.AddColumnIndex(dt);
                    break;
                case "Potential Mfr return":
                    exp = Utils.ChangeExcelParam(m_ExportSqlListStockPotRet, dicoWcWord);
                    ManageDataTable.AddEmptyColumn(dt, "Conditioning", dt.Columns.Count);
                    ManageDataTable.AddEmptyColumn(dt, "Remarks", dt.Columns.Count);
                    ManageDataTable.AddColumnIndex(dt);
                    break;
                default:
                    MessageBox.Show("Export params not found\nPCBAStockDetails.cs l425", "Error switch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }

            // Nothing is exported when no template matched; files go under the PCBA's path in a
            // Stock folder, named after the PCBA.
            if (exp != null) ManageStock.ExportTable(dt, exp, m_RequestSimplifier.PathPCBA(m_PCBASelected) + "\\Stock\\", true, $"{m_PCBASelected}_Stock", true);
        }

        /// <summary>
        /// Placeholder values for the export templates; here $CurrentPCB is the plain name, unlike
        /// the escaped form used in queries.
        /// </summary>
        private Dictionary<string,string> IniDictionnaryWildChar()
        {
            Dictionary<string,string> dicoReturn = new Dictionary<string, string>();
            dicoReturn.Add("$PCBQuantity", m_iQty.ToString());
            dicoReturn.Add("$PCBDesc", m_RequestSimplifier.DataPCBA(m_PCBASelected, "Description"));
            dicoReturn.Add("$CurrentPCB", m_PCBASelected);
            return dicoReturn;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lbTitlePCBA = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_TBPCBAQty = new System.Windows.Forms.TextBox();
            this.m_lbPCBAQty = new System.Windows.Forms.Label();
            this.m_lbTitleSqlListPCBA = new System.Windows.Forms.Label();
            this.m_CheckBoxColor = new System.Windows.Forms.CheckBox();
            this.m_PanelBottomBtn = new System.Windows.Forms.Panel();
            this.m_SqlListPCBAStock = new GUI.SmartSqlList();
            this.m_SqlListPCBA = new GUI.SqlList();
            this.m_CBFilter = new System.Windows.Forms.ComboBox();
            this.m_TBCriteria = new System.Windows.Forms.TextBox();
            this.m_CBQtyFilter = new System.Windows.Forms.ComboBox();
            this.m_lbCriteria = new System.Windows.Forms.Label();
            this.m_lbFilter = new System.Windows.Forms.Label();
            this.m_lbQtyFilter = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbTitlePCBA
            // 
            this.m_lbTitlePCBA.AutoSize = true;
            this.m_lbTitlePCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePCBA.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePCBA.Location = new System.Drawing.Point(713, 15);
            this.m_lbTitlePCBA.Name = "m_lbTitlePCBA";
            this.m_lbTitlePCBA.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitlePCBA.TabIndex = 2;
            this.m_lbTitlePCBA.Text = "Not Inizialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(352, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(355, 32);
            this.m_lbTitle.TabIndex = 1;
            this.m_lbTitle.Text = "PCBA STOCK DETAILS :";
            // 
            // m_TBPCBAQty
            // 
            this.m_TBPCBAQty.Location = new System.Drawing.Point(562, 64);
            this.m_TBPCBAQty.Name = "m_TBPCBAQty";
            this.m_TBPCBAQty.Size = new System.Drawing.Size(82, 20);
            this.m_TBPCBAQty.TabIndex = 4;
            // 
            // m_lbPCBAQty
            // 
            this.m_lbPCBAQty.AutoSize = true;
            this.m_lbPCBAQty.Location = new System.Drawing.Point(473, 64);
            this.m_lbPCBAQty.Name = "m_lbPCBAQty";
            this.m_lbPCBAQty.Size = new System.Drawing.Size(83, 13);
            this.m_lbPCBAQty.TabIndex = 3;
            this.m_lbPCBAQty.Text = "PCBA Quantity :";
            // 
            // m_lbTitleSqlListPCBA
            // 
            this.m_lbTitleSqlListPCBA.AutoSize = true;
            this.m_lbTitleSqlListPCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListPCBA.Location = new System.Drawing.Point(2, 67);
            this.m_lbTitleSqlListPCBA.Name = "m_lbTitleSqlListPCBA";
            this.m_lbTitleSqlListPCBA.Size = new System.Drawing.Size(113, 17);
            this.m_lbTitleSqlListPCBA.TabIndex = 5;
            this.m_lbTitleSqlListPCBA.Text = "PCBA Details :";
            // 
            // m_CheckBoxColor
            // 
            this.m_CheckBoxColor.AutoSize = true;
            this.m_CheckBoxColor.Location = new System.Drawing.Point(770, 185);
            this.m_CheckBoxColor.Name = "m_CheckBoxColor";
            this.m_CheckBoxColor.Size = new System.Drawing.Size(79, 17);
            this.m_CheckBoxColor.TabIndex = 13;
            this.m_CheckBoxColor.Text = "Color mode";
            this.m_CheckBoxColor.UseVisualStyleBackColor = true;
            // 
            // m_PanelBottomBtn
            // 
            this.m_PanelBottomBtn.Location = new System.Drawing.Point(5, 574);
            this.m_PanelBottomBtn.Name = "m_PanelBottomBtn";
            this.m_PanelBottomBtn.Size = new System.Drawing.Size(602, 100);
            this.m_PanelBottomBtn.TabIndex = 15;
            // 
            // m_SqlListPCBAStock
            // 
            this.m_SqlListPCBAStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPCBAStock.Location = new System.Drawing.Point(5, 277);
            this.m_SqlListPCBAStock.m_RowSelection = true;
            this.m_SqlListPCBAStock.m_strDesc = "Total";
            this.m_SqlListPCBAStock.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPCBAStock.Name = "m_SqlListPCBAStock";
            this.m_SqlListPCBAStock.Size = new System.Drawing.Size(1059, 277);
            this.m_SqlListPCBAStock.TabIndex = 14;
            // 
            // m_SqlListPCBA
            // 
            this.m_SqlListPCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPCBA.Location = new System.Drawing.Point(5, 87);
            this.m_SqlListPCBA.m_RowSelection = true;
            this.m_SqlListPCBA.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPCBA.Name = "m_SqlListPCBA";
            this.m_SqlListPCBA.Size = new System.Drawing.Size(1144, 87);
            this.m_SqlListPCBA.TabIndex = 6;
            // 
            // m_CBFilter
            // 
            this.m_CBFilter.FormattingEnabled = true;
            this.m_CBFilter.Location = new System.Drawing.Point(290, 182);
            this.m_CBFilter.Name = "m_CBFilter";
            this.m_CBFilter.Size = new System.Drawing.Size(156, 21);
            this.m_CBFilter.TabIndex = 10;
            // 
            // m_TBCriteria
            // 
            this.m_TBCriteria.Location = new System.Drawing.Point(53, 183);
            this.m_TBCriteria.Name = "m_TBCriteria";
            this.m_TBCriteria.Size = new System.Drawing.Size(187, 20);
            this.m_TBCriteria.TabIndex = 8;
            // 
            // m_CBQtyFilter
            // 
            this.m_CBQtyFilter.FormattingEnabled = true;
            this.m_CBQtyFilter.Location = new System.Drawing.Point(515, 181);
            this.m_CBQtyFilter.Name = "m_CBQtyFilter";
            this.m_CBQtyFilter.Size = new System.Drawing.Size(135, 21);
            this.m_CBQtyFilter.TabIndex = 12;
            // 
            // m_lbCriteria
            // 
            this.m_lbCriteria.AutoSize = true;
            this.m_lbCriteria.Location = new System.Drawing.Point(2, 184);
            this.m_lbCriteria.Name = "m_lbCriteria";
            this.m_lbCriteria.Size = new System.Drawing.Size(45, 13);
            this.m_lbCriteria.TabIndex = 7;
            this.m_lbCriteria.Text = "Criteria :";
            // 
            // m_lbFilter
            // 
            this.m_lbFilter.AutoSize = true;
            this.m_lbFilter.Location = new System.Drawing.Point(246, 185);
            this.m_lbFilter.Name = "m_lbFilter";
            this.m_lbFilter.Size = new System.Drawing.Size(38, 13);
            this.m_lbFilter.TabIndex = 9;
            this.m_lbFilter.Text = "Filter : ";
            // 
            // m_lbQtyFilter
            // 
            this.m_lbQtyFilter.AutoSize = true;
            this.m_lbQtyFilter.Location = new System.Drawing.Point(455, 186);
            this.m_lbQtyFilter.Name = "m_lbQtyFilter";
            this.m_lbQtyFilter.Size = new System.Drawing.Size(54, 13);
            this.m_lbQtyFilter.TabIndex = 11;
            this.m_lbQtyFilter.Text = "Qty filter : ";
            // 
            // PCBAStockDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1204, 764);
            this.Controls.Add(this.m_lbQtyFilter);
            this.Controls.Add(this.m_lbFilter);
            this.Controls.Add(this.m_lbCriteria);
            this.Controls.Add(this.m_CBQtyFilter);
            this.Controls.Add(this.m_TBCriteria);
            this.Controls.Add(this.m_CBFilter);
            this.Controls.Add(this.m_PanelBottomBtn);
            this.Controls.Add(this.m_CheckBoxColor);
            this.Controls.Add(this.m_SqlListPCBAStock);
            this.Controls.Add(this.m_lbTitleSqlListPCBA);
            this.Controls.Add(this.m_SqlListPCBA);
            this.Controls.Add(this.m_lbPCBAQty);
            this.Controls.Add(this.m_TBPCBAQty);
            this.Controls.Add(this.m_lbTitlePCBA);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "PCBAStockDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PCBAStockDetails";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label m_lbTitlePCBA;
        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.TextBox m_TBPCBAQty;
        private System.Windows.Forms.Label m_lbPCBAQty;
        private System.Windows.Forms.Label m_lbTitleSqlListPCBA;
        /// <summary>
        /// Upper list: the PCBA's own data, reloaded by RefreshLists.
        /// </summary>
        private GUI.SqlList m_SqlListPCBA;
        /// <summary>
        /// Lower list, whose parameters and current table UpdateParams and RefreshLists replace on
        /// every reload.
        /// </summary>
        public GUI.SmartSqlList m_SqlListPCBAStock;
        private System.Windows.Forms.CheckBox m_CheckBoxColor;
        private System.Windows.Forms.Panel m_PanelBottomBtn;
        private System.Windows.Forms.ComboBox m_CBFilter;
        private System.Windows.Forms.TextBox m_TBCriteria;
        private System.Windows.Forms.ComboBox m_CBQtyFilter;
        private System.Windows.Forms.Label m_lbCriteria;
        private System.Windows.Forms.Label m_lbFilter;
        private System.Windows.Forms.Label m_lbQtyFilter;
        #endregion
    }
}
