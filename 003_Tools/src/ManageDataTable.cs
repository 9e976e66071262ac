/*
 * Reshapes ADO.NET DataTables for BOM-style reports. Its core groups rows that share the same
 * values in a set of columns into one row, joins the grouped key values into a comma-separated
 * list, optionally adds a count, then drops, keeps or reorders columns by each Column's Width and
 * Index. DashCondensed can then collapse consecutive keys into dash ranges. The SQL-backed
 * overloads and UpdateSCPN fetch data through the ManageDataBase given to the constructor, so they
 * need that constructor. Most helpers return an edited copy, while DashCondensed, AddColumnIndex
 * and AddEmptyColumn change the table they receive.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Tools
{
    public class ManageDataTable
    {
        // DataBase connection
        private ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Table that the column-name SafeActionColumn overloads check against; it is set by the
        /// DataTable constructor or by UpdateSCPN and must be set before those overloads run.
        /// </summary>
        public DataTable m_Datatable;

        /// <summary>
        /// Builds the select statements sent by the SQL-backed CondenseList overload.
        /// </summary>
        private MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        /// <summary>
        /// Required for the SQL-backed CondenseList and DashCondensed overloads and for UpdateSCPN,
        /// which all query through this database.
        /// </summary>
        public ManageDataTable(ManageDataBase x_DataBase)
        {
            m_ConnectedDataBase = x_DataBase;
        }

        /// <summary>
        /// Leaves both fields null; the static helpers use it only to call
        /// GetColumnName(DataTable).
        /// </summary>
        public ManageDataTable()
        {

        }

        public ManageDataTable(DataTable x_DataTable)
        {
            m_Datatable = x_DataTable;
        }

        #region Methode for BOM tools  
        /// <summary>
        /// Condensing the list 
        /// </summary>
        /// <param name="x_DataToCondense"></param>
        /// <param name="x_Params"></param>
        /// <returns></returns>
        public Tuple<DataTable, Dictionary<string, int>> CondenseList(DataTable x_DataToCondense, CondensedList x_Params)
        {
            // Unpacks the parameter object into the four-column overload; a null CoutingColumn
            // means no count column is produced.
            return CondenseList( x_DataToCondense, x_Params.ColumnToCondense, x_Params.ColumnConsistence, x_Params.CoutingColumn);
        }
        /// <summary>
        /// Request SQL and condensing it 
        /// </summary>
        /// <param name="x_Params"></param>
        /// <param name="x_ColumnToCondense"></param>
        /// <param name="x_ColumnConsistence"></param>
        /// <param name="x_ColumnCountCondensed"></param>
        /// <returns></returns>
        public Tuple<DataTable, Dictionary<string, int>> CondenseList(ParamsSqlList x_Params, Column x_ColumnToCondense, Column[] x_ColumnConsistence, Column x_ColumnCountCondensed)
        {
            // Runs the multi-table select with read access and condenses the returned table, so
            // this overload fails without the database constructor.
            return CondenseList(m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(x_Params), ManageDataBase.Access.Read), x_ColumnToCondense, x_ColumnConsistence, x_ColumnCountCondensed);
        }
        /// <summary>
        /// Condensing the bom datatable
        /// </summary>
        /// <param name="x_DataToCondense"></param>
        /// <param name="x_ColumnToCondense"></param>
        /// <param name="x_ColumnConsistence"></param>
        /// <returns></returns>
        public Tuple<DataTable, Dictionary<string, int>> CondenseList(DataTable x_DataToCondense, Column x_ColumnToCondense, Column[] x_ColumnConsistence)
        {
            // Same as the full overload with no count column.
            return CondenseList(x_DataToCondense, x_ColumnToCondense, x_ColumnConsistence, null);
        }
        /// <summary>
        /// Condensing the datatable
        /// </summary>
        /// <param name="x_DataToCondense"></param>
        /// <param name="x_ColumnToCondense"></param>
        /// <param name="x_ColumnConsistence"></param> 
        /// <param name="x_ColumnCountCondensed"></param>
        /// <returns></returns>
        public Tuple<DataTable, Dictionary<string, int>> CondenseList(DataTable x_DataToCondense, Column x_ColumnToCondense, Column[] x_ColumnConsistence, Column x_ColumnCountCondensed)
        {
            // Takes the first remaining row of a working copy and selects every row whose
            // consistence columns equal its values. It writes one result row and joins those rows'
            // key values, then removes them from the copy, repeating until the copy is empty. For
            // example, rows (R1,10k), (R3,10k), (R2,1k) with key Ref and consistence Value give
            // "R1, R3" with count 2 and "R2" with count 1.
            DataTable l_RetDataTable = new DataTable();
            // Working on a copy lets matched rows be removed without touching the caller's table.
            DataTable l_DumpDataTable = x_DataToCondense.Copy();
            // Reused three times: as the fill position for generated consistence columns, as the
            // result row index, and as the next target ordinal.
            int CurrentLine = 0;
            int RowsCount = l_DumpDataTable.Rows.Count;
            string StrToAdd = "";
            string whereConditions = "";
            string[] AssociateToCondense;
            DataRow[] Condensed;
            // Collects only positive widths; a negative width removes the column and zero omits it
            // from this map.
            Dictionary<string, int> l_ColumnWidths = new Dictionary<string, int>();
            #region Initialization
            // Column initialization 
            string[] ColumnNames;
            int[] indices;
            // With no consistence columns given, every source column except the key column becomes
            // one, with only its Alias set from the column name.
            if (x_ColumnConsistence == null)
            {
                // One slot fewer when a key column exists, so the key alias is expected to name
                // one of the source columns.
                x_ColumnConsistence = new Column[l_DumpDataTable.Columns.Count - (x_ColumnToCondense == null ? 0 : 1)];
                for (int i = 0; i < l_DumpDataTable.Columns.Count; i++)
                {
                    if (x_ColumnToCondense != null)
                    {
                        if (l_DumpDataTable.Columns[i].ColumnName != x_ColumnToCondense.Alias)
                        {
                            x_ColumnConsistence[CurrentLine] = new Column();
                            x_ColumnConsistence[CurrentLine].Alias = l_DumpDataTable.Columns[i].ColumnName;
                            CurrentLine++;
                        }
                    }
                    else
                    {
                        // Without a key column, source position i maps straight to slot i.
                        x_ColumnConsistence[i] = new Column();
                        x_ColumnConsistence[i].Alias = l_DumpDataTable.Columns[i].ColumnName;
                    } 
                }
            }
            // Slot 0 is reserved for the key column and consistence names start at slot 1; slot 0
            // stays null when there is no key column, which selects the keyless branch below.
            ColumnNames = new string[x_ColumnConsistence.Length + 1];
            // Add columns to the datatable 
            if (x_ColumnToCondense != null)
            {
                ColumnNames[0] = x_ColumnToCondense.Alias;
                l_RetDataTable.Columns.Add(ColumnNames[0]);
            }
            for (int i = 0; i < x_ColumnConsistence.Length; i++)
            {
                ColumnNames[i + 1] = x_ColumnConsistence[i].Alias;
                l_RetDataTable.Columns.Add(ColumnNames[i + 1]);
            }
            if (x_ColumnCountCondensed != null)
            {
                // The count column is typed Int32 and appended last for now; the final reordering
                // places it by its Index.
                l_RetDataTable.Columns.Add(x_ColumnCountCondensed.Alias, Type.GetType("System.Int32"));
            }
            #endregion
            CurrentLine = 0;
            // Each pass removes at least one row from the copy, so the loop always ends.
            while (l_DumpDataTable.Rows.Count > 0)
            {
                // The filter is rebuilt from the current first row on every pass.
                whereConditions = "";
                // Generate where statement 
                for (int j = 1; j < ColumnNames.Length; j++)
                {
                    /// If a value is in database and it's empty, it must be add a null condition
                    if (l_DumpDataTable.Rows[0][ColumnNames[j]].ToString() == "")
                    {
                        // An empty value matches both empty strings and DBNull, because
                        // DBNull.ToString() is also empty; for a blank Value the clause is
                        // "(`Value` = '' OR `Value` IS NULL)".
                        whereConditions += string.Format("(`{0}` = '{1}' OR `{2}` IS NULL)", ColumnNames[j], l_DumpDataTable.Rows[0][ColumnNames[j]], ColumnNames[j]);
                    }
                    else
                    {
                        // Single quotes are doubled so a value such as O'Ring stays one literal in
                        // the filter expression.
                        whereConditions += string.Format("`{0}` = '{1}'", ColumnNames[j], l_DumpDataTable.Rows[0][ColumnNames[j]].ToString().Replace("'", "''"));
                    }
                    // Clauses are joined with AND, with no trailing separator after the last
                    // column.
                    if (j != ColumnNames.Length - 1)
                    {
                        whereConditions += " AND ";
                    }
                }
                // Select in our data 
                Condensed = l_DumpDataTable.Select(whereConditions);
                // Falling back to the first row guarantees it is consumed even when the filter
                // selects nothing, which keeps the loop from stalling.
                if (Condensed.Length == 0)
                {
                    Condensed = new DataRow[] { l_DumpDataTable.Rows[0] };
                }
                // Initialisation of result datatable 
                AssociateToCondense = new string[Condensed.Length];
                // Condensed is never empty here, so the branch depends only on whether a key
                // column exists.
                if (Condensed.Length > 0 && ColumnNames[0] != null)
                {
                    /// Result row adding
                    l_RetDataTable.Rows.Add();
                    // Add line for others column 
                    for (int j = 1; j < ColumnNames.Length; j++)
                    {
                        // The first row's values stand for the whole group, since every matched
                        // row shares them, with empty and null treated alike.
                        l_RetDataTable.Rows[CurrentLine][ColumnNames[j]] = l_DumpDataTable.Rows[0][ColumnNames[j]];
                    }
                    if (x_ColumnCountCondensed != null)
                    {
                        l_RetDataTable.Rows[CurrentLine][x_ColumnCountCondensed.Alias] = Condensed.Length;
                    }
                    // Concatenate condensed data
                    for (int j = 0; j < Condensed.Length; j++)
                    {
                        // Each slot starts null, so += yields just the key value as a string.
                        AssociateToCondense[j] += Condensed[j][ColumnNames[0]].ToString();
                        // Condensed holds row references, so removing them while iterating it does
                        // not skip any.
                        l_DumpDataTable.Rows.Remove(Condensed[j]);
                    }
                    // Sort data
                    AssociateToCondense = Utils.SortData(AssociateToCondense);
                    // Write data
                    StrToAdd = "";
                    for (int j = 0; j < AssociateToCondense.Length; j++)
                    {
                        StrToAdd += AssociateToCondense[j];
                        if (j != AssociateToCondense.Length - 1)
                        {
                            StrToAdd += ", ";
                        }
                    }
                    // The sorted keys are joined with ", ", for example {R1, R3} becomes "R1, R3";
                    // DashCondensed later splits on that comma.
                    l_RetDataTable.Rows[CurrentLine][ColumnNames[0]] = StrToAdd;
                }
                else
                {
                    // Without a key column, this yields one row per distinct combination of
                    // values, plus its count when requested.
                    l_RetDataTable.Rows.Add();
                    if (x_ColumnCountCondensed != null)
                    {
                        l_RetDataTable.Rows[CurrentLine][x_ColumnCountCondensed.Alias] = Condensed.Length;
                    }
                    for (int i = 1; i < ColumnNames.Length; i++)
                    {
                        l_RetDataTable.Rows[CurrentLine][ColumnNames[i]] = l_DumpDataTable.Rows[0][ColumnNames[i]];
                    }
                    for (int j = 0; j < Condensed.Length; j++)
                    {
                        l_DumpDataTable.Rows.Remove(Condensed[j]);
                    }
                }
                CurrentLine++;
            }


            // Final phase: drop negative-width columns, record positive widths, then reorder the
            // surviving columns by Column.Index.
            CurrentLine = 0;
            // Sort column
            indices = new int[x_ColumnConsistence.Length + (x_ColumnCountCondensed == null ? 0:1) + (x_ColumnToCondense == null ? 0 : 1)];
            ColumnNames = new string[x_ColumnConsistence.Length + (x_ColumnCountCondensed == null ? 0 : 1) + (x_ColumnToCondense == null ? 0 : 1)];
            for (int i = 0; i < x_ColumnConsistence.Length; i++)
            {
                // A negative width removes the column from the output, and a zero width keeps it
                // without a width entry.
                if (x_ColumnConsistence[i].Width < 0)
                {
                    l_RetDataTable.Columns.Remove(x_ColumnConsistence[i].Alias);
                }
                else if (x_ColumnConsistence[i].Width != 0)
                {
                    // Dictionary.Add throws if two columns share an alias.
                    l_ColumnWidths.Add(x_ColumnConsistence[i].Alias, x_ColumnConsistence[i].Width);
                }
                indices[i] = x_ColumnConsistence[i].Index;
                ColumnNames[i] = x_ColumnConsistence[i].Alias;
            }
            if (x_ColumnToCondense != null)
            {
               
                if (x_ColumnToCondense.Width < 0)
                {
                    l_RetDataTable.Columns.Remove(x_ColumnToCondense.Alias);
                }
                else if (x_ColumnToCondense.Width != 0)
                {
                    l_ColumnWidths.Add(x_ColumnToCondense.Alias, x_ColumnToCondense.Width);
                }

                indices[indices.Length-1] = x_ColumnToCondense.Index;
                ColumnNames[ColumnNames.Length-1] = x_ColumnToCondense.Alias;
            }
            if (x_ColumnCountCondensed != null)
            {

                // The count column takes the last slot, or the second to last when the key column
                // occupies the last; it has no width handling, so it is never removed.
                indices[indices.Length - 1 - (x_ColumnToCondense == null ? 0:1)] = x_ColumnCountCondensed.Index;
                ColumnNames[ColumnNames.Length - 1 - (x_ColumnToCondense == null ? 0 : 1)] = x_ColumnCountCondensed.Alias;
            }
            // Sorts the indices and applies the same permutation to the names; indices {2,0,1}
            // with names {Value,Qty,Ref} give Qty, Ref, Value.
            Array.Sort(indices, ColumnNames);
            CurrentLine = 0;
            for (int i = 0; i < ColumnNames.Length; i++)
            {
                // Removed columns are skipped, so the surviving columns get consecutive ordinals
                // from 0.
                if (l_RetDataTable.Columns.Contains(ColumnNames[i]))
                {
                    l_RetDataTable.Columns[ColumnNames[i]].SetOrdinal(CurrentLine);
                    CurrentLine++;
                }
            }
            return Tuple.Create(l_RetDataTable, l_ColumnWidths);
        }
        /// <summary>
        /// Queries and condenses, then collapses the given column into ranges; the widths from
        /// condensing pass through unchanged.
        /// </summary>
        public  Tuple<DataTable, Dictionary<string, int>> DashCondensed(ParamsSqlList x_Params, Column x_ColumnToCondense, Column[] x_ColumnConsistence, Column x_ColumnCountCondensed, string x_strColumnToDashCondensed)
        {
            Tuple<DataTable, Dictionary<string, int>> l_CondensedDataTable = CondenseList(x_Params, x_ColumnToCondense, x_ColumnConsistence, x_ColumnCountCondensed);
            DataTable l_RetDataTable = DashCondensed(l_CondensedDataTable.Item1, x_strColumnToDashCondensed);
            return Tuple.Create(l_RetDataTable, l_CondensedDataTable.Item2);
        }
        /// <summary>
        /// Applies range collapsing to an already condensed result and keeps its width map.
        /// </summary>
        public Tuple<DataTable, Dictionary<string, int>> DashCondensed(Tuple<DataTable, Dictionary<string, int>> x_DataToCondense, string x_strColumnToDashCondensed)
        {
            return Tuple.Create(DashCondensed(x_DataToCondense.Item1, x_strColumnToDashCondensed), x_DataToCondense.Item2);
        }
        /// <summary>
        /// Edits the passed table in place and returns the same instance. For each sorted value
        /// whose Utils.GuessNextValue is also present, it either starts "a-next" or, when the value
        /// already ends a range, replaces it with next. If GuessNextValue maps R1 to R2, then "R1,
        /// R2, R3, R5" becomes "R1-R3, R5".
        /// </summary>
        public DataTable DashCondensed(DataTable x_DataToCondense, string x_strColumnToDashCondensed)
        {
            DataTable l_RetDataTable = x_DataToCondense;
            string[] SplittedString;
            string result = "";
            string[] strData;

            for (int i = 0; i < l_RetDataTable.Rows.Count; i++)
            {
                // Splitting on ',' matches the ", " separator CondenseList writes, and the trim
                // drops the leading spaces.
                SplittedString = l_RetDataTable.Rows[i][x_strColumnToDashCondensed].ToString().Split(',');
                result = "";
                strData = new string[SplittedString.Length];
                for (int j= 0; j < SplittedString.Length; j++)
                {
                    SplittedString[j] = SplittedString[j].Trim(' ');
                }
                strData = Utils.SortData(SplittedString);
                for (int j = 0; j < strData.Length; j++)
                {
                    // Extending works by text replacement: with "R1-R2, " built, reaching R2
                    // rewrites it to "R1-R3, ".
                    if(strData.Contains(Utils.GuessNextValue(strData[j]))){
                        if (result.Contains(strData[j]))
                        {
                            result = result.Replace(strData[j], Utils.GuessNextValue(strData[j]));
                        }
                        else
                        {
                            result += string.Format("{0}-{1}, ", strData[j], Utils.GuessNextValue(strData[j]));
                        }
                    }
                    else
                    {
                        // A value already written as the end of a range is not added again.
                        if (!result.Contains(strData[j]))
                        {
                            result += string.Format("{0}, ", strData[j]);
                        }
                    }
                }
                // Removes the trailing ", " left by the last item.
                l_RetDataTable.Rows[i][x_strColumnToDashCondensed] = result.TrimEnd(' ', ',');
            }
            return l_RetDataTable;
        }
        /// <summary>
        /// A SortedDictionary enumerates its values in ascending key order, so the array follows
        /// the Index keys.
        /// </summary>
        public Table[] OrdereringTable(SortedDictionary<int,Table> x_DataToOrder)
        {
            List<Table> l_RetTable = new List<Table>();
            x_DataToOrder.OrderBy(x_Key => x_Key.Key);
            l_RetTable.AddRange(x_DataToOrder.Values);
            return l_RetTable.ToArray();
        }
        #endregion


        #region Reformate DataTable
        /// <summary>
        /// Get column name from a Table[] type
        /// </summary>
        /// <param name="x_Tables"></param>
        /// <returns></returns>
        public string[] GetColumnName(Table[] x_Tables)
        {
            // Returns one name per column with Index above -1, ordered by Index. The alias is
            // preferred over the field, and leading '$' characters are stripped; Field "$Qty" with
            // no alias gives "Qty".
            string[] out_ColumnNames;
            // Get a sorted list 
            Table[] l_OrderTable = OrdereringTable(InitDictionnary(x_Tables));
            // Get a column names
            out_ColumnNames = new string[l_OrderTable.Length];
            for (int i = 0; i < l_OrderTable.Length; i++)
            {
                out_ColumnNames[i] = (l_OrderTable[i].Columns[0].Alias == null ? l_OrderTable[i].Columns[0].Field.TrimStart('$') : l_OrderTable[i].Columns[0].Alias).TrimStart('$');
            }
            return out_ColumnNames;
        }
        /// <summary>
        /// Get datatable columns name
        /// </summary>
        /// <param name="x_DataTable"></param>
        /// <returns></returns>
        public string[] GetColumnName(DataTable x_DataTable)
        {
            // Returns the names in the table's current column order.
            string[] out_ColumnNames = new string[x_DataTable.Columns.Count];
            for (int i = 0; i < out_ColumnNames.Length; i++)
            {
                out_ColumnNames[i] = x_DataTable.Columns[i].ColumnName;
            }
            return out_ColumnNames;
        }
        /// <summary>
        /// Init a dictionnary with Table[] class, a Table class have only one column 
        /// </summary>
        /// <param name="x_Table"></param>
        /// <returns></returns>
        public SortedDictionary<int, Table> InitDictionnary(Table[] x_Table)
        {
            // Splits each table into single-column Tables keyed by Column.Index, skipping negative
            // indexes. Two columns with the same Index make SortedDictionary.Add throw.
            SortedDictionary<int, Table> l_RetDictionnary = new SortedDictionary<int, Table>();
            for (int i = 0; i < x_Table.Length; i++)
            {
                if (x_Table[i].Columns != null)
                {
                    for (int j = 0; j < x_Table[i].Columns.Length; j++)
                    {
                        if (x_Table[i].Columns[j].Index > -1)
                            l_RetDictionnary.Add(x_Table[i].Columns[j].Index,
                                new Table()
                                {
                                    TableName = x_Table[i].TableName,
                                    Columns = new Column[] { x_Table[i].Columns[j] }
                                });
                    }
                }
            }
            return l_RetDictionnary;
        }
          
        #endregion
        /// <summary>
        /// Update the Part Number and replace with SC_PN 
        /// </summary>
        /// <param name="x_DataTable"></param>
        /// <returns></returns>
        public DataTable UpdateSCPN(DataTable x_DataTable)
        {
            /// Declaration 
            DataTable l_RetDataTable = x_DataTable.Copy();
            // Edits a copy; rows with a non-empty SC_PN get that value as Part Number and
            // rewritten descriptions, and the table must contain SC_PN and Part Number columns.
            RequestSimplifier l_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            // Must be set before SafeActionColumn, which checks this table for the description
            // columns.
            m_Datatable = l_RetDataTable;
            for (int i = 0; i < l_RetDataTable.Rows.Count; i++)
            {
                if (l_RetDataTable.Rows[i]["SC_PN"].ToString() != "")
                {
                    l_RetDataTable.Rows[i]["Part Number"] = l_RetDataTable.Rows[i]["SC_PN"];
                    // The lambda runs synchronously inside SafeActionColumn, so it sees the
                    // current value of i.
                    SafeActionColumn("Short Descritption", () => {
                        l_RetDataTable.Rows[i]["Short Descritption"] = "Short circuit PN replaced by : " + l_RequestSimplifier.DataPartNumber(l_RetDataTable.Rows[i]["Part Number"].ToString(), "Short Description");
                    });
                    // Writes the looked-up "Short Description" text into the Description column as
                    // well.
                    SafeActionColumn("Description", () => {
                        l_RetDataTable.Rows[i]["Description"] = "Short circuit PN replaced by : " + l_RequestSimplifier.DataPartNumber(l_RetDataTable.Rows[i]["Part Number"].ToString(), "Short Description");
                    });
                    // Checked after the row was edited; the exception aborts the whole method, so
                    // the caller gets no partially updated table.
                    if (!l_RequestSimplifier.PNExist(l_RetDataTable.Rows[i]["Part Number"].ToString()))
                    {
                        throw new Exception("SC_PN not found, check the BOM pls");
                    }
                }
            }
            return l_RetDataTable;
        }

        #region Technical Methodes 
        /// <summary>
        /// Convert data column to string
        /// </summary>
        /// <param name="x_DataTable"></param>
        /// <param name="x_strColumnName"></param>
        /// <returns></returns>
        public string[] DataColumn(DataTable x_DataTable, string x_strColumnName)
        {
            // Each cell is converted with ToString, so DBNull becomes an empty string.
            string[] out_strResult = new string[x_DataTable.Rows.Count];
            for (int i = 0; i < out_strResult.Length; i++)
            {
                out_strResult[i] = x_DataTable.Rows[i][x_strColumnName].ToString();
            }
            return out_strResult;
        }
        /// <summary>
        /// Merging Datatable, if both share a column, Datatable2 rows are added at the end of Datatable1, otherwise Datatable2 columns are added beside Datatable1 columns
        /// </summary>
        /// <param name="x_DataTable1"></param>
        /// <param name="x_DataTable2"></param>
        /// <param name="x_DefaultValue"></param>
        /// <returns></returns>
        public DataTable MergeDataTable(DataTable x_DataTable1, DataTable x_DataTable2, object x_DefaultValue)
        {
            // If any column of the second table already exists in the copy, the second table's
            // rows are appended; otherwise its columns are placed beside the first table's.
            DataTable l_result = x_DataTable1.Copy();
            string[] Columns = new string[x_DataTable2.Columns.Count];
            List<string> RemoveColumns = new List<string>(); 
            bool bSideBySide = true; 
            for (int i = 0; i < Columns.Length; i++)
            {
                Columns[i] = x_DataTable2.Columns[i].ColumnName;
                // If target table already contains column perform row fusion
                if (l_result.Columns.Contains(Columns[i]))
                {
                    // A single shared column is enough to switch the whole merge to appending
                    // rows.
                    bSideBySide = false;
                }
                else
                {
                    // Columns missing from the target are added in both modes. The default is set
                    // after adding, so it applies to rows created later, not to the first table's
                    // existing rows.
                    l_result.Columns.Add(Columns[i], x_DataTable2.Columns[i].DataType);
                    l_result.Columns[Columns[i]].DefaultValue = x_DefaultValue;
                }
         
            }
            // Perform Merging
            if (bSideBySide)
            {
                // Add row value 
                for(int i = 0; i < l_result.Rows.Count; i++)
                {
                    // The first table's row count drives the loop, so rows of the second table
                    // beyond that count are not copied.
                    if (i < x_DataTable2.Rows.Count)
                    {
                        for (int j = 0; j < Columns.Length; j++)
                        {
                            l_result.Rows[i][Columns[j]] = x_DataTable2.Rows[i][Columns[j]];
                        }
                    }
                }
            }
            else
            {
                // Row fusion
                for(int i = 0; i< x_DataTable2.Rows.Count; i++)
                {
                    // ImportRow matches cells by column name.
                    l_result.ImportRow(x_DataTable2.Rows[i]);
                }
            }
            return l_result;
        }
        /// <summary>
        /// Set default value for every datatable column if null 
        /// </summary>
        /// <param name="x_DataTable"></param>
        /// <returns></returns>
        public DataTable SetDefaultValue(DataTable x_DataTable)
        {
            // On a copy, DBNull cells in numeric or boolean columns become 0, while other types
            // such as strings and dates stay DBNull.
            DataTable l_RetDataTable = x_DataTable.Copy();
            for (int i = 0; i < l_RetDataTable.Rows.Count; i++)
            {
                for (int j = 0; j < l_RetDataTable.Columns.Count; j++)
                {
                    if (l_RetDataTable.Rows[i][j] == DBNull.Value)
                    {
                        if ((l_RetDataTable.Columns[j].DataType == 0.GetType()) || (l_RetDataTable.Columns[j].DataType == ((short)0).GetType()) || (l_RetDataTable.Columns[j].DataType == 0L.GetType())
                           || (l_RetDataTable.Columns[j].DataType == 0.0f.GetType()) || (l_RetDataTable.Columns[j].DataType == 0.0.GetType()) || (l_RetDataTable.Columns[j].DataType == 0.0d.GetType())
                           || (l_RetDataTable.Columns[j].DataType == 0L.GetType()) || (l_RetDataTable.Columns[j].DataType == 0.0m.GetType()) || (l_RetDataTable.Columns[j].DataType == false.GetType()) 
                           || (l_RetDataTable.Columns[j].DataType == false.GetType()))
                            
                        {
                            l_RetDataTable.Rows[i][j] = 0;
                        }
                    }
                }
            }
            return l_RetDataTable;
        }
        /// <summary>
        /// Convert all numbers in datatable to int64, if the variable to convert is string or DBNull convert to 0 
        /// </summary>
        /// <param name="x_DataTable"></param>
        /// <returns></returns>
        public DataTable ConvertToInt64(DataTable x_DataTable)
        {
            // On a copy, columns typed int, short, long, float, double or decimal are rebuilt as
            // Int64. A removed and re-added column moves to the end of the column order.
            DataTable l_RetDataTable = x_DataTable.Copy();
            List<string> ColumnToUpdate = new List<string>();
            // Get columns type to convert 
            for (int i = 0; i < l_RetDataTable.Columns.Count; i++)
            {
                if ((l_RetDataTable.Columns[i].DataType == 0.GetType()) || (l_RetDataTable.Columns[i].DataType == ((short)0).GetType()) || (l_RetDataTable.Columns[i].DataType == 0.0f.GetType())
                    || (l_RetDataTable.Columns[i].DataType == 0.0.GetType()) || (l_RetDataTable.Columns[i].DataType == 0.0d.GetType()) || (l_RetDataTable.Columns[i].DataType == 0L.GetType())
                    || (l_RetDataTable.Columns[i].DataType == 0.0m.GetType()))
                {
                    ColumnToUpdate.Add(l_RetDataTable.Columns[i].ColumnName);
                }
            }

            for (int i = 0; i < ColumnToUpdate.Count; i++)
            {
                l_RetDataTable.Columns.Remove(ColumnToUpdate[i]);
                l_RetDataTable.Columns.Add(ColumnToUpdate[i], 0L.GetType());
                // Values are read from the original table because the copy's column was recreated
                // empty.
                for (int j = 0; j < x_DataTable.Rows.Count; j++)
                {
                    try
                    {
                        // Convert.ToInt64 rounds halves to even, so 2.5 becomes 2 and 3.5 becomes
                        // 4.
                        l_RetDataTable.Rows[j][ColumnToUpdate[i]] = Convert.ToInt64(x_DataTable.Rows[j][ColumnToUpdate[i]]);
                    }catch (Exception)
                    {
                        // Any failed conversion, including a DBNull cell, stores 0.
                        l_RetDataTable.Rows[j][ColumnToUpdate[i]] = 0;
                    }
                }
            }
            return l_RetDataTable;
        }

        public DataTable ComputeSubstract(DataTable x_DataTable, string x_strColumnToSubtract,string[] x_strSubstractingColumn, string x_strColumnResName)
        {
            // Adds a result column holding the first column minus each subtracting column, for
            // example 10 - 3 - 2 = 5. If any named column is missing or the result column already
            // exists, the copy is returned unchanged.
            DataTable l_RetDataTable = x_DataTable.Copy();
            // Is column valid
            bool MatchColumn = l_RetDataTable.Columns.Contains(x_strColumnToSubtract);
            int sum = 0;
            for (int i = 0; i < x_strSubstractingColumn.Length; i++)
            {
                MatchColumn &= l_RetDataTable.Columns.Contains(x_strSubstractingColumn[i]);
            }
            MatchColumn &= !l_RetDataTable.Columns.Contains(x_strColumnResName);
            // Compute substract 
            if (MatchColumn)
            {
                // The result column takes the source column's type, so each int sum is converted
                // to it on assignment.
                l_RetDataTable.Columns.Add(x_strColumnResName, x_DataTable.Columns[x_strColumnToSubtract].DataType);
                for (int i = 0; i < l_RetDataTable.Rows.Count; i++)
                {
                    sum = Utils.GetInt(l_RetDataTable.Rows[i][x_strColumnToSubtract]);
                    for (int j = 0; j < x_strSubstractingColumn.Length; j++)
                    {
                        sum -= Utils.GetInt(l_RetDataTable.Rows[i][x_strSubstractingColumn[j]]);
                    }
                    l_RetDataTable.Rows[i][x_strColumnResName] = sum;

                }
            }   
            return l_RetDataTable;
        }

        /// <summary>
        /// Replaces each cell of the column with the value minus the cell, so 100 and 30 give 70.
        /// An absent column leaves the copy unchanged.
        /// </summary>
        public DataTable ComputeSubstract(DataTable x_DataTable, string x_strColumn, int iValueToSubstractFrom)
        {
            DataTable l_RetDataTable = x_DataTable.Copy();
            if (x_DataTable.Columns.Contains(x_strColumn))
            {
                for (int i = 0; i < x_DataTable.Rows.Count; i++)
                {
                    l_RetDataTable.Rows[i][x_strColumn] = iValueToSubstractFrom - Convert.ToInt32(l_RetDataTable.Rows[i][x_strColumn]);
                }
            }
            return l_RetDataTable;
        }

        public DataTable AdjustFormat(DataTable x_DataTable)
        {
            // DateTime columns are rebuilt as strings in "yyyy-MM-dd HH:mm:ss" format, with DBNull
            // becoming "". Each rebuilt column moves to the end of the column order.
            DataTable l_RetDataTable = x_DataTable.Copy();
            string l_Name = "";
            string l_Data = "";
            for (int i = 0; i < l_RetDataTable.Columns.Count; i++)
            {
                if(l_RetDataTable.Columns[i].DataType == new DateTime().GetType())
                {
                    l_Name = l_RetDataTable.Columns[i].ColumnName;
                    l_RetDataTable.Columns.RemoveAt(i);
                    l_RetDataTable.Columns.Add(l_Name, Type.GetType("System.String"));
                    // Reasign value 
                    for(int j = 0; j < l_RetDataTable.Rows.Count; j++)
                    {
                        // Reads from the original table because the recreated column in the copy
                        // is empty.
                        if (x_DataTable.Rows[j][l_Name] == DBNull.Value)
                        {
                            l_Data = "";
                        }
                        else
                        {
                            DateTime l_Date = (DateTime)x_DataTable.Rows[j][l_Name];
                            l_Data = l_Date.ToString("yyyy-MM-dd HH:mm:ss");
                        }

                        l_RetDataTable.Rows[j][l_Name] = l_Data;
                    }
                    // RemoveAt shifted the next column into position i, so the index steps back to
                    // examine it; the re-added column is a string column and is not processed
                    // again.
                    i--;
                }             
            }


            return l_RetDataTable;
        }

        public DataTable RemoveRows(DataTable x_DataTable, string x_strColumn, string[] x_strValue)
        {
            // Clone copies only the schema, so an absent filter column yields an empty table.
            DataTable l_result = x_DataTable.Clone();
            if (l_result.Columns.Contains(x_strColumn))
            {
                for (int i = 0; i < x_DataTable.Rows.Count; i++)
                {
                    // Matching uses object equality against the strings, so only string cells can
                    // equal an excluded value.
                    if (!x_strValue.Contains(x_DataTable.Rows[i][x_strColumn]))
                    {
                        l_result.ImportRow(x_DataTable.Rows[i]);
                    }
                }
            }
            return l_result;
        }
        #endregion

        #region Specific Function 
        public static void AddColumnIndex(DataTable x_DataTable)
        {
            // Adds or refreshes an "N°" column with 0-based row numbers, moves it first and shifts
            // the other columns right by one in their old order.
            ManageDataTable l_ManangementDataTable = new ManageDataTable();
            string[] l_ColumnNames = l_ManangementDataTable.GetColumnName(x_DataTable);
            List<string> l_ListColumnNames = new List<string>(l_ColumnNames);
            // "N°" is excluded so the reordering loop does not move it away from position 0.
            l_ListColumnNames.Remove("N°");
            l_ColumnNames = l_ListColumnNames.ToArray();
            if (!x_DataTable.Columns.Contains("N°"))
            {
                x_DataTable.Columns.Add("N°", 0.GetType());
            }
            
            for (int i = 0; i < x_DataTable.Rows.Count; i++)
            {
                x_DataTable.Rows[i]["N°"] = i;
            }
            x_DataTable.Columns["N°"].SetOrdinal(0);

            for (int i = 0; i < l_ColumnNames.Length; i++)
            {
                x_DataTable.Columns[l_ColumnNames[i]].SetOrdinal(i + 1);
            }
        }

        public static void AddEmptyColumn(DataTable x_DataTable, string x_strColumnName, int x_iIndex)
        {
            // Adds the column if missing, as a string column by DataColumnCollection.Add's
            // default, then moves it to x_iIndex. Columns A, B, C with X at 1 give A, X, B, C.
            ManageDataTable l_ManangementDataTable = new ManageDataTable();
            string[] l_ColumnNames = l_ManangementDataTable.GetColumnName(x_DataTable).Where(x_Name => x_Name != x_strColumnName).ToArray();
            if (!x_DataTable.Columns.Contains(x_strColumnName))
            {
                x_DataTable.Columns.Add(x_strColumnName);
            }
            x_DataTable.Columns[x_strColumnName].SetOrdinal(x_iIndex);      
            // Only columns listed from x_iIndex onward are reassigned, each one position further
            // right, which keeps their relative order.
            for (int i = x_iIndex; i < l_ColumnNames.Length; i++)
            {
                x_DataTable.Columns[l_ColumnNames[i]].SetOrdinal(i + 1);
            }
        }

        /// <summary>
        /// Runs the action only when m_Datatable has the column, so writes to absent columns are
        /// skipped.
        /// </summary>
        public void SafeActionColumn(string x_strColumn, Action x_Action)
        {
            if (m_Datatable.Columns.Contains(x_strColumn))
            {
                x_Action.Invoke();
            }
        }

        public void SafeActionColumn(DataTable x_Datable, Action x_Action)
        {
            // Any ArgumentException from the action, such as from a DataRow indexer given an
            // unknown column name, is swallowed.
            try
            {
                x_Action.Invoke();
            }
            catch (ArgumentException)
            {
            }
        }

        public void SafeActionColumn(string[] x_strColumns, Action x_Action)
        {
            // The action runs only if every listed column exists in m_Datatable; an empty list
            // runs it.
            bool MatchColumn = true;
            for (int i = 0; i < x_strColumns.Length; i++)
            {
                MatchColumn &= m_Datatable.Columns.Contains(x_strColumns[i]); 
            }
            if (MatchColumn)
            {
                x_Action.Invoke();
            }
        }
        #endregion
    }
}
