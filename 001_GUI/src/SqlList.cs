/*
 * Shows the result of a SQL select in a read-only DataGridView and passes selection, binding and
 * double-click events on to the callbacks held in m_ActionOnList. RefreshData builds the request
 * from m_Params through m_RequestCreator and sends it through m_ConnectedDataBase. OrderColumn
 * then uses m_Params.Tables to set each column's display order, width, visibility and first sort,
 * and moves to the first row. m_Params and m_ConnectedDataBase must both be set before
 * RefreshData, and m_Params before m_CurrentDataTable is assigned. The navigation helpers set
 * CurrentCell and call the selection callback. The getters return cell values as strings. KeyDown
 * and KeyUp record the held key in m_KeysPressed, so a double click can run the Control, Shift or
 * plain action.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Tools;

using ManageDataBase = Tools.ManageDataBase;
using EBDAccess = Tools.ManageDataBase.Access;

namespace GUI
{
    /// <summary>
    /// Holds two child controls: the grid and a hidden check box whose Checked state is the row
    /// selection mode.
    /// </summary>
    public class SqlList : UserControl
    {
        #region Accesseur/property
        /// <summary>
        /// Number of row currently displayed
        /// </summary>
        public int      m_iTotRow { get { return m_SqlListView.Rows.Count; } }
        
        /// <summary>
        /// Get the index of the first selected row, 0 if nothing is selected.
        /// </summary>
        public int      m_iCurrentRowSelect
        {
            get
            {
                // In cell selection mode SelectedRows is empty, so this returns 0. The same value
                // comes back when row 0 is selected, so 0 alone does not show whether anything is
                // selected.
                return m_SqlListView.SelectedRows != null && m_SqlListView.SelectedRows?.Count > 0 ? m_SqlListView.SelectedRows[0].Index : 0;
            }
        }

        /// <summary>
        /// Width of the visible columns, row headers left out.
        /// </summary>
        protected int    m_iColumnsWidth => m_SqlListView.Columns.Cast<DataGridViewColumn>().Where(x_Col => x_Col.Visible).Sum(x_Col => x_Col.Width);

        /// <summary>
        /// Show the last refresh time of the current DataTable displayed in the list.
        /// </summary>
        protected long   m_iLastRefreshTime
        {
            // Only a setter exists. For example, 250 writes "?" and "250ms" on two lines into the
            // top-left header cell. Double-clicking that cell opens the help text that explains
            // the number.
            set { m_SqlListView.TopLeftHeaderCell.Value = "?\n" + value.ToString() + "ms"; }
        }

        /// <summary>
        /// Lists the column names in the order the user sees them after any drag-and-drop, hidden
        /// columns included.
        /// </summary>
        public  string[] m_astrOrderedColumn
        {
            get
            {
                string[] m_strOrderedColumn = new string[m_SqlListView.Columns.Count];

                // For each display position x, scans all columns for the one whose DisplayIndex
                // equals x. For example, A at 2, B at 0 and C at 1 give [B, C, A].
                for (int x = 0; x < m_SqlListView.Columns.Count; x++)
                {
                    for (int y = 0; y < m_SqlListView.Columns.Count; y++)
                    {
                        if (m_SqlListView.Columns[y].DisplayIndex == x)
                        {
                            m_strOrderedColumn[x] = m_SqlListView.Columns[y].Name;
                        }
                    }
                }

                return m_strOrderedColumn;
            }
        }

        /// <summary>
        /// Get or set a DataTable. Set it will refreash the list.
        /// </summary>
        [
        Browsable(false), 
        EditorBrowsable(EditorBrowsableState.Never), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public System.Data.DataTable m_CurrentDataTable
        {
            get
            {
                System.Data.DataTable l_DTCurrentDataTable = null;
                // Works on a copy, so the reordering and sorting below leave the bound table
                // alone. A DataTable must be bound as DataSource.
                l_DTCurrentDataTable = ((DataTable)m_SqlListView.DataSource).Copy();

                for (int x = 0; x < m_astrOrderedColumn.Length; x++)
                {
                    // Each pass moves the column for display position x to ordinal x. Positions
                    // before x are already settled, so the final ordinals match the display order.
                    l_DTCurrentDataTable.Columns[m_astrOrderedColumn[x]].SetOrdinal(x);
                }

                if (m_SqlListView.SortedColumn != null)
                {
                    // Builds a sort expression such as "Qty DESC". Any order other than
                    // Descending, None included, becomes ASC.
                    l_DTCurrentDataTable.DefaultView.Sort = m_SqlListView.SortedColumn.Name + (m_SqlListView.SortOrder == SortOrder.Descending ? " DESC" : " ASC");
                }
                // ToTable materialises the view, so the caller gets a new table with the grid's
                // column order and row order.
                return l_DTCurrentDataTable.DefaultView.ToTable();
            }
            set
            {
                // A null value is ignored and the grid keeps its current data.
                if (value != null)
                {
                    // Clearing first makes the grid rebind from scratch before OrderColumn lays
                    // the columns out again.
                    m_SqlListView.DataSource = null;
                    m_SqlListView.DataSource = value;
                    OrderColumn();
                }
            }
        }

        /// <summary>
        /// Set/get if the data grid view is in row selection mode or not.
        /// </summary>
        public bool      m_RowSelection
        {
            // The hidden check box stores the mode. Setting a different value fires its
            // CheckedChanged handler, which switches the grid's SelectionMode.
            get { return m_LockRowSel.Checked; }
            set { m_LockRowSel.Checked = value; }
        }
        #endregion Accesseur

        #region Attributes
        protected System.Windows.Forms.DataGridView m_SqlListView;
        protected CheckBox          m_LockRowSel;
        /// <summary>
        /// Queried by RefreshData. It stays null when the parameterless constructor is used, until
        /// a caller assigns it.
        /// </summary>
        public    ManageDataBase    m_ConnectedDataBase;
        protected MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        /// <summary>
        /// Supplies the column names and widths that OrderColumn reads from m_Params.Tables.
        /// </summary>
        protected ManageDataTable   m_ManageDataTable = new ManageDataTable();
        
        protected ToolTip           m_ToolTipMouseOver = new ToolTip();
        /// <summary>
        /// Last mouse position over the grid, in grid coordinates. The selection-count tooltip
        /// appears there.
        /// </summary>
        protected Point             m_MousePosition = new Point();

        /// <summary>
        /// Last selected-row count shown in the tooltip. It starts at 1, so a single-row selection
        /// shows no tooltip until the count has changed.
        /// </summary>
        protected int               m_iSelectedRow = 1;
       
        /// <summary>
        /// Holds the callbacks run on binding, selection change and the three kinds of double
        /// click.
        /// </summary>
        public ActionSQlList        m_ActionOnList = new ActionSQlList();

        /// <summary>
        /// Key code currently held down in the grid. It is Keys.None once any key is released.
        /// </summary>
        public Keys                 m_KeysPressed = Keys.None;
        public ParamsSqlList        m_Params;
        #endregion Attributes

        private System.ComponentModel.IContainer components = null;

        #region Constructor
        /// <summary>
        /// Leaves m_ConnectedDataBase null. Assign it before calling RefreshData.
        /// </summary>
        public SqlList()
        {
            InitializeComponent();
            // The designer sets CellSelect and checks the box before any handler is attached.
            // Setting FullRowSelect here makes the grid agree with the checked box.
            m_SqlListView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            InitEvent();
            // The box stays hidden. The mode changes only through row header clicks and
            // m_RowSelection.
            m_LockRowSel.Hide();
        }

        /// <summary>
        /// Attaches every handler to the grid. A second call would attach each handler again.
        /// </summary>
        public void InitEvent()
        {
            m_LockRowSel.CheckedChanged += (sender, e) =>
                {
                    this.m_SqlListView.SelectionMode = ((this.m_RowSelection) ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect);
                    // Reselects the current cell after the mode switch. In row mode that selects
                    // its whole row; in cell mode only the cell.
                    if (this.m_SqlListView.CurrentCell != null)
                    {
                        this.m_SqlListView.Rows[this.m_SqlListView.CurrentRow.Index].Cells[this.m_SqlListView.CurrentCell.ColumnIndex].Selected = true;
                    }
                };

            DataGridViewCellMouseEventHandler l_RowHeaderDoubleClick = (object sender, DataGridViewCellMouseEventArgs x_EventDataGrid) =>
                {
                    // The first click of a double click has already forced row mode through the
                    // click handler. The toggle therefore ends in cell selection mode, as the help
                    // text describes.
                    this.m_RowSelection = !m_RowSelection;
                    this.GoToRow(x_EventDataGrid.RowIndex);
                };
            this.m_SqlListView.RowHeaderMouseDoubleClick += l_RowHeaderDoubleClick;

            DataGridViewCellMouseEventHandler l_RowHeaderClick = (object sender, DataGridViewCellMouseEventArgs x_EventDataGrid) =>
                {
                    this.m_RowSelection = true;
                    this.GoToRow(x_EventDataGrid.RowIndex);
                };
            this.m_SqlListView.RowHeaderMouseClick += l_RowHeaderClick;

            this.m_SqlListView.KeyDown += (object sender, KeyEventArgs x_KeyPressed) =>
                {
                    // Holding Ctrl or Shift reports ControlKey or ShiftKey, the values
                    // DoubleClickWithKey switches on.
                    m_KeysPressed = x_KeyPressed.KeyCode;
                };

            this.m_SqlListView.KeyUp += (sender, e) =>
                {
                    // Releasing any key clears the stored key, not only the one recorded.
                    this.m_KeysPressed = Keys.None;
                };


            this.m_SqlListView.CellDoubleClick += (object sender, DataGridViewCellEventArgs x_eCellClicked) =>
                {
                    // Ignore the header cells
                    if (x_eCellClicked.ColumnIndex >= 0 && x_eCellClicked.RowIndex >= 0)
                    {
                        // Runs the Control, Shift or plain double-click action, chosen by the key
                        // held down.
                        this.DoubleClickWithKey();
                    }                    
                };

            this.m_SqlListView.DataBindingComplete += (sender, e) =>
                {
                    Utils.WaitCursor();
                    // Shows a wait cursor while the binding callback runs.
                    m_ActionOnList.m_ActDataBinded();
                    Utils.DefaultCursor();
                };

            this.m_SqlListView.SelectionChanged += (sender, e) =>
                {
                    Utils.WaitCursor();
                    // GoToRow also calls this callback directly after moving CurrentCell, so one
                    // navigation can run it twice.
                    this.m_ActionOnList.m_ActSelectedIndexChanged();
                    Utils.DefaultCursor();
                };

            this.m_SqlListView.SelectionChanged += (sender, e) =>
                {
                    // Shows the tooltip only when the number of selected rows changes and is not
                    // zero. Going from 1 to 3 shows "3 rows selected". Clearing the selection
                    // leaves the stored count as it was.
                    if (m_iSelectedRow != this.m_SqlListView.SelectedRows.Count && this.m_SqlListView.SelectedRows.Count > 0)
                    {
                        m_iSelectedRow = this.m_SqlListView.SelectedRows.Count;
                        this.SetToolTip();
                    }
                };           


            this.m_SqlListView.MouseMove += (object sender, MouseEventArgs x_MouseArgs) => 
                { 
                    // The grid sits at (0,0) in this control, so grid coordinates can be used
                    // directly for the tooltip, which is placed relative to this control.
                    this.m_MousePosition = x_MouseArgs.Location; 
                };


            // The "?" is later replaced by the refresh time that m_iLastRefreshTime writes.
            this.m_SqlListView.TopLeftHeaderCell.Value = "?";
            this.m_SqlListView.TopLeftHeaderCell.Style.Font = new Font(m_SqlListView.DefaultCellStyle.Font, FontStyle.Bold);
            this.m_SqlListView.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewCellMouseEventHandler l_CellMouseDown = (sender, x_EventDataGridView) =>
                {
                    // Both indexes are -1 only on the top-left header cell. There, MultiSelect is
                    // turned off and only the current row is selected. A mouse-down anywhere else
                    // turns MultiSelect back on.
                    if (x_EventDataGridView.ColumnIndex == -1 && x_EventDataGridView.RowIndex == -1)
                    {
                        m_SqlListView.MultiSelect = false;
                        if (m_SqlListView.CurrentCell != null) { m_SqlListView.CurrentRow.Selected = true; }
                    }
                    else
                    {
                        // Set rows selectable
                        m_SqlListView.MultiSelect = true;
                    }
                };
            this.m_SqlListView.CellMouseDown += l_CellMouseDown;
            
            DataGridViewCellMouseEventHandler l_CellMouseDoubleClick = (sender, x_EventDataGridView) =>
                {
                    // Header left
                    if (x_EventDataGridView.ColumnIndex == -1 && x_EventDataGridView.RowIndex == -1)
                    {
                        System.Windows.Forms.MessageBox.Show("The number displayed bellow the '?' is corresponding to the last refresh time for the list (getting the data + displaying it and adjsuting columns order)"
                            + "\n\nIn this list, you can order by column by clicking on it.\n\nYou can also change the column order (drag and drop the column to the wanted place).\n\nYou can resize a column by clicking "
                            + "on the intersection between 2 columns.\n\nYou can also set the selection mode to single cell by double clicking on the row header.\n\nIf you want to set the selection mode to full row, you have to "
                            + "click on the row header.\n\nIn case of multiple selection the seleted " + "data considered will be on the same row as the arrow on the row header.\n\nIf you don't see all the information in a cell (... will appear)"
                            + " you can put your cursor on that cell and after 1s the information will appear as tooltip over your mouse.\n\nThe windows shortcut \'crtl + c\' and \'crtl + v\' are also available (you can easily copy paste data in an Excel file for example)\n",
                            "Help " + this.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                };
            this.m_SqlListView.CellMouseDoubleClick += l_CellMouseDoubleClick;

            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono's grid raises its cell mouse events for data cells only, so a click on a row
                // header or on the "?" cell is passed on here from the grid's plain mouse events.
                Action<MouseEventArgs, DataGridViewCellMouseEventHandler, DataGridViewCellMouseEventHandler> l_OnHeader = (x_MouseArgs, x_OnRowHeader, x_OnTopLeft) =>
                    {
                        // Turns the plain mouse coordinates into cell indexes, so the handlers
                        // receive the same arguments as from a cell event. The top-left cell
                        // yields -1 for both indexes, which the handlers expect.
                        DataGridView.HitTestInfo l_Hit = m_SqlListView.HitTest(x_MouseArgs.X, x_MouseArgs.Y);
                        DataGridViewCellMouseEventArgs l_Args = new DataGridViewCellMouseEventArgs(l_Hit.ColumnIndex, l_Hit.RowIndex, x_MouseArgs.X, x_MouseArgs.Y, x_MouseArgs);
                        // Hits outside the row header and the top-left cell are ignored.
                        if (l_Hit.Type == DataGridViewHitTestType.RowHeader)
                        {
                            x_OnRowHeader?.Invoke(m_SqlListView, l_Args);
                        }
                        else if (l_Hit.Type == DataGridViewHitTestType.TopLeftHeader)
                        {
                            x_OnTopLeft?.Invoke(m_SqlListView, l_Args);
                        }
                    };
                // Mouse-down on either header area goes to the same MultiSelect handler. A click
                // has no top-left action, and a double click opens the help on the top-left cell.
                this.m_SqlListView.MouseDown += (sender, x_MouseArgs) => l_OnHeader(x_MouseArgs, l_CellMouseDown, l_CellMouseDown);
                this.m_SqlListView.MouseClick += (sender, x_MouseArgs) => l_OnHeader(x_MouseArgs, l_RowHeaderClick, null);
                this.m_SqlListView.MouseDoubleClick += (sender, x_MouseArgs) => l_OnHeader(x_MouseArgs, l_RowHeaderDoubleClick, l_CellMouseDoubleClick);
            }
        }

        /// <summary>
        /// Set the tool tip for the number of cell selected
        /// </summary>
        private void SetToolTip()
        {
            // Hides the tooltip first so Show starts again at the new position. The text stays for
            // 1000 ms.
            m_ToolTipMouseOver.Hide(this);
            // For example, a count of 1 gives "1 row selected" and 4 gives "4 rows selected".
            string m_strToolTipText = String.Format("{0} row{1} selected", m_iSelectedRow, m_iSelectedRow > 1 ? "s" : "");
            m_ToolTipMouseOver.Show(m_strToolTipText, this, m_MousePosition, 1000);
        }

        /// <summary>
        /// Same setup as the parameterless constructor. A null database leaves m_ConnectedDataBase
        /// unset.
        /// </summary>
        public SqlList(ManageDataBase x_DataBase)
        {
            InitializeComponent();
            if (x_DataBase != null)
            {
                m_ConnectedDataBase = x_DataBase;
            }
            m_SqlListView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            InitEvent();
            m_LockRowSel.Hide();
        }
        #endregion Constructor

        #region Method
        /// <summary>
        /// Refresh the data shown in data grid view without condition
        /// </summary>
        public void RefreshData()
        {
            // Passes a null condition to the request builder.
            this.RefreshData(null);
        }

        public void RefreshData(string x_strCondition)
        {
            string m_strSqlRequest = "";
            
            // Unbinds before the query, so the grid stays empty if SendRequest fails.
            m_SqlListView.DataSource = null;
            m_strSqlRequest = m_RequestCreator.SelectInMultitable(m_Params, x_strCondition);

            // The timing covers the query, the binding and OrderColumn, and ends at the assignment
            // to m_iLastRefreshTime.
            Utils.TimerStart();
            // Row headers are hidden, with fixed width, while the new data binds. They are shown
            // and made resizable again before the columns are laid out.
            m_SqlListView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.m_SqlListView.RowHeadersVisible = false;
            // m_CurrentDataTable's getter casts this result to DataTable, so the request must
            // return one for that getter to work.
            m_SqlListView.DataSource = m_ConnectedDataBase.SendRequest(m_strSqlRequest, ManageDataBase.Access.Read);
            m_SqlListView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            this.m_SqlListView.RowHeadersVisible = true;
            this.OrderColumn();
            m_iLastRefreshTime= Utils.TimerEnd(false);

            // Handles pending window messages, such as repaints, before returning. Event handlers
            // may run here.
            Application.DoEvents();
        }

        /// <summary>
        /// Use to adjust the columnw with the correct order and with the right width (used when refreshing datas)
        /// </summary>
        protected void OrderColumn()
        {
            // Ordering colums
            string[] m_strTablesName = m_ManageDataTable.GetColumnName(m_Params.Tables);
            string m_strFirstCol = m_strTablesName.Length > 0 ? m_strTablesName[0] : m_SqlListView.Columns[0].Name;
            // m_Tables[x] is read with the same x as m_strTablesName, so both arrays must list the
            // columns in the same order.
            Tools.Table[] m_Tables = m_ManageDataTable.OrdereringTable(m_ManageDataTable.InitDictionnary(m_Params.Tables));
            int m_iINdexCol = 0;
            bool m_bfirstIter = false;

            for (int x = 0; x < m_strTablesName.Length; x++)
            {
                if (m_SqlListView.Columns.Contains(m_strTablesName[x]))
                {
                    // Only names found in the grid take a display slot, and the slot is clamped to
                    // the last column. For example, with [Id, Name, Qty] and no Name column, Id
                    // goes to 0 and Qty to 1.
                    m_SqlListView.Columns[m_strTablesName[x]].DisplayIndex = (m_iINdexCol >= m_SqlListView.Columns.Count) ? m_SqlListView.Columns.Count - 1 : m_iINdexCol;
                    m_iINdexCol++;

                    // A configured width above zero shows the column at that width. Zero or less
                    // hides it.
                    if (m_Tables[x].Columns[0].Width > 0)
                    {
                        this.AdjustWidthColumn(m_strTablesName[x], m_Tables[x].Columns[0].Width);
                        m_SqlListView.Columns[m_strTablesName[x]].Visible = true;

                        // Only the first visible configured column sorts the grid, ascending.
                        if (!m_bfirstIter)
                        {
                            m_SqlListView.Sort(m_SqlListView.Columns[m_strTablesName[x]], ListSortDirection.Ascending);
                            m_bfirstIter = true;
                        }

                    }
                    else
                    {
                        m_SqlListView.Columns[m_strTablesName[x]].Visible = false;
                    }

                    // Automatic lets a header click sort by that column.
                    m_SqlListView.Columns[m_strTablesName[x]].SortMode = DataGridViewColumnSortMode.Automatic;

                }
            }

            // Moves to the top row of the newly sorted list.
            this.GoTo1stRow();
        }

        public void HideColumn(string x_strIndexCol)
        {           
            // An unknown name shows a message box instead of throwing.
            if (m_SqlListView.Columns.Contains(x_strIndexCol))
            {
                m_SqlListView.Columns[x_strIndexCol].Visible = false;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Wrong column Index :\n" + x_strIndexCol);
            }

        }

        /// <summary>
        /// Double click action will depends on the key pressed at the moment.
        /// </summary>
        private void DoubleClickWithKey()
        {
            // ControlKey and ShiftKey come from the KeyDown handler. Any other key, or none, runs
            // the plain action.
            switch (m_KeysPressed)
            {
                case Keys.ControlKey:
                    Utils.WaitCursor();
                    this.m_ActionOnList.m_ActDClickControlSqlList();
                    Utils.DefaultCursor();
                    break;
                case Keys.ShiftKey:
                    Utils.WaitCursor();
                    this.m_ActionOnList.m_ActDClickShiftSqlList();
                    Utils.DefaultCursor();
                    break;
                default:
                    Utils.WaitCursor();
                    this.m_ActionOnList.m_ActDClickSqlList();
                    Utils.DefaultCursor();
                    break;
            }

            // Clears the key, so the next double click runs the plain action even if no KeyUp
            // arrived.
            m_KeysPressed = Keys.None;
        }

        /// <summary>
        /// Adjust the size of the Windows form or the user control that is carrying this user control (resize is cleaner)
        /// </summary>
        /// <param name="x_Size">Size to adjust</param>
        public void AdjustSize(Size x_Size)
        {
            Size m_Size = x_Size;

            // Shrinks to the content when the request is wider than all visible columns plus the
            // row headers. For example, with 300 px of columns, 40 px of row headers and a request
            // of 500, the width becomes 342.
            if (m_Size.Width > m_iColumnsWidth + m_SqlListView.RowHeadersWidth)
            {
                m_Size.Width = m_iColumnsWidth + m_SqlListView.RowHeadersWidth + 2;

                // The height only shrinks when it exceeds the rows plus the column headers. Mono's
                // grid shows each scroll bar from the other's last state, so under Mono the room
                // left is a scroll bar's height, or the two bars take turns for ever.
                if (m_Size.Height > m_SqlListView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_SqlListView.ColumnHeadersHeight)
                {
                    // For example, 10 rows of 18 px and 20 px of headers give 200. A taller
                    // request then becomes 213 on Windows.
                    m_Size.Height = m_SqlListView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_SqlListView.ColumnHeadersHeight + (Environment.OSVersion.Platform == PlatformID.Unix ? SystemInformation.HorizontalScrollBarHeight : 13);
                }
            }
            else
            {
                // The content is wider than the request, so the width drops by 20 and the
                // horizontal scroll bar will show.
                m_Size.Width -= 20;
                if (m_Size.Height > m_SqlListView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_SqlListView.ColumnHeadersHeight)
                {
                    // Keep room for the horizontal scrollbar
                    m_Size.Height = m_SqlListView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_SqlListView.ColumnHeadersHeight + SystemInformation.HorizontalScrollBarHeight + 13;
                }
            }

            // The grid and this control get the same size.
            m_SqlListView.Size = m_Size;
            Size = m_Size;
        }

        public void AdjustPosition(Point x_Point)
        {
            this.Location = x_Point;
        }

        public void AdjustWidthColumn(int x_iIndexCol, int x_iWidth)
        {
            // An index outside 0 to Count-1 shows a message box instead of setting a width.
            if ( x_iIndexCol < m_SqlListView.Columns.Count && x_iIndexCol >= 0 )
            {
                m_SqlListView.Columns[x_iIndexCol].Width = x_iWidth;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Wrong column Index");
            }
        }

        public void AdjustWidthColumn(string x_strIndexCol, int x_iWidth)
        {
            if (m_SqlListView.Columns.Contains(x_strIndexCol))
            {
                m_SqlListView.Columns[x_strIndexCol].Width = x_iWidth;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Wrong column Index :\n" + x_strIndexCol);
            }
        }

        public void AutoAdjust()
        {
            // Sizes every column to fit its content.
            m_SqlListView.AutoResizeColumns();
        }

        public string GetData(int x_iCol, int x_iRow)
        {
            string m_strData = "";

            // An out-of-range index returns an empty string. Cells bound to database nulls also
            // return an empty string, because DBNull converts to "".
            if (x_iCol < m_SqlListView.Columns.Count && x_iRow < m_SqlListView.Rows.Count && x_iCol >= 0 && x_iRow >= 0)
            {
                m_strData = m_SqlListView[x_iCol, x_iRow].Value.ToString();
            }

            return m_strData;
        }

        public string GetData(string x_strCol, int x_iRow)
        {
            // The warning text is returned unchanged when the column or row does not pass the
            // check.
            string m_strData = "/!\\ Wrong Column or Rows";

            if (m_SqlListView.Columns.Contains(x_strCol) && (x_iRow - 1) < m_SqlListView.Rows.Count && x_iRow >= 0)
            {
                m_strData = m_SqlListView[x_strCol, x_iRow].Value.ToString();
            }

            return m_strData;
        }

        public string GetData(string x_strCol)
        {
            string m_strData = null;

            // Reads from the current cell's row. Returns null when there is no current cell or the
            // column is unknown.
            if (m_SqlListView.CurrentCell != null)
            {
                if (m_SqlListView.Columns.Contains(x_strCol))
                {
                    m_strData = m_SqlListView[x_strCol, m_SqlListView.CurrentCell.RowIndex].Value.ToString();
                }
            }
            return m_strData;
        }

        public string GetData(int x_iCol)
        {
            string m_strData = "/!\\ Wrong Column";

            if (x_iCol - 1 < m_SqlListView.Columns.Count)
            {
                // Reads from the current cell's row, so a current cell must exist.
                m_strData = m_SqlListView[x_iCol, m_SqlListView.CurrentCell.RowIndex].Value.ToString();
            }

            return m_strData;
        }

        public string GetPreviousData(string x_strCol)
        {                
            string m_strData = null;

            if (m_SqlListView.CurrentCell != null)
            {
                // Reads the row above, then moves there. On the top row it reads row 0 and stays
                // on it. Returns null when there is no current cell.
                if (m_SqlListView.CurrentCell.RowIndex > 0)
                {
                    m_strData = GetData(x_strCol, m_SqlListView.CurrentCell.RowIndex - 1);
                    GoToRow(m_SqlListView.CurrentCell.RowIndex - 1);
                }
                else
                {
                    m_strData = GetData(x_strCol, 0);
                    GoTo1stRow();
                }

            }
            return m_strData;
        }

        public string GetNextData(string x_strCol)
        {
            string m_strData = null;

            if (m_SqlListView.CurrentCell != null)
            {
                // Reads the row below, then moves there. On the last row it reads that row and
                // stays on it.
                if (m_SqlListView.CurrentCell.RowIndex < m_SqlListView.Rows.Count - 1)
                {
                    m_strData = GetData(x_strCol, m_SqlListView.CurrentCell.RowIndex + 1);
                    GoToRow(m_SqlListView.CurrentCell.RowIndex + 1);
                }
                else
                {
                    m_strData = GetData(x_strCol, (m_SqlListView.Rows.Count - 1));
                    GoToLastRow();
                }
            }

            return m_strData;
        }

        public string GetFirstData(string x_strCol)
        {
            // On an empty grid no row is selected and GetData returns null.
            this.GoTo1stRow();
            return this.GetData(x_strCol);
        }

        public string GetLastData(string x_strCol)
        {
            this.GoToLastRow();
            return this.GetData(x_strCol);
        }

        public int GetRowWithValue(string x_strCol, string x_strValue)
        {
            int m_iIndexRow = -1;
            // Compares case-insensitively through ToUpper and takes the first match in display
            // order, or -1 when none matches. The column must exist.
            DataGridViewRow l_DgRow = m_SqlListView.Rows.Cast<DataGridViewRow>().Where(x_Row => x_Row.Cells[x_strCol].Value.ToString().ToUpper() == x_strValue.ToUpper()).FirstOrDefault();
            m_iIndexRow = l_DgRow == null ? -1 : l_DgRow.Index;
            return m_iIndexRow;
        }

        /// <summary>
        /// Go to a row in the data table where x_strCol correspond to x_strValue
        /// </summary>
        /// <param name="x_strCol"></param>
        /// <param name="x_strValue"></param>
        public void GoToRowWithValue(string x_strCol, string x_strValue)
        {
            // A null name becomes "", which Contains does not match, so nothing happens.
            if (m_SqlListView.Columns.Contains(x_strCol ?? ""))
            {
                int m_iIndexRow = this.GetRowWithValue(x_strCol, x_strValue);
                // When no row matches, moves to row 0.
                this.GoToRow(m_iIndexRow == -1 ? 0 : m_iIndexRow);
            }
        }

        public void GoToRow(int x_iIndexRow)
        {
            if (x_iIndexRow >= 0 && x_iIndexRow < m_SqlListView.Rows.Count)
            {
                // Moves only when the row's first cell is visible, because a hidden cell cannot
                // become the current cell. If column 0 is hidden, no row can be reached.
                if (m_SqlListView.Rows[x_iIndexRow].Cells[0].Visible)
                {
                    m_SqlListView.CurrentCell = m_SqlListView.Rows[x_iIndexRow].Cells[0];
                    this.m_ActionOnList.m_ActSelectedIndexChanged();
                }
            }
        }

        public void GoTo1stRow()
        {
            if (m_SqlListView.Rows.Count > 0)
            {
                GoToRow(0);
            }
        }

        public void GoToLastRow()
        {
            if (m_SqlListView.Rows.Count > 0)
            {
                GoToRow(m_SqlListView.Rows.Count - 1);
            }
        }

        /// <summary>
        /// Return the data in the desired column
        /// </summary>
        /// <param name="x_strColumn">Column name</param>
        /// <returns>Table data contained in the column</returns>
        public string[] GetColumn(string x_strColumn)
        {
            string[] x_strTemp = null;

            // Returns null for an unknown column. Otherwise returns one string per row, in the
            // order currently shown.
            if (this.ContainColumns(x_strColumn))
            {
                x_strTemp = new string[m_SqlListView.Rows.Count];

                for (int x = 0; x < x_strTemp.Length; x++)
                {
                    x_strTemp[x] = m_SqlListView.Rows[x].Cells[x_strColumn].Value.ToString();
                }
            }

            return x_strTemp;
        }

        public string GetColumnName(int x_iIndex)
        {
            string x_strColumnName = null;

            // Returns null for an index outside the columns.
            if (x_iIndex >= 0 && x_iIndex < m_SqlListView.Columns.Count)
            {
                x_strColumnName = m_SqlListView.Columns[x_iIndex].Name;
            }

            return x_strColumnName;
        }

        public bool ContainColumns(string x_strCol)
        {
            return m_SqlListView.Columns.Contains(x_strCol);
        }

        public void ChangeDataSource(System.Tuple<System.Data.DataTable, System.Collections.Generic.Dictionary<string, int> > x_DataTableAndWidth)
        {
            m_SqlListView.DataSource = null;
            // Rebinds without OrderColumn, so only the widths below are applied. m_Params
            // ordering, visibility and sort are not.
            m_SqlListView.DataSource = x_DataTableAndWidth.Item1;

            for (int x = 0; x < x_DataTableAndWidth.Item2.Count; x++)
            {
                // A Dictionary's Keys and Values enumerate in the same order, so pair x matches a
                // name with its width. An unknown name shows a message box.
                AdjustWidthColumn(x_DataTableAndWidth.Item2.Keys.ElementAt(x), x_DataTableAndWidth.Item2.Values.ElementAt(x));
            }
        }

        /// <summary>
        /// Change the color of a row when the condition is TRUE
        /// </summary>
        /// <param name="x_Condition">Condition in ConditionalColor</param>
        /// <param name="x_Color">Color to use if condition is TRUE</param>
        public void ChangeColor(Tools.Condition x_Condition, Color x_Color)
        {
            for (int x = 0; x < m_SqlListView.Rows.Count; x++)
            {
                // A restriction with '>' or '<' compares the number after it with the "Remaining
                // Stock Qty" cell as integers. For example, ">10" colours rows holding 11 or more.
                // Both values must convert to Int32.
                if (x_Condition.Restriction.Contains('>'))
                {
                        if (System.Convert.ToInt32(m_SqlListView.Rows[x].Cells["Remaining Stock Qty"].Value) > System.Convert.ToInt32(x_Condition.Restriction.Replace(">", "")))
                        {
                            m_SqlListView.Rows[x].DefaultCellStyle.BackColor = x_Color;
                        }
                }
                else if (x_Condition.Restriction.Contains('<'))
                {
                        if (System.Convert.ToInt32(m_SqlListView.Rows[x].Cells["Remaining Stock Qty"].Value) < System.Convert.ToInt32(x_Condition.Restriction.Replace("<", "")))
                        {
                            m_SqlListView.Rows[x].DefaultCellStyle.BackColor = x_Color;
                        }
                }
                else
                {
                    // Any other restriction must equal the cell's text exactly. Rows that do not
                    // match keep their colour, so ResetColor clears earlier colouring.
                    if (m_SqlListView.Rows[x].Cells["Remaining Stock Qty"].Value.ToString() == x_Condition.Restriction)
                    {
                            m_SqlListView.Rows[x].DefaultCellStyle.BackColor = x_Color;
                    }
                }
        
            }
        }

        /// <summary>
        /// Reset the color back to white (only use if we refresh data/change source without reloading)
        /// </summary>
        public void ResetColor()
        {
            for (int x = 0; x < m_SqlListView.Rows.Count; x++)
            {
                m_SqlListView.Rows[x].DefaultCellStyle.BackColor = Color.White;
            }
        }

        protected override void SetBoundsCore(int x_iPosX, int x_iPosY, int x_iWidth, int x_iHeight, BoundsSpecified x_iSpedicifed)
        {
            // In the designer, resizing the control also resizes the grid. At run time only the
            // control changes, and AdjustSize sizes the grid.
            if (this.DesignMode)
            {
                base.SetBoundsCore(x_iPosX, x_iPosY, x_iWidth, x_iHeight, x_iSpedicifed);
                m_SqlListView.Size = this.Size;
            }
            else
            {
                base.SetBoundsCore(x_iPosX, x_iPosY, x_iWidth, x_iHeight, x_iSpedicifed);
            }
        }

        public DataGridViewRow[] CopyRows()
        {
            DataGridViewRow[] m_DgRows = new DataGridViewRow[m_SqlListView.Rows.Count];

            for (int x = 0; x < m_DgRows.Length; x++)
            {
                // Stores references to the grid's own row objects, not copies.
                m_DgRows[x] = m_SqlListView.Rows[x];
            }

            return m_DgRows;
        }

        /// <summary>
        /// Return the first value of the first row where it is different from x_Data, Data must have the same columnname than Sqllist
        /// </summary>
        /// <param name="x_Data"></param>
        /// <returns></returns>
        public string DifferentValue(System.Data.DataTable x_Data)
        {
            string l_strColumnName = x_Data.Columns[0].ColumnName;
            string[] l_strData = new ManageDataTable().DataColumn(x_Data, l_strColumnName);
            // Takes the first grid row, in display order, whose value in x_Data's first column is
            // not among that column's values. The comparison is exact and case-sensitive. Returns
            // "" when every row is found. The grid must have a column of that name.
            DataGridViewRow l_DgRow = m_SqlListView.Rows.Cast<DataGridViewRow>().Where(x_Row => !l_strData.Contains(x_Row.Cells[l_strColumnName].Value.ToString())).FirstOrDefault();
            return (l_DgRow == null) ? "" : l_DgRow.Cells[l_strColumnName].Value.ToString();
        }
        #endregion Method

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AllowUserToAddRows is false, so Rows.Count counts data rows only and Rows.Count - 1 is
        /// the last data row. The CellSelect mode and checked box set here are made to agree by the
        /// constructors.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SqlListView = new System.Windows.Forms.DataGridView();
            this.m_LockRowSel = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_SqlListView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_SqlListView
            // 
            this.m_SqlListView.AllowUserToAddRows = false;
            this.m_SqlListView.AllowUserToDeleteRows = false;
            this.m_SqlListView.AllowUserToOrderColumns = true;
            this.m_SqlListView.AllowUserToResizeRows = false;
            this.m_SqlListView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_SqlListView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_SqlListView.ReadOnly = true;
            this.m_SqlListView.Location = new System.Drawing.Point(0, 0);
            this.m_SqlListView.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListView.Name = "m_SqlListView";
            this.m_SqlListView.RowTemplate.ErrorText = "#Error#";
            this.m_SqlListView.RowTemplate.Height = 18;
            this.m_SqlListView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.m_SqlListView.Size = new System.Drawing.Size(601, 229);
            this.m_SqlListView.TabIndex = 0;
            // 
            // m_LockRowSel
            // 
            this.m_LockRowSel.AutoSize = true;
            this.m_LockRowSel.Checked = true;
            this.m_LockRowSel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_LockRowSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LockRowSel.Location = new System.Drawing.Point(478, 0);
            this.m_LockRowSel.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_LockRowSel.Name = "m_LockRowSel";
            this.m_LockRowSel.Size = new System.Drawing.Size(122, 17);
            this.m_LockRowSel.TabIndex = 1;
            this.m_LockRowSel.Text = "Row selection mode";
            this.m_LockRowSel.UseVisualStyleBackColor = true;
            // 
            // SqlList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_LockRowSel);
            this.Controls.Add(this.m_SqlListView);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.Name = "SqlList";
            this.Size = new System.Drawing.Size(601, 229);
            ((System.ComponentModel.ISupportInitialize)(this.m_SqlListView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Designer
    }
}
