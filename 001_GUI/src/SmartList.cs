/*
 * Pairs a label with a ComboBox whose items are one column of a database table, as described by a
 * ParamsTextBox. FillData or RefreshList loads the items and must run before Insert-mode checks,
 * since CheckData only accepts text matching a loaded item. In Search mode SetCondition turns the
 * text into a filter through MySQLRequestCreator. In Insert mode it looks up the row's primary key
 * and stores "FieldDest=key" in m_strCondition, the shared output read after the m_Act callbacks
 * fire. CorrespondingData goes the other way, from a key to the shown value.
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
    public partial class SmartList : UserControl
    {
        public ManageDataBase m_ConnectedDatabase;
        public ParamsTextBox m_Params;

        public int m_iHeightTB
        {
            get => m_DropDownList.Size.Height;
        }
        string m_SearchText
        {
            get => m_lbDesc.Text;
            set => m_lbDesc.Text = (value != null ? value : "");
        }
        public int m_iWidthLB
        {
            get => m_lbDesc.Width;
        }

        public string m_InputList
        {
            get => m_DropDownList.Text;
            set => m_DropDownList.Text = value;
        }

        /// <summary>
        /// This is write-only. Both modes use DropDown, which lets the user type text that is not
        /// in the list.
        /// </summary>
        public ComboBoxStyle m_Style
        {
            set { m_DropDownList.DropDownStyle = value; }
        }

        MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();

        public Action m_ActKeyEnter = () => { };
        public Action m_ActValidated = () => { };
        public Action m_ActSelectedIndexChanged = () => { };

        public string m_strCondition = "";

        public SmartList()
        {
            InitializeComponent();
            m_SearchText = "Not initialized";
        }

        public SmartList(ParamsTextBox x_Params, ManageDataBase x_DataBase)
        {
            InitializeComponent();

            m_Params = x_Params;
            m_ConnectedDatabase = x_DataBase;

            if (m_Params.Descritpion == "")
            {
                m_SearchText = m_Params.Field + " :";
            }
            else
            {
                m_SearchText = m_Params.Descritpion;
            }

            switch (m_Params.TFonction)
            {
                case ParamsTextBox.Fonction.Search:
                    m_Style = ComboBoxStyle.DropDown;
                    break;
                case ParamsTextBox.Fonction.Insert:
                    m_Style = ComboBoxStyle.DropDown;
                    break;
                default:
                    MessageBox.Show("Error switch SmartList.cs l105");
                    break;
            }

            // ReadOnly runs before ResizeAuto, so the overlay box follows the combo's final
            // position and size through the handlers it attaches.
            if (x_Params.ReadOnly)
            {
                ReadOnly();
            }

            InitEvent();
            ResizeAuto();

            if (Global.DebugMode)
            {
                BorderStyle = BorderStyle.FixedSingle;
            }
        }

        public void InitEvent()
        {
            // Selecting all text on entry lets typed input replace the current value.
            m_DropDownList.Enter += (sender, e) => { m_DropDownList.SelectAll(); };
            m_DropDownList.KeyDown += (sender, x_KeyPressed) => { if (x_KeyPressed.KeyCode == Keys.Return) { m_ActKeyEnter(); } };

            // Mono also validates a list that is disabled or hidden behind its read-only box (on
            // closing the form) or that is being removed (ManageFilter.ClearAllFilter): only a
            // list the user can reach is checked.
            m_DropDownList.Validated += (sender, e) => { if (Enabled && Parent != null && m_DropDownList.Visible) { SetCondition(); m_ActValidated(); } };
            // A pick from the list rebuilds the condition and then fires m_ActKeyEnter, the same
            // callback as the Return key.
            m_DropDownList.SelectedIndexChanged += (sender, e) => { SetCondition(); m_ActKeyEnter(); };

            // Any text change, typed or programmatic, fires m_ActSelectedIndexChanged. The
            // ghost-character cleanup attached next runs after it.
            m_DropDownList.TextChanged += (sender, e) => { m_ActSelectedIndexChanged(); };

            m_DropDownList.TextChanged += (sender, e) => { CheckAndReplaceGhostChar(); };
        }

        public void UnselectAll()
        {
            m_DropDownList.Select(0, 0);
        }

        public void SelectAll()
        {
            m_DropDownList.Focus();
            m_DropDownList.SelectAll();
        }

        /// <summary>
        /// Runs only in Insert mode: text flagged by Utils.CheckForGhostChar is replaced by the
        /// result of Utils.RemoveGhostChar. Setting m_InputList to a changed text raises
        /// TextChanged, which calls this method again.
        /// </summary>
        public void CheckAndReplaceGhostChar()
        {
            if (m_Params.TFonction == ParamsTextBox.Fonction.Insert)
            {
                if (Utils.CheckForGhostChar(m_InputList))
                {
                    m_InputList = Utils.RemoveGhostChar(m_InputList);
                }
            }
        }

        /// <summary>
        /// Search accepts any text. Insert requires an exact, case-sensitive match with a loaded
        /// string item, so before FillData every value fails. A failure also shows an error box
        /// naming the label.
        /// </summary>
        public bool CheckData()
        {
            bool bDataValid = true;

            switch (m_Params.TFonction)
            {
                case ParamsTextBox.Fonction.Search:
                    break;
                case ParamsTextBox.Fonction.Insert:
                    if (!m_DropDownList.Items.Contains(m_InputList))
                    {
                        bDataValid = false;
                        MessageBox.Show($"Wrong value '{m_InputList}'\nFor the input : {m_lbDesc.Text}", "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                default:
                    MessageBox.Show("Error switch SmartList.cs l141");
                    break;
            }

            return bDataValid;
        }

        /// <summary>
        /// Splits the Field setting on ';' to build the column list. Each row's Field value is
        /// added as a string, with duplicates kept. The list is then sorted and the text is reset
        /// by SetDefaultValue.
        /// </summary>
        public void FillData()
        {

            DataTable dt = m_ConnectedDatabase.SendRequest(m_RequestCreator.SelectInTable(m_Params.TableName, m_Params.Field.Split(';')), ManageDataBase.Access.Read);

            bool bEmpty = false;
            // DataSource is cleared first because the Items collection cannot be changed while a
            // data source is bound.
            m_DropDownList.DataSource = null;
            m_DropDownList.Items.Clear();
            List<string> input = new List<string>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if(dt.Rows[i][m_Params.Field].ToString() == "")
                {
                    bEmpty = true;
                }
                input.Add(dt.Rows[i][m_Params.Field].ToString());
            }

            // In Search mode an empty entry is added unless the table already supplied one, so the
            // user can pick "" to drop the filter.
            if(!bEmpty && m_Params.TFonction == ParamsTextBox.Fonction.Search)
            {
                input.Add("");
            }
            
            m_DropDownList.Items.AddRange(input.ToArray());
            m_DropDownList.Sorted = true;

            SetDefaultValue();
        }

        public void SetDefaultValue()
        {
            if (m_Params.TFonction == ParamsTextBox.Fonction.Insert)
            {
                m_InputList = m_Params.DefaultValue;
            }
            else
            {
                m_InputList = "";
            }
        }

        public void ResizeAuto()
        {
            // The label sits at x = 0 and the combo follows it after SpaceLbTb, filling the rest.
            // With a 175 px width, a 29 px label and a gap of 6, the combo starts at 35 and is 140
            // wide.
            m_lbDesc.Location = new Point(0, Size.Height / 2 - m_lbDesc.Height / 2);
            m_DropDownList.Location = new Point(m_lbDesc.Width + m_Params.SpaceLbTb, Size.Height / 2 - m_DropDownList.Height / 2);
            m_DropDownList.Width = Size.Width - m_lbDesc.Width - m_Params.SpaceLbTb;
        }

        public void SetCondition()
        {
            // A condition is built only when three things hold. The text is non-empty or the mode
            // is Insert. The text is not "System.Data.DataRowView", which a ComboBox shows for a
            // bound DataTable row. IsOpen() returns ConnectionState.Closed. Otherwise the
            // condition is cleared.
            if ((m_InputList != "" || m_Params.TFonction == ParamsTextBox.Fonction.Insert) && m_InputList != "System.Data.DataRowView" && m_ConnectedDatabase.IsOpen() == ConnectionState.Closed)
            {
                switch (m_Params.TFonction)
                {
                    case ParamsTextBox.Fonction.Search:
                        m_strCondition = m_RequestCreator.CreateCondition(m_Params.TableName, m_Params.Field, m_DropDownList.Text);
                        break;
                    case ParamsTextBox.Fonction.Insert:
                        CheckAndReplaceGhostChar();

                        // When CheckData fails, m_strCondition keeps its previous value.
                        if(CheckData())
                        {
                            string strKey = "";
                            // The key column's name comes from Column_name in the first row of
                            // GetInfoPrimaryKey. The rows whose Field equals the input are then
                            // selected for that column.
                            string strPrimaryKey = m_ConnectedDatabase.SendRequest(m_RequestCreator.GetInfoPrimaryKey(m_Params.TableName)).Rows[0]["Column_name"].ToString();
                            string strConditionKey = m_RequestCreator.CreateCondition(m_Params.TableName, m_Params.Field, m_InputList);

                            DataTable dt = m_ConnectedDatabase.SendRequest(m_RequestCreator.SelectInTable(m_Params.TableName, new string[] { strPrimaryKey }, strConditionKey));
                            if (dt.Rows.Count > 0)
                            {
                                strKey = m_ConnectedDatabase.SendRequest(m_RequestCreator.SelectInTable(m_Params.TableName, new string[] { strPrimaryKey }, strConditionKey)).Rows[0][0].ToString();
                            }
                            else
                            {
                                // With no matching row the lookup is repeated, using the literal
                                // "VOID" when the input is empty.
                                strConditionKey = m_RequestCreator.CreateCondition(m_Params.TableName, m_Params.Field, m_InputList == "" ? "VOID" : m_InputList);
                                strKey = m_ConnectedDatabase.SendRequest(m_RequestCreator.SelectInTable(m_Params.TableName, new string[] { strPrimaryKey }, strConditionKey)).Rows[0][0].ToString();
                            }

                            // For example, FieldDest "CategoryId" and key 7 give "CategoryId=7".
                            m_strCondition = $"{m_Params.FieldDest}={strKey}";
                        }
                        break;
                    default:
                        MessageBox.Show("Error switch SmartSearchList.cs l148");
                        break;
                }
            }
            else
            {
                m_strCondition = "";
            }
        }

        /// <summary>
        /// This is the inverse of SetCondition's Insert path: it finds the row whose primary key
        /// equals x_Value and shows that row's Field value.
        /// </summary>
        public void CorrespondingData(string x_Value)
        {
            string strPrimaryKey = m_ConnectedDatabase.SendRequest(m_RequestCreator.GetInfoPrimaryKey(m_Params.TableName)).Rows[0]["Column_name"].ToString();
            string strConditionKey = m_RequestCreator.CreateCondition(m_Params.TableName, strPrimaryKey, x_Value);

            DataTable dtKey = m_ConnectedDatabase.SendRequest(m_RequestCreator.SelectInTable(m_Params.TableName, new string[] { m_Params.Field }, strConditionKey));
            // With no matching row (a NULL value) the box stays empty
            m_InputList = dtKey.Rows.Count > 0 ? dtKey.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// The combo is hidden behind a read-only TextBox in the same place. Three handlers keep
        /// the box's text, location and size in step with the hidden combo, which still holds the
        /// value used by m_InputList and SetCondition.
        /// </summary>
        public void ReadOnly()
        {
            TextBox tb = new TextBox();
            tb.Size = m_DropDownList.Size;
            tb.Location = m_DropDownList.Location;
            tb.Text = m_DropDownList.Text;
            tb.ReadOnly = true;
            m_DropDownList.TextChanged += (sender, e) => { tb.Text = m_DropDownList.Text; };
            m_DropDownList.LocationChanged += (sender, e) => { tb.Location = m_DropDownList.Location; };
            m_DropDownList.SizeChanged += (sender, e) => { tb.Size = m_DropDownList.Size; };

            m_DropDownList.Hide();
            Controls.Add(tb);
        }

        /// <summary>
        /// Shows the wait cursor while FillData queries the database, then restores the default
        /// one.
        /// </summary>
        public void RefreshList()
        {
            Utils.WaitCursor();

            FillData();

            Utils.DefaultCursor();
        }

    }
}
