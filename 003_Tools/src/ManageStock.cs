/*
 * Answers stock questions for part numbers and delivery notes through ManageDataBase, with every
 * SQL text built by MySQLRequestCreator. It also exports tables and delivery notes to Excel
 * through ManageExcel. The counting methods take x_bRecord: true returns the number of matching
 * rows, false the sum of a quantity column over them. GetConditionStockPrep and
 * GetConditionStockRet build the filters used by GetStockPrep and GetStockPotRet. SentDeliveryNote
 * ties these together: it checks the prepared parts through RequestSimplifier, writes the note
 * file and its PDF, and only then marks the note as sent.
 */
using System;
using System.Data;
using System.IO;
using CustomMessage = Tools.CustomMessage;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Tools
{
    public class ManageStock
    {
        /// <summary>
        /// Both fields are set only by the constructor that takes a database. An instance built
        /// with the parameterless constructor has them null, so any method that sends a request
        /// needs the other constructor.
        /// </summary>
        private ManageDataBase m_ConnectedDataBase;
        private RequestSimplifier m_RequestSimplifier;
        private MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();

        public ManageStock()
        {

        }

        public ManageStock(ManageDataBase x_DataBase)
        {
            m_ConnectedDataBase = x_DataBase;
            // The simplifier shares the same database connection.
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
        }

        public int GetStock(string x_strStockID)
        {
            DataTable Stock = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable("Stock",
                    new string[] { "Stock" },
                    m_RequestCreator.CreateCondition("Stock", "ID", x_strStockID)),
                ManageDataBase.Access.Read);

            // Only the first matching row is read; when nothing matches, the stock is 0.
            return Stock.Rows.Count > 0 ? Convert.ToInt32(Stock.Rows[0][0]) : 0;
        }

        public int GetStock(string x_strPartNumber, bool x_bRecord)
        {
            int iTotalStock = 0;

            DataTable Stock = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable("Stock",
                    new string[] { "Stock" },
                    m_RequestCreator.CreateCondition("Stock", "Part Number", x_strPartNumber)),
                ManageDataBase.Access.Read);

            // With x_bRecord the loop is skipped and only the row count is returned. Otherwise the
            // Stock of every matching row is summed, so several entries for one part number add
            // up: 4 and 6 give 10.
            if (!x_bRecord)
            {
                for (int i = 0; i < Stock.Rows.Count; i++)
                {
                    iTotalStock += Convert.ToInt32(Stock.Rows[i]["Stock"]);
                }
            }
            
            return (x_bRecord == true ? Stock.Rows.Count : iTotalStock);
        }

        public int GetStockPrep(string x_strPartNumber, bool x_bRecord)
        {
            int iTotalStockPrep = 0;

            // The condition keeps lines for this part that are on notes not yet sent and that were
            // not supplied by the manufacturer.
            string strCondition = GetConditionStockPrep(x_strPartNumber);

            // BOMorder lines are joined to their delivery note in BL on DN N° so that the note's
            // Sent flag can be filtered.
            DataTable BOMorder = m_ConnectedDataBase.SendRequest(
               m_RequestCreator.SelectInMultitable(new Table[]
               {
                    new Table(){ TableName = "BOMorder", Columns = new Column[] { new Column() { Field = "Delivered Qty" } } },
                    new Table(){ TableName = "BL", Columns = new Column[] { new Column() { Field = "Sent" } } }
               }, new Association[]
               {
                   new Association(){ TableName1 = "BOMorder", TableName2 = "BL", Field1 = "DN N°", Field2 = "DN N°" }
               },
               strCondition), ManageDataBase.Access.Read);

            if (!x_bRecord)
            {
                for (int i = 0; i < BOMorder.Rows.Count; i++)
                {
                    // The Delivered Qty of each unsent line is summed: lines of 3 and 7 give 10.
                    iTotalStockPrep += Convert.ToInt32(BOMorder.Rows[i]["Delivered Qty"]);
                }
            }
            return (x_bRecord == true ? BOMorder.Rows.Count : iTotalStockPrep);
        }

        public string GetConditionStockPrep(string x_strPartNumber)
        {
            // The condition without a part is built first and the part filter is appended with
            // AND, so the parameterless overload alone covers all parts.
            string strCondition = GetConditionStockPrep();
            strCondition += " AND " + m_RequestCreator.CreateCondition("BOMorder", "PN", x_strPartNumber);

            return strCondition;
        }

        public string GetConditionStockPrep()
        {
            string strCondition = m_RequestCreator.CreateCondition("BL", "Sent", "0");
            strCondition += " AND " + m_RequestCreator.CreateCondition("BOMorder", "SuppliedMFR", "0");

            return strCondition;
        }

        /// <summary>
        /// Returnable leftover, as the part's potential-return list: per delivery note, the
        /// delivered lines summed minus the need, Unitary Qty times Boards Qty, kept where it is
        /// above 0. For example, 15 + 5 delivered against 1 per board times 15 boards gives 5.
        /// With x_bRecord, the number of such delivery notes.
        /// </summary>
        public int GetStockPotRet(string x_strPartNumber, bool x_bRecord)
        {
            int iTotalStockPotRet = 0;
            // The quantity expression in MySQLRequestCreator's marker form. The same text serves
            // both as the selected column and inside the HAVING restriction.
            string strPotRet = "(SUM)BOMorder.Delivered Qty(SUM)(minus)BOMorder.Unitary Qty(multiply)MFGorder.Boards Qty";

            // BOMorder joins BL on DN N°, and MFGorder joins BL on MFG Order, which links each
            // line to the board count of its order. BL and MFGorder add no columns of their own.
            DataTable BOMorder = m_ConnectedDataBase.SendRequest(
               m_RequestCreator.SelectInMultitable(new ParamsSqlList()
               {
                   Tables = new Table[]
                   {
                        new Table(){ TableName = "BOMorder", Columns = new Column[] { new Column() { Field = strPotRet, Alias = "Pot. return Qty" } } },
                        new Table(){ TableName = "BL", Columns = new Column[] { } },
                        new Table(){ TableName = "MFGorder", Columns = new Column[] { } }
                   },
                   Associations = new Association[]
                   {
                       new Association(){ TableName1 = "BOMorder", TableName2 = "BL", Field1 = "DN N°", Field2 = "DN N°" },
                       new Association(){ TableName1 = "MFGorder", TableName2 = "BL", Field1 = "MFG Order", Field2 = "MFG Order" },
                   },
                   GroupBy = new Association[]
                   {
                       new Association(){ TableName1 = "BOMorder", Field1 = "DN N°" },
                       new Association(){ TableName1 = "BOMorder", Field1 = "Unitary Qty" },
                       new Association(){ TableName1 = "MFGorder", Field1 = "Boards Qty" }
                   },
                   Having = new Condition[] { new Condition() { Table = "BOMorder", Restriction = strPotRet + "=>0" } }
               }, GetConditionStockRet(x_strPartNumber)), ManageDataBase.Access.Read);

            // Each result row is one group of delivery note, unitary quantity and board count.
            // Without x_bRecord, the Pot. return Qty of those groups is added up.
            if (!x_bRecord)
            {
                for (int i = 0; i < BOMorder.Rows.Count; i++)
                {
                    iTotalStockPotRet += Convert.ToInt32(BOMorder.Rows[i]["Pot. return Qty"]);
                }
            }
            return (x_bRecord == true ? BOMorder.Rows.Count : iTotalStockPotRet);
        }

        /// <summary>
        /// Covers lines that are not returned, not supplied by the manufacturer, belong to the
        /// part and are on a sent note.
        /// </summary>
        public string GetConditionStockRet(string x_strPartNumber)
        {
            return m_RequestCreator.CreateCondition("BOMorder",
                        "Returned=0",
                        "SuppliedMFR=0",
                        "PN=" + x_strPartNumber)
                + " AND " +
                    m_RequestCreator.CreateCondition("BL",
                        "Sent=1");
        }

        public string Conditioning(string x_strID)
        {
            // There is no fallback: when no row matches the ID, Rows[0] throws instead of
            // returning a value.
            return m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable("Conditioning",
                    new string[] { "Conditioning" },
                    m_RequestCreator.CreateCondition("Conditioning", "ID", x_strID)),
                ManageDataBase.Access.Read).Rows[0][0].ToString();
        }

        public DataTable SumStockPN(string[] x_strPartNumber)
        {
            DataTable StockPN = new DataTable();

            string strPN = "";
            string strSum= "";
            // Part numbers are joined with "|" and no trailing separator: {"A", "B"} gives "A|B",
            // and an empty array gives an empty string.
            for (int i = 0; i < x_strPartNumber.Length; i++)
            {
                strPN += x_strPartNumber[i];
                if (i != x_strPartNumber.Length - 1)
                {
                    strPN += "|";
                }
            }
            
            // Stock is summed per part number with a default of 0 and grouped by Part Number. No
            // join is passed (null), and the whole joined list goes into a single Part Number
            // restriction.
            strSum = m_RequestCreator.SelectInMultitable(new Table[]
            {
                new Table(){ TableName = "Stock", Columns = new Column[]
                    {
                        new Column() { Field = "(SUM)Stock(DEFAULT)0", Alias = "Stock Qty" },
                        new Column() { Field = "Part Number" }
                    }
                }
            }, null, new Condition[]
            {
                new Condition()
                {
                    Table = "Stock",
                    Restriction = "Part Number=" + strPN
                }
            }, new Association[]
            {
                new Association()
                {
                    TableName1 = "Stock",
                    Field1 = "Part Number"
                }
            });

            // Unlike SumSentInPrepRqst, this method sends the request and returns the resulting
            // rows, with the columns Stock Qty and Part Number.
            StockPN = m_ConnectedDataBase.SendRequest(strSum, ManageDataBase.Access.Read);
            return StockPN;
        }

        public string SumSentInPrepRqst(string[] x_strPartNumber)
        {
            string strTotSentPrep = "";
            string strPN = "";

            for (int i = 0; i < x_strPartNumber.Length; i++)
            {
                strPN += x_strPartNumber[i];
                if (i != x_strPartNumber.Length - 1)
                {
                    strPN += "|";
                }
            }

            // Same shape as SumStockPN but on BOMorder. PN is aliased to Part Number so both
            // results carry a column of that name, and no Sent or SuppliedMFR filter is applied.
            strTotSentPrep = m_RequestCreator.SelectInMultitable(new Table[]
                {
                    new Table()
                    {
                        TableName = "BOMorder",
                        Columns = new Column[]
                        {
                            new Column()
                            {
                                Field = "(SUM)Delivered Qty(DEFAULT)0",
                                Alias = "In prep/Sent Qty"
                            },
                            new Column()
                            {
                                Field = "PN",
                                Alias = "Part Number"
                            }
                        }
                    }
                }, null, new Condition[]
                {
                    new Condition()
                    {
                        Table = "BOMorder",
                        Restriction = "PN=" + strPN
                    }
                }, new Association[]
                {
                    new Association()
                    {
                        TableName1 = "BOMorder",
                        Field1 = "PN"
                    }
                });


            // Only the request text is returned; the caller sends it.
            return strTotSentPrep;
        }

        public static bool ExportTable(DataTable x_DataTable, ExportExcel x_Params, string x_strPath, bool x_bCreateDirectory, string x_strFileName, bool x_bExportToPDF)
        {
            bool bCreate = false;

            SaveFileDialog fileDialog = new SaveFileDialog();
            ManageExcel ME = new ManageExcel();
            FileStream FileStream = null;
            ManageDataTable MDT = new ManageDataTable();

            // The directory is created only when it is missing and the caller allows it; otherwise
            // the dialog simply starts at that path.
            if (Directory.Exists(x_strPath) == false && x_bCreateDirectory == true)
                Directory.CreateDirectory(x_strPath);

            fileDialog.InitialDirectory = x_strPath;
            fileDialog.FileName = x_strFileName;
            fileDialog.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm|All files|*.*";

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                x_strPath = fileDialog.FileName;

                try
                {
                    // File.Create makes or empties the chosen file and returns an open stream. The
                    // stream is closed at once so that Excel can open the path.
                    FileStream = File.Create(x_strPath);
                    FileStream.Close();
                    try
                    {
                        ME.Open(x_strPath);

                        // One table is written with its own column names as the header row, and a
                        // PDF is made only when x_bExportToPDF is set.
                        ME.WriteDataTable(new DataTable[] { x_DataTable }, x_strPath, x_Params.WidthColumn,
                                x_Params.TitleText, x_Params.StyleTitle,
                                MDT.GetColumnName(x_DataTable),
                                x_Params.StyleHeader, x_Params.StyleHeaderTable, x_bExportToPDF, x_Params.RightHeaderPDF,
                                x_Params.LeftHeaderPDF, x_Params.RightFooterPDF, x_Params.LeftFooterPDF);

                        ME.Close();
                    }
                    catch
                    {
                        MessageBox.Show("Can't write in the excel file\nCheck if it's not already open", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Excel is closed after a write failure too, so the application started by
                        // Open is told to quit.
                        ME.Close();
                    }
                }
                catch
                {
                    if (FileStream != null)
                        FileStream.Close();
                    MessageBox.Show("Can't create the excel file\nCheck if it's not already open", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The chosen file is opened after either outcome of the write.
                Utils.OpenFile(x_strPath);
            }

            return bCreate;
        }

        public bool SentDeliveryNote(string x_strDN, ExportExcel x_Params)
        {
            bool bCompleted = false;

            // Used below as the number of prepared lines whose delivered quantity is 0; any such
            // line blocks sending.
            int iBadDeliveredQty = m_RequestSimplifier.CheckDeliveredQty(x_strDN);
            string strDNPath = "";
            SaveFileDialog sdFileSave = new SaveFileDialog();
            ManageExcel MExcel = new ManageExcel();
            FileStream FileStream = null;
            DataTable Data = null;
            ExportExcel Query = x_Params;
            ManageDataTable MDT = new ManageDataTable();
            string strBOM = "";

            // A note with no prepared part numbers cannot be sent. A note with zero-quantity
            // prepared lines gets a message that fits the count: 1 gives "1 prepared PN ... delete
            // it", and 2 gives "2 prepared PNs ... delete them".
            if (m_RequestSimplifier.CountPNInPrep(x_strDN) > 0)
            {
                if (iBadDeliveredQty > 0)
                {
                    MessageBox.Show(string.Format("{0} prepared PN{1} has a delivered Qty = 0\nPlease delete {2} before !",
                        iBadDeliveredQty, ((iBadDeliveredQty > 1) ? "s" : ""), (iBadDeliveredQty > 1) ? "them" : "it"),
                        "Error Send Delivery Note", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    strDNPath = m_RequestSimplifier.GetPCBPathDn(x_strDN);

                    // When the PCB folder exists, notes go into its Delivery_Notes subfolder,
                    // which is created if needed; otherwise the dialog starts at the path exactly
                    // as returned.
                    if (Directory.Exists(strDNPath))
                    {
                        strDNPath = strDNPath.TrimEnd('\\') + "\\Delivery_Notes";
                        if (!Directory.Exists(strDNPath))
                        {
                            Directory.CreateDirectory(strDNPath);
                        }
                    }

                    sdFileSave.InitialDirectory = strDNPath;
                    // The suggested name is the PCB, then ODR with the manufacturing order, then
                    // DN with the note number: PCB X, order 7 and note 12 give X_ODR7_DN12.
                    sdFileSave.FileName = string.Format("{0}_ODR{1}_DN{2}", m_RequestSimplifier.GetPCBDN(x_strDN), m_RequestSimplifier.GetMFGOrderDN(x_strDN), x_strDN);
                    sdFileSave.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm|All files|*.*";

                    if (sdFileSave.ShowDialog() == DialogResult.OK)
                    {
                        strDNPath = sdFileSave.FileName;
                        try
                        {
                            FileStream = File.Create(strDNPath);
                            FileStream.Close();
                            try
                            {
                                // Placeholders in the export settings are filled in for this note
                                // first. The $CurrentDNN° marker in the BOM request is then
                                // replaced by the note number, escaped with
                                // MySqlHelper.EscapeString.
                                Query = Utils.ChangeCharParamExportDeliveryNote(Query, x_strDN, m_ConnectedDataBase);
                                strBOM = m_RequestCreator.SelectInMultitable(Query.BOMTable).Replace("$CurrentDNN°", MySqlHelper.EscapeString(x_strDN));

                                Data = m_ConnectedDataBase.SendRequest(strBOM
                                , ManageDataBase.Access.Read);

                                // Order lists the BOM tables in display order. For each one, the
                                // column named by its first column's Alias, or by its Field when
                                // there is no alias, moves to position i, and strColumns records
                                // the names in that new order for the header row.
                                Table[] Order = MDT.OrdereringTable(MDT.InitDictionnary(Query.BOMTable.Tables));

                                string[] strColumns = new string[Data.Columns.Count];

                                for (int i = 0; i < Order.Length; i++)
                                {
                                    Data.Columns[(Order[i].Columns[0].Alias == null ? Order[i].Columns[0].Field : Order[i].Columns[0].Alias)].SetOrdinal(i);
                                    strColumns[i] = Data.Columns[i].ColumnName;
                                }

                                MExcel.Open(strDNPath);

                                // A PDF is always requested here, written beside the note file.
                                MExcel.WriteDataTable(new DataTable[] { Data }
                                , strDNPath, Query.WidthColumn,
                                Query.TitleText, Query.StyleTitle,
                                strColumns,
                                Query.StyleHeader, Query.StyleHeaderTable, true, Query.RightHeaderPDF,
                                Query.LeftHeaderPDF, Query.RightFooterPDF, Query.LeftFooterPDF);

                                MExcel.Close();
                                // Set only when the write and Close have both returned without an
                                // exception.
                                bCompleted = true;
                            }
                            catch
                            {
                                MessageBox.Show("Can't write in the excel file\nCheck if it's not already open", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                MExcel.Close();
                            }
                        }
                        catch
                        {
                            if (FileStream != null)
                                FileStream.Close();
                            MessageBox.Show("Can't create the excel file\nCheck if it's not already open", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // The note is marked as sent only once the note file has been written,
                    // after the prepared-part checks have passed.
                    if (bCompleted)
                    {
                        // Sets Sent to 1 and the emission date to Global.CurrentDateTime on this
                        // note's BL row.
                        m_ConnectedDataBase.SendRequest(m_RequestCreator.UpdateTable("BL",
                                    new string[] { "Sent=1", "Emission Date=" + Global.CurrentDateTime },
                                    m_RequestCreator.CreateCondition("BL", "DN N°", x_strDN)), ManageDataBase.Access.Write);
                    }
                }
            }
            else
            {
                MessageBox.Show(string.Format("The DN n°{0} has no associated PNs prepared, impossible to sent", x_strDN),
                    "Error Send Delivery Note", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return bCompleted;
        }
    }
}
