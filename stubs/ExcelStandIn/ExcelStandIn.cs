// A stand-in for Microsoft Excel, for machines that have no Excel or no COM (Mono).
// Tools.ManageExcel.Open starts Excel by COM and, where that fails, loads ExcelStandIn.Application by
// name. It implements the interop interfaces declared in Tools (Microsoft/Office/Interop/Excel/Office.cs)
// over EPPlus 4.5.3.3: it opens and saves real .xlsx files (an empty, 0-byte file opens as an empty
// workbook, as in Excel), keeps cell values, column widths, fonts, fills and borders, and gives
// UsedRange from the cells written.
// What it does not do: the PDF export (ExportAsFixedFormat) is Excel's renderer, and this stand-in
// renders nothing: it writes no PDF, and page setup, wrap and alignment (set only for that export)
// are merely kept. It reads no old binary .xls. Only the members that ManageExcel calls do real work.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    /// <summary>
    /// Excel itself. Visible and DisplayAlerts are kept only: there is no window and no prompt.
    /// </summary>
    public class Application : Excel.Application
    {
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        public Excel.Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    class Workbooks : Excel.Workbooks
    {
        public Excel.Workbook Open(string Filename) { return new Workbook(Filename); }
    }

    class Workbook : Excel.Workbook
    {
        private readonly ExcelPackage m_Package;

        /// <summary>
        /// A missing file throws (FileInfo.Length), as in Excel. A new workbook gets one sheet.
        /// </summary>
        public Workbook(string x_strPath)
        {
            FileInfo l_File = new FileInfo(x_strPath);
            m_Package = (l_File.Length == 0) ? new ExcelPackage() : new ExcelPackage(l_File);
            if (m_Package.Workbook.Worksheets.Count == 0)
                m_Package.Workbook.Worksheets.Add("Sheet1");
        }

        public Excel.Sheets Sheets { get { return new Sheets(m_Package.Workbook); } }

        /// <summary>
        /// Closes without saving, as Excel does with DisplayAlerts off.
        /// </summary>
        public void Close() { m_Package.Dispose(); }

        /// <summary>
        /// Always written as .xlsx (FileFormat xlOpenXMLWorkbook, the only one used).
        /// </summary>
        public void SaveAs(object Filename, object FileFormat) { m_Package.SaveAs(new FileInfo((string)Filename)); }

        /// <summary>
        /// Excel's PDF renderer: not done here, no PDF is written.
        /// </summary>
        public void ExportAsFixedFormat(Excel.XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish) { }
    }

    class Sheets : Excel.Sheets
    {
        private readonly ExcelWorkbook m_Workbook;
        public Sheets(ExcelWorkbook x_Workbook) { m_Workbook = x_Workbook; }

        /// <summary>
        /// 1-based, as in Excel (EPPlus 4 counts its sheets from 1 too).
        /// </summary>
        public Excel.Worksheet this[object Index] { get { return new Worksheet(m_Workbook.Worksheets[Convert.ToInt32(Index)]); } }
    }

    class Worksheet : Excel.Worksheet
    {
        private readonly ExcelWorksheet m_Sheet;
        public Worksheet(ExcelWorksheet x_Sheet) { m_Sheet = x_Sheet; }

        /// <summary>
        /// The block from the first to the last cell holding a value or a format; A1 on an empty
        /// sheet, as in Excel.
        /// </summary>
        public Excel.Range UsedRange
        {
            get
            {
                ExcelAddressBase l_Used = m_Sheet.Dimension ?? new ExcelAddressBase(1, 1, 1, 1);
                return new Range(m_Sheet, l_Used.Start.Row, l_Used.Start.Column, l_Used.End.Row, l_Used.End.Column);
            }
        }

        /// <summary>
        /// The block between two corner addresses, in either order.
        /// </summary>
        public Excel.Range get_Range(object Cell1, object Cell2)
        {
            ExcelAddressBase l_Address1 = new ExcelAddressBase((string)Cell1);
            ExcelAddressBase l_Address2 = new ExcelAddressBase((Cell2 as string) ?? (string)Cell1);
            return new Range(m_Sheet, Math.Min(l_Address1.Start.Row, l_Address2.Start.Row), Math.Min(l_Address1.Start.Column, l_Address2.Start.Column),
                Math.Max(l_Address1.End.Row, l_Address2.End.Row), Math.Max(l_Address1.End.Column, l_Address2.End.Column));
        }

        public Excel.Range Columns { get { return new Range(m_Sheet, 1, 1, ExcelPackage.MaxRows, ExcelPackage.MaxColumns, 'C'); } }

        public Excel.PageSetup PageSetup { get; } = new PageSetup();
    }

    class Range : Excel.Range
    {
        private readonly ExcelWorksheet m_Sheet;
        private readonly int m_iRow1, m_iCol1, m_iRow2, m_iCol2;
        /// <summary>' ' for a block of cells, 'R' for its rows (Rows), 'C' for its columns (Columns).</summary>
        private readonly char m_cSet;

        public Range(ExcelWorksheet x_Sheet, int x_iRow1, int x_iCol1, int x_iRow2, int x_iCol2, char x_cSet = ' ')
        {
            m_Sheet = x_Sheet;
            m_iRow1 = x_iRow1;
            m_iCol1 = x_iCol1;
            m_iRow2 = x_iRow2;
            m_iCol2 = x_iCol2;
            m_cSet = x_cSet;
        }

        private ExcelRange Cells { get { return m_Sheet.Cells[m_iRow1, m_iCol1, m_iRow2, m_iCol2]; } }

        public Excel.Range Rows { get { return new Range(m_Sheet, m_iRow1, m_iCol1, m_iRow2, m_iCol2, 'R'); } }
        public Excel.Range Columns { get { return new Range(m_Sheet, m_iRow1, m_iCol1, m_iRow2, m_iCol2, 'C'); } }

        public int Count
        {
            get
            {
                int l_iRows = m_iRow2 - m_iRow1 + 1, l_iCols = m_iCol2 - m_iCol1 + 1;
                return (m_cSet == 'R') ? l_iRows : (m_cSet == 'C') ? l_iCols : l_iRows * l_iCols;
            }
        }

        /// <summary>
        /// Read: one cell gives its value, several give a 1-based object[,]; empty cells are null and
        /// dates are OLE dates (doubles), as Excel's Value2. Written: a value fills every cell; an
        /// array fills the block cell by cell, a 1D array being one row. As in Excel, an array with
        /// one row (or column) repeats over the block, and cells past the array get #N/A (here as text).
        /// </summary>
        public dynamic Value2
        {
            get
            {
                if (m_iRow1 == m_iRow2 && m_iCol1 == m_iCol2)
                    return CellValue(m_iRow1, m_iCol1);
                object[,] l_Data = (object[,])Array.CreateInstance(typeof(object), new int[] { m_iRow2 - m_iRow1 + 1, m_iCol2 - m_iCol1 + 1 }, new int[] { 1, 1 });
                for (int R = m_iRow1; R <= m_iRow2; R++)
                    for (int C = m_iCol1; C <= m_iCol2; C++)
                        l_Data[R - m_iRow1 + 1, C - m_iCol1 + 1] = CellValue(R, C);
                return l_Data;
            }
            set
            {
                object l_Value = value;
                for (int R = m_iRow1; R <= m_iRow2; R++)
                    for (int C = m_iCol1; C <= m_iCol2; C++)
                        m_Sheet.SetValue(R, C, (l_Value is Array) ? ArrayItem((Array)l_Value, R - m_iRow1, C - m_iCol1) : l_Value);
            }
        }

        private object CellValue(int x_iRow, int x_iCol)
        {
            object l_Value = m_Sheet.GetValue(x_iRow, x_iCol);
            return (l_Value is DateTime) ? ((DateTime)l_Value).ToOADate() : l_Value;
        }

        private static object ArrayItem(Array x_Array, int x_iRow, int x_iCol)
        {
            int l_iRows = (x_Array.Rank == 1) ? 1 : x_Array.GetLength(0);
            int l_iCols = x_Array.GetLength(x_Array.Rank - 1);
            if (l_iRows == 1) x_iRow = 0;
            if (l_iCols == 1) x_iCol = 0;
            if (x_iRow >= l_iRows || x_iCol >= l_iCols)
                return "#N/A";
            return (x_Array.Rank == 1) ? x_Array.GetValue(x_Array.GetLowerBound(0) + x_iCol)
                : x_Array.GetValue(x_Array.GetLowerBound(0) + x_iRow, x_Array.GetLowerBound(1) + x_iCol);
        }

        public object WrapText
        {
            get { return Cells.Style.WrapText; }
            set { Cells.Style.WrapText = Convert.ToBoolean(value); }
        }

        public Excel.Style Style { get { return new Style(Cells); } }
        public Excel.Font Font { get { return new Font(Cells); } }
        public Excel.Interior Interior { get { return new Interior(Cells); } }
        public Excel.Borders Borders { get { return new Borders(m_Sheet, m_iRow1, m_iCol1, m_iRow2, m_iCol2); } }

        /// <summary>
        /// Only as ManageExcel uses it: on Columns, [i] is the i-th column.
        /// </summary>
        public Excel.Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                if (m_cSet != 'C')
                    throw new NotImplementedException();
                int l_iCol = m_iCol1 + Convert.ToInt32(RowIndex) - 1;
                return new Range(m_Sheet, m_iRow1, l_iCol, m_iRow2, l_iCol, 'C');
            }
        }

        /// <summary>
        /// In characters, as in Excel; set on every column of the range.
        /// </summary>
        public object ColumnWidth
        {
            get { return m_Sheet.Column(m_iCol1).Width; }
            set
            {
                for (int C = m_iCol1; C <= m_iCol2; C++)
                    m_Sheet.Column(C).Width = Convert.ToDouble(value);
            }
        }
    }

    /// <summary>
    /// Excel changes the named style of the range here; the stand-in sets the range's own cells.
    /// </summary>
    class Style : Excel.Style
    {
        private readonly ExcelRange m_Cells;
        public Style(ExcelRange x_Cells) { m_Cells = x_Cells; }

        public object VerticalAlignment
        {
            get { throw new NotImplementedException(); }
            set { m_Cells.Style.VerticalAlignment = (Convert.ToInt32(value) == (int)Excel.XlHAlign.xlHAlignCenter) ? ExcelVerticalAlignment.Center : ExcelVerticalAlignment.Bottom; }
        }
    }

    /// <summary>
    /// Colors come and go as OLE colors (ColorTranslator.ToOle), as in Excel.
    /// </summary>
    class Font : Excel.Font
    {
        private readonly ExcelRange m_Cells;
        public Font(ExcelRange x_Cells) { m_Cells = x_Cells; }

        public object Bold { get { return m_Cells.Style.Font.Bold; } set { m_Cells.Style.Font.Bold = Convert.ToBoolean(value); } }
        public object Italic { get { return m_Cells.Style.Font.Italic; } set { m_Cells.Style.Font.Italic = Convert.ToBoolean(value); } }
        public object Color
        {
            get { throw new NotImplementedException(); }
            set { m_Cells.Style.Font.Color.SetColor(ColorTranslator.FromOle(Convert.ToInt32(value))); }
        }
    }

    class Interior : Excel.Interior
    {
        private readonly ExcelRange m_Cells;
        public Interior(ExcelRange x_Cells) { m_Cells = x_Cells; }

        public object Color
        {
            get { throw new NotImplementedException(); }
            set
            {
                m_Cells.Style.Fill.PatternType = ExcelFillStyle.Solid;
                m_Cells.Style.Fill.BackgroundColor.SetColor(ColorTranslator.FromOle(Convert.ToInt32(value)));
            }
        }
    }

    class Borders : Excel.Borders
    {
        private readonly ExcelWorksheet m_Sheet;
        private readonly int m_iRow1, m_iCol1, m_iRow2, m_iCol2;

        public Borders(ExcelWorksheet x_Sheet, int x_iRow1, int x_iCol1, int x_iRow2, int x_iCol2)
        {
            m_Sheet = x_Sheet;
            m_iRow1 = x_iRow1;
            m_iCol1 = x_iCol1;
            m_iRow2 = x_iRow2;
            m_iCol2 = x_iCol2;
        }

        public Excel.Border this[Excel.XlBordersIndex Index] { get { return new Border(this, Index); } }

        public IEnumerator GetEnumerator() { throw new NotImplementedException(); }

        /// <summary>
        /// Draws one line of the range. An inner line is drawn as the right (or bottom) side of the
        /// cells before it; a range of one column (or row) has no inner vertical (or horizontal) line.
        /// </summary>
        internal void Draw(Excel.XlBordersIndex x_Index, ExcelBorderStyle x_Style)
        {
            switch (x_Index)
            {
                case Excel.XlBordersIndex.xlEdgeLeft: m_Sheet.Cells[m_iRow1, m_iCol1, m_iRow2, m_iCol1].Style.Border.Left.Style = x_Style; break;
                case Excel.XlBordersIndex.xlEdgeTop: m_Sheet.Cells[m_iRow1, m_iCol1, m_iRow1, m_iCol2].Style.Border.Top.Style = x_Style; break;
                case Excel.XlBordersIndex.xlEdgeBottom: m_Sheet.Cells[m_iRow2, m_iCol1, m_iRow2, m_iCol2].Style.Border.Bottom.Style = x_Style; break;
                case Excel.XlBordersIndex.xlEdgeRight: m_Sheet.Cells[m_iRow1, m_iCol2, m_iRow2, m_iCol2].Style.Border.Right.Style = x_Style; break;
                case Excel.XlBordersIndex.xlInsideVertical:
                    if (m_iCol2 > m_iCol1) m_Sheet.Cells[m_iRow1, m_iCol1, m_iRow2, m_iCol2 - 1].Style.Border.Right.Style = x_Style;
                    break;
                case Excel.XlBordersIndex.xlInsideHorizontal:
                    if (m_iRow2 > m_iRow1) m_Sheet.Cells[m_iRow1, m_iCol1, m_iRow2 - 1, m_iCol2].Style.Border.Bottom.Style = x_Style;
                    break;
            }
        }
    }

    /// <summary>
    /// A line is drawn again each time LineStyle or Weight is set: xlLineStyleNone (-4142) removes
    /// it, any other style draws it thin and solid (the only weight the program asks for).
    /// </summary>
    class Border : Excel.Border
    {
        private readonly Borders m_Borders;
        private readonly Excel.XlBordersIndex m_Index;
        private object m_LineStyle;
        private object m_Weight;

        public Border(Borders x_Borders, Excel.XlBordersIndex x_Index) { m_Borders = x_Borders; m_Index = x_Index; }

        public object LineStyle { get { return m_LineStyle; } set { m_LineStyle = value; Draw(); } }
        public object Weight { get { return m_Weight; } set { m_Weight = value; Draw(); } }

        private void Draw()
        {
            bool l_bNone = m_LineStyle != null && Convert.ToInt32(m_LineStyle) == -4142;
            m_Borders.Draw(m_Index, l_bNone ? ExcelBorderStyle.None : ExcelBorderStyle.Thin);
        }
    }

    /// <summary>
    /// Kept only, for the PDF export this stand-in does not render.
    /// </summary>
    class PageSetup : Excel.PageSetup
    {
        public Excel.XlPageOrientation Orientation { get; set; }
        public Excel.XlPaperSize PaperSize { get; set; }
        public double FooterMargin { get; set; }
        public double HeaderMargin { get; set; }
        public double BottomMargin { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public object Zoom { get; set; }
        public object FitToPagesWide { get; set; }
        public object FitToPagesTall { get; set; }
        public bool PrintGridlines { get; set; }
        public string RightHeader { get; set; }
        public string LeftHeader { get; set; }
        public string LeftFooter { get; set; }
        public string RightFooter { get; set; }
    }
}
