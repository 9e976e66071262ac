using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using GUI;
using Tools;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rows of one manufacturing order made for a test: a PCB whose BOM holds two part numbers (m_strPN twice, m_strPN2
    /// once), a stock location of each, an order of 3 boards and one delivery note not sent.
    /// </summary>
    public class StockData
    {
        public string m_strPCB, m_strPN, m_strPN2, m_strOrder, m_strDN, m_strStockID, m_strStockID2, m_strConditioning, m_strMaker, m_strType;
        private readonly ProgramFixture m_Program;

        public StockData(ProgramFixture x_Program, int x_iStock = 20)
        {
            m_Program = x_Program;
            string l_strKey = ProgramFixture.Unique("");
            m_strPCB = "PCBS" + l_strKey;
            m_strPN = "PNS" + l_strKey + "A";
            m_strPN2 = "PNS" + l_strKey + "B";
            m_strOrder = "MOS" + l_strKey;
            m_strConditioning = "Reel" + l_strKey;
            m_Program.Sql("INSERT INTO Conditioning (Conditioning) VALUES (@0)", m_strConditioning);
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Short Description`) VALUES (@0, 'stock test A'), (@1, 'stock test B')", m_strPN, m_strPN2);
            m_Program.Sql("INSERT INTO PCBAssembly (PCB, Description) VALUES (@0, 'stock test')", m_strPCB);
            m_Program.Sql("INSERT INTO BOM (PCB, `Part Reference`, `Part Number`, Value) VALUES (@0, 'R1', @1, '1k'), (@0, 'R2', @1, '1k'), (@0, 'C1', @2, '1n')", m_strPCB, m_strPN, m_strPN2);
            m_strMaker = "Maker" + l_strKey;
            m_strType = "Type" + l_strKey;
            m_Program.Sql("INSERT INTO Manufacturer (`MFG Name`) VALUES (@0)", m_strMaker);
            m_Program.Sql("INSERT INTO TypeMFGOrder (Type) VALUES (@0)", m_strType);
            m_Program.Sql("INSERT INTO MFGorder (`MFG Order`, PCBA, `Boards Qty`, `MFG ID`, Type) SELECT @0, @1, 3, m.ID, t.ID FROM Manufacturer m, TypeMFGOrder t WHERE m.`MFG Name`=@2 AND t.Type=@3",
                          m_strOrder, m_strPCB, m_strMaker, m_strType);
            m_strDN = AddDN(m_strOrder);
            m_strStockID = AddStock(m_strPN, x_iStock, "Shelf A");
            m_strStockID2 = AddStock(m_strPN2, 10, "Shelf B");
        }

        /// <summary>A delivery note (not sent) of the order; gives its N°</summary>
        public string AddDN(string x_strOrder)
        {
            m_Program.Sql("INSERT INTO BL (`MFG Order`, Sent) VALUES (@0, 0)", x_strOrder);
            return m_Program.Sql("SELECT MAX(`DN N°`) FROM BL WHERE `MFG Order`=@0", x_strOrder).Rows[0][0].ToString();
        }

        /// <summary>A stock location of the part; gives its ID</summary>
        public string AddStock(string x_strPN, int x_iStock, string x_strShelf)
        {
            m_Program.Sql("INSERT INTO Stock (`Part Number`, Stock, `Cabinet/Shelf`, Conditioning) SELECT @0, @1, @2, ID FROM Conditioning WHERE Conditioning=@3", x_strPN, x_iStock, x_strShelf, m_strConditioning);
            return m_Program.Sql("SELECT MAX(ID) FROM Stock WHERE `Part Number`=@0", x_strPN).Rows[0][0].ToString();
        }

        /// <summary>A BOMorder line (a preparation, or a delivery once its DN is sent); gives its N°</summary>
        public string AddPrep(string x_strPN, string x_strDN, int x_iUnitary, int x_iDelivered, string x_strStockID)
        {
            m_Program.Sql("INSERT INTO BOMorder (`DN N°`, PN, `Unitary Qty`, `Delivered Qty`, `Stock ID`, Returned, SuppliedMFR) VALUES (@0, @1, @2, @3, @4, 0, 0)",
                          x_strDN, x_strPN, x_iUnitary, x_iDelivered, x_strStockID);
            return m_Program.Sql("SELECT MAX(`N°`) FROM BOMorder WHERE PN=@0", x_strPN).Rows[0][0].ToString();
        }

        public int Stock(string x_strStockID) => Convert.ToInt32(m_Program.Sql("SELECT Stock FROM Stock WHERE ID=@0", x_strStockID).Rows[0][0]);

        /// <summary>
        /// Opens the manufacturing order window of the PCB as the PCBA stock details do, selects the delivery note, then the
        /// quantity filter and the part number when given (on the window thread).
        /// </summary>
        public ManufacturingOrder OpenOrder(string x_strFilter, string x_strPN)
        {
            m_Program.m_Main.m_ActPCBAStockDetails.MfrOrderPCBA(m_strPCB);
            ManufacturingOrder l_Order = m_Program.m_Main.m_FormManufacturingOrder;
            Ui.Find<SqlList>(l_Order, "m_SqlListMfr").GoToRowWithValue("DN N°", m_strDN);
            if (x_strFilter != null) l_Order.m_CBQtyFilter.Text = x_strFilter;
            if (x_strPN != null) l_Order.m_SqlListDelivery.GoToRowWithValue("Part Number", x_strPN);
            return l_Order;
        }
    }

    /// <summary>PN stock view, stock picking (PN check box), PN return box and the stock quantities of ManageStock</summary>
    [Collection("Program")]
    public class StockTests
    {
        private readonly ProgramFixture m_Program;
        public StockTests(ProgramFixture x_Program) { m_Program = x_Program; }

        private MainForm m_Main => m_Program.m_Main;

        /// <summary>Close the windows a test opened (on the window thread)</summary>
        private static void Close(params Form[] x_aForms)
        {
            Ui.Run(() => { foreach (Form l_Form in x_aForms.Where(f => f != null && !f.IsDisposed)) l_Form.Close(); });
        }

        private PNStockView OpenStockView(string x_strPN)
        {
            return Ui.Run(() => { m_Main.m_ActTabPN.ViewStockPn(x_strPN, null); return m_Main.m_FormViewStockPN; });
        }

        private static SqlList List(Control x_Form, string x_strName) => Ui.Find<SqlList>(x_Form, x_strName);

        #region PN stock view
        /// <summary>The stock view lists the stock locations, preparations and potential returns of that part only</summary>
        [Fact]
        public void StockViewListsOnlyThePartsRows()
        {
            StockData l_Data = new StockData(m_Program);
            string l_strSecond = l_Data.AddStock(l_Data.m_strPN, 4, "Shelf A2");
            string l_strPrep = l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 5, l_Data.m_strStockID);
            l_Data.AddPrep(l_Data.m_strPN2, l_Data.m_strDN, 1, 3, l_Data.m_strStockID2);
            string l_strSentDN = l_Data.AddDN(l_Data.m_strOrder);
            m_Program.Sql("UPDATE BL SET Sent=1 WHERE `DN N°`=@0", l_strSentDN);
            l_Data.AddPrep(l_Data.m_strPN, l_strSentDN, 2, 6, l_Data.m_strStockID);
            l_Data.AddPrep(l_Data.m_strPN, l_strSentDN, 2, 3, l_strSecond);

            PNStockView l_View = OpenStockView(l_Data.m_strPN);
            try
            {
                Ui.Run(() =>
                {
                    Assert.Equal(l_Data.m_strPN, l_View.m_strPartNumberSelected);
                    Assert.Equal(new[] { l_Data.m_strStockID, l_strSecond }, List(l_View, "m_SqlListStock").GetColumn("ID").OrderBy(s => s));
                    Assert.All(List(l_View, "m_SqlListStock").GetColumn("Part Number"), s => Assert.Equal(l_Data.m_strPN, s));
                    Assert.Equal(new[] { l_strPrep }, List(l_View, "m_SqlListInPrep").GetColumn("N°"));
                    Assert.Equal(new[] { l_strSentDN }, List(l_View, "m_SqlListPotRet").GetColumn("DN N°"));
                    // 6 + 3 picked from two locations for 2 a board on 3 boards: 3 may come back
                    Assert.Equal(new[] { "3" }, List(l_View, "m_SqlListPotRet").GetColumn("Pot. return Qty"));
                });
            }
            finally { Close(l_View); }
        }

        /// <summary>"Delete stock location" asks first: No keeps the current row, Yes deletes it and the list drops it</summary>
        [Fact]
        public void DeleteStockLocationRemovesItsRow()
        {
            StockData l_Data = new StockData(m_Program);
            PNStockView l_View = OpenStockView(l_Data.m_strPN);
            try
            {
                // The part has one location, the current row (with two, under Mono, the refresh of the PN tab that
                // follows the delete hangs in a nested paint of its list)
                string l_strSeen = null;
                Ui.Run(() =>
                {
                    Ui.AnswerMessageBox("No", s => l_strSeen = s);
                    Ui.Click(l_View, "Delete stock location");
                });
                Assert.Contains("'Shelf A' with 20parts", l_strSeen);
                Assert.Equal(1, m_Program.Sql("SELECT ID FROM Stock WHERE ID=@0", l_Data.m_strStockID).Rows.Count);

                string[] l_astrIDs = Ui.Run(() =>
                {
                    Ui.AnswerMessageBox("Yes");
                    Ui.Click(l_View, "Delete stock location");
                    return List(l_View, "m_SqlListStock").GetColumn("ID");
                });
                Assert.Equal(0, m_Program.Sql("SELECT ID FROM Stock WHERE ID=@0", l_Data.m_strStockID).Rows.Count);
                Assert.Empty(l_astrIDs);
            }
            finally { Close(l_View); }
        }

        /// <summary>
        /// With no stock location in the list, deleting says "Stock not found" and editing asks to select one;
        /// nothing is deleted
        /// </summary>
        [Fact]
        public void ButtonsWithoutStockRowAreRefused()
        {
            StockData l_Data = new StockData(m_Program);
            m_Program.Sql("DELETE FROM Stock WHERE ID=@0", l_Data.m_strStockID);
            PNStockView l_View = OpenStockView(l_Data.m_strPN);
            try
            {
                string l_strDelete = null, l_strEdit = null;
                Ui.Run(() =>
                {
                    Ui.AnswerMessageBox("OK", s => l_strDelete = s);
                    Ui.Click(l_View, "Delete stock location");
                    Ui.AnswerMessageBox("OK", s => l_strEdit = s);
                    Ui.Click(l_View, "Edit stock");
                });
                Assert.Contains("Stock not found", l_strDelete);
                Assert.Contains("Please select a PN in the list", l_strEdit);
            }
            finally { Close(l_View); }
        }

        /// <summary>"Add stock location" opens the Stock form with the part filled in; sending it adds the row to the list</summary>
        [Fact]
        public void AddStockLocationInsertsRowOfThePart()
        {
            StockData l_Data = new StockData(m_Program);
            PNStockView l_View = OpenStockView(l_Data.m_strPN);
            try
            {
                string l_strPNShown = Ui.Run(() =>
                {
                    Ui.Click(l_View, "Add stock location");
                    AddInDataBase l_Form = m_Main.m_FormAdd;
                    string l_strPN = l_Form.GetValue("Stock", "Part Number");
                    l_Form.SetValue("Stock", "Stock", "7");
                    l_Form.SetValue("Stock", "Cabinet/Shelf", "Shelf new");
                    l_Form.SetValue("Conditioning", "Conditioning", l_Data.m_strConditioning);
                    Ui.AnswerMessageBox("OK");
                    l_Form.SendToDataBase();
                    return l_strPN;
                });
                Assert.Equal(l_Data.m_strPN, l_strPNShown);
                System.Data.DataTable l_Rows = m_Program.Sql("SELECT ID, Stock FROM Stock WHERE `Part Number`=@0 AND `Cabinet/Shelf`='Shelf new'", l_Data.m_strPN);
                Assert.Equal(1, l_Rows.Rows.Count);
                Assert.Equal(7, Convert.ToInt32(l_Rows.Rows[0]["Stock"]));
                Assert.Contains(l_Rows.Rows[0]["ID"].ToString(), Ui.Run(() => List(l_View, "m_SqlListStock").GetColumn("ID")));
            }
            finally { Close(l_View, Ui.Run(() => m_Main.m_FormAdd)); }
        }

        /// <summary>"Edit stock" opens the selected location in edit mode; saving it from the close prompt updates its quantity and the list</summary>
        [Fact]
        public void EditStockUpdatesTheSelectedLocation()
        {
            StockData l_Data = new StockData(m_Program);
            PNStockView l_View = OpenStockView(l_Data.m_strPN);
            try
            {
                Ui.Dialogs(() =>
                {
                    // the current row, the only location (see DeleteStockLocationRemovesItsRow)
                    Ui.Click(l_View, "Edit stock");
                    AddInDataBase l_Form = m_Main.m_FormAdd;
                    Assert.Equal("20", l_Form.GetValue("Stock", "Stock"));
                    l_Form.SetValue("Stock", "Stock", "11");
                    l_Form.m_bDataChanged = true;
                    l_Form.Close();
                }, Ui.When("Save current", "Yes"), "OK");
                Assert.Equal(11, l_Data.Stock(l_Data.m_strStockID));
                Assert.Equal(new[] { "11" }, Ui.Run(() => List(l_View, "m_SqlListStock").GetColumn("Stock")));
            }
            finally { Close(l_View, Ui.Run(() => m_Main.m_FormAdd)); }
        }

        /// <summary>"View PN" opens the details of the part shown</summary>
        [Fact]
        public void ViewPNOpensThePartDetails()
        {
            StockData l_Data = new StockData(m_Program);
            PNStockView l_View = OpenStockView(l_Data.m_strPN);
            PNDetails l_Details = null;
            try
            {
                l_Details = Ui.Run(() => { Ui.Click(l_View, "View PN (crtl + Dclic)"); return m_Main.m_FormPNDetails; });
                Assert.Equal(l_Data.m_strPN, Ui.Run(() => l_Details.m_strPNSelected));
            }
            finally { Close(l_View, l_Details); }
        }

        /// <summary>Double-clicking the case picture opens the part's case in view mode</summary>
        [Fact]
        public void PictureDoubleClickViewsTheCase()
        {
            StockData l_Data = new StockData(m_Program);
            string l_strCase = ProgramFixture.Unique("CASES");
            m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strCase);
            m_Program.Sql("UPDATE PartNumber SET `Case`=@0 WHERE `Part Number`=@1", l_strCase, l_Data.m_strPN);
            PNStockView l_View = OpenStockView(l_Data.m_strPN);
            try
            {
                string l_strShown = Ui.Run(() =>
                {
                    PictureBox l_Picture = Ui.Find<PictureBox>(l_View, "m_CasePicture");
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l_Picture, new object[] { EventArgs.Empty });
                    return m_Main.m_FormAdd.GetValue("Case", "Case");
                });
                Assert.Equal(l_strCase, l_strShown);
            }
            finally { Close(l_View, Ui.Run(() => m_Main.m_FormAdd)); }
        }
        #endregion

        #region PN check box (stock picking)
        /// <summary>Open the stock picking of a PN from the order window ("Check prepared PNs"), on the window thread</summary>
        private PNCheckBox OpenCheckBox(ManufacturingOrder x_Order)
        {
            Ui.Click(x_Order, "Check prepared PNs");
            return m_Main.m_FormPNCheckBox;
        }

        /// <summary>"Ok" takes the quantity typed from the selected location and records it in BOMorder of that DN</summary>
        [Fact]
        public void PreparationTakesQuantityFromStockIntoBOMorder()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            PNCheckBox l_Check = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, l_Data.m_strPN);
                    l_Check = OpenCheckBox(l_Order);
                    // 2 a board on 3 boards
                    Assert.Equal(6, Ui.Find<IntTextBox>(l_Check, "m_TBQty").m_iValue);
                    Ui.Find<IntTextBox>(l_Check, "m_TBQty").m_iValue = 5;
                    Ui.Click(l_Check, "Ok");
                });
                Assert.Equal(15, l_Data.Stock(l_Data.m_strStockID));
                System.Data.DataTable l_Prep = m_Program.Sql("SELECT `Delivered Qty`, `Stock ID`, `Unitary Qty`, SuppliedMFR FROM BOMorder WHERE PN=@0 AND `DN N°`=@1", l_Data.m_strPN, l_Data.m_strDN);
                Assert.Equal(1, l_Prep.Rows.Count);
                Assert.Equal(5, Convert.ToInt32(l_Prep.Rows[0]["Delivered Qty"]));
                Assert.Equal(l_Data.m_strStockID, l_Prep.Rows[0]["Stock ID"].ToString());
                Assert.Equal(2, Convert.ToInt32(l_Prep.Rows[0]["Unitary Qty"]));
                Assert.True(Ui.Run(() => l_Check.IsDisposed));
            }
            finally { Close(l_Check, l_Order); }
        }

        /// <summary>A quantity above the stock of the location is refused: the box stays open and nothing is written</summary>
        [Fact]
        public void QuantityAboveStockIsRefusedAndChangesNothing()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            PNCheckBox l_Check = null;
            try
            {
                string l_strSeen = null;
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, l_Data.m_strPN);
                    l_Check = OpenCheckBox(l_Order);
                    Ui.Find<IntTextBox>(l_Check, "m_TBQty").m_iValue = 21;
                    Ui.AnswerMessageBox("OK", s => l_strSeen = s);
                    Ui.Click(l_Check, "Ok");
                });
                Assert.Contains("above the stock", l_strSeen);
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));
                Assert.Equal(0, m_Program.Sql("SELECT * FROM BOMorder WHERE PN=@0", l_Data.m_strPN).Rows.Count);
                Assert.False(Ui.Run(() => l_Check.IsDisposed));
            }
            finally { Close(l_Check, l_Order); }
        }

        /// <summary>"Get just" gives the required quantity, "Get all" the whole stock, "Back all" 0, which puts the preparation back</summary>
        [Fact]
        public void FillButtonsSetTheQuantityAndBackAllReturnsThePreparation()
        {
            StockData l_Data = new StockData(m_Program);
            string l_strPrep = l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 4, l_Data.m_strStockID);
            m_Program.Sql("UPDATE Stock SET Stock=16 WHERE ID=@0", l_Data.m_strStockID);
            ManufacturingOrder l_Order = null;
            PNCheckBox l_Check = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder("In prep. only", l_Data.m_strPN);
                    l_Check = OpenCheckBox(l_Order);
                    IntTextBox l_Qty = Ui.Find<IntTextBox>(l_Check, "m_TBQty");
                    Assert.Equal(4, l_Qty.m_iValue);
                    Ui.Click(l_Check, "Get all");
                    Assert.Equal(20, l_Qty.m_iValue);
                    Ui.Click(l_Check, "Get just");
                    Assert.Equal(6, l_Qty.m_iValue);
                    Ui.Click(l_Check, "Back all");
                    Assert.Equal(0, l_Qty.m_iValue);
                    Ui.Click(l_Check, "Ok");
                });
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));
                Assert.Equal("0", m_Program.Sql("SELECT `Delivered Qty` FROM BOMorder WHERE `N°`=@0", l_strPrep).Rows[0][0].ToString());
            }
            finally { Close(l_Check, l_Order); }
        }

        /// <summary>"Get 1st prep." loads the existing preparation of the PN in that DN: its location and quantity</summary>
        [Fact]
        public void GetFirstPrepLoadsTheExistingPreparation()
        {
            StockData l_Data = new StockData(m_Program);
            string l_strOther = l_Data.AddStock(l_Data.m_strPN, 8, "Shelf A2");
            l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 3, l_strOther);
            ManufacturingOrder l_Order = null;
            PNCheckBox l_Check = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, l_Data.m_strPN);
                    l_Check = OpenCheckBox(l_Order);
                    List(l_Check, "m_SqlListStock").GoToRowWithValue("ID", l_Data.m_strStockID);
                    Ui.Click(l_Check, "Get 1st prep.");
                    Assert.Equal(3, Ui.Find<IntTextBox>(l_Check, "m_TBQty").m_iValue);
                    Assert.Equal(l_strOther, List(l_Check, "m_SqlListStock").GetData("ID"));
                    Assert.Equal("3", Ui.Find<Label>(l_Check, "m_lbQtyPrep").Text);
                });
            }
            finally { Close(l_Check, l_Order); }
        }

        /// <summary>"Next" and "Previous" reopen the box on the next / previous PN without writing anything</summary>
        [Fact]
        public void NextAndPreviousMoveWithoutSaving()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            PNCheckBox l_Check = null;
            try
            {
                string[] l_astrPN = Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, l_Data.m_strPN);
                    l_Check = OpenCheckBox(l_Order);
                    Ui.Find<IntTextBox>(l_Check, "m_TBQty").m_iValue = 2;
                    Ui.Click(l_Check, "Next");
                    l_Check = m_Main.m_FormPNCheckBox;
                    string l_strNext = Ui.Find<Label>(l_Check, "m_lbPN").Text;
                    Ui.Click(l_Check, "Previous");
                    l_Check = m_Main.m_FormPNCheckBox;
                    return new[] { l_strNext, Ui.Find<Label>(l_Check, "m_lbPN").Text };
                });
                Assert.Equal(new[] { l_Data.m_strPN2, l_Data.m_strPN }, l_astrPN);
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));
                Assert.Equal(0, m_Program.Sql("SELECT * FROM BOMorder WHERE `DN N°`=@0", l_Data.m_strDN).Rows.Count);
            }
            finally { Close(l_Check, l_Order); }
        }

        /// <summary>"Cancel" closes the box and writes nothing</summary>
        [Fact]
        public void CancelClosesWithoutWriting()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            PNCheckBox l_Check = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, l_Data.m_strPN);
                    l_Check = OpenCheckBox(l_Order);
                    Ui.Click(l_Check, "Cancel");
                });
                Assert.True(Ui.Run(() => l_Check.IsDisposed));
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));
                Assert.Equal(0, m_Program.Sql("SELECT * FROM BOMorder WHERE `DN N°`=@0", l_Data.m_strDN).Rows.Count);
            }
            finally { Close(l_Check, l_Order); }
        }
        #endregion

        #region PN return box
        /// <summary>
        /// A sent DN with 9 of the PN delivered for 6 used: returns 3. Opens the order window on it, filter "To return", the PN
        /// selected, and the return box through "PNs return" (on the window thread).
        /// </summary>
        private PNreturnBox OpenReturnBox(StockData x_Data, out ManufacturingOrder x_Order)
        {
            x_Order = x_Data.OpenOrder("To return", x_Data.m_strPN);
            Ui.Click(x_Order, "PNs return");
            return m_Main.m_FormPNReturnBox;
        }

        private static string SentDNWithReturn(ProgramFixture x_Program, StockData x_Data)
        {
            x_Data.AddPrep(x_Data.m_strPN, x_Data.m_strDN, 2, 9, x_Data.m_strStockID);
            x_Program.Sql("UPDATE BL SET Sent=1 WHERE `DN N°`=@0", x_Data.m_strDN);
            return x_Data.m_strDN;
        }

        /// <summary>"Ok" puts the returned quantity back into the selected location and marks the line returned</summary>
        [Fact]
        public void ReturnPutsPartsBackIntoStock()
        {
            StockData l_Data = new StockData(m_Program);
            SentDNWithReturn(m_Program, l_Data);
            ManufacturingOrder l_Order = null;
            PNreturnBox l_Return = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Return = OpenReturnBox(l_Data, out l_Order);
                    Assert.Equal(3, Ui.Find<IntTextBox>(l_Return, "m_TBReturned").m_iValue);
                    Ui.Find<IntTextBox>(l_Return, "m_TBReturned").m_iValue = 2;
                    Ui.Click(Ui.Find<Panel>(l_Return, "m_PanelBtnTextBox"), "Ok");
                });
                Assert.Equal(22, l_Data.Stock(l_Data.m_strStockID));
                Assert.Equal("True", m_Program.Sql("SELECT Returned FROM BOMorder WHERE PN=@0 AND `DN N°`=@1", l_Data.m_strPN, l_Data.m_strDN).Rows[0][0].ToString());
            }
            finally { Close(l_Return, l_Order); }
        }

        /// <summary>Choosing an unsent DN of another order re-affects the returned parts to it as a new preparation</summary>
        [Fact]
        public void ReturnReaffectedToAnotherDN()
        {
            StockData l_Data = new StockData(m_Program);
            SentDNWithReturn(m_Program, l_Data);
            string l_strOrder2 = l_Data.m_strOrder + "B";
            m_Program.Sql("INSERT INTO MFGorder (`MFG Order`, PCBA, `Boards Qty`) VALUES (@0, @1, 1)", l_strOrder2, l_Data.m_strPCB);
            string l_strDN2 = l_Data.AddDN(l_strOrder2);
            ManufacturingOrder l_Order = null;
            PNreturnBox l_Return = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Return = OpenReturnBox(l_Data, out l_Order);
                    ComboBox l_DN = Ui.Find<ComboBox>(l_Return, "m_CBDN");
                    Assert.Contains(l_strDN2, l_DN.Items.Cast<object>().Select(o => o.ToString()));
                    l_DN.SelectedItem = l_strDN2;
                    Assert.Equal(l_strOrder2, Ui.Find<Label>(l_Return, "m_lbMFGorder").Text);
                    Ui.Click(Ui.Find<Panel>(l_Return, "m_PanelBtnGroupBox"), "Ok");
                });
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));
                Assert.Equal("True", m_Program.Sql("SELECT Returned FROM BOMorder WHERE PN=@0 AND `DN N°`=@1", l_Data.m_strPN, l_Data.m_strDN).Rows[0][0].ToString());
                System.Data.DataTable l_New = m_Program.Sql("SELECT `Delivered Qty`, Returned FROM BOMorder WHERE PN=@0 AND `DN N°`=@1", l_Data.m_strPN, l_strDN2);
                Assert.Equal(1, l_New.Rows.Count);
                Assert.Equal(3, Convert.ToInt32(l_New.Rows[0]["Delivered Qty"]));
            }
            finally { Close(l_Return, l_Order); }
        }

        /// <summary>A negative returned quantity typed is reset to 0 (m_ActNegativeValue)</summary>
        [Fact]
        public void NegativeReturnedQuantityIsResetToZero()
        {
            StockData l_Data = new StockData(m_Program);
            SentDNWithReturn(m_Program, l_Data);
            ManufacturingOrder l_Order = null;
            PNreturnBox l_Return = null;
            try
            {
                string l_strText = Ui.Run(() =>
                {
                    l_Return = OpenReturnBox(l_Data, out l_Order);
                    IntTextBox l_Qty = Ui.Find<IntTextBox>(l_Return, "m_TBReturned");
                    l_Qty.Text = "-4";
                    return l_Qty.Text;
                });
                Assert.Equal("0", l_strText);
            }
            finally { Close(l_Return, l_Order); }
        }

        /// <summary>"Cancel" closes the return box and writes nothing</summary>
        [Fact]
        public void ReturnCancelWritesNothing()
        {
            StockData l_Data = new StockData(m_Program);
            SentDNWithReturn(m_Program, l_Data);
            ManufacturingOrder l_Order = null;
            PNreturnBox l_Return = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Return = OpenReturnBox(l_Data, out l_Order);
                    Ui.Click(l_Return, "Cancel");
                });
                Assert.True(Ui.Run(() => l_Return.IsDisposed));
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));
                Assert.Equal("False", m_Program.Sql("SELECT Returned FROM BOMorder WHERE PN=@0", l_Data.m_strPN).Rows[0][0].ToString());
            }
            finally { Close(l_Return, l_Order); }
        }

        /// <summary>"New Location" and "Edit Location" open the Stock form for the PN: new, or the selected location</summary>
        [Fact]
        public void ReturnBoxOpensStockLocationForms()
        {
            StockData l_Data = new StockData(m_Program);
            SentDNWithReturn(m_Program, l_Data);
            ManufacturingOrder l_Order = null;
            PNreturnBox l_Return = null;
            try
            {
                string[] l_astrSeen = Ui.Run(() =>
                {
                    l_Return = OpenReturnBox(l_Data, out l_Order);
                    Ui.Click(l_Return, "New Location");
                    AddInDataBase l_New = m_Main.m_FormAdd;
                    string l_strNewPN = l_New.GetValue("Stock", "Part Number");
                    // closing with no conditioning chosen: its list says "Wrong value ''" (answered while the form closes)
                    bool l_bClosing = true;
                    Ui.Answer<Form>(f => Ui.Click(f, "OK"), f => l_bClosing && f.GetType().Name.Contains("MessageBox"));
                    l_New.Close();
                    l_bClosing = false;
                    Ui.Click(l_Return, "Edit Location");
                    AddInDataBase l_Edit = m_Main.m_FormAdd;
                    string[] l_astr = { l_strNewPN, l_Edit.GetValue("Stock", "Stock"), l_Edit.m_TCurrentMode.ToString() };
                    l_Edit.Close();
                    return l_astr;
                });
                Assert.Equal(new[] { l_Data.m_strPN, "20", "update" }, l_astrSeen);
            }
            finally { Close(l_Return, l_Order); }
        }

        /// <summary>"Ok &amp;&amp; Next" on the last PN to return puts it back once and opens no box again</summary>
        [Fact]
        public void ReturnOkAndNextOnTheLastPNOpensNothing()
        {
            StockData l_Data = new StockData(m_Program);
            SentDNWithReturn(m_Program, l_Data);
            ManufacturingOrder l_Order = null;
            PNreturnBox l_Return = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Return = OpenReturnBox(l_Data, out l_Order);
                    Ui.Click(Ui.Find<Panel>(l_Return, "m_PanelBtnTextBox"), "Ok & Next");
                });
                Assert.Null(m_Main.m_FormPNReturnBox);
                Assert.Equal(23, l_Data.Stock(l_Data.m_strStockID));
            }
            finally { Close(m_Main.m_FormPNReturnBox, l_Return, l_Order); }
        }

        /// <summary>"Next >" of the return box reopens it on the next PN to return of the order list</summary>
        [Fact]
        public void ReturnBoxNextOpensTheNextPNToReturn()
        {
            StockData l_Data = new StockData(m_Program);
            SentDNWithReturn(m_Program, l_Data);
            l_Data.AddPrep(l_Data.m_strPN2, l_Data.m_strDN, 1, 5, l_Data.m_strStockID2);
            ManufacturingOrder l_Order = null;
            PNreturnBox l_Return = null;
            try
            {
                string l_strPN = Ui.Run(() =>
                {
                    l_Return = OpenReturnBox(l_Data, out l_Order);
                    Ui.Click(l_Return, "Next >");
                    l_Return = m_Main.m_FormPNReturnBox;
                    return l_Return.m_strCurrentPartNumber;
                });
                Assert.Equal(l_Data.m_strPN2, l_strPN);
            }
            finally { Close(l_Return, l_Order); }
        }
        #endregion

        #region PN details
        /// <summary>PN details shows the part's stock, what is in preparation and the potential return, in parts and in records (ManageStock
        /// rules; the return summed per delivery note, as the PN's potential-return list)</summary>
        [Fact]
        public void PNDetailsShowsStockPreparationAndReturn()
        {
            StockData l_Data = new StockData(m_Program);
            string l_strSecond = l_Data.AddStock(l_Data.m_strPN, 5, "Shelf A2");
            l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 4, l_Data.m_strStockID);
            string l_strSentDN = l_Data.AddDN(l_Data.m_strOrder);
            m_Program.Sql("UPDATE BL SET Sent=1 WHERE `DN N°`=@0", l_strSentDN);
            l_Data.AddPrep(l_Data.m_strPN, l_strSentDN, 2, 6, l_Data.m_strStockID);
            l_Data.AddPrep(l_Data.m_strPN, l_strSentDN, 2, 4, l_strSecond);
            string l_strShown = Ui.Run(() =>
            {
                m_Main.m_ActTabPN.PNDetails(l_Data.m_strPN, m_Main.m_MTabPN.m_SmartSqlList);
                PNDetails l_Details = m_Main.m_FormPNDetails;
                string l_strLabels = string.Join("|", new[] { "m_lbStockState", "m_lbStockStateRecord", "m_lbInPrepState", "m_lbInPrepStateRecord", "m_lbPotReturnState", "m_lbPotReturnStateRecord" }
                    .Select(n => Ui.Find<Label>(l_Details, n).Text));
                l_Details.Close();
                return l_strLabels;
            });
            // 20 + 5 in two locations; 4 in one preparation; 6 + 4 delivered from two locations for 2 a board on 3 boards
            Assert.Equal("25 parts|2 records|4 parts|1 record|4 parts|1 record", l_strShown);
        }
        #endregion
    }
}
