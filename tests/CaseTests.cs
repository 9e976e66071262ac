/*
 * Drives the application's main window, its Case tab, the add/modify/view form and the two search
 * windows in-process with xUnit. Each test first seeds rows through m_Program.Sql, naming them
 * with ProgramFixture.Unique so they cannot collide with rows from other tests. It then performs
 * the UI steps inside Ui.Run and returns a tuple of what it observed. The assertions check that
 * tuple, the database rows read back through CaseField or Sql, or the lines that launched programs
 * appended to the log file named by EPDB_STUB_LOG. Every test shares one main window, so a test
 * clears any filter it set and closes the forms it opened. Each expected message box gets its
 * answer from Ui.AnswerMessageBox before the action that raises it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using GUI;
using Tools;
using Xunit;

namespace Tests
{
    /// <summary>The main window's list tools, the Case tab, the add/modify/view form and the two search windows</summary>
    [Collection("Program")]
    public class CaseTests
    {
        /// <summary>
        /// One fixture instance serves every test here. The xUnit collection attribute above also
        /// keeps these tests from running in parallel with each other, which matters because they
        /// all drive the same window and database.
        /// </summary>
        private readonly ProgramFixture m_Program;
        /// <summary>
        /// Read through the fixture on every access, so it always points at the one running main
        /// window.
        /// </summary>
        private MainForm m_Main => m_Program.m_Main;
        /// <summary>
        /// xUnit creates a new instance for each test and passes in the shared fixture. No per-test
        /// state survives between tests.
        /// </summary>
        public CaseTests(ProgramFixture x_Program) { m_Program = x_Program; }


        #region Main window: filter, first/last, refresh, tools
        /// <summary>A filter typed in a box narrows the list and its total, a pattern with a backslash too</summary>
        [Fact]
        public void FilterNarrowsTheListAndItsTotal()
        {
            // The trailing backslash puts a backslash inside the filter pattern, for example
            // "<unique>\" followed by "*". Rows "<unique>\A" and "<unique>\B" must then match
            // literally.
            string l_strPrefix = ProgramFixture.Unique("FLT") + "\\";
            foreach (string l_strSuffix in new[] { "A", "B" })
                m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strPrefix + l_strSuffix);
            // Adds an unrelated case that the filter must leave out. Without it, a filter that
            // matched everything could still pass.
            NewCase();
            var l_Shown = Ui.Run(() =>
            {
                m_Main.SetTabFocus("m_tabCase");
                // The pattern ends in "*", so it matches both suffixed rows and nothing else.
                m_Main.m_MTabCase.m_Filter.SetValue("Case", "Case", l_strPrefix + "*");
                // Reads the shown column and the total label while the filter is still active,
                // before it is cleared on the next line.
                var l_Result = (m_Main.m_MTabCase.m_SmartSqlList.GetColumn("Case"), Ui.Find<Label>(m_Main.m_MTabCase.m_SmartSqlList, "m_lbSearchRes").Text);
                // Clears the filter inside the same UI run, so later tests see the full Case list
                // again.
                m_Main.m_MTabCase.m_Filter.SetValue("Case", "Case", "");
                return l_Result;
            });
            // The rows are sorted before comparing, so only the set of values is checked, not the
            // list's order.
            Assert.Equal(new[] { l_strPrefix + "A", l_strPrefix + "B" }, l_Shown.Item1.OrderBy(c => c));
            Assert.Equal("2", l_Shown.Item2);
        }

        /// <summary>"First" and "Last" select the ends of the list</summary>
        [Fact]
        public void FirstAndLastSelectTheEndsOfTheList()
        {
            string l_strPrefix = ProgramFixture.Unique("FL");
            foreach (string l_strSuffix in new[] { "A", "B", "C" })
                m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strPrefix + l_strSuffix);
            var l_Selected = Ui.Run(() =>
            {
                SelectInCaseTab(l_strPrefix + "*");
                // Starts from the middle row B. Otherwise "Last" or "First" could pass just
                // because the selection was already at that end.
                m_Main.m_MTabCase.m_SmartSqlList.GoToRowWithValue("Case", l_strPrefix + "B");
                // Ui.Click picks the button by its text within the group box.
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Last");
                string l_strLast = m_Main.m_MTabCase.GetSelectedValue("Case");
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "First");
                return (l_strLast, m_Main.m_MTabCase.GetSelectedValue("Case"));
            });
            Assert.Equal(l_strPrefix + "C", l_Selected.Item1);
            Assert.Equal(l_strPrefix + "A", l_Selected.Item2);
        }

        /// <summary>"Refresh" reads the table again and selects the row added meanwhile</summary>
        [Fact]
        public void RefreshShowsAndSelectsTheNewRow()
        {
            string l_strPrefix = ProgramFixture.Unique("RF");
            // Only row A exists when the list is first filled.
            m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strPrefix + "A");
            var l_Shown = Ui.Run(() =>
            {
                SelectInCaseTab(l_strPrefix + "*");
                // Row B is inserted after the list was read. Only the "Refresh" click can bring it
                // in, and the test expects that click to also select it.
                m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strPrefix + "B");
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Refresh");
                return (m_Main.m_MTabCase.m_SmartSqlList.m_iTotRow, m_Main.m_MTabCase.GetSelectedValue("Case"));
            });
            // The total must count both rows once the table has been read again.
            Assert.Equal(2, l_Shown.Item1);
            Assert.Equal(l_strPrefix + "B", l_Shown.Item2);
        }

        /// <summary>The PN tab's options switch the columns of the list ("all" and "quality" with every filter box)</summary>
        [Fact]
        public void ViewModeSwitchesThePNColumns()
        {
            var l_Shown = Ui.Run(() =>
            {
                m_Main.SetTabFocus("m_tabPN");
                // Switches the PN tab to the mode whose radio button has that text. It then
                // returns the header texts of the first grid inside the list.
                Func<string, string[]> l_Columns = x_strMode =>
                {
                    // The main window is activated and the radio focused before Checked is set,
                    // matching what a user's click on the radio does.
                    m_Main.Activate();
                    RadioButton l_Radio = m_Main.m_MTabPN.m_aRadioButtonOpt.First(r => r.Text == x_strMode);
                    l_Radio.Focus();
                    l_Radio.Checked = true;
                    return Ui.Controls(m_Main.m_MTabPN.m_SmartSqlList).OfType<DataGridView>().First().Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
                };
                // For "all" and "quality", this gives the configured number of text boxes minus
                // the filter's child controls. So 5 configured boxes and 5 controls give 0. A mode
                // that shows no columns yields -1 and fails the check against 0.
                int[] l_aiBoxes = new[] { "all", "quality" }.Select(m => l_Columns(m).Length > 0 ? m_Main.m_MTabPN.m_Filter.m_Params.NbTextBox - m_Main.m_MTabPN.m_Filter.Controls.Count : -1).ToArray();
                // The tuple is built left to right, so "design" is the last mode applied and the
                // PN tab is left in it.
                return (l_Columns("stock"), l_Columns("design"), l_aiBoxes);
            });
            Assert.Contains("Stock Qty", l_Shown.Item1);
            Assert.DoesNotContain("Stock Qty", l_Shown.Item2);
            Assert.Equal(new[] { 0, 0 }, l_Shown.Item3);
        }

        /// <summary>Double-clicking the "?" cell shows the list help; a click on it sets single-row selection</summary>
        [Fact]
        public void QuestionMarkCellShowsHelpAndSelectsOneRow()
        {
            // Captured by the message-box answer so the help text can be checked after the UI run.
            string l_strSeen = null, l_strCase = NewCase();
            var l_Multi = Ui.Run(() =>
            {
                SelectInCaseTab(l_strCase);
                DataGridView l_Grid = Ui.Controls(m_Main.m_MTabCase.m_SmartSqlList).OfType<DataGridView>().First();
                // A click on the first data cell comes first, so the later change of MultiSelect
                // can be told apart from its starting value.
                Mouse(l_Grid, CellPoint(l_Grid, 0, 0), 1);
                bool l_bOnCell = l_Grid.MultiSelect;
                // The point (3,3) falls in the grid's top-left corner cell, above the row headers
                // and left of the column headers.
                Mouse(l_Grid, new Point(3, 3), 1);
                bool l_bOnQuestionMark = l_Grid.MultiSelect;
                // The answer is queued before the double-click because the help box opens during
                // it. The callback stores the box's text.
                Ui.AnswerMessageBox("OK", t => l_strSeen = t);
                // A click count of 2 makes Mouse raise the double-click handlers instead of the
                // click handler.
                Mouse(l_Grid, new Point(3, 3), 2);
                return (l_bOnCell, l_bOnQuestionMark);
            });
            Assert.Equal((true, false), l_Multi);
            Assert.Contains("In this list, you can order by column by clicking on it", l_strSeen);
        }

        /// <summary>Double-clicking a row header switches the list to cell selection, a click on it back to rows</summary>
        [Fact]
        public void RowHeaderSwitchesRowAndCellSelection()
        {
            // Two rows are needed so the row-header clicks on row 1 and then row 0 can show the
            // selection actually moving.
            string l_strPrefix = ProgramFixture.Unique("RH");
            foreach (string l_strSuffix in new[] { "A", "B" })
                m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strPrefix + l_strSuffix);
            var l_Modes = Ui.Run(() =>
            {
                SelectInCaseTab(l_strPrefix + "*");
                DataGridView l_Grid = Ui.Controls(m_Main.m_MTabCase.m_SmartSqlList).OfType<DataGridView>().First();
                // The single click selects row 1. The double-click on the same row header then
                // switches the grid to cell selection, and row 1 holds B.
                Mouse(l_Grid, CellPoint(l_Grid, -1, 1), 1);
                Mouse(l_Grid, CellPoint(l_Grid, -1, 1), 2);
                var l_Cell = (l_Grid.SelectionMode, m_Main.m_MTabCase.GetSelectedValue("Case"));
                // A single click on row 0's header switches back to full-row selection and selects
                // A.
                Mouse(l_Grid, CellPoint(l_Grid, -1, 0), 1);
                var l_Row = (l_Grid.SelectionMode, m_Main.m_MTabCase.GetSelectedValue("Case"));
                // Clears the filter before leaving, for the tests that follow.
                m_Main.m_MTabCase.m_Filter.SetValue("Case", "Case", "");
                return (l_Cell, l_Row);
            });
            Assert.Equal((DataGridViewSelectionMode.CellSelect, l_strPrefix + "B"), l_Modes.l_Cell);
            Assert.Equal((DataGridViewSelectionMode.FullRowSelect, l_strPrefix + "A"), l_Modes.l_Row);
        }

        /// <summary>A double-click on the row that is already the current one runs the list's action, with no cell editor</summary>
        [Fact]
        public void DoubleClickOnTheCurrentRowRunsTheAction()
        {
            string l_strCase = NewCase();
            var l_Shown = Ui.Run(() =>
            {
                SelectInCaseTab(l_strCase);
                DataGridView l_Grid = Ui.Controls(m_Main.m_MTabCase.m_SmartSqlList).OfType<DataGridView>().First();
                // The point lies in the current cell's column of row 0. The first click makes that
                // row current, so the double-click hits the row that is already current.
                Point l_Point = CellPoint(l_Grid, l_Grid.CurrentCell.ColumnIndex, 0);
                Mouse(l_Grid, l_Point, 1);
                Mouse(l_Grid, l_Point, 2);
                // FormAdd is called for each field and returns the newest add form, which is the
                // one the double-click opened. No cell may be left in edit mode.
                var l_Result = (l_Grid.IsCurrentCellInEditMode, FormAdd().m_TCurrentMode, Box(FormAdd(), "Case").m_InputTextBox);
                // Closes every add form so none stays open for later tests.
                CloseAll<AddInDataBase>();
                return l_Result;
            });
            Assert.Equal((false, AddInDataBase.TMode.view, l_strCase), l_Shown);
        }

        /// <summary>Press the mouse on the list's grid at that point, once or twice, as the window does (the pointer moved there)</summary>
        private static void Mouse(DataGridView x_Grid, Point x_Point, int x_iClicks)
        {
            // The pointer is moved to the same point the event arguments carry, so code that reads
            // Cursor.Position agrees with the event.
            Cursor.Position = x_Grid.PointToScreen(x_Point);
            // Invokes the grid's protected handlers by reflection, in the order a real press
            // raises them. A double-click sends MouseDown, DoubleClick, MouseDoubleClick, MouseUp
            // and never MouseClick. Each call gets a left-button MouseEventArgs with the click
            // count and the point in grid coordinates.
            foreach (string l_strOn in x_iClicks == 1 ? new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" } : new[] { "OnMouseDown", "OnDoubleClick", "OnMouseDoubleClick", "OnMouseUp" })
                typeof(DataGridView).GetMethod(l_strOn, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(x_Grid, new object[] { new MouseEventArgs(MouseButtons.Left, x_iClicks, x_Point.X, x_Point.Y, 0) });
        }

        /// <summary>A point inside that cell of the grid (column -1: the row header)</summary>
        private static Point CellPoint(DataGridView x_Grid, int x_iColumn, int x_iRow)
        {
            // The row rectangle is taken uncut, so the point is found even for a partly visible
            // row.
            Rectangle l_Row = x_Grid.GetRowDisplayRectangle(x_iRow, false);
            // X sits 5 pixels into the row header (column -1) or into the cell. Y is the row's
            // middle: a row at Y 22 with height 22 gives Y 33.
            return new Point(x_iColumn < 0 ? 5 : x_Grid.GetCellDisplayRectangle(x_iColumn, x_iRow, false).X + 5, l_Row.Y + l_Row.Height / 2);
        }

        /// <summary>"PCB Tools" and "User Guide" open the programs Parameters.JSON names</summary>
        [Fact]
        public void ToolButtonsOpenPcbToolsAndUserGuide()
        {
            // Remembers how many lines the log already holds, so only lines written by this test's
            // clicks are searched.
            int l_iFrom = StubLog().Length;
            Ui.Run(() =>
            {
                m_Main.SetTabFocus("m_tabCase");
                Ui.Click(m_Main.m_MTabCase.m_PanelBtnTools, "PCB Tools");
                Ui.Click(m_Main.m_MTabCase.m_PanelBtnTools, "User Guide");
            });
            // The configured program path must appear on the log line that names "pcbtools".
            // StubLogLine returns "" when no such line shows up, which makes Contains fail.
            Assert.Contains(m_Main.m_Params.Applications.PCBtools, StubLogLine(l_iFrom, "pcbtools"));
            Assert.Contains(m_Main.m_Params.Applications.UserGuide, StubLogLine(l_iFrom, "userguide"));
        }
        #endregion

        #region Case tab
        /// <summary>"Add CASE" saves the typed case and tells so</summary>
        [Fact]
        public void AddCaseSavesTheRow()
        {
            // A unique name is needed so the row read back below is the one this form saved.
            string l_strCase = ProgramFixture.Unique("ADD");
            string l_strSeen = null;
            Ui.Run(() =>
            {
                // AddCase opens an empty add form in insert mode. FormAdd then finds it as the
                // newest form.
                m_Main.m_ActTabCase.AddCase();
                AddInDataBase l_Form = FormAdd();
                Box(l_Form, "Case").m_InputTextBox = l_strCase;
                Box(l_Form, "Allegro_PCB_Footprint").m_InputTextBox = "fpAdd";
                // The success box is answered OK, and its text is captured for the check below.
                Ui.AnswerMessageBox("OK", t => l_strSeen = t);
                Ui.Click(l_Form, "Add");
            });
            Assert.Contains("has been added successfully", l_strSeen);
            Assert.Equal("fpAdd", CaseField(l_strCase, "Allegro_PCB_Footprint"));
            // A successful add closes the form. Application.OpenForms is read inside Ui.Run so the
            // check runs on the window thread.
            Assert.Empty(Ui.Run(() => Application.OpenForms.OfType<AddInDataBase>().ToList()));
        }

        /// <summary>A case without name is refused and the form stays open</summary>
        [Fact]
        public void AddCaseWithoutNameIsRefused()
        {
            // The form gets only this unique footprint. If any row were saved, it could be found
            // by that value.
            string l_strFootprint = ProgramFixture.Unique("FPNONAME");
            string l_strSeen = null;
            bool l_bOpen = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.AddCase();
                AddInDataBase l_Form = FormAdd();
                Box(l_Form, "Allegro_PCB_Footprint").m_InputTextBox = l_strFootprint;
                Ui.AnswerMessageBox("OK", t => l_strSeen = t);
                Ui.Click(l_Form, "Add");
                // Read before closing: the refusal must leave the form visible.
                bool l_bStillOpen = l_Form.Visible;
                // Closing a form holding typed data asks whether to save. "No" closes it without
                // saving anything.
                Ui.AnswerMessageBox("No");
                l_Form.Close();
                return l_bStillOpen;
            });
            Assert.Contains("The case field must be filled", l_strSeen);
            Assert.True(l_bOpen);
            // No row with this footprint may exist after the refused add.
            Assert.Equal(0, m_Program.Sql("SELECT * FROM `Case` WHERE `Allegro_PCB_Footprint`=@0", l_strFootprint).Rows.Count);
        }

        /// <summary>"Modify CASE" saves the case and copies its footprint into its part numbers</summary>
        [Fact]
        public void ModifyCaseUpdatesTheRowAndItsPartNumbers()
        {
            // The old footprint lets the check below show that both the case and its part number
            // changed.
            string l_strCase = NewCase("fpOld");
            string l_strPN = NewPN(l_strCase);
            Ui.Run(() =>
            {
                m_Main.m_ActTabCase.ModifyCase(l_strCase);
                AddInDataBase l_Form = FormAdd();
                Box(l_Form, "Allegro_PCB_Footprint").m_InputTextBox = "fpNew";
                Ui.AnswerMessageBox("OK");
                Ui.Click(l_Form, "Update");
            });
            Assert.Equal("fpNew", CaseField(l_strCase, "Allegro_PCB_Footprint"));
            // The update must also write the new footprint into the PCB_Footprint column of each
            // part number of that case.
            Assert.Equal("fpNew", m_Program.Sql("SELECT PCB_Footprint FROM PartNumber WHERE `Part Number`=@0", l_strPN).Rows[0][0].ToString());
        }

        /// <summary>"Delete CASE" deletes an unused case after Yes, and refuses a case a part number uses</summary>
        [Fact]
        public void DeleteCaseOnlyWhenNoPartNumberUsesIt()
        {
            // One case has no part number and one is used by a part number, to cover both branches
            // of "Delete CASE".
            string l_strFree = NewCase();
            string l_strUsed = NewCase();
            NewPN(l_strUsed);
            string l_strSeen = null;
            Ui.Run(() =>
            {
                // "Yes" confirms deletion of the unused case. It is queued before the first click
                // that asks for it.
                Ui.AnswerMessageBox("Yes");
                SelectInCaseTab(l_strFree);
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Delete CASE");
                SelectInCaseTab(l_strUsed);
                // The used case is not deleted. Instead an OK box reports how many part numbers
                // use it, here exactly one.
                Ui.AnswerMessageBox("OK", t => l_strSeen = t);
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Delete CASE");
            });
            Assert.Equal(0, m_Program.Sql("SELECT * FROM `Case` WHERE `Case`=@0", l_strFree).Rows.Count);
            Assert.Contains("This case is used by 1 PN", l_strSeen);
            // The refused case must still be present.
            Assert.Equal(1, m_Program.Sql("SELECT * FROM `Case` WHERE `Case`=@0", l_strUsed).Rows.Count);
        }

        /// <summary>"Show Case" opens the case read-only, its main button closing it</summary>
        [Fact]
        public void ViewCaseShowsTheCaseReadOnly()
        {
            string l_strCase = NewCase("fpView");
            var l_Shown = Ui.Run(() =>
            {
                SelectInCaseTab(l_strCase);
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Show Case (Dclic)");
                AddInDataBase l_Form = FormAdd();
                // In view mode every "..." picker button must be disabled, and the footprint box
                // shows the stored value.
                var l_Result = (l_Form.m_TCurrentMode, Box(l_Form, "Allegro_PCB_Footprint").m_InputTextBox,
                    Ui.Controls(l_Form).OfType<Button>().Where(b => b.Text == "...").All(b => !b.Enabled));
                Ui.Click(l_Form, "Close");
                // The count is read after "Close", and it must be zero.
                return (l_Result, Application.OpenForms.OfType<AddInDataBase>().Count());
            });
            Assert.Equal(AddInDataBase.TMode.view, l_Shown.l_Result.m_TCurrentMode);
            Assert.Equal("fpView", l_Shown.l_Result.Item2);
            Assert.True(l_Shown.l_Result.Item3);
            Assert.Equal(0, l_Shown.Item2);
        }

        /// <summary>"Datasheet" and "Image" open the case's stored files; "Datasheet" with no case listed opens nothing</summary>
        [Fact]
        public void DatasheetAndImageOpenTheStoredFiles()
        {
            string l_strCase = NewCase();
            int l_iFrom = StubLog().Length;
            Ui.Run(() =>
            {
                SelectInCaseTab(l_strCase);
                // Both clicks are logged as opened files, and their lines are checked after the
                // run.
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Datasheet");
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Image");
                // The "-none" suffix matches no case, so the list is empty when "Datasheet" is
                // clicked again.
                SelectInCaseTab(l_strCase + "-none");
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Datasheet");
            });
            Assert.Contains("sample_datasheet.pdf", StubLogLine(l_iFrom, "sample_datasheet.pdf"));
            // The image line must show it was opened through xdg-open.
            Assert.Contains("xdg-open", StubLogLine(l_iFrom, "soic8.gif"));
        }

        /// <summary>The clipboard buttons copy the selected case's name, image and comment</summary>
        [Fact]
        public void ClipboardButtonsCopyTheSelectedCase()
        {
            // The comment differs from the default so the clipboard check can tell it apart.
            string l_strCase = NewCase(x_strComment: "clip comment");
            var l_Copied = Ui.Run(() =>
            {
                SelectInCaseTab(l_strCase);
                // ToList forces each click and clipboard read to happen inside Ui.Run. A lazy
                // Select would only run after the UI run had returned.
                return new[] { "Clipboard Case", "Clipboard Image", "Clipboard Comment" }.Select(b =>
                {
                    Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, b);
                    return Clipboard.GetText();
                }).ToList();
            });
            // Every NewCase row stores c_strImage, so "Clipboard Image" must yield that path.
            Assert.Equal(new[] { l_strCase, c_strImage, "clip comment" }, l_Copied);
        }

        /// <summary>"Copy CASE" fills a new case from the selected one, saved under its new name</summary>
        [Fact]
        public void CopyCaseSavesACopyUnderTheNewName()
        {
            string l_strSource = NewCase("fpCopy");
            string l_strCopy = ProgramFixture.Unique("CPY");
            string l_strPlaceholder = Ui.Run(() =>
            {
                SelectInCaseTab(l_strSource);
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Copy CASE");
                AddInDataBase l_Form = FormAdd();
                // Captured before overwriting: a copy form must replace the source name with a
                // placeholder.
                string l_strName = Box(l_Form, "Case").m_InputTextBox;
                Box(l_Form, "Case").m_InputTextBox = l_strCopy;
                Ui.AnswerMessageBox("OK");
                Ui.Click(l_Form, "Add");
                return l_strName;
            });
            // The placeholder text "Case name there" is what the copy form puts in the Case box.
            Assert.Equal("Case name there", l_strPlaceholder);
            Assert.Equal("fpCopy", CaseField(l_strCopy, "Allegro_PCB_Footprint"));
            // The source row must keep its footprint after the copy is saved.
            Assert.Equal("fpCopy", CaseField(l_strSource, "Allegro_PCB_Footprint"));
        }

        /// <summary>"Allegro view..." starts the viewer on the case's footprint path</summary>
        [Fact]
        public void AllegroViewStartsTheViewerOnTheFootprint()
        {
            // The case gets a footprint path, which "Allegro view..." passes to the viewer.
            string l_strCase = NewCase(x_strPath: c_strFootprint);
            int l_iFrom = StubLog().Length;
            Ui.Run(() =>
            {
                SelectInCaseTab(l_strCase);
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Allegro view...");
            });
            // The logged command line wraps each argument in angle brackets, so the path must
            // appear as "<path>".
            Assert.Contains("<" + c_strFootprint + ">", StubLogLine(l_iFrom, "allegro_viewer"));
        }

        /// <summary>A case without footprint path says "Unknow path" and starts nothing</summary>
        [Fact]
        public void AllegroViewWithoutPathSaysUnknownPath()
        {
            // NewCase leaves Path empty by default, which is the case this test needs.
            string l_strCase = NewCase();
            string l_strSeen = null;
            Ui.Run(() =>
            {
                SelectInCaseTab(l_strCase);
                // The "Unknow path" box is answered OK. Its text is checked as spelled.
                Ui.AnswerMessageBox("OK", t => l_strSeen = t);
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Allegro view...");
            });
            Assert.Contains("Unknow path", l_strSeen);
        }
        #endregion

        #region Add / modify / view form
        /// <summary>In a modify form the key can be renamed, but not to a key that exists</summary>
        [Fact]
        public void ModifyRenamesTheKeyButRefusesAnExistingOne()
        {
            string l_strCase = NewCase("fpRen");
            string l_strOther = NewCase();
            string l_strNew = ProgramFixture.Unique("REN");
            string l_strSeen = null;
            Ui.Run(() =>
            {
                m_Main.m_ActTabCase.ModifyCase(l_strCase);
                AddInDataBase l_Form = FormAdd();
                // Renaming to a key that already exists must fail with a duplicate-key box, and
                // the form stays open.
                Box(l_Form, "Case").m_InputTextBox = l_strOther;
                Ui.AnswerMessageBox("OK", t => l_strSeen = t);
                Ui.Click(l_Form, "Update");
                // The second try, with a fresh key, renames the case, and the footprint moves with
                // it.
                Box(l_Form, "Case").m_InputTextBox = l_strNew;
                Ui.AnswerMessageBox("OK");
                Ui.Click(l_Form, "Update");
            });
            Assert.Contains("Duplicate primary key entry", l_strSeen);
            Assert.Equal("fpRen", CaseField(l_strNew, "Allegro_PCB_Footprint"));
            // After the rename the old key no longer exists.
            Assert.Equal(0, m_Program.Sql("SELECT * FROM `Case` WHERE `Case`=@0", l_strCase).Rows.Count);
            // The other case keeps NewCase's default footprint "fp", so the failed update did not
            // touch it.
            Assert.Equal("fp", CaseField(l_strOther, "Allegro_PCB_Footprint"));
        }

        /// <summary>Typing an existing key switches the form to update and fills it; a new key switches back</summary>
        [Fact]
        public void TypingAnExistingKeySwitchesToUpdate()
        {
            string l_strCase = NewCase("fpKey");
            var l_Seen = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.AddCase();
                AddInDataBase l_Form = FormAdd();
                Box(l_Form, "Case").m_InputTextBox = l_strCase;
                // ChangeMode is called directly after setting the key, so the test does not depend
                // on when typing would trigger it.
                l_Form.ChangeMode();
                // An existing key switches the form to update mode, fills the stored footprint and
                // relabels the main button "Update".
                var l_Existing = (l_Form.m_TCurrentMode, Box(l_Form, "Allegro_PCB_Footprint").m_InputTextBox, Ui.Find<Button>(l_Form, "m_BtnAddButton").Text);
                Box(l_Form, "Case").m_InputTextBox = ProgramFixture.Unique("NEWKEY");
                // A key not in the table switches back to insert mode, clears the footprint to ""
                // and relabels the button "Add".
                l_Form.ChangeMode();
                var l_New = (l_Form.m_TCurrentMode, Box(l_Form, "Allegro_PCB_Footprint").m_InputTextBox, Ui.Find<Button>(l_Form, "m_BtnAddButton").Text);
                // "No" to the save question lets the form close without writing either key.
                Ui.AnswerMessageBox("No");
                l_Form.Close();
                return (l_Existing, l_New);
            });
            Assert.Equal((AddInDataBase.TMode.update, "fpKey", "Update"), l_Seen.l_Existing);
            Assert.Equal((AddInDataBase.TMode.insert, "", "Add"), l_Seen.l_New);
        }

        /// <summary>"$Last" typed in a box becomes the column's highest value plus one</summary>
        [Fact]
        public void DollarLastBecomesTheNextValue()
        {
            // The "ZZZZZ" prefix makes this name sort high under string MAX. Unique's text after
            // its first four characters forms the numeric tail.
            m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", "ZZZZZ" + ProgramFixture.Unique("").Substring(4));
            // The expectation is built from whatever row is the current MAX, so older "ZZZZZ" rows
            // cannot break the test. Substring(5) drops the five-letter prefix and leaves the
            // digits.
            string l_strDigits = m_Program.Sql("SELECT MAX(`Case`) FROM `Case`").Rows[0][0].ToString().Substring(5);
            string l_strNext = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.AddCase();
                AddInDataBase l_Form = FormAdd();
                Box(l_Form, "Case").m_InputTextBox = "$Last";
                string l_strValue = Box(l_Form, "Case").m_InputTextBox;
                Ui.AnswerMessageBox("No");
                l_Form.Close();
                return l_strValue;
            });
            // The digits are incremented and padded back to their width: "ZZZZZ0041" would become
            // "ZZZZZ0042".
            Assert.Equal("ZZZZZ" + (int.Parse(l_strDigits) + 1).ToString().PadLeft(l_strDigits.Length, '0'), l_strNext);
        }

        /// <summary>Double-clicking a path box opens the file it names</summary>
        [Fact]
        public void DoubleClickOnAPathBoxOpensTheFile()
        {
            string l_strCase = NewCase(x_strPath: c_strFootprint);
            int l_iFrom = StubLog().Length;
            Ui.Run(() =>
            {
                m_Main.m_ActTabCase.ModifyCase(l_strCase);
                AddInDataBase l_Form = FormAdd();
                // The inner TextBox of the PDF field's SmartTextBox receives the double-click,
                // because the handler is on that control.
                TextBox l_TextBox = Ui.Controls(Box(l_Form, "PDF")).OfType<TextBox>().First();
                // OnMouseDoubleClick is protected, so it is reached by reflection on Control with
                // a left-button double-click at (1,1).
                typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(l_TextBox, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0) });
                l_Form.Close();
            });
            // The datasheet path stored by NewCase must have been opened through xdg-open.
            Assert.Contains("xdg-open", StubLogLine(l_iFrom, "sample_datasheet.pdf"));
        }

        /// <summary>The calendar button of the PCBA form shows a calendar whose picked day fills the date as yyyy-MM-dd</summary>
        [Fact]
        public void CalendarFillsTheDate()
        {
            string l_strJalvevik = "JALVEVIK" + ProgramFixture.Unique("").Substring(3) + "_01_01A";
            // The try/finally below removes this row even when an assertion fails.
            m_Program.Sql("INSERT INTO PCBAssembly (PCB) VALUES (@0)", l_strJalvevik);
            try
            {
                var l_Shown = Ui.Run(() =>
                {
                    // Filled inside the Ui.Dialogs call and returned afterwards, so the values
                    // leave both lambdas.
                    var l_Result = (false, "", false);
                    Ui.Dialogs(() =>
                    {
                        m_Main.m_ActTabPCBA.AddPCBA();
                        AddInDataBase l_Form = FormAdd();
                        MonthCalendar l_Calendar = Ui.Find<MonthCalendar>(l_Form, "m_CalendarDate Creation");
                        // Several buttons share the name m_AdditionalButton. The one with the
                        // calendar's TabIndex is the button that belongs to the date field.
                        Ui.Controls(l_Form).OfType<Button>().Where(b => b.Name == "m_AdditionalButton" && b.TabIndex == l_Calendar.TabIndex).First().PerformClick();
                        bool l_bShown = l_Calendar.Visible;
                        // OnDateSelected is protected. It is raised with a one-day range, as a
                        // pick of a single day would send it.
                        typeof(MonthCalendar).GetMethod("OnDateSelected", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(l_Calendar, new object[] { new DateRangeEventArgs(new DateTime(2021, 3, 7), new DateTime(2021, 3, 7)) });
                        // After the pick, the date box must read the day as yyyy-MM-dd and the
                        // calendar must be hidden again.
                        l_Result = (l_bShown, Box(l_Form, "Date Creation").m_InputTextBox, l_Calendar.Visible);
                        l_Form.Close();
                    });
                    return l_Result;
                });
                Assert.Equal((true, "2021-03-07", false), l_Shown);
            }
            finally
            {
                // Runs whether or not the assertion passed, so the row does not leak into other
                // tests.
                m_Program.Sql("DELETE FROM PCBAssembly WHERE PCB=@0", l_strJalvevik);
            }
        }

        /// <summary>Closing with unsaved changes asks; Cancel keeps the form, Yes saves</summary>
        [Fact]
        public void ClosingWithChangesAsksToSave()
        {
            string l_strCase = NewCase();
            string l_strSeen = null;
            bool l_bKept = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.ModifyCase(l_strCase);
                AddInDataBase l_Form = FormAdd();
                Box(l_Form, "Comment").m_InputTextBox = "saved on close";
                // "Cancel" to the save question must keep the form open. Its text is stored for
                // the check below.
                Ui.AnswerMessageBox("Cancel", t => l_strSeen = t);
                l_Form.Close();
                // Read right after the cancelled Close, while the form must still be among the
                // open forms.
                bool l_bOpen = Application.OpenForms.OfType<AddInDataBase>().Contains(l_Form);
                Ui.AnswerMessageBox("Yes");
                // The answers are queued before the second Close: "Yes" to save, then a click on
                // the only button of the one-button message box that follows the save.
                Ui.Answer<Form>(f => Ui.Controls(f).OfType<Button>().First().PerformClick(),
                    f => f.GetType().Name.Contains("MessageBox") && Ui.Controls(f).OfType<Button>().Count() == 1);
                // This second Close saves the comment and closes the form.
                l_Form.Close();
                return l_bOpen;
            });
            Assert.Contains("Save current Case ?", l_strSeen);
            Assert.True(l_bKept);
            // The typed comment must be in the database after the close.
            Assert.Equal("saved on close", CaseField(l_strCase, "Comment"));
        }
        #endregion

        #region Case view form and the extras of the case forms
        /// <summary>The view's datasheet, image and clipboard buttons use the case it shows</summary>
        [Fact]
        public void ViewButtonsUseTheShownCase()
        {
            string l_strCase = NewCase(x_strPath: c_strFootprint, x_strComment: "view comment");
            int l_iFrom = StubLog().Length;
            var l_Copied = Ui.Run(() =>
            {
                // A null opener list shows the case with no list to step through.
                m_Main.m_ActTabCase.ViewCase(l_strCase, null);
                AddInDataBase l_View = FormAdd();
                Ui.Click(l_View, "Datasheet");
                Ui.Click(l_View, "Image");
                // ToList makes the clicks and clipboard reads run before the view is closed and
                // before Ui.Run returns.
                var l_Result = new[] { "Clipboard comment", "Clipboard Image", "Clipboard Path", "Clipboard Case" }.Select(b =>
                {
                    Ui.Click(l_View, b);
                    return Clipboard.GetText();
                }).ToList();
                l_View.Close();
                return l_Result;
            });
            // The order matches the clicked buttons: comment, image path, footprint path, case
            // name.
            Assert.Equal(new[] { "view comment", c_strImage, c_strFootprint, l_strCase }, l_Copied);
            Assert.Contains("xdg-open", StubLogLine(l_iFrom, "sample_datasheet.pdf"));
            Assert.Contains("xdg-open", StubLogLine(l_iFrom, "soic8.gif"));
        }

        /// <summary>"Modify" on an open Case view opens that case, filled, for update</summary>
        [Fact]
        public void ViewModifyOpensTheCaseForUpdate()
        {
            string l_strCase = NewCase("fpViewModify");
            var l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.ViewCase(l_strCase, null);
                Ui.Click(FormAdd(), "Modify");
                var l_Result = (FormAdd().m_TCurrentMode, Box(FormAdd(), "Allegro_PCB_Footprint").m_InputTextBox);
                CloseAll<AddInDataBase>();
                return l_Result;
            });
            Assert.Equal((AddInDataBase.TMode.update, "fpViewModify"), l_Shown);
        }

        /// <summary>The view's Allegro buttons start the viewer and the editor on the footprint and its ALT_SYMBOLS file</summary>
        [Fact]
        public void ViewAllegroButtonsOpenTheFootprints()
        {
            // An ALT_SYMBOLS value is given so the two ALT buttons have a file to open.
            string l_strCase = NewCase(x_strPath: c_strFootprint, x_strAlt: "soic8");
            int l_iFrom = StubLog().Length;
            Ui.Run(() =>
            {
                m_Main.m_ActTabCase.ViewCase(l_strCase, null);
                AddInDataBase l_View = FormAdd();
                foreach (string l_strButton in new[] { "Allegro view...", "Allegro ALT view...", "Allegro Edit...", "Allegro ALT Edit..." })
                    Ui.Click(l_View, l_strButton);
                l_View.Close();
            });
            // Waits for the four started programs to write their log lines, because this check
            // counts lines instead of polling like StubLogLine.
            Thread.Sleep(1000);
            string[] l_astrStarted = StubLog().Skip(l_iFrom).ToArray();
            // The space before "allegro_viewer <" and before "allegro <" keeps the viewer and
            // editor lines apart. Each of the two program names must appear twice.
            Assert.Equal(2, l_astrStarted.Count(l => l.Contains(" allegro_viewer <") && l.Contains("soic8.dra")));
            Assert.Equal(2, l_astrStarted.Count(l => l.Contains(" allegro <") && l.Contains("soic8.dra")));
        }

        /// <summary>"Next >" and "First" on the view show the neighbouring cases of the opener list</summary>
        [Fact]
        public void ViewStepsThroughTheOpenerList()
        {
            string l_strPrefix = ProgramFixture.Unique("NX");
            foreach (string l_strSuffix in new[] { "A", "B", "C" })
                m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strPrefix + l_strSuffix);
            var l_Shown = Ui.Run(() =>
            {
                SelectInCaseTab(l_strPrefix + "*");
                // B is made the list's current row so "Next >" and "First" step from the middle.
                m_Main.m_MTabCase.m_SmartSqlList.GoToRowWithValue("Case", l_strPrefix + "B");
                // Passing the Case tab's list as the opener lets the view step through its rows.
                m_Main.m_ActTabCase.ViewCase(l_strPrefix + "B", m_Main.m_MTabCase.m_SmartSqlList);
                Ui.Click(FormAdd(), "Next >");
                string l_strNext = Box(FormAdd(), "Case").m_InputTextBox;
                Ui.Click(FormAdd(), "First");
                string l_strFirst = Box(FormAdd(), "Case").m_InputTextBox;
                // Stepping must reuse a single view, so exactly one add form is open.
                int l_iOpen = Application.OpenForms.OfType<AddInDataBase>().Count();
                CloseAll<AddInDataBase>();
                return (l_strNext, l_strFirst, l_iOpen);
            });
            Assert.Equal((l_strPrefix + "C", l_strPrefix + "A", 1), l_Shown);
        }

        /// <summary>"Show in case list ..." brings the Case tab forward on the form's case</summary>
        [Fact]
        public void ShowInCaseListSelectsTheCase()
        {
            string l_strPrefix = ProgramFixture.Unique("SL");
            foreach (string l_strSuffix in new[] { "A", "B" })
                m_Program.Sql("INSERT INTO `Case` (`Case`) VALUES (@0)", l_strPrefix + l_strSuffix);
            var l_Shown = Ui.Run(() =>
            {
                SelectInCaseTab(l_strPrefix + "*");
                // The PN tab is brought forward so the check below shows the button switching
                // tabs.
                m_Main.SetTabFocus("m_tabPN");
                m_Main.m_ActTabCase.ViewCase(l_strPrefix + "B", null);
                Ui.Click(FormAdd(), "Show in case list ...");
                CloseAll<AddInDataBase>();
                // The tab and selection are read after the view has closed.
                return (m_Main.m_tabControl.SelectedTab.Name, m_Main.m_MTabCase.GetSelectedValue("Case"));
            });
            Assert.Equal(("m_tabCase", l_strPrefix + "B"), l_Shown);
        }

        /// <summary>"Guess image path" on the modify form fills Image from the footprint (not saved until Update)</summary>
        [Fact]
        public void GuessImagePathFillsTheImageFromTheFootprint()
        {
            string l_strCase = NewCase("soic8");
            // Image is emptied to NULL so the guessed value cannot come from the stored row.
            m_Program.Sql("UPDATE `Case` SET `Image`=NULL WHERE `Case`=@0", l_strCase);
            string l_strGuessed = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.ModifyCase(l_strCase);
                AddInDataBase l_Form = FormAdd();
                // The guess is built from the footprint "soic8" and must equal c_strImage.
                Ui.Click(l_Form, "Guess image path");
                string l_strImage = Box(l_Form, "Image").m_InputTextBox;
                l_Form.Close();
                return l_strImage;
            });
            Assert.Equal(c_strImage, l_strGuessed);
            // NULL reads back as "" because DBNull's ToString is empty, which shows that nothing
            // was saved without Update.
            Assert.Equal("", CaseField(l_strCase, "Image"));
        }

        /// <summary>The case picture follows the "Image" path typed key after key</summary>
        [Fact]
        public void TypingTheImagePathShowsThePicture()
        {
            var l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.AddCase();
                AddInDataBase l_Form = FormAdd();
                PictureBox l_Picture = Ui.Controls(l_Form).OfType<PictureBox>().First();
                // Sets the box once per prefix, from the first character to the full path, as
                // typing would. Most prefixes name no file.
                for (int l_iLength = 1; l_iLength <= c_strImage.Length; l_iLength++)
                    Box(l_Form, "Image").m_InputTextBox = c_strImage.Substring(0, l_iLength);
                // Lets pending window messages run so the picture can finish loading before its
                // size is read.
                Application.DoEvents();
                var l_Result = l_Picture.Image?.Size;
                l_Form.Close();
                return l_Result;
            });
            // The loaded picture must have the size of the file read directly from disk.
            Assert.Equal(Image.FromFile(c_strImage).Size, l_Shown);
        }

        /// <summary>Double-clicking the case picture opens the image; a missing one says "Path not found"</summary>
        [Fact]
        public void DoubleClickOnThePictureOpensTheImage()
        {
            string l_strCase = NewCase();
            string l_strMissing = NewCase();
            // The C# literal sends 'L:\\nowhere.gif', which MySQL's default backslash escaping
            // stores as L:\nowhere.gif, a file that does not exist.
            m_Program.Sql("UPDATE `Case` SET `Image`='L:\\\\nowhere.gif' WHERE `Case`=@0", l_strMissing);
            int l_iFrom = StubLog().Length;
            string l_strSeen = null;
            Ui.Run(() =>
            {
                MethodInfo l_DoubleClick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
                m_Main.m_ActTabCase.ModifyCase(l_strCase);
                // The double-click goes to the first picture box of the newest add form, the one
                // showing the case.
                l_DoubleClick.Invoke(Ui.Controls(FormAdd()).OfType<PictureBox>().First(), new object[] { EventArgs.Empty });
                CloseAll<AddInDataBase>();
                m_Main.m_ActTabCase.ModifyCase(l_strMissing);
                // This answer is queued for the "Path not found" box raised by the missing file,
                // and its text is captured.
                Ui.AnswerMessageBox("OK", t => l_strSeen = t, 2);
                l_DoubleClick.Invoke(Ui.Controls(FormAdd()).OfType<PictureBox>().First(), new object[] { EventArgs.Empty });
                CloseAll<AddInDataBase>();
            });
            Assert.Contains("xdg-open", StubLogLine(l_iFrom, "soic8.gif"));
            Assert.Contains("Path not found", l_strSeen);
        }
        #endregion

        #region Search PN in PCBAs window
        /// <summary>A part number of a new case used on two new boards: R1, R2 on the first, R5 on the second</summary>
        private (string Case, string PN, string PCB1, string PCB2) NewPNOnTwoBoards()
        {
            // A footprint and comment are set so the search window's case labels can be checked.
            string l_strCase = NewCase("fpInfo", x_strComment: "info comment");
            string l_strPN = NewPN(l_strCase);
            string l_strPCB1 = ProgramFixture.Unique("PCBA"), l_strPCB2 = ProgramFixture.Unique("PCBB");
            // Both boards are inserted before their BOM rows refer to them.
            foreach (string l_strPCB in new[] { l_strPCB1, l_strPCB2 })
                m_Program.Sql("INSERT INTO PCBAssembly (PCB, Description) VALUES (@0, 'board')", l_strPCB);
            // R1 and R2 go on the first board and R5 on the second, all with the same part number:
            // three BOM rows.
            foreach (var l_Ref in new[] { (l_strPCB1, "R1"), (l_strPCB1, "R2"), (l_strPCB2, "R5") })
                m_Program.Sql("INSERT INTO BOM (PCB, `Part Reference`, `Part Number`, `Short Description`, Value) VALUES (@0, @1, @2, 'desc', '1k')", l_Ref.Item1, l_Ref.Item2, l_strPN);
            return (l_strCase, l_strPN, l_strPCB1, l_strPCB2);
        }

        /// <summary>The window lists the BOM rows of the part number and shows its case from the database</summary>
        [Fact]
        public void SearchPNinPCBAListsTheBomRowsAndTheCase()
        {
            var l_Data = NewPNOnTwoBoards();
            var l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActTabPN.SearchPNinPCBA(l_Data.PN, null);
                // Last is the newest open search window, the one just opened.
                SearchPNinPCBA l_Form = Application.OpenForms.OfType<SearchPNinPCBA>().Last();
                var l_Result = (l_Form.m_SmartSqlList.GetColumn("PCB").OrderBy(p => p).ToArray(), l_Form.m_strCurrentCase,
                    Ui.Find<Label>(l_Form, "m_lbPCBfpState").Text, Ui.Find<Label>(l_Form, "m_lbCommentState").Text);
                l_Form.Close();
                return l_Result;
            });
            // The board column is sorted before comparing: two rows for the first board and one
            // for the second.
            Assert.Equal(new[] { l_Data.PCB1, l_Data.PCB1, l_Data.PCB2 }, l_Shown.Item1);
            Assert.Equal((l_Data.Case, "fpInfo", "info comment"), (l_Shown.Item2, l_Shown.Item3, l_Shown.Item4));
        }

        /// <summary>The filter replaces the part-number restriction; "Condensed list" joins the references of a board</summary>
        [Fact]
        public void SearchPNinPCBAFiltersAndCondenses()
        {
            var l_Data = NewPNOnTwoBoards();
            var l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActTabPN.SearchPNinPCBA(l_Data.PN, null);
                SearchPNinPCBA l_Form = Application.OpenForms.OfType<SearchPNinPCBA>().Last();
                // The filter box narrows the rows to the first board, leaving its two references.
                Ui.Find<ManageFilter>(l_Form, "m_FilterPCB").SetValue("BOM", "PCB", l_Data.PCB1);
                string[] l_astrFiltered = l_Form.m_SmartSqlList.GetColumn("Part Reference");
                // The filter is cleared before condensing, so the condensed list covers both
                // boards.
                Ui.Find<ManageFilter>(l_Form, "m_FilterPCB").SetValue("BOM", "PCB", "");
                Ui.Click(l_Form, "Condensed list");
                string[] l_astrCondensed = l_Form.m_SmartSqlList.GetColumn("Part Reference");
                Ui.Click(l_Form, "View Detailled");
                int l_iDetailed = l_Form.m_SmartSqlList.m_iTotRow;
                l_Form.Close();
                return (l_astrFiltered, l_astrCondensed, l_iDetailed);
            });
            Assert.Equal(new[] { "R1", "R2" }, l_Shown.l_astrFiltered.OrderBy(r => r));
            // The condensed list has one row per board. The first board's row must hold both R1
            // and R2.
            Assert.Equal(2, l_Shown.l_astrCondensed.Length);
            Assert.Contains(l_Shown.l_astrCondensed, r => r.Contains("R1") && r.Contains("R2"));
            // Returning to the detailed list gives back all three BOM rows.
            Assert.Equal(3, l_Shown.l_iDetailed);
        }

        /// <summary>"Search back PN" reloads the window (list and case) for the part number selected in the PN tab</summary>
        [Fact]
        public void SearchBackTakesThePNOfThePNTab()
        {
            var l_Data = NewPNOnTwoBoards();
            string l_strOtherCase = NewCase();
            // no picture: Mono's picture box cannot start a load while the first one runs
            m_Program.Sql("UPDATE `Case` SET Image = '' WHERE `Case`=@0", l_strOtherCase);
            string l_strOther = NewPN(l_strOtherCase);
            // The second part number sits on the second board as C9, so reloading must show just
            // that reference.
            m_Program.Sql("INSERT INTO BOM (PCB, `Part Reference`, `Part Number`) VALUES (@0, 'C9', @1)", l_Data.PCB2, l_strOther);
            var l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActTabPN.SearchPNinPCBA(l_Data.PN, null);
                SearchPNinPCBA l_Form = Application.OpenForms.OfType<SearchPNinPCBA>().Last();
                // Selects the other part number in the PN tab's list, where "Search back PN" reads
                // it from.
                m_Main.m_MTabPN.m_Filter.SetValue("PartNumber", "Part Number", l_strOther);
                m_Main.m_MTabPN.GoTo1stRow();
                Ui.Click(l_Form, "Search back PN");
                var l_Result = (l_Form.m_strPartNumberSelected, l_Form.m_SmartSqlList.GetColumn("Part Reference"), l_Form.m_strCurrentCase);
                // The PN filter is cleared before leaving, for later tests.
                m_Main.m_MTabPN.m_Filter.SetValue("PartNumber", "Part Number", "");
                l_Form.Close();
                return l_Result;
            });
            Assert.Equal(l_strOther, l_Shown.Item1);
            Assert.Equal(new[] { "C9" }, l_Shown.Item2);
            Assert.Equal(l_strOtherCase, l_Shown.Item3);
        }

        /// <summary>The bottom buttons open the PN details and the BOM of the selected row</summary>
        [Fact]
        public void SearchPNinPCBAOpensPNPcbaAndBom()
        {
            var l_Data = NewPNOnTwoBoards();
            var l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActTabPN.SearchPNinPCBA(l_Data.PN, null);
                SearchPNinPCBA l_Form = Application.OpenForms.OfType<SearchPNinPCBA>().Last();
                // R5 lies on the second board, so the BOM button must open that board.
                l_Form.m_SmartSqlList.GoToRowWithValue("Part Reference", "R5");
                Ui.Click(l_Form, "View PN (crtl + Dclic)");
                string l_strDetails = Application.OpenForms.OfType<PNDetails>().Last().m_strPNSelected;
                Ui.Click(l_Form, "View BOM (shift + Dclic)");
                string l_strBom = Application.OpenForms.OfType<PCBADetails>().Last().m_PCBASelected;
                // The detail and BOM windows are closed before the search window, so none stays
                // open.
                CloseAll<PNDetails>();
                CloseAll<PCBADetails>();
                l_Form.Close();
                return (l_strDetails, l_strBom);
            });
            Assert.Equal(l_Data.PN, l_Shown.l_strDetails);
            Assert.Equal(l_Data.PCB2, l_Shown.l_strBom);
        }

        /// <summary>"View PCBA (Dclic)" shows the board of the selected row read-only</summary>
        [Fact]
        public void SearchPNinPCBAViewsThePcba()
        {
            var l_Data = NewPNOnTwoBoards();
            string l_strJalvevik = "JALVEVIK" + ProgramFixture.Unique("").Substring(3) + "_01_01A";
            m_Program.Sql("INSERT INTO PCBAssembly (PCB) VALUES (@0)", l_strJalvevik);
            // The project row is created only when absent, so repeated runs reuse one row.
            if (m_Program.Sql("SELECT ID FROM Projects WHERE Project='PCBA tests'").Rows.Count == 0)
                m_Program.Sql("INSERT INTO Projects (Project) VALUES ('PCBA tests')");
            // The second board is tied to that project before it is opened.
            m_Program.Sql("UPDATE PCBAssembly SET Project=(SELECT ID FROM Projects WHERE Project='PCBA tests') WHERE PCB=@0", l_Data.PCB2);
            try
            {
                var l_Shown = Ui.Run(() =>
                {
                    m_Main.m_ActTabPN.SearchPNinPCBA(l_Data.PN, null);
                    SearchPNinPCBA l_Form = Application.OpenForms.OfType<SearchPNinPCBA>().Last();
                    // R5's row belongs to the second board, which "View PCBA (Dclic)" must show in
                    // view mode.
                    l_Form.m_SmartSqlList.GoToRowWithValue("Part Reference", "R5");
                    Ui.Click(l_Form, "View PCBA (Dclic)");
                    var l_Result = (FormAdd().m_TCurrentMode, Box(FormAdd(), "PCB").m_InputTextBox);
                    CloseAll<AddInDataBase>();
                    l_Form.Close();
                    return l_Result;
                });
                Assert.Equal((AddInDataBase.TMode.view, l_Data.PCB2), l_Shown);
            }
            finally
            {
                // Runs whether or not the assertion passed.
                m_Program.Sql("DELETE FROM PCBAssembly WHERE PCB=@0", l_strJalvevik);
            }
        }

        /// <summary>"Next >" opens the window for the next PN of the opener list; the picture opens the case</summary>
        [Fact]
        public void SearchPNinPCBAStepsAndShowsTheCase()
        {
            var l_Data = NewPNOnTwoBoards();
            string l_strPrefix = l_Data.PN;
            // The next part number is the first one plus "Z", of the same case, so both match the
            // prefix filter.
            string l_strNext = l_strPrefix + "Z";
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Case`) VALUES (@0, @1)", l_strNext, l_Data.Case);
            var l_Shown = Ui.Run(() =>
            {
                m_Main.SetTabFocus("m_tabPN");
                // With the filter "<PN>*" the PN list holds both part numbers, the first one
                // before its "Z" sibling.
                m_Main.m_MTabPN.m_Filter.SetValue("PartNumber", "Part Number", l_strPrefix + "*");
                m_Main.m_MTabPN.GoTo1stRow();
                // Passing the PN tab's list as opener lets "Next >" step to its next row.
                m_Main.m_ActTabPN.SearchPNinPCBA(l_strPrefix, m_Main.m_MTabPN.m_SmartSqlList);
                Ui.Click(Application.OpenForms.OfType<SearchPNinPCBA>().Last(), "Next >");
                SearchPNinPCBA l_Form = Application.OpenForms.OfType<SearchPNinPCBA>().Last();
                string l_strShown = l_Form.m_strPartNumberSelected;
                // Stepping must leave a single search window open.
                int l_iOpen = Application.OpenForms.OfType<SearchPNinPCBA>().Count();
                // Double-clicking the case picture opens the case in an add form. The case name is
                // read from that form.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Ui.Find<PictureBox>(l_Form, "m_CasePicture"), new object[] { EventArgs.Empty });
                string l_strCase = Box(FormAdd(), "Case").m_InputTextBox;
                CloseAll<AddInDataBase>();
                CloseAll<SearchPNinPCBA>();
                m_Main.m_MTabPN.m_Filter.SetValue("PartNumber", "Part Number", "");
                return (l_strShown, l_iOpen, l_strCase);
            });
            Assert.Equal((l_strNext, 1, l_Data.Case), l_Shown);
        }
        #endregion

        #region Search case in PNs window
        /// <summary>"Search in PNs" shows the case's footprint and comment and the part numbers using it</summary>
        [Fact]
        public void SearchCaseInPNListsThePartNumbersOfTheCase()
        {
            string l_strCase = NewCase("fpSearch", x_strComment: "search comment");
            string[] l_astrPN = { NewPN(l_strCase), NewPN(l_strCase) };
            // A part number of another case is added so the window's list must leave it out.
            NewPN(NewCase());
            var l_Shown = Ui.Run(() =>
            {
                SelectInCaseTab(l_strCase);
                Ui.Click(m_Main.m_MTabCase.m_GBButtonArea, "Search in PNs (shift+Dclic)");
                SearchCaseInPN l_Form = Application.OpenForms.OfType<SearchCaseInPN>().Last();
                // The part numbers are sorted so only the set, not the list order, is compared.
                var l_Result = (l_Form.m_strCase, l_Form.m_strPCBfp, l_Form.m_strComment, l_Form.m_SqlListCase.GetColumn("Part Number").OrderBy(p => p).ToArray());
                l_Form.Close();
                return l_Result;
            });
            Assert.Equal((l_strCase, "fpSearch", "search comment"), (l_Shown.Item1, l_Shown.Item2, l_Shown.Item3));
            Assert.Equal(l_astrPN.OrderBy(p => p), l_Shown.Item4);
        }

        /// <summary>The buttons open the selected part number's details, copy it, and show the case</summary>
        [Fact]
        public void SearchCaseInPNButtonsActOnTheSelection()
        {
            string l_strCase = NewCase();
            string l_strPN = NewPN(l_strCase);
            var l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.SearchCaseInPN(l_strCase, null);
                SearchCaseInPN l_Form = Application.OpenForms.OfType<SearchCaseInPN>().Last();
                // Selects the only row so every button acts on this part number.
                l_Form.m_SqlListCase.GoTo1stRow();
                Ui.Click(l_Form, "View MPNS (Dclic)");
                string l_strDetails = Application.OpenForms.OfType<PNDetails>().Last().m_strPNSelected;
                CloseAll<PNDetails>();
                Ui.Click(l_Form, "Clipboard PN");
                string l_strClipPN = Clipboard.GetText();
                // NewPN gives each part number the short description "desc".
                Ui.Click(l_Form, "Clipboard Short Desc.");
                string l_strClipDesc = Clipboard.GetText();
                Ui.Click(l_Form, "Show Case (shift+Dclic)");
                var l_Case = (FormAdd().m_TCurrentMode, Box(FormAdd(), "Case").m_InputTextBox);
                CloseAll<AddInDataBase>();
                l_Form.Close();
                return (l_strDetails, l_strClipPN, l_strClipDesc, l_Case);
            });
            Assert.Equal((l_strPN, l_strPN, "desc"), (l_Shown.l_strDetails, l_Shown.l_strClipPN, l_Shown.l_strClipDesc));
            Assert.Equal((AddInDataBase.TMode.view, l_strCase), l_Shown.l_Case);
        }

        /// <summary>"View PN" shows the selected part number read-only, "Modify PN" opens it for update</summary>
        [Fact]
        public void SearchCaseInPNViewsAndModifiesThePN()
        {
            string l_strCase = NewCase();
            string l_strPN = NewPN(l_strCase);
            // The status columns are set before the part number is opened in view and update mode.
            m_Program.Sql("UPDATE PartNumber SET `ECAD Status`=1, `Multi-Source Status`=5 WHERE `Part Number`=@0", l_strPN);
            var l_Shown = Ui.Run(() =>
            {
                m_Main.m_ActTabCase.SearchCaseInPN(l_strCase, null);
                SearchCaseInPN l_Form = Application.OpenForms.OfType<SearchCaseInPN>().Last();
                l_Form.m_SqlListCase.GoTo1stRow();
                // Both tuples start as defaults and are filled inside Ui.Dialogs, then returned
                // together.
                var l_View = default((AddInDataBase.TMode, string));
                var l_Modify = l_View;
                Ui.Dialogs(() =>
                {
                    Ui.Click(l_Form, "View PN");
                    l_View = (FormAdd().m_TCurrentMode, Box(FormAdd(), "Part Number").m_InputTextBox);
                    CloseAll<AddInDataBase>();
                    Ui.Click(l_Form, "Modify PN (crtl+Dclic)");
                    l_Modify = (FormAdd().m_TCurrentMode, Box(FormAdd(), "Part Number").m_InputTextBox);
                    CloseAll<AddInDataBase>();
                    l_Form.Close();
                });
                return (l_View, l_Modify);
            });
            Assert.Equal((AddInDataBase.TMode.view, l_strPN), l_Shown.l_View);
            Assert.Equal((AddInDataBase.TMode.update, l_strPN), l_Shown.l_Modify);
        }

        /// <summary>"Next >" reopens the window for the next case of the opener list</summary>
        [Fact]
        public void SearchCaseInPNStepsThroughTheOpenerList()
        {
            string l_strPrefix = ProgramFixture.Unique("SC");
            // Each case gets its own footprint, so the shown footprint proves which case is
            // loaded.
            foreach (string l_strSuffix in new[] { "A", "B" })
                m_Program.Sql("INSERT INTO `Case` (`Case`, `Allegro_PCB_Footprint`) VALUES (@0, @1)", l_strPrefix + l_strSuffix, "fp" + l_strSuffix);
            var l_Shown = Ui.Run(() =>
            {
                SelectInCaseTab(l_strPrefix + "*");
                // The first row, A, is current, so "Next >" must move to B.
                m_Main.m_MTabCase.GoTo1stRow();
                m_Main.m_ActTabCase.SearchCaseInPN(l_strPrefix + "A", m_Main.m_MTabCase.m_SmartSqlList);
                Ui.Click(Application.OpenForms.OfType<SearchCaseInPN>().Last(), "Next >");
                SearchCaseInPN l_Form = Application.OpenForms.OfType<SearchCaseInPN>().Last();
                // After stepping there must still be just one search window, now showing B and its
                // footprint fpB.
                var l_Result = (l_Form.m_strCase, l_Form.m_strPCBfp, Application.OpenForms.OfType<SearchCaseInPN>().Count());
                CloseAll<SearchCaseInPN>();
                return l_Result;
            });
            Assert.Equal((l_strPrefix + "B", "fpB", 1), l_Shown);
        }
        #endregion

        #region Helpers
        /// <summary>The footprint and picture the stand-in drive L: holds</summary>
        private const string c_strFootprint = @"L:\PCB_lib\footprints\soic8.dra";
        /// <summary>
        /// Image.FromFile and the clipboard checks need this file to exist at this path.
        /// </summary>
        private const string c_strImage = @"L:\Datasheets\Packages\Images\soic8.gif";

        /// <summary>A new case row, its name unique</summary>
        private string NewCase(string x_strFootprint = "fp", string x_strPath = "", string x_strAlt = "", string x_strComment = "comment")
        {
            // Every case gets c_strImage and the sample datasheet PDF, so the image and datasheet
            // tests work on any NewCase row. Path and ALT_SYMBOLS default to "".
            string l_strCase = ProgramFixture.Unique("CS");
            m_Program.Sql("INSERT INTO `Case` (`Case`, `Allegro_PCB_Footprint`, `ALT_SYMBOLS`, `Comment`, `Path`, `Image`, `PDF`) VALUES (@0, @1, @2, @3, @4, @5, @6)",
                l_strCase, x_strFootprint, x_strAlt, x_strComment, x_strPath, c_strImage, @"L:\Datasheets\sample_datasheet.pdf");
            return l_strCase;
        }

        /// <summary>A new part number of that case</summary>
        private string NewPN(string x_strCase)
        {
            string l_strPN = ProgramFixture.Unique("PN");
            // A part type named after the part number is inserted first, because the part number
            // refers to it.
            m_Program.Sql("INSERT INTO PartType (`Part Type`) VALUES (@0)", l_strPN);
            // LAST_INSERT_ID() returns the id generated by the previous insert on the same MySQL
            // connection, so both statements must share one connection.
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Short Description`, `Case`, `Value`, `Part Type`) VALUES (@0, 'desc', @1, '1k', LAST_INSERT_ID())", l_strPN, x_strCase);
            return l_strPN;
        }

        /// <summary>
        /// Returns one column of the case row as text. A NULL value comes back as "". A missing
        /// case throws, because Rows[0] does not exist.
        /// </summary>
        private string CaseField(string x_strCase, string x_strField)
            => m_Program.Sql("SELECT `" + x_strField + "` FROM `Case` WHERE `Case`=@0", x_strCase).Rows[0][0].ToString();

        /// <summary>The box of that field in a form</summary>
        private static SmartTextBox Box(Control x_Form, string x_strField)
            => Ui.Controls(x_Form).OfType<SmartTextBox>().First(b => b.m_Params.Field == x_strField);

        /// <summary>The open add/modify/view form</summary>
        private static AddInDataBase FormAdd() => Application.OpenForms.OfType<AddInDataBase>().Last();

        /// <summary>Close every window of that type (on the window thread)</summary>
        private static void CloseAll<T>() where T : Form
        {
            // The list is copied first, because each Close removes a form from OpenForms while it
            // is being enumerated.
            foreach (T l_Form in Application.OpenForms.OfType<T>().ToList()) l_Form.Close();
        }

        /// <summary>Show only that case in the Case tab and select it</summary>
        private void SelectInCaseTab(string x_strCase)
        {
            m_Main.SetTabFocus("m_tabCase");
            // The value may be an exact name or a pattern ending in "*". Either way it replaces
            // the Case tab's filter.
            m_Main.m_MTabCase.m_Filter.SetValue("Case", "Case", x_strCase);
            m_Main.m_MTabCase.m_SmartSqlList.GoToRowWithValue("Case", x_strCase);
        }

        /// <summary>The lines the stand-ins recorded so far</summary>
        private static string[] StubLog()
        {
            // When the variable is unset, File.Exists(null) is false and the log reads as empty.
            string l_strLog = Environment.GetEnvironmentVariable("EPDB_STUB_LOG");
            return File.Exists(l_strLog) ? File.ReadAllLines(l_strLog) : new string[0];
        }

        /// <summary>The first line recorded after line x_iFrom that holds x_strWhat, waiting a little for the started program</summary>
        private static string StubLogLine(int x_iFrom, string x_strWhat)
        {
            // Up to 50 attempts, 100 ms apart (about 5 seconds), giving a started program time to
            // write its line.
            for (int i = 0; i < 50; i++)
            {
                string l_strLine = StubLog().Skip(x_iFrom).FirstOrDefault(l => l.Contains(x_strWhat));
                if (l_strLine != null) return l_strLine;
                Thread.Sleep(100);
            }
            // Returns "" instead of null when no line appeared, so the callers' Contains checks
            // fail with a message instead of throwing.
            return "";
        }
        #endregion
    }
}
