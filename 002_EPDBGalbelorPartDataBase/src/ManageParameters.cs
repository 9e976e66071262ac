using System;
using System.IO;
using System.Linq;
using Tools;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace EPDB_GalbelorPartDataBase
{
    public class ManageParameters
    {
        #region Attributs

        public Tools.ManageDataBase m_ConnectedDatabase;
        private int m_iDefaultWidthSqlList = 100;
        #endregion

        #region Constructor

        public ManageParameters()
        {

        }

        public ManageParameters(Tools.ManageDataBase x_ConnectedDatabase)
        {
            m_ConnectedDatabase = x_ConnectedDatabase;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Always returns true, whatever is passed in.
        /// </summary>
        public bool CheckParams(Tools.JSONParameters x_Params)
        {
            // false if there is a remarkable fault
            bool bValueCorrect = true;
            return bValueCorrect;
        }

        public bool CheckParamsSqlList(Tools.SqlListParameters x_SqlListParams)
        {
            bool bValueCorrect = true;
            bValueCorrect &= CheckParamsTable(x_SqlListParams.SqlList.Tables);
            // The association fields are checked against the database as well. With more
            // tables, their count is also checked.
            if (x_SqlListParams.SqlList.Associations != null)
            {
                bValueCorrect &= CheckParamsTable(x_SqlListParams.SqlList.Associations);
            }
            if (x_SqlListParams.SqlList.Associations != null)
            {
                // Each extra table needs one association. For example, 3 tables need 2
                // associations. A mismatch only warns the user and does not change the result.
                if (x_SqlListParams.SqlList.Tables.Length != x_SqlListParams.SqlList.Associations.Length + 1 && x_SqlListParams.SqlList.Tables.Length > 1)
                {
                    MessageBox.Show("Number of association might be wrong.\nAn issue could occur.", "Warning SqlListDesign", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return bValueCorrect;
        }



        public bool CheckParamsFilter(FilterParameters x_FilterParams)
        {
            bool bValueCorrect = true;

            // Check TextBox Params
            bValueCorrect &= CheckParamsTable(x_FilterParams.TextBox);
            // Check filter
            bValueCorrect &= CheckParamsFilter(x_FilterParams.Filter, x_FilterParams.TextBox);

            return bValueCorrect;
        }



        /// <summary>
        /// Shows one message box for each missing table or field and returns false if any is
        /// missing. Columns that exist but have a width of 0 are given the default of 100, so the
        /// passed-in array is changed in place.
        /// </summary>
        public bool CheckParamsTable(Table[] x_Table)
        {
            bool bValueCorrect = true;
            for (int i = 0; i < x_Table.Length; i++)
            {
                // Columns are only checked when their table exists, which avoids one message for
                // every field of a missing table.
                if (!m_ConnectedDatabase.TableExist(x_Table[i].TableName))
                {
                    bValueCorrect = false;
                    MessageBox.Show(String.Format("Table \"{0}\" doesn't exist", x_Table[i].TableName), "Error table", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    for (int j = 0; j < x_Table[i].Columns.Length; j++)
                    {
                        if (!m_ConnectedDatabase.FieldExist(x_Table[i].TableName, x_Table[i].Columns[j].Field))
                        {
                            bValueCorrect = false;
                            MessageBox.Show(String.Format("Field \"{0}\" in the table \"{1}\" doesn't exist", x_Table[i].Columns[j].Field, x_Table[i].TableName), "Error field", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            if (x_Table[i].Columns[j].Width == 0)
                            {
                                x_Table[i].Columns[j].Width = m_iDefaultWidthSqlList;
                            }
                        }
                    }
                }
            }

            return bValueCorrect;
        }

        /*
	    	Method: CheckParamsTable; 
			Parameters:
				Association x_Association: list of association
			Return: true if all table exist and all field in the tables
			Description: This method check all table and tables columns are correct
	
	*/
        public bool CheckParamsTable(Association x_Association)
        {
            // The two sides of the association are wrapped as one-column tables, so the same
            // existence check and messages apply to them.
            Table[] TableList = new Table[2];
            TableList[0] = new Table { Columns = new Column[1] { new Column { Field = x_Association.Field1 } }, TableName = x_Association.TableName1 };
            TableList[1] = new Table { Columns = new Column[1] { new Column { Field = x_Association.Field2 } }, TableName = x_Association.TableName2 };
            return CheckParamsTable(TableList);
        }

        public bool CheckParamsTable(Association[] x_Association)
        {
            bool bValueCorrect = true;

            // The &= operator keeps checking after a failure, so the user sees every faulty
            // association, not just the first one.
            for (int i = 0; i < x_Association.Length; i++)
            {
                bValueCorrect &= CheckParamsTable(x_Association[i]);
            }
            return bValueCorrect;
        }



        /*
	    	Method: CheckParamsTable; 
			Parameters:
				ParamsTextBox x_Params: textbox parameters
			Return: true if the table exists and the field in the table exists
			Description: This method check the table and table column of the textbox are correct
	
	*/
        public bool CheckParamsTable(ParamsTextBox x_Params)
        {
            Table[] TableList = new Table[1];
            TableList[0] = new Table { Columns = new Column[1] { new Column { Field = x_Params.Field } }, TableName = x_Params.TableName };
            return CheckParamsTable(TableList);
        }

        /*
	    	Method: CheckParamsTable; 
			Parameters:
				ParamsTextBox[] x_Params: list of Textbox
			Return: true if all table exist and all field in the tables
			Description: This method check all table and tables columns are correct
	
	*/
        public bool CheckParamsTable(ParamsTextBox[] x_Params)
        {
            bool bValueCorrect = true;

            for (int i = 0; i < x_Params.Length; i++)
            {
                bValueCorrect &= CheckParamsTable(x_Params[i]);
            }
            return bValueCorrect;
        }

        /*
	    	Method: CheckParamsFilter
			Parameters:
				ParamsFilter x_Params: Filter parameters
			Return: true if Filter parameters are correct
			Description: This method check all filter parameters and textbox association is correct
	
	*/
        public bool CheckParamsFilter(ParamsFilter x_Params, ParamsTextBox[] x_ParamsTextBox)
        {
            bool bValueCorrect = true;
            // NbTextBox cannot exceed the number of text boxes that are defined.
            if (x_Params.NbTextBox > x_ParamsTextBox.Length)
            {
                MessageBox.Show("Number of Textbox is too low", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bValueCorrect = false;
            }

            // Too few column widths only shows an error message. The result stays unchanged.
            if (x_Params.NbColumn > x_Params.WidthColumn.Length)
            {
                MessageBox.Show("Number of columns width is too low", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return bValueCorrect;
        }

        /* 
    	Method: ClipBoardSqlList
		Parameters:
		JSONParameters x_Params: le JSON of parameters
		Description: This method send to the clipboard a matrix telling which content every sqllist holds
    
        */

        public void ClipBoardSqlList(JSONParameters x_Params)
        {
            // Each property whose name contains "SqlList" becomes one tab-separated row. Each cell
            // tells whether the property's JSON text contains the matching name from
            // SqlListContent. This is a plain substring test, so "Part Number" also matches inside
            // longer names.
            JObject jsonParams = JObject.FromObject(x_Params);
            string strToClipboard = "";
            string strSqlList = "";
            string[] SqlListContent = { "Part Number", "Case", "MfrPartNumber", "PCBAssembly", "PartNumberAssembly", "Stock", "MFGorder" };
            foreach (JProperty property in jsonParams.Properties())
            {
                if (property.Name.Contains("SqlList"))
                {
                    strToClipboard += property.Name;
                    strSqlList = property.Value.ToString();
                    for (int i = 0; i < SqlListContent.Length; i++)
                    {
                        if (strSqlList.Contains(SqlListContent[i]))
                        {
                            strToClipboard += "\tTrue";
                        }
                        else
                        {
                            strToClipboard += "\tFalse";
                        }
                    }
                    strToClipboard += "\n";
                }
            }
            // Clipboard.SetText needs an STA thread. It throws on an empty string, so this fails
            // when no property name contains "SqlList".
            Clipboard.SetText(strToClipboard);
        }

        public Tools.JSONParameters GetParams(string x_strPath)
        {
            Tools.JSONParameters ParametersJSON = null;
            try
            {
                // A malformed JSON file shows the parser's message and returns null. File errors
                // such as a missing file are not caught and reach the caller.
                ParametersJSON = JsonConvert.DeserializeObject<Tools.JSONParameters>(File.ReadAllText(x_strPath));
            }
            catch (JsonException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, ex.Source, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return ParametersJSON;
        }
        #endregion
    }
}
