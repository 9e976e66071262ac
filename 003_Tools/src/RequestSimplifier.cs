using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using Tools;
using Tools.CustomMessage;
namespace Tools
{
    /// <summary>
    /// Class that creates SQL requests
    /// </summary>
    public class RequestSimplifier
    {
       
        public ManageDataBase m_ConnectedDataBase;
        private MySQLRequestCreator m_RequestCreator;
        private ManageStock m_StockManagement = new ManageStock();
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RequestSimplifier()
        {
            m_RequestCreator = new MySQLRequestCreator();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x_RequestCreator">object to create MySQL requests</param>
        public RequestSimplifier(MySQLRequestCreator x_RequestCreator)
        {
            m_RequestCreator = x_RequestCreator;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x_DataBase">Object representing the database we want to access</param>
        public RequestSimplifier(ManageDataBase x_DataBase)
        {
            m_ConnectedDataBase = x_DataBase;
            m_RequestCreator = new MySQLRequestCreator();
        }

        #endregion
        #region Case part

        /// <summary>
        /// Tells if the case exists in the database
        /// </summary>
        /// <param name="x_strCase">The name of the case we want to check if it exists</param>
        /// <returns>True if the case name exists in the database</returns>
        public bool CaseExist(string x_strCase)
        {
            return FieldValueExists("Case", "Case", x_strCase);
        }

        /// <summary>
        /// Get the path to the case image, from PN
        /// </summary>
        /// <param name="x_strPartNumber">The PN we want to have the image path of</param>
        /// <returns></returns>
        public string PathImageCasePN(string x_strPartNumber)
        {
            DataTable dtDatasheetPath = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new Table[] {
                        new Table() { TableName = Case.DataTableName, Columns = new Column[] {
                            new Column() { Field = Case.Image } } },
                        new Table() { TableName = PartNumber.DataTableName, Columns = new Column[] {
                            new Column() { Field = PartNumber.PartNumberField } } } },
                        new Association[] {
                            new Association() {
                                TableName1 = PartNumber.DataTableName,
                                TableName2 = Case.DataTableName,
                                Field1 = PartNumber.Case,
                                Field2 = Case.CaseField} },
                        m_RequestCreator.CreateCondition(PartNumber.DataTableName, PartNumber.PartNumberField, x_strPartNumber)), ManageDataBase.Access.Read);
            return dtDatasheetPath.Rows.Count > 0 ? dtDatasheetPath.Rows[0][Case.Image].ToString() : "";
        }
        /// <summary>
        /// Get the path to the case image
        /// </summary>
        /// <param name="x_strCase">the case we want to have the image path of</param>
        /// <returns></returns>
        public string PathImageCase(string x_strCase)
        {
            DataTable dtDatasheetPath = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(Case.DataTableName,
                        new string[] { Case.Image },
                        m_RequestCreator.CreateCondition(Case.DataTableName, Case.CaseField, x_strCase)), ManageDataBase.Access.ForceRead);
            return dtDatasheetPath.Rows.Count > 0 ? dtDatasheetPath.Rows[0][Case.Image].ToString() : "";
            
        }
        /// <summary>
        /// Return a string path of the image from a string representing an allegro footprint
        /// The result is a guess of the truth
        /// </summary>
        /// <param name="x_strAllegro_PCB_Footprint">The name of the string to convert</param>
        /// <returns>A guess of the path of the image</returns>
        public string GuessImagePath(string x_strAllegro_PCB_Footprint)
        {           
            return "L:\\Datasheets\\Packages\\Images\\" + x_strAllegro_PCB_Footprint + ".gif";
        }

        /// <summary>
        /// Get the path to the datasheet of the case
        /// </summary>
        /// <param name="x_strCase">The case we want to have the datasheet of</param>
        /// <returns>the path to the datasheet of the case</returns>
        public string[] DataSheetCase(string x_strCase)
        {
            DataTable dtDatasheetPath = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable(Case.DataTableName,
                new string[] { Case.PDF, Case.PDF2, Case.PDF3 },
                m_RequestCreator.CreateCondition(Case.DataTableName,Case.CaseField, x_strCase)), ManageDataBase.Access.ForceRead);

            List<string> lstPaths = new List<string>();
            for (int i = 0; i < dtDatasheetPath.Columns.Count; i++)
            {
                lstPaths.Add(dtDatasheetPath.Rows.Count > 0 ? dtDatasheetPath.Rows[0][i].ToString() : "");
            }
            return lstPaths.ToArray();
        }

        /// <summary>
        /// Get a field in the case table
        /// </summary>
        /// <param name="x_strCase">The case we want the field of</param>
        /// <param name="x_strField">The field we want to have</param>
        /// <returns>The value of the field for the case, empty string if not found</returns>
        public string DataCase(string x_strCase, string x_strField)
        {
            DataTable dtDataCase = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable(Case.DataTableName,
                new string[] { x_strField },
                m_RequestCreator.CreateCondition(Case.DataTableName, Case.CaseField, x_strCase)), ManageDataBase.Access.Read);

            return dtDataCase.Rows.Count > 0 ? dtDataCase.Rows[0][x_strField].ToString() : "";
        }
        /// <summary>
        /// Get the alternate symbol filepath of the case
        /// </summary>
        /// <param name="x_strCase">The case to get the alt symbol filepath of</param>
        /// <returns>A string representing the alternate symbol filepath, empty string if not found</returns>
        public string AltCasePath(string x_strCase)
        {
            string strCasePath = DataCase(x_strCase, Case.Path);
            string strCaseAltSymbol = DataCase(x_strCase, Case.AltSymbol);
            string strResult = "";
            if (strCaseAltSymbol != "")
            {
                for (int i = 0; i < strCasePath.Split('\\').Length - 1; i++)
                {
                    strResult += strCasePath.Split('\\')[i] + "\\";
                }
                strResult += DataCase(x_strCase, Case.AltSymbol) + ".dra";
            }
            return strResult;
        }
        /// <summary>
        /// Give how many PN uses a case
        /// </summary>
        /// <param name="x_strCase">the case to search in the PN table</param>
        /// <returns>How many PN uses the case</returns>
        public int GetPNsCase(string x_strCase)
        {
            return Utils.StringToInt(m_ConnectedDataBase.SendRequest(
                m_RequestCreator.GetRows(PartNumber.DataTableName,
                m_RequestCreator.CreateCondition(PartNumber.DataTableName, PartNumber.Case, x_strCase)), ManageDataBase.Access.Read)
                .Rows[0][0].ToString());
        }
        #endregion
        #region PartNumber part
        /// <summary>
        /// Get a field in the table PartNumber
        /// </summary>
        /// <param name="x_strPartNumber">The PN we want to know the field of</param>
        /// <param name="x_strField">The field we need to know the value of</param>
        /// <returns></returns>
        public string DataPartNumber(string x_strPartNumber, string x_strField)
        {
            DataTable dtData = m_ConnectedDataBase.SendRequest(
               m_RequestCreator.SelectInTable(PartNumber.DataTableName,
               new string[] { x_strField },
               m_RequestCreator.CreateCondition(PartNumber.DataTableName, PartNumber.PartNumberField, x_strPartNumber)), ManageDataBase.Access.Read);

            return dtData.Rows.Count > 0 ? dtData.Rows[0][x_strField].ToString() : "";
        }
        
        /// <summary>
        /// Get a field in the table PartNumber
        /// </summary>
        /// <param name="x_strPartNumber">The PN we want to know the field of</param>
        /// <param name="x_strField">The field we need to know the value of</param>
        /// <returns></returns>
        public string[] DataPartNumber(string x_strPartNumber, string[] x_strField)
        {
            DataTable dtData = m_ConnectedDataBase.SendRequest(
               m_RequestCreator.SelectInTable(PartNumber.DataTableName,
               x_strField,
               m_RequestCreator.CreateCondition(PartNumber.DataTableName, PartNumber.PartNumberField, x_strPartNumber)), ManageDataBase.Access.Read);

            string[] Result = new string[dtData.Columns.Count];
            for (int i = 0; i < Result.Length; i++)
            {
                Result[i] = dtData.Rows.Count > 0 ? dtData.Rows[0][x_strField[i]].ToString() : "";
            }
            return Result;
        }
        /// <summary>
        /// Check if the PN Exist
        /// </summary>
        /// <param name="x_strPartNumber">The PN to check</param>
        /// <returns></returns>
        public bool PNExist(string x_strPartNumber)
        {
            DataTable dtData = m_ConnectedDataBase.SendRequest(
               m_RequestCreator.SelectInTable(PartNumber.DataTableName,
               new string[] { PartNumber.PartNumberField },
               m_RequestCreator.CreateCondition(PartNumber.DataTableName, PartNumber.PartNumberField, x_strPartNumber)));

            return dtData.Rows.Count > 0;
        }
        #endregion

        #region PCBA Part
        /// <summary>
        /// Get a field in the table PCBAssembly
        /// </summary>
        /// <param name="x_strPCB">The PCB we want to know the field of</param>
        /// <param name="x_strField">The field we need to know the value of</param>
        /// <returns></returns>
        public string DataPCBA(string x_strPCB, string x_strField)
        {
            DataTable dtData = m_ConnectedDataBase.SendRequest(
                        m_RequestCreator.SelectInTable(PCBAssembly.DataTableName,
                        new string[] { x_strField },
                        m_RequestCreator.CreateCondition(PCBAssembly.DataTableName, PCBAssembly.PCB, x_strPCB)), ManageDataBase.Access.Read);

            return dtData.Rows.Count > 0 ? dtData.Rows[0][x_strField].ToString() : "";
        }

        /// <summary>
        /// Get the capture file path based on the PCB
        /// </summary>
        /// <param name="x_strPCB">The PCB we want to get the capture filepath of</param>
        /// <returns>The capture filepath of the PCB</returns>
        public string CapturePathPCBA(string x_strPCB)
        {
            string strPath = DataPCBA(x_strPCB, PCBAssembly.Path);
            if (strPath == null || strPath == "" || !Directory.Exists(strPath))
            {
                return null;
            }
            string[] allFiles = Directory.GetFiles(strPath, "*.opj");
            if (allFiles.Length == 0 || allFiles[0] == null || !File.Exists(allFiles[0]))
            {
                return null;
            }
            return allFiles[0];
        }

        /// <summary>
        /// Get the PCB Allegro file path based on the PCB PCBA folder
        /// </summary>
        /// <param name="x_strPCB"></param>
        /// <returns></returns>
        public string AllegroBoardPathPCBA(string x_strPCB)
        {
            string strPath = DataPCBA(x_strPCB, PCBAssembly.Path).TrimEnd('\\');
            if (Directory.Exists(strPath))
            {
                strPath = Directory.GetParent(strPath).FullName;
            }
            else
            {
                return "";
            }
            strPath = strPath.TrimEnd('\\') + "\\allegro";
            string[] allFiles = Directory.GetFiles(strPath, "*.brd");
            string strResult = "";
            int iChoice = -1;
            Dictionary<int, string> myDict = new Dictionary<int, string>();
            if (allFiles.Length != 0)
            {
                if (allFiles.Length == 1)
                {
                    strResult = allFiles[0];
                }
                else
                {
                    for (int i = 0; i < allFiles.Length; i++)
                    {
                        myDict.Add(i, allFiles[i]);
                        allFiles[i] = Path.GetFileName(allFiles[i]);
                    }
                    iChoice = ListMessage.Show("PCB.brd", "Please choose which file you want to open", allFiles, MessageBoxIcon.Question);
                    if (iChoice > -1)
                    {
                        strResult = myDict[iChoice];
                    }
                }
            }
            return strResult;
        }

        /// <summary>
        /// Get the path to the PCBAssembly folder
        /// </summary>
        /// <param name="x_strPCB">The PCB we want to get the PCB folder of</param>
        /// <returns>The assembly PCB folder</returns>
        public string PathPCBA(string x_strPCB)
        {
            return DataPCBA(x_strPCB, PCBAssembly.Path).TrimEnd('\\');
        }

        /// <summary>
        /// Return which PCB has a warning
        /// </summary>
        /// <returns>A list containing the PCB with a warning</returns>
        public string[] WarningPCBA(string x_strCustomMessage)
        {
            DataTable dtListPCB = m_ConnectedDataBase.SendRequest(
                        m_RequestCreator.SelectInTable(PCBAssembly.DataTableName, new string[] { PCBAssembly.PCB },
                        m_RequestCreator.CreateCondition(
                            new Condition() { Table = PCBAssembly.DataTableName, Restriction = PCBAssembly.Protected + "=0" },
                            new Condition() { Table = PCBAssembly.DataTableName, Restriction = PCBAssembly.Archived + "=1" })),
                            ManageDataBase.Access.Read);
            string[] arrListPCB = new string[dtListPCB.Rows.Count];
            for (int i = 0; i < arrListPCB.Length; i++)
            {
                if (x_strCustomMessage == "")
                {
                    arrListPCB[i] = dtListPCB.Rows[i][0].ToString();
                }
                else
                {
                    arrListPCB[i] = x_strCustomMessage.Replace("$PCB", dtListPCB.Rows[i][0].ToString());
                }
            }
            return arrListPCB;
        }

        /// <summary>
        /// Return which PCB has a warning
        /// </summary>
        /// <returns>A list containing the PCB with a warning</returns>
        public string[] WarningPCBA()
        {
            return WarningPCBA("");
        }

        #endregion
        #region MPN


        /// <summary>
        /// Get the MFR Part Number IDs attached to a PartNumber
        /// </summary>
        /// <param name="x_strPartNumber">Part Number to get the MFR Part Number ID</param>
        /// <returns>The MFR Part Number Id</returns>
        public string[] GetMfrPartNumberID(string x_strPartNumber)
        {
            DataTable dtListMfrPartNumber = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable(PartNumberAssembly.DataTableName,
                new string[] { PartNumberAssembly.MPNID },
                m_RequestCreator.CreateCondition(PartNumberAssembly.DataTableName, PartNumberAssembly.PartNumberField, x_strPartNumber)), ManageDataBase.Access.Read);
            string[] arrListMfrPartNumber = new string[dtListMfrPartNumber.Rows.Count];
            for (int i = 0; i < arrListMfrPartNumber.Length; i++)
            {
                arrListMfrPartNumber[i] = dtListMfrPartNumber.Rows[i][0].ToString();
            }
            return arrListMfrPartNumber;
        }
        /// <summary>
        /// Get the MFR Part Number name based on the ID of the Mfr Part Number
        /// </summary>
        /// <param name="x_strMfrPNID">The Manufacturer Part Number Id</param>
        /// <returns>Returns the Mfr Part Number or empty if none</returns>
        public string GetMfrPartNumberName(string x_strMfrPNID)
        {
            DataTable dtPartNumber = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(
                    new Table[] {
                        new Table() {
                            TableName = MfrPartNumber.DataTableName,
                            Columns = new Column[] { new Column() { Field = MfrPartNumber.ID } } }, 
                        new Table() {
                            TableName = MfrName.DataTableName,
                            Columns = new Column[] { new Column() { Field = MfrName.ManufacturerName } } } },
                    new Association[] {
                        new Association() {
                            TableName1 = MfrPartNumber.DataTableName, 
                            TableName2 = MfrName.DataTableName,
                            Field1 = MfrPartNumber.ManufacturerName,
                            Field2 = MfrName.ID } },
                    m_RequestCreator.CreateCondition(MfrPartNumber.DataTableName, MfrPartNumber.ID,x_strMfrPNID)), 
                    ManageDataBase.Access.Read);
            return dtPartNumber.Rows.Count > 0 ? dtPartNumber.Rows[0][1].ToString() : "";
        }

        /// <summary>
        /// Get for each Mfr Part Number ID their Manufacturer Part Number
        /// </summary>
        /// <param name="x_strMfrPNID">The Mfr Part Number ID to check</param>
        /// <returns>A list of the Mfr Part Number based on the IDs in the entry</returns>
        public string[] GetMfrPartNumberName(string[] x_strMfrPNID)
        {
            string[] strResult = null;
            if (x_strMfrPNID != null)
            {
                strResult = new string[x_strMfrPNID.Length];
                for (int i = 0; i < x_strMfrPNID.Length; i++)
                {
                    strResult[i] = GetMfrPartNumberName(x_strMfrPNID[i]);
                }
            }
            return strResult;
        }

        /// <summary>
        /// Get the quantity the MPN uses in the PN stock
        /// </summary>
        /// <param name="x_strMfrPNID">The MPN to which we want the quantity</param>
        /// <param name="x_strPartNumber">The PN that is used</param>
        /// <returns>the qty matching the parameters</returns>
        public string GetQuantity(string x_strMfrPNID, string x_strPartNumber)
        {
            DataTable dtPartNumber = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable(PartNumberAssembly.DataTableName, new string[] { PartNumberAssembly.Quantity },
                m_RequestCreator.CreateCondition(PartNumberAssembly.DataTableName, 
                new string[] { PartNumberAssembly.MPNID + "=" + x_strMfrPNID, 
                    PartNumberAssembly.PartNumberField + "=" + x_strPartNumber })), ManageDataBase.Access.Read);
            return dtPartNumber.Rows.Count > 0 ? dtPartNumber.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Return the multi-source status of the entry
        /// </summary>
        /// <param name="x_strPartNumber">The PN linked to the MPN</param>
        /// <returns>5 if no MPN is linked, 1 or 2 if one or several MPN are approved, 6 or 7 if one or several are restricted, 3 if all are forbidden, 4 otherwise</returns>
        public string GetMultiSourceStatus(string x_strPartNumber)
        {
            DataTable approved;
            int iNbSource = GetMfrPartNumberID(x_strPartNumber).Length;
            int nRow = 0;
            int intResult = 4;
            if (iNbSource <= 0)
            {
                intResult = 5;
                return intResult.ToString();
            }
            approved = m_ConnectedDataBase.SendRequest(RequestMultiSourceStatus(x_strPartNumber,"Approved"), ManageDataBase.Access.Read);
            nRow = Utils.StringToInt(approved.Rows[0][0].ToString());

            if (nRow > 0)
            {
                if (nRow > 1)
                {
                    intResult = 2;
                }
                else 
                {
                    intResult = 1;
                }
            }
            else
            {
                approved = m_ConnectedDataBase.SendRequest(RequestMultiSourceStatus(x_strPartNumber,"Restricted"), ManageDataBase.Access.Read);
                nRow = Utils.StringToInt(approved.Rows[0][0].ToString());
                if (nRow > 0)
                {
                    if (nRow > 1)
                    {
                        intResult = 7;
                    }
                    else
                    {
                        intResult = 6;
                    }
                }
                else
                {
                    approved = m_ConnectedDataBase.SendRequest(RequestMultiSourceStatus(x_strPartNumber,"Forbidden"), ManageDataBase.Access.Read);
                    nRow = Utils.StringToInt(approved.Rows[0][0].ToString());
                    if (nRow == iNbSource)
                    {
                        intResult = 3;
                    }
                }
            }

            return intResult.ToString();
        }

        /// <summary>
        /// Give the SQL query to return all MPNAs that are linked to the part number and the purchasing status has
        /// the entry for x_strPurchasingStatusState. The request uses 3 tables : the PartNumberAssembly, MfrPartNumber and PurchasingQualityStatus
        /// </summary>
        /// <param name="x_strPartNumber">The Part Number to search</param>
        /// <param name="x_strPurchasingStatusState">The status to search at which is linked to the Mfr Part Number</param>
        /// <returns>A string representing a SQL query</returns>
        public string RequestMultiSourceStatus(string x_strPartNumber, string x_strPurchasingStatusState)
        {
            return m_RequestCreator.SelectInMultitable(new ParamsSqlList()
            {
                Tables = new Table[] {
                    new Table() { TableName = PartNumberAssembly.DataTableName,
                    Columns = new Column[] { new Column() { Field = "(COUNT)" + PartNumberAssembly.PartNumberField } } },
                    new Table() { TableName = MfrPartNumber.DataTableName },
                    new Table() { TableName = PurchasingQualityStatus.DataTableName } },
                Associations = new Association[] {
                    new Association() {
                        TableName1 = PartNumberAssembly.DataTableName,
                        Field1 = PartNumberAssembly.MPNID,
                        TableName2 = MfrPartNumber.DataTableName,
                        Field2 = MfrPartNumber.ID },
                    new Association() {
                        TableName1 = MfrPartNumber.DataTableName,
                        Field1 = MfrPartNumber.PurchasingAndQualityStatus,
                        TableName2 = PurchasingQualityStatus.DataTableName,
                        Field2 = PurchasingQualityStatus.ID } },
                Conditions = new Condition[] {
                    new Condition() { Table = PartNumberAssembly.DataTableName, 
                        Restriction = PartNumberAssembly.PartNumberField + "=" + x_strPartNumber },
                    new Condition() { Table = PurchasingQualityStatus.DataTableName,
                        Restriction = PurchasingQualityStatus.PurchasingAndQualityStatus + "=" + x_strPurchasingStatusState } }
            });
        }

        /// <summary>
        /// Create a SQL Request to update the multi-source status based on the other parameters
        /// The multi source status is updated based on the current multi source status of the PN
        /// </summary>
        /// <param name="x_strPurchasingAndQualityStatus">The purchasing and quality status to which we update the multi-source status</param>
        /// <param name="x_strAttachedMPN">The comparator to get the number of MPN linked to a PN</param>
        /// <param name="x_strMultiSourceStatus">The multi-source status that needs to be in the PN</param>
        /// <returns>A string representing the SQL query</returns>
        public string RequestUpdateMultiSourceStatus(string x_strPurchasingAndQualityStatus, string x_strAttachedMPN, string x_strMultiSourceStatus)
        {
            return m_RequestCreator.UpdateMultiTable(PartNumber.DataTableName,
                new ParamsSqlList()
                {
                    Tables = new Table[] {
                        new Table() {
                            TableName = PartNumber.DataTableName,
                            Columns = new Column[] { new Column() { Field = PartNumber.PartNumberField }}},
                        new Table() {
                            TableName = PartNumberAssembly.DataTableName,
                            Columns = new Column[] { new Column() { Field = "(COUNT)" + PartNumberAssembly.PartNumberField }}},
                        new Table() { TableName = MfrPartNumber.DataTableName },
                        new Table() { TableName = PurchasingQualityStatus.DataTableName } },
                    Associations = new Association[] {
                        new Association() {
                            TableName1 = PartNumberAssembly.DataTableName,
                            Field1 = PartNumberAssembly.PartNumberField,
                            TableName2 = PartNumber.DataTableName,
                            Field2 = PartNumberAssembly.PartNumberField },
                        new Association() {
                            TableName1 = PartNumberAssembly.DataTableName,
                            Field1 = PartNumberAssembly.MPNID,
                            TableName2 = MfrPartNumber.DataTableName,
                            Field2 = MfrPartNumber.ID },
                        new Association() {
                            TableName1 = MfrPartNumber.DataTableName,
                            Field1 = MfrPartNumber.PurchasingAndQualityStatus,
                            TableName2 = PurchasingQualityStatus.DataTableName,
                            Field2 = PurchasingQualityStatus.ID } },
                    Conditions = new Condition[] {
                        new Condition() {
                            Table = PurchasingQualityStatus.DataTableName, 
                            Restriction = PurchasingQualityStatus.PurchasingAndQualityStatus + "=" + x_strPurchasingAndQualityStatus } },
                    GroupBy = new Association[] {
                        new Association() {
                            TableName1 = PartNumber.DataTableName,
                            Field1 = PartNumberAssembly.PartNumberField }}
                },
                new Condition[] { new Condition() {
                    Table = PartNumberAssembly.DataTableName, 
                    Restriction = "(COUNT)"+ PartNumberAssembly.PartNumberField + x_strAttachedMPN } },
                "Select",
                new Association() { 
                    TableName1 = PartNumber.DataTableName, 
                    TableName2 = "Select", 
                    Field1 = PartNumberAssembly.PartNumberField,
                    Field2 = PartNumberAssembly.PartNumberField},
                new Condition[] { 
                    new Condition() { 
                        Table = PartNumber.DataTableName, 
                        Restriction = PartNumber.MultiSourceStatus + "=" + x_strMultiSourceStatus } },
                "");

        }
        /// <summary>
        /// Update the purchasing and quality status of the linked MPN
        /// The code is in the 1st quality and 1st status
        /// </summary>
        public void UpdateMFRPurchAndQualityStatus()
        {
            m_ConnectedDataBase.SendRequest(
                m_RequestCreator.UpdateTable(MfrPartNumber.DataTableName,
                new string[] { MfrPartNumber.PurchasingAndQualityStatus + "=1" },
                m_RequestCreator.CreateCondition(
                    new Condition() { Table = MfrPartNumber.DataTableName,
                        Restriction = MfrPartNumber.QualityStatus1 + "=1" },
                    new Condition() { Table = MfrPartNumber.DataTableName,
                        Restriction = MfrPartNumber.PurchasingStatus + "=1" + "|5" })),
                    ManageDataBase.Access.Write);

            m_ConnectedDataBase.SendRequest(
                m_RequestCreator.UpdateTable(MfrPartNumber.DataTableName,
                new string[] { MfrPartNumber.PurchasingAndQualityStatus + "=2" },
                m_RequestCreator.CreateCondition(
                    new Condition() { Table = MfrPartNumber.DataTableName,
                        Restriction = MfrPartNumber.QualityStatus1 + "=1" + "|3" + "|4" },
                    new Condition() { Table = MfrPartNumber.DataTableName,
                        Restriction = MfrPartNumber.PurchasingStatus + "=2" + "|3" + "|4" })
                + " OR " +
                m_RequestCreator.CreateCondition(MfrPartNumber.DataTableName,MfrPartNumber.QualityStatus1, "2")),
                ManageDataBase.Access.Write);

            m_ConnectedDataBase.SendRequest(
                m_RequestCreator.UpdateTable(MfrPartNumber.DataTableName,
                new string[] { MfrPartNumber.PurchasingAndQualityStatus + "=4" },
                m_RequestCreator.CreateCondition(
                    new Condition() { Table = MfrPartNumber.DataTableName,
                        Restriction = MfrPartNumber.QualityStatus1 + "=3" },
                    new Condition() { Table = MfrPartNumber.DataTableName,
                        Restriction = MfrPartNumber.PurchasingStatus + "=1" + "|5" })),
                    ManageDataBase.Access.Write);

            m_ConnectedDataBase.SendRequest(
                m_RequestCreator.UpdateTable(MfrPartNumber.DataTableName,
                new string[] { MfrPartNumber.PurchasingAndQualityStatus + "=3" },
                m_RequestCreator.CreateCondition(
                    new Condition() { Table = MfrPartNumber.DataTableName,
                        Restriction = MfrPartNumber.QualityStatus1 + "=4" },
                    new Condition() { Table = MfrPartNumber.DataTableName,
                        Restriction = MfrPartNumber.PurchasingStatus + "=1" + "|5" })),
                    ManageDataBase.Access.Write);
        }
        #endregion
        #region BOM Part
        /// <summary>
        /// Give the ID of the BOM linked to the PCB and PN.
        /// </summary>
        /// <param name="x_strPCB">The PCB to search the BOM of.</param>
        /// <param name="x_strPartNumber">The PN to search the BOM of.</param>
        /// <returns>Returns the BOM ID linked to the PCB and PartNumber, empty string if not found</returns>
        public string GetBOMID(string x_strPCB, string x_strPartNumber)
        {
            DataTable dtData = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(BOM.DataTableName,
                new string[] { BOM.BOMID },
                m_RequestCreator.CreateCondition(BOM.DataTableName, new string[] {
                    string.Format("{0}={1}", BOM.PartNumberField, x_strPartNumber),
                    string.Format("{0}={1}", BOM.PCB, x_strPCB) })), ManageDataBase.Access.Read);
            return dtData.Rows.Count > 0 ? dtData.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Get a field in the table BOM
        /// </summary>
        /// <param name="x_strBOMID">The BOM ID we want to know the field of</param>
        /// <param name="x_strField">The field we need to know the value of</param>
        /// <returns></returns>
        public string DataBOM(string x_strBOMID, string x_strField)
        {
            DataTable dtData = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable(BOM.DataTableName,
                new string[] { x_strField },
                m_RequestCreator.CreateCondition(BOM.DataTableName, new string[] { 
                    string.Format("{0}={1}", BOM.BOMID, x_strBOMID) })), ManageDataBase.Access.Read);

            return dtData.Rows.Count > 0 ? dtData.Rows[0][0].ToString() : "";
        }      

        /// <summary>
        /// Gets the short circuit PN replacement
        /// </summary>
        /// <param name="x_strPCB">The PCB linked to the short circuit</param>
        /// <param name="x_strPartNumber">The actual PartNumber linked to the short circuit</param>
        /// <returns>Returns the PN that replace the actual PN</returns>
        public string GetSC_PN(string x_strPCB, string x_strPartNumber)
        {
            string strResult = DataBOM(GetBOMID(x_strPCB, x_strPartNumber), BOM.BOM_SC_PN);
            return strResult;
        }
        /// <summary>
        /// Gets all the Short Circuit replacement that are missing
        /// </summary>
        /// <param name="x_strPCB">The PCB linked to the SC</param>
        /// <returns>A list of string that represent parameters missing for SC replacement</returns>
        public string[] GetAllWrongSC_PN(string x_strPCB)
        {
            return GetAllWrongSC_PN(x_strPCB, false);
        }
        /// <summary>
        /// Gets all the Short Circuit replacement that are missing or has information missing
        /// </summary>
        /// <param name="x_strPCB">The PCB linked to the SC</param>
        /// <param name="x_bCustomMessage">True if the message needs to contain locating info</param>
        /// <returns>A list of String that informs about which information is wrong</returns>
        public string[] GetAllWrongSC_PN(string x_strPCB, bool x_bCustomMessage)
        {
            List<string> lstResult = new List<string>();

            string strSC_PN = "";
            bool bPNFound = true;
            DataTable dtResultSC = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(
                new Table[] { new Table() { TableName = BOM.DataTableName, Columns = new Column[] {
                    new Column() { Field = BOM.BOM_SC_PN },
                    new Column() { Field = BOM.PartReference },
                    new Column() { Field = BOM.PartNumberField } } } },
                (string[])null,
                m_RequestCreator.CreateCondition(BOM.DataTableName,
                new string[] {
                BOM.PCB + "=" + x_strPCB,
                BOM.Value + "=SC" }),
                null), ManageDataBase.Access.Read);

            for (int i = 0; i < dtResultSC.Rows.Count; i++)
            {
                strSC_PN += "|" + dtResultSC.Rows[i][BOM.BOM_SC_PN].ToString();
            }

            DataTable dtResult = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(PartNumber.DataTableName,
                new string[] { PartNumber.PartNumberField },
                m_RequestCreator.CreateCondition(PartNumber.DataTableName, PartNumber.PartNumberField, strSC_PN)),
                ManageDataBase.Access.Read);
            if (dtResult.Rows.Count != dtResultSC.Rows.Count)
            {
                for (int i = 0; i < dtResultSC.Rows.Count; i++)
                {
                    bPNFound = false;
                    for (int p = 0; p < dtResult.Rows.Count; p++)
                    {
                        if (dtResult.Rows[p][0].ToString().ToUpper() == dtResultSC.Rows[i][BOM.BOM_SC_PN].ToString().ToUpper())
                        {
                            bPNFound = true;
                        }
                    }
                    if (!bPNFound)
                    {
                       if (x_bCustomMessage)
                        {
                        lstResult.Add(
                            string.Format("Short Ciruit PN replacement not found ({0})", dtResultSC.Rows[i][BOM.BOM_SC_PN] == DBNull.Value ? "NULL" : dtResultSC.Rows[i][BOM.BOM_SC_PN].ToString()) +
                            string.Format(" for the Part Reference {0}", dtResultSC.Rows[i][BOM.PartReference] == DBNull.Value ? "NULL" : dtResultSC.Rows[i][BOM.PartReference].ToString()) +
                            string.Format(", and the PN {0}", dtResultSC.Rows[i][BOM.PartNumberField] == DBNull.Value ? "NULL" : string.Format("'{0}'", dtResultSC.Rows[i][BOM.PartNumberField])));
                        }
                        else
                        {
                            lstResult.Add(dtResultSC.Rows[i][BOM.BOM_SC_PN].ToString());
                        }
                    }
                }
            }
            return lstResult.ToArray();
        }
        /// <summary>
        /// Get the unitary qty that a partnumber is used in one PCBA
        /// </summary>
        /// <param name="x_strPartNumber">The PN to search the use of</param>
        /// <param name="x_strPCB">The PCB to search the PN in</param>
        /// <returns>Return the number of the PN in the PCB if one is found, 0 otherwise</returns>
        public int GetUnitaryQty(string x_strPartNumber, string x_strPCB)
        {
            DataTable dtResult = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new ParamsSqlList()
            {
                Tables = new Table[] {
                    new Table() {
                        TableName = BOM.DataTableName,
                        Columns = new Column[] {
                            new Column() {
                                Field = "(COUNT)(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }}}},
                Conditions = new Condition[] {
                    new Condition() { 
                        Table = BOM.DataTableName, 
                        Restriction = BOM.PCB + "=" + x_strPCB},
                    new Condition() {
                        Table = BOM.DataTableName, 
                        Restriction = "(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number=" + x_strPartNumber }
                }}), ManageDataBase.Access.Read);
            return dtResult.Rows.Count == 1 ? System.Convert.ToInt32(dtResult.Rows[0][0]) : 0;
        }

        #endregion

        #region MFG And DN Part
        /// <summary>
        /// Gives the indicated offer link of the MES
        /// </summary>
        /// <param name="x_strMFGOrder">The mfg order to search</param>
        /// <returns>The corresponding offer link</returns>
        public string MfgOrderOfferLink(string x_strMFGOrder)
        {
            DataTable dtMFGorder = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(MFGorder.DataTableName,
                new string[] { MFGorder.OfferLink },
                m_RequestCreator.CreateCondition(MFGorder.DataTableName, MFGorder.MfgOrder, x_strMFGOrder)), ManageDataBase.Access.Read);
            return dtMFGorder.Rows.Count > 0 ? dtMFGorder.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Get the delivery note numbers linked to the MFG ORDER
        /// </summary>
        /// <param name="x_strMFGOrder">The mfg order to search</param>
        /// <returns>The delivery notes corresponding to the MFG Order</returns>
        public string[] DNMfgOrder(string x_strMFGOrder)
        {
            return DNMfgOrder(x_strMFGOrder, "");
        }


        /// <summary>
        /// Get the delivery note numbers linked to the MFG ORDER
        /// </summary>
        /// <param name="x_strMFGOrder">The mfg order to search</param>
        /// <param name="x_strCondition">The condition to apply to the SELECT query</param>
        /// <returns>The delivery notes corresponding to the MFG Order</returns>
        public string[] DNMfgOrder(string x_strMFGOrder, string x_strCondition)
        {
            DataTable dtMFGorder = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(BL.DataTableName,
                new string[] { BL.DNNumber },
                m_RequestCreator.CreateCondition(BL.DataTableName, BL.MfgOrder, x_strMFGOrder) +
                    (x_strCondition == "" ? "" : " AND " + x_strCondition)), ManageDataBase.Access.Read);
            string[] arrDN = new string[dtMFGorder.Rows.Count];
            for (int i = 0; i < arrDN.Length; i++)
            {
                arrDN[i] = dtMFGorder.Rows[i][0].ToString();
            }
            return arrDN;
        }


        /// <summary>
        /// Give the type of the MFG order
        /// </summary>
        /// <param name="x_strMFGorder">The MFG order to search in the database</param>
        /// <returns>Returns a string representing the type of the MFG order</returns>
        public string MfgType(string x_strMFGorder)
        {
            DataTable dtMFGorder = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInMultitable(new Table[] {
                        new Table() { TableName = MFGorder.DataTableName },
                        new Table() { TableName = TypeMFGOrder.DataTableName, Columns = new Column[] { new Column() { Field = TypeMFGOrder.Type } } } },
                    m_RequestCreator.AssociationMultiTable(new Association[] { 
                        new Association() { 
                            TableName1 = MFGorder.DataTableName,
                            Field1 = MFGorder.Type, 
                            TableName2 = TypeMFGOrder.DataTableName, 
                            Field2 = TypeMFGOrder.ID} }),
                    m_RequestCreator.CreateCondition(MFGorder.DataTableName, MFGorder.MfgOrder, x_strMFGorder), ""), ManageDataBase.Access.Read);
            return dtMFGorder.Rows.Count > 0 ? dtMFGorder.Rows[0][0].ToString() : "";
        }
        /// <summary>
        /// Give the manufacturer name corresponding to the mfg order
        /// </summary>
        /// <param name="x_strMFGorder">The mfg order corresponding to the manufactuer</param>
        /// <returns>Returns the manufacturer name corresponding to the mfg order</returns>
        public string MfgName(string x_strMFGorder)
        {
            DataTable dtMFGorder = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInMultitable(new Table[] {
                        new Table() { TableName = MFGorder.DataTableName },
                        new Table() { TableName = Manufacturer.DataTableName,
                            Columns = new Column[] { new Column() { Field = Manufacturer.MfgName } } } },
                    m_RequestCreator.AssociationMultiTable(new Association[] { 
                        new Association() { 
                            TableName1 = MFGorder.DataTableName, 
                            Field1 = MFGorder.MfgID, 
                            TableName2 = Manufacturer.DataTableName, 
                            Field2 = Manufacturer.ID } }),
                    m_RequestCreator.CreateCondition(MFGorder.DataTableName, MFGorder.MfgOrder, x_strMFGorder), ""), ManageDataBase.Access.Read);
            return dtMFGorder.Rows.Count > 0 ? dtMFGorder.Rows[0][0].ToString() : "";
        }
        /// <summary>
        /// Get a specific field of the table MFG Order in the database
        /// </summary>
        /// <param name="x_strMFGorder">The entry of the MFG order to find in the database</param>
        /// <param name="x_strField">The Field to get the value</param>
        /// <returns>The value of the field associated to the mfg order</returns>
        public string DataMFGOrder(string x_strMFGorder, string x_strField)
        {
            DataTable dtMFGorder = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(MFGorder.DataTableName,
                new string[] { x_strField },
                m_RequestCreator.CreateCondition(MFGorder.DataTableName, MFGorder.MfgOrder, x_strMFGorder)), ManageDataBase.Access.Read);

            return dtMFGorder.Rows.Count > 0 ? dtMFGorder.Rows[0][0].ToString() : null;
        }

        /// <summary>
        /// Give the MFG Order linked to an entry from the DN Database
        /// </summary>
        /// <param name="x_strDN">The entry from the DN Database to find</param>
        /// <returns>Return the linked MFG Order in the DN database</returns>
        public string MFGOrderDN(string x_strDN)
        {
            DataTable dtTemp = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(BL.DataTableName,
                    new string[] { BL.MfgOrder },
                    m_RequestCreator.CreateCondition(BL.DataTableName, BL.DNNumber, x_strDN)), ManageDataBase.Access.Read);
            return dtTemp.Rows.Count > 0 ? dtTemp.Rows[0][0].ToString() : null;
        }
        /// <summary>
        ///  Count how many PN stock prep
        /// </summary>
        /// <param name="x_strDN">The DN number</param>
        /// <returns></returns>
        public int CountPNInPrep(string x_strDN)
        {
            string conditionStockPrep = m_StockManagement.GetConditionStockPrep();
            conditionStockPrep += " AND " + m_RequestCreator.CreateCondition(BOM.DataTableName,
                new string[] { 
                    BOM.NoExport+"=0",
                    BOM.Value + "=!TP",
                    BOM.Value + "=!VIS",
                    BOM.Value + "=!NC",
                    BOM.NoExport+"=0"
                });
            conditionStockPrep += " AND " + m_RequestCreator.CreateCondition(BL.DataTableName, BL.DNNumber, x_strDN);
            DataTable dtResult = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new Table[] {
                new Table() {
                    TableName = BL.DataTableName,
                    Columns = new Column[] { new Column() { Field = BL.DNNumber } } },
                new Table() { TableName = MFGorder.DataTableName },
                new Table() { TableName = BOMorder.DataTableName },
                new Table() { TableName = BOM.DataTableName }},
            m_RequestCreator.AssociationMultiTable(new Association[] {
                new Association() {
                    TableName1 = MFGorder.DataTableName,
                    Field1 = MFGorder.MfgOrder,
                    TableName2 = BL.DataTableName,
                    Field2 = MFGorder.MfgOrder },
                new Association() {
                    TableName1 = BOMorder.DataTableName,
                    Field1 = BOMorder.DNNumber,
                    TableName2 = BL.DataTableName,
                    Field2 = BOMorder.DNNumber },
                new Association() {
                    TableName1 = MFGorder.DataTableName + "+" + BOMorder.DataTableName,
                    Field1 = MFGorder.PCBA + "+" + BOMorder.PartNumber,
                    TableName2 = "BOM+$BOM",
                    Field2 = "PCB+(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }}), 
            conditionStockPrep, m_RequestCreator.CreateGroupBy(new Association[] {
                new Association() { TableName1 = BOMorder.DataTableName, Field1 = BOMorder.PartNumber } })), ManageDataBase.Access.Read);
            return dtResult.Rows.Count;
        }
        /// <summary>
        /// Check the configuration for the returned and not returned PN
        /// Check where there's an error in the configuration of the returned PN
        /// </summary>
        /// <param name="x_strDN">The delivery note number to check</param>
        /// <returns>Returns the number of pn for which configuration has failed</returns>
        public int CountPNReturned(string x_strDN)
        {
            string conditionStockPrep = m_StockManagement.GetConditionStockPrep();
            conditionStockPrep += " AND " + m_RequestCreator.CreateCondition(BOM.DataTableName,
                new string[] { 
                    BOM.NoExport+"=0", 
                    BOM.Value + "=!TP",
                    BOM.Value + "=!VIS",
                    BOM.Value + "=!NC",
                    BOM.NoExport+"=0"
                });
            conditionStockPrep += " AND " + m_RequestCreator.CreateCondition(BL.DataTableName, new string[] { string.Format("{0}={1}", BL.DNNumber, x_strDN), string.Format("{0}={1}", BL.Sent, 1) });
            conditionStockPrep += " AND " + m_RequestCreator.CreateCondition(BOMorder.DataTableName, new string[] { BOMorder.SuppliedMFR + "=0", BOMorder.Returned + "=1" });
            DataTable dtResult = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new Table[] {
                new Table() {
                    TableName = BL.DataTableName, 
                    Columns = new Column[] { new Column() { Field = BL.DNNumber } } },
                new Table() { TableName = MFGorder.DataTableName },
                new Table() { TableName = BOMorder.DataTableName },
                new Table() { TableName = BOM.DataTableName }},
            m_RequestCreator.AssociationMultiTable(new Association[] {
                 new Association() {
                    TableName1 = MFGorder.DataTableName,
                    Field1 = MFGorder.MfgOrder,
                    TableName2 = BL.DataTableName,
                    Field2 = MFGorder.MfgOrder },
                 new Association() {
                    TableName1 = BOMorder.DataTableName,
                    Field1 = BOMorder.DNNumber,
                    TableName2 = BL.DataTableName,
                    Field2 = BOMorder.DNNumber },
                new Association() {
                    TableName1 = MFGorder.DataTableName + "+" + BOMorder.DataTableName,
                    Field1 = MFGorder.PCBA + "+" + BOMorder.PartNumber,
                    TableName2 = "BOM+$BOM",
                    Field2 = "PCB+(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }}), 
            conditionStockPrep, m_RequestCreator.CreateGroupBy(new Association[] {
                new Association() { TableName1 = BOMorder.DataTableName, Field1 = BOMorder.PartNumber } })), ManageDataBase.Access.Read);
            return dtResult.Rows.Count;
        }
        /// <summary>
        /// Check the configuration for the delivered qty
        /// Check where there's an error in the configuration of the delivered qty
        /// </summary>
        /// <param name="x_strDN">The delivery note number to check</param>
        /// <returns>Returns the number of pn for which configuration has failed</returns>
        public int CheckDeliveredQty(string x_strDN)
        {
            string conditionStockPrep = m_StockManagement.GetConditionStockPrep();
            conditionStockPrep += " AND " + m_RequestCreator.CreateCondition(BOM.DataTableName,
                new string[] { 
                    BOM.NoExport+"=0", 
                    BOM.Value + "=!TP",
                    BOM.Value + "=!VIS",
                    BOM.Value + "=!NC",
                    BOM.NoExport+"=0"
                });
            conditionStockPrep += " AND " + m_RequestCreator.CreateCondition(BL.DataTableName, BL.DNNumber, x_strDN);
            conditionStockPrep += " AND " + m_RequestCreator.CreateCondition(BOMorder.DataTableName, BOMorder.DeliveredQty, "<1");
            DataTable dtResult = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new Table[] {
                new Table() { 
                    TableName = BL.DataTableName, 
                    Columns = new Column[] { new Column() { Field = BL.DNNumber } } },
                new Table() { TableName = MFGorder.DataTableName },
                new Table() { TableName = BOMorder.DataTableName },
                new Table() { TableName = BOM.DataTableName }},
            m_RequestCreator.AssociationMultiTable(new Association[] {
                new Association() {
                    TableName1 = MFGorder.DataTableName, 
                    Field1 = MFGorder.MfgOrder, 
                    TableName2 = BL.DataTableName, 
                    Field2 = MFGorder.MfgOrder },
                new Association() {
                    TableName1 = BOMorder.DataTableName, 
                    Field1 = BOMorder.DNNumber, 
                    TableName2 = BL.DataTableName, 
                    Field2 = BOMorder.DNNumber },
                new Association() {
                    TableName1 = MFGorder.DataTableName + "+" + BOMorder.DataTableName,
                    Field1 = MFGorder.PCBA + "+" + BOMorder.PartNumber,
                    TableName2 = "BOM+$BOM",
                    Field2 = "PCB+(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }}), 
            conditionStockPrep, m_RequestCreator.CreateGroupBy(new Association[] {
                new Association() { TableName1 = BOMorder.DataTableName, Field1 = BOMorder.PartNumber } })), ManageDataBase.Access.Read);
            return dtResult.Rows.Count;
        }

        /// <summary>
        /// Get the PCB path of the Delivery note
        /// </summary>
        /// <param name="x_strDN">The Delivery note number</param>
        /// <returns>Return a the PCB path of the delivery note</returns>
        public string GetPCBPathDn(string x_strDN)
        {
            DataTable dtResult = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new Table[] {
                new Table() { TableName = BL.DataTableName},
                new Table() { TableName = MFGorder.DataTableName},
                new Table() { TableName = PCBAssembly.DataTableName, 
                    Columns = new Column[] { new Column() { Field = PCBAssembly.Path } } } },
            m_RequestCreator.AssociationMultiTable(new Association[] {
                new Association() {
                    TableName1 = MFGorder.DataTableName, 
                    Field1 = MFGorder.MfgOrder, 
                    TableName2 = BL.DataTableName, 
                    Field2 = MFGorder.MfgOrder },
                new Association() {
                    TableName1 = MFGorder.DataTableName, 
                    Field1 = MFGorder.PCBA, 
                    TableName2 = PCBAssembly.DataTableName, 
                    Field2 = PCBAssembly.PCB } }),
            m_RequestCreator.CreateCondition(BL.DataTableName, BL.DNNumber, x_strDN), ""));
            return dtResult.Rows.Count > 0 ? dtResult.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Get the PCB number of the Delivery note
        /// </summary>
        /// <param name="x_strDN">The Delivery note</param>
        /// <returns>Return a the PCB corresponding to the delivery note</returns>
        public string GetPCBDN(string x_strDN)
        {
            return GetMFGDataDN(x_strDN, MFGorder.PCBA);
        }

        /// <summary>
        /// Get the PCB number of the Delivery note
        /// </summary>
        /// <param name="x_strDN">The Delivery note number</param>
        /// <returns>Return a the MFG Order corresponding to the delivery note</returns>
        public string GetMFGOrderDN(string x_strDN)
        {
            return GetMFGDataDN(x_strDN, MFGorder.MfgOrder);

        }

        /// <summary>
        /// Get the mfg data of the Delivery note
        /// The method returns nothing if the delivery note is not found
        /// In the MFG Order table, there's the MFG Order, the PCB and the type of MFG.
        /// </summary>
        /// <param name="x_strDN">The Delivery note number</param>
        /// <param name="x_strMFGField">The name of the field to get the data from</param>
        /// <returns>Return the field x_strMFGField of the MFG Order of the delivery note</returns>
        public string GetMFGDataDN(string x_strDN, string x_strMFGField)
        {
            DataTable dtMfgOrderData = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(BL.DataTableName,
                new string[] { BL.MfgOrder },
                m_RequestCreator.CreateCondition(BL.DataTableName, BL.DNNumber, x_strDN)), ManageDataBase.Access.Read);
            string l_strMfgOrder = dtMfgOrderData.Rows.Count > 0 ? dtMfgOrderData.Rows[0][0].ToString() : "";

            // The other fields are read in the MFG Order table, on the order of the delivery note
            return (l_strMfgOrder == "" || x_strMFGField == MFGorder.MfgOrder) ? l_strMfgOrder : DataMFGOrder(l_strMfgOrder, x_strMFGField);
        }

        /// <summary>
        /// Gets the PN that have been returned with a specified DN number
        /// </summary>
        /// <param name="x_strDN">The DN to search in the PN field</param>
        /// <returns>Retunrs a SQL query representing the request the database thats supposed to find all the returned PN from the DN Entry</returns>
        public string GetPNReturned(string x_strDN)
        {
            return m_RequestCreator.SelectInMultitable(new ParamsSqlList() { 
                Tables = new Table[] {
                    new Table() { TableName = BL.DataTableName },
                    new Table() { TableName = BOMorder.DataTableName,
                        Columns = new Column[] {
                            new Column() { Field = BOMorder.PartNumber, Alias = BOMorder.PartNumberField } } } },
                Associations = new Association[] {
                    new Association() {
                        TableName1 = BL.DataTableName, 
                        Field1 = BL.DNNumber, 
                        TableName2 = BOMorder.DataTableName, 
                        Field2 = BOMorder.DNNumber } },
                Conditions = new Condition[] {
                    new Condition() {
                        Table = BOMorder.DataTableName, 
                        Restriction = BOMorder.Returned + "=1" },
                    new Condition() {
                        Table = BOMorder.DataTableName, 
                        Restriction = BOMorder.DNNumber + "=" + x_strDN  } } });
        }
        /// <summary>
        /// Check if the DN is sent
        /// </summary>
        /// <param name="x_strDN">The Delivery note to check</param>
        /// <returns>Return 0 if not sent, 1 if sent, -1 if not found</returns>
        public int IsDNSent(string x_strDN)
        {
            int intResult = -1;
            string strSQLDNNumber = m_RequestCreator.SelectInTable(BL.DataTableName, new string[] { BL.Sent},
                m_RequestCreator.CreateCondition(BL.DataTableName, BL.DNNumber, x_strDN));
            DataTable dtMfgOrderData = m_ConnectedDataBase.SendRequest(strSQLDNNumber, ManageDataBase.Access.Read);
            if (dtMfgOrderData.Rows.Count > 0)
            {
                intResult = dtMfgOrderData.Rows[0][0].ToString() == true.ToString() ? 1 : 0;
            }
            return intResult;
        }
        /// <summary>
        /// Get the DN numbers that aren't sent but are in the MFG Orders of the PCB
        /// </summary>
        /// <param name="x_strPCB">The PCB to search</param>
        /// <param name="x_strMFGorder">The MFG order to filter</param>
        /// <returns>Returns a list of delivery notes</returns>
        public string[] GetDNNotSent(string x_strPCB,string x_strMFGorder)
        {
            DataTable dtMfgOrderData = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new ParamsSqlList() { 
                Tables = new Table[] {
                    new Table() { TableName = BL.DataTableName,
                        Columns = new Column[] { new Column() { Field = BL.DNNumber} } },
                    new Table() { TableName = MFGorder.DataTableName} },
                Associations = new Association[] {
                    new Association() {
                        TableName1 = BL.DataTableName,
                        TableName2 = MFGorder.DataTableName,
                        Field1 = BL.MfgOrder,
                        Field2=BL.MfgOrder } },
                Conditions= new Condition[] {
                    new Condition() {
                        Table = MFGorder.DataTableName, 
                        Restriction = string.Format("{0}={1}", MFGorder.PCBA, x_strPCB) },
                    new Condition() {
                        Table = MFGorder.DataTableName, 
                        Restriction = string.Format("{0}=!{1}", MFGorder.MfgOrder, x_strMFGorder) },
                    new Condition() {
                        Table = BL.DataTableName, 
                        Restriction = BL.Sent + "=0" } } }), ManageDataBase.Access.Read);
            string[] result = new string[dtMfgOrderData.Rows.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = dtMfgOrderData.Rows[i][0].ToString();
            }
            return result;

        }
        /// <summary>
        /// Get the BOMorder ID of some entries, based on the PartNumber and the MFG Order
        /// </summary>
        /// <param name="x_strPartNumber">The PN to search in the BOMOrder table</param>
        /// <param name="x_strMFGorder">The MFGorder to find the entries</param>
        /// <returns>Returns an array of integer that represents the BOMorder IDs corresponding to the parameters</returns>
        public int[] GetBOMorderID(string x_strPartNumber, string x_strMFGorder)
        {
            string conditionStockPrep = m_StockManagement.GetConditionStockPrep(x_strPartNumber) +
            " AND " + m_RequestCreator.CreateCondition(MFGorder.DataTableName, "Mfg Order", x_strMFGorder);
            DataTable dtPartNumberData = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInMultitable(new Table[] {
                new Table() { 
                    TableName = BOMorder.DataTableName,
                    Columns = new Column[] {
                        new Column() { Field = BOMorder.ID }}},
                new Table() { TableName = BL.DataTableName},
                new Table() { TableName = MFGorder.DataTableName} },
            new Association[] {
                    new Association() {
                        TableName1= BOMorder.DataTableName, 
                        TableName2= BL.DataTableName,
                        Field1= BOMorder.DNNumber,
                        Field2 = BL.DNNumber },
                    new Association() {
                        TableName1 = MFGorder.DataTableName,
                        TableName2 = BL.DataTableName,
                        Field1 = MFGorder.MfgOrder,
                        Field2 = BL.MfgOrder}},
            conditionStockPrep), ManageDataBase.Access.Read);

            int[] intResult = new int[dtPartNumberData.Rows.Count];
            for (int i = 0; i < intResult.Length; i++)
            {
                intResult[i] = System.Convert.ToInt32(dtPartNumberData.Rows[i][0]);
            }
            return intResult;
        }

        /// <summary>
        /// Gets the total delivered quantity for one BOM
        /// </summary>
        /// <param name="x_strBOMID">The BOM ID linked to the PCB and PN</param>
        /// <returns>The corresponding delivered quantity, -1 if not found</returns>
        public int GetBOMDeliveredQty(string x_strBOMID)
        {
            DataTable dt = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(BOMorder.DataTableName,
                new string[] { BOMorder.DeliveredQty },
                m_RequestCreator.CreateCondition(BOMorder.DataTableName, BOMorder.ID, x_strBOMID)), ManageDataBase.Access.Read);
            return dt.Rows.Count > 0 ? System.Convert.ToInt32(dt.Rows[0][0]) : -1;
        }
        /// <summary>
        /// Gets the total of prep and sent qty of a PN.
        /// </summary>
        /// <param name="x_strPartNumber">The PN to check the prep and sent</param>
        /// <param name="x_strConditionSQLDN">The part of the condition to take into acount</param>
        /// <returns>The total of the prep and sent qty, 0 if not found</returns>
        public int GetInPrepSentTot(string x_strPartNumber, string x_strConditionSQLDN)
        {
            int iResult = 0;
            DataTable dtResult = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInMultitable(new ParamsSqlList() {
                    Tables = new Table[] {
                       new Table() {
                            TableName = BOMorder.DataTableName,
                            Columns = new Column[] { new Column() { Field = "(SUM)" + BOMorder.DeliveredQty } } }},
                    Conditions = new Condition[] {
                        new Condition() { 
                            Table = BOMorder.DataTableName, 
                            Restriction = BOMorder.PartNumber + "=" + x_strPartNumber } }}).Replace("WHERE", "WHERE " + x_strConditionSQLDN + " AND "),
                ManageDataBase.Access.Read);
            if (dtResult.Rows.Count > 0)
            {
                if (dtResult.Rows[0][0] != DBNull.Value)
                {
                    iResult = System.Convert.ToInt32(dtResult.Rows[0][0]);
                }
            }
            return iResult;
        }


        public string BOMorderData(string x_strBOMorderID, string x_strField)
        {
            string result = "";
            DataTable dt = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(BOMorder.DataTableName,
                new string[] { x_strField },
                m_RequestCreator.CreateCondition(BOMorder.DataTableName, BOMorder.ID, x_strBOMorderID)), ManageDataBase.Access.Read);
            if (dt.Rows.Count > 0)
            {
                result = dt.Rows[0][0].ToString();
            }
            return result;
        }

        public string GuessBOMorderID(string x_strPartNumber, string x_strDN, string x_strDeliveredQty)
        {
            DataTable dt = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(BOMorder.DataTableName,
                new string[] { BOMorder.ID },
                m_RequestCreator.CreateCondition(BOMorder.DataTableName, BOMorder.PartNumber, x_strPartNumber)+
                " AND "+m_RequestCreator.CreateCondition(BOMorder.DataTableName, BOMorder.DNNumber,x_strDN)
                +" AND "+m_RequestCreator.CreateCondition(BOMorder.DataTableName, BOMorder.DeliveredQty, x_strDeliveredQty)), ManageDataBase.Access.Read);
            return dt.Rows.Count == 1 ? dt.Rows[0][0].ToString() : null;
        }
        #endregion

        #region Manufacture Part Number Functions
        /// <summary>
        /// Get the number of PNs are attached to the MPN
        /// </summary>
        /// <param name="x_strMPNID">The manufacturer Part Number the to find the attached PN</param>
        /// <returns>How many PN are attached to the MPN Number</returns>
        public int GetAttachedPN(string x_strMPNID)
        {
           DataTable dtPartNumber = m_ConnectedDataBase.SendRequest(
               m_RequestCreator.GetRows(PartNumberAssembly.DataTableName,
               m_RequestCreator.CreateCondition(PartNumberAssembly.DataTableName, PartNumberAssembly.MPNID, x_strMPNID)), ManageDataBase.Access.Read);
           return dtPartNumber.Rows.Count > 0 ? Utils.StringToInt(dtPartNumber.Rows[0][0].ToString()) : 0;
        }

        /// <summary>
        /// Get a field of the manufacturer part number
        /// </summary>
        /// <param name="x_strMPNID">The manufacturer Part Number to get the field from</param>
        /// <param name="x_strField">The field we need to know the value of</param>
        /// <returns>The value of the field, null if not found</returns>
        public string DataMfrPartNumber(string x_strMPNID, string x_strField)
        {
            DataTable dt = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(MfrPartNumber.DataTableName,
                new string[] { x_strField },
                m_RequestCreator.CreateCondition(MfrPartNumber.DataTableName, MfrPartNumber.ID, x_strMPNID)), ManageDataBase.Access.Read);
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : null;
        }


        /// <summary>
        /// Get the datasheet path
        /// </summary>
        /// <param name="x_strMPNID">The manufacturer Part Number to get the datasheet path from</param>
        /// <returns>The filepath to the datasheet</returns>
        public string[] DataSheetMPN(string x_strMPNID)
        {
            DataTable dtDatasheetPath = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectInTable(MfrPartNumber.DataTableName,
                new string[] { MfrPartNumber.PDF, MfrPartNumber.PDF2, MfrPartNumber.PDF3 },
                m_RequestCreator.CreateCondition(MfrPartNumber.DataTableName, MfrPartNumber.ID, x_strMPNID)), ManageDataBase.Access.Read);
            string[] arrDatasheetPath = new string[dtDatasheetPath.Columns.Count];
            for (int i = 0; i < dtDatasheetPath.Columns.Count; i++)
            {
                arrDatasheetPath[i] = dtDatasheetPath.Rows.Count > 0 ? dtDatasheetPath.Rows[0][i].ToString() : "";
            }
            return arrDatasheetPath;
        }

        /// <summary>
        /// Get the datasheet folder
        /// </summary>
        /// <param name="x_strMPNID">The manufacturer Part Number to get the datasheet path from</param>
        /// <returns>The filepath to the datasheet</returns>
        public string[] DataSheetFolderMPN(string x_strMPNID)
        {
            DataTable dtDatasheetPath = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(MfrPartNumber.DataTableName,
                new string[] { MfrPartNumber.PDF, MfrPartNumber.PDF2, MfrPartNumber.PDF3 },
                m_RequestCreator.CreateCondition(MfrPartNumber.DataTableName, MfrPartNumber.ID, x_strMPNID)), ManageDataBase.Access.Read);
            string[] arrDatasheetPath = new string[dtDatasheetPath.Columns.Count];
            for (int i = 0; i < dtDatasheetPath.Columns.Count; i++)
            {
                if (dtDatasheetPath.Rows.Count > 0 && File.Exists(dtDatasheetPath.Rows[0][i].ToString()))
                {
                    arrDatasheetPath[i] = Directory.GetParent(dtDatasheetPath.Rows[0][i].ToString().TrimEnd('\\')).FullName;
                }
                else
                {
                    arrDatasheetPath[i] = "";
                }
            }
            return arrDatasheetPath;
        }

        /// <summary>
        /// Tells if the MPN Entry exists in the MPN database
        /// </summary>
        /// <param name="x_strMPNID">The MPN Entry to search</param>
        /// <returns>Return True if the Mpn exists, false otherwise</returns>
        public bool MPNExists(string x_strMPNID)
        {
            return FieldValueExists(MfrPartNumber.DataTableName, MfrPartNumber.ID, x_strMPNID);
        }
        /// <summary>
        /// Tells if the MfrName Entry exists in the MfrName database
        /// </summary>
        /// <param name="x_strMfrName">The MfrName Entry to search</param>
        /// <returns>True if the MfrName Exists, false otherwise</returns>
        public bool MfrNameExists(string x_strMfrName)
        {
            DataTable dtListMfrPartNumber = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.SelectAllInTable(MfrName.DataTableName, m_RequestCreator.CreateCondition(
                MfrName.DataTableName, MfrName.ManufacturerName, x_strMfrName)), ManageDataBase.Access.Read);
            return (dtListMfrPartNumber.Rows.Count > 0);
        }

        #endregion

        #region general functions
        /// <summary>
        /// Tells if the entry exists in the database based on the table name, a column name and a value for this column
        /// </summary>
        /// <param name="x_strTable">The table name to search</param>
        /// <param name="x_strField">The field name to search</param>
        /// <param name="x_strValue">The field value column to search</param>
        /// <returns>Returns if the field exists in the table</returns>
        public bool FieldValueExists(string x_strTable, string x_strField, string x_strValue)
        {
            DataTable dtTable = m_ConnectedDataBase.SendRequest(
                m_RequestCreator.GetRows(x_strTable, m_RequestCreator.CreateCondition(x_strTable, x_strField, x_strValue)), 
                ManageDataBase.Access.Read);
            return (dtTable.Rows.Count > 0 ? Utils.StringToInt(dtTable.Rows[0][0].ToString()) : 0) > 0;
        }
        /// <summary>
        /// Gets the primary key of a Table.
        /// </summary>
        /// <param name="x_strTable">The against which the primary key is linked to</param>
        /// <returns>The primary Key found</returns>
        public string GetNamePrimaryKey(string x_strTable)
        {
            DataTable dtResult = m_ConnectedDataBase.SendRequest(m_RequestCreator.GetInfoPrimaryKey(x_strTable), ManageDataBase.Access.Read);
            return dtResult.Rows.Count > 0 ? dtResult.Rows[0]["Column_name"].ToString() : "";
        }
        #endregion
    }

}
