/*
 * Runs the program's admin tab through its own buttons and dialogs and checks the effect in the
 * database, in the fields of the main form or in the forms left open. Each test arranges the
 * answers to the dialogs before the click that shows them, runs both on the UI thread through
 * Ui.Run, then reads the database through ProgramFixture.Sql. The constructor gives every test a
 * fresh two-row table and reloads the program's table list. Tables, users and folders a test
 * creates are put in the m_strOwn lists, so that Dispose removes them, closes the extra forms and
 * sets the main form's boxes and tab back for the next test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;
using Tools.CustomMessage;
using Xunit;

namespace Tests
{
    /// <summary>Admin tab, its Register dialog and the table viewer</summary>
    [Collection("Program")]
    public class AdminTests : IDisposable
    {
        /// <summary>
        /// Shared by every test class of the "Program" collection, so the main form and its
        /// database connection are the same from one test to the next; each test must leave them as
        /// it found them.
        /// </summary>
        private readonly ProgramFixture m_Program;
        /// <summary>
        /// Read through the fixture on each use rather than stored, so it is always the fixture's
        /// current main form.
        /// </summary>
        private MainForm m_Main => m_Program.m_Main;
        /// <summary>This test's own table: ID (primary key), Name</summary>
        private readonly string m_strTable = ProgramFixture.Unique("T5Adm");
        /// <summary>
        /// Dropped in reverse order of adding, so a table created later with a foreign key on an
        /// earlier one goes first and the earlier drop is not refused.
        /// </summary>
        private readonly List<string> m_strOwnTables = new List<string>();
        /// <summary>
        /// Usernames whose Users rows Dispose deletes; filled by NewUser and by the tests that sign
        /// a user up.
        /// </summary>
        private readonly List<string> m_strOwnUsers = new List<string>();
        /// <summary>
        /// Temporary folders Dispose deletes with all their content.
        /// </summary>
        private readonly List<string> m_strOwnFolders = new List<string>();

        /// <summary>
        /// Each test starts from a table with rows (1, 'one') and (2, 'two'), which the viewer,
        /// delete and export tests count on.
        /// </summary>
        public AdminTests(ProgramFixture x_Program)
        {
            m_Program = x_Program;
            m_strOwnTables.Add(m_strTable);
            // InnoDB so that the relation test can add a foreign key that refers to this table.
            m_Program.Sql($"CREATE TABLE `{m_strTable}` (`ID` INT NOT NULL, `Name` VARCHAR(100) NULL, PRIMARY KEY (`ID`)) ENGINE=InnoDB");
            m_Program.Sql($"INSERT INTO `{m_strTable}` VALUES (1, 'one'), (2, 'two')");
            // Reloads the program's table list; without it the program does not know the new
            // table, as RefreshGlobalFindsNewTables shows with "Table View" refused.
            Ui.Run(() => Global.InitGlobalObject(m_Main.m_DVPELEC));
        }

        /// <summary>
        /// Runs after each test, including a failed one, so the cleanup does not depend on how far
        /// the test went.
        /// </summary>
        public void Dispose()
        {
            Ui.Run(() =>
            {
                // ToList copies the forms first, as closing a form takes it out of
                // Application.OpenForms while the loop would still be walking it.
                foreach (Form l_Form in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm)).ToList()) l_Form.Close();
            });
            // DROP TABLE IF EXISTS also passes for tables a test has already dropped, as in
            // DeleteTableEmptiesOrDrops and the export test.
            foreach (string l_strTable in Enumerable.Reverse(m_strOwnTables)) m_Program.Sql($"DROP TABLE IF EXISTS `{l_strTable}`");
            // Deleting by name also passes for users that were never created, as when the Register
            // dialog was cancelled.
            foreach (string l_strUser in m_strOwnUsers) m_Program.Sql("DELETE FROM Users WHERE Username=@0", l_strUser);
            foreach (string l_strFolder in m_strOwnFolders) Directory.Delete(l_strFolder, true);
            // The table list is reloaded once the tables are gone, and the boxes get the texts
            // that the next test expects to find.
            Ui.Run(() =>
            {
                Global.InitGlobalObject(m_Main.m_DVPELEC);
                m_Main.m_TBTableGBTable.Text = "Table";
                m_Main.m_TBUsernameGBUser.Text = "Username";
                m_Main.m_tabControl.SelectedTab = m_Main.m_tabControl.TabPages["m_tabPN"];
            });
        }

        /// <summary>Click a button of the admin tab (the tab must be shown for its buttons to take clicks)</summary>
        private void Click(Control x_Parent, string x_strButton)
        {
            // A button on a hidden tab page does not take the click, so the admin tab is selected
            // before each one.
            m_Main.m_tabControl.SelectedTab = m_Main.m_TabPageAdmin;
            Ui.Click(x_Parent, x_strButton);
        }

        private string NewUser()
        {
            // Created with a hash from LogIn.CryptPassword, the same hash that the program writes
            // when signing a user up.
            string l_strUser = ProgramFixture.Unique("t5u");
            m_strOwnUsers.Add(l_strUser);
            m_Program.Sql("INSERT INTO Users (Username, Password) VALUES (@0, @1)", l_strUser, LogIn.CryptPassword("pw", l_strUser));
            return l_strUser;
        }

        /// <summary>Type in a box of the Register dialog as the user does: the box takes the focus, so the box left is checked</summary>
        private static void Type(Register x_Register, string x_strBox, string x_strText)
        {
            // Setting ActiveControl moves the focus, which runs the check of the box that had it,
            // the same way a user moving on from it would.
            x_Register.ActiveControl = Ui.Find<TextBox>(x_Register, x_strBox);
            x_Register.ActiveControl.Text = x_strText;
        }

        /// <summary>Click "Sign up" as the mouse does: the button takes the focus first, so the box left is checked</summary>
        private static void SignUp(Register x_Register)
        {
            // The name of the button found here is m_btnSignIn, while the click below finds it by
            // its text "Sign up".
            x_Register.ActiveControl = Ui.Find<Button>(x_Register, "m_btnSignIn");
            Ui.Click(x_Register, "Sign up");
        }

        /// <summary>
        /// First column of each row as text; a NULL gives an empty string, as DBNull.ToString does.
        /// </summary>
        private List<string> Column(string x_strSql, params object[] x_Values)
            => m_Program.Sql(x_strSql, x_Values).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();

        /// <summary>
        /// Column names of the table in the connection's current database, in the order
        /// information_schema returns them.
        /// </summary>
        private List<string> Fields(string x_strTable)
            => Column("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@0", x_strTable);

        /// <summary>
        /// Exactly one row is expected when the table exists, as a name is unique within one
        /// database.
        /// </summary>
        private bool TableExists(string x_strTable)
            => Column("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@0", x_strTable).Count == 1;

        private static List<string> Rows(TableViewer x_Viewer, string x_strColumn)
        {
            // The viewer's grid is found among all its nested controls; the first DataGridView is
            // taken as the one listing the rows.
            DataGridView l_Grid = Ui.Controls(x_Viewer).OfType<DataGridView>().First();
            // An empty cell gives null here rather than an empty string.
            return l_Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[x_strColumn].Value?.ToString()).ToList();
        }

        /// <summary>
        /// Gives access to the list's row search and to its double click actions, which the tests
        /// call directly instead of clicking the mouse.
        /// </summary>
        private static GUI.SmartSqlList List(TableViewer x_Viewer) => Ui.Controls(x_Viewer).OfType<GUI.SmartSqlList>().First();

        /// <summary>
        /// Opens this test's table in a new viewer and returns the newest one, since earlier
        /// viewers of the same test may still be open.
        /// </summary>
        private TableViewer OpenViewer()
        {
            // Sets the exact table name, so no dialog is shown about the letter case.
            m_Main.m_TBTableGBTable.Text = m_strTable;
            Click(m_Main.m_GroupBoxManageTable, "Table View");
            return Application.OpenForms.OfType<TableViewer>().Last();
        }

        // +#==============================================
        // |                   Top panel
        // +==============================================

        /// <summary>"Update ECAD status" sets status 1 on a complete part number and 2 on one without schematic part</summary>
        [Fact]
        public void UpdateEcadStatusRecomputesEveryPartNumber()
        {
            // One case and two part numbers: l_strFull has a schematic part and l_strBare has
            // NULL, so the two can get different statuses.
            string l_strCase = ProgramFixture.Unique("C5"), l_strFull = ProgramFixture.Unique("P5"), l_strBare = ProgramFixture.Unique("P5");
            m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strCase);
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Case`, `Schematic Part`, PCB_Footprint) VALUES (@0, @1, 'lib\\part', 'FP_T5'), (@2, @1, NULL, 'FP_T5')", l_strFull, l_strCase, l_strBare);
            List<string> l_Seen = new List<string>();
            try
            {
                Ui.Run(() =>
                {
                    // The single OK box is recorded in l_Seen, so the test can check that only one
                    // message was shown and that it said "Done".
                    Ui.Answer(null, null, Ui.Box("OK", l_Seen));
                    Click(m_Main.m_PanelBtnAdmin, "Update ECAD status");
                });
                Assert.Contains("Done", Assert.Single(l_Seen));
                // Trace: l_strFull with 'lib\part' is expected to read "1", l_strBare with a NULL
                // schematic part to read "2".
                Assert.Equal(new[] { "1", "2" }, new[] { l_strFull, l_strBare }.Select(p => Column("SELECT `ECAD Status` FROM PartNumber WHERE `Part Number`=@0", p)[0]));
            }
            finally
            {
                m_Program.Sql("DELETE FROM PartNumber WHERE `Part Number` IN (@0, @1)", l_strFull, l_strBare);
                m_Program.Sql("DELETE FROM `Case` WHERE `Case`=@0", l_strCase);
            }
        }

        /// <summary>"Update purch&qual status" sets the purchasing and quality status of the MPNs from their two statuses</summary>
        [Fact]
        public void UpdatePurchAndQualStatusRecomputesTheMPNs()
        {
            string l_strMPN = ProgramFixture.Unique("M5");
            // Three rows of the same item number, as (quality, purchasing): (1, 5), (4, 1) and (2,
            // 1), read back in ID order, which is the order of insertion.
            m_Program.Sql("INSERT INTO MfrPartNumber (`Mfr Item No`, `Quality Status 1`, `Purchasing Status`) VALUES (@0, 1, 5), (@0, 4, 1), (@0, 2, 1)", l_strMPN);
            try
            {
                Ui.Run(() =>
                {
                    Ui.Answer(null, null, Ui.Box("OK"));
                    Click(m_Main.m_PanelBtnAdmin, "Update purch&qual status");
                });
                // Expected in the same ID order: (1, 5) gives 1, (4, 1) gives 3, (2, 1) gives 2.
                Assert.Equal(new[] { "1", "3", "2" }, Column("SELECT `Purchasing & Quality Status` FROM MfrPartNumber WHERE `Mfr Item No`=@0 ORDER BY ID", l_strMPN));
            }
            finally
            {
                m_Program.Sql("DELETE FROM MfrPartNumber WHERE `Mfr Item No`=@0", l_strMPN);
            }
        }

        /// <summary>"Update Multi-source status" sets a part number of two approved MPNs to "Approved multi-source"</summary>
        [Fact]
        public void UpdateMultiSourceStatusCountsTheApprovedMPNs()
        {
            string l_strPN = ProgramFixture.Unique("P5"), l_strMPN = ProgramFixture.Unique("M5");
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`) VALUES (@0)", l_strPN);
            // Two MPN rows with the same item number, both with a purchasing and quality status of
            // 1.
            m_Program.Sql("INSERT INTO MfrPartNumber (`Mfr Item No`, `Purchasing & Quality Status`) VALUES (@0, 1), (@0, 1)", l_strMPN);
            // INSERT ... SELECT links every MPN row of that item number, here the two above, to
            // the one part number.
            m_Program.Sql("INSERT INTO PartNumberAssembly (`Part Number`, `Mfr Part Number ID`) SELECT @0, ID FROM MfrPartNumber WHERE `Mfr Item No`=@1", l_strPN, l_strMPN);
            try
            {
                Ui.Run(() =>
                {
                    Ui.Answer(null, null, Ui.Box("OK"));
                    Click(m_Main.m_PanelBtnAdmin, "Update Multi-source status");
                });
                // With two MPNs linked at status 1, the multi-source status is expected to read
                // "2".
                Assert.Equal("2", Column("SELECT `Multi-Source Status` FROM PartNumber WHERE `Part Number`=@0", l_strPN)[0]);
            }
            finally
            {
                m_Program.Sql("DELETE FROM PartNumberAssembly WHERE `Part Number`=@0", l_strPN);
                m_Program.Sql("DELETE FROM MfrPartNumber WHERE `Mfr Item No`=@0", l_strMPN);
                m_Program.Sql("DELETE FROM PartNumber WHERE `Part Number`=@0", l_strPN);
            }
        }

        /// <summary>"Update PCB_FootPrint [table : PN]" copies the case footprint into its part numbers</summary>
        [Fact]
        public void UpdateFootprintCopiesTheCaseFootprintIntoItsPartNumbers()
        {
            string l_strCase = ProgramFixture.Unique("C5"), l_strPN = ProgramFixture.Unique("P5");
            // The case holds both the footprint and the ALT_SYMBOLS, and the test checks that the
            // button copies both.
            m_Program.Sql("INSERT INTO `Case` (`Case`, Allegro_PCB_Footprint, ALT_SYMBOLS) VALUES (@0, 'FP_T5', 'ALT_T5')", l_strCase);
            // The part number is created with no footprint, so any value read back can only have
            // come from the case.
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Case`) VALUES (@0, @1)", l_strPN, l_strCase);
            try
            {
                Ui.Run(() =>
                {
                    Ui.Answer(null, null, Ui.Box("OK"));
                    Click(m_Main.m_PanelBtnAdmin, "Update PCB_FootPrint [table : PN]");
                });
                DataRow l_Row = m_Program.Sql("SELECT PCB_Footprint, ALT_SYMBOLS FROM PartNumber WHERE `Part Number`=@0", l_strPN).Rows[0];
                Assert.Equal("FP_T5", l_Row[0]);
                Assert.Equal("ALT_T5", l_Row[1]);
            }
            finally
            {
                m_Program.Sql("DELETE FROM PartNumber WHERE `Part Number`=@0", l_strPN);
                m_Program.Sql("DELETE FROM `Case` WHERE `Case`=@0", l_strCase);
            }
        }

        /// <summary>"Show Arch. and unprot. PCBA" lists the archived boards left unprotected</summary>
        [Fact]
        public void ShowArchivedUnprotectedListsTheBoards()
        {
            // Two boards are archived and unprotected, the third is archived and protected, and
            // must be left out of the report.
            string[] l_astrPCB = { ProgramFixture.Unique("B5"), ProgramFixture.Unique("B5"), ProgramFixture.Unique("B5") };
            m_Program.Sql("INSERT INTO PCBAssembly (PCB, Archived, Protected) VALUES (@0, 1, 0), (@1, 1, 0), (@2, 1, 1)", l_astrPCB[0], l_astrPCB[1], l_astrPCB[2]);
            List<string> l_Seen = new List<string>();
            try
            {
                Ui.Run(() =>
                {
                    // The details window comes first with the list of boards, then the OK box with
                    // "Done"; both texts go into l_Seen in that order.
                    Ui.Answer(null, null, Ui.Details(l_Seen), Ui.Box("OK", l_Seen));
                    Click(m_Main.m_PanelBtnAdmin, "Show Arch. and unprot. PCBA");
                });
                // The "\n" checks that the heading is split over two lines.
                Assert.Contains("archived\nand left unprotected", l_Seen[0]);
                Assert.Contains($"The PCBA '{l_astrPCB[0]}' is archived but not protected", l_Seen[0]);
                Assert.Contains($"The PCBA '{l_astrPCB[1]}' is archived but not protected", l_Seen[0]);
                Assert.DoesNotContain(l_astrPCB[2], l_Seen[0]);
                Assert.Contains("Done", l_Seen[1]);
            }
            finally
            {
                m_Program.Sql("DELETE FROM PCBAssembly WHERE PCB IN (@0, @1, @2)", l_astrPCB[0], l_astrPCB[1], l_astrPCB[2]);
            }
        }

        /// <summary>With one board archived and left unprotected: it is reported, in the singular</summary>
        [Fact]
        public void ShowArchivedUnprotectedReportsASingleBoard()
        {
            string l_strPCB = ProgramFixture.Unique("B5");
            // Archived and unprotected boards already in the database are set to Protected = 2 for
            // a while, so the new board is the only one counted; the finally block sets them back
            // to 0.
            m_Program.Sql("UPDATE PCBAssembly SET Protected = 2 WHERE Archived = 1 AND Protected = 0");
            m_Program.Sql("INSERT INTO PCBAssembly (PCB, Archived, Protected) VALUES (@0, 1, 0)", l_strPCB);
            string l_strSeen = null;
            try
            {
                Ui.Run(() =>
                {
                    // The details window is read directly from its m_lbText label and closed with
                    // "Ok"; the message box that follows it is answered with OK.
                    Ui.Answer<MessageDetails>(f => { l_strSeen = Ui.Find<Label>(f, "m_lbText").Text; Ui.Click(f, "Ok"); });
                    Ui.AnswerMessageBox("OK");
                    Click(m_Main.m_PanelBtnAdmin, "Show Arch. and unprot. PCBA");
                });
            }
            finally
            {
                m_Program.Sql("DELETE FROM PCBAssembly WHERE PCB = @0", l_strPCB);
                m_Program.Sql("UPDATE PCBAssembly SET Protected = 0 WHERE Protected = 2");
            }
            // Checked after the finally block, so the boards are set back even when no text was
            // read. The expected text has no space between the count and "PCBA", exactly as the
            // program writes it.
            Assert.StartsWith("There is 1PCBA which is archived", l_strSeen);
        }

        /// <summary>"Log" shows the Log table in a table viewer</summary>
        [Fact]
        public void LogButtonShowsTheLogTable()
        {
            // The row gets a text that no other row is likely to have, so finding it proves the
            // viewer lists the Log table.
            m_Program.Sql("INSERT INTO Log (DateLog, `User`, Action) VALUES (NOW(), 'admin', 'T5 log row')");
            TableViewer l_Viewer = Ui.Run(() =>
            {
                Click(m_Main.m_PanelBtnAdmin, "Log");
                return Application.OpenForms.OfType<TableViewer>().Last();
            });
            // The grid is read on the UI thread, since the viewer's controls belong to it.
            Assert.Contains("T5 log row", Ui.Run(() => Rows(l_Viewer, "Action")));
        }

        /// <summary>"Debug Mode" switches the debug traces of the requests on and off</summary>
        [Fact]
        public void DebugModeShowsEachRequest()
        {
            List<string> l_Seen = new List<string>();
            try
            {
                // Switches debug mode on and then sends one request, which should open a "Debug
                // mode" details window.
                Ui.Run(() =>
                {
                    Ui.Answer(null, null, Ui.Box("OK", l_Seen));
                    Click(m_Main.m_PanelBtnAdmin, "Debug Mode : [False]");
                    m_Main.m_DVPELEC.SendRequest("SELECT 1", ManageDataBase.Access.Read);
                });
                Assert.Contains("Debug mode : On", l_Seen[0]);
                // The details window is looked for by its title among the forms still open, as
                // nothing answers it.
                Assert.Contains(Ui.Run(() => Application.OpenForms.OfType<MessageDetails>().Select(f => f.Text).ToList()), t => t == "Debug mode");
                // The button changes its text to show the new state, so it is looked up by the
                // text "Debug Mode : [True]".
                Assert.NotNull(Ui.Run(() => Ui.Controls(m_Main.m_PanelBtnAdmin).OfType<Button>().FirstOrDefault(b => b.Text == "Debug Mode : [True]")));
            }
            finally
            {
                // Debug mode is switched off in the finally block, so later tests do not get a
                // details window for every request.
                Ui.Run(() =>
                {
                    Ui.Answer(null, null, Ui.Box("OK", l_Seen));
                    Click(m_Main.m_PanelBtnAdmin, "Debug Mode : [True]");
                });
            }
            // Checked after the finally block, so l_Seen[1] is the message shown when the mode was
            // switched off.
            Assert.Contains("Debug mode : Off", l_Seen[1]);
        }

        /// <summary>"Auto refresh" switches the refresh of the status columns off and on</summary>
        [Fact]
        public void AutoRefreshOffStopsTheStatusUpdates()
        {
            string l_strCase = ProgramFixture.Unique("C5"), l_strPN = ProgramFixture.Unique("P5");
            // The case has a footprint, so an update would fill the part number's footprint if the
            // refresh were running.
            m_Program.Sql("INSERT INTO `Case` (`Case`, Allegro_PCB_Footprint) VALUES (@0, 'FP_T5')", l_strCase);
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Case`) VALUES (@0, @1)", l_strPN, l_strCase);
            List<string> l_Seen = new List<string>();
            try
            {
                Ui.Run(() =>
                {
                    // The first OK box answers the switch to Off and is recorded; the second
                    // answers the footprint update.
                    Ui.Answer(null, null, Ui.Box("OK", l_Seen), Ui.Box("OK"));
                    Click(m_Main.m_PanelBtnAdmin, "Auto refresh : [True]");
                    Click(m_Main.m_PanelBtnAdmin, "Update PCB_FootPrint [table : PN]");
                });
                Assert.Contains("Auto refresh mode : Off", l_Seen[0]);
                // With auto refresh off, PCB_Footprint is expected to stay NULL.
                Assert.Equal(DBNull.Value, m_Program.Sql("SELECT PCB_Footprint FROM PartNumber WHERE `Part Number`=@0", l_strPN).Rows[0][0]);
            }
            finally
            {
                // Auto refresh is switched back on even when an assert fails, as the other tests
                // count on it.
                Ui.Run(() =>
                {
                    Ui.Answer(null, null, Ui.Box("OK", l_Seen));
                    Click(m_Main.m_PanelBtnAdmin, "Auto refresh : [False]");
                });
                m_Program.Sql("DELETE FROM PartNumber WHERE `Part Number`=@0", l_strPN);
                m_Program.Sql("DELETE FROM `Case` WHERE `Case`=@0", l_strCase);
            }
            Assert.Contains("Auto refresh mode : On", l_Seen[1]);
        }

        /// <summary>"Deplace case path" moves the folder and rewrites the paths of the cases in it, as typed</summary>
        [Fact]
        public void DeplaceCaseMovesTheFolderAndItsCasePaths()
        {
            // Everything is under one temporary root, so deleting that root in Dispose removes
            // both the source and the destination.
            string l_strRoot = Path.Combine(Path.GetTempPath(), ProgramFixture.Unique("t5mv"));
            string l_strSource = Path.Combine(l_strRoot, "src"), l_strDest = Path.Combine(l_strRoot, "dest");
            m_strOwnFolders.Add(l_strRoot);
            Directory.CreateDirectory(l_strSource);
            Directory.CreateDirectory(l_strDest);
            File.WriteAllText(Path.Combine(l_strSource, "fp.dra"), "");
            string l_strCase = ProgramFixture.Unique("C5");
            // The path is joined with a backslash, as the program stores it, so that the later
            // comparison matches the rewritten path text exactly.
            m_Program.Sql("INSERT INTO `Case` (`Case`, Path) VALUES (@0, @1)", l_strCase, l_strSource + "\\fp.dra");
            List<string> l_Seen = new List<string>();
            try
            {
                Ui.Run(() =>
                {
                    // The answers in the order the dialogs appear: a confirmation, an OK, the
                    // source folder, a confirmation, an OK, the destination folder, two
                    // confirmations and the final report, which is the only box recorded.
                    Ui.Answer(null, null, Ui.Box("Yes"), Ui.Box("OK"), Ui.Folder(l_strSource), Ui.Box("Yes"),
                        Ui.Box("OK"), Ui.Folder(l_strDest), Ui.Box("Yes"), Ui.Box("Yes"), Ui.Box("OK", l_Seen));
                    Click(m_Main.m_PanelBtnAdmin, "Deplace case path");
                });
                // Only the one case points into the source folder, hence "1 case".
                Assert.Contains("1 case updated", Assert.Single(l_Seen));
                Assert.True(File.Exists(Path.Combine(l_strDest, "fp.dra")));
                // The stored path must now hold the destination folder with the same file name.
                Assert.Equal(l_strDest + "\\fp.dra", Column("SELECT Path FROM `Case` WHERE `Case`=@0", l_strCase)[0]);
            }
            finally
            {
                m_Program.Sql("DELETE FROM `Case` WHERE `Case`=@0", l_strCase);
            }
        }

        /// <summary>"Refresh params+Global" reloads the table list, so a new table can be viewed</summary>
        [Fact]
        public void RefreshGlobalFindsNewTables()
        {
            // Created after the constructor reloaded the table list, so the program does not know
            // this table yet.
            string l_strNew = ProgramFixture.Unique("T5New");
            m_strOwnTables.Add(l_strNew);
            m_Program.Sql($"CREATE TABLE `{l_strNew}` (`ID` INT NOT NULL, PRIMARY KEY (`ID`))");
            List<string> l_Seen = new List<string>();
            int l_iViewers = Ui.Run(() =>
            {
                m_Main.m_TBTableGBTable.Text = l_strNew;
                // Only the first "Table View" shows a message box; the refresh and the second view
                // are expected to show none.
                Ui.Answer(null, null, Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxManageTable, "Table View");
                Click(m_Main.m_PanelBtnAdmin, "Refresh params+Global");
                Click(m_Main.m_GroupBoxManageTable, "Table View");
                // Dispose of the earlier tests closed their viewers, so this count is only the
                // viewer opened after the refresh.
                return Application.OpenForms.OfType<TableViewer>().Count();
            });
            // The first view is refused because the program's table list was loaded before the
            // table existed.
            Assert.Contains("doesn't exist in the database", Assert.Single(l_Seen));
            Assert.Equal(1, l_iViewers);
        }

        // +#==============================================
        // |                   Users
        // +==============================================

        /// <summary>"Add user" signs a new user up with the hash of the password</summary>
        [Fact]
        public void AddUserSignsUpANewUser()
        {
            string l_strUser = ProgramFixture.Unique("t5r");
            m_strOwnUsers.Add(l_strUser);
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                // The Register dialog is filled and sent; the message that follows is answered
                // with "No" and its text recorded.
                Ui.Answer(null, null, Ui.Of<Register>(r =>
                {
                    Type(r, "m_TBUsername", l_strUser);
                    Type(r, "m_TBPassword", "secret");
                    Type(r, "m_TBPasswordConfirm", "secret");
                    SignUp(r);
                }), Ui.Box("No", l_Seen));
                Click(m_Main.m_GroupBoxUser, "Add user");
            });
            Assert.Contains("has been added successfully", l_Seen[0]);
            // The stored password must equal the hash of "secret" for that username, so the same
            // password gives a different hash for another user.
            Assert.Equal(LogIn.CryptPassword("secret", l_strUser), Assert.Single(Column("SELECT Password FROM Users WHERE Username=@0", l_strUser)));
            // After the sign-up the new username is put in the user box.
            Assert.Equal(l_strUser, Ui.Run(() => m_Main.m_TBUsernameGBUser.Text));
        }

        /// <summary>Different passwords or a taken username give the dialog again with the reason; "Cancel" creates nothing</summary>
        [Fact]
        public void RegisterRefusesDifferentPasswordsAndTakenNames()
        {
            string l_strUser = ProgramFixture.Unique("t5r");
            m_strOwnUsers.Add(l_strUser);
            List<string> l_Info = new List<string>();
            Ui.Run(() =>
            {
                // Three answers to the Register dialog in turn: two failed sign-ups, which show
                // the dialog again, and a cancel.
                Ui.Answer(null, null, Ui.Of<Register>(r =>
                {
                    Type(r, "m_TBUsername", l_strUser);
                    Type(r, "m_TBPassword", "secret");
                    Type(r, "m_TBPasswordConfirm", "other");
                    SignUp(r);
                }), Ui.Of<Register>(r =>
                {
                    // The reason for the first refusal is read from the label of the dialog shown
                    // again.
                    l_Info.Add(Ui.Find<Label>(r, "m_lbInfo").Text);
                    Type(r, "m_TBPassword", "secret");
                    Type(r, "m_TBPasswordConfirm", "secret");
                    // "admin" already exists in the Users table, so the passwords now agree but
                    // the name is refused.
                    Type(r, "m_TBUsername", "admin");
                    SignUp(r);
                }), Ui.Of<Register>(r =>
                {
                    l_Info.Add(Ui.Find<Label>(r, "m_lbInfo").Text);
                    Ui.Click(r, "Cancel");
                }));
                Click(m_Main.m_GroupBoxUser, "Add user");
            });
            Assert.Equal(new[] { "The passwords are not the same", "This username already exists" }, l_Info);
            // None of the three rounds may have created the user.
            Assert.Empty(Column("SELECT Username FROM Users WHERE Username=@0", l_strUser));
        }

        /// <summary>"View users", then a double click on a user puts the name in the box and closes the viewer</summary>
        [Fact]
        public void ViewUsersPicksAUser()
        {
            string l_strUser = NewUser();
            Ui.Run(() =>
            {
                Click(m_Main.m_GroupBoxUser, "View users");
                TableViewer l_Viewer = Application.OpenForms.OfType<TableViewer>().Last();
                // The row is selected by its value, then the double click action runs as if the
                // mouse had been used.
                List(l_Viewer).GoToRowWithValue("Username", l_strUser);
                List(l_Viewer).m_ActionOnList.m_ActDClickSqlList();
            });
            Assert.Equal(l_strUser, Ui.Run(() => m_Main.m_TBUsernameGBUser.Text));
            // The viewer must have closed itself after the pick.
            Assert.Empty(Ui.Run(() => Application.OpenForms.OfType<TableViewer>().ToList()));
        }

        /// <summary>"Delete users" deletes the user of the box once confirmed</summary>
        [Fact]
        public void DeleteUserDeletesTheUser()
        {
            // Two users, so the test can check that only the confirmed deletion takes effect.
            string l_strKept = NewUser(), l_strDeleted = NewUser();
            Ui.Run(() =>
            {
                m_Main.m_TBUsernameGBUser.Text = l_strKept;
                // Cancel on the confirmation must leave the first user in the table.
                Ui.Answer(null, null, Ui.Box("Cancel"));
                Click(m_Main.m_GroupBoxUser, "Delete users");
                m_Main.m_TBUsernameGBUser.Text = l_strDeleted;
                Ui.Answer(null, null, Ui.Box("OK"));
                Click(m_Main.m_GroupBoxUser, "Delete users");
            });
            // Only l_strDeleted may be gone.
            Assert.Single(Column("SELECT Username FROM Users WHERE Username=@0", l_strKept));
            Assert.Empty(Column("SELECT Username FROM Users WHERE Username=@0", l_strDeleted));
        }

        /// <summary>"Modify user" opens the user's row, or says the user is not found</summary>
        [Fact]
        public void ModifyUserOpensTheUserRow()
        {
            string l_strUser = NewUser();
            List<string> l_Seen = new List<string>();
            List<string> l_Texts = Ui.Run(() =>
            {
                // A name with an extra "x" does not exist, so the first click only shows the "not
                // found" box.
                m_Main.m_TBUsernameGBUser.Text = l_strUser + "x";
                Ui.Answer(null, null, Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxUser, "Modify user");
                m_Main.m_TBUsernameGBUser.Text = l_strUser;
                Click(m_Main.m_GroupBoxUser, "Modify user");
                // The second click opens the user's row in the generic form; the texts of its
                // boxes are collected to find the username among them.
                return Ui.Controls(Application.OpenForms.OfType<AddInDataBase>().Last()).OfType<TextBox>().Select(t => t.Text).ToList();
            });
            Assert.Contains($"Username '{l_strUser}x' not found", Assert.Single(l_Seen));
            Assert.Contains(l_strUser, l_Texts);
        }

        /// <summary>"Permission user" writes the ticked rights; Cancel writes nothing</summary>
        [Fact]
        public void PermissionUserWritesTheTickedRights()
        {
            string l_strUser = NewUser();
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                m_Main.m_TBUsernameGBUser.Text = l_strUser;
                // A cancelled check list; the assert below shows that Select stays true and Insert
                // stays false.
                Ui.Answer(null, null, Ui.CheckList(null));
                Click(m_Main.m_GroupBoxUser, "Permission user");
            });
            Assert.Equal(new object[] { true, false }, m_Program.Sql("SELECT `Select`, `Insert` FROM Users WHERE Username=@0", l_strUser).Rows[0].ItemArray.Select(v => (object)Convert.ToBoolean(v)));
            Ui.Run(() =>
            {
                // Only Insert and InsertStock are ticked, and the OK box that follows is recorded.
                Ui.Answer(null, null, Ui.CheckList("Insert", "InsertStock"), Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxUser, "Permission user");
            });
            Assert.Contains("rights has been successfully updated", Assert.Single(l_Seen));
            // Rights left unticked are written as false: Select goes from true to false, Delete
            // stays false.
            Assert.Equal(new object[] { false, true, true, false }, m_Program.Sql("SELECT `Select`, `Insert`, InsertStock, `Delete` FROM Users WHERE Username=@0", l_strUser).Rows[0].ItemArray.Select(v => (object)Convert.ToBoolean(v)));
        }

        // +#==============================================
        // |                   Tables
        // +==============================================

        /// <summary>"Table View" shows the rows of the table named in the box; a wrong name is refused</summary>
        [Fact]
        public void TableViewShowsTheRows()
        {
            List<string> l_Seen = new List<string>();
            List<string> l_Names = Ui.Run(() =>
            {
                // The name in lower case is refused with a message about capital letters, then
                // OpenViewer types the exact name.
                m_Main.m_TBTableGBTable.Text = m_strTable.ToLower();
                Ui.Answer(null, null, Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxManageTable, "Table View");
                // The viewer is opened inside the same Ui.Run, so the refusal box and the rows are
                // both checked in this one test.
                return Rows(OpenViewer(), "Name");
            });
            Assert.Contains("Check for capital letter", Assert.Single(l_Seen));
            // Sorted before the compare, as the viewer's row order is not checked here.
            Assert.Equal(new[] { "one", "two" }, l_Names.OrderBy(n => n));
        }

        /// <summary>"Add in table" opens the generic form of the named table, which adds the typed row</summary>
        [Fact]
        public void AddInTableAddsTheTypedRow()
        {
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                m_Main.m_TBTableGBTable.Text = m_strTable;
                Click(m_Main.m_GroupBoxManageTable, "Add in table");
                AddInDataBase l_Form = Application.OpenForms.OfType<AddInDataBase>().Last();
                // Values are set through each SmartTextBox found by its field name, not by typing
                // in its inner box.
                Ui.Controls(l_Form).OfType<GUI.SmartTextBox>().First(b => b.m_Params.Field == "ID").m_InputTextBox = "3";
                Ui.Controls(l_Form).OfType<GUI.SmartTextBox>().First(b => b.m_Params.Field == "Name").m_InputTextBox = "three";
                Ui.Answer(null, null, Ui.Box("OK", l_Seen));
                Ui.Click(l_Form, "Add");
            });
            Assert.Contains("has been added successfully", Assert.Single(l_Seen));
            // The new row is read back by its ID.
            Assert.Equal(new[] { "three" }, Column($"SELECT Name FROM `{m_strTable}` WHERE ID=3"));
        }

        /// <summary>"New field" adds a column of the chosen type; a cancelled question adds nothing</summary>
        [Fact]
        public void NewFieldAddsAColumn()
        {
            Ui.Run(() =>
            {
                m_Main.m_TBTableGBTable.Text = m_strTable;
                // A type chosen, then the name question cancelled: nothing may be added.
                Ui.Answer(null, null, Ui.List("INT"), Ui.Input(null));
                Click(m_Main.m_GroupBoxManageTable, "New field");
                // The type list itself cancelled: nothing may be added either.
                Ui.Answer(null, null, Ui.List(null));
                Click(m_Main.m_GroupBoxManageTable, "New field");
            });
            // Still only the two columns the constructor created.
            Assert.Equal(new[] { "ID", "Name" }, Fields(m_strTable));
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                // VARCHAR of length 20, named Extra, with default "dflt", then two confirmations
                // and an OK; the second confirmation and the OK are recorded.
                Ui.Answer(null, null, Ui.List("VARCHAR"), Ui.Input("20"), Ui.Input("Extra"), Ui.Input("dflt"),
                    Ui.Box("Yes"), Ui.Box("Yes", l_Seen), Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxManageTable, "New field");
            });
            // The recorded confirmation shows the full type and the default before the column is
            // added.
            Assert.Contains("'VARCHAR(20)' with default value = 'dflt'", l_Seen[0]);
            DataRow l_Column = m_Program.Sql("SELECT COLUMN_TYPE, COLUMN_DEFAULT, IS_NULLABLE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@0 AND COLUMN_NAME='Extra'", m_strTable).Rows[0];
            Assert.Equal("varchar(20)", l_Column[0]);
            // Contains rather than Equal, so the default matches whether information_schema
            // returns it with quotes or without.
            Assert.Contains("dflt", l_Column[1].ToString());
            Assert.Equal("YES", l_Column[2]);
            // the type list is offered again as it was
            List<string> l_Types = null;
            Ui.Run(() =>
            {
                // The type list dialog is read and cancelled, to check that choosing VARCHAR
                // before did not take it out of the list.
                Ui.Answer<ListMessage>(f => { l_Types = Ui.Find<ListBox>(f, "m_LBItems").Items.Cast<object>().Select(o => o.ToString()).ToList(); Ui.Click(f, "Cancel"); });
                Click(m_Main.m_GroupBoxManageTable, "New field");
            });
            Assert.Contains("VARCHAR", l_Types);
        }

        /// <summary>"PhpMyAdmin" opens the database admin page and shows how to log in</summary>
        [Fact]
        public void PhpMyAdminOpensThePage()
        {
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                // Only the login details window is expected; its text is recorded.
                Ui.Answer(null, null, Ui.Details(l_Seen));
                Click(m_Main.m_GroupBoxManageTable, "PhpMyAdmin");
            });
            Assert.StartsWith("LogIn", Assert.Single(l_Seen));
            // Gives the opening of the page time to reach the log file before that file is read.
            System.Threading.Thread.Sleep(500);
            // The log file is the one named by the environment variable; the address of the admin
            // page must appear in it.
            Assert.Contains("http://dbhost.example/phpMyAdmin/index.php", File.ReadAllText(Environment.GetEnvironmentVariable("EPDB_STUB_LOG")));
        }

        /// <summary>"Get table" puts the chosen table in the box; Cancel keeps the box</summary>
        [Fact]
        public void GetTablePutsTheChosenTableInTheBox()
        {
            Ui.Run(() =>
            {
                // The list's answer picks this test's table by name.
                Ui.Answer(null, null, Ui.List(m_strTable));
                Click(m_Main.m_GroupBoxManageTable, "Get table");
            });
            Assert.Equal(m_strTable, Ui.Run(() => m_Main.m_TBTableGBTable.Text));
            Ui.Run(() =>
            {
                // A cancelled list must leave the name chosen before.
                Ui.Answer(null, null, Ui.List(null));
                Click(m_Main.m_GroupBoxManageTable, "Get table");
            });
            Assert.Equal(m_strTable, Ui.Run(() => m_Main.m_TBTableGBTable.Text));
        }

        /// <summary>"Get columns info" lists the columns; a double click deletes the column once confirmed</summary>
        [Fact]
        public void ColumnsInfoDeletesAColumn()
        {
            List<string> l_Fields = Ui.Run(() =>
            {
                m_Main.m_TBTableGBTable.Text = m_strTable;
                Click(m_Main.m_GroupBoxManageTable, "Get columns info");
                TableViewer l_Viewer = Application.OpenForms.OfType<TableViewer>().Last();
                // The fields are read before the deletion, so the assert below sees both columns.
                List<string> l_Shown = Rows(l_Viewer, "Field");
                List(l_Viewer).GoToRowWithValue("Field", "Name");
                // Yes confirms the deletion of the selected column, OK closes the report.
                Ui.Answer(null, null, Ui.Box("Yes"), Ui.Box("OK"));
                List(l_Viewer).m_ActionOnList.m_ActDClickSqlList();
                return l_Shown;
            });
            Assert.Equal(new[] { "ID", "Name" }, l_Fields);
            Assert.Equal(new[] { "ID" }, Fields(m_strTable));
            // The viewer is updated after the deletion and lists only ID.
            Assert.Equal(new[] { "ID" }, Ui.Run(() => Rows(Application.OpenForms.OfType<TableViewer>().Last(), "Field")));
        }

        /// <summary>"Create relation" adds a foreign key; Shift+double click on it in "Get columns relations", after a double click opened its details, drops it</summary>
        [Fact]
        public void CreateRelationAndDeleteIt()
        {
            string l_strChild = ProgramFixture.Unique("T5Ch");
            m_strOwnTables.Add(l_strChild);
            // InnoDB, like the parent table, so the foreign key can be created.
            m_Program.Sql($"CREATE TABLE `{l_strChild}` (`N` INT NOT NULL, `RefID` INT NULL, PRIMARY KEY (`N`)) ENGINE=InnoDB");
            // The constraint name is made of "fk_", the parent table, then the child table, with
            // no separator between the two.
            string l_strKey = $"fk_{m_strTable}{l_strChild}";
            Ui.Run(() =>
            {
                // The child table was created after the constructor's reload, so the table list is
                // loaded again for the program to know it.
                Global.InitGlobalObject(m_Main.m_DVPELEC);
                m_Main.m_TBTableGBTable.Text = l_strChild;
                // The child column, the parent table, the parent column, then a confirmation and
                // an OK.
                Ui.Answer(null, null, Ui.List("RefID"), Ui.List(m_strTable), Ui.List("ID"), Ui.Box("Yes"), Ui.Box("OK"));
                Click(m_Main.m_GroupBoxManageTable, "Create relation");
            });
            // The new constraint must refer to this test's table.
            Assert.Equal(new[] { m_strTable }, Column("SELECT REFERENCED_TABLE_NAME FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@0 AND CONSTRAINT_NAME=@1", l_strChild, l_strKey));
            Ui.Dialogs(() =>
            {
                Click(m_Main.m_GroupBoxManageTable, "Get columns relations");
                TableViewer l_Viewer = Application.OpenForms.OfType<TableViewer>().Last();
                // The relation row is found by its key name.
                List(l_Viewer).GoToRowWithValue("Key_name", l_strKey);
                List(l_Viewer).m_ActionOnList.m_ActDClickSqlList();
                // The double click opened a details viewer, which is now the newest one; it is
                // kept so it can be closed.
                TableViewer l_Details = Application.OpenForms.OfType<TableViewer>().Last();
                // Shift with the double click on the relations list drops the key once the Yes
                // passed to Ui.Dialogs confirms it.
                List(l_Viewer).m_ActionOnList.m_ActDClickShiftSqlList();
                l_Details.Close();
            }, Ui.Box("Yes"));
            // No column usage may be left under that constraint name.
            Assert.Empty(Column("SELECT CONSTRAINT_NAME FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@0 AND CONSTRAINT_NAME=@1", l_strChild, l_strKey));
        }

        /// <summary>"Add table" creates a table with its first field; an existing name is refused</summary>
        [Fact]
        public void AddTableCreatesATable()
        {
            string l_strNew = ProgramFixture.Unique("T5Add");
            m_strOwnTables.Add(l_strNew);
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                // An existing name is refused with a message, which is recorded.
                Ui.Answer(null, null, Ui.Input(m_strTable), Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxManageTable, "Add table");
                // A cancelled name question must create nothing.
                Ui.Answer(null, null, Ui.Input(null));
                Click(m_Main.m_GroupBoxManageTable, "Add table");
                // The name, the type INT, the field name Num, the default "NULL", two
                // confirmations and the recorded report.
                Ui.Answer(null, null, Ui.Input(l_strNew), Ui.List("INT"), Ui.Input("Num"), Ui.Input("NULL"),
                    Ui.Box("Yes"), Ui.Box("Yes"), Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxManageTable, "Add table");
            });
            Assert.Contains("This table already exists", l_Seen[0]);
            Assert.Contains($"Table '{l_strNew}' successfully added", l_Seen[1]);
            // The new table holds only the first field typed.
            Assert.Equal(new[] { "Num" }, Fields(l_strNew));
            // The user box is set to the new table.
            Assert.Equal(l_strNew, Ui.Run(() => m_Main.m_TBTableGBTable.Text));
        }

        /// <summary>"Delete table": No empties the table, Yes drops it</summary>
        [Fact]
        public void DeleteTableEmptiesOrDrops()
        {
            Ui.Run(() =>
            {
                m_Main.m_TBTableGBTable.Text = m_strTable;
                // "No" to the question empties the table and keeps it.
                Ui.Answer(null, null, Ui.Box("No"), Ui.Box("OK"));
                Click(m_Main.m_GroupBoxManageTable, "Delete table");
            });
            Assert.True(TableExists(m_strTable));
            // The table is still there but holds no rows.
            Assert.Empty(Column($"SELECT ID FROM `{m_strTable}`"));
            Ui.Run(() =>
            {
                // "Yes" drops it; Dispose's DROP TABLE IF EXISTS then has nothing to do.
                Ui.Answer(null, null, Ui.Box("Yes"), Ui.Box("OK"));
                Click(m_Main.m_GroupBoxManageTable, "Delete table");
            });
            Assert.False(TableExists(m_strTable));
        }

        /// <summary>"Set Auto Increment" makes the chosen column auto-increment</summary>
        [Fact]
        public void SetAutoIncrementOnTheChosenField()
        {
            Ui.Run(() =>
            {
                m_Main.m_TBTableGBTable.Text = m_strTable;
                // A first try cancelled at the column list, which must change nothing.
                Ui.Answer(null, null, Ui.List(null));
                Click(m_Main.m_GroupBoxManageTable, "Set Auto Increment");
                Ui.Answer(null, null, Ui.List("ID"), Ui.Box("Yes"));
                Click(m_Main.m_GroupBoxManageTable, "Set Auto Increment");
            });
            // The column ID now has auto_increment among its extra properties.
            Assert.Equal("auto_increment", Assert.Single(Column("SELECT EXTRA FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@0 AND COLUMN_NAME='ID'", m_strTable)));
        }

        /// <summary>"Export tables" then "Import table" bring back the rows</summary>
        [Fact]
        public void ExportThenImportRoundTripsTheRows()
        {
            string l_strFolder = Path.Combine(Path.GetTempPath(), ProgramFixture.Unique("t5exp"));
            Directory.CreateDirectory(l_strFolder);
            m_strOwnFolders.Add(l_strFolder);
            // The export writes a file named after the database into the chosen folder; the test
            // expects it there.
            string l_strFile = Path.Combine(l_strFolder, m_Main.m_Params.LogInInformation.Database + ".sql");
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                // Only this test's table is ticked, so the dump holds only that table.
                Ui.Answer(null, null, Ui.CheckList(m_strTable), Ui.Folder(l_strFolder), Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxManageTable, "Export tables");
            });
            Assert.Contains("File has been exported to", Assert.Single(l_Seen));
            Assert.True(File.Exists(l_strFile));
            // The table is dropped, so the rows can only come back through the dump, which holds
            // DROP TABLE IF EXISTS and CREATE TABLE before its single INSERT of all the rows.
            m_Program.Sql($"DROP TABLE `{m_strTable}`");
            Ui.Run(() =>
            {
                // The file, a confirmation, and the recorded report, which becomes l_Seen[1] after
                // the export's message.
                Ui.Answer(null, null, Ui.File(l_strFile), Ui.Box("Yes"), Ui.Box("OK", l_Seen));
                Click(m_Main.m_GroupBoxManageTable, "Import table");
            });
            Assert.Contains("File has been import from", l_Seen[1]);
            // Read in ID order, so both rows must be back with their names.
            Assert.Equal(new[] { "one", "two" }, Column($"SELECT Name FROM `{m_strTable}` ORDER BY ID"));
        }

        /// <summary>The crypt box shows the hash that the Users table holds for that user and password (sql/seed.sql)</summary>
        [Fact]
        public void CryptBoxShowsThePasswordHash()
        {
            string l_strCrypted = Ui.Run(() =>
            {
                m_Main.m_TBUsernameGBCrypt.Text = "admin";
                m_Main.m_TBPasswordGBCrypt.Text = "admin";
                // Toggled and then checked, so the checkbox changes state at least once and the
                // crypted box is computed again from the two boxes above.
                m_Main.m_CBHidePwd.Checked = !m_Main.m_CBHidePwd.Checked;
                m_Main.m_CBHidePwd.Checked = true;
                return m_Main.m_TBPasswordCryptedGBCrypt.Text;
            });
            // The expected hash is the one stored for admin in the Users table, so the crypt box
            // and the login use the same hashing.
            Assert.Equal("5b7e64c43a21af50d49149bf527b57a3c9b7adf522d5cde3c89913b1c70b14e9d0b534b2cc0d45f56f219bba89ad3d8d7e512f1df1a5902d76450ee4d667b5c4", l_strCrypted);
            // With the box checked, the password box hides its text behind '*'.
            Assert.Equal('*', Ui.Run(() => m_Main.m_TBPasswordGBCrypt.PasswordChar));
        }

        // +#==============================================
        // |                   Table viewer
        // +==============================================

        /// <summary>A filter box narrows the rows</summary>
        [Fact]
        public void ViewerFilterNarrowsTheRows()
        {
            List<string> l_Names = Ui.Run(() =>
            {
                TableViewer l_Viewer = OpenViewer();
                // "tw*" matches names that start with "tw", so only "two" is left.
                Ui.Controls(l_Viewer).OfType<GUI.ManageFilter>().First().SetValue(m_strTable, "Name", "tw*");
                return Rows(l_Viewer, "Name");
            });
            Assert.Equal(new[] { "two" }, l_Names);
        }

        /// <summary>A double click deletes the selected row once confirmed</summary>
        [Fact]
        public void ViewerDoubleClickDeletesTheRow()
        {
            List<string> l_Seen = new List<string>();
            List<string> l_Names = Ui.Run(() =>
            {
                TableViewer l_Viewer = OpenViewer();
                // The row with ID 2 is selected before both double clicks.
                List(l_Viewer).GoToRowWithValue("ID", "2");
                // "No" to the first confirmation must keep the row.
                Ui.Answer(null, null, Ui.Box("No"));
                List(l_Viewer).m_ActionOnList.m_ActDClickSqlList();
                // The second confirmation is answered Yes and recorded; its text names the primary
                // key of the row.
                Ui.Answer(null, null, Ui.Box("Yes", l_Seen));
                List(l_Viewer).m_ActionOnList.m_ActDClickSqlList();
                return Rows(l_Viewer, "Name");
            });
            Assert.Contains("primary key : '2'", l_Seen[0]);
            Assert.Equal(new[] { "1" }, Column($"SELECT ID FROM `{m_strTable}`"));
            // The viewer drops the deleted row from its grid as well.
            Assert.Equal(new[] { "one" }, l_Names);
        }

        /// <summary>Shift+double click shows the rows added since</summary>
        [Fact]
        public void ViewerShiftDoubleClickRefreshes()
        {
            List<string> l_Names = Ui.Run(() =>
            {
                TableViewer l_Viewer = OpenViewer();
                // The row is added while the viewer is already open, so it can only show up after
                // a refresh.
                m_Program.Sql($"INSERT INTO `{m_strTable}` VALUES (3, 'three')");
                List(l_Viewer).m_ActionOnList.m_ActDClickShiftSqlList();
                return Rows(l_Viewer, "Name");
            });
            // Sorted, as the order of the refreshed rows is not what is checked.
            Assert.Equal(new[] { "one", "three", "two" }, l_Names.OrderBy(n => n));
        }
    }
}
