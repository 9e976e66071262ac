// +#==============================================
// |  MySqlBackup: a small stand-in for the MySqlBackup.NET library (namespace MySql.Data.MySqlClient),
// |  which is not served for MySql.Data here. It holds only the members that
// |  003_Tools/src/ManageDataBase.cs uses (ExportFile / ImportFile), and works on the connection of
// |  the MySqlCommand it is handed.
// |  Dump layout, the one ManageDataBase.ImportFile cuts on "DROP TABLE", "INSERT INTO", ") VALUES",
// |  ")," and "/*":
// |      -- header comments, SET FOREIGN_KEY_CHECKS=0; [CREATE DATABASE IF NOT EXISTS `db`; USE `db`;]
// |      DROP TABLE IF EXISTS `t`;
// |      CREATE TABLE `t` (...);
// |      INSERT INTO `t` (`a`,`b`) VALUES (1,'x'),(2,'y');       <- one line, all rows
// |      /* end of table `t` */
// |      ...
// |      SET FOREIGN_KEY_CHECKS=1;
// +==============================================
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using MySql.Data.Types;

namespace MySql.Data.MySqlClient
{
    /// <summary>
    /// Export settings.
    /// </summary>
    public class ExportInformations
    {
        /// <summary>
        /// Tables to export; empty means every table (not the views) of the database.
        /// </summary>
        public List<string> TablesToBeExportedList { get; set; } = new List<string>();

        /// <summary>
        /// Writes CREATE DATABASE IF NOT EXISTS / USE at the top of the dump.
        /// </summary>
        public bool AddCreateDatabase { get; set; } = false;
    }

    /// <summary>
    /// Import settings.
    /// </summary>
    public class ImportInformations
    {
        /// <summary>
        /// When set, the statements run in this database and the dump's own CREATE DATABASE / USE are skipped.
        /// </summary>
        public string TargetDatabase { get; set; } = "";
    }

    /// <summary>
    /// Arguments of MySqlBackup.ExportCompleted.
    /// </summary>
    public class ExportCompleteArgs : EventArgs { }

    public class MySqlBackup
    {
        private MySqlCommand m_Command;

        public ExportInformations ExportInfo { get; } = new ExportInformations();
        public ImportInformations ImportInfo { get; } = new ImportInformations();

        /// <summary>
        /// Raised once the export file is written.
        /// </summary>
        public event EventHandler<ExportCompleteArgs> ExportCompleted;

        public MySqlBackup(MySqlCommand x_Command)
        {
            m_Command = x_Command;
        }

        #region Export
        /// <summary>
        /// Write the tables (ExportInfo.TablesToBeExportedList, or all) of the connection's database to x_strPath.
        /// </summary>
        public void ExportToFile(string x_strPath)
        {
            OpenConnection();
            string l_strDataBase = m_Command.Connection.Database;
            List<string> l_strTables = new List<string>(ExportInfo.TablesToBeExportedList);
            if (l_strTables.Count == 0)
            {
                m_Command.CommandText = "SHOW FULL TABLES WHERE Table_type = 'BASE TABLE'";
                using (MySqlDataReader l_Reader = m_Command.ExecuteReader())
                {
                    while (l_Reader.Read())
                        l_strTables.Add(l_Reader.GetString(0));
                }
            }

            using (StreamWriter l_Writer = new StreamWriter(x_strPath, false, new UTF8Encoding(false)))
            {
                l_Writer.WriteLine("-- MySqlBackup (stand-in) dump");
                l_Writer.WriteLine("-- Database: {0}, {1}", QuoteName(l_strDataBase), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                l_Writer.WriteLine("SET FOREIGN_KEY_CHECKS=0;");
                if (ExportInfo.AddCreateDatabase)
                {
                    l_Writer.WriteLine("CREATE DATABASE IF NOT EXISTS {0};", QuoteName(l_strDataBase));
                    l_Writer.WriteLine("USE {0};", QuoteName(l_strDataBase));
                }
                l_Writer.WriteLine();

                foreach (string l_strTable in l_strTables)
                {
                    m_Command.CommandText = "SHOW CREATE TABLE " + QuoteName(l_strTable);
                    using (MySqlDataReader l_Reader = m_Command.ExecuteReader())
                    {
                        l_Reader.Read();
                        l_Writer.WriteLine("DROP TABLE IF EXISTS {0};", QuoteName(l_strTable));
                        l_Writer.WriteLine(l_Reader.GetString(1) + ";");
                        l_Writer.WriteLine();
                    }

                    // All the rows of the table go in one INSERT on one line: ImportFile reads only
                    // the first INSERT INTO of each table and sends the rows again by packets.
                    m_Command.CommandText = "SELECT * FROM " + QuoteName(l_strTable);
                    using (MySqlDataReader l_Reader = m_Command.ExecuteReader())
                    {
                        bool l_bFirstRow = true;
                        while (l_Reader.Read())
                        {
                            if (l_bFirstRow)
                            {
                                string[] l_strColumns = new string[l_Reader.FieldCount];
                                for (int i = 0; i < l_strColumns.Length; i++)
                                    l_strColumns[i] = QuoteName(l_Reader.GetName(i));
                                l_Writer.Write("INSERT INTO {0} ({1}) VALUES ", QuoteName(l_strTable), string.Join(",", l_strColumns));
                                l_bFirstRow = false;
                            }
                            else
                            {
                                l_Writer.Write(",");
                            }

                            string[] l_strValues = new string[l_Reader.FieldCount];
                            for (int i = 0; i < l_strValues.Length; i++)
                                l_strValues[i] = ToSqlValue(l_Reader, i);
                            l_Writer.Write("(" + string.Join(",", l_strValues) + ")");
                        }
                        if (!l_bFirstRow)
                            l_Writer.WriteLine(";");
                    }
                    l_Writer.WriteLine("/* end of table {0} */", QuoteName(l_strTable));
                    l_Writer.WriteLine();
                }
                l_Writer.WriteLine("SET FOREIGN_KEY_CHECKS=1;");
            }

            ExportCompleted?.Invoke(this, new ExportCompleteArgs());
        }

        /// <summary>
        /// SQL literal of one column of the current row.
        /// </summary>
        private static string ToSqlValue(MySqlDataReader x_Reader, int x_iColumn)
        {
            // Dates are read as MySqlDateTime so that zero dates ('0000-00-00') are written as they
            // are (IsDBNull would convert them to DateTime and throw).
            if (x_Reader.GetFieldType(x_iColumn) == typeof(DateTime))
            {
                MySqlDateTime l_Date;
                try
                {
                    l_Date = x_Reader.GetMySqlDateTime(x_iColumn);
                }
                catch (System.Data.SqlTypes.SqlNullValueException)
                {
                    return "NULL";
                }
                string l_strDate = string.Format("{0:0000}-{1:00}-{2:00}", l_Date.Year, l_Date.Month, l_Date.Day);
                if (x_Reader.GetDataTypeName(x_iColumn).ToUpper() != "DATE")
                    l_strDate += string.Format(" {0:00}:{1:00}:{2:00}", l_Date.Hour, l_Date.Minute, l_Date.Second);
                return "'" + l_strDate + "'";
            }

            if (x_Reader.IsDBNull(x_iColumn))
                return "NULL";
            object l_Value = x_Reader.GetValue(x_iColumn);
            TypeCode l_Code = Type.GetTypeCode(l_Value.GetType());
            if (l_Value is bool)
                return (bool)l_Value ? "1" : "0";
            if (l_Value is byte[])
                return ((byte[])l_Value).Length == 0 ? "''" : "0x" + BitConverter.ToString((byte[])l_Value).Replace("-", "");
            if (l_Code >= TypeCode.SByte && l_Code <= TypeCode.Decimal)
                return ((IFormattable)l_Value).ToString((l_Code == TypeCode.Single || l_Code == TypeCode.Double) ? "R" : null, CultureInfo.InvariantCulture);

            // Standard escapes first; then the markers ImportFile cuts the dump on get a backslash
            // before a plain character, which MySQL reads as that character alone.
            return "'" + Convert.ToString(l_Value, CultureInfo.InvariantCulture)
                .Replace("\\", "\\\\").Replace("'", "\\'").Replace("\0", "\\0")
                .Replace("\r", "\\r").Replace("\n", "\\n").Replace("\x1a", "\\Z")
                .Replace("),", ")\\,").Replace("/*", "/\\*").Replace("VALUES", "VALUE\\S")
                .Replace("INSERT INTO", "INSERT\\ INTO").Replace("DROP TABLE", "DROP\\ TABLE") + "'";
        }
        #endregion

        #region Import
        /// <summary>
        /// Run the statements of x_strSql, each ended by ';' at the end of a line. Text after the
        /// last ';' is not run (ImportFile appends "),"
        /// after its last packet of rows).
        /// </summary>
        public void ImportFromString(string x_strSql)
        {
            OpenConnection();
            if (ImportInfo.TargetDatabase != "")
                m_Command.Connection.ChangeDatabase(ImportInfo.TargetDatabase);

            StringBuilder l_Statement = new StringBuilder();
            foreach (string l_strLine in x_strSql.Split('\n'))
            {
                string l_strTrim = l_strLine.Trim();
                if (l_Statement.Length == 0 && (l_strTrim == "" || l_strTrim.StartsWith("--")))
                    continue;
                l_Statement.AppendLine(l_strLine.TrimEnd('\r'));
                if (!l_strTrim.EndsWith(";"))
                    continue;

                string l_strStatement = l_Statement.ToString().Trim();
                l_Statement.Clear();
                if (ImportInfo.TargetDatabase != "" && (l_strStatement.StartsWith("CREATE DATABASE ") || l_strStatement.StartsWith("USE ")))
                    continue;
                m_Command.CommandText = l_strStatement;
                m_Command.ExecuteNonQuery();
            }
        }
        #endregion

        /// <summary>
        /// Open the command's connection when it is closed; it is left open for the caller to close.
        /// </summary>
        private void OpenConnection()
        {
            if (m_Command.Connection.State != ConnectionState.Open)
                m_Command.Connection.Open();
        }

        private static string QuoteName(string x_strName)
        {
            return "`" + x_strName.Replace("`", "``") + "`";
        }
    }
}
