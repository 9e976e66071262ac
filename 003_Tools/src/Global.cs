using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

namespace Tools
{
    /// <summary>
    /// Static state shared by the whole program: the table/field map, the current user's
    /// permissions, open-window counters and the MySQL type lists.
    /// </summary>
    public static class Global
    {
        //// Structure ////
        // TUserAccess is a structure informing the program the access level of the current user
        public class TUserAccess
        {
            public string Username;
            public string WindowsName;
            public bool ArchiveProtect;
            public bool Delete;
            public bool Select;
            public bool Update;
            public bool Insert;
            public bool Alter;
            public bool Drop;
            public bool ExportFile;
            public bool AdminPanel;
            public bool UserTools;
            public bool TableTools;
            public bool CryptTools;
            public bool ExportTable;
            public bool ImportTable;
            public bool DeleteStock;
            public bool UpdateStock;
            public bool InsertStock;
            public bool DeleteBOM;
            public bool UpdateBOM;
            public bool InsertBOM;

            // This method convert the data structure into a more human-readable string that can be print inside the MessageDetails
            public override string ToString()
            {
                string strResult = string.Format("Permission for the user {0} : ",Username);
                // Reflection picks every public bool field, so a new permission flag shows up here
                // without editing this method. Only flags that are true are appended, each
                // followed by a comma.
                foreach (FieldInfo field in GetType().GetFields().Where(x_Type => x_Type.FieldType == typeof(bool)))
                    strResult += ((field.GetValue(this).ToString() == true.ToString()) ? field.Name + "," : "");

                // Each listed flag adds a comma, so more than one piece after splitting means at
                // least one flag was listed. For example, a user with only Select gives
                // "Permission for the user Guest : Select".
                strResult = (strResult.Split(',').Length > 1) ? strResult.TrimEnd(',') : string.Format("The user {0} has no permission", Username);

                return strResult;
            }

            /// <summary>
            /// Default access before log-in: every flag is false except Select, so the session can
            /// only read.
            /// </summary>
            public TUserAccess()
            {
                Username = "";
                WindowsName = "";

                ArchiveProtect = false;
                Delete = false;
                Select = true;
                Update = false;
                Insert = false;
                Alter = false;
                Drop = false;
                ExportFile = false;
                AdminPanel = false;
                UserTools = false;
                TableTools = false;
                CryptTools = false;
                ExportTable = false;
                ImportTable = false;
                DeleteStock = false;
                UpdateStock = false;
                InsertStock = false;
                DeleteBOM = false;
                UpdateBOM = false;
                InsertBOM = false;
            }
        }

        // This dictionary containt the information from the database related to the tables and fields
        public static Dictionary<string, string[]> DataTableField { get; private set; }

        // This object is used to switch from an debug mode to an non-debug mode where the interface hide every debug related item
        public static bool DebugMode { get; set; } = false;

        // This value store the user access to current database (before the log-in: the default access, which reads only)
        private static TUserAccess PrivateUserAccess = new TUserAccess();
        public static TUserAccess UserAccess
        {
            get { return PrivateUserAccess; }
            // The setter is private, so only this class assigns permissions, and each assignment
            // fires ActionOnUserAccessReset, even when the values have not changed.
            private set
            {
                PrivateUserAccess = value;
                // The callback runs after the field is replaced, so handlers reading UserAccess
                // see the new permissions.
                ActionOnUserAccessReset();
            }
        }
      
        // These values are the name of all the supported table that need special action when one of them is deleted or updated
        public static string[] StockTable { get; } = { "Stock", "BL", "BOMorder", "MFGorder" };

        // These values are used to know how many message detail is opened to not overflow the visibility of content
        public static int MessageDetailsOpened { get; private set; } = 0;
        /// <summary>
        /// Upper bound on simultaneously open message details.
        /// </summary>
        public static int MaxMessageDetails { get; } = 30;
        /// <summary>
        /// False decrements and true increments. Nothing here clamps the count at zero or compares
        /// it with MaxMessageDetails.
        /// </summary>
        public static void AddMessageDetails(bool l_bIncrement) { MessageDetailsOpened = (l_bIncrement == false) ? --MessageDetailsOpened : ++MessageDetailsOpened; }

        // These value are used to show the current date/datetime
        public static string CurrentDate => DateTime.Now.ToString("yyyy-MM-dd");
        /// <summary>
        /// Local time with a 24-hour clock; string order matches chronological order.
        /// </summary>
        public static string CurrentDateTime => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        // These value are used to set if the data in the DataTable should be refresh when the window is focus
        public static bool AutoRefresh { get; set; } = true;

        // These value is used to see how many forms with the same name is open
        // Used to not open too many form of the same type and so avoid overload of the memory
        private static Dictionary<string, int> WindowsOpened { get; set; } = new Dictionary<string, int>();
        /// <summary>
        /// A form name may be counted at most 3 times; the fourth NewFormOpened call for that name
        /// closes the form.
        /// </summary>
        public static int MaxWindows { get; } = 3;

        // These dictionnaries contains all the data type supported by the MySQL Database as well as the length requirement
        public static string[] MySQLDataType { get; } =
        {
            //Integers
            "TINYINT", "SMALLINT", "MEDIUMINT", "INT", "BIGINT",

            //Float numbers
            "DECIMAL", "FLOAT", "DOUBLE", "REAL",

            //Bits
            "BIT", "BOOLEAN", "SERIAL",

            //Dates
            "DATE", "DATETIME", "TIMESTAMP", "TIME", "YEAR",

            //Strings
            "CHAR", "VARCHAR", "TINYTEXT", "TEXT", "MEDIUMTEXT", "LONGTEXT",

            //Binary
            "BINARY", "VARBINARY", "TINYBLOB", "MEDIUMBLOB", "BLOB", "LONGBLOB",
        };
        /// <summary>
        /// Only types that take a length argument have an entry. The indexer throws
        /// KeyNotFoundException for the others, so use ContainsKey or TryGetValue.
        /// </summary>
        public static Dictionary<string, string> MySQLDataTypeLength { get; } = new Dictionary<string, string>()
        {
            {"BIT", "Storing X bits per value, maximum is 64" },
            {"CHAR", "String length, maximum is 255" },
            {"VARCHAR", "Variable string length where X is the" +
            "\neffective max length" +
            "\nmaximum is 65,535" },
            {"BINARY",  "Stores byte, maximum is 255" },
            {"VARBINARY","Variable byte length where X is the" +
            "\neffective max length" +
            "\nmaximum is 65,535" },
        };

        //+ Global function
        // This function init the static and specific Global object using a connected DataBase
        // This function should only be called when the program start
        public static void InitGlobalObject(ManageDataBase x_DataBase)
        {
            // Same as the two-argument overload with x_bAdmin false.
            DataTableField = InitTableDictionnary(x_DataBase);
            UserAccess = InitUserAccess(x_DataBase, false);
        }

        // This function init the static and specific Global object using a connected DataBase
        // This function should only be called when the program start
        public static void InitGlobalObject(ManageDataBase x_DataBase, bool x_bAdmin)
        {
            DataTableField = InitTableDictionnary(x_DataBase);
            UserAccess = InitUserAccess(x_DataBase, x_bAdmin);
        }

        // This function init the DataTableField with some test value
        // This function is used when the database is not defined at the time of the opening form
        public static void InitGlobalObjectTest()
        {
            // Replaces only the table map; UserAccess keeps its current value, which is read-only
            // until it is set.
            DataTableField = new Dictionary<string, string[]>()
            {
                {"TableA", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" } },
                {"TableB", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" } },
                {"TableC", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" } },
                {"TableD", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" } },
                {"TableE", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" } },
                {"TableF", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" } }
            };
        }

        // This function builds the dictionary of every table and its fields from the database
        private static Dictionary<string, string[]> InitTableDictionnary(ManageDataBase x_DataBase)
        {
            // Local variable
            Dictionary<string, string[]> Result = new Dictionary<string, string[]>();

            // Need to be false otherwise the Debug message will appear
            bool PrevDebug = DebugMode; DebugMode = false;

            // Request creator
            MySQLRequestCreator RequestCreator = new MySQLRequestCreator();

            // Get the name of all the Table
            DataTable Tables = x_DataBase.SendRequest(RequestCreator.GetTable(), ManageDataBase.Access.Read);
            // Column 0 of each row holds a table name, in the order the database returns them.
            string[] TablesName = new string[Tables.Rows.Count];
            for (int i = 0; i < TablesName.Length; ++i)
                TablesName[i] = Tables.Rows[i][0].ToString();

            // Get the name of the fields inside the tables
            for (int index_Table = 0; index_Table < TablesName.Length; ++index_Table)
            {
                // One request per table, so start-up cost grows with the number of tables. Tables
                // is reused for each column list.
                Tables = x_DataBase.SendRequest(RequestCreator.GetColumn(TablesName[index_Table]), ManageDataBase.Access.Read);

                // Each column row exposes its name under "Field"; a table with no rows here gets
                // an empty array.
                string[] TableField = new string[Tables.Rows.Count];
                for (int index_Col = 0; index_Col < TableField.Length; ++index_Col)
                    TableField[index_Col] = Tables.Rows[index_Col]["Field"].ToString();

                // Add throws ArgumentException if the same table name comes back twice.
                Result.Add(TablesName[index_Table], TableField);
            }

            //Avoid modification of the Debug Mode
            DebugMode = PrevDebug;
            return Result;
        }

        // This function init the user permission as a structure
        private static TUserAccess InitUserAccess(ManageDataBase x_DataBase, bool x_bAdmin)
        {
            // Local variables
            MySQLRequestCreator RequestCreator = new MySQLRequestCreator();
            // Starts as the read-only default, which is what gets returned when the database is
            // null or the user is not found exactly once. The admin branch sets only the flags it
            // lists. Drop, ArchiveProtect, ExportTable, ImportTable and the Stock and BOM flags
            // stay false.
            TUserAccess user_Result = new TUserAccess();

            // Crafting of the request
            if (x_bAdmin)
            {
                // Make the user an admin if the x_bAdmin param is set to true
                user_Result = new TUserAccess
                {
                    Username = LogIn.LastUserName,

                    Delete = true,
                    Select = true,
                    Update = true,
                    Insert = true,
                    Alter = true,

                    ExportFile = true,

                    AdminPanel = true,
                    UserTools = true,
                    TableTools = true,
                    CryptTools = true,
                };
            }
            else
            {
                // With a database, exactly one matching row is required. Each flag is then true
                // only when its column exists and its text equals "True". A missing column or a
                // value such as "1" gives false, and Select can end up false too, unlike the
                // default.
                if (x_DataBase != null)
                {
                    // Selection of all the value that store the user access
                    DataTable Result = x_DataBase.SendRequest(RequestCreator.SelectAllInTable("Users", RequestCreator.CreateCondition("Users", "Username", LogIn.LastUserName)), ManageDataBase.Access.ForceRead);

                    // Check if the username exist
                    if (Result.Rows.Count != 1)
                    {
                        // The error is shown, but the default read-only access is still returned
                        // and the program continues with it.
                        CustomMessage.MessageDetails.Show("Error user", "The username was not found in the database\n",
                            new string[] { string.Format("User not found : {0}", LogIn.LastUserName) }, MessageBoxIcon.Error, true);
                    }
                    else
                    {
                        // Fill the user access structure with the result given that a number of user are found
                        user_Result = new TUserAccess
                        {
                            Username = LogIn.LastUserName,
                            WindowsName = (Result.Columns.Contains("WindowsName")) ? Result.Rows[0]["WindowsName"].ToString() : "",

                            ArchiveProtect = (Result.Columns.Contains("ArchiveProtect")) ? Result.Rows[0]["ArchiveProtect"].ToString() == true.ToString() : false,
                            Delete = (Result.Columns.Contains("Delete")) ? Result.Rows[0]["Delete"].ToString() == true.ToString() : false,
                            Select = (Result.Columns.Contains("Select")) ? Result.Rows[0]["Select"].ToString() == true.ToString() : false,
                            Update = (Result.Columns.Contains("Update")) ? Result.Rows[0]["Update"].ToString() == true.ToString() : false,
                            Insert = (Result.Columns.Contains("Insert")) ? Result.Rows[0]["Insert"].ToString() == true.ToString() : false,
                            Alter = (Result.Columns.Contains("Alter")) ? Result.Rows[0]["Alter"].ToString() == true.ToString() : false,
                            Drop = (Result.Columns.Contains("Drop")) ? Result.Rows[0]["Drop"].ToString() == true.ToString() : false,

                            ExportFile = (Result.Columns.Contains("ExportFile")) ? Result.Rows[0]["ExportFile"].ToString() == true.ToString() : false,

                            AdminPanel = (Result.Columns.Contains("AdminPanel")) ? Result.Rows[0]["AdminPanel"].ToString() == true.ToString() : false,
                            UserTools = (Result.Columns.Contains("UserTools")) ? Result.Rows[0]["UserTools"].ToString() == true.ToString() : false,
                            TableTools = (Result.Columns.Contains("TableTools")) ? Result.Rows[0]["TableTools"].ToString() == true.ToString() : false,
                            CryptTools = (Result.Columns.Contains("CryptTools")) ? Result.Rows[0]["CryptTools"].ToString() == true.ToString() : false,

                            ExportTable = (Result.Columns.Contains("ExportTable")) ? Result.Rows[0]["ExportTable"].ToString() == true.ToString() : false,
                            ImportTable = (Result.Columns.Contains("ImportTable")) ? Result.Rows[0]["ImportTable"].ToString() == true.ToString() : false,

                            DeleteStock = (Result.Columns.Contains("DeleteStock")) ? Result.Rows[0]["DeleteStock"].ToString() == true.ToString() : false,
                            InsertStock = (Result.Columns.Contains("InsertStock")) ? Result.Rows[0]["InsertStock"].ToString() == true.ToString() : false,
                            UpdateStock = (Result.Columns.Contains("UpdateStock")) ? Result.Rows[0]["UpdateStock"].ToString() == true.ToString() : false,

                            DeleteBOM = (Result.Columns.Contains("DeleteBOM")) ? Result.Rows[0]["DeleteBOM"].ToString() == true.ToString() : false,
                            InsertBOM = (Result.Columns.Contains("InsertBOM")) ? Result.Rows[0]["InsertBOM"].ToString() == true.ToString() : false,
                            UpdateBOM = (Result.Columns.Contains("UpdateBOM")) ? Result.Rows[0]["UpdateBOM"].ToString() == true.ToString() : false
                        };
                    }
                }
            }

            return user_Result;
        }

        // Reset the user access based on the infoamtion in the database
        public static void ResetUserAccess(ManageDataBase x_DataBase)
        {
            // Re-reads permissions for LogIn.LastUserName, never with admin rights, and fires
            // ActionOnUserAccessReset through the setter.
            UserAccess = InitUserAccess(x_DataBase, false);
        }

        // Add a new form in the window opened dictionnary
        public static void NewFormOpened(Form x_strForm)
        {
            // Counting is by Form.Name, so instances that share a name share one counter. The
            // count is raised even for the form that is closed just below.
            if(!WindowsOpened.ContainsKey(x_strForm.Name))
                WindowsOpened.Add(x_strForm.Name, 1);
            else WindowsOpened[x_strForm.Name]++;

            if(WindowsOpened[x_strForm.Name] > MaxWindows)
            {
                // The counter stays raised after this close; only ClosedForm lowers it.
                x_strForm.Close();
                MessageBox.Show
                    (   $"Too many form '{x_strForm.Name}' has been opened" +
                        "\nClose one of them before re-opening a new form",
                        "Form overflow",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                    );
            }
        }

        // Decrement the number of that particular form
        public static void ClosedForm(string x_strFormName)
        {
            // Unknown names are ignored, and the count never goes below zero.
            if (WindowsOpened.ContainsKey(x_strFormName))
                WindowsOpened[x_strFormName] = (WindowsOpened[x_strFormName] > 0) ? --WindowsOpened[x_strFormName] : 0;
        }

        // Action invoked each time the current user access is set
        public static Action ActionOnUserAccessReset = () => { };
    }
}
