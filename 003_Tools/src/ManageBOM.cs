/*
 * Moves bill-of-materials rows between Excel workbooks and the database's "BOM" table for one PCB.
 * ImportBOM has the user pick a workbook and checks its column names against the BOM fields. It
 * then drops rows whose part number is unknown and compares the remaining rows with PartNumber
 * data and fixed "Column=Value" rules. It inserts the rows only when no error was counted, and
 * records the outcome on the PCBAssembly row. ExportBOM builds one small table per BOM row through
 * CreateDataTableExcel, whose columns come from InitHeaderText, and writes two workbooks. Both
 * paths write a plain-text report assembled from NewLineToByte byte lines next to the chosen file.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Tools
{
    /// <summary>
    /// Wraps the import and export of one PCB's bill of materials, together with their text reports
    /// and user dialogs.
    /// </summary>
    public class ManageBOM
    {
        /// <summary>
        /// ImportBOM, ExportBOM and CreateDataTableExcel all query through this connection, and
        /// only the ManageDataBase constructor sets it.
        /// </summary>
        public ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Builds the SQL text for the inserts, updates and multi-table selects that are sent
        /// through m_ConnectedDataBase.
        /// </summary>
        private MySQLRequestCreator m_RequestCreator;
        /// <summary>
        /// Looks up single PCBA and part-number values, and checks whether a part number exists. It
        /// is created only by the ManageDataBase constructor.
        /// </summary>
        private RequestSimplifier m_RequestSimplifier;
        /// <summary>
        /// Orders export tables for InitHeaderText. Like m_RequestSimplifier, it is created only
        /// when a database is passed in.
        /// </summary>
        private ManageDataTable m_ManageDataTable;

        /// <summary>
        /// Sets up only the request creator. The database, simplifier and table helper stay null,
        /// so the import and export methods depend on the ManageDataBase constructor instead.
        /// </summary>
        public ManageBOM()
        {
            m_RequestCreator = new MySQLRequestCreator();
        }

        /// <summary>
        /// Uses the caller's request creator and leaves every database-backed helper null.
        /// </summary>
        public ManageBOM(
            MySQLRequestCreator x_RequestCreator)
        {
            m_RequestCreator = x_RequestCreator;
        }

        /// <summary>
        /// The only constructor that sets every helper ImportBOM and ExportBOM use. The simplifier
        /// and table helper share the same database connection.
        /// </summary>
        public ManageBOM(
            ManageDataBase x_DataBase)
        {
            m_ConnectedDataBase = x_DataBase;
            m_RequestCreator = new MySQLRequestCreator();
            m_RequestSimplifier = new RequestSimplifier(
                m_ConnectedDataBase);
            m_ManageDataTable = new ManageDataTable(
                m_ConnectedDataBase);
        }

        /// <summary>
        /// Returns Error when any error was counted, Warning when only warnings were counted, and
        /// NoError otherwise. It also returns NoError when the user cancels the file dialog, in
        /// which case nothing is read, written or reported.
        /// </summary>
        public ErrorType ImportBOM(
            string x_strPCB,
            ImportBomParameters x_ParamsBOM)
        {
            // The result stays NoError until the final tally after the report has been written.
            ErrorType m_ErrorTypeFunction = ErrorType.NoError;
            string m_strFilePath = "";
            string m_strFileDirectory = "";
            List<byte> m_lsReport = new List<byte>();
            string m_strWrongPN = "";
            // Stays null when the workbook could not be read or its columns did not match. The
            // report then prints 0 for every counted value.
            int[] m_arrCountPn = null;
            int m_nCptError = 0;
            int m_nCptWarning = 0;
            List<string> m_lsDisorder = new List<string>();
            // Holds one message list per "Column=Value" rule, so index j matches CheckValues[j]
            // both here and in the report section for that rule.
            List<string>[] m_lsWrongValue =
                new List<string>[x_ParamsBOM.CheckValues.Length];
            for (int i = 0; i < m_lsWrongValue.Length; i++)
                m_lsWrongValue[i] = new List<string>();
            List<string> m_lsCountValues = new List<string>();
            // Flattens the count entries so that each '|'-separated value is listed on its own.
            // For example, entries "R|C" and "L" give R, C and L. A row whose Value is in this
            // list skips the PartNumber field comparison.
            for (int i = 0; i < x_ParamsBOM.CountValues.Length; i++)
                if (x_ParamsBOM.CountValues[i].Contains('|'))
                    m_lsCountValues.AddRange(
                        x_ParamsBOM.CountValues[i].Split('|'));
                else
                    m_lsCountValues.Add(x_ParamsBOM.CountValues[i]);
            string m_strCurrentPn = "";
            bool m_bErrorRecord = false;
            DataTable m_ExcelTable = new DataTable();
            OpenFileDialog m_ExcelOFD = new OpenFileDialog();
            ManageExcel m_ManageExcel = new ManageExcel();
            // The file dialog opens in the PCBA's stored "Path" and falls back to the V: drive
            // root when that folder does not exist.
            m_strFileDirectory = 
                m_RequestSimplifier.DataPCBA(
                    x_strPCB,
                    "Path");
            if (!Directory.Exists(
                m_strFileDirectory))
                m_strFileDirectory = @"V:\";
            m_ExcelOFD.InitialDirectory = 
                m_strFileDirectory;
            m_ExcelOFD.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
            // All reading, checking, inserting and reporting happens only after the user confirms
            // a file.
            if (m_ExcelOFD.ShowDialog() == DialogResult.OK)
            {
                m_strFilePath = m_ExcelOFD.FileName;
                try
                {
                    // The whole sheet is read into memory and the workbook is closed before any
                    // checks run.
                    m_ManageExcel.Open(
                        m_strFilePath);
                    m_ExcelTable = m_ManageExcel.GetAllData();
                    m_ManageExcel.Close();
                }
                catch
                {
                    // On a read failure the table stays empty and has no columns. The column check
                    // below then finds nothing, and this flag alone blocks the import.
                    m_bErrorRecord = true;
                    m_ManageExcel.Close();
                    MessageBox.Show(
                        "Error reading Excel file",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                // Every sheet column must be a field of the BOM table. A single unknown header
                // name blocks the whole import and adds one error.
                for (int i = 0; i < m_ExcelTable.Columns.Count; i++)
                    m_bErrorRecord |= 
                        !m_ConnectedDataBase.FieldExist(
                            "BOM",
                            m_ExcelTable.Columns[i].ColumnName);
                if (!m_bErrorRecord)
                {
                    // Rows.Count is re-read on every pass because rows can be removed inside the
                    // loop.
                    for (int i = 0; i < m_ExcelTable.Rows.Count; i++)
                    {
                        m_strCurrentPn = m_ExcelTable.Rows[i]["Part Number"].ToString();
                        // A part number unknown to the database is logged for the report and its
                        // row is removed, so it is neither checked nor inserted.
                        if (!m_RequestSimplifier.PNExist(
                            m_strCurrentPn))
                        {
                            m_strWrongPN += m_strCurrentPn + " \\";
                            // After the removal the next row moves into index i. The decrement
                            // makes the loop revisit that index instead of skipping a row.
                            m_ExcelTable.Rows.Remove(m_ExcelTable.Rows[i]);
                            i--;
                            m_strWrongPN = m_strWrongPN.TrimEnd('\\');
                            continue;
                        }
                        else
                        {
                            // This membership test is an exact string match, while the count
                            // further down ignores case.
                            if (!m_lsCountValues.Contains(m_ExcelTable.Rows[i]["Value"].ToString()))
                            {
                                // Each CheckInfoPN entry compares one sheet column with one
                                // PartNumber field, ignoring case. An entry whose column is
                                // missing from the sheet is skipped without any message.
                                for (int j = 0; j < x_ParamsBOM.CheckInfoPN.Length; j++)
                                    if (m_ExcelTable.Columns.Contains(
                                        x_ParamsBOM.CheckInfoPN[j].BOMFieldName))
                                        if (m_ExcelTable.Rows[i][
                                            x_ParamsBOM.CheckInfoPN[j].BOMFieldName].ToString().ToUpper() !=
                                            m_RequestSimplifier.DataPartNumber(
                                                m_strCurrentPn,
                                                x_ParamsBOM.CheckInfoPN[j].PNFieldName).ToUpper())
                                        {
                                            m_lsDisorder.Add(
                                                $"{x_ParamsBOM.CheckInfoPN[j].TErrorBOM} : " +
                                                $"the Part number {m_strCurrentPn} with value {m_ExcelTable.Rows[i]["Value"]} " +
                                                $"and Part reference {m_ExcelTable.Rows[i]["Part Reference"]} " +
                                                $"has not the same {x_ParamsBOM.CheckInfoPN[j].BOMFieldName}" +
                                                $"({m_ExcelTable.Rows[i][x_ParamsBOM.CheckInfoPN[j].BOMFieldName]}" +
                                                $") than in PartNumber table" +
                                                $"({m_RequestSimplifier.DataPartNumber(m_strCurrentPn, x_ParamsBOM.CheckInfoPN[j].PNFieldName)})");
                                            // The entry's severity decides the tally. A mismatch
                                            // rated NoError is still listed in the report but does
                                            // not affect the result.
                                            switch (x_ParamsBOM.CheckInfoPN[j].TErrorBOM)
                                            {
                                                case ErrorType.NoError:
                                                    break;
                                                case ErrorType.Warning:
                                                    m_nCptWarning++;
                                                    break;
                                                case ErrorType.Error:
                                                    m_nCptError++;
                                                    break;
                                                default:
                                                    MessageBox.Show("Error switch Utils.cs l480");
                                                    break;
                                            }
                                        }
                            }
                        }
                        // This check runs for every row kept at index i, and a removed row is
                        // never checked. Each rule must have the form
                        // "Column=Value". A rule without '=' makes Split('=')[1] throw, and a
                        // column name not present in the sheet makes the row lookup throw.
                        for (int j = 0; j < x_ParamsBOM.CheckValues.Length; j++)
                            if (m_ExcelTable.Rows[i][
                                x_ParamsBOM.CheckValues[j].Split('=')[0]].ToString() !=
                                x_ParamsBOM.CheckValues[j].Split('=')[1])
                            {
                                // Each rule keeps its own message list, and every mismatch counts
                                // as an error, which blocks the insert.
                                m_lsWrongValue[j].Add(
                                    $"Error : the Part number {m_strCurrentPn} with value {m_ExcelTable.Rows[i]["Value"]} " +
                                    $"and Part reference {m_ExcelTable.Rows[i]["Part Reference"]}" +
                                    $" has not {x_ParamsBOM.CheckValues[j]} but" +
                                    $" {x_ParamsBOM.CheckValues[j].Split('=')[0]} = {m_ExcelTable.Rows[i][x_ParamsBOM.CheckValues[j].Split('=')[0]]}");
                                m_nCptError++;
                            }
                        m_strWrongPN = m_strWrongPN.TrimEnd('\\');
                    }
                    // For each count entry this counts the rows whose Value matches any of its '|'
                    // parts, ignoring case. Count() runs inside the same loop pass, so the lambda
                    // reads the current i.
                    m_arrCountPn = new int[x_ParamsBOM.CountValues.Length];
                    for (int i = 0; i < m_arrCountPn.Length; i++)
                        m_arrCountPn[i] = 
                            m_ExcelTable.AsEnumerable().Where(
                                x_Row =>
                                x_ParamsBOM.CountValues[i].Split('|').Contains(
                                    x_Row.Field<string>("Value"),
                                    StringComparer.OrdinalIgnoreCase)).Count();
                    // Tags every row with the PCB so the inserted BOM rows can be traced back to
                    // their board.
                    m_ExcelTable.Columns.Add("PCB");
                    for (int i = 0; i < m_ExcelTable.Rows.Count; i++)
                        m_ExcelTable.Rows[i]["PCB"] = x_strPCB;
                    // Warnings do not block the insert, only errors do. On success the PCBAssembly
                    // row is marked imported and stamped with the current time. On failure it is
                    // marked not imported and its date is cleared.
                    if (m_nCptError <= 0)
                    {
                        m_ConnectedDataBase.SendRequest(
                            m_RequestCreator.InsertInTable(
                                "BOM",
                                m_ExcelTable));
                        m_ConnectedDataBase.SendRequest(
                            m_RequestCreator.UpdateTable(
                                "PCBAssembly",
                                new string[] { "Import OK=1", "Date Import=" + Global.CurrentDateTime },
                                m_RequestCreator.CreateCondition(
                                    "PCBAssembly",
                                    "PCB",
                                    x_strPCB)));

                    }
                    else
                        m_ConnectedDataBase.SendRequest(
                            m_RequestCreator.UpdateTable(
                                "PCBAssembly",
                                new string[] { "Import OK=0", "Date Import=NULL" },
                                m_RequestCreator.CreateCondition(
                                    "PCBAssembly",
                                    "PCB",
                                    x_strPCB)));
                }
                else
                    m_nCptError++;
                // The report is built as raw ASCII bytes, one NewLineToByte call per line, and
                // written in a single step at the end.
                m_lsReport.AddRange(
                        NewLineToByte("* * * * * * * * * * * * * * * * * * * * * * * * * * *"));
                m_lsReport.AddRange(
                    NewLineToByte("*          IMPORT REPORT FOR BOM PN                 * "));
                m_lsReport.AddRange(
                        NewLineToByte("* * * * * * * * * * * * * * * * * * * * * * * * * * *"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $"PCBA : {x_strPCB}"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $"Date : {Global.CurrentDateTime}"));
                m_lsReport.AddRange(
                    NewLineToByte());
                m_lsReport.AddRange(
                    NewLineToByte("Excel File import"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $"File name : {m_ExcelOFD.SafeFileName}"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        "Excel File import : " +
                        $"{(m_bErrorRecord ? "Something wrong happened while reading the Excel file (check the column name)" : "OK")}"));
                m_lsReport.AddRange(
                    NewLineToByte());
                m_lsReport.AddRange(
                    NewLineToByte("-- PN test according to DB --"));
                // The PN section lists the part numbers that were removed. The record count
                // printed after it is the number of rows left after those removals.
                m_lsReport.AddRange(
                    NewLineToByte(
                        "PN test according to DB : " +
                        $"{(m_strWrongPN == "" ? "OK" : $"{m_strWrongPN.Split('\\').Length} wrong PN deleted : " + m_strWrongPN)}"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $" {m_ExcelTable.Rows.Count} records read"));
                m_lsReport.AddRange(
                    NewLineToByte());
                m_lsReport.AddRange(
                    NewLineToByte("-- Value test according to DB --"));
                m_lsReport.AddRange(
                    NewLineToByte("Value test according to DB : Done"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $" {m_ExcelTable.Rows.Count} records read"));
                // Prints every PartNumber field mismatch, whatever its severity.
                for (int i = 0; i < m_lsDisorder.Count; i++)
                    m_lsReport.AddRange(
                        NewLineToByte(m_lsDisorder[i]));
                // When the import was skipped, m_arrCountPn is null and each count prints as 0.
                // The '|' separators are shown as '\' in the report.
                for (int i = 0; i < x_ParamsBOM.CountValues.Length; i++)
                    m_lsReport.AddRange(
                        NewLineToByte(
                            $" {(m_arrCountPn == null ? 0 : m_arrCountPn[i])} {x_ParamsBOM.CountValues[i].Replace('|', '\\')} read"));
                for (int i = 0; i < x_ParamsBOM.CheckValues.Length; i++)
                {
                    m_lsReport.AddRange(
                        NewLineToByte());
                    m_lsReport.AddRange(
                        NewLineToByte(
                            $"-- {x_ParamsBOM.CheckValues[i].Split('=')[0]} test" +
                            $" according to the rule {x_ParamsBOM.CheckValues[i]} --"));
                    m_lsReport.AddRange(
                        NewLineToByte(
                            $"{x_ParamsBOM.CheckValues[i].Split('=')[0]}" +
                            $" test according to the rule {x_ParamsBOM.CheckValues[i]}" +
                            $" : Done"));
                    m_lsReport.AddRange(
                        NewLineToByte(
                            $" {m_ExcelTable.Rows.Count} records read"));
                    for (int j = 0; j < m_lsWrongValue[i].Count; j++)
                        m_lsReport.AddRange(
                            NewLineToByte(m_lsWrongValue[i][j]));
                }
                m_lsReport.AddRange(
                    NewLineToByte());
                if (m_nCptError <= 0)
                    m_lsReport.AddRange(
                        NewLineToByte("Import OK"));
                else
                    m_lsReport.AddRange(
                        NewLineToByte("Import failed"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $"{m_nCptWarning} Warning{(m_nCptWarning > 1 ? "s" : "")}"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $"{m_nCptError} Error{(m_nCptError > 1 ? "s" : "")}"));
                // The report is written beside the chosen workbook as BOM_IMPORT.txt. File.Create
                // overwrites any earlier report of that name.
                m_strFilePath = Path.GetDirectoryName(
                    m_strFilePath) + @"\BOM_IMPORT.txt";
                FileStream fs = File.Create(
                    m_strFilePath);
                fs.Write(m_lsReport.ToArray(), 0, m_lsReport.Count);
                fs.Close();
                // The prompt matches the tally. Errors take precedence over warnings, and in each
                // case the user can open the report.
                if (m_nCptError > 0)
                {
                    m_ErrorTypeFunction = ErrorType.Error;
                    DialogResult dr = MessageBox.Show(
                        $"Error can't import BOM\n" +
                        $"More details in the report with the path : {m_strFilePath}\n" +
                        $"Open the report ?",
                        "Error",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Error);
                    if (dr == DialogResult.Yes)
                    {
                        try
                        {
                            Utils.OpenFile(m_strFilePath);
                        }
                        catch (FileNotFoundException)
                        {
                            MessageBox.Show(
                                "File not found",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                    }
                }
                else if (m_nCptWarning > 0)
                {
                    m_ErrorTypeFunction = ErrorType.Warning;
                    DialogResult dr = MessageBox.Show(
                        $"Import OK with {m_nCptWarning} Warning{(m_nCptWarning > 1 ? "s" : "")}\n" +
                        $"More details in the report with the path : {m_strFilePath}\n" +
                        $"Open the report ?",
                        "Warning",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);
                    if (dr == DialogResult.Yes)
                    {
                        try
                        {
                            Utils.OpenFile(m_strFilePath);
                        }
                        catch (FileNotFoundException)
                        {
                            MessageBox.Show(
                                "File not found",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    m_ErrorTypeFunction = ErrorType.NoError;
                    DialogResult dr = MessageBox.Show(
                        $"Import OK\n" +
                        $"More details in the report with the path : {m_strFilePath}\n" +
                        $"Open the report ?",
                        "Warning",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information);
                    if (dr == DialogResult.Yes)
                    {
                        try
                        {
                            Utils.OpenFile(m_strFilePath);
                        }
                        catch (FileNotFoundException)
                        {
                            MessageBox.Show(
                                "File not found",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            // Reaches here with NoError untouched when the dialog was cancelled.
            return m_ErrorTypeFunction;
        }

        /// <summary>
        /// Writes the PCB's BOM into a workbook chosen by the user and a second "_ASSEMBLY"
        /// workbook in the same folder, then writes BOM_Export.txt there. It returns Error if any
        /// file step failed. It returns Warning if some mounted part number got no extra rows from
        /// the export query, and NoError otherwise.
        /// </summary>
        public ErrorType ExportBOM(
            string x_strPCB,
            DataTable x_BOMTable,
            ExportExcel x_Params,
            ExportExcel x_ParamsAssembly)
        {
            string m_strFilePath = "";
            // This is the same array object as x_Params.TitleText, so the placeholder substitution
            // below also rewrites the caller's title text.
            string[,] m_arrText = x_Params.TitleText;
            SaveFileDialog m_SaveFile = new SaveFileDialog();
            ManageExcel m_ManageExcel = new ManageExcel();
            FileStream fs = null;
            DataTable[] m_arrExportTable = null;
            List<byte> m_lsReport = new List<byte>();
            int m_nCptPNRead = 0;
            int m_nCptPNNoMPN = 0;
            ErrorType m_ErrorTypeFunction = ErrorType.NoError;
            // A title cell containing '$' is replaced by the PCBA field named by the cell minus
            // its leading '$'. For example, "$Path" becomes the PCBA's stored path.
            for (int j = 0; j < m_arrText.GetLength(1); j++)
                for (int i = 0; i < m_arrText.GetLength(0); i++)
                    if (m_arrText[i, j].Contains('$'))
                        m_arrText[i, j] =
                            m_RequestSimplifier.DataPCBA(
                                x_strPCB,
                                m_arrText[i, j].TrimStart('$'));
            // Suggests the PCB name plus "_C70" as the file name. The dialog starts in the PCBA's
            // stored folder when it exists.
            m_SaveFile.FileName = x_strPCB + @"_C70";
            m_SaveFile.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm|All files|*.*";
            m_SaveFile.InitialDirectory =
                Directory.Exists(
                    m_RequestSimplifier.DataPCBA(
                        x_strPCB,
                        "Path")) ?
                m_RequestSimplifier.DataPCBA(
                    x_strPCB,
                    "Path") :
                "";
            if(m_SaveFile.ShowDialog() == DialogResult.OK)
            {
                m_strFilePath = m_SaveFile.FileName;
                try
                {
                    // Creating and closing the file first means a locked or unwritable path fails
                    // in the outer catch, separately from write failures inside.
                    fs = File.Create(
                        m_strFilePath);
                    fs.Close();
                    try
                    {
                        // The built tables are kept in m_arrExportTable so that the report can
                        // count parts and extra rows from them afterwards.
                        m_arrExportTable = CreateDataTableExcel(
                            x_BOMTable,
                            x_Params,
                            x_strPCB);
                        m_ManageExcel.Open(
                            m_strFilePath);
                        m_ManageExcel.WriteDataTable(
                            m_arrExportTable,
                            m_strFilePath,
                            x_Params.WidthColumn,
                            m_arrText,
                            x_Params.StyleTitle,
                            InitHeaderText(
                                x_Params),
                            x_Params.StyleHeader,
                            x_Params.StyleHeaderTable,
                            true,
                            x_Params.RightHeaderPDF.Replace(
                                "$CurrentPCB",
                                x_strPCB),
                            x_Params.LeftHeaderPDF.Replace(
                                "$CurrentPCB",
                                x_strPCB),
                            x_Params.RightFooterPDF.Replace(
                                "$CurrentPCB",
                                x_strPCB),
                            x_Params.LeftFooterPDF.Replace(
                                "$CurrentPCB",
                                x_strPCB));
                        m_ManageExcel.Close();
                    }
                    catch
                    {
                        MessageBox.Show(
                            "Can't write in the excel file\n" +
                            "Check if it's not already open",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        m_ErrorTypeFunction = ErrorType.Error;
                        m_ManageExcel.Close();
                    }
                }
                catch
                {
                    if (fs != null)
                        fs.Close();
                    MessageBox.Show(
                        "Can't create the excel file\n" +
                        "Check if it's not already open",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    m_ErrorTypeFunction = ErrorType.Error;
                }
                // The second workbook reuses the folder and extension of the first. For example,
                // choosing "D:\X\B1_C70.xlsx" for PCB B1 gives "D:\X\B1_ASSEMBLY.xlsx".
                m_strFilePath = Path.GetDirectoryName(
                    m_strFilePath) +
                    @"\" +
                    x_strPCB +
                    "_ASSEMBLY" +
                    Path.GetExtension(m_strFilePath);
                try
                {
                    fs = File.Create(
                        m_strFilePath);
                    fs.Close();
                    try
                    {
                        m_ManageExcel.Open(
                            m_strFilePath);
                        // This file takes its tables, widths, styles and headers from
                        // x_ParamsAssembly. Its title text and its PDF header and footer strings
                        // still come from x_Params.
                        m_ManageExcel.WriteDataTable(
                            CreateDataTableExcel(
                                x_BOMTable,
                                x_ParamsAssembly,
                                x_strPCB),
                            m_strFilePath,
                            x_ParamsAssembly.WidthColumn,
                            m_arrText,
                            x_ParamsAssembly.StyleTitle,
                            InitHeaderText(
                                x_ParamsAssembly),
                            x_ParamsAssembly.StyleHeader,
                            x_ParamsAssembly.StyleHeaderTable,
                            true,
                            x_Params.RightHeaderPDF.Replace(
                                "$CurrentPCB",
                                x_strPCB),
                            x_Params.LeftHeaderPDF.Replace(
                                "$CurrentPCB",
                                x_strPCB),
                            x_Params.RightFooterPDF.Replace(
                                "$CurrentPCB",
                                x_strPCB),
                            x_Params.LeftFooterPDF.Replace(
                                "$CurrentPCB",
                                x_strPCB));
                        m_ManageExcel.Close();
                    }
                    catch
                    {
                        MessageBox.Show(
                            "Can't write in the excel file\n" +
                            "Check if it's not already open",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        m_ErrorTypeFunction = ErrorType.Error;
                        m_ManageExcel.Close();
                    }
                }
                catch
                {
                    if (fs != null)
                        fs.Close();
                    MessageBox.Show(
                        "Can't create the excel file\n" +
                        "Check if it's not already open",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    m_ErrorTypeFunction = ErrorType.Error;
                }
                m_lsReport.AddRange(
                    NewLineToByte("* * * * * * * * * * * * * * * * * * * * * * * * * * *"));
                m_lsReport.AddRange(
                    NewLineToByte("*          EXPORT REPORT FOR BOM PN /MPN            *"));
                m_lsReport.AddRange(
                    NewLineToByte("* * * * * * * * * * * * * * * * * * * * * * * * * * *"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $"PCBA : {x_strPCB}"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $"Date : {Global.CurrentDateTime}"));
                m_lsReport.AddRange(
                    NewLineToByte());
                m_lsReport.AddRange(
                    NewLineToByte("Construct temporary compressed BOM"));
                // Adds up the "PN Qty" value on the first row of each exported table. The counts
                // come from the first workbook only, and stay 0 if its tables were never built.
                if (m_arrExportTable != null)
                    for (int i = 0; i < m_arrExportTable.Length; i++)
                        if (m_arrExportTable[i].Columns.Contains("PN Qty") &&
                            m_arrExportTable[i].Rows.Count > 0)
                            m_nCptPNRead += Utils.StringToInt(
                                m_arrExportTable[i].Rows[0]["PN Qty"].ToString());
                m_lsReport.AddRange(
                    NewLineToByte(
                        $" {m_nCptPNRead} Part references read"));
                m_lsReport.AddRange(
                    NewLineToByte(
                        $" {(m_arrExportTable == null ? 0 : m_arrExportTable.Length)} different Part Number"));
                // Lists only the BOM-table conditions with no '$' placeholder, meaning the fixed
                // filters that were applied to the BOM.
                for (int i = 0; i < x_Params.BOMTable.Conditions.Length; i++)
                    if (!x_Params.BOMTable.Conditions[i].Restriction.Contains('$') &&
                        x_Params.BOMTable.Conditions[i].Table == "BOM")
                        m_lsReport.AddRange(
                            NewLineToByte(
                                $" With {x_Params.BOMTable.Conditions[i].Restriction} in the BOM table"));
                m_lsReport.AddRange(
                    NewLineToByte());
                m_lsReport.AddRange(
                    NewLineToByte("Construct temporary BOM PN/MPN"));
                // Row 0 of each table is the BOM row, so the MPN count is the row total minus one.
                // A "!" marks an item that got no extra rows.
                if (m_arrExportTable != null)
                    for (int i = 0; i < m_arrExportTable.Length; i++)
                    {
                        m_lsReport.AddRange(
                            NewLineToByte(
                                $" {(m_arrExportTable[i].Rows.Count == 1 ? "!" : "")}Item :{i}, " +
                                $"PN : " +
                                $"{m_arrExportTable[i].Rows[0]["Part Number"]}, MPN added : " +
                                $" {m_arrExportTable[i].Rows.Count - 1}"));
                        // A mounted part number with no extra rows turns the result into Warning,
                        // but never downgrades an earlier Error.
                        if (m_arrExportTable[i].Rows.Count == 1 &&
                            m_arrExportTable[i].Rows[0]["Part Number"].ToString() != "Not Mounted")
                        {
                            m_nCptPNNoMPN++;
                            if (m_ErrorTypeFunction != ErrorType.Error)
                                m_ErrorTypeFunction = ErrorType.Warning;
                        }
                    }
                m_lsReport.AddRange(
                    NewLineToByte());
                m_lsReport.AddRange(
                    NewLineToByte("------------------------------------------------------------------------------"));
                if (m_ErrorTypeFunction == ErrorType.Error)
                {
                    m_lsReport.AddRange(
                        NewLineToByte("Can't write in Excel File"));
                    m_lsReport.AddRange(
                        NewLineToByte("Exportation failed"));
                }
                else
                {
                    m_lsReport.AddRange(
                        NewLineToByte("Write to Excel File OK"));
                    m_lsReport.AddRange(
                        NewLineToByte(
                            $"Exportation OK with {m_nCptPNNoMPN} PN{(m_nCptPNNoMPN > 1 ? "s" : "")}" +
                            $" without MPNs"));
                }
                // The report goes beside the workbooks as BOM_Export.txt, and a failure to write
                // it also makes the result Error.
                m_strFilePath = Path.GetDirectoryName(
                    m_strFilePath) + @"\BOM_Export.txt";
                try
                {
                    fs = File.Create(
                        m_strFilePath);
                    fs.Write(m_lsReport.ToArray(), 0, m_lsReport.Count);
                    fs.Close();
                }
                catch
                {
                    MessageBox.Show(
                        "Error while writting the repport\n" +
                        "Check path access permission\n" +
                        "Check if the file already exist",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    m_ErrorTypeFunction = ErrorType.Error;
                    if (fs != null)
                        fs.Close();
                }
                // Error has no case here, so after a failure only the earlier error dialogs are
                // shown and the report is not offered.
                switch (m_ErrorTypeFunction)
                {
                    case ErrorType.NoError:
                        DialogResult dr = MessageBox.Show(
                            $"Exportation OK do you like to open the report at the path\n" +
                            $"{m_strFilePath}",
                            "ExportBOM",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Information);
                        if (dr == DialogResult.Yes)
                        {
                            try
                            {
                                Utils.OpenFile(m_strFilePath);
                            }
                            catch (FileNotFoundException)
                            {
                                MessageBox.Show(
                                    "File not found",
                                    "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                            }
                        }
                        break;
                    case ErrorType.Warning:
                        DialogResult dr2 = MessageBox.Show(
                            $"Exportation OK with {m_nCptPNNoMPN}PN" +
                            $"{(m_nCptPNNoMPN > 1 ? "s" : "")}" +
                            $" without MP\n" +
                            $"More information in the report at the path\n" +
                            $"{m_strFilePath}\n" +
                            $"Open it ?",
                            "ExportBOM",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning);
                        if (dr2 == DialogResult.Yes)
                        {
                            try
                            {
                                Utils.OpenFile(m_strFilePath);
                            }
                            catch (FileNotFoundException)
                            {
                                MessageBox.Show(
                                    "File not found",
                                    "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                            }
                        }
                        break;
                }
            }
            // Returns NoError without writing anything when the save dialog was cancelled.
            return m_ErrorTypeFunction;
        }

        /// <summary>
        /// Builds the export column headers: "ID" first, then one header per table of BOMTable and
        /// TableToExport in the order given by OrdereringTable.
        /// </summary>
        private string[] InitHeaderText(
            ExportExcel x_Params)
        {
            List<Table> m_lsTable = new List<Table>();
            m_lsTable.AddRange(
                x_Params.BOMTable.Tables);
            m_lsTable.AddRange(
                x_Params.TableToExport.Tables);
            // The two table lists are joined before ordering, so BOM and export tables can be
            // interleaved in the resulting column order.
            Table[] m_OrderTable = 
                m_ManageDataTable.OrdereringTable(
                    m_ManageDataTable.InitDictionnary(
                        m_lsTable.ToArray()));
            // The array length is the table count plus one, for the leading "ID" column.
            string[] m_strText = new string[m_OrderTable.Length + 1];
            m_strText[0] = "ID";
            // Each table supplies its first column's alias, or its field name when no alias is
            // set, with any leading '$' removed.
            for (int i = 0; i < m_OrderTable.Length; i++)
                m_strText[i + 1] =
                    (m_OrderTable[i].Columns[0].Alias ?? m_OrderTable[i].Columns[0].Field).TrimStart('$');
            return m_strText;
        }

        /// <summary>
        /// Returns one table per row of x_FullDataTable, in the same order. Row 0 of each holds
        /// that BOM row's values for the header columns, followed by any rows returned by the
        /// per-part query. Every row carries a running ID.
        /// </summary>
        public DataTable[] CreateDataTableExcel(
            DataTable x_FullDataTable,
            ExportExcel x_Params,
            string x_strPCB)
        {
            List<DataTable> m_lsDataTable = new List<DataTable>();
            DataTable m_DataTable = new DataTable();
            string[] m_arrHeaderText = InitHeaderText(x_Params);
            List<Condition> m_lsCondition = new List<Condition>();
            int nID = 1;
            for (int i = 0;i < x_FullDataTable.Rows.Count; i++)
            {
                // A fresh table is built for each BOM row, so every part number gets its own block
                // in the export.
                m_DataTable = new DataTable();
                for (int j = 0; j < m_arrHeaderText.Length; j++)
                    m_DataTable.Columns.Add(m_arrHeaderText[j]);
                // Only columns whose header name also exists in the BOM table are copied. The
                // other columns stay empty on row 0.
                m_DataTable.Rows.Add();
                for (int j = 0; j < m_arrHeaderText.Length; j++)
                    if (x_FullDataTable.Columns.Contains(m_arrHeaderText[j]))
                        m_DataTable.Rows[0][m_arrHeaderText[j]] =
                            x_FullDataTable.Rows[i][m_arrHeaderText[j]];
                // The condition list is rebuilt for every row. "$CurrentPN" is replaced by that
                // row's Part Number, and conditions without it are reused as they are.
                m_lsCondition.Clear();
                for(int j = 0; j < x_Params.TableToExport.Conditions.Length; j++)
                    if (x_Params.TableToExport.Conditions[j].Restriction.Contains(@"$CurrentPN"))
                        m_lsCondition.Add(new Condition()
                        {
                            Table = x_Params.TableToExport.Conditions[j].Table,
                            Restriction = x_Params.TableToExport.Conditions[j].Restriction.Replace(
                                @"$CurrentPN",
                                x_FullDataTable.Rows[i]["Part Number"].ToString())
                        });
                    else
                        m_lsCondition.Add(
                            x_Params.TableToExport.Conditions[j]);
                // Merging with MissingSchemaAction.Ignore drops any query column that is not one
                // of the headers, so every block keeps the same columns.
                m_DataTable.Merge(
                    m_ConnectedDataBase.SendRequest(
                        m_RequestCreator.SelectInMultitable(
                                    x_Params.TableToExport.Tables,
                                    x_Params.TableToExport.Associations,
                                    m_lsCondition.ToArray()),
                        ManageDataBase.Access.Read),
                    true,
                    MissingSchemaAction.Ignore);
                // nID runs across all tables, not per table. For example, a first block of 3 rows
                // gets IDs 1 to 3 and the next block starts at 4.
                for (int j = 0; j < m_DataTable.Rows.Count; j++)
                {
                    m_DataTable.Rows[j]["ID"] = nID;
                    nID++;
                }
                m_lsDataTable.Add(m_DataTable);
            }
            return m_lsDataTable.ToArray();
        }

        /// <summary>
        /// Converts one report line to ASCII bytes followed by the platform line break. Characters
        /// outside ASCII become '?'.
        /// </summary>
        public byte[] NewLineToByte(string x_strDataTaConvert)
        {
            List<byte> m_bOut = new List<byte>();
            m_bOut.AddRange(
                Encoding.ASCII.GetBytes(
                    x_strDataTaConvert));
            m_bOut.AddRange(NewLineToByte());
            return m_bOut.ToArray();
        }

        /// <summary>
        /// Returns only the platform line break in ASCII, which the reports use as a blank line.
        /// </summary>
        public byte[] NewLineToByte()
        {
            return Encoding.ASCII.GetBytes(
                Environment.NewLine);
        }
    }
}
