/*
 * Checks that writing a spreadsheet through ManageExcel obeys the ExportFile right of the
 * logged-in user. The test clears that right for the admin user in the database and reloads the
 * access rights. It then writes a two-row table, expects the access-denied box and a file still
 * empty, and finally restores the right.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tools;
using Tools.CustomMessage;
using Xunit;

namespace Tests
{
    /// <summary>Spreadsheets through Tools.ManageExcel and the Excel stand-in</summary>
    [Collection("Program")]
    public class ExcelTests
    {
        /// <summary>
        /// Shared with the other tests of the "Program" collection, so a change to the Users table
        /// stays visible to them until it is undone.
        /// </summary>
        private readonly ProgramFixture m_Program;
        public ExcelTests(ProgramFixture x_Program) { m_Program = x_Program; }

        /// <summary>Write a table of two part numbers into a new (empty) workbook, as the exports do</summary>
        private static void Write(string x_strFile)
        {
            DataTable l_Table = new DataTable();
            l_Table.Columns.Add("Part Number");
            l_Table.Columns.Add("Qty");
            l_Table.Rows.Add("PN-A", "3");
            l_Table.Rows.Add("PN-B", "5");
            // The file is created with zero bytes before Open, so a refused write leaves a length
            // of exactly 0, which the test checks at the end.
            File.WriteAllBytes(x_strFile, new byte[0]);
            ManageExcel l_Excel = new ManageExcel();
            l_Excel.Open(x_strFile);
            // Close sits in finally, so a throwing write does not leave the workbook open for the
            // next test.
            try
            {
                l_Excel.WriteDataTable(new[] { l_Table }, x_strFile, new float[] { 20, 8 }, new string[,] { { "PCBA", "JALVEVIK1_01_01A" } }, null,
                    new[] { "Part Number", "Qty" }, null, null, false, "", "", "", "");
            }
            finally { l_Excel.Close(); }
        }

        /// <summary>A user without the ExportFile right gets no file written, and is told so</summary>
        [Fact]
        public void WithoutTheExportFileRightNoFileIsWritten()
        {
            string l_strFile = Path.Combine(Path.GetTempPath(), ProgramFixture.Unique("excel") + ".xlsx");
            string l_strSeen = null;
            // The right is changed in the Users table directly; it only reaches the running
            // program through the ResetUserAccess call inside the run below.
            m_Program.Sql("UPDATE Users SET ExportFile = 0 WHERE Username = 'admin'");
            try
            {
                Ui.Run(() =>
                {
                    Global.ResetUserAccess(m_Program.m_Main.m_DVPELEC);
                    // Builds "title: label text" from the box and its m_lbText label, then clicks
                    // Ok; the final assertion compares against exactly that joined form.
                    Ui.Answer<MessageDetails>(d => { l_strSeen = d.Text + ": " + Ui.Find<Label>(d, "m_lbText").Text; Ui.Click(d, "Ok"); });
                    Write(l_strFile);
                });
            }
            finally
            {
                // Restored in finally so later tests in the collection keep the export right even
                // when the run throws.
                m_Program.Sql("UPDATE Users SET ExportFile = 1 WHERE Username = 'admin'");
                Ui.Run(() => Global.ResetUserAccess(m_Program.m_Main.m_DVPELEC));
            }
            Assert.Equal("Access denied: Sorry but you don't have the access for exporting a file", l_strSeen);
            Assert.Equal(0, new FileInfo(l_strFile).Length);
        }
    }
}
