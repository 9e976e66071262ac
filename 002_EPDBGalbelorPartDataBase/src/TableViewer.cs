using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json;
using Tools;
using System.Data;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Form to see all data inside a table
    /// </summary>
    /// <seealso cref="Tools.FormTemplate" />
    public partial class TableViewer : FormTemplate
    {
        #region Variable
        /// <summary>
        /// The connected database
        /// </summary>
        ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Filter object
        /// </summary>
        GUI.ManageFilter m_Filter;
        /// <summary>
        /// List object
        /// </summary>
        GUI.SmartSqlList m_SmartSqlList;
        /// <summary>
        /// The request creator
        /// </summary>
        MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        #endregion
        #region get/set

        /// <summary>
        /// Gets or sets the current table.
        /// </summary>
        /// <value>
        /// The current table.
        /// </value>
        string m_strCurrentTable
        {
            // The table name lives in the title label, and every request built here uses that
            // text.
            get { return m_lbTitleTable.Text; }
            set { m_lbTitleTable.Text = value; }
        }

        /// <summary>
        /// Gets or sets the field identifier.
        /// </summary>
        /// <value>
        /// The string field identifier.
        /// </value>
        string m_strFieldID { get; set; }
        /// <summary>
        /// Gets or sets the string information.
        /// </summary>
        /// <value>
        /// The string information.
        /// </value>
        public string m_strInfo
        {
            set { m_lbInfo.Text = value; }
        }
        /// <summary>
        /// Gets the selected primary key.
        /// </summary>
        /// <value>
        /// The string primary key selected.
        /// </value>
        public string m_strPrimaryKeySelected
        {
            // Null when the table has no single primary key, which is how deletion is disabled.
            get
            { return m_strFieldID != null ? m_SmartSqlList.GetData(m_strFieldID) : null; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TableViewer"/> class.
        /// </summary>
        public TableViewer()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TableViewer"/> class.
        /// </summary>
        /// <param name="x_DataTable">The x data table.</param>
        /// <param name="x_ActionSqlList">The x action for the right click.</param>
        public TableViewer(DataTable x_DataTable, ActionSQlList x_ActionSqlList)
        {
            InitializeComponent();
            // This mode has no database, so the filter is hidden and the list only shows the given
            // table.
            m_strCurrentTable = "Custom DataTable";

            m_SmartSqlList.m_ParamsSmartList = CreateParamSqlList();
            m_SmartSqlList.m_Params = Utils.CreateParamSqlList(x_DataTable);
            m_SmartSqlList.m_strDesc = "rows";
            m_lbInfo.Text = "";

            m_SmartSqlList.m_CurrentDataTable = x_DataTable;
            m_SmartSqlList.m_ActionOnList = x_ActionSqlList;

            ResizeEnd += (object sender, EventArgs e) => ResizeComponents();
            ResizeComponents();
            Show();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TableViewer"/> class.
        /// </summary>
        /// <param name="x_ConnectedDatabase">The connected database.</param>
        /// <param name="x_strTable">The table to display.</param>
        /// <param name="x_ActionSqlList">The x action for the right click.</param>
        public TableViewer(ManageDataBase x_ConnectedDatabase, string x_strTable, ActionSQlList x_ActionSqlList)
        {
            InitializeComponent();
            
            m_ConnectedDataBase = x_ConnectedDatabase;
            m_strCurrentTable = x_strTable;
            
            //Check if there's an identifier
            DataTable l_dtPrimaryKey = m_ConnectedDataBase.SendRequest(m_RequestCreator.GetInfoPrimaryKey(m_strCurrentTable), ManageDataBase.Access.Read);
            
            //If there's only one ID, we activate the ability to delete row
            if (l_dtPrimaryKey.Rows.Count == 1)
            {
                // Only a key made of exactly one column is used; with no key or a composite key,
                // the field stays null.
                m_strFieldID = l_dtPrimaryKey.Rows[0]["Column_name"].ToString();
            }
            else
            {
                m_strFieldID = null;
            }
            
            //Initialize filter
            m_Filter.ClearAllFilter();
            m_Filter.m_ConnectedDatabase = m_ConnectedDataBase;
            m_Filter.m_Params = CreateParamFilter();
            // Creates one text box for each column returned by CreateParamFilter.
            m_Filter.m_TextBoxAssociation.AddRange(Utils.CreateParamFilter(m_ConnectedDataBase, m_strCurrentTable, m_Filter.m_Params.NbTextBox));
            m_Filter.Initialization();
            m_Filter.m_ActValidationTextBox = () => { RefreshData(); };
            m_Filter.AutoAdjustColumn();

            //Initialize list
            m_SmartSqlList.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SmartSqlList.m_ParamsSmartList = CreateParamSqlList();
            m_SmartSqlList.m_Params = Utils.CreateParamSqlList(m_ConnectedDataBase, m_strCurrentTable);
            m_SmartSqlList.m_ActionOnList = x_ActionSqlList;
            m_SmartSqlList.m_RowSelection = true;

            ResizeEnd += (object sender, EventArgs e) => ResizeComponents();
            //Refresh the data according to the condition
            RefreshData();
            Show();
        }
        /// <summary>
        /// Call all method to adjust the component to the form size
        /// </summary>
        public void ResizeComponents()
        {
            
            //Title
            m_lbTitle.Location = new System.Drawing.Point((Size.Width - m_lbTitle.Size.Width - m_lbTitleTable.Size.Width) / 2, 0);
            m_lbTitleTable.Location = new System.Drawing.Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleTable.Size.Height) / 2);
            
            // Without a database the filter is collapsed at y=50, so the list starts under the
            // title.
            if (m_ConnectedDataBase == null)
            {
                m_Filter.Location = new System.Drawing.Point(0, 50);
                m_Filter.Size = new System.Drawing.Size(0, 0);
                m_Filter.Hide();
            }
            else
            {
                //Filter
                m_Filter.Location = new System.Drawing.Point(0, m_lbTitleTable.Location.Y + m_lbTitleTable.Size.Height + 10);
                m_Filter.AutoAdjustSize(new System.Drawing.Size(Size.Width - 20, Size.Height));
            }

            //Smart List
            m_SmartSqlList.Location = new System.Drawing.Point(0, m_Filter.Location.Y + m_Filter.Size.Height);
            // The list is kept 20 pixels narrower than the window and 50 pixels above its bottom
            // edge.
            m_SmartSqlList.MaxSize(new System.Drawing.Size(Size.Width - 20, Size.Height - m_SmartSqlList.Location.Y - 50));
        }
        /// <summary>
        /// Creates the parameter filter.
        /// </summary>
        /// <returns></returns>
        private ParamsFilter CreateParamFilter()
        {
            ParamsFilter SmartFilterParams = new ParamsFilter();
            // Runs a select on the whole table only to count its columns, which sets the number of
            // filter boxes.
            SmartFilterParams.NbTextBox = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectAllInTable(m_strCurrentTable), ManageDataBase.Access.Read).Columns.Count;
            SmartFilterParams.NbColumn = 4;

            SmartFilterParams.HorizontalPaddingLeft = 0;
            SmartFilterParams.HorizontalSpace = 5;
            SmartFilterParams.VerticalSpace = 0;
            SmartFilterParams.WidthColumn = new int[4] { 290, 290, 290, 290 };

            return SmartFilterParams;
        }
        /// <summary>
        /// Refreshes the data.
        /// </summary>
        public void RefreshData()
        {
            //Store the current number of row inside the list
            int l_iCurrentNumberRow = m_SmartSqlList.m_iTotRow;

            //Retrieve the current identifier selected
            string l_strIdentifierCurrent = m_SmartSqlList.GetData(0, m_SmartSqlList.m_iCurrentRowSelect);
            // The row above is read before the refresh, because after a deletion the selection
            // moves to it.
            string l_strIdentifierAbove = m_SmartSqlList.GetData(0, m_SmartSqlList.m_iCurrentRowSelect - 1);

            //Refresh the data (reduce the number of row)
            m_SmartSqlList.RefreshAll(m_Filter.m_strCondtion);

            //Check if we're refresh after deleting a row or not
            if (l_iCurrentNumberRow - 1 == m_SmartSqlList.m_iTotRow)
            {
                // A total lower by exactly one is taken as a deletion; any other change keeps the
                // same identifier selected.
                m_SmartSqlList.GoToRowWithValue(m_SmartSqlList.GetColumnName(0), l_strIdentifierAbove);
            }
            else
            {
                m_SmartSqlList.GoToRowWithValue(m_SmartSqlList.GetColumnName(0), l_strIdentifierCurrent);
            }
            ResizeComponents();
        }
        /// <summary>
        /// Creates the parameter SQL list.
        /// </summary>
        /// <returns></returns>
        private ParamsSmartSqlList CreateParamSqlList()
        {
            // A spacing of 0 without a database matches the hidden filter.
            return new ParamsSmartSqlList()
            {
                HeaderHeight = 30,
                SpaceBetweenLabel = m_ConnectedDataBase == null ? 0 : 180,
                TextToDisplay = string.Format("Total in {0} :", m_strCurrentTable)
            };
        }
        /// <summary>
        /// Deletes the row.
        /// </summary>
        public void DeleteRow()
        {
            // The key is read once, so the dialog and the request use the same value.
            string l_strPrimaryKeySelected = m_strPrimaryKeySelected;
            //Open a window to confirm the action
            DialogResult result = MessageBox.Show(string.Format("Do you want to delete the row corresponding with the primary key : '{0}' ?", l_strPrimaryKeySelected), "Delete row", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            //If not, we dit the action
            if (result != DialogResult.Yes)
            {
                return;
            }

            // The condition builder quotes and escapes the key value itself
            m_ConnectedDataBase.SendRequest(m_RequestCreator.DeleteFromTable(m_strCurrentTable, string.Format("{0}={1}", m_strFieldID, l_strPrimaryKeySelected)), ManageDataBase.Access.Write);
            //Refresh the data with row deleted
            RefreshData();
        }
        /// <summary>
        /// Gets the data corresponding to the column name of the currently selected row.
        /// </summary>
        /// <param name="x_strColumn">The string column.</param>
        /// <returns></returns>
        public string GetData(string x_strColumn)
        {
            return m_SmartSqlList.GetData(x_strColumn);
        }

    }
}
