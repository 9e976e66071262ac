/*
 * Hosts the SqlList grid under a header strip that holds a description label, a search-result
 * count label, a total label and a row-selection lock control. Rebinding the grid goes through
 * m_CurrentDataTable's setter or ChangeDataSource, and both end by refreshing the header labels.
 * AdjustSize and MaxSize place the grid below the header and line the labels up across it.
 * RefreshAll reloads the data through RefreshData first, then updates the header so its counts
 * match the new rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    public partial class SmartSqlList : SqlList
    {
        /// <summary>
        /// Supplies HeaderHeight, SpaceBetweenLabel and TextToDisplay. It must be assigned before
        /// AdjustSize, MaxSize or RefreshHeader run, since they read it without a null check.
        /// </summary>
        public ParamsSmartSqlList m_ParamsSmartList;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable m_CurrentDataTable
        {
            get 
            {
                // Works on a copy, so reordering and sorting never touch the table bound to the
                // grid.
                DataTable dt = ((DataTable)m_SqlListView.DataSource).Copy();

                // SetOrdinal(i) moves each listed column to position i, and unlisted columns
                // follow. For example, order ["B","A"] applied to A,B,C gives B,A,C.
                for (int i = 0; i < m_astrOrderedColumn.Length; ++i)
                {
                    dt.Columns[m_astrOrderedColumn[i]].SetOrdinal(i);
                }

                // Mirrors the grid's current sort; column "Name" sorted descending gives "Name
                // DESC". ToTable then returns the rows in that order.
                if (m_SqlListView.SortedColumn != null)
                    dt.DefaultView.Sort = $"{m_SqlListView.SortedColumn.Name}{(m_SqlListView.SortOrder == SortOrder.Descending ? " DESC" : " ASC")}";

                return dt.DefaultView.ToTable();
            }
            set
            {
                if (value != null)
                {
                    // Clearing the source first makes the grid rebind even when the same table is
                    // assigned again. A null value is ignored and the current binding stays.
                    m_SqlListView.DataSource = null;
                    m_SqlListView.DataSource = value;
                    OrderColumn();
                    RefreshHeader();
                }
            }
        }

        /// <summary>
        /// Write-only. It prefixes TextToDisplay to the value and does nothing while the parameters
        /// are unset.
        /// </summary>
        public string m_strTotal
        {
            set
            {
                if (m_ParamsSmartList != null)
                {
                    m_lbTotal.Text = m_ParamsSmartList.TextToDisplay + value;
                }
            }
        }

        /// <summary>
        /// Reads and writes the same label as m_strTotal, but without the prefix.
        /// </summary>
        public string m_strDesc
        {
            get => m_lbTotal.Text;
            set => m_lbTotal.Text = value;
        }

        public SmartSqlList() : base()
        {
            InitializeComponent();

            m_SqlListView.TabIndex = 2;

            m_LockRowSel.Show();
            m_SqlListView.Show();

            Show();
        }
        
        public SmartSqlList(ManageDataBase x_Database, ParamsSqlList x_ParamSqlList, ParamsSmartSqlList x_ParamSmartList)
        {
            InitializeComponent();

            m_ConnectedDataBase = x_Database;
            m_Params = x_ParamSqlList;
            m_ParamsSmartList = x_ParamSmartList;

            m_LockRowSel.Show();
            m_SqlListView.Show();

            Show();
        }

        /// <summary>
        /// The width is clamped to the summed column widths plus the row-header width. With columns
        /// of 400, a header of 40 and a request of 600, the result is 440.
        /// </summary>
        public void AdjustSize(Size x_Size)
        {
            Size actualSize = x_Size;

            if (actualSize.Width > m_iColumnsWidth + m_SqlListView.RowHeadersWidth)
            {
                actualSize.Width = m_iColumnsWidth + m_SqlListView.RowHeadersWidth;
            }

            m_SqlListView.Location = new Point(0, m_ParamsSmartList.HeaderHeight);
            Size = actualSize;
            // The grid loses HeaderHeight from its height because the header strip sits above it.
            m_SqlListView.Size = actualSize - new Size(0, m_ParamsSmartList.HeaderHeight);

            // A non-positive spacing is normalised to 0, and the total label is then placed after
            // the description and search labels instead of at the left.
            if (m_ParamsSmartList.SpaceBetweenLabel <= 0)
            {
                m_ParamsSmartList.SpaceBetweenLabel = 0;

                m_lbDesSearch.Text = m_ParamsSmartList.TextToDisplay;

                // Labels are centred vertically in the header: a header of 30 and a label height
                // of 13 give y = 15 - 6 = 9.
                m_lbTotal.Location = new Point(m_lbSearchRes.Size.Width + m_lbDesSearch.Size.Width, m_ParamsSmartList.HeaderHeight / 2 - m_lbSearchRes.Height / 2);
            }
            else
            {
                m_lbTotal.Location = new Point(0, m_ParamsSmartList.HeaderHeight / 2 - m_lbTotal.Height / 2);
            }
            m_lbDesSearch.Location = new Point(m_ParamsSmartList.SpaceBetweenLabel, m_ParamsSmartList.HeaderHeight / 2 - m_lbDesSearch.Height / 2);
            m_lbSearchRes.Location = new Point(m_ParamsSmartList.SpaceBetweenLabel + m_lbDesSearch.Size.Width, m_ParamsSmartList.HeaderHeight / 2 - m_lbSearchRes.Height / 2);
            // The lock control sits 10 px plus the spacing to the right of whichever label ends
            // farther right, and 2 px higher.
            m_LockRowSel.Location = new Point(new int[] { m_lbSearchRes.Location.X + m_lbSearchRes.Width, m_lbTotal.Location.X + m_lbTotal.Size.Width }.Max() + m_ParamsSmartList.SpaceBetweenLabel + 10, m_lbSearchRes.Location.Y - 2);
        }

        /// <summary>
        /// Instead of clamping, this widens the last column to x_Size.Width minus m_iColumnsWidth
        /// when the request exceeds the columns. The remaining layout matches AdjustSize.
        /// </summary>
        public void MaxSize(Size x_Size)
        {
            Size actualSize = x_Size;

            if (actualSize.Width > m_iColumnsWidth + m_SqlListView.RowHeadersWidth)
            {
                m_SqlListView.Columns[m_SqlListView.Columns.Count - 1].Width = x_Size.Width - m_iColumnsWidth;
            }

            m_SqlListView.Location = new Point(0, m_ParamsSmartList.HeaderHeight);
            Size = actualSize;
            m_SqlListView.Size = actualSize - new Size(0, m_ParamsSmartList.HeaderHeight);

            if (m_ParamsSmartList.SpaceBetweenLabel <= 0)
            {
                m_ParamsSmartList.SpaceBetweenLabel = 0;

                m_lbDesSearch.Text = m_ParamsSmartList.TextToDisplay;

                m_lbTotal.Location = new Point(m_lbSearchRes.Size.Width + m_lbDesSearch.Size.Width, m_ParamsSmartList.HeaderHeight / 2 - m_lbSearchRes.Height / 2);
            }
            else
            {
                m_lbTotal.Location = new Point(0, m_ParamsSmartList.HeaderHeight / 2 - m_lbTotal.Height / 2);
            }
            m_lbDesSearch.Location = new Point(m_ParamsSmartList.SpaceBetweenLabel, m_ParamsSmartList.HeaderHeight / 2 - m_lbDesSearch.Height / 2);
            m_lbSearchRes.Location = new Point(m_ParamsSmartList.SpaceBetweenLabel + m_lbDesSearch.Size.Width, m_ParamsSmartList.HeaderHeight / 2 - m_lbSearchRes.Height / 2);
            m_LockRowSel.Location = new Point(new int[] { m_lbSearchRes.Location.X + m_lbSearchRes.Width, m_lbTotal.Location.X + m_lbTotal.Size.Width }.Max() + m_ParamsSmartList.SpaceBetweenLabel + 10, m_lbSearchRes.Location.Y - 2);
        }

        public void AdjustSize()
        {
            AdjustSize(Size);
        }

        /// <summary>
        /// The database row count of the first table in m_Params is shown only when spacing is
        /// positive, which is the layout that puts the total label at the left.
        /// </summary>
        public void RefreshHeader()
        {
            if (m_ParamsSmartList.SpaceBetweenLabel > 0)
            {
                m_strTotal = m_ConnectedDataBase.NumberRows(m_Params.Tables[0].TableName).ToString();
            }
            m_lbSearchRes.Text = m_iTotRow.ToString();
        }

        public void RefreshAll()
        {
            RefreshAll(null);
        }

        /// <summary>
        /// A null condition is passed through to RefreshData unchanged.
        /// </summary>
        public void RefreshAll(string x_strCondition)
        {
            RefreshData(x_strCondition);
            RefreshHeader();
        }

        /// <summary>
        /// Item2 maps column names to widths. The widths are applied after rebinding so that the
        /// columns exist, and Keys and Values of a Dictionary enumerate in matching order.
        /// </summary>
        public void ChangeDataSource(Tuple<DataTable, Dictionary<string, int>> x_DataTableAndWidth)
        {
            m_SqlListView.DataSource = null;
            m_SqlListView.DataSource = x_DataTableAndWidth.Item1;

            for (int i = 0; i < x_DataTableAndWidth.Item2.Count; ++i)
            {
                AdjustWidthColumn(x_DataTableAndWidth.Item2.Keys.ElementAt(i), x_DataTableAndWidth.Item2.Values.ElementAt(i));
            }

            RefreshHeader();
        }
    }
}
