/*
 * Builds audit rows for changes made through MySQL request text and writes them to the Log or
 * LogStock table. InitLog reads the verb, table, fields and values out of the request by splitting
 * on keywords, backticks and quoted values. For a table listed in m_WatchTable, it combines these
 * with the row currently stored and turns the resulting column entries into one INSERT, kept in
 * the static m_strRequest. SetLog(ManageDataBase) then sends that pending INSERT, so the two are
 * called in that order for each logged request. Names are shortened through m_strAlias, whose
 * "$Stock" marker selects LogStock and is stripped before sending. The second SetLog overload
 * writes a manual row through the database given to InitDataBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Tools
{
    /// <summary>
    /// Every member is static, so the pending trace and the database for manual entries are shared
    /// by all callers in the process; one InitLog/SetLog pair must not be interleaved with another,
    /// or one trace replaces the other.
    /// </summary>
    public static class ManageLog
    {
        /// <summary>
        /// Database connected as class variable
        /// </summary>
        private static ManageDataBase m_ConnectedDataBase { get; set; }
        /// <summary>
        /// Initialisation of database variable (This variable is useful only for manual log databases)
        /// </summary>
        public static void InitDataBase(ManageDataBase x_ConnectedDataBase)
        {
            // Only the manual SetLog overload reads this database; InitLog and the other SetLog
            // take their database as an argument.
            m_ConnectedDataBase = x_ConnectedDataBase;
        }
        /// <summary>
        /// Resquest for a trace as class
        /// </summary>
        private static string m_strRequest { get; set; }

        /// <summary>
        /// Initialisation of trace request
        /// </summary>
        /// <param name="x_ConnectedDataBase">Connected database to the main database for verification</param>
        /// <param name="x_strRequest">Request to analyse it if some tables need to generate a trace</param>
        public static void InitLog(ManageDataBase x_ConnectedDataBase, string x_strRequest)
        {
            // Builds the log INSERT for one request and keeps it in m_strRequest without sending
            // it. Update and Delete values are compared with the database as it stands now, so
            // this must run before the request itself is sent: after an update the stored values
            // already equal the new ones and no change is found, and after a delete the row is
            // gone and only the key is logged.
            MySQLRequestCreator l_MySQLRequestCreator = new MySQLRequestCreator();

            RequestSimplifier l_RequestSimplifier = new RequestSimplifier(x_ConnectedDataBase);

            List<string> l_strColumnValue = new List<string>();

            ManageDataBase.RequestType l_RequestType = ManageDataBase.GetRequestType(x_strRequest);

            // These three entries are always present, and the count test after the switch relies
            // on there being exactly three; adding another fixed column here means raising that
            // threshold.
            l_strColumnValue.Add("N°=NULL");
            l_strColumnValue.Add("DateLog=" + Global.CurrentDateTime);
            l_strColumnValue.Add("User=" + Global.UserAccess.Username);

            // The table name is the first backtick-quoted name after the verb, e.g. "UPDATE
            // `Stock` SET ..." gives Stock; it is compared with watched table names ignoring case.
            string l_strMainTable = GetMainTable(x_strRequest, l_RequestType);

            // For an update this is the first backtick-quoted name after SET, while the default
            // variant below reads the first field of the WHERE clause, which multi-entry
            // FirstField lists are matched against.
            string l_strFirstField = GetFirstField(x_strRequest, l_RequestType);
            string l_strFirstFieldByDefault = GetFirstField(x_strRequest, ManageDataBase.RequestType.Undefined);

            string l_strAlias;
            // Select, Drop, Alter and Undefined requests match no case and leave only the three
            // fixed entries, so no trace is kept for them.
            switch (l_RequestType)
            {
                case ManageDataBase.RequestType.Insert:
                    {
                        for (int i = 0; i < m_WatchTable.Length; i++)
                        {
                            if(l_strMainTable.ToUpper() == m_WatchTable[i].TableName.ToUpper())
                            {
                                // Index 0 picks the first alias of each key; e.g. table Stock
                                // gives "$StockStock Location", whose marker later routes the
                                // trace to LogStock.
                                l_strAlias = GetAlias(m_WatchTable[i].TableName, 0);

                                l_strColumnValue.AddRange(InsertTable(m_WatchTable[i].TableName,
                                                                      m_WatchTable[i].PrimaryKey,
                                                                      x_strRequest,
                                                                      m_WatchTable[i].WatchInsertString,
                                                                      l_strAlias,
                                                                      x_ConnectedDataBase));
                            }
                        }

                        break;
                    }
                case ManageDataBase.RequestType.Update:
                    {
                        for (int i = 0; i < m_WatchTable.Length; i++)
                        {
                            if (l_strMainTable.ToUpper() == m_WatchTable[i].TableName.ToUpper())
                            {
                                // A single-entry FirstField is checked against the first SET
                                // field, with "*" accepting any update; e.g. Case is logged only
                                // when `Case` is the first field set, while every update to BOM is
                                // logged.
                                if(m_WatchTable[i].FirstField.Length == 1)
                                {
                                    if ((m_WatchTable[i].FirstField[0].ToUpper() == l_strFirstField.ToUpper() || m_WatchTable[i].FirstField[0].ToUpper() == "*"))
                                    {
                                        l_strAlias = GetAlias(m_WatchTable[i].TableName, 0);

                                        l_strColumnValue.AddRange(ModifyTable(m_WatchTable[i].TableName,
                                                                              m_WatchTable[i].PrimaryKey,
                                                                              x_strRequest,
                                                                              x_ConnectedDataBase,
                                                                              l_strAlias,
                                                                              m_WatchTable[i].WatchInsertString));
                                    }
                                }
                                else
                                {
                                    // A multi-entry list is matched against the first WHERE field
                                    // instead, and the position j of the match selects which alias
                                    // of each key names the table; keys with no alias at position
                                    // j leave their text unchanged.
                                    for (int j = 0; j < m_WatchTable[i].FirstField.Length; j++)
                                    {
                                        if (m_WatchTable[i].FirstField[j].ToUpper() == l_strFirstFieldByDefault.ToUpper())
                                        {
                                            l_strAlias = GetAlias(m_WatchTable[i].TableName, j);

                                            l_strColumnValue.AddRange(ModifyTable(m_WatchTable[i].TableName,
                                                                              m_WatchTable[i].PrimaryKey,
                                                                              x_strRequest,
                                                                              x_ConnectedDataBase,
                                                                              l_strAlias,
                                                                              m_WatchTable[i].WatchInsertString));
                                        }
                                    }
                                }

                                
                            }
                        }

                        break;
                    }
                case ManageDataBase.RequestType.Delete:
                    {

                        for (int i = 0; i < m_WatchTable.Length; i++)
                        {
                            if (l_strMainTable.ToUpper() == m_WatchTable[i].TableName.ToUpper())
                            {
                                l_strAlias = GetAlias(m_WatchTable[i].TableName, 0);

                                l_strColumnValue.AddRange(DeleteTable(m_WatchTable[i].TableName,
                                                                      m_WatchTable[i].PrimaryKey,
                                                                      x_strRequest,
                                                                      m_WatchTable[i].WatchInsertString,
                                                                      l_strAlias,                                                                    
                                                                      x_ConnectedDataBase));
                            }
                        }

                        break;
                    }
            }

            // More than three entries means a watched table added at least its Action entry; an
            // update of an unwatched table leaves three, which clears any pending trace so a later
            // SetLog sends nothing.
            if(l_strColumnValue.Count > 3)
            {
                // Any entry containing "$Stock" sends the row to LogStock instead of Log; the
                // marker comes from the aliases of the keys Stock, BOMorder, MFGorder and BL, and
                // because aliases replace substrings a column such as "Stock ID" picks it up too.
                m_strRequest = l_MySQLRequestCreator.InsertInTable(l_strColumnValue.Where(x_strData => x_strData.Contains("$Stock")).Count() > 0 ? "LogStock" : "Log", l_strColumnValue.ToArray());
            }
            else
            {
                m_strRequest = null;
            }

        }
        /// <summary>
        /// Sends the trace prepared by InitLog with ForceWrite; a null or empty pending request
        /// sends nothing. m_strRequest is not cleared after sending, so calling this again without
        /// a new InitLog sends the same row again.
        /// </summary>
        public static void SetLog(ManageDataBase x_ConnectedDataBase)
        {
            if(m_strRequest != "" && m_strRequest != null)
            {
                if (m_strRequest.Contains("$Stock"))
                {
                    // Every "$Stock" marker in the whole INSERT text is removed, e.g.
                    // "$StockDelivery note" becomes "Delivery note"; the table choice was already
                    // made from it.
                    m_strRequest = m_strRequest.Replace("$Stock", "");
                }

                x_ConnectedDataBase.SendRequest(m_strRequest, ManageDataBase.Access.ForceWrite);
            }
            
        }
        /// <summary>
        /// Sets a log
        /// </summary>
        /// <param name="x_strAction">Action of the log</param>
        /// <param name="x_strData">Data of the log</param>
        public static void SetLog(string x_strAction, params string[] x_strData)
        {
            // Writes a manual entry at once, always into Log and never LogStock, and leaves the
            // pending trace in m_strRequest untouched.
            MySQLRequestCreator l_MySQLRequestCreator = new MySQLRequestCreator();
            List<string> l_strColumnValue = new List<string>();
            l_strColumnValue.Add("N°=NULL");
            l_strColumnValue.Add("DateLog=" + Global.CurrentDateTime);
            l_strColumnValue.Add("User=" + Global.UserAccess.Username);
            l_strColumnValue.Add("Action="+x_strAction);

            // Items 1 to 4 fill Comment1 to Comment4 and items 5 to 8 fill OldComment1 to
            // OldComment4; e.g. six items give Comment1-4 plus OldComment1-2, and any item past
            // the eighth is dropped.
            for (int i = 0; i < x_strData.Length; i++)
            {
                if(i < 4)
                {
                    l_strColumnValue.Add(string.Format("Comment{0}={1}", i+1, x_strData[i]));
                }
                else if (i < 8)
                {
                    l_strColumnValue.Add(string.Format("OldComment{0}={1}", i-3, x_strData[i]));
                }
            }

            // Without a prior InitDataBase call the entry is built and silently discarded.
            if (m_ConnectedDataBase != null)
            {
                m_ConnectedDataBase.SendRequest(l_MySQLRequestCreator.InsertInTable("Log", l_strColumnValue.ToArray()), ManageDataBase.Access.ForceWrite);
            }
            
        }

        #region Server Handler

        #region Find Value 
        /// <summary>
        /// Gets Main table of the request
        /// </summary>
        /// <param name="x_strRequest">Request analysed</param>
        /// <param name="x_RequestType">Type of request</param>
        public static string GetMainTable(string x_strRequest, ManageDataBase.RequestType x_RequestType)
        {
            // For Undefined and Drop the keyword stays "Not implemented", so unless the request
            // contains that literal text the split gives one piece and the result is "#Not
            // found#".
            string l_strSearchMainTable = "Not implemented";
            switch (x_RequestType)
            {
                case ManageDataBase.RequestType.Undefined:
                case ManageDataBase.RequestType.Drop:

                    break;
                case ManageDataBase.RequestType.Select:
                case ManageDataBase.RequestType.Delete:
                    l_strSearchMainTable = "FROM";
                    break;
                case ManageDataBase.RequestType.Insert:
                    l_strSearchMainTable = "INSERT";               
                    break;
                case ManageDataBase.RequestType.Update:
                    l_strSearchMainTable = "UPDATE";
                    break;
                case ManageDataBase.RequestType.Alter:
                    l_strSearchMainTable = "TABLE";
                    break;
                default:
                    // Only a RequestType value outside the listed cases reaches here; after the
                    // message the search still runs with "Not implemented".
                    MessageBox.Show("Error switch", "utils.cs l990", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }

            var l_strResult = "#Not found#";
            // The split is on the literal, case-sensitive keyword anywhere in the text, and the
            // result is what lies between the first two backticks after its first occurrence; e.g.
            // "DELETE FROM `BOM` WHERE ..." splits at FROM and yields BOM, while no backticks
            // there gives "#Not found#".
            var l_strSplitted = x_strRequest.Split(new string[] { l_strSearchMainTable }, StringSplitOptions.None);

            if (l_strSplitted.Length > 1)
            {
                l_strSplitted = l_strSplitted[1].Split('`');
                if(l_strSplitted.Length > 1)
                {
                    l_strResult = l_strSplitted[1];
                }
            }

            return l_strResult;
        }
        
        /// <summary>
        /// Gets first field of the request
        /// </summary>
        /// <param name="x_strRequest">Request analysed</param>
        /// <param name="x_RequestType">Type of request</param>
        private static string GetFirstField(string x_strRequest, ManageDataBase.RequestType x_RequestType)
        {
            // Returns a field name found by its position in the backtick-split text, or "#Not
            // found#"; Select, Delete, Drop and Alter are never parsed, so they always return
            // "#Not found#".
            string l_strTypeRequest = "FROM";

            var l_strResult = "#Not found#";
            string[] l_strSplitted;

            switch (x_RequestType)
            {
                case ManageDataBase.RequestType.Undefined:
                case ManageDataBase.RequestType.Insert:
                    // Undefined and Insert read the WHERE clause, which must name the field as
                    // `Table`.`Field`: splitting " `Stock`.`ID`='5'" on backticks gives [" ",
                    // "Stock", ".", "ID", "='5'"], so index 3 is ID.
                    l_strTypeRequest = "WHERE";

                    l_strSplitted = x_strRequest.Split(new string[] { l_strTypeRequest }, StringSplitOptions.None);

                    if (l_strSplitted.Length > 1)
                    {
                        l_strSplitted = l_strSplitted[1].Split('`');
                        if (l_strSplitted.Length > 3)
                        {
                            l_strResult = l_strSplitted[3];
                        }
                    }

                    break;
                case ManageDataBase.RequestType.Select:
                case ManageDataBase.RequestType.Delete:
                    l_strTypeRequest = "SELECT";
                    break;
                case ManageDataBase.RequestType.Update:
                    // Update takes the first backtick-quoted name after SET, e.g. "SET
                    // `Drawer`='3'" gives Drawer.
                    l_strTypeRequest = "SET";

                    l_strSplitted = x_strRequest.Split(new string[] { l_strTypeRequest }, StringSplitOptions.None);

                    if (l_strSplitted.Length > 1)
                    {
                        l_strSplitted = l_strSplitted[1].Split('`');
                        if (l_strSplitted.Length > 1)
                        {
                            l_strResult = l_strSplitted[1];
                        }
                    }

                    break;
                case ManageDataBase.RequestType.Drop:
                case ManageDataBase.RequestType.Alter:
                    break;
                default:
                    MessageBox.Show("Error switch", "utils.cs l990", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }


            return l_strResult;
        }

        /// <summary>
        /// Reads the value the request text gives for a field, with the reading rule chosen by the
        /// request type; it returns "" for NULL, and "#Not found#" when the field or clause is
        /// missing or the type is not handled. Values are expected to be single-quoted with
        /// backslash escapes, or bare NULL.
        /// </summary>
        private static string GetValue(string x_strRequest, string x_strField, ManageDataBase.RequestType x_RequestType)
        {
            var l_strResult = "#Not found#";
            string[] l_strSplitted;
            switch (x_RequestType)
            {
                case ManageDataBase.RequestType.Insert:
                    {
                        l_strSplitted = x_strRequest.Split(new string[] { "VALUES" }, StringSplitOptions.None);

                        if (l_strSplitted.Length > 1)
                        {
                            // Column names are taken between the first '(' and VALUES, split at
                            // commas and trimmed, so column i pairs with the i-th quoted value or
                            // NULL; e.g. "INSERT INTO `Case` (`Case`, `Comment`) VALUES ('0603',
                            // NULL);" with Comment gives column 1, whose NULL match has an empty
                            // group and yields "".
                            var l_strValueField = l_strSplitted[0].Substring(l_strSplitted[0].IndexOf('(') + 1).Split(',');

                            for (int i = 0; i < l_strValueField.Length; i++)
                            {
                                if (l_strValueField[i].Trim(' ', ';', ')', '(').ToUpper() == string.Format("`{0}`", x_strField).ToUpper())
                                {
                                    // The values are read whole: a quoted value, its escapes and commas included, or NULL
                                    l_strResult = Regex.Matches(l_strSplitted[1], @"'((?:\\.|[^'\\])*)'|NULL")[i].Groups[1].Value;

                                    // A quoted text reading null, in any letter case, is also
                                    // turned into "", the same as bare NULL.
                                    l_strResult = l_strResult.ToUpper() == "null".ToUpper() ? "" : l_strResult;
                                }
                            }
                        }
                        break;
                    }
                case ManageDataBase.RequestType.Update:
                    {
                        // The first occurrence of `field`= decides, and the name must be followed
                        // directly by '=' with no space; it may sit in SET or, for a key, in the
                        // WHERE clause, where a `Table`.`Field`= form also matches.
                        l_strSplitted = x_strRequest.Split(new string[] { string.Format("`{0}`=", x_strField) }, StringSplitOptions.None);
                        if (l_strSplitted.Length > 1)
                        {
                            if (l_strSplitted[1].StartsWith("NULL"))
                            {
                                l_strResult = "";
                            }
                            else
                            {
                                // Regex.Split keeps captured groups, so piece 1 is the first
                                // quoted content: "'3', `Box`='A'" splits into ["", "3", ",
                                // `Box`=", "A", ""], giving 3.
                                l_strSplitted = Regex.Split(l_strSplitted[1], @"'((?:\\.|[^'\\])*)'");
                                if (l_strSplitted.Length > 1)
                                {
                                    l_strResult = l_strSplitted[1];
                                }
                            }                                
                        }
                    }
                    break;
                case ManageDataBase.RequestType.Delete:
                    {
                        // This case ignores x_strField and returns the first value of the WHERE
                        // clause, which must start as `Table`.`Field`=; piece 4 of the backtick
                        // split is "='12'...", whose quoted content 12 is returned.
                        l_strSplitted = x_strRequest.Split(new string[] { "WHERE" }, StringSplitOptions.None);

                        if (l_strSplitted.Length > 1)
                        {
                            l_strSplitted = l_strSplitted[1].Split('`');
                            if (l_strSplitted.Length > 4)
                            {
                                l_strSplitted = Regex.Split(l_strSplitted[4], @"'((?:\\.|[^'\\])*)'");
                                if (l_strSplitted.Length > 1)
                                {
                                    l_strResult = l_strSplitted[1];
                                }
                            }
                        }

                        break;
                    }
                case ManageDataBase.RequestType.Undefined:
                case ManageDataBase.RequestType.Drop:
                case ManageDataBase.RequestType.Alter:
                case ManageDataBase.RequestType.Select:

                    break;
            }
            // The value is read from the escaped request text, so its escapes are undone once
            return Regex.Replace(l_strResult, @"\\(.)", "$1");
        }

        #endregion
        #region Generate Requests
        /// <summary>
        /// For an update of a watched table, reads the key values from the request and fetches the
        /// current row by them. Each column whose value in the request differs from the stored one
        /// becomes a Comment/OldComment pair; when no row matches, the watched fields' request
        /// values are logged instead.
        /// </summary>
        private static string[] ModifyTable(string x_strTable, string x_strPrimaryKey, string x_strRequest, ManageDataBase x_ConnectedDataBase, string x_strAlias, string[] x_strDefault)
        {
            // Composite keys are ';'-separated, e.g. "Part Number;Mfr Part Number ID".
            string[] l_strPrimaryKey = x_strPrimaryKey.Split(';');
            string[] l_strPksWhere = new string[l_strPrimaryKey.Length];
            string l_strPrimary = "";

            for (int i = 0; i < l_strPrimaryKey.Length; i++)
            {
                l_strPrimary += GetValue(x_strRequest, l_strPrimaryKey[i], ManageDataBase.RequestType.Update);
                // l_strPrimary accumulates the values joined by ", ", and the condition takes the
                // part after its last comma, which is the value just added; e.g. PN1 and 7 give
                // "Part Number=PN1", then "PN1, 7" and "Mfr Part Number ID=7", so only text after
                // a value's own last comma would reach the condition.
                l_strPksWhere[i] = string.Format("{0}={1}", l_strPrimaryKey[i], l_strPrimary.Split(',')[l_strPrimary.Split(',').Length - 1].Trim());

                if (i != l_strPrimaryKey.Length - 1)
                {
                    l_strPrimary += ", ";
                }
            }

            int l_iIndex = 0;
            var l_requestCreator = new MySQLRequestCreator();
            // Only the first returned row is compared below.
            var l_requestResult = x_ConnectedDataBase.SendRequest(l_requestCreator.SelectAllInTable(x_strTable,
                                                                                                     l_requestCreator.CreateCondition(x_strTable,
                                                                                                                                      l_strPksWhere)), ManageDataBase.Access.ForceRead);
            

            string l_strValue = "";
            string l_strCommentValue = "";
            List<string> l_strCommentLog = new List<string>();

            // The Action entry reads e.g. "Action=$StockStock Location Modify [12]", or "[PN1, 7]"
            // for a composite key.
            l_strCommentLog.Add(string.Format("Action={0} Modify [{1}]", x_strAlias, l_strPrimary));

            if (l_requestResult.Rows.Count > 0)
            {
                for (int i = 0; i < l_requestResult.Columns.Count; i++)
                {
                    
                    // Columns not assigned in the request give "#Not found#" and are skipped; a
                    // key column found in WHERE equals its stored value and is skipped too.
                    l_strValue = GetValue(x_strRequest, l_requestResult.Columns[i].ColumnName, ManageDataBase.RequestType.Update);

                    // At most four changes are logged, as Comment n = "column: new value" and
                    // OldComment n = stored value; the comparison ignores case and uses the stored
                    // value's ToString, so a change in letter case alone is not logged.
                    if (l_iIndex < 4)
                    {
                        if (l_strValue != "#Not found#")
                        {
                            if (l_strValue.ToUpper() != l_requestResult.Rows[0][l_requestResult.Columns[i].ColumnName].ToString().ToUpper())
                            {
                                l_strCommentLog.Add(string.Format("Comment{0}={1}: {2}", l_iIndex + 1, l_requestResult.Columns[i].ColumnName, l_strValue));
                                l_strCommentLog.Add(string.Format("OldComment{0}={1}", l_iIndex + 1, l_requestResult.Rows[0][l_requestResult.Columns[i].ColumnName]));
                                l_iIndex++;
                            }                               
                        }
                    }
                }
            }
            else
            {
                // With no stored row, up to eight watched fields are logged with their request
                // values, the first four as Comment1-4 and the next four as OldComment1-4, each as
                // "alias: value"; a null list adds nothing.
                for (int i = 0; i < (x_strDefault == null ? 0 : x_strDefault.Length); i++)
                {
                    l_strCommentValue = GetAlias(x_strDefault[i], 0);

                    if (i < 4)
                    {
                        l_strCommentLog.Add(string.Format("Comment{0}={1}: {2}", i + 1, l_strCommentValue, GetValue(x_strRequest, x_strDefault[i], ManageDataBase.RequestType.Update)));
                    }
                    else if (i < 8)
                    {
                        l_strCommentLog.Add(string.Format("OldComment{0}={1}: {2}", i - 3, l_strCommentValue, GetValue(x_strRequest, x_strDefault[i], ManageDataBase.RequestType.Update)));
                    }
                }
            }

             return l_strCommentLog.ToArray();
        }



        /// <summary>
        /// For an insert, builds the Action entry and up to eight "alias: value" entries from the
        /// values the request gives for the watched fields, then fills in a key that the request
        /// did not supply from the table.
        /// </summary>
        private static string[] InsertTable(string x_strTable, string x_strPrimaryKey, string x_strRequest, string[] x_strWatchField, string x_strAlias, ManageDataBase x_ConnectedDataBase)
        {
            var l_requestCreator = new MySQLRequestCreator();

            DataTable l_dtbRequest;

            Condition[] l_Condition = new Condition[x_strWatchField.Length];
            string l_strValue = "";

            #region Request data
            string[] l_strPrimaryKey = x_strPrimaryKey.Split(';');
            string[] l_strPksWhere = new string[l_strPrimaryKey.Length];

            string l_strPrimary = "";

            for (int i = 0; i < l_strPrimaryKey.Length; i++)
            {
                // Keys are read with the Insert rule, so a key given as NULL yields "" and the
                // Action shows "[]".
                l_strPrimary += GetValue(x_strRequest, l_strPrimaryKey[i], ManageDataBase.RequestType.Insert);
                l_strPksWhere[i] = string.Format("{0}={1}", l_strPrimaryKey[i], l_strPrimary.Split(',')[l_strPrimary.Split(',').Length - 1].Trim());

                if (i != l_strPrimaryKey.Length - 1)
                {
                    l_strPrimary += ", ";
                }
            }
            #endregion

            List<string> l_strCommentLog = new List<string>();
            string l_strColumnComment = "";

            string[] l_strKeys = m_strAlias.Keys.ToArray();

            l_strCommentLog.Add(string.Format("Action={0} Add [{1}]", x_strAlias, l_strPrimary));

            for (int i = 0; i < x_strWatchField.Length; i++)
            {
                l_strColumnComment = GetAlias(x_strWatchField[i], 0);

                l_strValue = GetValue(x_strRequest, x_strWatchField[i], ManageDataBase.RequestType.Insert);

                // Fields 1-4 go to Comment1-4 and fields 5-8 to OldComment1-4; PartNumber, with
                // seven watched fields, uses Comment1-4 and OldComment1-3, and a ninth field would
                // be dropped.
                if (i < 4)
                {
                    l_strCommentLog.Add(string.Format("Comment{0}={1}: {2}", i + 1, l_strColumnComment, l_strValue));
                }
                else if (i < 8)
                {
                    l_strCommentLog.Add(string.Format("OldComment{0}={1}: {2}", i - 3, l_strColumnComment, l_strValue));
                }

                l_Condition[i] = new Condition() { Table = x_strTable, Restriction = string.Format("{0}={1}", x_strWatchField[i], l_strValue == "" ? "VOID" : l_strValue) };
            }

            // Only the key columns are selected; the trailing ';' is trimmed so the ORDER BY on
            // the first key, descending, can be appended, making row 0 the row with the highest
            // first key at the time of this query.
            l_dtbRequest = x_ConnectedDataBase.SendRequest(l_requestCreator.SelectInTable(x_strTable,
                                                                                           l_strPrimaryKey).TrimEnd(';') + string.Format(" ORDER BY `{0}`.`{1}` DESC;", x_strTable, l_strPrimaryKey[0]),
                                                           ManageDataBase.Access.ForceRead);

            if (l_dtbRequest.Rows.Count > 0)
            {
                l_strValue = "";
                // Row 0's key columns are joined with ", ", the same form as the Action list.
                for (int i = 0; i < l_dtbRequest.Columns.Count; i++)
                {
                    l_strValue += l_dtbRequest.Rows[0][i].ToString();

                    if (i != l_dtbRequest.Columns.Count - 1)
                    {
                        l_strValue += ", ";
                    }
                }

                // Only an Action whose whole key list is "#Not found#" or empty is rewritten; a
                // composite key with one part missing, such as "[#Not found#, 7]" or "[, 7]",
                // stays as it is.
                l_strCommentLog[0] = l_strCommentLog[0].Replace("[#Not found#]", string.Format("[{0}]", l_strValue));
                l_strCommentLog[0] = l_strCommentLog[0].Replace("[]", string.Format("[{0}]", l_strValue));
            }

            return l_strCommentLog.ToArray();
        }




        /// <summary>
        /// For a delete, builds the Action entry and logs the watched fields of the matching row
        /// with their stored values.
        /// </summary>
        private static string[] DeleteTable(string x_strTable, string x_strPrimaryKey, string x_strRequest, string[] x_strWatchField, string x_strAlias, ManageDataBase x_ConnectedDataBase)
        {
            var l_requestCreator = new MySQLRequestCreator();

            string[] l_strPrimaryKey = x_strPrimaryKey.Split(';');
            string[] l_strPksWhere = new string[l_strPrimaryKey.Length];

            string l_strPrimary = "";

            for (int i = 0; i < l_strPrimaryKey.Length; i++)
            {
                // Keys are read with the Update rule, which finds `key`= anywhere in the text,
                // here in the WHERE clause; e.g. "WHERE `BL`.`DN N°`='A1'" gives A1 for the key DN
                // N°.
                l_strPrimary += GetValue(x_strRequest, l_strPrimaryKey[i], ManageDataBase.RequestType.Update);
                l_strPksWhere[i] = string.Format("{0}={1}", l_strPrimaryKey[i], l_strPrimary.Split(',')[l_strPrimary.Split(',').Length - 1].Trim());

                if (i != l_strPrimaryKey.Length - 1)
                {
                    l_strPrimary += ", ";
                }
            }

            List<string> l_strCommentLog = new List<string>();
            string l_strColumnComment = "";
            string[] l_strKeys = m_strAlias.Keys.ToArray();

            DataTable l_dtbRequest = x_ConnectedDataBase.SendRequest(l_requestCreator.SelectInTable(x_strTable, x_strWatchField, l_requestCreator.CreateCondition(x_strTable, l_strPksWhere)), ManageDataBase.Access.ForceRead);


            l_strCommentLog.Add(string.Format("Action={0} Delete [{1}]", x_strAlias, l_strPrimary));
            // When no row matches the keys, only the Action entry is returned.
            if (l_dtbRequest.Rows.Count > 0)
            {
                
                for (int i = 0; i < l_dtbRequest.Columns.Count; i++)
                {
                    // Column names come back from the result and are aliased here, e.g.
                    // "Cabinet/Shelf" becomes "Cabinet"; columns 1-4 fill Comment1-4 and columns
                    // 5-8 fill OldComment1-4.
                    l_strColumnComment = GetAlias(l_dtbRequest.Columns[i].ColumnName, 0);

                    if (i < 4)
                    {
                        l_strCommentLog.Add(string.Format("Comment{0}={1}: {2}", i + 1, l_strColumnComment, l_dtbRequest.Rows[0][i]));
                    }
                    else if(i < 8)
                    {
                        l_strCommentLog.Add(string.Format("OldComment{0}={1}: {2}", i - 3, l_strColumnComment, l_dtbRequest.Rows[0][i]));
                    }
                }
            }

            return l_strCommentLog.ToArray();
        }
        #endregion

        /// <summary>
        /// Maps a text to its short forms, applied by GetAlias as plain substring replacement; each
        /// entry here has one form, used at index 0, and a form containing "$Stock" routes the
        /// trace to LogStock before the marker is stripped.
        /// </summary>
        private static Dictionary<string, string[]> m_strAlias { get; } = new Dictionary<string, string[]>()
        {
            { "MfrPartNumber"           , new string[] { "MPN"                  } },
            { "PartNumberAssembly"      , new string[] { "MPN attach"           } },
            { "PartNumber"              , new string[] { "PN"                   } },
            { "PCBAssembly"             , new string[] { "PCB"                  } },
            { "Tolerance"               , new string[] { "Tol."                 } },
            { "Description"             , new string[] { "Desc."                } },
            { "Allegro_PCB_Footprint"   , new string[] { "PCB Footprint"        } },
            { "Jedec Name"              , new string[] { "Jedec"                } },
            { "Mfr Item No"             , new string[] { "MFR Item"             } },
            { "Manufacturer Name"       , new string[] { "MFR"                  } },
            { "Part Reference"          , new string[] { "Ref"                  } },
            { "Part Number"             , new string[] { "PN"                   } },
            { "Mfr Part Number ID"      , new string[] { "MPN"                  } },
            { "Stock"                   , new string[] { "$StockStock Location" } },
            { "Cabinet/Shelf"           , new string[] { "Cabinet"              } },
            { "BOMorder"                , new string[] { "$StockB OM order"     } },
            { "MFGorder"                , new string[] { "$StockMFG order"      } },
            { "BL"                      , new string[] { "$StockDelivery note"  } },
            { "BOM"                     , new string[] { "BOM Ref"              } },
            { "B OM"                    , new string[] { "BOM"                  } }
        };
        /// <summary>
        /// Generate an array of string with tables to watch
        /// </summary>
        private static TSetLog[] m_WatchTable { get; } = new TSetLog[]
        {
            new TSetLog()
            {
                // Each entry gives a watched table, the fields that trigger an update trace, its
                // key columns, and the fields written for inserts, deletes and updates that find
                // no stored row.
                TableName = "PartNumber",
                FirstField = new string[] { "Part Number" },
                PrimaryKey = "Part Number",
                WatchInsertString = new string[] { "Short Description", "Part Type", "Case", "Value", "Schematic Part", "Rating", "Tolerance" }
            },
            new TSetLog()
            {
                TableName = "Case",
                FirstField = new string[] { "Case" },
                PrimaryKey = "Case",
                WatchInsertString = new string[] { "Allegro_PCB_Footprint", "Comment", "Jedec Name", "Pin Number" }
            },
            new TSetLog()
            {
                TableName = "MfrPartNumber",
                FirstField = new string[] { "ID" },
                PrimaryKey = "ID",
                WatchInsertString = new string[] { "Mfr Item No", "Manufacturer Name", "Comment" }
            },
            new TSetLog()
            {
                TableName = "PCBAssembly",
                FirstField = new string[] { "*" },
                PrimaryKey = "PCB",
                WatchInsertString = new string[] { "Description", "Project", "Remarks", "User" }
            },
            new TSetLog()
            {
                TableName = "BOM",
                FirstField = new string[] { "*" },
                PrimaryKey = "BOM ID",
                WatchInsertString = new string[] { "PCB", "Part Reference", "BOM ID", "Part Number" }
            },
            new TSetLog()
            {
                TableName = "PartNumberAssembly",
                FirstField = new string[] { "*" },
                PrimaryKey = "Part Number;Mfr Part Number ID",
                WatchInsertString = new string[] { "Part Number", "Mfr Part Number ID" }
            },
            new TSetLog()
            {
                TableName = "Stock",
                FirstField = new string[] { "*" },
                PrimaryKey = "ID",
                WatchInsertString = new string[] { "Part Number", "Stock", "Cabinet/Shelf", "Drawer", "Box", "Conditioning" }
            },
            new TSetLog()
            {
                TableName = "BOMorder",
                FirstField = new string[] { "*" },
                PrimaryKey = "DN N°;PN",
                WatchInsertString = new string[] { "DN N°", "Delivered Qty", "Returned", "SuppliedMFR", "PN", "Stock ID" }
            },
            new TSetLog()
            {
                TableName = "MFGorder",
                FirstField = new string[] { "*" },
                PrimaryKey = "MFG Order",
                WatchInsertString = new string[] { "Date", "PCBA", "Batch", "Boards Qty" }
            },
            new TSetLog()
            {
                TableName = "BL",
                FirstField = new string[] { "*" },
                PrimaryKey = "DN N°",
                WatchInsertString = new string[] { "DN N°", "Sent", "Emission Date", "MFG Order" }
            }
        };

        /// <summary>
        /// Applies each alias key to the text as a case-sensitive substring replacement, each on
        /// the result of the previous ones, and returns the text unchanged when no key occurs; keys
        /// with no form at the given index are skipped.
        /// </summary>
        private static string GetAlias(string x_strOlderValue, int x_iIndexRemplace)
        {
            string[] l_strKeys = m_strAlias.Keys.ToArray();
            string l_strResult = x_strOlderValue;
            for (int i = 0; i < l_strKeys.Length; i++)
            {
                if(m_strAlias[l_strKeys[i]].Length > x_iIndexRemplace)
                {
                    // Replacements chain, so order matters: with keys in their listed order,
                    // "BOMorder" becomes "$StockB OM order", which the later "BOM" key no longer
                    // matches, and the "B OM" key then makes it "$StockBOM order"; "Short
                    // Description" becomes "Short Desc.".
                    l_strResult = l_strResult.Replace(l_strKeys[i], m_strAlias[l_strKeys[i]][x_iIndexRemplace]);
                }
            }

            return l_strResult;
        }

        #endregion
    }

    /// <summary>
    /// A table watched by the log
    /// </summary>
    public class TSetLog
    {
        /// <summary>
        /// Matched, ignoring case, against the name between the first backticks after the request's
        /// verb.
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Fields whose update is logged ("*": any field)
        /// </summary>
        public string[] FirstField { get; set; }
        /// <summary>
        /// Primary key, fields separated by ';'
        /// </summary>
        public string PrimaryKey { get; set; }
        /// <summary>
        /// Fields written in the log comments
        /// </summary>
        public string[] WatchInsertString { get; set; }
    }
}
