/*
 * Wraps one MySQL connection for a WinForms tool and runs every operation as open, execute, close,
 * so no caller keeps the connection open between calls. SendRequest is the central path: it
 * classifies the SQL by its leading keyword, checks the user's access unless a Force value is
 * passed, logs, then either fills a DataTable or executes a non-query, showing errors in message
 * boxes instead of throwing. The table and field helpers build their queries with m_RequestCreator
 * and run them through SendRequest. Export and import drive MySqlBackup on the same connection,
 * and import re-splits a dump file into per-table blocks and row batches.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Tools.CustomMessage;
using System.IO;

namespace Tools
{
    public class ManageDataBase
    {
        /// <summary>
        /// Static, so every constructor overwrites it and the most recently constructed instance
        /// decides the value for all instances.
        /// </summary>
        public static string DataBaseName { get; private set; }

        /// <summary>
        /// Produced by GetRequestType from the first keyword of the request; anything not matched,
        /// including text with leading whitespace, is Undefined.
        /// </summary>
        public enum RequestType
        {
            Select,
            Insert,
            Update,
            Delete,
            Alter,
            Drop,
            Undefined
        }

        /// <summary>
        /// Read and ForceRead run the request through a data adapter Fill, while Write and
        /// ForceWrite use ExecuteNonQuery; the Force values also make SendRequest ignore the
        /// user-access check.
        /// </summary>
        public enum Access
        {
            /// <summary>
            /// For check if user can read datadbase, in specific situation
            /// </summary>
            Read,
            Write,
            ForceRead,
            ForceWrite
        }

        #region Variable
        /// <summary>
        /// Created closed by the constructors; open() and close() bracket each operation that uses
        /// it.
        /// </summary>
        private MySqlConnection m_MySQLConnect;

        private MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();

        private ManageDataTable m_TableManager = new ManageDataTable();
        #endregion

        #region Constructor
        /// <summary>
        /// Only builds the connection from semicolon-separated key=value pairs; nothing connects
        /// until open() is called.
        /// </summary>
        public ManageDataBase(string x_strServer, string x_strPort, string x_strDatabase, string x_strUser, string x_strPassword)
        {
            string connectionString = "SERVER=" + x_strServer + ";" + "PORT=" + x_strPort + ";" + "DATABASE=" +
            x_strDatabase + ";" + "UID=" + x_strUser + ";" + "PASSWORD=" + x_strPassword;

            DataBaseName = x_strDatabase;

            m_MySQLConnect = new MySqlConnection(connectionString);
        }

        /// <summary>
        /// The connection string is whatever x_LogInInformation.ToString() returns, and
        /// DataBaseName comes from its Database property.
        /// </summary>
        public ManageDataBase(LogInDataBase x_LogInInformation)
        {
            DataBaseName = x_LogInInformation.Database;

            m_MySQLConnect = new MySqlConnection(x_LogInInformation.ToString());
        }
        #endregion



        #region Open/close connection
        //is open
        /// <summary>
        /// Return the state of the connection 
        /// </summary>
        /// <returns></returns>
        public ConnectionState IsOpen()
        {
            // SendRequest, ExportFile and ImportFile all close the connection before returning, so
            // between those calls this normally reports Closed.
            return m_MySQLConnect.State;
        }

        /// <summary>
        /// Open MySQL connection 
        /// </summary>
        /// <returns></returns>
        public bool open()
        {
            // Returns true only when Open completes; every failure is reported in a message box
            // and swallowed, so callers learn of it only through the false result.
            bool bReturn = false;
            try
            {
                m_MySQLConnect.Open();
                bReturn = true;
            }
            catch (MySqlException err)
            {
                // Number 0 is what the connector reports when the server cannot be reached, and
                // 1045 (MySqlErrorCode.AccessDenied) is MySQL's access-denied error for bad credentials.
                switch (err.Number)
                {
                    case 0:
                        MessageBox.Show("Cannot connect to server.  Contact administrator", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                        break;
                    case (int)MySqlErrorCode.AccessDenied:
                        MessageBox.Show("Invalid username/password, please try again", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                        break;
                    default:
                        MessageBox.Show("Error: Failed to create a database connection.\n" + err.Message, "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }
            catch (SystemException err)
            {
                MessageBox.Show(err.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Close the MySQL connection 
        /// </summary>
        public void close()
        {
            m_MySQLConnect.Close();
        }
        #endregion

        #region Request SQL

        /// <summary>
        /// Defaults to Access.Read, so the statement goes through the data adapter and the
        /// user-access check applies.
        /// </summary>
        public DataTable SendRequest(string x_strRequest)
        {
            return SendRequest(x_strRequest, Access.Read);
        }

        /// <summary>
        /// Send request to Database
        /// </summary>
        /// <param name="x_strRequest">Request to be sent</param>
        /// <returns></returns>
        public DataTable SendRequest(string x_strRequest, Access x_TAccess)
        {
            // Starts empty, so a denied request returns an empty table rather than null.
            DataTable dtResult = new DataTable();
            string strRequest = x_strRequest;
            RequestType TType = GetRequestType(strRequest);
            bool bAcceptConnection = true;

            // Unrecognised request types never raise the debug popup.
            if(Global.DebugMode && TType != RequestType.Undefined)
            {
                MessageDetails.ShowAsync("Debug mode", "Request sent to the database, request type : " + GetRequestType(strRequest) + "\nAt" + Global.CurrentDateTime, new string[] { strRequest });
            }

            // The user check is evaluated first, but ForceRead or ForceWrite lets the request run
            // whatever it returns.
            if ((Utils.CheckUserAccessRequest(x_strRequest) || x_TAccess == Access.ForceRead) || x_TAccess == Access.ForceWrite)
            {
                MySqlCommand cmdCommand = new MySqlCommand(strRequest, m_MySQLConnect);

                // Non-insert requests are logged before execution, while inserts are logged only
                // after success; in both cases SetLog is reached only when no error occurred.
                if (TType != RequestType.Insert)
                {
                    ManageLog.InitLog(this, x_strRequest);
                }

                //We open connection database
                bAcceptConnection = open();

                switch (x_TAccess)
                {
                    case Access.Read:
                    case Access.ForceRead:

                        MySqlDataAdapter msdaAdapter = new MySqlDataAdapter(cmdCommand);
                        try
                        {
                            msdaAdapter.Fill(dtResult);
                        }
                        catch (MySqlException err)
                        {
                            MessageDetails.Show("Error SQL", err.Message, new string[] { strRequest });
                            bAcceptConnection = false;
                        }
                        catch (MySql.Data.Types.MySqlConversionException err)
                        {
                            // A conversion failure closes the connection, calls
                            // Utils.UpdateDateType with this instance, and asks the user to
                            // restart.
                            bAcceptConnection = false;
                            close();
                            Utils.UpdateDateType(this);
                            MessageDetails.Show("Error conversion SQL", "Restart the program, data field has been updated\nIf the error persists please contact an admin" + err.Message, new string[] { strRequest }, MessageBoxIcon.Error, true);

                        }
                        break;

                    case Access.Write:
                    case Access.ForceWrite:
                        cmdCommand.CommandText = strRequest;


                        try
                        {
                            if (bAcceptConnection)
                            {
                                cmdCommand.ExecuteNonQuery();
                            }
                        }
                        catch (MySqlException err)
                        {
                            MessageDetails.Show("Error SQL", err.Message, new string[] { strRequest });
                            bAcceptConnection = false;
                        }

                        break;
                    default:
                        MessageBox.Show("Error switch ManageDataBase.cs l131");
                        bAcceptConnection = false;
                        break;
                }

                //On ferme la connection
                close();

                //Si on a pas d'erreur
                if (bAcceptConnection)
                {
                    // Insert requests get their log entry initialised here, only once execution
                    // succeeded.
                    if (TType == RequestType.Insert)
                    {
                        ManageLog.InitLog(this, x_strRequest);
                    }

                    ManageLog.SetLog(this);
                }

                // Applied to every executed request, including writes and failed reads, whose
                // tables stay empty.
                dtResult = m_TableManager.AdjustFormat(dtResult);
            }
            else
            {
                // Each ':' in the access description is followed by a split point, so a piece such
                // as "A:x" is shown as the two lines "A:" and "x".
                MessageDetails.Show("Access denied", "Sorry but you don't have the access for this request type", Global.UserAccess.ToString().Replace(":", ":,").Split(','));
            }

            return dtResult;
        }
        #endregion

        #region GetInformationDataTable
        #region Table
        /// <summary>
        /// Check if a specific table exist in a database
        /// </summary>
        /// <param name="x_sTable">Name of the table</param>
        /// <returns></returns>
        public bool TableExist(string x_sTable)
        {
            // Scans the first column of every returned row and does not stop at the first match;
            // comparison is exact and case-sensitive, and an empty result gives false.
            bool bReturn = false;
            DataTable dtGetTable = SendRequest(m_RequestCreator.GetTable());

            for (int i = 0; i < dtGetTable.Rows.Count; i++)
            {
                if (dtGetTable.Rows[i][0].ToString() == x_sTable)
                {
                    bReturn = true;
                }
            }

            return bReturn;
        }
        #endregion Table

        #region Field
        /// <summary>
        /// Same scan as TableExist, over the column list of x_strTable returned by GetColumn.
        /// </summary>
        public bool FieldExist(string x_strTable, string x_strField)
        {
            bool bReturn = false;
            DataTable dtGetTable = SendRequest(m_RequestCreator.GetColumn(x_strTable), Access.Read);

            for (int i = 0; i < dtGetTable.Rows.Count; i++)
            {
                if (dtGetTable.Rows[i][0].ToString() == x_strField)
                {
                    bReturn = true;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Retourne le nombre de lignes de la table
        /// </summary>
        /// <param name="x_strTable">Nom de la table que l'on souhaite regarder</param>
        /// <returns></returns>
        public int NumberRows(string x_strTable)
        {
            int iReturn = 0;
            DataTable dtRows = SendRequest(m_RequestCreator.GetRows(x_strTable), Access.Read);

            // An empty result yields 0; otherwise the first cell of the first row is converted by
            // Utils.StringToInt.
            if (dtRows.Rows.Count > 0)
            {
                iReturn = Utils.StringToInt(dtRows.Rows[0][0].ToString());
            }

            return iReturn;
        }

        /// <summary>
        /// Return le type (ex: INT) le d'un field
        /// </summary>
        /// <param name="x_strTable"></param>
        /// <param name="x_strField"></param>
        /// <returns></returns>
        public string TypeField(string x_strTable, string x_strField)
        {
            DataTable dtType = SendRequest(m_RequestCreator.GetColumn(x_strTable, x_strField));

            // Reads the "Type" column of the first row; if the query returns no rows, Rows[0]
            // throws.
            return dtType.Rows[0]["Type"].ToString();
        }
        #endregion Field
        #endregion

        #region ExportFile
        /// <summary>
        /// Export the database (or table)
        /// </summary>
        /// <param name="x_strPath"></param>
        /// <param name="x_strTableToExport"></param>
        public void ExportFile(string x_strPath, List<string> x_strTableToExport)
        {
            // The backup object shares m_MySQLConnect, so opening and closing here governs the
            // export.
            MySqlCommand msCommand = new MySqlCommand();
            msCommand.Connection = m_MySQLConnect;
            MySqlBackup msbBackup = new MySqlBackup(msCommand);

            try
            {
                if(Global.UserAccess.ExportTable)
                {
                    string strPath ;
                    // Trailing spaces and backslashes are trimmed before one backslash and
                    // "<database>.sql" are appended, e.g. "C:\out\ " with database "shop" gives
                    // "C:\out\shop.sql".
                    strPath = (x_strPath.TrimEnd().TrimEnd('\\') + "\\") + string.Format("{0}.sql", m_MySQLConnect.Database);

                    Utils.WaitCursor();
                    open();

                    // A null table list becomes an empty list, and the log below then records "All
                    // data".
                    msbBackup.ExportInfo.TablesToBeExportedList = (x_strTableToExport == null) ? new List<string>() : x_strTableToExport;
                    msbBackup.ExportInfo.AddCreateDatabase = true;

                    msbBackup.ExportCompleted += (object sender, ExportCompleteArgs e) =>
                    {
                        MessageBox.Show(string.Format("File has been exported to\n{0}", strPath), "Export database", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    };

                    msbBackup.ExportToFile(strPath);

                    close();

                    // When a list is passed, this is the caller's own list, so the path inserted
                    // at index 0 also appears in it.
                    List<string> lstLog = x_strTableToExport ?? new List<string>();
                    if ((lstLog.Count <= 0))
                    {
                        lstLog.Add("All data");
                    }
                    lstLog.Insert(0, strPath);
                    ManageLog.SetLog("Export database", lstLog.ToArray());
                }
                else
                {
                    MessageDetails.Show("Access denied", "Sorry but you don't have the access for this action", Global.UserAccess.ToString().Replace(":", ":,").Split(','));
                }
            }
            catch (MySqlException e)
            {
                MessageDetails.Show(string.Format("Error SQL {0}", e.Number), e.Message, new string[] { x_strPath });
            }
            catch
            {
                MessageBox.Show("Error while exporting file", "Export table", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Both run after success, denial or either catch, restoring the cursor and closing the
            // connection.
            Utils.DefaultCursor();
            close();
        }
        #endregion ExportFile

        #region ImportFile
        /// <summary>
        /// Imports the file order by x_strPaht
        /// </summary>
        /// <param name="x_strPath"></param>
        /// <returns>Return true if importation is complete</returns>
        public bool ImportFile(string x_strPath)
        {
            // Returns true only when every import call succeeded and the success message was
            // shown.
            bool bReturn = false;
            string strInsertInto = "", strHeader = "", strValues = "", strBlock = "";
            string[] hInsert, hTable;


            MySqlCommand msCommand = new MySqlCommand();
            msCommand.Connection = m_MySQLConnect;
            MySqlBackup msbBackup = new MySqlBackup(msCommand);

            try
            {
                if(Global.UserAccess.ImportTable)
                {
                    Utils.WaitCursor();

                    open();
                    msbBackup.ImportInfo.TargetDatabase = m_MySQLConnect.Database;

                    string file = File.ReadAllText(x_strPath);
                    // Everything before the first "DROP TABLE" (the dump's header statements)
                    // becomes hTable[0] and is imported unchanged.
                    hTable = file.Split(new string[] { "DROP TABLE" }, StringSplitOptions.None);

                    msbBackup.ImportFromString(hTable[0]);

                    for (int i = 1; i < hTable.Length; i++)
                    {
                        // Split removed the separator, so it is put back to make each block a
                        // runnable DROP/CREATE statement followed by its inserts.
                        strBlock = "DROP TABLE" + hTable[i];
                        string[] hParts = strBlock.Split(new string[] { "INSERT INTO" }, StringSplitOptions.None);

                        // A block without any "INSERT INTO" is not imported at all, so its DROP
                        // and CREATE statements are skipped too.
                        if (hParts.Length > 1)
                        {
                            strInsertInto = hParts[0];

                            //Create the table before inserting its rows
                            msbBackup.ImportFromString(strInsertInto);

                            for (int p = 1; p < hParts.Length; p++)
                            {
                                strValues = hParts[p].Split(new string[] { "/*" }, StringSplitOptions.None)[0];
                                int iRowsStart = strValues.IndexOf(") VALUES", StringComparison.Ordinal) + ") VALUES".Length;
                                strHeader = "INSERT INTO" + strValues.Substring(0, iRowsStart);
                                // Rows are separated on "),", except where that sequence appears
                                // inside a quoted value.
                                hInsert = SplitRows(strValues.Substring(iRowsStart));

                                strInsertInto = strHeader;

                                //Send the rows by packets of 500
                                for (int ii = 0; ii < hInsert.Length; ii++)
                                {
                                    // Each row but the last gets back the ")," the split removed, so
                                    // every batch is header plus rows joined by commas.
                                    strInsertInto += hInsert[ii] + (ii == hInsert.Length - 1 ? "" : "),");

                                    // The last row still carries the dump's own ");" terminator,
                                    // so it is sent as is. Flushes happen after rows 500, 1000 and
                                    // so on, so the first batch holds 501 rows and each later full
                                    // batch 500, each ended by trimming the trailing comma and
                                    // adding ';'.
                                    if (ii == hInsert.Length - 1)
                                    {
                                        msbBackup.ImportFromString(strInsertInto);
                                    }
                                    else if (ii % 500 == 0 && ii != 0)
                                    {
                                        msbBackup.ImportFromString(strInsertInto.TrimEnd(',') + ";");
                                        strInsertInto = strHeader;
                                    }
                                }
                            }
                        }
                    }

                    // Reached only when every import call returned without throwing; any exception
                    // skips the message and log and leaves bReturn false.
                    close();
                    MessageBox.Show(string.Format("File has been import from\n{0}", x_strPath), "Import database", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ManageLog.SetLog("Import in database", new string[] { x_strPath });
                    bReturn = true;
                }
                else
                {
                    MessageDetails.Show("Access denied", "Sorry but you don't have the access for this action", Global.UserAccess.ToString().Replace(":", ":,").Split(','));
                }
            }
            catch (MySqlException e)
            {
                MessageDetails.Show(string.Format("Error SQL {0}", e.Number), e.Message, new string[] { x_strPath });
            }
            catch
            {
                MessageBox.Show("Error while importing file", "Import table", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }              

            close();
            Utils.DefaultCursor();

            return bReturn;
        }
        
        /// <summary>
        /// Splits a VALUES list on ")," found outside single quotes and removes each separator.
        /// Inside quotes a backslash skips the next character, so \' does not end the string, and a
        /// doubled '' toggles twice and leaves the state unchanged. The result always has at least
        /// one element; an empty string gives one empty row.
        /// </summary>
        private static string[] SplitRows(string x_strValues)
        {
            List<string> lstRows = new List<string>();
            bool bInQuote = false;
            int iStart = 0;

            for (int i = 0; i < x_strValues.Length; i++)
            {
                char c = x_strValues[i];
                if (bInQuote && c == '\\')
                {
                    i++;
                }
                else if (c == '\'')
                {
                    bInQuote = !bInQuote;
                }
                else if (!bInQuote && c == ')' && i + 1 < x_strValues.Length && x_strValues[i + 1] == ',')
                {
                    // The row ends before ')', and scanning resumes after the ',' so the next row
                    // begins at its '('.
                    lstRows.Add(x_strValues.Substring(iStart, i - iStart));
                    iStart = i + 2;
                    i++;
                }
            }
            lstRows.Add(x_strValues.Substring(iStart));

            return lstRows.ToArray();
        }

        /// <summary>
        /// Return the reuiqest type
        /// </summary>
        /// <param name="x_strRequest"></param>
        /// <returns></returns>
        public static RequestType GetRequestType(string x_strRequest)
        {
            // Matching is on the upper-cased text with StartsWith, so "select" and "Select" both
            // give Select, and a null request throws at ToUpper.
            RequestType rtType = RequestType.Undefined;
            string strUpper = x_strRequest.ToUpper();

            if (strUpper.StartsWith("SELECT"))
            {
                rtType = RequestType.Select;
            }
            else if (strUpper.StartsWith("INSERT"))
            {
                rtType = RequestType.Insert;
            }
            else if (strUpper.StartsWith("UPDATE"))
            {
                rtType = RequestType.Update;
            }
            else if (strUpper.StartsWith("DELETE"))
            {
                rtType = RequestType.Delete;
            }
            else if (strUpper.StartsWith("DROP") || strUpper.StartsWith("TRUNCATE"))
            {
                // TRUNCATE is classed with DROP because both remove data.
                rtType = RequestType.Drop;
            }
            else if (strUpper.StartsWith("ALTER"))
            {
                rtType = RequestType.Alter;
            }

            return rtType;
        }
        #endregion
    }
}
