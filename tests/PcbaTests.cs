/*
 * Tests the PCBA tab, the PCBA details / BOM window and the PCBA stock details window by driving
 * the running MainForm held by a shared ProgramFixture. Each test seeds its own rows with direct
 * SQL through m_Program.Sql and then calls the tab actions or form methods on the UI thread
 * through Ui.Run or Ui.Dialogs, where Ui.When rules answer the message boxes by their text. Names
 * come from ProgramFixture.Unique, so the tests can share one database without colliding. File
 * tests build board folders under a "V:" folder in the working directory and read the commands
 * recorded in the log file named by EPDB_STUB_LOG. Tests that change user rights, filters or the
 * selected tab put them back in finally blocks, and Dispose closes any add form left open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;
using Tools.CustomMessage;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>PCBA tab, PCBA details / BOM window, PCBA stock details window</summary>
    [Collection("Program")]
    public class PcbaTests : IDisposable
    {
        /// <summary>
        /// The shared fixture that gives both the SQL helper and the main form. Under
        /// [Collection("Program")], xUnit runs the tests of this collection one after another, so a
        /// row or setting one test changes stays visible to the next.
        /// </summary>
        private readonly ProgramFixture m_Program;
        /// <summary>
        /// Read through the fixture on every access, so it always follows whichever main form the
        /// fixture holds at that moment.
        /// </summary>
        private MainForm m_Main => m_Program.m_Main;
        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor runs before every test
        /// and Dispose runs after it.
        /// </summary>
        public PcbaTests(ProgramFixture x_Program) { m_Program = x_Program; }

        /// <summary>An add / modify form a test left open (a refused send) is closed unsaved</summary>
        public void Dispose() => Ui.Run(() =>
        {
            // ToList takes a snapshot first, because Close removes each form from
            // Application.OpenForms and enumerating that live collection while it changes would
            // throw.
            foreach (AddInDataBase l_Left in Application.OpenForms.OfType<AddInDataBase>().ToList())
            {
                // The flag is cleared before Close so that closing raises no save prompt.
                // ModifyPcbaSavedOnClosingKeepsTheForms shows the prompt appearing when the flag
                // is set and the form closes.
                l_Left.m_bDataChanged = false;
                l_Left.Close();
            }
        });

        #region Setup
        /// <summary>A new PCBA row "JALVEVIK<n>_01_01A" (7 digits, so that GuessNextPCB can count on from it)</summary>
        private string NewPcba(string x_strPath = "", int x_iArchived = 0, int x_iProtected = 0)
        {
            // The name is picked first and checked to be free, so the insert never meets an
            // existing board of the same prefix.
            string l_strPCB = NewPcbaName();
            // Path defaults to empty, and Archived and Protected take 0 or 1. The tests pass ("",
            // 1, 1) for an archived, protected board. Description 'test board' is the value the
            // View and Copy tests assert, and ProjectId puts every test board in one shared
            // project.
            m_Program.Sql("INSERT INTO PCBAssembly (PCB, Revision, Description, Project, Path, Archived, Protected) VALUES (@0, '01A', 'test board', @1, @2, @3, @4)",
                l_strPCB, ProjectId(), x_strPath, x_iArchived, x_iProtected);
            return l_strPCB;
        }

        /// <summary>A PCBA name no row holds yet</summary>
        private string NewPcbaName()
        {
            string l_strPCB;
            // The name is the eight-letter prefix, then what Unique("") returns from its fourth
            // character on, then "_01_01A". A new Unique value is drawn on each pass of the loop.
            do l_strPCB = "JALVEVIK" + ProgramFixture.Unique("").Substring(3) + "_01_01A";
            while (m_Program.Sql("SELECT PCB FROM PCBAssembly WHERE PCB LIKE @0", l_strPCB.Substring(0, 15) + "%").Rows.Count > 0);
            return l_strPCB;
        }

        /// <summary>
        /// One project name for every test board. The add-form tests choose it by this name in the
        /// form's Project list, so it has to exist before they run.
        /// </summary>
        private const string c_strProject = "PCBA tests";

        /// <summary>The ID of the project of the test PCBAs (created once)</summary>
        private object ProjectId()
        {
            // The project is inserted only when no row has this name yet, so later calls reuse it.
            // The ID is then read by a second query, because the insert does not return it.
            if (m_Program.Sql("SELECT ID FROM Projects WHERE Project = @0", c_strProject).Rows.Count == 0)
                m_Program.Sql("INSERT INTO Projects (Project) VALUES (@0)", c_strProject);
            // Returned as the raw cell object so it can go straight back into the next statement
            // as a parameter.
            return m_Program.Sql("SELECT ID FROM Projects WHERE Project = @0", c_strProject).Rows[0][0];
        }

        /// <summary>A new part number with its value, description, footprint and symbol</summary>
        private string NewPn(string x_strValue = "10k", string x_strFootprint = "R0603")
        {
            // The short description is always "desc " plus the part number. The import test writes
            // exactly that text to match, and any other text to make the descriptions differ.
            string l_strPN = ProgramFixture.Unique("PN");
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Short Description`, Value, PCB_Footprint, ALT_SYMBOLS) VALUES (@0, @1, @2, @3, 'RES')",
                l_strPN, "desc " + l_strPN, x_strValue, x_strFootprint);
            return l_strPN;
        }

        /// <summary>A BOM row of the PCBA for the part number (values from the part number); gives its BOM ID</summary>
        private string NewRef(string x_strPCB, string x_strPN, string x_strRef, int x_iAdded = 0, int x_iModified = 0)
        {
            // INSERT ... SELECT copies the value, description, footprint and symbol from the
            // PartNumber row, so the BOM row starts equal to its part number. With an unknown part
            // number the SELECT finds nothing and no row is inserted. Item Number and Quantity are
            // always 1. Added = Modified = 1 marks the reference as added by hand, which the
            // delete tests rely on.
            m_Program.Sql("INSERT INTO BOM (PCB, `Item Number`, Quantity, `Part Reference`, `Part Number`, Value, `Short Description`, `PCB Footprint`, ALT_SYMBOLS, Added, Modified) " +
                "SELECT @0, 1, 1, @1, `Part Number`, Value, `Short Description`, PCB_Footprint, ALT_SYMBOLS, @2, @3 FROM PartNumber WHERE `Part Number` = @4",
                x_strPCB, x_strRef, x_iAdded, x_iModified, x_strPN);
            // The highest BOM ID of the PCBA is taken to be the row just inserted. It is returned
            // as text because ModifyReference and DeleteSelectedRef take it as a string.
            return m_Program.Sql("SELECT MAX(`BOM ID`) FROM BOM WHERE PCB = @0", x_strPCB).Rows[0][0].ToString();
        }

        /// <summary>
        /// The column name is pasted into the statement between backquotes, so it must be a literal
        /// column name. Bit columns read back as "True" or "False", and a NULL reads as "" because
        /// DBNull.ToString() gives an empty string, which the "Date Import" assert uses.
        /// </summary>
        private string Pcba(string x_strPCB, string x_strField)
            => m_Program.Sql("SELECT `" + x_strField + "` FROM PCBAssembly WHERE PCB = @0", x_strPCB).Rows[0][0].ToString();

        /// <summary>
        /// Sorted by reference so the tests can compare with ordered arrays such as { "R1", "R7" }.
        /// </summary>
        private List<string> Refs(string x_strPCB)
            => m_Program.Sql("SELECT `Part Reference` FROM BOM WHERE PCB = @0 ORDER BY `Part Reference`", x_strPCB).AsEnumerable().Select(r => r[0].ToString()).ToList();

        /// <summary>
        /// A board folder V:/EnCours/JALVEVIK&lt;n&gt;_01 (with A60 and allegro) in the working folder; gives the Path to store
        /// for its A60, written as the new-PCB job writes it (working folder, then '\' separators)
        /// </summary>
        private static string NewBoardFolder(string x_strPCB)
        {
            // The board folder is the PCB name up to its last '_': "ABC123_01_01A" gives
            // "ABC123_01".
            string l_strBoard = x_strPCB.Substring(0, x_strPCB.LastIndexOf('_'));
            // CreateDirectory also creates every missing parent and does nothing when the folder
            // already exists, so a board folder can be set up again without harm.
            Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "V:", "EnCours", l_strBoard, "A60"));
            Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "V:", "EnCours", l_strBoard, "allegro"));
            // The returned path ends in a separator, so tests can append a file name directly, as
            // in l_strPath + "sch.pdf".
            return Path.Combine(Environment.CurrentDirectory, "V:", "EnCours") + @"\" + l_strBoard + @"\A60\";
        }

        /// <summary>The file of that name in the board folder of a PCBA (x_strSub: A60 or allegro)</summary>
        private static string BoardFile(string x_strPCB, string x_strRoot, string x_strSub, string x_strName)
            => Path.Combine(Environment.CurrentDirectory, "V:", x_strRoot, x_strPCB.Substring(0, x_strPCB.LastIndexOf('_')), x_strSub, x_strName);

        /// <summary>The lines the outside-program stand-ins recorded after x_lStart (bytes), waiting until they hold every text given</summary>
        private static string StubLog(long x_lStart, params string[] x_astrTexts)
        {
            // When the variable is unset, File.Exists(null) returns false, so every poll skips and
            // the method returns "" after its wait.
            string l_strLog = Environment.GetEnvironmentVariable("EPDB_STUB_LOG");
            string l_strNew = "";
            // The loop polls at most 100 times, 50 ms apart (about 5 s), and stops as soon as the
            // text read holds every given string. It returns whatever it read even if some strings
            // never showed up, so the caller's Contains asserts report what is missing. With no
            // strings given, All is true at once and nothing is read at all.
            for (int i = 0; i < 100 && !x_astrTexts.All(t => l_strNew.Contains(t)); i++)
            {
                Thread.Sleep(50);
                if (!File.Exists(l_strLog)) continue;
                // FileShare.ReadWrite lets the file be opened while the programs writing the log
                // still hold it open.
                using (FileStream l_fs = new FileStream(l_strLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Min keeps the seek inside the file. If the log is now shorter than the
                    // recorded start, reading begins at its end and gives "".
                    l_fs.Seek(Math.Min(x_lStart, l_fs.Length), SeekOrigin.Begin);
                    // Each poll reads everything from the start offset again, not only the bytes
                    // added since the last poll.
                    l_strNew = new StreamReader(l_fs).ReadToEnd();
                }
            }
            return l_strNew;
        }

        private static long StubLogLength()
        {
            string l_strLog = Environment.GetEnvironmentVariable("EPDB_STUB_LOG");
            // A missing log counts as length 0, so a later StubLog reads the log from its
            // beginning once it appears.
            return File.Exists(l_strLog) ? new FileInfo(l_strLog).Length : 0;
        }

        /// <summary>Answer the next open / save file dialog with that file (call inside Ui.Run or Ui.Dialogs, before the action)</summary>
        private static void AnswerFileDialog(string x_strFile)
        {
            // The handler applies only to a form whose type is named DialogForm. It writes the
            // file into the first editable ComboBox of exactly type ComboBox (derived combo types
            // are skipped), then presses whichever of Open or Save the dialog has, so one helper
            // serves both import and export.
            Ui.Answer<Form>(f =>
            {
                Ui.Controls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = x_strFile;
                Ui.Controls(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        /// <summary>Write a spreadsheet (through the Excel stand-in, as Excel would), row 0 being the column names</summary>
        private static void WriteSheet(string x_strFile, string[,] x_astrCells)
        {
            // An empty file is written first, then opened as a workbook and saved over with SaveAs
            // in the xlsx format.
            File.WriteAllBytes(x_strFile, new byte[0]);
            Excel.Application l_App = new ExcelStandIn.Application();
            Excel.Workbook l_Book = l_App.Workbooks.Open(x_strFile);
            Excel.Worksheet l_Sheet = l_Book.Sheets[1];
            // The range runs from A1 to the last column letter and the row count. A 4-row,
            // 9-column array gives 'A' + 9 - 1 = 'I', so "A1" to "I4". The column is a single
            // letter, so this covers at most 26 columns.
            l_Sheet.get_Range("A1", ((char)('A' + x_astrCells.GetLength(1) - 1)).ToString() + x_astrCells.GetLength(0)).Value2 = x_astrCells;
            l_Book.SaveAs(x_strFile, Excel.XlFileFormat.xlOpenXMLWorkbook);
            l_Book.Close();
        }

        /// <summary>Every cell text of the first sheet of a spreadsheet</summary>
        private static List<string> ReadSheet(string x_strFile)
        {
            Excel.Application l_App = new ExcelStandIn.Application();
            Excel.Workbook l_Book = l_App.Workbooks.Open(x_strFile);
            // UsedRange.Value2 yields the whole used block as a two-dimensional object array.
            object[,] l_Data = l_Book.Sheets[1].UsedRange.Value2;
            l_Book.Close();
            // Cast<object> flattens the array row by row, and empty cells (null) are dropped. The
            // result only suits Contains checks, not positions.
            return l_Data.Cast<object>().Where(o => o != null).Select(o => o.ToString()).ToList();
        }

        /// <summary>A fresh folder for files of one test</summary>
        private static string NewFolder()
        {
            // Each test gets its own folder under the temp path, so report files written beside
            // the chosen workbook, such as BOM_IMPORT.txt or BOM_Export.txt, cannot mix between
            // tests.
            string l_strDir = Path.Combine(Path.GetTempPath(), ProgramFixture.Unique("pcba"));
            Directory.CreateDirectory(l_strDir);
            return l_strDir;
        }

        /// <summary>Set the user's Windows name (needed by the folder protection) for the action, then put it back</summary>
        private void AsWindowsUser(Action x_Action)
        {
            // The previous WindowsName is kept as the raw cell, so a NULL is written back as NULL.
            object l_Old = m_Program.Sql("SELECT WindowsName FROM Users WHERE Username = 'admin'").Rows[0][0];
            // 'tester' is the login name the protection test then expects to see as -l "tester" in
            // the recorded command.
            m_Program.Sql("UPDATE Users SET WindowsName = 'tester' WHERE Username = 'admin'");
            // ResetUserAccess is called after every change to the Users row, here and in the
            // finally block, so the program's user access matches the row the test has set.
            Ui.Run(() => Global.ResetUserAccess(m_Main.m_DVPELEC));
            // The finally block restores the name and the access even when the action or an assert
            // inside it throws.
            try { x_Action(); }
            finally
            {
                m_Program.Sql("UPDATE Users SET WindowsName = @0 WHERE Username = 'admin'", l_Old);
                Ui.Run(() => Global.ResetUserAccess(m_Main.m_DVPELEC));
            }
        }
        #endregion

        #region PCBA tab
        /// <summary>Add PCB inserts the PCBA, creates its project folder and copies the Capture and Allegro templates into it</summary>
        [Fact]
        public void AddPcbaCreatesItsFolderWithTheTemplates()
        {
            // A first board is inserted only for its side effect: ProjectId creates the test
            // project, which the form must then find by name.
            NewPcba();
            // A free name that is never inserted directly. The form is what has to insert it.
            string l_strPCB = NewPcbaName();
            string l_strBoard = l_strPCB.Substring(0, l_strPCB.LastIndexOf('_'));
            string l_strDesigner = null;
            // Ui.Dialogs returns the texts of the dialogs it saw. Here they are printed with a
            // failing file assert to show which prompt went wrong. The two rules say Yes to
            // creating the folder and to copying the source project.
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                m_Main.m_ActTabPCBA.AddPCBA();
                // Designer is read before anything is set, to check that it defaults to the
                // logged-in 'admin' user.
                l_strDesigner = m_Main.m_FormAdd.GetValue("PCBAssembly", "Designer");
                m_Main.m_FormAdd.SetValue("PCBAssembly", "PCB", l_strPCB);
                m_Main.m_FormAdd.SetValue("Projects", "Project", c_strProject);
                m_Main.m_FormAdd.SendToDataBase();
            }, Ui.When("create the folder", "Yes"), Ui.When("Capture source project", "Yes"));

            Assert.Equal("admin", l_strDesigner);
            Assert.Equal(1, m_Program.Sql("SELECT * FROM PCBAssembly WHERE PCB = @0", l_strPCB).Rows.Count);
            string l_strFolder = Path.Combine(Environment.CurrentDirectory, "V:", "EnCours", l_strBoard);
            // The copied templates are renamed after the PCB with an _A60 suffix inside the
            // board's A60 folder.
            Assert.True(File.Exists(Path.Combine(l_strFolder, "A60", l_strPCB + "_A60.dsn")), string.Join("\n", l_Seen));
            Assert.True(File.Exists(Path.Combine(l_strFolder, "A60", l_strPCB + "_A60.opj")));
            foreach (string l_strParam in new[] { "art_param.txt", "ncroutebits.txt", "nc_param.txt" })
                Assert.True(File.Exists(Path.Combine(l_strFolder, "allegro", l_strParam)), l_strParam);
            // The stored Path must point into the new board folder and its A60 sub-folder.
            Assert.Contains(l_strBoard, Pcba(l_strPCB, "Path"));
            Assert.Contains("A60", Pcba(l_strPCB, "Path"));
        }

        /// <summary>On a database with no board yet: the form opens with the first board name</summary>
        [Fact]
        public void AddPcbaWithNoBoardGuessesTheFirstName()
        {
            // Every test board, including those of other tests, gets an 'x' prefix so the name
            // guesser sees none. The finally block removes that first character again with
            // SUBSTRING(PCB, 2).
            m_Program.Sql("UPDATE PCBAssembly SET PCB = CONCAT('x', PCB) WHERE PCB LIKE 'JALVEVIK%'");
            string l_strPCB = null;
            try
            {
                Ui.Run(() =>
                {
                    m_Main.m_ActTabPCBA.AddPCBA();
                    l_strPCB = m_Main.m_FormAdd.GetValue("PCBAssembly", "PCB");
                    // closing with no project chosen: its list says "Wrong value ''"
                    Ui.AnswerMessageBox("OK");
                    // Cleared so that closing asks nothing about saving. Only the project-list
                    // message answered above remains.
                    m_Main.m_FormAdd.m_bDataChanged = false;
                    m_Main.m_FormAdd.Close();
                });
            }
            finally { m_Program.Sql("UPDATE PCBAssembly SET PCB = SUBSTRING(PCB, 2) WHERE PCB LIKE 'xJALVEVIK%'"); }
            // With no board present, the guessed name is the first number followed by "_01_01A".
            Assert.Equal("JALVEVIK001_01_01A", l_strPCB);
        }

        /// <summary>An empty PCB name is refused and nothing is inserted</summary>
        [Fact]
        public void AddPcbaRefusesAnEmptyName()
        {
            // Creates the test project, which the form's Project field needs, before the row count
            // is taken.
            NewPcba();
            // The count covers the whole table, so any insert at all would show up, not only one
            // under the empty name.
            int l_iBefore = Convert.ToInt32(m_Program.Sql("SELECT COUNT(*) FROM PCBAssembly").Rows[0][0]);
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                m_Main.m_ActTabPCBA.AddPCBA();
                m_Main.m_FormAdd.SetValue("PCBAssembly", "PCB", "");
                m_Main.m_FormAdd.SetValue("Projects", "Project", c_strProject);
                m_Main.m_FormAdd.SendToDataBase();
            });
            // The refusal is checked through the dialog text, and the count below shows that
            // nothing was written.
            Assert.Contains(l_Seen, t => t.Contains("PCBA must be filled"));
            Assert.Equal(l_iBefore, Convert.ToInt32(m_Program.Sql("SELECT COUNT(*) FROM PCBAssembly").Rows[0][0]));
        }

        /// <summary>Modify PCB saves the changed fields of the PCBA</summary>
        [Fact]
        public void ModifyPcbaUpdatesTheRow()
        {
            string l_strPCB = NewPcba();
            Ui.Dialogs(() =>
            {
                m_Main.m_ActTabPCBA.ModifyPCBA(l_strPCB);
                m_Main.m_FormAdd.SetValue("PCBAssembly", "Description", "modified board");
                // A plain path string is accepted here, and no file has to exist for it.
                m_Main.m_FormAdd.SetValue("PCBAssembly", "Schematic PDF", "/tmp/schematic.pdf");
                m_Main.m_FormAdd.SendToDataBase();
            });
            Assert.Equal("modified board", Pcba(l_strPCB, "Description"));
            Assert.Equal("/tmp/schematic.pdf", Pcba(l_strPCB, "Schematic PDF"));
        }

        /// <summary>A modified PCBA saved from the close prompt is stored, and the next Modify still opens its form</summary>
        [Fact]
        public void ModifyPcbaSavedOnClosingKeepsTheForms()
        {
            string l_strPCB = NewPcba();
            Ui.Dialogs(() =>
            {
                m_Main.m_ActTabPCBA.ModifyPCBA(l_strPCB);
                m_Main.m_FormAdd.SetValue("PCBAssembly", "Description", "saved on closing");
                // The flag is set directly so that Close raises the "Save current" prompt, which
                // the rule answers Yes to.
                m_Main.m_FormAdd.m_bDataChanged = true;
                m_Main.m_FormAdd.Close();
            }, Ui.When("Save current", "Yes"));
            Assert.Equal("saved on closing", Pcba(l_strPCB, "Description"));
            // Opening Modify a second time checks that the form opens again after a close through
            // the prompt, and that it reads the saved value back.
            Assert.Equal("saved on closing", Ui.Run(() =>
            {
                m_Main.m_ActTabPCBA.ModifyPCBA(l_strPCB);
                return m_Main.m_FormAdd.GetValue("PCBAssembly", "Description");
            }));
        }

        /// <summary>"Get PDF ..." of the schematic and of the tech file find the files named as the program names them (_A60, -A56-)</summary>
        [Fact]
        public void GetPdfFindsTheA60SchematicAndTheA56TechFile()
        {
            // The tech-file name drops "_01_": "ABC123_01_01A" gives "ABC123_01A". Replace changes
            // every occurrence of that text.
            string l_strPCB = NewPcba(), l_strTech = l_strPCB.Replace("_01_", "_");
            // The Path points to the board's A60 folder, from which the search for the PDFs
            // starts.
            m_Program.Sql("UPDATE PCBAssembly SET Path = @0 WHERE PCB = @1", NewBoardFolder(l_strPCB), l_strPCB);
            File.WriteAllText(BoardFile(l_strPCB, "EnCours", "A60", l_strPCB + "_A60.pdf"), "pdf");
            Directory.CreateDirectory(BoardFile(l_strPCB, "EnCours", "allegro", l_strTech));
            File.WriteAllText(Path.Combine(BoardFile(l_strPCB, "EnCours", "allegro", l_strTech), l_strTech + "-A56-PCB technical specification.pdf"), "pdf");
            string[] l_astrFound = null;
            Ui.Dialogs(() =>
            {
                m_Main.m_ActTabPCBA.ModifyPCBA(l_strPCB);
                // The form has several "Get PDF ..." buttons. Index 0 fills Schematic PDF and
                // index 2 fills PCB tech file, as the values read below show, while index 1 is not
                // clicked.
                List<Button> l_Get = Ui.Controls(m_Main.m_FormAdd).OfType<Button>().Where(b => b.Text == "Get PDF ...").ToList();
                l_Get[0].PerformClick();
                l_Get[2].PerformClick();
                l_astrFound = new[] { m_Main.m_FormAdd.GetValue("PCBAssembly", "Schematic PDF"), m_Main.m_FormAdd.GetValue("PCBAssembly", "PCB tech file") };
            }, Ui.When("Get the file", "OK"), Ui.When("Get the file", "OK"));
            Assert.EndsWith(l_strPCB + "_A60.pdf", l_astrFound[0]);
            Assert.EndsWith(l_strTech + "-A56-PCB technical specification.pdf", l_astrFound[1]);
        }

        /// <summary>View PCBA shows the PCBA's values read-only, and its button only closes</summary>
        [Fact]
        public void ViewPcbaShowsTheValuesAndSavesNothing()
        {
            string l_strPCB = NewPcba();
            string l_strShown = null;
            Ui.Dialogs(() =>
            {
                m_Main.m_ActTabPCBA.ViewPCBA(l_strPCB);
                l_strShown = m_Main.m_FormAdd.GetValue("PCBAssembly", "Description");
                m_Main.m_FormAdd.SetValue("PCBAssembly", "Description", "changed in view");
                // In view mode, sending is expected to write nothing, so the database keeps the
                // original description.
                m_Main.m_FormAdd.SendToDataBase();
            });
            Assert.Equal("test board", l_strShown);
            Assert.Equal("test board", Pcba(l_strPCB, "Description"));
        }

        /// <summary>Copy PCBA fills the form from the source under a new name, and saving inserts the copy</summary>
        [Fact]
        public void CopyPcbaInsertsACopyUnderTheNextName()
        {
            string l_strPCB = NewPcba();
            string l_strCopy = null;
            Ui.Dialogs(() =>
            {
                m_Main.m_ActTabPCBA.CopyPCBA(l_strPCB);
                l_strCopy = m_Main.m_FormAdd.GetValue("PCBAssembly", "PCB");
                // The form is sent unchanged, so the copy keeps the source description under the
                // name the form proposed.
                m_Main.m_FormAdd.SendToDataBase();
            });
            Assert.NotEqual(l_strPCB, l_strCopy);
            Assert.Equal("test board", Pcba(l_strCopy, "Description"));
        }

        /// <summary>Delete PCB deletes the PCBA and its BOM after Yes; an archived PCBA is refused</summary>
        [Fact]
        public void DeletePcbaDeletesItAndItsBomButNotWhenArchived()
        {
            string l_strPCB = NewPcba();
            NewRef(l_strPCB, NewPn(), "R1");
            // A second board, archived and protected, checks the refusal in the same run.
            string l_strArchived = NewPcba("", 1, 1);

            // Each result starts at the opposite of its expected value, so an assert can only pass
            // if the call really returned that value.
            bool l_bDeleted = false, l_bArchivedDeleted = true;
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                l_bDeleted = m_Main.m_ActTabPCBA.DeletePCBA(l_strPCB);
                l_bArchivedDeleted = m_Main.m_ActTabPCBA.DeletePCBA(l_strArchived);
            }, Ui.When("It will also delete its attached BOM", "Yes"));

            Assert.True(l_bDeleted);
            Assert.Equal(0, m_Program.Sql("SELECT * FROM PCBAssembly WHERE PCB = @0", l_strPCB).Rows.Count);
            Assert.Empty(Refs(l_strPCB));
            Assert.False(l_bArchivedDeleted);
            Assert.Contains(l_Seen, t => t.Contains("is archived: can not delete PCBA"));
            Assert.Equal(1, m_Program.Sql("SELECT * FROM PCBAssembly WHERE PCB = @0", l_strArchived).Rows.Count);
        }

        /// <summary>Unprotect folder runs the protection (ssh chmod through cmd.exe) and clears Protected</summary>
        [Fact]
        public void ToggleProtectRunsTheProtectionAndSetsTheFlag()
        {
            string l_strPCB = NewPcba();
            // Archived and Protected start at 1 and the Path points to a real board folder, so the
            // toggle runs the unprotect branch.
            m_Program.Sql("UPDATE PCBAssembly SET Path = @0, Archived = 1, Protected = 1 WHERE PCB = @1", NewBoardFolder(l_strPCB), l_strPCB);
            // The log length before the action marks where this test's lines begin.
            long l_lLog = StubLogLength();
            bool l_bDone = false;
            try
            {
                // AsWindowsUser is needed because the protection uses the user's Windows name. The
                // rule answers the unprotect confirmation.
                AsWindowsUser(() => Ui.Dialogs(() => l_bDone = m_Main.m_ActTabPCBA.ToggleProtect(l_strPCB, true), Ui.When("unprotect the path", "Yes")));
                Assert.True(l_bDone);
                Assert.Equal("False", Pcba(l_strPCB, "Protected"));
                // The call waits until "chmod" is logged, then checks that the command went
                // through cmd.exe, granted write access and logged in as the tester name.
                string l_strLog = StubLog(l_lLog, "chmod");
                Assert.Contains("cmd.exe", l_strLog);
                Assert.Contains("sudo chmod -R ug+w", l_strLog);
                Assert.Contains("-l \"tester\"", l_strLog);
            }
            finally { m_Program.Sql("UPDATE PCBAssembly SET Protected = 1 WHERE PCB = @0", l_strPCB); }
        }

        /// <summary>Without the ArchiveProtect right the folder protection is refused</summary>
        [Fact]
        public void ToggleProtectWithoutTheRightIsRefused()
        {
            string l_strPCB = NewPcba("", 1, 1);
            // The ArchiveProtect right is removed and the access reloaded, so the program sees the
            // missing right.
            m_Program.Sql("UPDATE Users SET ArchiveProtect = 0 WHERE Username = 'admin'");
            Ui.Run(() => Global.ResetUserAccess(m_Main.m_DVPELEC));
            List<string> l_Seen;
            try { l_Seen = Ui.Dialogs(() => m_Main.m_ActTabPCBA.ToggleProtect(l_strPCB, true)); }
            finally
            {
                m_Program.Sql("UPDATE Users SET ArchiveProtect = 1 WHERE Username = 'admin'");
                Ui.Run(() => Global.ResetUserAccess(m_Main.m_DVPELEC));
            }
            Assert.Contains(l_Seen, t => t.StartsWith("Access denied"));
            // The refused toggle leaves Protected as it was.
            Assert.Equal("True", Pcba(l_strPCB, "Protected"));
        }

        /// <summary>Archiving moves the board folder from EnCours to Archives, cleans it up, protects it and marks it archived</summary>
        [Fact]
        public void ArchivePcbaMovesItsFolderProtectsItAndMarksIt()
        {
            string l_strPCB = NewPcba();
            string l_strBoard = l_strPCB.Substring(0, l_strPCB.LastIndexOf('_'));
            string l_strPath = NewBoardFolder(l_strPCB);
            // The .brd file must survive the clean-up and the .art file must not, as the asserts
            // on the Archives copy check.
            File.WriteAllText(BoardFile(l_strPCB, "EnCours", "allegro", "board.brd"), "brd");
            File.WriteAllText(BoardFile(l_strPCB, "EnCours", "allegro", "board.art"), "art");
            // Schematic PDF lies inside the board folder, so archiving must rewrite it to the
            // Archives location as well.
            m_Program.Sql("UPDATE PCBAssembly SET Path = @0, `Schematic PDF` = @1 WHERE PCB = @2", l_strPath, l_strPath + "sch.pdf", l_strPCB);
            long l_lLog = StubLogLength();
            bool l_bDone = false;

            // Two confirmations are answered Yes: archiving itself and the clean-up of the folder.
            AsWindowsUser(() => Ui.Dialogs(() => l_bDone = m_Main.m_ActTabPCBA.ToggleArchive(l_strPCB),
                Ui.When("Do you want to archive", "Yes"), Ui.When("clean up the", "Yes")));

            Assert.True(l_bDone);
            // The board folder has to be gone from EnCours, showing that it was moved and not
            // copied.
            Assert.False(Directory.Exists(Path.Combine(Environment.CurrentDirectory, "V:", "EnCours", l_strBoard)));
            Assert.True(File.Exists(BoardFile(l_strPCB, "Archives", "allegro", "board.brd")));
            Assert.False(File.Exists(BoardFile(l_strPCB, "Archives", "allegro", "board.art")));
            Assert.Equal("True", Pcba(l_strPCB, "Archived"));
            Assert.Equal("True", Pcba(l_strPCB, "Protected"));
            Assert.StartsWith(Path.Combine(Environment.CurrentDirectory, "V:", "Archives"), Pcba(l_strPCB, "Path"));
            Assert.Contains(l_strBoard, Pcba(l_strPCB, "Path"));
            Assert.StartsWith(Path.Combine(Environment.CurrentDirectory, "V:", "Archives"), Pcba(l_strPCB, "Schematic PDF"));
            // "a-w" removes write access for everyone, unlike the "ug+w" of the unprotect test.
            Assert.Contains("sudo chmod -R a-w", StubLog(l_lLog, "chmod"));
        }

        /// <summary>A PCBA whose folder is missing is not archived</summary>
        [Fact]
        public void ArchivePcbaWithoutItsFolderIsRefused()
        {
            // The Path names a folder that no test creates, and it ends in "/".
            string l_strPCB = NewPcba(Path.Combine(Environment.CurrentDirectory, "V:", "EnCours", "JALVEVIK_missing", "A60") + "/");
            bool l_bDone = true;
            List<string> l_Seen = Ui.Dialogs(() => l_bDone = m_Main.m_ActTabPCBA.ToggleArchive(l_strPCB));
            Assert.False(l_bDone);
            Assert.Contains(l_Seen, t => t.Contains("PCBA path not found"));
            Assert.Equal("False", Pcba(l_strPCB, "Archived"));
        }

        /// <summary>View BOM opens the BOM window of the PCBA listing its references</summary>
        [Fact]
        public void ViewBomShowsTheReferencesOfThePcba()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn();
            NewRef(l_strPCB, l_strPN, "R1");
            NewRef(l_strPCB, l_strPN, "R2");
            List<string> l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActSearchPNinPCBA.PCBADetails(l_strPCB);
                // The rows are read from the form's BOM table rather than from the grid.
                List<string> l_Refs = m_Main.m_FormPCBADetails.m_CurrentDataBOM.AsEnumerable().Select(r => r["Part Reference"].ToString()).ToList();
                m_Main.m_FormPCBADetails.Close();
                return l_Refs;
            });
            // Sorted first, because the window's own row order is not what is under test.
            Assert.Equal(new[] { "R1", "R2" }, l_Shown.OrderBy(r => r));
        }

        /// <summary>A BOM sheet imports into the PCBA's BOM; an unknown PN is dropped, a differing description only warns and empty cells read as empty</summary>
        [Fact]
        public void ImportBomInsertsTheSheetRows()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn("10k", "R0603");
            string l_strFile = Path.Combine(NewFolder(), "bom.xlsx");
            // Row 0 holds the column names. R1 matches its part number exactly, R2 differs only in
            // description, U1 has a part number that no row holds, and every Comment cell is null.
            WriteSheet(l_strFile, new string[,]
            {
                { "Item Number", "Quantity", "Part Reference", "Part Number", "Value", "Short Description", "PCB Footprint", "ALT_SYMBOLS", "Comment" },
                { "1", "1", "R1", l_strPN, "10k", "desc " + l_strPN, "R0603", "RES", null },
                { "2", "1", "R2", l_strPN, "10k", "another text", "R0603", "RES", null },
                { "3", "1", "U1", "PN_UNKNOWN_X", "MCU", "mcu", "QFN", "U", null },
            });
            // Starts at KO so the assert proves that the import returned Warning itself.
            ErrorType l_Result = ErrorType.KO;
            long l_lLog = StubLogLength();
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                // The dialog answer is registered before ImportBom, which shows the open dialog.
                AnswerFileDialog(l_strFile);
                l_Result = m_Main.m_ActPCBADetails.ImportBom(l_strPCB);
            }, Ui.When("Open the report", "Yes"));

            Assert.Equal(ErrorType.Warning, l_Result);
            // Only R1 and R2 are inserted. The unknown part number of U1 is left out without
            // failing the import.
            Assert.Equal(new[] { "R1", "R2" }, Refs(l_strPCB));
            Assert.Equal("True", Pcba(l_strPCB, "Import OK"));
            // The report is written next to the imported sheet, which is why each test uses its
            // own folder.
            string l_strReport = File.ReadAllText(Path.Combine(Path.GetDirectoryName(l_strFile), "BOM_IMPORT.txt"));
            Assert.Contains("PN_UNKNOWN_X", l_strReport);
            Assert.Contains("Import OK", l_strReport);
            Assert.Contains(l_Seen, t => t.Contains("Import OK with 1 Warning"));
            // The report is opened with the folder, a '\' and the file name, as the program joins
            // them.
            Assert.Contains("xdg-open <" + Path.GetDirectoryName(l_strFile) + @"\BOM_IMPORT.txt>", StubLog(l_lLog, "BOM_IMPORT.txt"));
        }

        /// <summary>BOM import rules: a footprint differing from the PN's is an error, and a column unknown to the BOM table stops the import: nothing is inserted</summary>
        [Fact]
        public void ImportBomWithAnErrorInsertsNothing()
        {
            string l_strPN = NewPn("10k", "R0603");
            string l_strDir = NewFolder();
            // Each sheet gets its own board, so a BOM left by one import cannot trigger the
            // "already attached" refusal on the other.
            string l_strFootprint = NewPcba(), l_strColumn = NewPcba();
            // The footprint R0805 differs from the part number's R0603.
            WriteSheet(Path.Combine(l_strDir, "footprint.xlsx"), new string[,]
            {
                { "Part Reference", "Part Number", "Value", "PCB Footprint" },
                { "R1", l_strPN, "10k", "R0805" },
            });
            // "Colour" is a column that the BOM table does not have.
            WriteSheet(Path.Combine(l_strDir, "column.xlsx"), new string[,]
            {
                { "Part Reference", "Part Number", "Value", "Colour" },
                { "R1", l_strPN, "10k", "blue" },
            });
            // Both results start at OK so that Error must come from the imports.
            ErrorType l_Footprint = ErrorType.OK, l_Column = ErrorType.OK;
            Ui.Dialogs(() =>
            {
                AnswerFileDialog(Path.Combine(l_strDir, "footprint.xlsx"));
                l_Footprint = m_Main.m_ActPCBADetails.ImportBom(l_strFootprint);
                AnswerFileDialog(Path.Combine(l_strDir, "column.xlsx"));
                l_Column = m_Main.m_ActPCBADetails.ImportBom(l_strColumn);
            });

            Assert.Equal(ErrorType.Error, l_Footprint);
            Assert.Empty(Refs(l_strFootprint));
            // A failed import leaves Import OK false and Date Import NULL, read back as "".
            Assert.Equal("False", Pcba(l_strFootprint, "Import OK"));
            Assert.Equal("", Pcba(l_strFootprint, "Date Import"));
            Assert.Equal(ErrorType.Error, l_Column);
            Assert.Empty(Refs(l_strColumn));
        }

        /// <summary>No import into an archived PCBA nor over an attached BOM (no file asked)</summary>
        [Fact]
        public void ImportBomIsRefusedWhenArchivedOrAlreadyAttached()
        {
            string l_strArchived = NewPcba("", 1, 1);
            string l_strAttached = NewPcba();
            // One existing reference is enough for the board to count as having a BOM attached.
            NewRef(l_strAttached, NewPn(), "R1");
            ErrorType l_Archived = ErrorType.OK;
            // No file dialog answer is registered, since both refusals must come before any file
            // is asked for.
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                l_Archived = m_Main.m_ActPCBADetails.ImportBom(l_strArchived);
                m_Main.m_ActPCBADetails.ImportBom(l_strAttached);
            });
            Assert.Equal(ErrorType.KO, l_Archived);
            Assert.Contains(l_Seen, t => t.Contains("is archived : can not import BOM"));
            Assert.Contains(l_Seen, t => t.Contains("A BOM is already attached"));
            // The existing reference is still the only one.
            Assert.Equal(new[] { "R1" }, Refs(l_strAttached));
        }

        /// <summary>Export BOM writes the production workbook and the assembly workbook holding the BOM's part numbers and references</summary>
        [Fact]
        public void ExportBomWritesBothWorkbooks()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn();
            NewRef(l_strPCB, l_strPN, "R1");
            NewRef(l_strPCB, l_strPN, "R2");
            // The chosen file name gets a _C70 suffix. The assembly workbook is checked beside it
            // under the name PCB_ASSEMBLY.xlsx.
            string l_strFile = Path.Combine(NewFolder(), l_strPCB + "_C70.xlsx");
            long l_lLog = StubLogLength();
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                AnswerFileDialog(l_strFile);
                m_Main.m_ActPCBADetails.ExportBom(l_strPCB);
            }, Ui.When("dash condensed", "No"), Ui.When("report at the path", "Yes"));

            List<string> l_Cells = ReadSheet(l_strFile);
            Assert.Contains(l_strPN, l_Cells);
            Assert.Contains("R1, R2", l_Cells);
            Assert.Contains(l_strPCB, l_Cells);
            Assert.Contains(l_strPN, ReadSheet(Path.Combine(Path.GetDirectoryName(l_strFile), l_strPCB + "_ASSEMBLY.xlsx")));
            // The dialog texts are printed if the report is missing.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(l_strFile), "BOM_Export.txt")), string.Join("\n", l_Seen));
            Assert.Contains("xdg-open <" + Path.GetDirectoryName(l_strFile) + @"\BOM_Export.txt>", StubLog(l_lLog, "BOM_Export.txt"));
        }

        /// <summary>A protected PCBA is not exported (no file asked)</summary>
        [Fact]
        public void ExportBomOfAProtectedPcbaIsRefused()
        {
            string l_strPCB = NewPcba("", 1, 1);
            // With no file dialog answer registered, the refusal must come before the save dialog.
            List<string> l_Seen = Ui.Dialogs(() => m_Main.m_ActPCBADetails.ExportBom(l_strPCB));
            Assert.Contains(l_Seen, t => t.Contains("export aborted"));
        }

        /// <summary>Delete BOM deletes the imported references and clears Import OK; No to "remove them also" keeps the manual ones</summary>
        [Fact]
        public void DeleteBomKeepsManualReferencesOnNo()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn();
            NewRef(l_strPCB, l_strPN, "R1");
            // R9 is added by hand (Added = Modified = 1), R1 is imported.
            NewRef(l_strPCB, l_strPN, "R9", 1, 1);
            // Import OK is set first, so that clearing it can be seen.
            m_Program.Sql("UPDATE PCBAssembly SET `Import OK` = 1 WHERE PCB = @0", l_strPCB);
            // Yes confirms the delete, and No to also removing the hand-added references keeps R9.
            Ui.Dialogs(() => m_Main.m_ActPCBADetails.DeleteBom(l_strPCB, true),
                Ui.When("Do you want to delete the BOM", "Yes"), Ui.When("remove them also", "No"));
            Assert.Equal(new[] { "R9" }, Refs(l_strPCB));
            Assert.Equal("False", Pcba(l_strPCB, "Import OK"));
        }

        /// <summary>The BOM of an archived PCBA is not deleted</summary>
        [Fact]
        public void DeleteBomOfAnArchivedPcbaIsRefused()
        {
            string l_strPCB = NewPcba("", 1, 1);
            NewRef(l_strPCB, NewPn(), "R1");
            // No rule is given, so the refusal must come without a confirmation.
            List<string> l_Seen = Ui.Dialogs(() => m_Main.m_ActPCBADetails.DeleteBom(l_strPCB, true));
            Assert.Contains(l_Seen, t => t.Contains("is archived : can not delete BOM"));
            Assert.Equal(new[] { "R1" }, Refs(l_strPCB));
        }

        /// <summary>Manufacturing order opens the manufacturing order window of the PCBA</summary>
        [Fact]
        public void ManufacturingOrderOpensTheWindowOfThePcba()
        {
            string l_strPCB = NewPcba();
            string l_strShown = null;
            Ui.Dialogs(() =>
            {
                m_Main.m_ActPCBAStockDetails.MfrOrderPCBA(l_strPCB);
                // Every control text of the window is joined with '|', so the PCB name only has to
                // appear somewhere on it.
                l_strShown = string.Join("|", Ui.Controls(m_Main.m_FormManufacturingOrder).Select(c => c.Text));
                m_Main.m_FormManufacturingOrder.Close();
            });
            Assert.Contains(l_strPCB, l_strShown);
        }

        /// <summary>The PCBA tab's buttons open the board's folder, layout PDF, Capture project and Allegro board (stand-ins)</summary>
        [Fact]
        public void PcbaFilesOpenInTheirPrograms()
        {
            string l_strPCB = NewPcba();
            string l_strPath = NewBoardFolder(l_strPCB);
            File.WriteAllText(BoardFile(l_strPCB, "EnCours", "A60", "board.opj"), "opj");
            File.WriteAllText(BoardFile(l_strPCB, "EnCours", "allegro", "board.brd"), "brd");
            // The PDF sits inside A60 and is stored as Layout PDF, so the "Layout PDF" button
            // opens this file.
            File.WriteAllText(BoardFile(l_strPCB, "EnCours", "A60", "sch.pdf"), "pdf");
            m_Program.Sql("UPDATE PCBAssembly SET Path = @0, `Layout PDF` = @1 WHERE PCB = @2", l_strPath, l_strPath + "sch.pdf", l_strPCB);
            long l_lLog = StubLogLength();
            // All four buttons are clicked in one pass on the selected row. Their commands are
            // then read from the log together.
            OnPcbaTab(l_strPCB, () =>
            {
                foreach (string l_strButton in new[] { "Folder...", "Layout PDF", "Capture...", "Allegro..." })
                    Ui.Click(m_Main.m_MTabPCBA.m_GBButtonArea, l_strButton);
            });
            // The call waits for a marker from each program before the asserts.
            string l_strLog = StubLog(l_lLog, "allegro <", "capture| Open", "sch.pdf");
            Assert.Contains("xdg-open <" + l_strPath + ">", l_strLog);
            Assert.Contains("sch.pdf", l_strLog);
            // The first line that records the open command is picked. It must name the board
            // folder and end with the project file that was found.
            string l_strCapture = l_strLog.Split('\n').First(l => l.StartsWith("capture| Open "));
            Assert.Contains(l_strPCB.Substring(0, l_strPCB.LastIndexOf('_')), l_strCapture);
            Assert.EndsWith("board.opj", l_strCapture.Trim());
            // the folder's parent as Directory.GetParent gives it, then the program's "\allegro" and the file found
            Assert.Contains("allegro <" + Path.GetDirectoryName(BoardFile(l_strPCB, "EnCours", "A60", "")) + @"\allegro/board.brd>", l_strLog);
            // a board folder moved away: Capture opens nothing
            m_Program.Sql("UPDATE PCBAssembly SET Path = @0 WHERE PCB = @1", l_strPath + "moved", l_strPCB);
            // For this second click no log text is asserted.
            OnPcbaTab(l_strPCB, () => Ui.Click(m_Main.m_MTabPCBA.m_GBButtonArea, "Capture..."));
        }

        /// <summary>Select the PCBA in the PCBA tab (any designer), run x_Act, then put the tab's filter and page back</summary>
        private void OnPcbaTab(string x_strPCB, Action x_Act, params Ui.Step[] x_Rules)
            => Ui.Dialogs(() =>
            {
                // The selected tab is kept so that it can be put back in finally.
                TabPage l_Page = m_Main.m_tabControl.SelectedTab;
                m_Main.SetTabFocus("m_tabPCBA");
                // The Designer filter is emptied because the test boards carry no designer, and
                // the list would otherwise hide them.
                m_Main.m_MTabPCBA.m_Filter.SetValue("PCBAssembly", "Designer", "");
                m_Main.m_MTabPCBA.m_Filter.SetValue("PCBAssembly", "PCB", x_strPCB);
                try
                {
                    // The row must be selected, because the tab's buttons act on the selected
                    // PCBA.
                    m_Main.m_MTabPCBA.m_SmartSqlList.GoToRowWithValue("PCB", x_strPCB);
                    x_Act();
                }
                finally
                {
                    // The filters are reset to an empty PCB and the current user as designer,
                    // whatever they were before.
                    m_Main.m_MTabPCBA.m_Filter.SetValue("PCBAssembly", "PCB", "");
                    m_Main.m_MTabPCBA.m_Filter.SetValue("PCBAssembly", "Designer", Global.UserAccess.Username);
                    m_Main.m_tabControl.SelectedTab = l_Page;
                }
            }, x_Rules);

        /// <summary>"Tech. file" opens the stored tech-file PDF; with several boards, Yes and a choice open that board's technical specification</summary>
        [Fact]
        public void TechFileButtonOpensTheStoredOrTheChosenBoardsPdf()
        {
            string l_strPCB = NewPcba();
            string l_strBoard = l_strPCB.Substring(0, l_strPCB.LastIndexOf('_'));
            string l_strAllegro = Path.Combine(Environment.CurrentDirectory, "V:", "EnCours", l_strBoard, "allegro");
            // Two .brd files raise the "More than 1 brd files" question. Only b2 has a sub-folder
            // holding a technical specification.
            Directory.CreateDirectory(Path.Combine(l_strAllegro, "b2"));
            File.WriteAllText(Path.Combine(l_strAllegro, "b1.brd"), "brd");
            File.WriteAllText(Path.Combine(l_strAllegro, "b2.brd"), "brd");
            File.WriteAllText(Path.Combine(l_strAllegro, "b2", "b2-A56-PCB technical specification.pdf"), "pdf");
            string l_strStored = Path.Combine(NewFolder(), "tech.pdf");
            File.WriteAllText(l_strStored, "pdf");
            // The stored tech file lies outside the board folder, so opening it shows that the
            // stored path is used when the question is answered No.
            m_Program.Sql("UPDATE PCBAssembly SET Path = @0, `PCB tech file` = @1 WHERE PCB = @2",
                Path.Combine(Environment.CurrentDirectory, "V:", "EnCours") + @"\" + l_strBoard + @"\a60\", l_strStored, l_strPCB);
            long l_lLog = StubLogLength();
            // The first click answers No and opens the stored PDF.
            OnPcbaTab(l_strPCB, () => Ui.Click(m_Main.m_MTabPCBA.m_GBButtonArea, "Tech. file"), Ui.When("More than 1 brd files", "No"));
            OnPcbaTab(l_strPCB, () =>
            {
                // The list answer is registered before the click. It selects "b2" in m_LBItems and
                // confirms with Ok.
                Ui.Answer<ListMessage>(f =>
                {
                    ListBox l_List = Ui.Find<ListBox>(f, "m_LBItems");
                    l_List.SelectedIndex = l_List.Items.IndexOf("b2");
                    Ui.Click(f, "Ok");
                });
                Ui.Click(m_Main.m_MTabPCBA.m_GBButtonArea, "Tech. file");
            }, Ui.When("More than 1 brd files", "Yes"));
            // The call waits for both PDFs to show up in the log.
            string l_strLog = StubLog(l_lLog, "tech.pdf", "b2-A56-PCB technical specification.pdf");
            Assert.Contains("xdg-open <" + l_strStored + ">", l_strLog);
            Assert.Contains("b2-A56-PCB technical specification.pdf>", l_strLog);
        }
        #endregion

        #region PCBA details / BOM window
        /// <summary>Open the BOM window of the PCBA, run x_Act on it, close it</summary>
        private List<string> OnBomWindow(string x_strPCB, Action<PCBADetails> x_Act, params Ui.Step[] x_Rules)
            => Ui.Dialogs(() =>
            {
                // The window is opened through the search action, which sets m_FormPCBADetails
                // read on the next line.
                m_Main.m_ActSearchPNinPCBA.PCBADetails(x_strPCB);
                PCBADetails l_Form = m_Main.m_FormPCBADetails;
                // The window closes in finally, even when x_Act throws.
                try { x_Act(l_Form); }
                finally { l_Form.Close(); }
            }, x_Rules);

        /// <summary>The values of that column in the rows the BOM list shows</summary>
        private static List<string> Shown(PCBADetails x_Form, string x_strColumn)
            => ((DataTable)Ui.Controls(x_Form.m_SqlListBOM).OfType<DataGridView>().First().DataSource).AsEnumerable().Select(r => r[x_strColumn].ToString()).ToList();

        /// <summary>The BOM view cycles detailed, condensed (one row per PN), dash condensed (R1-R3), and shows only added/modified references on demand</summary>
        [Fact]
        public void BomViewsCondenseAndFilterTheReferences()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn();
            NewRef(l_strPCB, l_strPN, "R1");
            NewRef(l_strPCB, l_strPN, "R2");
            // R3 is marked added and modified, so the added/modified filter keeps only R3.
            NewRef(l_strPCB, l_strPN, "R3", 1, 1);
            List<string> l_Condensed = null, l_Dash = null, l_Detailed = null, l_Added = null, l_All = null;
            OnBomWindow(l_strPCB, f =>
            {
                // The test relies only on each ChangeView(9) call moving to the next view:
                // condensed, then dash condensed, then detailed again.
                f.ChangeView(9); l_Condensed = Shown(f, "Part Reference");
                f.ChangeView(9); l_Dash = Shown(f, "Part Reference");
                f.ChangeView(9); l_Detailed = Shown(f, "Part Reference");
                // The first call shows only the added or modified references, and the second call
                // shows all of them again.
                f.UpdateCustomFilterAddModify(10); l_Added = Shown(f, "Part Reference");
                f.UpdateCustomFilterAddModify(10); l_All = Shown(f, "Part Reference");
            });
            Assert.Equal(new[] { "R1, R2, R3" }, l_Condensed);
            Assert.Equal(new[] { "R1-R3" }, l_Dash);
            Assert.Equal(3, l_Detailed.Count);
            Assert.Equal(new[] { "R3" }, l_Added);
            Assert.Equal(3, l_All.Count);
        }

        /// <summary>"Schem. PDF", "Layout PDF" and "Tech. file PDF" open the PCBA's stored PDFs</summary>
        [Fact]
        public void BomWindowPdfButtonsOpenTheStoredPdfs()
        {
            string l_strPCB = NewPcba();
            string l_strDir = NewFolder();
            // Three files in a fresh folder, stored as the three PDF fields of the board.
            string[] l_astrPdf = new[] { "sch.pdf", "layout.pdf", "tech.pdf" }.Select(n => Path.Combine(l_strDir, n)).ToArray();
            foreach (string l_strPdf in l_astrPdf) File.WriteAllText(l_strPdf, "pdf");
            m_Program.Sql("UPDATE PCBAssembly SET `Schematic PDF` = @0, `Layout PDF` = @1, `PCB tech file` = @2 WHERE PCB = @3",
                l_astrPdf[0], l_astrPdf[1], l_astrPdf[2], l_strPCB);
            long l_lLog = StubLogLength();
            OnBomWindow(l_strPCB, f =>
            {
                foreach (string l_strButton in new[] { "Schem. PDF", "Layout PDF", "Tech. file PDF" }) Ui.Click(f, l_strButton);
            });
            // The call waits until all three paths appear in the log.
            string l_strLog = StubLog(l_lLog, l_astrPdf);
            foreach (string l_strPdf in l_astrPdf) Assert.Contains("xdg-open <" + l_strPdf + ">", l_strLog);
        }

        /// <summary>A BOM filter box narrows the BOM list, and emptying it shows every reference again</summary>
        [Fact]
        public void BomFilterNarrowsTheList()
        {
            string l_strPCB = NewPcba();
            NewRef(l_strPCB, NewPn(), "R1");
            // The second reference uses another part number with value "1u", so the value filter
            // can separate the two.
            NewRef(l_strPCB, NewPn("1u", "C0603"), "C1");
            List<string> l_Filtered = null, l_All = null;
            OnBomWindow(l_strPCB, f =>
            {
                GUI.ManageFilter l_Filter = Ui.Find<GUI.ManageFilter>(f, "m_FilterBOM");
                l_Filter.SetValue("BOM", "Value", "1u");
                l_Filtered = Shown(f, "Part Reference");
                // An empty filter value is expected to bring back every reference.
                l_Filter.SetValue("BOM", "Value", "");
                l_All = Shown(f, "Part Reference");
            });
            Assert.Equal(new[] { "C1" }, l_Filtered);
            Assert.Equal(new[] { "C1", "R1" }, l_All.OrderBy(r => r));
        }

        /// <summary>"View MPNs (Dclic)" opens the PN details of the selected BOM row</summary>
        [Fact]
        public void ViewMpnsOpensThePnDetailsOfTheSelectedRow()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn();
            // R1 gets a different part number, so moving to the row of l_strPN actually selects
            // R2.
            NewRef(l_strPCB, NewPn(), "R1");
            NewRef(l_strPCB, l_strPN, "R2");
            string l_strShown = null;
            OnBomWindow(l_strPCB, f =>
            {
                PNDetails l_Before = m_Main.m_FormPNDetails;
                f.m_SqlListBOM.GoToRowWithValue("Part Number", l_strPN);
                Ui.Click(f, "View MPNs (Dclic)");
                // If no new PN details form replaced the previous one, the lambda returns and
                // l_strShown stays null, so the assert fails.
                if (m_Main.m_FormPNDetails == l_Before) return;
                l_strShown = m_Main.m_FormPNDetails.m_strPNSelected;
                m_Main.m_FormPNDetails.Close();
            });
            Assert.Equal(l_strPN, l_strShown);
        }

        /// <summary>"Search PN in PCBAs" lists the PCBAs using the selected row's PN</summary>
        [Fact]
        public void SearchPnInPcbasListsThePcbasOfThePn()
        {
            string l_strPCB = NewPcba(), l_strOther = NewPcba();
            string l_strPN = NewPn();
            NewRef(l_strPCB, NewPn(), "R1");
            NewRef(l_strPCB, l_strPN, "R2");
            // A second board uses the same part number, so the search must list both boards.
            NewRef(l_strOther, l_strPN, "R5");
            List<string> l_PCBs = null;
            OnBomWindow(l_strPCB, f =>
            {
                SearchPNinPCBA l_Before = m_Main.m_FormSearchPNinPCBA;
                f.m_SqlListBOM.GoToRowWithValue("Part Number", l_strPN);
                Ui.Click(f, "Search PN in PCBAs");
                // The search form is compared with the one held before the click, so that a new
                // window must have opened.
                if (m_Main.m_FormSearchPNinPCBA == l_Before) return;
                l_PCBs = m_Main.m_FormSearchPNinPCBA.m_SmartSqlList.m_CurrentDataTable.AsEnumerable().Select(r => r["PCB"].ToString()).ToList();
                m_Main.m_FormSearchPNinPCBA.Close();
            });
            Assert.Equal(new[] { l_strPCB, l_strOther }.OrderBy(p => p), l_PCBs.OrderBy(p => p));
        }

        /// <summary>Add Ref. adds a manual reference (Added, Modified) with the PN's values; a malformed or existing reference is refused</summary>
        [Fact]
        public void AddReferenceInsertsAManualReference()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn("22k", "R0402");
            NewRef(l_strPCB, l_strPN, "R1");
            bool l_bAdded = false, l_bMalformed = true, l_bExisting = true;
            List<string> l_Seen = OnBomWindow(l_strPCB, f =>
            {
                // Each answer is registered just before the AddReference it serves. The text is
                // typed into m_TBValue and confirmed with Ok.
                Ui.Answer<InputMessage>(i => { Ui.Find<TextBox>(i, "m_TBValue").Text = "R7"; Ui.Click(i, "Ok"); });
                l_bAdded = f.AddReference(l_strPN);
                // "R7A" has a letter after the number and is refused as malformed.
                Ui.Answer<InputMessage>(i => { Ui.Find<TextBox>(i, "m_TBValue").Text = "R7A"; Ui.Click(i, "Ok"); });
                l_bMalformed = f.AddReference(l_strPN);
                // "R1" already exists on the board and is refused.
                Ui.Answer<InputMessage>(i => { Ui.Find<TextBox>(i, "m_TBValue").Text = "R1"; Ui.Click(i, "Ok"); });
                l_bExisting = f.AddReference(l_strPN);
            }, Ui.When("Do you want to add this ref", "Yes"));
            Assert.True(l_bAdded);
            DataRow l_Row = m_Program.Sql("SELECT * FROM BOM WHERE PCB = @0 AND `Part Reference` = 'R7'", l_strPCB).Rows[0];
            // The new row's value and footprint come from the part number (22k, R0402), not from
            // R1's row.
            Assert.Equal("22k", l_Row["Value"].ToString());
            Assert.Equal("R0402", l_Row["PCB Footprint"].ToString());
            Assert.Equal("True", l_Row["Added"].ToString());
            Assert.Equal("True", l_Row["Modified"].ToString());
            Assert.False(l_bMalformed);
            Assert.Contains(l_Seen, t => t.Contains("must have a part letter followed by a number part"));
            Assert.False(l_bExisting);
            Assert.Contains(l_Seen, t => t.Contains("(R1) already exists"));
            Assert.Equal(new[] { "R1", "R7" }, Refs(l_strPCB));
        }

        /// <summary>Modify Reference saved from the close prompt saves the edited reference as modified,
        /// "Not Mounted" sets its value to NC, and the next form opens as usual</summary>
        [Fact]
        public void ModifyReferenceSavesItAsModifiedAndNotMountedSetsNC()
        {
            string l_strPCB = NewPcba();
            string l_strBomId = NewRef(l_strPCB, NewPn(), "R1");
            Ui.Dialogs(() =>
            {
                m_Main.m_ActBOMReference.ModifyReference(l_strBomId);
                m_Main.m_FormAdd.SetValue("BOM", "Comment", "hand fitted");
                // The check box is found by its text among all the form's controls.
                Ui.Controls(m_Main.m_FormAdd).OfType<CheckBox>().First(c => c.Text == "Not Mounted").CheckState = CheckState.Checked;
                // The flag is set so that Close asks to save, and the rule answers Yes.
                m_Main.m_FormAdd.m_bDataChanged = true;
                m_Main.m_FormAdd.Close();
            }, Ui.When("Save current", "Yes"));
            DataRow l_Row = m_Program.Sql("SELECT * FROM BOM WHERE `BOM ID` = @0", l_strBomId).Rows[0];
            Assert.Equal("hand fitted", l_Row["Comment"].ToString());
            // Not Mounted stores NC as the value, replacing the part number's 10k.
            Assert.Equal("NC", l_Row["Value"].ToString());
            Assert.Equal("True", l_Row["Modified"].ToString());
            Assert.Equal("hand fitted", Ui.Run(() =>
            {
                m_Main.m_ActBOMReference.ModifyReference(l_strBomId);
                return m_Main.m_FormAdd.GetValue("BOM", "Comment");
            }));
        }

        /// <summary>A short circuit (Value SC) to an unknown SC_PN is refused</summary>
        [Fact]
        public void ModifyReferenceRefusesAnUnknownShortCircuitPn()
        {
            string l_strPCB = NewPcba();
            string l_strBomId = NewRef(l_strPCB, NewPn(), "R1");
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                m_Main.m_ActBOMReference.ModifyReference(l_strBomId);
                // Value SC asks for a short-circuit part number. The SC_PN given matches no part
                // number.
                m_Main.m_FormAdd.SetValue("BOM", "Value", "SC");
                m_Main.m_FormAdd.SetValue("BOM", "SC_PN", "PN_NOT_THERE");
                m_Main.m_FormAdd.SendToDataBase();
            });
            Assert.Contains(l_Seen, t => t.Contains("The short circuit PN is not existing"));
            // The row keeps the 10k it got from NewPn, so nothing was written.
            Assert.Equal("10k", m_Program.Sql("SELECT Value FROM BOM WHERE `BOM ID` = @0", l_strBomId).Rows[0][0].ToString());
        }

        /// <summary>Update all References writes the change to every reference of the same PN in the PCBA</summary>
        [Fact]
        public void UpdateAllReferencesChangesEveryReferenceOfThePn()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn();
            string l_strBomId = NewRef(l_strPCB, l_strPN, "R1");
            // Two references of the same part number on one board, so the update must report 2
            // rows.
            NewRef(l_strPCB, l_strPN, "R2");
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                m_Main.m_ActBOMReference.ModifyReference(l_strBomId);
                m_Main.m_FormAdd.SetValue("BOM", "Comment", "all of them");
                Ui.Click(m_Main.m_FormAdd, "Update all References");
            }, Ui.When("Do you want to update", "Yes"));
            Assert.Contains(l_Seen, t => t.Contains("Do you want to update 2 rows"));
            // Both Comment cells must carry the new text, including R2's, which was never opened.
            Assert.Equal(new[] { "all of them", "all of them" },
                m_Program.Sql("SELECT Comment FROM BOM WHERE PCB = @0", l_strPCB).AsEnumerable().Select(r => r[0].ToString()));
        }

        /// <summary>Back to current PN prop. resets the reference to its PN's values and clears Modified and Comment</summary>
        [Fact]
        public void BackToPnPropertiesResetsTheReference()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn("47k", "R0805");
            // Modified = 1 together with the NC value and comment set below gives a reference that
            // differs from its part number.
            string l_strBomId = NewRef(l_strPCB, l_strPN, "R1", 0, 1);
            m_Program.Sql("UPDATE BOM SET Value = 'NC', Comment = 'old' WHERE `BOM ID` = @0", l_strBomId);
            Ui.Dialogs(() =>
            {
                m_Main.m_ActBOMReference.ModifyReference(l_strBomId);
                // No confirmation rule is given, and the button is expected to write the reset
                // straight away.
                Ui.Click(m_Main.m_FormAdd, "Back to current PN prop.");
            });
            DataRow l_Row = m_Program.Sql("SELECT * FROM BOM WHERE `BOM ID` = @0", l_strBomId).Rows[0];
            Assert.Equal("47k", l_Row["Value"].ToString());
            Assert.Equal("False", l_Row["Modified"].ToString());
            Assert.Equal("", l_Row["Comment"].ToString());
        }

        /// <summary>Delete Ref. deletes a manual reference after Yes, and refuses an imported one</summary>
        [Fact]
        public void DeleteRefDeletesOnlyManualReferences()
        {
            string l_strPCB = NewPcba();
            string l_strPN = NewPn();
            string l_strImported = NewRef(l_strPCB, l_strPN, "R1");
            // The hand-added R9 can be deleted. The imported R1 must be refused.
            string l_strManual = NewRef(l_strPCB, l_strPN, "R9", 1, 1);
            bool l_bManual = false, l_bImported = true;
            List<string> l_Seen = Ui.Dialogs(() =>
            {
                l_bManual = m_Main.m_ActPCBADetails.DeleteSelectedRef(l_strManual);
                l_bImported = m_Main.m_ActPCBADetails.DeleteSelectedRef(l_strImported);
            }, Ui.When("Do you want to delete the reference", "Yes"));
            Assert.True(l_bManual);
            Assert.False(l_bImported);
            Assert.Contains(l_Seen, t => t.Contains("Not a manual added reference"));
            Assert.Equal(new[] { "R1" }, Refs(l_strPCB));
        }
        #endregion

        #region PCBA stock details window
        /// <summary>Open the stock window of the PCBA, run x_Act on it, close it</summary>
        private List<string> OnStockWindow(string x_strPCB, Action<PCBAStockDetails> x_Act, params Ui.Step[] x_Rules)
            => Ui.Dialogs(() =>
            {
                // The stock view is opened from the details actions, which set
                // m_FormPCBAStockDetails.
                m_Main.m_ActPCBADetails.PCBAStockView(x_strPCB);
                PCBAStockDetails l_Form = m_Main.m_FormPCBAStockDetails;
                try { x_Act(l_Form); }
                finally { l_Form.Close(); }
            }, x_Rules);

        /// <summary>
        /// Reads one column of the row for that part number from the list's current data. First
        /// throws if the part number is not listed.
        /// </summary>
        private static string Cell(PCBAStockDetails x_Form, string x_strPN, string x_strColumn)
            => x_Form.m_SqlListPCBAStock.m_CurrentDataTable.AsEnumerable().First(r => r["Part Number"].ToString() == x_strPN)[x_strColumn].ToString();

        /// <summary>A PCBA whose BOM needs 2 of x_strEnough (5 in stock) and 1 of x_strShort (none in stock)</summary>
        private string NewStockedPcba(out string x_strEnough, out string x_strShort)
        {
            string l_strPCB = NewPcba();
            x_strEnough = NewPn();
            x_strShort = NewPn();
            NewRef(l_strPCB, x_strEnough, "R1");
            NewRef(l_strPCB, x_strEnough, "R2");
            NewRef(l_strPCB, x_strShort, "R3");
            // Only the first part number gets a stock row (5). The second has no stock row at all.
            m_Program.Sql("INSERT INTO Stock (`Part Number`, Stock) VALUES (@0, 5)", x_strEnough);
            return l_strPCB;
        }

        /// <summary>The stock sum view shows need against stock; the board quantity multiplies the need, a non-number reverts</summary>
        [Fact]
        public void StockViewComputesTheNeedForTheBoardQuantity()
        {
            string l_strPCB = NewStockedPcba(out string l_strEnough, out string l_strShort);
            string l_strOne = null, l_strRemaining = null, l_strThree = null, l_strQty = null;
            OnStockWindow(l_strPCB, f =>
            {
                // For one board, the two references R1 and R2 need 2 against the 5 in stock.
                l_strOne = Cell(f, l_strEnough, "Required Qty") + "/" + Cell(f, l_strEnough, "Stock Sum");
                TextBox l_Qty = Ui.Find<TextBox>(f, "m_TBPCBAQty");
                l_Qty.Text = "3";
                // After the quantity is set to 3, UpdateParams recomputes: 2 × 3 = 6 required, and
                // 5 − 6 = −1 remaining.
                f.UpdateParams();
                l_strThree = Cell(f, l_strEnough, "Required Qty");
                l_strRemaining = Cell(f, l_strEnough, "Remaining Stock Qty");
                // A text that is not a number leaves m_iQty at the last valid value, 3.
                l_Qty.Text = "x";
                l_strQty = f.m_iQty.ToString();
            });
            Assert.Equal("2/5", l_strOne);
            Assert.Equal("6", l_strThree);
            Assert.Equal("-1", l_strRemaining);
            Assert.Equal("3", l_strQty);
        }

        /// <summary>The Stock KO filter keeps the short part numbers; get PN filters on the selected PN and clears again</summary>
        [Fact]
        public void StockViewFiltersShortagesAndTheSelectedPn()
        {
            string l_strPCB = NewStockedPcba(out string l_strEnough, out string l_strShort);
            List<string> l_KO = null, l_Selected = null;
            int l_iCleared = 0;
            OnStockWindow(l_strPCB, f =>
            {
                // "Stock KO" keeps the part number with no stock. The one with 5 in stock covers
                // its need of 2.
                Ui.Find<ComboBox>(f, "m_CBFilter").Text = "Stock KO";
                l_KO = f.m_SqlListPCBAStock.m_CurrentDataTable.AsEnumerable().Select(r => r["Part Number"].ToString()).ToList();
                // The filter is switched to "Part Number" before FastSearchPN filters on the
                // selected row.
                Ui.Find<ComboBox>(f, "m_CBFilter").Text = "Part Number";
                f.m_SqlListPCBAStock.GoToRowWithValue("Part Number", l_strEnough);
                f.FastSearchPN(1);
                l_Selected = f.m_SqlListPCBAStock.m_CurrentDataTable.AsEnumerable().Select(r => r["Part Number"].ToString()).ToList();
                // A second call clears the filter, and both part numbers are listed again.
                f.FastSearchPN(1);
                l_iCleared = f.m_SqlListPCBAStock.m_CurrentDataTable.Rows.Count;
            });
            Assert.Equal(new[] { l_strShort }, l_KO);
            Assert.Equal(new[] { l_strEnough }, l_Selected);
            Assert.Equal(2, l_iCleared);
        }

        /// <summary>"Potential Mfr return": a part picked from two locations shows its return per delivery note, beside its whole stock</summary>
        [Fact]
        public void StockViewPotentialReturnSumsASplitPick()
        {
            StockData l_Data = new StockData(m_Program);
            // A second stock location for the same part number, holding 4.
            string l_strSecond = l_Data.AddStock(l_Data.m_strPN, 4, "Shelf A2");
            // The delivery note is marked sent before its preparations are added.
            m_Program.Sql("UPDATE BL SET Sent=1 WHERE `DN N°`=@0", l_Data.m_strDN);
            // Two picks of the same part number for the same note, one from each stock location.
            l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 6, l_Data.m_strStockID);
            l_Data.AddPrep(l_Data.m_strPN, l_Data.m_strDN, 2, 3, l_strSecond);
            string l_strRows = null;
            OnStockWindow(l_Data.m_strPCB, f =>
            {
                Ui.Find<ComboBox>(f, "m_CBQtyFilter").Text = "Potential Mfr return";
                // Each row is written as DN/return/remaining. The expected string holds one row,
                // so both picks must fold into it.
                l_strRows = string.Join(" ", f.m_SqlListPCBAStock.m_CurrentDataTable.AsEnumerable().Select(r => $"{r["DN N°"]}/{r["Pot. return Qty"]}/{r["Remaining Stock Qty"]}"));
            });
            // 6 + 3 picked for 2 a board on 3 boards: 3 may come back; 20 + 4 left in stock
            Assert.Equal($"{l_Data.m_strDN}/3/24", l_strRows);
        }

        /// <summary>"Color mode" colours a row green when the stock covers the need, red when short, and white again when unticked</summary>
        [Fact]
        public void ColorModeColoursTheShortagesRed()
        {
            string l_strPCB = NewStockedPcba(out string l_strEnough, out string l_strShort);
            System.Drawing.Color l_Enough = System.Drawing.Color.Empty, l_Short = System.Drawing.Color.Empty, l_Off = System.Drawing.Color.Empty;
            OnStockWindow(l_strPCB, f =>
            {
                // The grid inside the stock list, whose row styles carry the colours.
                DataGridView l_Grid = Ui.Controls(f.m_SqlListPCBAStock).OfType<DataGridView>().First();
                Func<string, System.Drawing.Color> l_RowColor = pn => l_Grid.Rows.Cast<DataGridViewRow>()
                    .First(r => r.Cells["Part Number"].Value.ToString() == pn).DefaultCellStyle.BackColor;
                CheckBox l_Mode = Ui.Find<CheckBox>(f, "m_CheckBoxColor");
                // Ticking the box colours the rows, and unticking it must reset them to white.
                l_Mode.Checked = true;
                l_Enough = l_RowColor(l_strEnough);
                l_Short = l_RowColor(l_strShort);
                l_Mode.Checked = false;
                l_Off = l_RowColor(l_strShort);
            });
            Assert.Equal(System.Drawing.Color.ForestGreen, l_Enough);
            Assert.Equal(System.Drawing.Color.IndianRed, l_Short);
            Assert.Equal(System.Drawing.Color.White, l_Off);
        }

        /// <summary>"View PN\MPNs (Dclic)" opens the PN details and "Stock (Crtl + Dclic)" the PN stock view of the selected row</summary>
        [Fact]
        public void StockViewOpensThePnDetailsAndStockOfTheSelectedRow()
        {
            string l_strPCB = NewStockedPcba(out string l_strEnough, out string l_strShort);
            string l_strDetails = null, l_strStock = null;
            OnStockWindow(l_strPCB, f =>
            {
                PNDetails l_Details = m_Main.m_FormPNDetails;
                PNStockView l_Stock = m_Main.m_FormViewStockPN;
                // The short part number is selected, so that both windows must open for it rather
                // than for the first row.
                f.m_SqlListPCBAStock.GoToRowWithValue("Part Number", l_strShort);
                Ui.Click(f, "View PN\\MPNs (Dclic)");
                // Each window is read only if a new form replaced the one held before the click.
                // Otherwise the value stays null and the assert fails.
                if (m_Main.m_FormPNDetails != l_Details)
                {
                    l_strDetails = m_Main.m_FormPNDetails.m_strPNSelected;
                    m_Main.m_FormPNDetails.Close();
                }
                Ui.Click(f, "Stock (Crtl + Dclic)");
                if (m_Main.m_FormViewStockPN != l_Stock)
                {
                    l_strStock = m_Main.m_FormViewStockPN.m_strPartNumberSelected;
                    m_Main.m_FormViewStockPN.Close();
                }
            });
            Assert.Equal(l_strShort, l_strDetails);
            Assert.Equal(l_strShort, l_strStock);
        }

        /// <summary>Print writes the current stock view into a workbook and opens it</summary>
        [Fact]
        public void StockPrintWritesTheViewAndOpensIt()
        {
            string l_strPCB = NewStockedPcba(out string l_strEnough, out string l_strShort);
            string l_strFile = Path.Combine(NewFolder(), l_strPCB + "_Stock.xlsx");
            long l_lLog = StubLogLength();
            OnStockWindow(l_strPCB, f =>
            {
                // The save dialog answer is registered before ExportCurrentTable shows the dialog.
                AnswerFileDialog(l_strFile);
                f.ExportCurrentTable();
            });
            List<string> l_Cells = ReadSheet(l_strFile);
            Assert.Contains(l_strEnough, l_Cells);
            Assert.Contains(l_strShort, l_Cells);
            Assert.Contains(l_strPCB, l_Cells);
            // The workbook's path must appear in the log, showing that the file was opened after
            // it was written.
            Assert.Contains(l_strFile, StubLog(l_lLog, l_strFile));
        }
        #endregion
    }
}
