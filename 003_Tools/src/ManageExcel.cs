/*
 * Wraps one Excel application, its workbook and that workbook's first worksheet. Open starts Excel
 * through COM, or loads ExcelStandIn.Application by name when that fails, and then opens the file.
 * GetAllData reads the used range into a DataTable. WriteDataTable lays out a title, a header and
 * data blocks, saves the workbook as .xlsx and can also export a PDF. Close quits Excel and
 * releases the COM objects. Open must run before any other call, because the three fields stay
 * null until then.
 */
using System;
using System.Data;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using CustomMessage = Tools.CustomMessage;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Tools
{
    public partial class ManageExcel
    {
        /// <summary>
        /// Set by Open and used by every other member; all three are null until Open has run.
        /// </summary>
        private Excel.Application m_Application;
        private Excel.Workbook m_WorkBook;
        private Excel.Worksheet m_WorkSheet;

        /// <summary>
        /// Queried from the sheet on every read, never cached. After a block is written, the next
        /// read returns the larger count, and WriteDataTable relies on this to place each block
        /// below the one before it.
        /// </summary>
        private int m_iTotRow { get { return m_WorkSheet.UsedRange.Rows.Count; } }
        private int m_iTotCol { get { return m_WorkSheet.UsedRange.Columns.Count; } }

        public ManageExcel()
        {
            m_Application = null;
            m_WorkBook = null;
            m_WorkSheet = null;
        }

        public void Open(string x_strPath)
        {
            try
            {
                // Mono has no COM, and creating the COM object there can abort the runtime instead of throwing.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    throw new PlatformNotSupportedException();
                // Creates Excel from its registered COM class ID. Any failure here, including the
                // Unix check above, falls through to the catch.
                m_Application = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            }
            catch
            {
                // No COM (Mono) or no Excel: the stand-in for Excel beside the program, loaded by name as it references Tools.
                m_Application = (Excel.Application)Activator.CreateInstance(Type.GetType("ExcelStandIn.Application, ExcelStandIn", true));
            }
            // With alerts off, Excel takes its default answer to prompts, such as replacing an
            // existing file on SaveAs, instead of waiting on a dialog.
            m_Application.DisplayAlerts = false;
            m_Application.Visible = true;
            m_WorkBook = m_Application.Workbooks.Open(x_strPath);

            // Sheets is 1-based, so this is the first worksheet; every read and write in the class
            // goes to it.
            m_WorkSheet = m_WorkBook.Sheets[1];
        }

        public void Close()
        {
            m_Application.Visible = false;
            m_WorkBook.Close();
            m_Application.Quit();
            // The stand-in holds no COM object
            if (!Marshal.IsComObject(m_Application))
            {
                return;
            }

            // The inner objects are released first, worksheet then workbook, and the application
            // last, after it has been told to quit.
            Marshal.ReleaseComObject(m_WorkSheet);
            Marshal.ReleaseComObject(m_WorkBook);
            Marshal.ReleaseComObject(m_Application);
        }

        public DataTable GetAllData()
        {
            DataTable Tbl = new DataTable();
            Utils.WaitCursor();
            int iColumn = m_iTotCol; int iRow = m_iTotRow;

            object[,] Data = new object[iRow, iColumn];
            // The bottom-right corner is a column letter plus a row number: 3 columns and 10 rows
            // give "C10", so the read covers A1:C10.
            string coordinates = ((char)('A' + iColumn - 1)).ToString() + iRow.ToString();

            // Value2 on a multi-cell range returns a 1-based object[,], so the preallocated array
            // is replaced and the loops below index from 1. Any empty cell comes back null and
            // is read as an empty string.
            Data = m_WorkSheet.get_Range("A1", coordinates).Value2;

            for (int C = 1; C <= iColumn; C++)
            {
                // The first sheet row becomes the column names, so a repeated header cell
                // fails when the column is added.
                Tbl.Columns.Add(Convert.ToString(Data[1, C]));
            }

            // Sheet row R lands in table row R - 2 and sheet column C in table column C - 1,
            // because row 1 supplied the column names and the DataTable is 0-based.
            for (int R = 2; R <= iRow; R++)
            {
                Tbl.Rows.Add();
                for (int C = 1; C <= iColumn; C++)
                {
                    Tbl.Rows[R - 2][C - 1] = Convert.ToString(Data[R, C]);
                }
            }

            Utils.DefaultCursor();
            return Tbl;
        }

        public void WriteDataTable(DataTable[] x_DataToWrite, string x_strPath, float[] x_fColumnWidth,
            string[,] x_strTitle, ExcelHeaderStyle[] x_StyleTitle,
            string[] x_strHeader, ExcelStyle x_StyleHeader, ExcelStyle x_StyleHeaderTable,
            bool x_bDuplicateToPDF, string x_strRightHeaderPDF, string x_strLeftHeaderPDF, string x_strRightFooterPDF, string x_strLeftFooterPDF)
        {
            Utils.WaitCursor();
            // Everything below, including the PDF, runs only when the current user's access allows
            // file export; otherwise the details of that access are shown instead.
            if (Global.UserAccess.ExportFile)
            {
                ExcelCell cell = new ExcelCell();
                //Change la largeur des colonnes
                ChangeColumnWidth(x_fColumnWidth);

                //Titre
                cell.ChangeCell("A1", ((char)('A' + (x_strTitle.GetLength(1) - 1))).ToString() + (x_strTitle.GetLength(0) + m_iTotRow).ToString());
                // The title range starts at A1 and ends at the column of the title array's last
                // column. Its bottom row is the title's row count plus the rows already used: a
                // 2x3 title on a sheet with 1 used row gives A1:C3. ExcelCell holds "A1" in Column
                // and "C3" in Row.
                m_WorkSheet.get_Range(cell.Column, cell.Row).Value2 = x_strTitle;
                if (x_StyleTitle != null)
                {
                    for (int i = 0; i < x_StyleTitle.Length; i++)
                    {
                        // ColumnIndex counts from 0 at column A, and each style covers rows 1 to
                        // the title's row count: index 2 with 3 title rows styles C1:C3.
                        ChangeStyle(((char)('A' + x_StyleTitle[i].ColumnIndex)).ToString() + "1",
                            ((char)('A' + x_StyleTitle[i].ColumnIndex)).ToString() + x_strTitle.GetLength(0).ToString(), x_StyleTitle[i].Style);
                    }
                }


                //Header
                cell.ChangeCell("A" + m_iTotRow.ToString(), ((char)('A' + (x_strHeader.Length - 1))).ToString() + m_iTotRow.ToString());
                // The header row is the used-row count read after the title has been written, and
                // it spans one column per header name, starting at A.
                m_WorkSheet.get_Range(cell.Column, cell.Row).Value2 = x_strHeader;
                if (x_StyleHeader != null)
                {
                    ChangeStyle(cell.Column, cell.Row, x_StyleHeader);
                }

                // Each table goes below whatever is already used, because m_iTotRow is read again
                // on every pass.
                for (int i = 0; i < x_DataToWrite.Length; i++)
                {
                    //Enregistrement des données dans un tableau de type string à 2 dimensions
                    string[,] StringData = new string[x_DataToWrite[i].Rows.Count, x_DataToWrite[i].Columns.Count];
                    // A table with more than 26 columns stops the whole export before any of its
                    // cells are written, since the end column is computed as a single character
                    // counted from A.
                    if (x_DataToWrite[i].Columns.Count > 26)
                    {
                        throw new Exception("Columns out of range");
                    }
                    for (int iRow = 0; iRow < x_DataToWrite[i].Rows.Count; iRow++)
                    {
                        for (int iColumn = 0; iColumn < x_DataToWrite[i].Columns.Count; iColumn++)
                        {
                            // Every value goes through ToString, so the sheet receives text only.
                            StringData[iRow, iColumn] = x_DataToWrite[i].Rows[iRow][iColumn].ToString();
                        }
                    }
                    //Header du tableau de données
                    cell.ChangeCell("A" + (m_iTotRow + 1).ToString(), ((char)('A' + m_iTotCol - 1)).ToString() + (m_iTotRow + 1).ToString());
                    // The target range has the table's own size and starts one row below the last
                    // used row. cell was set before this write, so it still points at that first
                    // row, across the used column count, and the header-table style lands there.
                    m_WorkSheet.get_Range("A" + (m_iTotRow + 1).ToString(), ((char)('A' + x_DataToWrite[i].Columns.Count - 1)).ToString() + (m_iTotRow + x_DataToWrite[i].Rows.Count).ToString()).Value2 = StringData;
                    //Style du header
                    if (x_StyleHeaderTable != null)
                    {
                        ChangeStyle(cell.Column, cell.Row, x_StyleHeaderTable);
                    }
                }
                //Bordure du tableau de données
                cell.ChangeCell("A" + (x_strTitle.GetLength(0) + 1).ToString(), ((char)('A' + m_iTotCol - 1)).ToString() + (m_iTotRow).ToString());
                // The border box starts under the title rows and reaches the last used row and
                // column, so it frames the header and every data table.
                SetBorder(cell.Column, cell.Row);


                // Saved in Open XML workbook format whatever extension the chosen path has. The
                // export is logged before any PDF is attempted.
                m_WorkBook.SaveAs(x_strPath, Excel.XlFileFormat.xlOpenXMLWorkbook);

                ManageLog.SetLog("Export excel file",
                    "Path:" + x_strPath,
                    "Ask for PDF:" + x_bDuplicateToPDF.ToString());

                if (x_bDuplicateToPDF)
                {
                    // Page layout for the PDF is A4 landscape, with text wrapped in the bordered
                    // range and the sheet fitted one page wide. Zoom must be false for the
                    // FitToPages settings to apply, and FitToPagesTall set to false lets the
                    // height run over as many pages as needed.
                    m_WorkSheet.PageSetup.Orientation = Excel.XlPageOrientation.xlLandscape;
                    m_WorkSheet.PageSetup.PaperSize = Excel.XlPaperSize.xlPaperA4;
                    m_WorkSheet.get_Range(cell.Column, cell.Row).WrapText = true;
                    m_WorkSheet.get_Range(cell.Column, cell.Row).Style.VerticalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    m_WorkSheet.PageSetup.FooterMargin = 10;
                    m_WorkSheet.PageSetup.HeaderMargin = 10;
                    m_WorkSheet.PageSetup.BottomMargin = 40;
                    m_WorkSheet.PageSetup.LeftMargin = 20;
                    m_WorkSheet.PageSetup.RightMargin = 20;
                    m_WorkSheet.PageSetup.TopMargin = 40;
                    m_WorkSheet.PageSetup.Zoom = false;
                    m_WorkSheet.PageSetup.FitToPagesWide = 1;
                    m_WorkSheet.PageSetup.FitToPagesTall = false;
                    m_WorkSheet.PageSetup.PrintGridlines = false;
                    m_WorkSheet.PageSetup.RightHeader = x_strRightHeaderPDF;
                    m_WorkSheet.PageSetup.LeftHeader = x_strLeftHeaderPDF;
                    m_WorkSheet.PageSetup.LeftFooter = x_strLeftFooterPDF;
                    m_WorkSheet.PageSetup.RightFooter = x_strRightFooterPDF;
                    try
                    {
                        // The PDF goes beside the workbook with the extension changed, so
                        // report.xlsx gives report.pdf, and it opens after publishing. A failure
                        // only shows a message, because the workbook has already been saved.
                        m_WorkBook.ExportAsFixedFormat(Excel.XlFixedFormatType.xlTypePDF, Path.ChangeExtension(x_strPath, ".pdf"),
                            Excel.XlFixedFormatQuality.xlQualityStandard, true, true, OpenAfterPublish: true);
                    }
                    catch
                    {
                        MessageBox.Show("Error while creating PDF\nCheck access permissions or if the file doesn't exist\nCreate PDF manually",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // The access description is split after each colon and at each comma: "A:1"
                // becomes "A:,1", which gives the lines "A:" and "1".
                CustomMessage.MessageDetails.Show("Access denied",
                    "Sorry but you don't have the access for exporting a file",
                    Global.UserAccess.ToString().Replace(":", ":,").Split(','),
                    MessageBoxIcon.Error, false);
            }
            Utils.DefaultCursor();
        }

        private void ChangeColumnWidth(float[] x_fColumnWidth)
        {
            for (int i = 0; i < x_fColumnWidth.Length; i++)
            {
                // Entry i sets sheet column i + 1, since Columns is 1-based; columns beyond the
                // array keep their width.
                m_WorkSheet.Columns[i + 1].ColumnWidth = x_fColumnWidth[i];
            }
        }

        private void ChangeStyle(string x_strCell1, string x_strCell2, ExcelStyle x_Style)
        {
            // A null style leaves the range unchanged.
            if(x_Style != null)
            {
                m_WorkSheet.get_Range(x_strCell1, x_strCell2).Font.Bold = x_Style.Bold;
                m_WorkSheet.get_Range(x_strCell1, x_strCell2).Font.Italic = x_Style.Italic;
                // ColorTranslator.ToOle gives the integer color form that Excel's Color properties
                // take.
                m_WorkSheet.get_Range(x_strCell1, x_strCell2).Font.Color = ColorTranslator.ToOle(x_Style.TextColor);
                // Transparent means no fill, so the cell interior is left as it is.
                if (x_Style.UnderlineTextColor != Color.Transparent)
                    m_WorkSheet.get_Range(x_strCell1, x_strCell2).Interior.Color = ColorTranslator.ToOle(x_Style.UnderlineTextColor);
            }
        }

        /// <summary>
        /// Draws thin continuous lines on every member of XlBordersIndex: the four outer edges and
        /// the inner lines of the range.
        /// </summary>
        private void SetBorder(string x_strCell1, string x_strCell2)
        {
            foreach (Excel.XlBordersIndex l_Index in Enum.GetValues(typeof(Excel.XlBordersIndex)))
            {
                m_WorkSheet.get_Range(x_strCell1, x_strCell2).Borders[l_Index].LineStyle = Excel.XlLineStyle.xlContinuous;
                m_WorkSheet.get_Range(x_strCell1, x_strCell2).Borders[l_Index].Weight = Excel.XlBorderWeight.xlThin;
            }
        }
    }

    /// <summary>
    /// Holds a pair of cell addresses: Column carries the first corner and Row the second, and they
    /// are passed to get_Range in that order.
    /// </summary>
    class ExcelCell
    {
        public string Column { get; set; }
        public string Row { get; set; }

        public void ChangeCell(string x_strCol, string x_strRow)
        {
            Column = x_strCol;
            Row = x_strRow;
        }
    }
}
