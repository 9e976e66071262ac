/*
 * Drives the main window's PN and MPN tabs and the PN details and MPN details windows end to end
 * against the database shared through ProgramFixture. Each test seeds its own rows with the helper
 * builders (case, part type, PN, manufacturer, MPN and PN–MPN links), steers the forms and
 * buttons, then checks the texts returned from those runs, the state of the opened forms and the
 * stored rows. xUnit makes a new instance for each test and calls Dispose after it, which closes
 * leftover windows and clears both tab filters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using GUI;
using Tools;
using Xunit;

namespace Tests
{
    /// <summary>PN tab, MPN tab, PN details and MPN details windows</summary>
    [Collection("Program")]
    public class PartNumberTests : IDisposable
    {
        /// <summary>
        /// Shared by every test of the "Program" collection, so rows and windows from one test
        /// remain for the next; tests query by the keys they created instead of counting whole
        /// tables, except AddMPNWithoutItemNoIsRefused, which compares a total before and after.
        /// </summary>
        private readonly ProgramFixture m_Program;
        /// <summary>
        /// Read through the fixture on each use rather than stored.
        /// </summary>
        private MainForm m_Main => m_Program.m_Main;

        public PartNumberTests(ProgramFixture x_Program) { m_Program = x_Program; }

        /// <summary>Close the windows a test left open and clear the tab filters it set</summary>
        public void Dispose()
        {
            // The "No" answer covers forms that ask "Save current … ?" on closing, so a test's
            // unsaved edits are dropped rather than written.
            Ui.Dialogs(() =>
            {
                // ToList takes a copy first: closing a form removes it from Application.OpenForms,
                // and enumerating that collection while it changes would throw.
                foreach (Form l_Form in Application.OpenForms.Cast<Form>().Where(f => f != m_Main).ToList())
                {
                    // A failing Close is ignored so the remaining forms still close and the
                    // filters below are still cleared.
                    try { l_Form.Close(); } catch { }
                }
                // Leaves the PN tab in front before the filters are cleared.
                m_Main.SetTabFocus("m_tabPN");
                // An empty value clears the filter set by SelectPN, including patterns such as the
                // "*" one in PNDetailsStepsThroughTheTabList, so the next test sees the full list.
                m_Main.m_MTabPN.m_Filter.SetValue("PartNumber", "Part Number", "");
                m_Main.m_MTabMPN.m_Filter.SetValue("MfrPartNumber", "ID", "");
            }, "No");
        }

        #region Helpers
        /// <summary>
        /// Returns the first column of the first row as text, or null when the query finds no row;
        /// a NULL cell gives "" because DBNull.ToString returns an empty string.
        /// </summary>
        private string Scalar(string x_strSql, params object[] x_Values)
        {
            DataTable l_Table = m_Program.Sql(x_strSql, x_Values);
            return l_Table.Rows.Count == 0 ? null : l_Table.Rows[0][0].ToString();
        }

        /// <summary>
        /// Seeds a Case row that the PN tests copy from: footprint "fp_" + case name, ALT_SYMBOLS
        /// "alt1" and a footprint path.
        /// </summary>
        private string NewCase()
        {
            string l_strCase = ProgramFixture.Unique("CASE");
            // `Case` is back-quoted because CASE is a MySQL keyword. The path literal has four
            // backslashes in C#, which become two in the SQL text and one in the stored value, so
            // Path holds L:\PCB_lib\footprints\soic8.dra, the exact text
            // PNDetailsOpensFootprintAndSymbol finds in the viewer log.
            m_Program.Sql("INSERT INTO `Case` (`Case`, `Allegro_PCB_Footprint`, `ALT_SYMBOLS`, `Path`) VALUES (@0, @1, 'alt1', 'L:\\\\PCB_lib\\\\footprints\\\\soic8.dra')", l_strCase, "fp_" + l_strCase);
            return l_strCase;
        }

        private string NewPartType()
        {
            string l_strType = ProgramFixture.Unique("TYPE");
            m_Program.Sql("INSERT INTO `PartType` (`Part Type`) VALUES (@0)", l_strType);
            return l_strType;
        }

        /// <summary>
        /// Without x_strPN a fresh key is used; without x_strCase a new case is made, so every PN
        /// has a case to copy a footprint from.
        /// </summary>
        private string NewPN(string x_strCase = null, string x_strPN = null)
        {
            string l_strPN = x_strPN ?? ProgramFixture.Unique("PN");
            x_strCase = x_strCase ?? NewCase();
            // Each PN gets its own part type named "TYPE" + PN, looked up by name in the insert
            // below.
            m_Program.Sql("INSERT INTO `PartType` (`Part Type`) VALUES (@0)", "TYPE" + l_strPN);
            // Parameters: @0 the PN, @1 "desc " + PN (the text later tests expect), @2 the case,
            // @3 the part type name that the subquery turns into its ID. 'mylib\\\\sym_1' is
            // stored as mylib\sym_1, which the tests read back as "mylib\\sym_1". ECAD Status 1
            // and Multi-Source Status 5 are the values PNSavedOnClosingIsRefreshedAndKeepsTheForms
            // expects on a copy.
            m_Program.Sql("INSERT INTO `PartNumber` (`Part Number`, `Short Description`, `Part Type`, `Case`, `Schematic Part`, `ECAD Status`, `Multi-Source Status`) VALUES (@0, @1, (SELECT `ID` FROM `PartType` WHERE `Part Type`=@3), @2, 'mylib\\\\sym_1', 1, 5)", l_strPN, "desc " + l_strPN, x_strCase, "TYPE" + l_strPN);
            return l_strPN;
        }

        /// <summary>A PN that sorts last, with a short number: the one "$Last" steps from (GuessNextValue fails on longer numbers)</summary>
        private string NewLastPN() => NewPN(null, "ZZZZ" + ProgramFixture.Unique("").Substring(1));

        /// <summary>
        /// Returns the new maker's ID, not its name; callers that must type the name into a form
        /// read it back by ID.
        /// </summary>
        private string NewMfrName()
        {
            string l_strName = ProgramFixture.Unique("MFR");
            m_Program.Sql("INSERT INTO `MfrName` (`Manufacturer Name`) VALUES (@0)", l_strName);
            return Scalar("SELECT `ID` FROM `MfrName` WHERE `Manufacturer Name`=@0", l_strName);
        }

        /// <summary>A new MPN, attached to each PN given (quantity 2)</summary>
        private string NewMPN(params string[] x_straPN)
        {
            // PDF 'missing/datasheet.pdf' is the path DatasheetOpensTheStoredPDF expects to see
            // reported; the insert gives no ID, so it is read back by the item number just
            // inserted.
            string l_strItem = ProgramFixture.Unique("ITEM");
            m_Program.Sql("INSERT INTO `MfrPartNumber` (`Mfr Item No`, `Manufacturer Name`, `PDF`, `Purchasing & Quality Status`) VALUES (@0, @1, 'missing/datasheet.pdf', 3)", l_strItem, NewMfrName());
            string l_strID = Scalar("SELECT `ID` FROM `MfrPartNumber` WHERE `Mfr Item No`=@0", l_strItem);
            foreach (string l_strPN in x_straPN)
                m_Program.Sql("INSERT INTO `PartNumberAssembly` (`Part Number`, `Mfr Part Number ID`, `Quantity`) VALUES (@0, @1, 2)", l_strPN, l_strID);
            return l_strID;
        }

        /// <summary>
        /// Convert.ToInt32 turns a null from Scalar (no row) into 0.
        /// </summary>
        private int Count(string x_strSql, params object[] x_Values) => Convert.ToInt32(Scalar(x_strSql, x_Values));

        /// <summary>
        /// True only for exactly one link row; two duplicate links between the same PN and MPN
        /// would count as false.
        /// </summary>
        private bool Linked(string x_strPN, string x_strMPN)
            => Count("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`=@0 AND `Mfr Part Number ID`=@1", x_strPN, x_strMPN) == 1;

        /// <summary>Filter the PN tab on a PN (or a pattern): its first row is selected</summary>
        private void SelectPN(string x_strPN) => Ui.Run(() =>
        {
            // The tab is brought to the front before filtering, so buttons of m_MTabPN act on the
            // filtered list.
            m_Main.SetTabFocus("m_tabPN");
            // The value may be a pattern, as with the prefix + "*" filter used to list several
            // PNs.
            m_Main.m_MTabPN.m_Filter.SetValue("PartNumber", "Part Number", x_strPN);
        });

        private void SelectMPN(string x_strID) => Ui.Run(() =>
        {
            m_Main.SetTabFocus("m_tabMPN");
            // The ID filter also takes a "|" list of IDs, as MPNDetailsStepsThroughTheTabList uses
            // to show two MPNs.
            m_Main.m_MTabMPN.m_Filter.SetValue("MfrPartNumber", "ID", x_strID);
        });

        /// <summary>x_Open opens an add form, x_Edit changes it as the user would; then it is closed with the window's close button and
        /// "Save current … ?" answered Yes: the form is gone when its close hook runs. Other boxes as in Ui.Dialogs</summary>
        private List<string> SaveOnClosing(Action x_Open, Action<AddInDataBase> x_Edit) => Ui.Dialogs(() =>
        {
            x_Open();
            // Read right after x_Open: m_FormAdd must be the form that x_Open just opened.
            AddInDataBase l_Form = m_Main.m_FormAdd;
            x_Edit(l_Form);
            // Marks the form changed so that Close goes through the "Save current … ?" question
            // answered below.
            l_Form.m_bDataChanged = true;
            l_Form.Close();
        }, Ui.When("Save current", "Yes"));

        /// <summary>
        /// The last form of type T in Application.OpenForms, or null when none is open; tests use
        /// null to prove no form opened.
        /// </summary>
        private T Open<T>() where T : Form => Ui.Run(() => Application.OpenForms.OfType<T>().LastOrDefault());

        /// <summary>
        /// The Windows Forms class is named in full because this class's own Clipboard method hides
        /// it.
        /// </summary>
        private string Clipboard() => Ui.Run(() => System.Windows.Forms.Clipboard.GetText());

        /// <summary>Open PN details as from the PN tab (the tab filtered on the PN unless x_bSelect is false)</summary>
        private PNDetails OpenPNDetails(string x_strPN, bool x_bSelect = true)
        {
            if (x_bSelect) SelectPN(x_strPN);
            // Opened with the PN tab's list, so the "Next >" and "< Previous" buttons of PN
            // details step through that list.
            Ui.Dialogs(() => m_Main.m_ActTabPN.PNDetails(x_strPN, m_Main.m_MTabPN.m_SmartSqlList));
            // x_bSelect is false when the caller already filtered the tab on a pattern and must
            // keep that list.
            return Open<PNDetails>();
        }

        /// <summary>Open MPN details as from the MPN tab (the tab filtered on the MPN unless x_bSelect is false)</summary>
        private MPNDetails OpenMPNDetails(string x_strID, bool x_bSelect = true)
        {
            if (x_bSelect) SelectMPN(x_strID);
            // Passes the MPN tab's list, so "Next >" in MPN details steps through the filtered
            // MPNs.
            Ui.Dialogs(() => m_Main.m_ActTabMPN.MPNDetails(x_strID, m_Main.m_MTabMPN.m_SmartSqlList));
            return Open<MPNDetails>();
        }
        #endregion

        #region PN tab
        /// <summary>"Add PN" saves the PN and copies its case footprint, with ECAD status; the log names the PN added
        /// below the highest one and its values whole</summary>
        [Fact]
        public void AddPNSavesItWithItsCaseFootprint()
        {
            string l_strPN = ProgramFixture.Unique("PN"), l_strType = NewPartType(), l_strCase = NewCase();
            // A PN sorting last is added first, so the add form has a short-numbered key to step
            // from when it proposes the next value.
            NewLastPN();
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Add PN");
                AddInDataBase l_Form = m_Main.m_FormAdd;
                l_Form.SetValue("PartNumber", "Part Number", l_strPN);
                l_Form.SetValue("PartNumber", "Short Description", "Resistor 10k, 1%");
                // Part Type and Case are set through their own tables: PartNumber stores the part
                // type's ID and the case name.
                l_Form.SetValue("PartType", "Part Type", l_strType);
                l_Form.SetValue("Case", "Case", l_strCase);
                l_Form.SetValue("PartNumber", "Schematic Part", "mylib\\sym_1");
                Ui.Click(l_Form, "Add");
            }, "OK");

            Assert.Contains(l_Seen, s => s.Contains("PartNumber " + l_strPN + " has been added successfully"));
            // Joins PartType to compare the type by name, since PartNumber holds only its ID.
            DataRow l_Row = m_Program.Sql("SELECT p.`PCB_Footprint`, p.`ALT_SYMBOLS`, p.`ECAD Status`, t.`Part Type` FROM `PartNumber` p JOIN `PartType` t ON t.`ID`=p.`Part Type` WHERE p.`Part Number`=@0", l_strPN).Rows[0];
            // Footprint and ALT_SYMBOLS are copied from the case row made by NewCase ("fp_" +
            // case, "alt1").
            Assert.Equal("fp_" + l_strCase, l_Row[0]);
            Assert.Equal("alt1", l_Row[1]);
            // Compared as text so the check does not depend on the numeric type the driver
            // returns.
            Assert.Equal("1", l_Row[2].ToString());
            Assert.Equal(l_strType, l_Row[3]);
            Assert.Equal("mylib\\sym_1", Scalar("SELECT `Schematic Part` FROM `PartNumber` WHERE `Part Number`=@0", l_strPN));
            // The log row is found by its Action "PN Add [<PN>]"; the comma inside "Resistor 10k,
            // 1%" must not split Comment1.
            DataRow l_Log = m_Program.Sql("SELECT `Comment1`, `Comment3` FROM `Log` WHERE `Action`=@0", "PN Add [" + l_strPN + "]").Rows[0];
            Assert.Equal(new object[] { "Short Desc.: Resistor 10k, 1%", "Case: " + l_strCase }, l_Log.ItemArray);
        }

        /// <summary>A PN without part number is refused and the form stays open</summary>
        [Fact]
        public void AddPNWithoutPartNumberIsRefused()
        {
            string l_strType = NewPartType(), l_strCase = NewCase();
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                m_Main.m_ActTabPN.AddPartNumber();
                m_Main.m_FormAdd.SetValue("PartType", "Part Type", l_strType);
                m_Main.m_FormAdd.SetValue("Case", "Case", l_strCase);
                Ui.Click(m_Main.m_FormAdd, "Add");
            }, "OK");

            Assert.Contains(l_Seen, s => s.Contains("Part Number and Part Type must be filled"));
            // Counted by case, since no PN key was typed.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `PartNumber` WHERE `Case`=@0", l_strCase));
            // The refused form must still be open for the user to complete.
            Assert.NotNull(Open<AddInDataBase>());
        }

        /// <summary>"Modify the selected PN" updates the selected PN, its key locked and the statuses read-only, with no box but the result; values are stored and logged as typed, the untouched ones kept</summary>
        [Fact]
        public void ModifyPNUpdatesTheSelectedPN()
        {
            string l_strPN = NewPN();
            // Both statuses start NULL, so the update must go through with the statuses read-only
            // and empty.
            m_Program.Sql("UPDATE `PartNumber` SET `ECAD Status`=NULL, `Multi-Source Status`=NULL WHERE `Part Number`=@0", l_strPN);
            SelectPN(l_strPN);
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Modify the selected PN");
                AddInDataBase l_Form = m_Main.m_FormAdd;
                Assert.Equal(AddInDataBase.TMode.update, l_Form.m_TCurrentMode);
                // The key field is locked in update mode, so only the other fields can change.
                Assert.True(l_Form.m_bLockModify);
                Assert.Equal("desc " + l_strPN, l_Form.GetValue("PartNumber", "Short Description"));
                // The apostrophe must reach the database unchanged.
                l_Form.SetValue("PartNumber", "Short Description", "Don't fit");
                Ui.Click(l_Form, "Update");
            }, "OK");

            // Assert.Single requires that the update result is the only text of the run.
            Assert.Contains("PartNumber " + l_strPN + " has been updated", Assert.Single(l_Seen));
            Assert.Equal("Don't fit", Scalar("SELECT `Short Description` FROM `PartNumber` WHERE `Part Number`=@0", l_strPN));
            // The untouched Schematic Part keeps its value, backslash included.
            Assert.Equal("mylib\\sym_1", Scalar("SELECT `Schematic Part` FROM `PartNumber` WHERE `Part Number`=@0", l_strPN));
            DataRow l_Log = m_Program.Sql("SELECT `Comment1`, `Comment2` FROM `Log` WHERE `Action`=@0", "PN Modify [" + l_strPN + "]").Rows[0];
            // Only the changed field is logged: Comment1 names it and Comment2 stays NULL.
            Assert.Equal(new object[] { "Short Description: Don't fit", DBNull.Value }, l_Log.ItemArray);
        }

        /// <summary>A value holding '=' is stored whole</summary>
        [Fact]
        public void ModifyPNStoresAValueWithAnEqualsSign()
        {
            string l_strPN = NewPN();
            SelectPN(l_strPN);
            Ui.Dialogs(() =>
            {
                Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Modify the selected PN");
                // Holds both '=' and ',', which must not split the value.
                m_Main.m_FormAdd.SetValue("PartNumber", "Short Description", "R=10k, P=0.1W");
                Ui.Click(m_Main.m_FormAdd, "Update");
            }, "OK");
            Assert.Equal("R=10k, P=0.1W", Scalar("SELECT `Short Description` FROM `PartNumber` WHERE `Part Number`=@0", l_strPN));
        }

        /// <summary>Modifying a PN that does not exist says so and opens no form</summary>
        [Fact]
        public void ModifyUnknownPNSaysNotFound()
        {
            // The key is never inserted, so no PN matches it.
            List<string> l_Seen = Ui.Dialogs(() => m_Main.m_ActTabPN.ModifyPartNumber(ProgramFixture.Unique("NOPN")), "OK");
            Assert.Contains(l_Seen, s => s.Contains("not found"));
            Assert.Null(Open<AddInDataBase>());
        }

        /// <summary>"Delete PN" with Yes removes the PN row; No keeps it</summary>
        [Fact]
        public void DeletePNRemovesTheRow()
        {
            string l_strPN = NewPN();
            SelectPN(l_strPN);
            // "No" first: the row must survive the refusal before "Yes" removes it.
            Ui.Dialogs(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Delete PN"), "No");
            Assert.Equal(1, Count("SELECT COUNT(*) FROM `PartNumber` WHERE `Part Number`=@0", l_strPN));

            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Delete PN"), "Yes");
            // The confirmation must name the PN being deleted.
            Assert.Contains(l_Seen, s => s.Contains("Do you want to delete the PN " + l_strPN));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `PartNumber` WHERE `Part Number`=@0", l_strPN));
        }

        /// <summary>A PN with attached MPNs is not deleted</summary>
        [Fact]
        public void DeletePNWithMPNIsRefused()
        {
            string l_strPN = NewPN();
            NewMPN(l_strPN);
            // Called directly with the PN; the one attached MPN from NewMPN makes the delete
            // refused.
            List<string> l_Seen = Ui.Dialogs(() => m_Main.m_ActTabPN.DeletePN(l_strPN), "Ok");
            // The message has a line break before the count of attached MPNs, here 1.
            Assert.Contains(l_Seen, s => s.Contains("You can't delete this PN because it has\n1 attached MPN"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM `PartNumber` WHERE `Part Number`=@0", l_strPN));
        }

        /// <summary>"View PN" shows the PN's values read-only, with a "Close" button; statuses left NULL (a PN added
        /// with auto refresh off) stay empty</summary>
        [Fact]
        public void ViewPNShowsItReadOnly()
        {
            string l_strPN = NewPN();
            // NULL statuses must show as empty lists, not as an error or a default.
            m_Program.Sql("UPDATE `PartNumber` SET `ECAD Status`=NULL, `Multi-Source Status`=NULL WHERE `Part Number`=@0", l_strPN);
            SelectPN(l_strPN);
            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "View PN"));
            AddInDataBase l_Form = Open<AddInDataBase>();
            Ui.Run(() =>
            {
                Assert.Equal(AddInDataBase.TMode.view, l_Form.m_TCurrentMode);
                Assert.Equal("desc " + l_strPN, l_Form.GetValue("PartNumber", "Short Description"));
                Assert.Contains(Ui.Controls(l_Form).OfType<Button>(), b => b.Text == "Close");
                // Picks the SmartList controls whose target field ends in "Status" and expects
                // exactly two, both with empty input.
                Assert.Equal(new[] { "", "" }, Ui.Controls(l_Form).OfType<SmartList>().Where(s => s.m_Params.FieldDest.EndsWith("Status")).Select(s => s.m_InputList));
            });
            // The read-only lists are not checked, on opening or on "Close"
            l_Seen.AddRange(Ui.Dialogs(() => Ui.Click(l_Form, "Close")));
            Assert.Empty(l_Seen);
        }

        /// <summary>"View MPNs (Dclic)" opens PN details with the PN, its statuses and its MPNs</summary>
        [Fact]
        public void ViewMPNsOpensPNDetails()
        {
            string l_strPN = NewPN(NewCase());
            string l_strMPN = NewMPN(l_strPN);
            // Replaces the statuses given by NewPN (1 and 5) with 1 and 1 before the window opens,
            // so the two labels below show the values set here.
            m_Program.Sql("UPDATE `PartNumber` SET `Multi-Source Status`=1, `ECAD Status`=1 WHERE `Part Number`=@0", l_strPN);
            SelectPN(l_strPN);
            Ui.Dialogs(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "View MPNs (Dclic)"));
            PNDetails l_Form = Open<PNDetails>();
            Ui.Run(() =>
            {
                Assert.Equal(l_strPN, l_Form.m_strPNSelected);
                Assert.Equal(l_strPN, l_Form.m_SqlListPN.GetData("Part Number"));
                // The only MPN attached is the one selected when the window opens.
                Assert.Equal(l_strMPN, l_Form.m_strCurrentMPN);
                Assert.Equal("Approved single source", Ui.Find<Label>(l_Form, "m_lbMultiSourceStatusState").Text);
                Assert.Equal("Approved", Ui.Find<Label>(l_Form, "m_lbECADStatusState").Text);
            });
        }

        /// <summary>"Search in PCBA" opens the list of the boards whose BOM holds the PN</summary>
        [Fact]
        public void SearchInPCBAListsTheBoardsOfThePN()
        {
            string l_strPN = NewPN(NewCase()), l_strPCB = ProgramFixture.Unique("PCB");
            // A board holding the PN once, as reference R1, in its BOM.
            m_Program.Sql("INSERT INTO `PCBAssembly` (`PCB`) VALUES (@0)", l_strPCB);
            m_Program.Sql("INSERT INTO `BOM` (`PCB`, `Part Reference`, `Part Number`, `Quantity`) VALUES (@0, 'R1', @1, 1)", l_strPCB, l_strPN);
            SelectPN(l_strPN);
            Ui.Dialogs(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Search in PCBA"));
            SearchPNinPCBA l_Form = Open<SearchPNinPCBA>();
            Ui.Run(() =>
            {
                Assert.Equal(l_strPN, l_Form.m_strPartNumberSelected);
                Assert.Equal(l_strPCB, l_Form.m_strSelectedPCBA);
            });
        }

        /// <summary>"Copy PN" fills the add form from the source with key $Last (next value); saving adds a PN without MPNs</summary>
        [Fact]
        public void CopyPNAddsACopyWithoutMPNs()
        {
            // The stem starts with "ZZZZ" so the source sorts last in the PN tab and ends in "-"
            // before a short number.
            string l_strStem = "ZZZZ" + ProgramFixture.Unique("").Substring(1) + "-", l_strDst = ProgramFixture.Unique("PN");
            // Source key is stem + "41"; "$Last" steps from it, so the form should propose stem +
            // "42".
            string l_strSrc = NewPN(null, l_strStem + "41");
            string l_strCase = Scalar("SELECT `Case` FROM `PartNumber` WHERE `Part Number`=@0", l_strSrc);
            NewMPN(l_strSrc);
            SelectPN(l_strSrc);
            Ui.Dialogs(() =>
            {
                Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Copy PN");
                AddInDataBase l_Form = m_Main.m_FormAdd;
                Assert.Equal(l_strStem + "42", l_Form.GetValue("PartNumber", "Part Number"));
                Assert.Equal("desc " + l_strSrc, l_Form.GetValue("PartNumber", "Short Description"));
                // The proposed key is replaced so the copy has a key the test can query.
                l_Form.SetValue("PartNumber", "Part Number", l_strDst);
                Ui.Click(l_Form, "Add");
            }, "OK");

            Assert.Equal(l_strCase, Scalar("SELECT `Case` FROM `PartNumber` WHERE `Part Number`=@0", l_strDst));
            // A plain copy gets no links, though the source has one.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`=@0", l_strDst));
        }

        /// <summary>"Copy PN + MPNs" attaches the source's MPNs (with their quantity) to the copy</summary>
        [Fact]
        public void CopyPNWithMPNsAttachesTheSameMPNs()
        {
            string l_strSrc = NewLastPN(), l_strDst = ProgramFixture.Unique("PN");
            string l_strMPN1 = NewMPN(l_strSrc), l_strMPN2 = NewMPN(l_strSrc);
            SelectPN(l_strSrc);
            Ui.Dialogs(() =>
            {
                Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Copy PN + MPNs");
                m_Main.m_FormAdd.SetValue("PartNumber", "Part Number", l_strDst);
                Ui.Click(m_Main.m_FormAdd, "Add");
            }, "OK");

            Assert.True(Linked(l_strDst, l_strMPN1));
            Assert.True(Linked(l_strDst, l_strMPN2));
            // The copied link keeps the source quantity, 2 from NewMPN.
            Assert.Equal("2", Scalar("SELECT `Quantity` FROM `PartNumberAssembly` WHERE `Part Number`=@0 AND `Mfr Part Number ID`=@1", l_strDst, l_strMPN1));
            Assert.Equal(2, Count("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`=@0", l_strDst));
            // The source keeps its own links after the copy.
            Assert.True(Linked(l_strSrc, l_strMPN1));
        }

        /// <summary>"Copy PN + new MPNs" creates a copy of each source MPN (next IDs) and attaches the copies</summary>
        [Fact]
        public void CopyPNWithNewMPNsAttachesNewCopies()
        {
            string l_strSrc = NewLastPN(), l_strDst = ProgramFixture.Unique("PN");
            string l_strMPN = NewMPN(l_strSrc);
            string l_strItem = Scalar("SELECT `Mfr Item No` FROM `MfrPartNumber` WHERE `ID`=@0", l_strMPN);
            SelectPN(l_strSrc);
            Ui.Dialogs(() =>
            {
                Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Copy PN + new MPNs");
                m_Main.m_FormAdd.SetValue("PartNumber", "Part Number", l_strDst);
                Ui.Click(m_Main.m_FormAdd, "Add");
            }, "OK");

            DataTable l_Links = m_Program.Sql("SELECT a.`Mfr Part Number ID`, a.`Quantity`, m.`Mfr Item No` FROM `PartNumberAssembly` a JOIN `MfrPartNumber` m ON m.`ID`=a.`Mfr Part Number ID` WHERE a.`Part Number`=@0", l_strDst);
            // One source MPN gives exactly one new link on the copy.
            Assert.Single(l_Links.Rows.Cast<DataRow>());
            // The linked MPN is a new row, not the source's; it keeps the same item number and
            // quantity 2.
            Assert.NotEqual(l_strMPN, l_Links.Rows[0][0].ToString());
            Assert.Equal("2", l_Links.Rows[0][1].ToString());
            Assert.Equal(l_strItem, l_Links.Rows[0][2]);
        }

        /// <summary>A copy and a modified PN saved from the close prompt ("Save current … ?" Yes) get their
        /// footprint and statuses from the close hook, with no exception box, and the next form opens as usual</summary>
        [Fact]
        public void PNSavedOnClosingIsRefreshedAndKeepsTheForms()
        {
            string l_strSrc = NewLastPN(), l_strDst = ProgramFixture.Unique("PN");
            string l_strCase = Scalar("SELECT `Case` FROM `PartNumber` WHERE `Part Number`=@0", l_strSrc);
            SelectPN(l_strSrc);
            // First run: a copy saved from the close prompt with only the key changed.
            List<string> l_Seen = SaveOnClosing(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Copy PN"), f => f.SetValue("PartNumber", "Part Number", l_strDst));
            DataRow l_Row = m_Program.Sql("SELECT `PCB_Footprint`, `ECAD Status`, `Multi-Source Status` FROM `PartNumber` WHERE `Part Number`=@0", l_strDst).Rows[0];
            // Non-string cells are turned into int so the driver's numeric type does not matter;
            // expected are the case footprint and the source statuses 1 and 5 from NewPN.
            Assert.Equal(new object[] { "fp_" + l_strCase, 1, 5 }, l_Row.ItemArray.Select(o => o is string ? o : (object)Convert.ToInt32(o)));

            // Second run: the copy opened for modify and saved from the close prompt.
            l_Seen.AddRange(SaveOnClosing(() => m_Main.m_ActTabPN.ModifyPartNumber(l_strDst), f => f.SetValue("PartNumber", "Short Description", "saved on closing")));
            Assert.Equal("saved on closing", Scalar("SELECT `Short Description` FROM `PartNumber` WHERE `Part Number`=@0", l_strDst));
            // Both save-on-close runs together yield four texts.
            Assert.Equal(4, l_Seen.Count);
            // Reopening the modify form must work after the close-hook saves and show the saved
            // description.
            Assert.Equal("saved on closing", Ui.Run(() =>
            {
                m_Main.m_ActTabPN.ModifyPartNumber(l_strDst);
                return m_Main.m_FormAdd.GetValue("PartNumber", "Short Description");
            }));
        }

        /// <summary>The clipboard buttons copy the selected PN, its short description and its case</summary>
        [Fact]
        public void ClipboardButtonsCopyTheSelectedPN()
        {
            string l_strCase = NewCase(), l_strPN = NewPN(l_strCase);
            SelectPN(l_strPN);
            // Each click fills the clipboard, read back before the next click overwrites it.
            Ui.Run(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Clipboard PN"));
            Assert.Equal(l_strPN, Clipboard());
            Ui.Run(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Clipboard Short Desc."));
            Assert.Equal("desc " + l_strPN, Clipboard());
            Ui.Run(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Clipboard Case"));
            Assert.Equal(l_strCase, Clipboard());
        }

        /// <summary>"Show Case" opens the selected PN's case in view mode; a PN without case says "not found"</summary>
        [Fact]
        public void ShowCaseOpensTheCaseOfThePN()
        {
            string l_strCase = NewCase(), l_strPN = NewPN(l_strCase);
            SelectPN(l_strPN);
            Ui.Dialogs(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Show Case (shift + Dclic)"));
            AddInDataBase l_Form = Open<AddInDataBase>();
            Ui.Run(() =>
            {
                Assert.Equal(AddInDataBase.TMode.view, l_Form.m_TCurrentMode);
                // The view form shows the Case row, footprint included.
                Assert.Equal("fp_" + l_strCase, l_Form.GetValue("Case", "Allegro_PCB_Footprint"));
            });

            // The case name is never inserted, so ViewCase must report "not found".
            List<string> l_Seen = Ui.Dialogs(() => m_Main.m_ActTabCase.ViewCase(ProgramFixture.Unique("NOCASE"), null), "OK");
            Assert.Contains(l_Seen, s => s.Contains("not found"));
        }

        /// <summary>"Show stock" opens the PN stock view with the PN's stock locations</summary>
        [Fact]
        public void ShowStockOpensThePNStock()
        {
            string l_strPN = NewPN(NewCase());
            // One stock row of 7 on shelf C1, the value the stock view must show as selected.
            m_Program.Sql("INSERT INTO `Stock` (`Part Number`, `Stock`, `Cabinet/Shelf`) VALUES (@0, 7, 'C1')", l_strPN);
            SelectPN(l_strPN);
            Ui.Dialogs(() => Ui.Click(m_Main.m_MTabPN.m_GBButtonArea, "Show stock"));
            PNStockView l_Form = Open<PNStockView>();
            Ui.Run(() =>
            {
                Assert.Equal(l_strPN, l_Form.m_strPartNumberSelected);
                Assert.Equal("C1", l_Form.GetInfoSelected("Cabinet/Shelf"));
            });
        }
        #endregion

        #region MPN tab
        /// <summary>"Add MPN" saved from the close prompt saves the MPN; closing recomputes the purchasing &amp; quality status of the MPNs</summary>
        [Fact]
        public void AddMPNSavesItAndRecomputesStatuses()
        {
            string l_strItem = ProgramFixture.Unique("ITEM");
            string l_strOther = NewMPN();
            // A second MPN with both statuses at 1 and its combined status NULL; closing the add
            // form must recompute that combined value.
            m_Program.Sql("UPDATE `MfrPartNumber` SET `Quality Status 1`=1, `Purchasing Status`=1, `Purchasing & Quality Status`=NULL WHERE `ID`=@0", l_strOther);
            // The maker name is read through MfrName, since MfrPartNumber stores the maker's ID.
            string l_strMfr = Scalar("SELECT n.`Manufacturer Name` FROM `MfrName` n JOIN `MfrPartNumber` m ON m.`Manufacturer Name`=n.`ID` WHERE m.`ID`=@0", l_strOther);
            List<string> l_Seen = SaveOnClosing(() =>
            {
                m_Main.SetTabFocus("m_tabMPN");
                Ui.Click(m_Main.m_MTabMPN.m_GBButtonArea, "Add MPN");
            }, f =>
            {
                f.SetValue("MfrPartNumber", "Mfr Item No", l_strItem);
                f.SetValue("MfrName", "Manufacturer Name", l_strMfr);
            });

            Assert.Contains(l_Seen, s => s.Contains("has been added successfully"));
            Assert.Equal(l_strMfr, Scalar("SELECT n.`Manufacturer Name` FROM `MfrName` n JOIN `MfrPartNumber` m ON m.`Manufacturer Name`=n.`ID` WHERE m.`Mfr Item No`=@0", l_strItem));
            // The other MPN now holds "1", so the recompute reached MPNs besides the new one.
            Assert.Equal("1", Scalar("SELECT `Purchasing & Quality Status` FROM `MfrPartNumber` WHERE `ID`=@0", l_strOther));
            // the new MPN opens in "Modify MPN"
            string l_strNew = Scalar("SELECT `ID` FROM `MfrPartNumber` WHERE `Mfr Item No`=@0", l_strItem);
            Assert.Equal(AddInDataBase.TMode.update, Ui.Run(() =>
            {
                // An "OK" answer is prepared before ModifyMPN in case it raises a box.
                Ui.AnswerMessageBox("OK");
                m_Main.m_ActTabMPN.ModifyMPN(l_strNew, null);
                // The mode is read before the form is closed and then returned.
                AddInDataBase.TMode l_Mode = m_Main.m_FormAdd.m_TCurrentMode;
                m_Main.m_FormAdd.Close();
                return l_Mode;
            }));
        }

        /// <summary>An MPN without "Mfr Item No" is refused</summary>
        [Fact]
        public void AddMPNWithoutItemNoIsRefused()
        {
            // Total MPN rows before the attempt; the refused add must leave it unchanged.
            int l_iBefore = Count("SELECT COUNT(*) FROM `MfrPartNumber`");
            // NewMfrName gives an ID, turned here into the name the form expects.
            string l_strMfr = Scalar("SELECT `Manufacturer Name` FROM `MfrName` WHERE `ID`=@0", NewMfrName());
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                m_Main.m_ActTabMPN.AddMPN();
                m_Main.m_FormAdd.SetValue("MfrName", "Manufacturer Name", l_strMfr);
                Ui.Click(m_Main.m_FormAdd, "Add");
            }, "OK");
            Assert.Contains(l_Seen, s => s.Contains("The field Mfr Item No must be filled"));
            Assert.Equal(l_iBefore, Count("SELECT COUNT(*) FROM `MfrPartNumber`"));
            Assert.NotNull(Open<AddInDataBase>());
        }

        /// <summary>"Modify MPN" updates the selected MPN; with several PNs attached it asks first (Cancel opens nothing)</summary>
        [Fact]
        public void ModifyMPNUpdatesTheSelectedMPN()
        {
            // The MPN is linked to two PNs, which triggers the question before modifying.
            string l_strMPN = NewMPN(NewPN(), NewPN());
            SelectMPN(l_strMPN);
            // "Cancel" on that question must open no form.
            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(m_Main.m_MTabMPN.m_GBButtonArea, "Modify MPN(crtl + Dclic)"), "Cancel");
            Assert.Contains(l_Seen, s => s.Contains("There are 2 PNs attached to this MPN"));
            Assert.Null(Open<AddInDataBase>());

            l_Seen = Ui.Dialogs(() =>
            {
                Ui.Click(m_Main.m_MTabMPN.m_GBButtonArea, "Modify MPN(crtl + Dclic)");
                AddInDataBase l_Form = m_Main.m_FormAdd;
                Assert.Equal(AddInDataBase.TMode.update, l_Form.m_TCurrentMode);
                l_Form.SetValue("MfrPartNumber", "Comment", "new comment");
                Ui.Click(l_Form, "Update");
            }, "OK", "OK");
            Assert.Equal("new comment", Scalar("SELECT `Comment` FROM `MfrPartNumber` WHERE `ID`=@0", l_strMPN));
        }

        /// <summary>"Delete MPN" removes a free MPN after Yes; an attached MPN is refused</summary>
        [Fact]
        public void DeleteMPNRemovesAFreeMPN()
        {
            string l_strPN = NewPN(), l_strAttached = NewMPN(l_strPN), l_strFree = NewMPN();
            // Attached to one PN, so the delete is refused; the message text has no space in
            // "1PN".
            List<string> l_Seen = Ui.Dialogs(() => m_Main.m_ActTabMPN.DeleteMPN(l_strAttached, null, true), "OK");
            Assert.Contains(l_Seen, s => s.Contains("You can't delete this MPN is already attached to 1PN"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`=@0", l_strAttached));

            SelectMPN(l_strFree);
            Ui.Dialogs(() => Ui.Click(m_Main.m_MTabMPN.m_GBButtonArea, "Delete MPN"), "Yes");
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`=@0", l_strFree));
        }

        /// <summary>"View PNs (Dclic)" opens MPN details with the MPN, its maker, status and the PNs using it</summary>
        [Fact]
        public void ViewPNsOpensMPNDetails()
        {
            string l_strPN = NewPN(NewCase()), l_strMPN = NewMPN(l_strPN);
            // Status 4 must show as "Restricted" on the status label.
            m_Program.Sql("UPDATE `MfrPartNumber` SET `Purchasing & Quality Status`=4 WHERE `ID`=@0", l_strMPN);
            SelectMPN(l_strMPN);
            Ui.Dialogs(() => Ui.Click(m_Main.m_MTabMPN.m_GBButtonArea, "View PNs (Dclic)"));
            MPNDetails l_Form = Open<MPNDetails>();
            Ui.Run(() =>
            {
                Assert.Equal(l_strMPN, l_Form.m_strMPNID);
                Assert.Equal(l_strPN, l_Form.m_strPartNumber);
                // The MPN label shows the item number, not the ID.
                Assert.Equal(Scalar("SELECT `Mfr Item No` FROM `MfrPartNumber` WHERE `ID`=@0", l_strMPN), Ui.Find<Label>(l_Form, "m_lbMPNState").Text);
                Assert.Equal("Restricted", Ui.Find<Label>(l_Form, "m_lbPurchQualStatusState").Text);
            });
        }

        /// <summary>"Copy MPN" fills the add form from the MPN with the next ID; saving adds the copy</summary>
        [Fact]
        public void CopyMPNAddsACopyWithTheNextID()
        {
            string l_strMPN = NewMPN();
            string l_strItem = Scalar("SELECT `Mfr Item No` FROM `MfrPartNumber` WHERE `ID`=@0", l_strMPN);
            SelectMPN(l_strMPN);
            string l_strNext = null;
            Ui.Dialogs(() =>
            {
                Ui.Click(m_Main.m_MTabMPN.m_GBButtonArea, "Copy MPN");
                AddInDataBase l_Form = m_Main.m_FormAdd;
                // The proposed ID is kept to find the saved copy.
                l_strNext = l_Form.GetValue("MfrPartNumber", "ID");
                Assert.Equal(l_strItem, l_Form.GetValue("MfrPartNumber", "Mfr Item No"));
                Ui.Click(l_Form, "Add");
            }, "OK");

            // The expected ID is the copied one plus one; copying ID 57, for example, must offer
            // 58.
            Assert.Equal((Convert.ToInt32(l_strMPN) + 1).ToString(), l_strNext);
            Assert.Equal(l_strItem, Scalar("SELECT `Mfr Item No` FROM `MfrPartNumber` WHERE `ID`=@0", l_strNext));
        }

        /// <summary>"Datasheet" opens the MPN's stored PDF paths (a missing file is reported by its path)</summary>
        [Fact]
        public void DatasheetOpensTheStoredPDF()
        {
            string l_strMPN = NewMPN();
            SelectMPN(l_strMPN);
            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(m_Main.m_MTabMPN.m_GBButtonArea, "Datasheet (shift+Dclic)"), "OK");
            // The stored path itself must appear in the reported text.
            Assert.Contains(l_Seen, s => s.Contains("missing/datasheet.pdf"));
        }
        #endregion

        #region PN details window
        /// <summary>The PN details tool buttons open the stock, view, modify, PCBA search and case windows of the PN</summary>
        [Fact]
        public void PNDetailsButtonsOpenThePNWindows()
        {
            string l_strCase = NewCase(), l_strPN = NewPN(l_strCase);
            NewMPN(l_strPN);
            NewMPN(l_strPN);
            PNDetails l_Details = OpenPNDetails(l_strPN);

            Ui.Dialogs(() => Ui.Click(l_Details, "Stock..."));
            Assert.Equal(l_strPN, Ui.Run(() => Open<PNStockView>().m_strPartNumberSelected));
            Ui.Dialogs(() => Ui.Click(l_Details, "Search in PCBA"));
            Assert.Equal(l_strPN, Ui.Run(() => Open<SearchPNinPCBA>().m_strPartNumberSelected));

            Ui.Dialogs(() => Ui.Click(l_Details, "View PN"));
            Ui.Run(() => Assert.Equal(AddInDataBase.TMode.view, Open<AddInDataBase>().m_TCurrentMode));
            Ui.Run(() => Assert.Equal(l_strPN, Open<AddInDataBase>().GetValue("PartNumber", "Part Number")));
            // The view form is closed before modify, so the next Open<AddInDataBase> finds the
            // modify form.
            Ui.Dialogs(() => Open<AddInDataBase>().Close());

            Ui.Dialogs(() => Ui.Click(l_Details, "Modify PN (crtl + Dclic)"));
            Ui.Run(() => Assert.Equal(AddInDataBase.TMode.update, Open<AddInDataBase>().m_TCurrentMode));
            // "No" closes the modify form without saving.
            Ui.Dialogs(() => Open<AddInDataBase>().Close(), "No");

            Ui.Dialogs(() => Ui.Click(l_Details, "Show Case (Dclic)"));
            Ui.Run(() => Assert.Equal(l_strCase, Open<AddInDataBase>().GetValue("Case", "Case")));
        }

        /// <summary>The clipboard buttons copy the PN, its short description, its case and the selected MPN</summary>
        [Fact]
        public void PNDetailsClipboardButtons()
        {
            string l_strCase = NewCase(), l_strPN = NewPN(l_strCase), l_strMPN = NewMPN(l_strPN);
            PNDetails l_Details = OpenPNDetails(l_strPN);
            Ui.Run(() => Ui.Click(l_Details, "Clipboard PN"));
            Assert.Equal(l_strPN, Clipboard());
            Ui.Run(() => Ui.Click(l_Details, "Clipboard Short Desc."));
            Assert.Equal("desc " + l_strPN, Clipboard());
            Ui.Run(() => Ui.Click(l_Details, "Clipboard Case"));
            Assert.Equal(l_strCase, Clipboard());
            Ui.Run(() => Ui.Click(l_Details, "Clipboard MPN"));
            // "Clipboard MPN" copies the item number, not the MPN ID.
            Assert.Equal(Scalar("SELECT `Mfr Item No` FROM `MfrPartNumber` WHERE `ID`=@0", l_strMPN), Clipboard());
        }

        /// <summary>"Next >", "Last", "First", "&lt; Previous" reopen PN details for the neighbour PN of the PN tab list</summary>
        [Fact]
        public void PNDetailsStepsThroughTheTabList()
        {
            string l_strPrefix = ProgramFixture.Unique("PS");
            // Both PNs share a prefix so the pattern filter below lists exactly these two, A
            // before B.
            string l_strPN1 = NewPN(null, l_strPrefix + "A"), l_strPN2 = NewPN(null, l_strPrefix + "B");
            // The tab is filtered on the pattern here, so OpenPNDetails gets false and keeps that
            // two-row list.
            SelectPN(l_strPrefix + "*");
            OpenPNDetails(l_strPN1, false);
            Ui.Dialogs(() => Ui.Click(Open<PNDetails>(), "Next >"));
            Assert.Equal(l_strPN2, Ui.Run(() => Open<PNDetails>().m_strPNSelected));
            // Stepping replaces the window; only one PN details form is open.
            Assert.Single(Ui.Run(() => Application.OpenForms.OfType<PNDetails>().ToList()));
            Ui.Dialogs(() => Ui.Click(Open<PNDetails>(), "First"));
            Assert.Equal(l_strPN1, Ui.Run(() => Open<PNDetails>().m_strPNSelected));
            Ui.Dialogs(() => Ui.Click(Open<PNDetails>(), "Last"));
            Assert.Equal(l_strPN2, Ui.Run(() => Open<PNDetails>().m_strPNSelected));
            Ui.Dialogs(() => Ui.Click(Open<PNDetails>(), "< Previous"));
            Assert.Equal(l_strPN1, Ui.Run(() => Open<PNDetails>().m_strPNSelected));
        }

        /// <summary>"Allegro..." opens the case footprint in the Allegro viewer, "Capture" the PN's symbol in Capture</summary>
        [Fact]
        public void PNDetailsOpensFootprintAndSymbol()
        {
            string l_strPN = NewPN();
            // Log file named by an environment variable; its length before the clicks marks where
            // this test's output starts.
            string l_strLog = Environment.GetEnvironmentVariable("EPDB_STUB_LOG");
            long l_iStart = File.Exists(l_strLog) ? new FileInfo(l_strLog).Length : 0;
            PNDetails l_Details = OpenPNDetails(l_strPN);
            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(l_Details, "Allegro..."));
            l_Seen.AddRange(Ui.Dialogs(() => Ui.Click(l_Details, "Capture")));
            // Gives the launched tools a second to append to the log before it is read.
            System.Threading.Thread.Sleep(1000);
            Assert.Empty(l_Seen);
            // Only text after the recorded start is checked, so output from earlier tests cannot
            // satisfy the assertions.
            string l_strRun = File.ReadAllText(l_strLog).Substring((int)l_iStart);

            Assert.Empty(l_Seen);
            // The footprint path stored by NewCase, passed to the viewer unchanged.
            Assert.Contains(@"allegro_viewer <L:\PCB_lib\footprints\soic8.dra>", l_strRun);
            Assert.Contains("capture|", l_strRun);
            // Part of the Schematic Part value set by NewPN.
            Assert.Contains("sym_1", l_strRun);
        }

        /// <summary>"Attach MPN" attaches the MPN selected in the MPN tab, with the quantity typed; a second time is refused</summary>
        [Fact]
        public void AttachMPNAttachesTheMPNOfTheMPNTab()
        {
            string l_strPN = NewPN(), l_strMPN = NewMPN();
            PNDetails l_Details = OpenPNDetails(l_strPN);
            // Attach uses the MPN selected in the MPN tab, so it is selected after details open.
            SelectMPN(l_strMPN);
            // "OK" confirms the attach and "3" is the quantity typed.
            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(l_Details, "Attach MPN"), "OK", Ui.Input("3"));
            Assert.Contains(l_Seen, s => s.Contains("Attach the MPN : ID=" + l_strMPN));
            // Quantity 3 typed above, not the default 2.
            Assert.Equal("3", Scalar("SELECT `Quantity` FROM `PartNumberAssembly` WHERE `Part Number`=@0 AND `Mfr Part Number ID`=@1", l_strPN, l_strMPN));

            // The same MPN a second time must be refused.
            l_Seen = Ui.Dialogs(() => Ui.Click(Open<PNDetails>(), "Attach MPN"), "OK", "OK");
            Assert.Contains(l_Seen, s => s.Contains("This MPN is already attached"));
        }

        /// <summary>"Attach New MPN" saved from the close prompt saves the new MPN and attaches it to the PN with the quantity typed</summary>
        [Fact]
        public void AttachNewMPNSavesAndAttachesIt()
        {
            string l_strPN = NewPN(), l_strItem = ProgramFixture.Unique("ITEM");
            string l_strMfr = Scalar("SELECT `Manufacturer Name` FROM `MfrName` WHERE `ID`=@0", NewMfrName());
            PNDetails l_Details = OpenPNDetails(l_strPN);
            List<string> l_Seen = SaveOnClosing(() => Ui.Click(l_Details, "Attach New MPN"), f =>
            {
                f.SetValue("MfrPartNumber", "Mfr Item No", l_strItem);
                f.SetValue("MfrName", "Manufacturer Name", l_strMfr);
                // The last TextBox of the form is the quantity box;
                // ModifyMPNFromPNDetailsSavesTheQuantity reads the stored 2 from it.
                f.Controls.OfType<TextBox>().Last().Text = "4";
            });

            string l_strID = Scalar("SELECT `ID` FROM `MfrPartNumber` WHERE `Mfr Item No`=@0", l_strItem);
            Assert.NotNull(l_strID);
            Assert.Equal("4", Scalar("SELECT `Quantity` FROM `PartNumberAssembly` WHERE `Part Number`=@0 AND `Mfr Part Number ID`=@1", l_strPN, l_strID));
            // The save-on-close run yields exactly two texts.
            Assert.Equal(2, l_Seen.Count);
        }

        /// <summary>"Delete MPNs" deletes the MPN and its link; "Delete Attached" only detaches a shared MPN</summary>
        [Fact]
        public void PNDetailsDeletesOrDetachesTheSelectedMPN()
        {
            string l_strPN = NewPN(), l_strOther = NewPN(), l_strMPN = NewMPN(l_strPN);
            PNDetails l_Details = OpenPNDetails(l_strPN);
            // "Yes" deletes the MPN row itself, not only its link.
            Ui.Dialogs(() => Ui.Click(l_Details, "Delete MPNs"), "Yes");
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`=@0", l_strMPN));

            string l_strShared = NewMPN(l_strPN, l_strOther);
            // InitData reloads the details lists so the newly shared MPN appears and is selected.
            Ui.Dialogs(() => Open<PNDetails>().InitData());
            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(Open<PNDetails>(), "Delete Attached"), "OK");
            Assert.Contains(l_Seen, s => s.Contains("Delete the attachment of the MPN"));
            // The link to this PN is gone, while the other PN's link and the MPN remain.
            Assert.False(Linked(l_strPN, l_strShared));
            Assert.True(Linked(l_strOther, l_strShared));
        }

        /// <summary>Detaching the last PN of an MPN with Yes deletes the MPN too</summary>
        [Fact]
        public void DetachingTheLastPNDeletesTheMPNOnYes()
        {
            string l_strPN = NewPN(), l_strMPN = NewMPN(l_strPN);
            // Called directly on the MPN's only link; "Yes" to "will not be attached to any PN"
            // deletes the MPN too.
            List<string> l_Seen = Ui.Dialogs(() => m_Main.m_ActPNDetails.DetachPNMPN(l_strMPN, l_strPN, true), "Yes");
            Assert.Contains(l_Seen, s => s.Contains("will not be attached to any PN"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`=@0", l_strMPN));
        }

        /// <summary>"Delete all MPNs" detaches all and deletes those no other PN uses, listing the others</summary>
        [Fact]
        public void DeleteAllMPNsKeepsTheSharedOnes()
        {
            string l_strPN = NewPN(), l_strOther = NewPN();
            string l_strShared = NewMPN(l_strPN, l_strOther), l_strOwn = NewMPN(l_strPN);
            PNDetails l_Details = OpenPNDetails(l_strPN);
            // "Yes" confirms; "Ok" closes the list of MPNs kept because another PN uses them.
            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(l_Details, "Delete all MPNs"), "Yes", "Ok");
            Assert.Contains(l_Seen, s => s.Contains("not been deleted"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`=@0", l_strPN));
            // The MPN only this PN used is deleted; the shared one stays linked to the other PN.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`=@0", l_strOwn));
            Assert.True(Linked(l_strOther, l_strShared));
        }

        /// <summary>"Delete all Attached" removes every link of the PN and keeps the MPNs</summary>
        [Fact]
        public void DeleteAllAttachedDetachesEveryMPN()
        {
            string l_strPN = NewPN(), l_strMPN1 = NewMPN(l_strPN), l_strMPN2 = NewMPN(l_strPN);
            SelectPN(l_strPN);
            // Called directly for the PN; "Yes" removes all its links.
            Ui.Dialogs(() => m_Main.m_ActPNDetails.DetachAllMPN(l_strPN, true), "Yes");
            Assert.Equal(0, Count("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`=@0", l_strPN));
            // Both MPN rows remain after their links are gone.
            Assert.Equal(2, Count("SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID` IN (@0, @1)", l_strMPN1, l_strMPN2));
        }

        /// <summary>"Modify MPN" from PN details shows the quantity stored for this PN; saved from the close prompt, it
        /// saves the MPN and the quantity typed</summary>
        [Fact]
        public void ModifyMPNFromPNDetailsSavesTheQuantity()
        {
            string l_strPN = NewPN(), l_strMPN = NewMPN(l_strPN);
            PNDetails l_Details = OpenPNDetails(l_strPN);
            string l_strShown = null;
            SaveOnClosing(() => Ui.Click(l_Details, "Modify MPN (crtl + Dclic)"), f =>
            {
                f.SetValue("MfrPartNumber", "Comment", "from details");
                l_strShown = f.Controls.OfType<TextBox>().Last().Text;
                // The quantity box shows 2 from NewMPN and is changed to 9.
                f.Controls.OfType<TextBox>().Last().Text = "9";
            });
            // The box showed the quantity stored for this PN's link.
            Assert.Equal("2", l_strShown);

            Assert.Equal("from details", Scalar("SELECT `Comment` FROM `MfrPartNumber` WHERE `ID`=@0", l_strMPN));
            Assert.Equal("9", Scalar("SELECT `Quantity` FROM `PartNumberAssembly` WHERE `Part Number`=@0 AND `Mfr Part Number ID`=@1", l_strPN, l_strMPN));
        }

        /// <summary>The log rows of attaching, modifying and detaching an MPN name that link (keyed by PN and MPN), not the
        /// first link of the PN</summary>
        [Fact]
        public void MPNLinkLogNamesTheLink()
        {
            string l_strPN = NewPN(), l_strFirst = NewMPN(l_strPN), l_strMPN = NewMPN();
            // The first link gets quantity 3, unlike the 9 and 7 used below, so a log row built
            // from this link instead of the new one would show in the expected strings.
            m_Program.Sql("UPDATE `PartNumberAssembly` SET `Quantity`=3 WHERE `Mfr Part Number ID`=@0", l_strFirst);
            PNDetails l_Details = OpenPNDetails(l_strPN);
            SelectMPN(l_strMPN);
            // "OK" confirms the attach and 9 is the quantity.
            Ui.Dialogs(() => Ui.Click(l_Details, "Attach MPN"), "OK", Ui.Input("9"));
            // Moves the details list to the new MPN before each action, since the first MPN may be
            // the selected row.
            Action l_SelectMPN = () => Open<PNDetails>().m_SqlListMPN.GoToRowWithValue("ID", l_strMPN);
            SaveOnClosing(() => { l_SelectMPN(); Ui.Click(Open<PNDetails>(), "Modify MPN (crtl + Dclic)"); }, f => f.Controls.OfType<TextBox>().Last().Text = "7");
            // Only this PN uses the MPN, so detaching asks about keeping it; "No" keeps the MPN,
            // and the link is still removed, as the Delete log row shows.
            Ui.Dialogs(() => { l_SelectMPN(); Ui.Click(Open<PNDetails>(), "Delete Attached"); }, "No");

            // Expected shape: "<Action> [PN, MPN] | <comments>"; the modify row holds "Quantity:
            // 7" and the old value 9.
            string l_strLink = string.Format("[{0}, {1}] | ", l_strPN, l_strMPN), l_strKey = string.Format("PN: {0} | Mfr PN ID: {1}", l_strPN, l_strMPN);
            // CONCAT_WS skips NULL columns, so rows with fewer comments have fewer parts; ordering
            // by `N°` keeps add, modify and delete in log order.
            Assert.Equal(new[] { "MPN attach Add " + l_strLink + l_strKey, "MPN attach Modify " + l_strLink + "Quantity: 7 | 9", "MPN attach Delete " + l_strLink + l_strKey },
                m_Program.Sql("SELECT CONCAT_WS(' | ', `Action`, `Comment1`, `Comment2`, `OldComment1`) FROM `Log` WHERE `Action` LIKE @0 ORDER BY `N°`", "MPN attach %[" + l_strPN + "%")
                    .Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        /// <summary>"Datasheet MPN Folder" opens the folder of the MPN's datasheet</summary>
        [Fact]
        public void DatasheetFolderOpensTheFolderOfThePDF()
        {
            string l_strPN = NewPN(), l_strMPN = NewMPN(l_strPN);
            // A datasheet path whose folder is L:/Datasheets.
            m_Program.Sql("UPDATE `MfrPartNumber` SET `PDF`='L:/Datasheets/sample_datasheet.pdf' WHERE `ID`=@0", l_strMPN);
            string l_strLog = Environment.GetEnvironmentVariable("EPDB_STUB_LOG");
            // Log length before the click, so only this test's output is searched.
            long l_iStart = File.Exists(l_strLog) ? new FileInfo(l_strLog).Length : 0;
            PNDetails l_Details = OpenPNDetails(l_strPN);
            Assert.Empty(Ui.Dialogs(() => Ui.Click(l_Details, "Datasheet MPN Folder")));
            System.Threading.Thread.Sleep(1000);
            // The folder of L:/Datasheets/sample_datasheet.pdf, as written to the log.
            Assert.Contains("L:/Datasheets>", File.ReadAllText(l_strLog).Substring((int)l_iStart));
        }

        /// <summary>"Copy Datasheet to Case" writes the chosen MPN datasheets into the case; none found is reported</summary>
        [Fact]
        public void CopyDatasheetToCaseSetsTheCasePDF()
        {
            string l_strCase = NewCase(), l_strPN = NewPN(l_strCase), l_strMPN = NewMPN(l_strPN);
            PNDetails l_Details = OpenPNDetails(l_strPN);
            // With the PDF set by NewMPN, no datasheet is offered and the case is untouched.
            List<string> l_Seen = Ui.Dialogs(() => Ui.Click(l_Details, "Copy Datasheet to Case"), "OK");
            Assert.Contains(l_Seen, s => s.Contains("No Datasheet found"));

            m_Program.Sql("UPDATE `MfrPartNumber` SET `PDF`='L:/Datasheets/sample_datasheet.pdf' WHERE `ID`=@0", l_strMPN);
            Ui.Dialogs(() => Ui.Click(Open<PNDetails>(), "Copy Datasheet to Case"), "Ok");
            // After the PDF is pointed at L:/Datasheets, the case receives the same path.
            Assert.Equal("L:/Datasheets/sample_datasheet.pdf", Scalar("SELECT `PDF` FROM `Case` WHERE `Case`=@0", l_strCase));
        }
        #endregion

        #region MPN details window
        /// <summary>"Next >" reopens MPN details for the next MPN of the MPN tab list</summary>
        [Fact]
        public void MPNDetailsStepsThroughTheTabList()
        {
            string l_strMPN1 = NewMPN(NewPN()), l_strMPN2 = NewMPN(NewPN());
            // Both IDs joined with "|" so the MPN tab lists exactly the two MPNs.
            SelectMPN(l_strMPN1 + "|" + l_strMPN2);
            // false keeps that two-row filter for stepping.
            OpenMPNDetails(l_strMPN1, false);
            Ui.Dialogs(() => Ui.Click(Open<MPNDetails>(), "Next >"));
            Assert.Equal(l_strMPN2, Ui.Run(() => Open<MPNDetails>().m_strMPNID));
            // Stepping replaces the window; only one MPN details form is open.
            Assert.Single(Ui.Run(() => Application.OpenForms.OfType<MPNDetails>().ToList()));
        }

        /// <summary>"Modify PN" saved from the close prompt saves the selected PN and the MPN details list shows the change</summary>
        [Fact]
        public void MPNDetailsModifiesTheSelectedPN()
        {
            string l_strPN = NewPN(), l_strMPN = NewMPN(l_strPN);
            MPNDetails l_Details = OpenMPNDetails(l_strMPN);
            SaveOnClosing(() => Ui.Click(l_Details, "Modify PN (crtl + Dclic)"), f =>
            {
                // The modify form opens on the PN attached to the MPN.
                Assert.Equal(l_strPN, f.GetValue("PartNumber", "Part Number"));
                f.SetValue("PartNumber", "Short Description", "from MPN details");
            });
            Assert.Equal("from MPN details", Scalar("SELECT `Short Description` FROM `PartNumber` WHERE `Part Number`=@0", l_strPN));
            // The open MPN details window shows the new description after the save.
            Assert.Equal("from MPN details", Ui.Run(() => l_Details.m_strShortDesc));
        }

        /// <summary>"View PNs", "Show Case" and "Search in PCBA" open the windows of the selected PN</summary>
        [Fact]
        public void MPNDetailsButtonsOpenThePNWindows()
        {
            string l_strCase = NewCase(), l_strPN = NewPN(l_strCase), l_strMPN = NewMPN(l_strPN);
            MPNDetails l_Details = OpenMPNDetails(l_strMPN);
            Ui.Dialogs(() => Ui.Click(l_Details, "View PNs (Dclic)"));
            // The PN details window opens on the PN attached to the MPN.
            Assert.Equal(l_strPN, Ui.Run(() => Open<PNDetails>().m_strPNSelected));
            Ui.Dialogs(() => Ui.Click(l_Details, "Show Case (shift+Dclic)"));
            Assert.Equal(l_strCase, Ui.Run(() => Open<AddInDataBase>().GetValue("Case", "Case")));
            Ui.Dialogs(() => Ui.Click(l_Details, "Search in PCBA"));
            Assert.Equal(l_strPN, Ui.Run(() => Open<SearchPNinPCBA>().m_strPartNumberSelected));
        }

        /// <summary>The clipboard buttons copy the selected PN, its short description and its case</summary>
        [Fact]
        public void MPNDetailsClipboardButtons()
        {
            string l_strCase = NewCase(), l_strPN = NewPN(l_strCase), l_strMPN = NewMPN(l_strPN);
            MPNDetails l_Details = OpenMPNDetails(l_strMPN);
            // Each click sets the clipboard, read back before the next click.
            Ui.Run(() => Ui.Click(l_Details, "Clipboard PN"));
            Assert.Equal(l_strPN, Clipboard());
            Ui.Run(() => Ui.Click(l_Details, "Clipboard Short Desc."));
            Assert.Equal("desc " + l_strPN, Clipboard());
            Ui.Run(() => Ui.Click(l_Details, "Clipboard Case"));
            Assert.Equal(l_strCase, Clipboard());
        }
        #endregion
    }
}
