/*
 * Tests drive the manufacturing order window as a user would, then check the database that the
 * window writes. Each test builds its own rows with StockData and opens the window with OpenOrder,
 * giving a quantity filter and a selected PN. Inside Ui.Run, on the window thread, a test first
 * arms the answer to the next message box or dialog and then clicks a button, because the modal
 * box would otherwise block the click. Every window a test opened is closed in finally. Files and
 * links the window opens are checked through the log file named by EPDB_STUB_LOG.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using GUI;
using Tools;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>Manufacturing order window: orders, delivery notes, preparations, manufacturer supply, and the stock rights</summary>
    [Collection("Program")]
    public class OrderTests
    {
        /// <summary>
        /// xUnit gives the same "Program" collection object to every test class in that collection,
        /// so these tests run one at a time and share one MainForm and database.
        /// </summary>
        private readonly ProgramFixture m_Program;
        public OrderTests(ProgramFixture x_Program) { m_Program = x_Program; }

        /// <summary>
        /// Windows that the order window opens, such as m_FormAdd and m_FormPNDetails, hang off
        /// this main form, so tests find them here after a click.
        /// </summary>
        private MainForm m_Main => m_Program.m_Main;

        /// <summary>Close the windows a test opened (on the window thread)</summary>
        private static void Close(params Form[] x_aForms)
        {
            // Forms must be closed on their own thread. Nulls and already disposed forms are
            // skipped, so a finally block can pass every form variable even when the test failed
            // before opening some of them.
            Ui.Run(() => { foreach (Form l_Form in x_aForms.Where(f => f != null && !f.IsDisposed)) l_Form.Close(); });
        }

        private int Count(string x_strSql, params object[] x_Values) => m_Program.Sql(x_strSql, x_Values).Rows.Count;

        /// <summary>Answer the next save file dialog with that file; the name it proposed goes to x_Proposed (call inside Ui.Run, before the action)</summary>
        private static void AnswerFileDialog(string x_strFile, Action<string> x_Proposed)
        {
            // Matches the next form whose type name is DialogForm. The handler must be armed
            // before the click that opens the dialog, since that click does not return until the
            // dialog is closed.
            Ui.Answer<Form>(f =>
            {
                // The file name box is the editable ComboBox of exactly that type. DropDownList
                // combos are skipped by the style test, and derived combo types by the exact type
                // check.
                ComboBox l_Name = Ui.Controls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList);
                // The proposed name is reported before it is overwritten, so a test can check the
                // name the window built.
                x_Proposed(l_Name.Text);
                l_Name.Text = x_strFile;
                Ui.Controls(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        /// <summary>Every cell text of the first sheet of a workbook (read through the Excel stand-in)</summary>
        private static List<string> ReadSheet(string x_strFile)
        {
            // Opens the workbook through ExcelStandIn's Application and takes the first sheet.
            // Excel collections are numbered from 1.
            Excel.Workbook l_Book = new ExcelStandIn.Application().Workbooks.Open(x_strFile);
            object[,] l_Data = l_Book.Sheets[1].UsedRange.Value2;
            // The cell values are already held in l_Data, so the workbook can be closed before the
            // text is built.
            l_Book.Close();
            // Cast<object> walks the 2-D array cell by cell and null (empty) cells are dropped.
            // The result keeps no cell positions, so tests only check whether a text is present.
            return l_Data.Cast<object>().Where(o => o != null).Select(o => o.ToString()).ToList();
        }

        /// <summary>A fresh folder set as the PCB's folder</summary>
        private string PcbFolder(StockData x_Data)
        {
            // Each call gets a new unique folder under the temp path, so saved workbooks and
            // created subfolders from different tests never mix.
            string l_strDir = Path.Combine(Path.GetTempPath(), ProgramFixture.Unique("mo"));
            Directory.CreateDirectory(l_strDir);
            // The PCB's Path column is pointed at the new folder. The save dialogs then start
            // under it, and tests can check the Delivery_Notes and Stock subfolders created there.
            m_Program.Sql("UPDATE PCBAssembly SET Path=@0 WHERE PCB=@1", l_strDir, x_Data.m_strPCB);
            return l_strDir;
        }

        /// <summary>
        /// Size of the log right now, or 0 if the file does not exist yet. It is taken before an
        /// action, so StubLog reads only what that action wrote.
        /// </summary>
        private static long LogLength()
        {
            // If the variable is unset this gives null, File.Exists(null) is false, and the length
            // is 0.
            string l_strLog = Environment.GetEnvironmentVariable("EPDB_STUB_LOG");
            return File.Exists(l_strLog) ? new FileInfo(l_strLog).Length : 0;
        }

        /// <summary>What the outside-program stand-ins recorded since x_iStart, once it holds x_strText (waits up to 5 s)</summary>
        private static string StubLog(long x_iStart, string x_strText)
        {
            string l_strLog = Environment.GetEnvironmentVariable("EPDB_STUB_LOG"), l_strNew = "";
            // Polls at most 50 times, 100 ms apart, which is about 5 s. It stops as soon as the
            // text appears. If the text never appears, the last read is returned and the caller's
            // Contains assert fails showing it.
            for (int i = 0; i < 50 && !l_strNew.Contains(x_strText); i++)
            {
                System.Threading.Thread.Sleep(100);
                // Drops everything that was in the log before x_iStart. A missing log reads as
                // empty.
                l_strNew = File.Exists(l_strLog) ? File.ReadAllText(l_strLog).Substring((int)x_iStart) : "";
            }
            return l_strNew;
        }

        /// <summary>"Delete Prepared PN" on a prepared row asks first, then deletes its BOMorder line</summary>
        [Fact]
        public void DeletePreparedPNRemovesItsBOMorderRow()
        {
            // StockData writes a fresh order with its PCB, a DN, two PNs and their stock rows. The
            // asserts in these tests expect 20 pieces at m_strStockID.
            StockData l_Data = new StockData(m_Program);
            // The fourth argument is the prepared quantity: a 0 there makes the send refuse with
            // "delivered Qty = 0", and 2 shows as "In prep/Sent Qty". The returned value is the
            // new BOMorder row's N°.
            string l_strPrep = l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 4, l_Data.m_strStockID);
            // Declared outside try so that finally can close the window. Close skips it if it is
            // still null.
            ManufacturingOrder l_Order = null;
            try
            {
                string l_strSeen = null;
                string[] l_astrShown = Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder("In prep. only", l_Data.m_strPN);
                    // Yes confirms the deletion. The prompt text is captured so the test can check
                    // its warning.
                    Ui.AnswerMessageBox("Yes", s => l_strSeen = s);
                    Ui.Click(l_Order, "Delete Prepared PN");
                    // The list is read inside Ui.Run because its controls belong to the window
                    // thread.
                    return l_Order.m_SqlListDelivery.GetColumn("Part Number");
                });
                Assert.Contains("manually check the stock", l_strSeen);
                Assert.Equal(0, Count("SELECT * FROM BOMorder WHERE `N°`=@0", l_strPrep));
                Assert.DoesNotContain(l_Data.m_strPN, l_astrShown);
                // Deleting the prepared line does not put its 4 pieces back, so the stock stays at
                // 20. This is why the prompt tells the user to check the stock by hand.
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));
            }
            finally { Close(l_Order); }
        }

        /// <summary>A boards quantity that is no whole number is refused and no order is written</summary>
        [Fact]
        public void NewOrderWithBadBoardsQtyIsRefused()
        {
            StockData l_Data = new StockData(m_Program);
            string l_strNew = ProgramFixture.Unique("MON");
            ManufacturingOrder l_Order = null;
            try
            {
                string l_strSeen = null;
                Ui.Run(() =>
                {
                    // No filter and no PN: the window opens on StockData's order with nothing
                    // preselected in the delivery list.
                    l_Order = l_Data.OpenOrder(null, null);
                    Ui.Click(l_Order, "New Order");
                    // "New Order" fills the main form's shared add form. Its values are set by
                    // table name and column name.
                    AddInDataBase l_Form = m_Main.m_FormAdd;
                    l_Form.SetValue("MFGorder", "MFG Order", l_strNew);
                    // A text that is not a whole number, which SendToDataBase must refuse.
                    l_Form.SetValue("MFGorder", "Boards Qty", "many");
                    l_Form.SetValue("Manufacturer", "MFG Name", l_Data.m_strMaker);
                    l_Form.SetValue("TypeMFGOrder", "Type", l_Data.m_strType);
                    // OK closes the refusal box. Its text is kept for the assert.
                    Ui.AnswerMessageBox("OK", s => l_strSeen = s);
                    l_Form.SendToDataBase();
                });
                Assert.Contains("Boards qty must be an int value", l_strSeen);
                // The refusal happens before any insert, so no MFGorder row exists under the new
                // order name.
                Assert.Equal(0, Count("SELECT * FROM MFGorder WHERE `MFG Order`=@0", l_strNew));
            }
            finally { Close(Ui.Run(() => m_Main.m_FormAdd), l_Order); }
        }

        /// <summary>"Modify Order" opens the selected order in edit mode; sending it updates the order</summary>
        [Fact]
        public void ModifyOrderUpdatesIt()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, null);
                    Ui.Click(l_Order, "Modify Order");
                    AddInDataBase l_Form = m_Main.m_FormAdd;
                    // The add form is loaded with the selected order's values. StockData's order
                    // has 3 boards.
                    Assert.Equal("3", l_Form.GetValue("MFGorder", "Boards Qty"));
                    l_Form.SetValue("MFGorder", "Batch", "B7");
                    // OK closes the box shown after sending.
                    Ui.AnswerMessageBox("OK");
                    l_Form.SendToDataBase();
                });
                // The existing row, found by the same order key, now holds the new batch.
                Assert.Equal("B7", m_Program.Sql("SELECT Batch FROM MFGorder WHERE `MFG Order`=@0", l_Data.m_strOrder).Rows[0][0].ToString());
            }
            finally { Close(Ui.Run(() => m_Main.m_FormAdd), l_Order); }
        }

        /// <summary>"Delete Order" refuses while a DN is attached, and once none is, asks and deletes the order</summary>
        [Fact]
        public void DeleteOrderOnlyWithoutDeliveryNote()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            try
            {
                string l_strSeen = null;
                Ui.Run(() =>
                {
                    // StockData's DN is attached to the order, so the first click must refuse with
                    // a message.
                    l_Order = l_Data.OpenOrder(null, null);
                    Ui.AnswerMessageBox("OK", s => l_strSeen = s);
                    Ui.Click(l_Order, "Delete Order");
                });
                Assert.Contains("delete the DN first", l_strSeen);
                Assert.Equal(1, Count("SELECT * FROM MFGorder WHERE `MFG Order`=@0", l_Data.m_strOrder));

                // The DN is removed directly in the database, without the window knowing about it.
                m_Program.Sql("DELETE FROM BL WHERE `DN N°`=@0", l_Data.m_strDN);
                Ui.Run(() =>
                {
                    // The window does not see the deletion until RefreshMfrList reloads the list.
                    // The order row is then selected again so "Delete Order" acts on it.
                    l_Order.RefreshMfrList();
                    // m_SqlListMfr is the extension method at the end of the document, which
                    // reaches the window's private list by its field name.
                    l_Order.m_SqlListMfr().GoToRowWithValue("MFG Order", l_Data.m_strOrder);
                    Ui.AnswerMessageBox("Yes");
                    Ui.Click(l_Order, "Delete Order");
                });
                Assert.Equal(0, Count("SELECT * FROM MFGorder WHERE `MFG Order`=@0", l_Data.m_strOrder));
            }
            finally { Close(l_Order); }
        }

        /// <summary>"Delete Delivery Note" asks, then deletes the DN and its prepared lines; the stock is left as it is</summary>
        [Fact]
        public void DeleteDeliveryNoteRemovesItAndItsLines()
        {
            StockData l_Data = new StockData(m_Program);
            // Prepares 4 pieces from m_strStockID on the DN, so the DN has a line to delete.
            l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 4, l_Data.m_strStockID);
            ManufacturingOrder l_Order = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, null);
                    Ui.AnswerMessageBox("Yes");
                    Ui.Click(l_Order, "Delete Delivery Note");
                });
                Assert.Equal(0, Count("SELECT * FROM BL WHERE `DN N°`=@0", l_Data.m_strDN));
                Assert.Equal(0, Count("SELECT * FROM BOMorder WHERE `DN N°`=@0", l_Data.m_strDN));
                // The prepared 4 pieces are not put back, so the stock stays at 20.
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));
                // Only the DN and its lines go. The order itself remains.
                Assert.Equal(1, Count("SELECT * FROM MFGorder WHERE `MFG Order`=@0", l_Data.m_strOrder));
            }
            finally { Close(l_Order); }
        }

        /// <summary>A sent DN: the button reads "Modify Delivery Note" and sets it back to not sent, unless PNs were already returned</summary>
        [Fact]
        public void SentDeliveryNoteIsSetBackToNotSent()
        {
            StockData l_Data = new StockData(m_Program);
            // Prepares 6 pieces. The returned N° is used to mark this line returned and then clear
            // it again.
            string l_strPrep = l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 6, l_Data.m_strStockID);
            // Marks the DN sent with an emission date, so the button shows "Modify Delivery Note".
            m_Program.Sql("UPDATE BL SET Sent=1, `Emission Date`=NOW() WHERE `DN N°`=@0", l_Data.m_strDN);
            // A returned line blocks changing the DN back to not sent.
            m_Program.Sql("UPDATE BOMorder SET Returned=1 WHERE `N°`=@0", l_strPrep);
            ManufacturingOrder l_Order = null;
            try
            {
                string l_strSeen = null;
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, null);
                    Ui.AnswerMessageBox("OK", s => l_strSeen = s);
                    Ui.Click(l_Order, "Modify Delivery Note");
                });
                Assert.Contains("Impossible to change the DN status", l_strSeen);
                Assert.Equal("True", m_Program.Sql("SELECT Sent FROM BL WHERE `DN N°`=@0", l_Data.m_strDN).Rows[0][0].ToString());

                // With no returned line left, the same click is now allowed.
                m_Program.Sql("UPDATE BOMorder SET Returned=0 WHERE `N°`=@0", l_strPrep);
                string l_strText = Ui.Run(() =>
                {
                    // Yes confirms setting the DN back.
                    Ui.AnswerMessageBox("Yes");
                    Ui.Click(l_Order, "Modify Delivery Note");
                    // The button text depends on the DN state, so the button is found by either
                    // prefix and its new text is returned.
                    return Ui.Controls(l_Order).OfType<Button>().Select(b => b.Text).First(t => t.StartsWith("Send Delivery") || t.StartsWith("Modify Delivery"));
                });
                System.Data.DataTable l_DN = m_Program.Sql("SELECT Sent, `Emission Date` FROM BL WHERE `DN N°`=@0", l_Data.m_strDN);
                Assert.Equal("False", l_DN.Rows[0]["Sent"].ToString());
                // Setting the DN back clears its emission date to NULL as well as Sent.
                Assert.Equal(DBNull.Value, l_DN.Rows[0]["Emission Date"]);
                Assert.Equal("Send Delivery Note", l_strText);
            }
            finally { Close(l_Order); }
        }

        /// <summary>"Send Delivery Note" refuses a DN with no prepared PN, and one with a prepared quantity of 0</summary>
        [Fact]
        public void SendDeliveryNoteRefusesEmptyOrZeroPreparations()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            try
            {
                string l_strEmpty = null, l_strZero = null;
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, null);
                    // The first click finds no prepared line for the DN.
                    Ui.AnswerMessageBox("OK", s => l_strEmpty = s);
                    Ui.Click(l_Order, "Send Delivery Note");
                });
                // A line with quantity 0 is added from outside the window. The second click on the
                // same open window already sees it.
                l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 0, l_Data.m_strStockID);
                Ui.Run(() =>
                {
                    Ui.AnswerMessageBox("OK", s => l_strZero = s);
                    Ui.Click(l_Order, "Send Delivery Note");
                });
                Assert.Contains("no associated PNs prepared", l_strEmpty);
                Assert.Contains("delivered Qty = 0", l_strZero);
                // Neither refusal marks the DN sent.
                Assert.Equal("False", m_Program.Sql("SELECT Sent FROM BL WHERE `DN N°`=@0", l_Data.m_strDN).Rows[0][0].ToString());
            }
            finally { Close(l_Order); }
        }

        /// <summary>"Set MFR supply" (filter Remaining) records the quantity typed as supplied by the manufacturer; "Reset MFR supply" removes it</summary>
        [Fact]
        public void ManufacturerSupplySetAndReset()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            try
            {
                Ui.Run(() =>
                {
                    // With the Remaining filter and the PN selected, "Set MFR supply" acts on that
                    // PN.
                    l_Order = l_Data.OpenOrder("Remaining", l_Data.m_strPN);
                    // The input box for the supplied quantity is answered with 4 typed into its
                    // value box.
                    Ui.Answer<Tools.CustomMessage.InputMessage>(f =>
                    {
                        Ui.Find<TextBox>(f, "m_TBValue").Text = "4";
                        Ui.Click(f, "Ok");
                    });
                    Ui.Click(l_Order, "Set MFR supply");
                });
                // The supply is stored as a BOMorder line on the DN flagged SuppliedMFR. Its
                // Delivered Qty is the typed 4, and its Unitary Qty is expected to be 2.
                System.Data.DataTable l_Supply = m_Program.Sql("SELECT `N°`, `Delivered Qty`, `Unitary Qty` FROM BOMorder WHERE PN=@0 AND `DN N°`=@1 AND SuppliedMFR=1", l_Data.m_strPN, l_Data.m_strDN);
                Assert.Equal(1, l_Supply.Rows.Count);
                Assert.Equal(4, Convert.ToInt32(l_Supply.Rows[0]["Delivered Qty"]));
                Assert.Equal(2, Convert.ToInt32(l_Supply.Rows[0]["Unitary Qty"]));
                // The manufacturer's supply takes nothing from the stock, so it stays at 20.
                Assert.Equal(20, l_Data.Stock(l_Data.m_strStockID));

                Ui.Run(() =>
                {
                    // Setting the filter text reloads the list, as QuantityFilterChoosesTheRows
                    // also shows. The supplied row appears under "Supplied by MFR" and is then
                    // selected.
                    l_Order.m_CBQtyFilter.Text = "Supplied by MFR";
                    l_Order.m_SqlListDelivery.GoToRowWithValue("Part Number", l_Data.m_strPN);
                    Ui.AnswerMessageBox("Yes");
                    Ui.Click(l_Order, "Reset MFR supply");
                });
                // Reset removes the flagged line.
                Assert.Equal(0, Count("SELECT * FROM BOMorder WHERE PN=@0 AND SuppliedMFR=1", l_Data.m_strPN));
            }
            finally { Close(l_Order); }
        }

        /// <summary>The quantity filter chooses the rows: Synthesis the BOM with the required quantity, In prep. only the prepared lines</summary>
        [Fact]
        public void QuantityFilterChoosesTheRows()
        {
            StockData l_Data = new StockData(m_Program);
            // Only PN2 gets a prepared line, with 2 pieces from m_strStockID2, so the filters can
            // be told apart.
            l_Data.AddPrep(l_Data.m_strPN2, l_Data.m_strDN, 1, 2, l_Data.m_strStockID2);
            ManufacturingOrder l_Order = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, null);
                    SmartSqlList l_List = l_Order.m_SqlListDelivery;
                    // Sorted before comparing because the list's row order is not part of what is
                    // tested.
                    Assert.Equal(new[] { l_Data.m_strPN, l_Data.m_strPN2 }, l_List.GetColumn("Part Number").OrderBy(s => s));
                    l_List.GoToRowWithValue("Part Number", l_Data.m_strPN);
                    // Nothing of PN is prepared, so the selected row's Required Qty and the
                    // window's m_iRemainQuantity both read 6.
                    Assert.Equal("6", l_List.GetData("Required Qty"));
                    Assert.Equal(6, l_Order.m_iRemainQuantity);
                    l_Order.m_CBQtyFilter.Text = "In prep. only";
                    // "In prep. only" keeps just PN2, the only PN with a prepared line, showing
                    // its 2 pieces.
                    Assert.Equal(new[] { l_Data.m_strPN2 }, l_List.GetColumn("Part Number"));
                    Assert.Equal(new[] { "2" }, l_List.GetColumn("In prep/Sent Qty"));
                    l_Order.m_CBQtyFilter.Text = "Remaining";
                    // Under Remaining both PNs show again.
                    Assert.Equal(new[] { l_Data.m_strPN, l_Data.m_strPN2 }, l_List.GetColumn("Part Number").OrderBy(s => s));
                });
            }
            finally { Close(l_Order); }
        }

        /// <summary>"get PN" filters the list on the selected PN; the same button, now "Clear filter", shows every row again</summary>
        [Fact]
        public void GetPNFiltersOnTheSelectedPN()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            try
            {
                Ui.Run(() =>
                {
                    // PN2 is preselected so the filter has something other than the first row to
                    // keep.
                    l_Order = l_Data.OpenOrder(null, l_Data.m_strPN2);
                    // Buttons are clicked by their exact text, shortcut hint included.
                    Ui.Click(l_Order, "get PN(shift + Dclic)");
                    Assert.Equal(new[] { l_Data.m_strPN2 }, l_Order.m_SqlListDelivery.GetColumn("Part Number"));
                    // The same button, now relabelled, clears the filter.
                    Ui.Click(l_Order, "Clear filter (shift + Dclic)");
                    // StockData's order lists two PNs, so the unfiltered list has 2 rows.
                    Assert.Equal(2, l_Order.m_SqlListDelivery.m_iTotRow);
                });
            }
            finally { Close(l_Order); }
        }

        /// <summary>"Refresh" shows the orders and DNs written since the window opened</summary>
        [Fact]
        public void RefreshShowsNewDeliveryNotes()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            try
            {
                // The window is opened before the second DN exists, so only Refresh can make it
                // appear.
                Ui.Run(() => { l_Order = l_Data.OpenOrder(null, null); });
                // Writes a second DN under the same order and returns its number.
                string l_strDN2 = l_Data.AddDN(l_Data.m_strOrder);
                string[] l_astrDN = Ui.Run(() =>
                {
                    Ui.Click(l_Order, "Refresh");
                    return l_Order.m_SqlListMfr().GetColumn("DN N°");
                });
                // Both DNs of the order are listed after Refresh. They are sorted because row
                // order is not tested.
                Assert.Equal(new[] { l_Data.m_strDN, l_strDN2 }, l_astrDN.OrderBy(s => s));
            }
            finally { Close(l_Order); }
        }

        /// <summary>"View PN/MPNs" opens the PN details and "Stock" the PN stock view of the selected PN, whose "Next >" steps to the next PN of the order list</summary>
        [Fact]
        public void ViewPNAndStockOfTheSelectedPN()
        {
            StockData l_Data = new StockData(m_Program);
            ManufacturingOrder l_Order = null;
            PNDetails l_Details = null;
            PNStockView l_View = null;
            try
            {
                string[] l_astrPN = Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, l_Data.m_strPN);
                    // Opens the PN details of the selected PN in the main form's details window.
                    Ui.Click(l_Order, "View PN/MPNs (Dclic)");
                    l_Details = m_Main.m_FormPNDetails;
                    Ui.Click(l_Order, "Stock (Crtl+DClic)");
                    // The PN the stock view opened on is read before "Next >" changes it.
                    string l_strStock = m_Main.m_FormViewStockPN.m_strPartNumberSelected;
                    Ui.Click(m_Main.m_FormViewStockPN, "Next >");
                    // The view is read after "Next >", so the finally block closes the window that
                    // is current at the end.
                    l_View = m_Main.m_FormViewStockPN;
                    return new[] { l_Details.m_strPNSelected, l_strStock, l_View.m_strPartNumberSelected };
                });
                // Details and stock both open on PN. "Next >" then steps to PN2, the next PN in
                // the order list.
                Assert.Equal(new[] { l_Data.m_strPN, l_Data.m_strPN, l_Data.m_strPN2 }, l_astrPN);
            }
            finally { Close(l_View, l_Details, l_Order); }
        }

        /// <summary>"View Offer" opens the order's offer link with the default program</summary>
        [Fact]
        public void ViewOfferOpensTheOfferLink()
        {
            StockData l_Data = new StockData(m_Program);
            // The link carries the order number, so the log check matches only this test's click.
            string l_strLink = "http://offers.example/" + l_Data.m_strOrder;
            m_Program.Sql("UPDATE MFGorder SET `Offer link`=@0 WHERE `MFG Order`=@1", l_strLink, l_Data.m_strOrder);
            // Log length before the click, so only entries written after it are searched.
            long l_iStart = LogLength();
            ManufacturingOrder l_Order = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, null);
                    Ui.Click(l_Order, "View Offer");
                });
                // The log shows the desktop open command called with the link in angle brackets.
                Assert.Contains("xdg-open <" + l_strLink + ">", StubLog(l_iStart, l_strLink));
            }
            finally { Close(l_Order); }
        }

        /// <summary>"Send Delivery Note" with the file dialog cancelled leaves the DN not sent; else it writes the DN's prepared PNs into the workbook chosen (proposed as &lt;PCB&gt;_ODR&lt;order&gt;_DN&lt;dn&gt; in the PCB's Delivery_Notes folder) and marks the DN sent, leaving the clipboard as it was</summary>
        [Fact]
        public void SendDeliveryNoteWritesItAndMarksItSent()
        {
            StockData l_Data = new StockData(m_Program);
            l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 6, l_Data.m_strStockID);
            string l_strDir = PcbFolder(l_Data), l_strFile = Path.Combine(l_strDir, "dn.xlsx"), l_strProposed = null;
            ManufacturingOrder l_Order = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, null);
                    // The clipboard is set beforehand to check that sending does not leave its own
                    // text there.
                    Clipboard.SetText("kept");
                    // Cancel closes the save dialog, so nothing is written.
                    Ui.Answer<Form>(f => Ui.Click(f, "Cancel"), f => f.GetType().Name == "DialogForm");
                    Ui.Click(l_Order, "Send Delivery Note");
                });
                // Clipboard calls need the window thread, so the text is read inside Ui.Run. After
                // the cancel it is unchanged.
                Assert.Equal("kept", Ui.Run(() => Clipboard.GetText()));
                Assert.Equal("False", m_Program.Sql("SELECT Sent FROM BL WHERE `DN N°`=@0", l_Data.m_strDN).Rows[0][0].ToString());
                Ui.Run(() =>
                {
                    // The dialog answer is armed before the click that opens it, and the proposed
                    // name is captured.
                    AnswerFileDialog(l_strFile, s => l_strProposed = s);
                    Ui.Click(l_Order, "Send Delivery Note");
                });
                // The name is built from the PCB, order and DN numbers. For example, PCB P1, order
                // 7 and DN 3 give P1_ODR7_DN3.
                Assert.Equal($"{l_Data.m_strPCB}_ODR{l_Data.m_strOrder}_DN{l_Data.m_strDN}", l_strProposed);
                // The Delivery_Notes folder is created under the PCB's folder set by PcbFolder.
                Assert.True(Directory.Exists(Path.Combine(l_strDir, "Delivery_Notes")));
                List<string> l_Cells = ReadSheet(l_strFile);
                Assert.Contains(l_Data.m_strPN, l_Cells);
                // The sheet carries the text "Shelf A" next to the prepared PN, besides the PN
                // itself.
                Assert.Contains("Shelf A", l_Cells);
                // PN2 has no prepared line on this DN, so it is not written.
                Assert.DoesNotContain(l_Data.m_strPN2, l_Cells);
                Assert.Equal("True", m_Program.Sql("SELECT Sent FROM BL WHERE `DN N°`=@0", l_Data.m_strDN).Rows[0][0].ToString());
            }
            finally { Close(l_Order); }
        }

        /// <summary>"Print..." writes the current list into the workbook chosen (proposed as &lt;PCB&gt;_Stock_Synth_ODR&lt;order&gt; in the PCB's Stock folder) and opens it</summary>
        [Fact]
        public void PrintWritesTheCurrentList()
        {
            StockData l_Data = new StockData(m_Program);
            string l_strDir = PcbFolder(l_Data), l_strFile = Path.Combine(l_strDir, "print.xlsx"), l_strProposed = null;
            // Log length before the click, so that opening the saved workbook can be found
            // afterwards.
            long l_iStart = LogLength();
            ManufacturingOrder l_Order = null;
            try
            {
                Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder(null, null);
                    AnswerFileDialog(l_strFile, s => l_strProposed = s);
                    Ui.Click(l_Order, "Print...");
                });
                // The name is built from the PCB and order numbers, for example
                // P1_Stock_Synth_ODR7.
                Assert.Equal($"{l_Data.m_strPCB}_Stock_Synth_ODR{l_Data.m_strOrder}", l_strProposed);
                Assert.True(Directory.Exists(Path.Combine(l_strDir, "Stock")));
                List<string> l_Cells = ReadSheet(l_strFile);
                Assert.Contains(l_Data.m_strPN, l_Cells);
                // The list is unfiltered, so both PNs are written.
                Assert.Contains(l_Data.m_strPN2, l_Cells);
                // After saving, the window opens the workbook, and that open is logged with the
                // file path.
                Assert.Contains("xdg-open <" + l_strFile + ">", StubLog(l_iStart, l_strFile));
            }
            finally { Close(l_Order); }
        }

        /// <summary>The DN chosen in "Selected DN (pot. return re-affect)" is the one the return box proposes</summary>
        [Fact]
        public void ChosenReaffectDNIsProposedInTheReturnBox()
        {
            StockData l_Data = new StockData(m_Program);
            // Prepares 9 pieces of PN on the DN and marks it sent, so the line shows under "To
            // return".
            l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 9, l_Data.m_strStockID);
            m_Program.Sql("UPDATE BL SET Sent=1 WHERE `DN N°`=@0", l_Data.m_strDN);
            // A second order of one board on the same PCB, named by adding "B" to the first
            // order's name.
            string l_strOrder2 = l_Data.m_strOrder + "B";
            m_Program.Sql("INSERT INTO MFGorder (`MFG Order`, PCBA, `Boards Qty`) VALUES (@0, @1, 1)", l_strOrder2, l_Data.m_strPCB);
            // This DN belongs to the second order and is the one picked for re-affecting.
            string l_strDN2 = l_Data.AddDN(l_strOrder2);
            ManufacturingOrder l_Order = null;
            PNreturnBox l_Return = null;
            try
            {
                string l_strProposed = Ui.Run(() =>
                {
                    l_Order = l_Data.OpenOrder("To return", l_Data.m_strPN);
                    // The DN is chosen by its item in the window's combo, before the return box
                    // opens.
                    Ui.Find<ComboBox>(l_Order, "m_CBDNPotReturn").SelectedItem = l_strDN2;
                    Ui.Click(l_Order, "PNs return");
                    l_Return = m_Main.m_FormPNReturnBox;
                    // The return box's DN combo is read on the window thread right after opening.
                    // It should hold the DN chosen above.
                    return Ui.Find<ComboBox>(l_Return, "m_CBDN").Text;
                });
                Assert.Equal(l_strDN2, l_strProposed);
            }
            finally { Close(l_Return, l_Order); }
        }
    }

    /// <summary>Reach the private lists and panels of the manufacturing order window by their names</summary>
    internal static class OrderWindow
    {
        /// <summary>
        /// Ui.Find looks up the control by its field name, because the list is not public on
        /// ManufacturingOrder.
        /// </summary>
        public static SqlList m_SqlListMfr(this ManufacturingOrder x_Order) => Ui.Find<SqlList>(x_Order, "m_SqlListMfr");
    }
}
