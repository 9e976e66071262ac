/*
 * Shows one PCBA as a one-row list of its own record, a filter, and a BOM list below, with two
 * button areas whose actions come from the caller. The full constructor gives every control the
 * same database, fills the "$CurrentPCB" placeholder of both list parameter sets with the selected
 * PCBA, builds the buttons, loads the data, then shows the form and lays it out. RefreshLists is
 * the single reload path: it joins the filter condition with an optional added/modified condition,
 * then reshapes the BOM table to match the view mode. ChangeView and UpdateCustomFilterAddModify
 * step their state field and reload, while AddReference checks a new part reference and inserts it
 * as a BOM row.
 */
using GUI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EPDB_GalbelorPartDataBase
{
    public partial class PCBADetails : Tools.FormTemplate
    {
        /// <summary>
        /// Read from the BOM list on every access, so it returns whatever table that list holds
        /// after the last refresh.
        /// </summary>
        public DataTable m_CurrentDataBOM
        {
            get { return m_SqlListBOM.m_CurrentDataTable; }
        }
        /// <summary>
        /// Reads the "BOM ID" column of the row currently selected in the BOM list.
        /// </summary>
        public string m_strSelectedBOMID
        {
            get { return m_SqlListBOM.GetData("BOM ID"); }
        }
        public string m_strPartNumberSelected
        {
            get { return m_SqlListBOM.GetData("Part Number"); }
        }

        /// <summary>
        /// The PCBA name lives only in the title label text, so setting it changes the title and
        /// the value used by GetValueWildChar and by the SQL conditions in AddReference.
        /// </summary>
        public string m_PCBASelected
        {
            get { return m_lbTitlePCBA.Text; }
            set { m_lbTitlePCBA.Text = value; }
        }

        /// <summary>
        /// ChangeView cycles these in the order Detailled, Condensed, DashCondensed, then back to
        /// Detailled.
        /// </summary>
        public enum ViewMode { Detailled = 0, Condensed = 1, DashCondensed = 2 }
        /// <summary>
        /// When On, RefreshLists limits the BOM list to rows flagged Modified or Added.
        /// </summary>
        private enum CustomFilterAddModify { On = 0, Off = 1 }

        private Tools.ManageDataBase m_ConnectedDataBase;
        private Tools.RequestSimplifier m_RequestSimplifier;
        private Tools.MySQLRequestCreator m_RequestCreator = new Tools.MySQLRequestCreator();
        private Tools.ManageDataTable m_TableManager = new Tools.ManageDataTable();

        /// <summary>
        /// Public, but changing it directly only takes effect on the next RefreshLists.
        /// </summary>
        public ViewMode m_TViewMode = ViewMode.Detailled;
        private CustomFilterAddModify m_TStateCustomFilter = CustomFilterAddModify.Off;

        private CreateButtonArea m_BtnAreaTitle;
        private CreateButtonArea m_BtnAreaBottom;

        /// <summary>
        /// Passed to CondenseList in both condensed views.
        /// </summary>
        private Tools.CondensedList m_ParamsCondenseList;


        /// <summary>
        /// Fixed heights handed to AdjustSize by ResizeComponents, whatever the form size.
        /// </summary>
        private int m_iHeightSqlListPCBA = 100;
        private int m_iHeightSqlListBOM = 500;


        /// <summary>
        /// Runs only the designer layout, so the database, filter setup and button areas stay unset
        /// and the other methods need the full constructor.
        /// </summary>
        public PCBADetails()
        {
            InitializeComponent();
            Show();
        }
        public PCBADetails(Tools.ManageDataBase x_DataBase, string x_strPCBA, Tools.SqlListParameters x_ParamsSqlListPCBA, Tools.ActionSQlList x_ActSqlListPCBA, Tools.FilterParameters x_ParamsFilterBOM, Tools.SqlListParameters x_ParamsSqlListBOM, Tools.CondensedList x_ParamsCondenseList, Tools.ActionSQlList x_ActSqlListBOM, System.Collections.Generic.List<MainForm.STParamsButton> x_ActBtnTitle, System.Collections.Generic.List<MainForm.STParamsButton> x_ActBtnBottom)
        {
            InitializeComponent();

            m_ConnectedDataBase = x_DataBase;
            // Must be set before the list parameters are built below, since GetValueWildChar reads
            // this title text.
            m_PCBASelected = x_strPCBA;
            m_ParamsCondenseList = x_ParamsCondenseList;

            m_RequestSimplifier = new Tools.RequestSimplifier(m_ConnectedDataBase);

            // ChangeSqlListParameters receives the "$CurrentPCB" map, and only the SqlList part of
            // its result is kept.
            m_SqlListPCBA.m_Params = Tools.Utils.ChangeSqlListParameters(x_ParamsSqlListPCBA, GetValueWildChar()).SqlList;
            m_SqlListPCBA.m_ConnectedDataBase = m_ConnectedDataBase;
            // Row selection is turned off here although the designer turns it on.
            m_SqlListPCBA.m_RowSelection = false;
            m_SqlListPCBA.m_ActionOnList = x_ActSqlListPCBA;

            // The filter is cleared before it gets its parameters and text boxes, and
            // Initialization runs only after both are in place.
            m_FilterBOM.ClearAllFilter();
            m_FilterBOM.m_ConnectedDatabase = m_ConnectedDataBase;
            m_FilterBOM.m_Params = x_ParamsFilterBOM.Filter;
            m_FilterBOM.m_TextBoxAssociation.AddRange(x_ParamsFilterBOM.TextBox);
            m_FilterBOM.Initialization();
            // Validating a filter text box reloads both lists with the new condition.
            m_FilterBOM.m_ActValidationTextBox = () => { RefreshLists(); };

            m_SqlListBOM.m_Params = Tools.Utils.ChangeSqlListParameters(x_ParamsSqlListBOM, GetValueWildChar()).SqlList;
            m_SqlListBOM.m_ParamsSmartList = x_ParamsSqlListBOM.SmartSqlList;
            m_SqlListBOM.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListBOM.m_ActionOnList = x_ActSqlListBOM;
            // Replaces the designer's "Total" label text for the detailed view.
            m_SqlListBOM.m_strDesc = "part(s)";

            CreateButton(x_ActBtnTitle, x_ActBtnBottom);

            // Data is loaded before the form is shown, and the layout is computed afterwards from
            // the form's Size.
            RefreshLists();

            Show();
            ResizeComponents();
        }
        /// <summary>
        /// The title area gets 7 buttons of width 80, 3 per column, and the bottom area 15 buttons
        /// of 150 by 35, 3 per column. The caller's button settings are applied only after the
        /// buttons exist, and each panel is then sized to its area so ResizeComponents can stack
        /// the next control under it.
        /// </summary>
        private void CreateButton(System.Collections.Generic.List<MainForm.STParamsButton> x_ActBtnTitle, System.Collections.Generic.List<MainForm.STParamsButton> x_ActBtnBottom)
        {
            m_BtnAreaTitle = new CreateButtonArea(m_PanelBtnTitle);
            m_BtnAreaTitle.m_PaddingHorizontal = 5;
            m_BtnAreaTitle.m_PaddingVertical = 5;
            m_BtnAreaTitle.m_iWidthButton = 80;
            m_BtnAreaTitle.m_iBtnPerCol = 3;
            m_BtnAreaTitle.CreateButton(7);
            m_BtnAreaTitle.ChangeParameter(x_ActBtnTitle);
            m_PanelBtnTitle.Size = m_BtnAreaTitle.GetSize();

            m_BtnAreaBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnAreaBottom.m_PaddingHorizontal = 40;
            m_BtnAreaBottom.m_PaddingVertical = 5;
            m_BtnAreaBottom.m_iWidthButton = 150;
            m_BtnAreaBottom.m_iHeightButton = 35;
            m_BtnAreaBottom.m_iBtnPerCol = 3;
            m_BtnAreaBottom.CreateButton(15);
            m_BtnAreaBottom.ChangeParameter(x_ActBtnBottom);
            m_PanelBtnBottom.Size = m_BtnAreaBottom.GetSize();
        }

        /// <summary>
        /// Builds a fresh map on each call, with one placeholder set to the current PCBA name.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> GetValueWildChar()
        {
            System.Collections.Generic.Dictionary<string, string> Values = new System.Collections.Generic.Dictionary<string, string>();
            Values.Add("$CurrentPCB", m_PCBASelected);
            return Values;
        }

        /// <summary>
        /// Places each control at the bottom edge of the one above it, starting from the title row.
        /// With the designer sizes (form 1204 wide, labels 245 and 146 wide), the main title goes
        /// to X = (1204 - 245 - 146) / 2 = 406. The PCBA label is then vertically centred against
        /// it: (32 - 25) / 2 = 3 in integer division.
        /// </summary>
        private void ResizeComponents()
        {
            // horizontally centered
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePCBA.Size.Width) / 2, 0);
            m_lbTitlePCBA.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePCBA.Size.Height) / 2);

            m_PanelBtnTitle.Location = new Point(m_lbTitlePCBA.Location.X + m_lbTitlePCBA.Size.Width + 10, 0);

            // The title button panel sits at Y = 0, so its height sets where the PCBA list section
            // starts.
            m_lbTitleSqlListPCBA.Location = new Point(0, m_PanelBtnTitle.Size.Height + m_PanelBtnTitle.Location.Y);
            m_SqlListPCBA.Location = new Point(0, m_lbTitleSqlListPCBA.Location.Y + m_lbTitleSqlListPCBA.Height);
            m_SqlListPCBA.AdjustSize(new System.Drawing.Size(Size.Width, m_iHeightSqlListPCBA));

            // Called before the filter's Height is read, so any size change it makes is counted
            // when the BOM list is placed.
            m_FilterBOM.AutoAdjustColumn();
            m_FilterBOM.Location = new Point(0, m_SqlListPCBA.Location.Y + m_SqlListPCBA.Size.Height);
            m_SqlListBOM.Location = new Point(0, m_FilterBOM.Location.Y + m_FilterBOM.Height);
            m_SqlListBOM.AdjustSize(new Size(Size.Width - 20, m_iHeightSqlListBOM)); // -20 for the scrollbar

            m_PanelBtnBottom.Location = new Point(0, m_SqlListBOM.Location.Y + m_SqlListBOM.Size.Height);
        }

        public void RefreshLists()
        {

            // Matches rows flagged Modified or Added, and the parentheses keep the OR together
            // when it is joined with AND below.
            string strIfOneModify = m_RequestCreator.CreateCondition("BOM", "Modified", "1") + " OR " + m_RequestCreator.CreateCondition("BOM", "Added", "1");
            strIfOneModify = string.Format("({0})", strIfOneModify);
            // An empty filter is replaced by "1" and stored back in the filter, so the condition
            // is never empty and the added/modified clause can always follow it. For example, an
            // empty filter with the custom filter On gives "1 AND (...)".
            if (m_FilterBOM.m_strCondtion == "")
            {
                m_FilterBOM.m_strCondtion = "1";
            }
            m_SqlListPCBA.RefreshData();
            m_SqlListBOM.RefreshAll(m_FilterBOM.m_strCondtion + ((m_TStateCustomFilter == CustomFilterAddModify.On) ? " AND " + strIfOneModify : ""));
            // Both condensed views rebuild their data from the table the list has just loaded, so
            // each refresh starts again from the detailed rows.
            switch (m_TViewMode)
            {
                case ViewMode.Detailled:
                    m_SqlListBOM.m_strDesc = "part(s)";
                    break;

                case ViewMode.Condensed:
                    m_SqlListBOM.m_strDesc = "PNs";
                    m_SqlListBOM.ChangeDataSource(m_TableManager.CondenseList(m_SqlListBOM.m_CurrentDataTable, m_ParamsCondenseList));
                    break;

                case ViewMode.DashCondensed:
                    m_SqlListBOM.m_strDesc = "PNs";
                    // Rows are condensed first, then the "Part Reference" column is
                    // dash-condensed.
                    m_SqlListBOM.ChangeDataSource(m_TableManager.DashCondensed(m_TableManager.CondenseList(m_SqlListBOM.m_CurrentDataTable, m_ParamsCondenseList), "Part Reference"));
                    break;
                default:
                    MessageBox.Show("Error switch PCBADetails.cs l142");
                    break;
            }
        }

        /// <summary>
        /// The button text names the view the next click will show, not the current one: leaving
        /// Detailled switches to Condensed and offers "View Dash condensed".
        /// </summary>
        public void ChangeView(int x_iIndexButton)
        {
            switch (m_TViewMode)
            {
                case ViewMode.Detailled:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View Dash condensed\n(R1-R10)");
                    m_TViewMode = ViewMode.Condensed;
                    break;

                case ViewMode.Condensed:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View Detailled");
                    m_TViewMode = ViewMode.DashCondensed;
                    break;

                case ViewMode.DashCondensed:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View Condensed");
                    m_TViewMode = ViewMode.Detailled;
                    break;
                default:
                    MessageBox.Show("Error switch PCBADetails.cs l180");
                    break;
            }
            RefreshLists();
        }

        /// <summary>
        /// As in ChangeView, the button text offers the state the next click will switch to.
        /// </summary>
        public void UpdateCustomFilterAddModify(int x_iIndexButton)
        {
            switch (m_TStateCustomFilter)
            {
                case CustomFilterAddModify.On:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View Added/Modified Ref.");
                    m_TStateCustomFilter = CustomFilterAddModify.Off;
                    break;
                case CustomFilterAddModify.Off:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View All Ref.");
                    m_TStateCustomFilter = CustomFilterAddModify.On;
                    break;
                default:
                    MessageBox.Show("Error switch PCBADetails.cs l199");
                    break;
            }
            RefreshLists();
        }

        /// <summary>
        /// Returns true only when the reference passes every check and the insert is sent. An empty
        /// input or a part number PNExist rejects gives false with no further message, and the "" +
        /// prefix turns a null dialog result into an empty string.
        /// </summary>
        public bool AddReference(string x_strPartNumber)
        {
            bool bError = false;

            string strNewRef = "" + Tools.CustomMessage.InputMessage.Show(string.Format("Enter the Part Reference for the PN : {0}", x_strPartNumber) + string.Format("\n({0})", (m_RequestSimplifier.DataPartNumber(x_strPartNumber, "Short Description"))), "", false);

            string[,] x_MatrixReturnLetterPart = Tools.Utils.GetLetterNumberPart(strNewRef);
            if (m_RequestSimplifier.PNExist(x_strPartNumber) && strNewRef != "")
            {
                // The input must equal its letter part followed by its number part, as in the
                // message: "VIS32" passes, "VI3S2" does not.
                if (strNewRef != x_MatrixReturnLetterPart[0, 0] + x_MatrixReturnLetterPart[1, 0])
                {
                    bError = true;
                    MessageBox.Show(string.Format("The part reference ({0}) must have a part letter followed by a number part.\nE.g. LLLNNN and not LLNLNN neither NNNLLL\nVIS32 and not VI3S2 neither 3VIS", strNewRef), "Wrong part reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Equal to the letter part alone means there are no digits, which is only a
                    // warning the user can accept.
                    if (strNewRef == x_MatrixReturnLetterPart[0, 0])
                    {
                        if (MessageBox.Show(string.Format("The part reference ({0}) doesn't have a numeric part.\nDo you want to continue ?", strNewRef), "Wrong part reference", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            bError = true;
                        }
                    }
                    if (strNewRef == x_MatrixReturnLetterPart[1, 0])
                    {
                        if (MessageBox.Show(string.Format("The part reference ({0}) doesn't have a letter part.\nDo you want to continue ?", strNewRef), "Wrong part reference", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            bError = true;
                        }
                    }
                }

                // Looks for a BOM row on this PCB that already uses the same reference. This check
                // runs even after a format error has set bError.
                DataTable CorrespondingPN = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable("BOM", new string[] { "Part Number", "Item Number", "Short Description" }, m_RequestCreator.CreateCondition(new Tools.Condition[] { new Tools.Condition() { Table = "BOM", Restriction = string.Format("PCB={0}", m_PCBASelected) }, new Tools.Condition() { Table = "BOM", Restriction = string.Format("Part Reference={0}", strNewRef) } })), Tools.ManageDataBase.Access.Read);
                if (CorrespondingPN.Rows.Count > 0)
                {
                    bError = true;
                    MessageBox.Show(string.Format("The part reference ({0}) already exists.\nCorresponding to the PN {1} : ({2}) with the item number : {3}", strNewRef, CorrespondingPN.Rows[0]["Part Number"], CorrespondingPN.Rows[0]["Short Description"], CorrespondingPN.Rows[0]["Item Number"]), "Wrong part reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!bError)
                {
                    // The confirmation is asked only when no earlier check has failed.
                    if (MessageBox.Show(string.Format("Do you want to add this ref : {0} to the PN {1} ?", strNewRef, x_strPartNumber), "Wrong part reference", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        bError = true;
                    }
                }

                if (!bError)
                {
                    // The PN is known to exist from the earlier PNExist check, so Rows[0] is read
                    // for the values copied into the new row.
                    DataTable dtPartNumber = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable("PartNumber", new string[] { "Part Number", "Value", "Short Description", "PCB_Footprint", "ALT_SYMBOLS" }, m_RequestCreator.CreateCondition(new Tools.Condition[] { new Tools.Condition() { Table = "PartNumber", Restriction = string.Format("Part Number={0}", x_strPartNumber) } })), Tools.ManageDataBase.Access.Read);
                    // The new row has Item Number 0, Quantity 1, and both Modified and Added set
                    // to 1, so the added/modified filter shows it.
                    string[] strNewBOMRow = { string.Format("PCB={0}", m_PCBASelected), "Item Number=0", "Quantity=1", string.Format("Value={0}", dtPartNumber.Rows[0]["Value"]), string.Format("Short Description={0}", dtPartNumber.Rows[0]["Short Description"]), string.Format("Part Number={0}", x_strPartNumber), string.Format("Part Reference={0}", strNewRef), "BOM ID=NULL", string.Format("PCB Footprint={0}", dtPartNumber.Rows[0]["PCB_Footprint"]), string.Format("ALT_SYMBOLS={0}", dtPartNumber.Rows[0]["ALT_SYMBOLS"]), "Comment=NULL", "NoExport=0", "Modified=1", "Added=1", "SC_PN=NULL" };

                    m_ConnectedDataBase.SendRequest(m_RequestCreator.InsertInTable("BOM", strNewBOMRow), Tools.ManageDataBase.Access.Write);
                }
            }
            else
            {
                bError = true;
            }
            return (!bError);
        }
    }
}
