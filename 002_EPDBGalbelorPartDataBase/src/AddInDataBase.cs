/*
 * Shows a form that inserts, updates or only displays one row of a database table. The controls
 * come from a ManageInsert panel configured by FilterParameters, and the first control holds the
 * primary key. Each constructor finds the table and its primary key, builds or takes the
 * parameters, then calls InitFilter to set up the panel. Validating the first control runs
 * ChangeMode, which checks whether the key exists, switches between insert and update, and refills
 * the other fields. SendToDataBase builds the row condition, runs its checks, sends an INSERT or
 * UPDATE and closes the form. The Add* helpers add controls around the panel, and ResizeComponent
 * replays the position actions some of them register.
 */
using GUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tools;
using EPDB_GalbelorPartDataBase.Properties;
using System.Linq;
using System.Data.OleDb;

namespace EPDB_GalbelorPartDataBase
{
    public partial class AddInDataBase : FormTemplate
    {
        // Variables
        public enum TMode
        {
            /// <summary>
            /// Default mode: the key typed in the first control does not exist yet, so sending
            /// inserts a new row.
            /// </summary>
            insert,
            /// <summary>
            /// Set by ChangeMode when the typed key matches an existing row; sending updates the
            /// rows matched by the key condition.
            /// </summary>
            update,
            /// <summary>
            /// Set only by SetViewMode: the controls are read-only, the main button becomes
            /// "Close", and SendToDataBase only closes the form.
            /// </summary>
            view
        }

        /// <summary>
        /// Set to true by SendToDataBase just before it sends an insert or update, so OnClose does
        /// not offer to save again while the form closes.
        /// </summary>
        public bool m_bHasBeenSentToDB
        {
            get;
            private set;
        } = false;

        /// <summary>
        /// Calls the caller-supplied delegate on every read. SendToDataBase reads it only after its
        /// own checks pass, so it is the last gate before the request is sent.
        /// </summary>
        bool m_bAdditionalCondition
        {
            get
            {
                return m_FuncAdditionalCondition();
            }
        }

        /// <summary>
        /// Current form mode. Only ChangeMode and SetViewMode change it, and SendToDataBase and
        /// OnClose branch on it.
        /// </summary>
        public TMode m_TCurrentMode
        {
            get;
            private set;
        } = TMode.insert;

        string m_strInitialValue
        {
            set
            {
                value = m_lbTitleFirstTB.Text;
                ResizeComponent();
            }
            get
            {
                // Returns the title label that mirrors the first control while m_bLockModify is
                // false.
                return m_lbTitleFirstTB.Text;
            }
        }

        public Action m_ActClosed = () => { };            //Method to be done when the form is closed without sending datas
        public Func<bool> m_FuncAdditionalCondition = () => { return true; };   //Method that return a boolean, here you should put other condtion during send to database


        public ManageDataBase m_ConnectedDataBase;        //Database connected
        /// <summary>
        /// Rows of (table name, field name) pairs stored by AddButtonMultiModify. SendToDataBase
        /// reads it only when m_bUpdateAll is true, so it must be set before the multi-update
        /// button can be used.
        /// </summary>
        string[,] m_strNewReference;

        public bool m_bUpdateAll = false;             //If more than one row should be modified during the process, switch on
        public bool m_bDataChanged = false;           //If need to verify if changes has been made

        public bool m_bAutoFillOnChangeMode = true;      //When the primary key is chaning to another value that corresponding to an existing line in the table, auto fill the text box with corresponding values, else leave the default value

        public bool m_bLockModify { get; set; } = false;          //Lock the textbox of primary key so that the user cannot change the primary key in the update mode

        /// <summary>
        /// Holds the filter layout and one ParamsTextBox per control. InitFilter copies it into
        /// m_Insert, so changes made after InitFilter appear only when InitFilter runs again.
        /// </summary>
        FilterParameters m_Params = new FilterParameters();
        MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();

        /// <summary>
        /// Placeholder until a constructor sets the table that is read, inserted into and updated.
        /// </summary>
        string m_strTable = "Not Inizialized";
        /// <summary>
        /// Name of the table's primary key column, found once in the constructor. ChangeMode and
        /// SendToDataBase compare it case-insensitively with the first control's field.
        /// </summary>
        string m_strPrimaryKeyField;

        /// <summary>
        /// Position updates registered by AddPath, AddCalendar, AddButton and AddButtonTitle.
        /// ResizeComponent runs them in order so added controls follow the panel when it moves.
        /// </summary>
        List<Action> m_ActionGraphicRefresh = new List<Action>();

        /// <summary>
        /// Last key value ChangeMode acted on. The placeholder makes the first real value count as
        /// a change, so the first validation always checks the key.
        /// </summary>
        string m_str1stTextBoxInputOld = "Not Inizialized";


        /// <summary>
        /// Construct the form to be modified, check ExemplePage1, ExemplePage2 or ExemplePage3 in GUI project
        /// [!] Only the primary key settings is set, the search componant and pictures and others buttons etc must be added manually
        /// </summary>
        /// <param name="x_DataBase">Database that contains the table to be modified</param>
        /// <param name="x_strTable">Table to be modified</param>
        public AddInDataBase(ManageDataBase x_DataBase, string x_strTable)
        {
            // Must run first because every step below reads the designer controls, for example
            // m_lbTitle and m_Insert.
            InitializeComponent();
            this.Text = "GALBELORPartClient";

            m_strTable = x_strTable;
            m_ConnectedDataBase = x_DataBase;
            RequestSimplifier l_Request = new RequestSimplifier(m_ConnectedDataBase);
            // The table must be known before this, and before CreateParamFilter, which reads its
            // column list.
            m_strPrimaryKeyField = l_Request.GetNamePrimaryKey(m_strTable);

            // Order matters: CreateParamFilter sets NbTextBox from the table's column count,
            // CreateParamTextBox builds that many text box parameters, and InitFilter passes both
            // to the panel.
            CreateParamFilter();
            CreateParamTextBox(m_Params.Filter.NbTextBox);
            InitFilter();
            // Appends the table name to "ADD NEW ", giving for example "ADD NEW Parts:".
            // ChangeMode later swaps only the "ADD NEW" part.
            m_lbTitle.Text += x_strTable + ":";
            m_strInitialValue = m_Insert.m_aInputTextBox[0].m_InputTextBox;
            ResizeComponent();
            // Events are wired after the panel is built. Show runs last, so the form opens fully
            // set up.
            InitEvent();
            Show();
        }

        /// <summary>
        /// Construct the form to be modified, check ExemplePage1, ExemplePage2 or ExemplePage3 in GUI project
        /// [!] Only the primary key settings is set, the search componant and pictures and others buttons etc must be added manually
        /// </summary>
        /// <param name="x_DataBase">Database that contains the table to be modified</param>
        /// <param name="x_Params">Parameters of the filter and of the textboxes</param>
        public AddInDataBase(ManageDataBase x_DataBase, FilterParameters x_Params)
        {
            m_ConnectedDataBase = x_DataBase;
            // The caller supplies both the filter layout and the text box list, so neither
            // CreateParamFilter nor CreateParamTextBox runs on this path.
            m_Params = x_Params;


            InitializeComponent();
            this.Text = "GALBELORPartClient";

            // The table comes from the first text box. When that control is a foreign-key list,
            // TableNameDest is the table being edited and TableName is the referenced table, so
            // the destination is used when it is set.
            if (string.IsNullOrEmpty(x_Params.TextBox[0].TableNameDest))
                m_strTable = x_Params.TextBox[0].TableName;
            else
                m_strTable = x_Params.TextBox[0].TableNameDest;

            RequestSimplifier l_Request = new RequestSimplifier(m_ConnectedDataBase);
            m_strPrimaryKeyField = l_Request.GetNamePrimaryKey(m_strTable);
            InitFilter();
            m_lbTitle.Text += m_strTable + ":";
            m_strInitialValue = m_Insert.m_aInputTextBox[0].m_InputTextBox;
            // Unlike the other constructor, this one runs ChangeMode at once, so a key already
            // present in the first control switches the form to update mode before it is shown.
            ChangeMode();
            ResizeComponent();
            InitEvent();
            Show();
        }

        /// <summary>
        /// Initialization des event
        /// </summary>
        void InitEvent()
        {
            // Clears m_bUpdateAll so the main button always works on the single row matched by the
            // key, even after a multi-update.
            m_BtnAddButton.Click += (sender, e) =>
            {
                m_bUpdateAll = false;
                SendToDataBase();
            };
            // FormClosing handlers run in the order they are added, so the save prompt in OnClose
            // comes before m_ActClosed.
            FormClosing += (sender, x_FormClosingEvent) =>
            {
                OnClose(x_FormClosingEvent);
            };
            FormClosing += (sender, e) =>
            {
                // Shows the wait cursor while the caller's close action runs.
                Cursor = Cursors.WaitCursor;
                m_ActClosed();
                Cursor = Cursors.Default;
            };
        }
        void ResizeComponent()
        {
            // Centres the title on the form width. For example, a width of 1000 and a title 157
            // wide give X = 500 - 78 = 422, because integer division drops the half pixel.
            m_lbTitle.Location = new Point(Size.Width / 2 - m_lbTitle.Size.Width / 2, 0);
            // Places the key label right after the title and centres it vertically on it. With the
            // designer heights 31 and 25, it sits (31 - 25) / 2 = 3 pixels lower.
            m_lbTitleFirstTB.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleFirstTB.Size.Height) / 2);

            // The panel starts 15 pixels below the title. With a 31-pixel title that is Y = 46,
            // centred horizontally.
            m_Insert.Location = new Point((Size.Width - m_Insert.Width) / 2, m_lbTitle.Size.Height + 15);
            m_Insert.BorderStyle = BorderStyle.None;
            // The main button sits 10 pixels under the panel. With the designer height 164 and Y =
            // 46 it lands at 220.
            m_BtnAddButton.Location = new Point(Size.Width / 2 - m_BtnAddButton.Size.Width / 2, m_Insert.Location.Y + m_Insert.Size.Height + 10);
            for (int i = 0; i < m_ActionGraphicRefresh.Count; i++)
            {
                // Replays the registered position actions after the panel has moved, so buttons
                // and calendars beside particular fields stay aligned.
                m_ActionGraphicRefresh[i]();
            }
        }

        void OnClose(FormClosingEventArgs x_FormClosingEvent)
        {
            // Asks only when nothing has been sent yet, the panel has reported a user change, and
            // the form is not in view mode.
            if (!m_bHasBeenSentToDB && m_bDataChanged && m_TCurrentMode != TMode.view)
            {
                DialogResult l_Dialog = MessageBox.Show(string.Format("Save current {0} ?", m_strTable),
                                                        "Form closing",
                                                        MessageBoxButtons.YesNoCancel,
                                                        MessageBoxIcon.Question);
                switch (l_Dialog)
                {
                    case DialogResult.Yes:
                        // Saves through the normal path, including its checks and the final Close.
                        SendToDataBase();
                        break;

                    case DialogResult.No:
                        break;

                    case DialogResult.Cancel:
                        // Cancelling the close keeps the form open with its unsaved values.
                        x_FormClosingEvent.Cancel = true;
                        break;

                    default:
                        MessageBox.Show("Error AddInDataBase.cs l38");
                        break;
                }
            }
        }



        public void InitFilter()
        {

            // Clears the panel before it is set up again from m_Params, which lets InitFilter run
            // again after AddTextBox has changed the parameters.
            m_Insert.ClearAllFilter();

            m_Insert.m_ConnectedDatabase = m_ConnectedDataBase;
            m_Insert.m_Params = m_Params.Filter;
            m_Insert.m_TextBoxAssociation.AddRange(m_Params.TextBox);
            // The database and parameters must be assigned before Initialization, which builds the
            // controls from them.
            m_Insert.Initialization();
            m_Insert.m_ActValidationTextBox = () =>
            {
                // Validating a control re-runs the insert/update detection, which acts only when
                // the key value has changed.
                ChangeMode();
            };
            m_Insert.m_ActOnDataChanged = () =>
            {
                // Marks the form dirty so OnClose can offer to save.
                m_bDataChanged = true;
            };
            m_Insert.AutoAdjustColumn();
            AutoScroll = true;

            //Delegate setup
            m_Insert.m_aInputTextBox[0].m_ActTextChanged += () =>
            {
                if (!m_bLockModify)
                {
                    // While unlocked, the title label follows the key as it is typed. When
                    // m_bLockModify is true the label keeps the key the row was loaded with, and
                    // SendToDataBase uses that value for its update condition and its duplicate
                    // check.
                    m_lbTitleFirstTB.Text = m_Insert.m_aInputTextBox[0].m_InputTextBox;
                }
            };
            ResizeComponent();
        }

        void CreateParamFilter()
        {
            ParamsFilter l_Params = new ParamsFilter();
            // Two columns, each half the form width minus 10. A width of 1000 gives 490 per
            // column.
            l_Params.HorizontalPaddingLeft = 10;
            l_Params.NbColumn = 2;
            l_Params.VerticalSpace = 2;
            l_Params.HorizontalSpace = 10;
            l_Params.WidthColumn = new int[] { Size.Width / 2 - 10, Size.Width / 2 - 10 };
            // One control per row of the column query, so a table with 8 columns gives NbTextBox =
            // 8.
            l_Params.NbTextBox = m_ConnectedDataBase.SendRequest(m_RequestCreator.GetColumn(m_strTable), ManageDataBase.Access.Read).Rows.Count;
            m_Params.Filter = l_Params;
        }

        void CreateParamTextBox(int x_iNbTextBox)
        {
            // Builds the parameters for the first x_iNbTextBox controls of the table and replaces
            // any previous list.
            m_Params.TextBox = Utils.CreateParamFilter(m_ConnectedDataBase, m_strTable, x_iNbTextBox);
        }

        void CreateParamTextBox(string x_strField, bool l_bEnable)
        {
            // Builds a list one entry longer: the existing entries are copied and the new field
            // goes last.
            ParamsTextBox[] l_Params = new ParamsTextBox[m_Params.TextBox.Length + 1];
            // Foreign-key information for the edited table. Each row has Column_name and Key_name,
            // which the loop below matches against the new field.
            DataTable l_ReferenceTable = m_ConnectedDataBase.SendRequest(m_RequestCreator.GetInfoForeignKey(m_strTable));
            for (int i = 0; i < l_Params.Length; i++)
            {
                if (i < l_Params.Length - 1)
                {
                    l_Params[i] = m_Params.TextBox[i];
                }
                else
                {
                    l_Params[i] = new ParamsTextBox();
                    l_Params[i].TableName = m_strTable;
                    // The field string may carry a description after '$'. For example, "Price$Unit
                    // price" gives Field "Price" and Description "Unit price", while "Price" alone
                    // gives an empty description.
                    l_Params[i].Field = x_strField.Split('$')[0];
                    // A column typed "tinyint(1)" is shown as a check box. Any other type gets a
                    // text box unless the foreign-key check below turns it into a list.
                    l_Params[i].TType = m_ConnectedDataBase.TypeField(l_Params[i].TableName, l_Params[i].Field) == "tinyint(1)" ? ParamsTextBox.TypeTextBox.SmartCheckBox : ParamsTextBox.TypeTextBox.SmartTextBox;
                    l_Params[i].Descritpion = x_strField.Contains('$') ? x_strField.Split('$')[1] : "";
                    l_Params[i].Enabled = l_bEnable;
                    l_Params[i].SpaceLbTb = 0;
                    l_Params[i].TFonction = ParamsTextBox.Fonction.Insert;


                    //Si field appartient à une clé étrangère
                    for (int j = 0; j < l_ReferenceTable.Rows.Count; j++)
                    {
                        // When the new field is part of a foreign key, the control becomes a list
                        // over the referenced table. FieldDest and TableNameDest keep the column
                        // that is written in the edited table.
                        if (l_ReferenceTable.Rows[j]["Column_name"].ToString() == l_Params[i].Field)
                        {
                            DataTable l_KeyTable = m_ConnectedDataBase.SendRequest(m_RequestCreator.GetReferenceTable(l_ReferenceTable.Rows[j]["Key_name"].ToString()), ManageDataBase.Access.Read);
                            l_Params[i].FieldDest = l_Params[i].Field;
                            l_Params[i].TableNameDest = l_Params[i].TableName;
                            // Only the first row of the key lookup is used for the referenced
                            // table and column.
                            l_Params[i].TableName = l_KeyTable.Rows[0]["REFERENCED_TABLE_NAME"].ToString();
                            l_Params[i].Field = l_KeyTable.Rows[0]["REFERENCED_COLUMN_NAME"].ToString();
                            // When the referenced table has exactly one column besides its primary
                            // key, the list shows that column instead of the key itself.
                            if (m_ConnectedDataBase.SendRequest(m_RequestCreator.GetColumnWithoutPrimaryKey(l_Params[i].TableName)).Rows.Count == 1)
                            {
                                l_Params[i].Field = m_ConnectedDataBase.SendRequest(m_RequestCreator.GetColumnWithoutPrimaryKey(l_Params[i].TableName)).Rows[0][0].ToString();
                            }

                            l_Params[i].TType = ParamsTextBox.TypeTextBox.SmartList;
                        }
                    }
                }
            }

            m_Params.TextBox = l_Params;
            // Keeps the layout's control count equal to the length of the text box list. Both take
            // effect only when InitFilter runs afterwards.
            m_Params.Filter.NbTextBox++;
            ResizeComponent();
        }

        /// <summary>
        /// Send data in the filter componant to the database, if primaryKey already existing, update the corresponding columns, else insert new row
        /// </summary>
        public void SendToDataBase()
        {
            // In view mode the main button reads "Close", so it only closes: its values are not
            // read, nor checked.
            if (m_TCurrentMode == TMode.view)
            {
                // Closes through the normal FormClosing path. OnClose asks nothing in view mode.
                Close();
                return;
            }
            // Values are read before any checks. They are used only if validation and all checks
            // below pass.
            string[] l_strValues = m_Insert.GetValues();
            bool l_bSend = true;

            // Nothing is sent, and no message is shown here, when the panel reports invalid input.
            if (m_Insert.m_InsertValid)
            {
                string l_Condition = "";
                if (!m_bUpdateAll)
                {
                    // Single-row update: matches the first control's field against the key shown
                    // in the title label, which may be the old key when m_bLockModify is true.
                    l_Condition = m_RequestCreator.CreateCondition(m_Insert.m_aInputTextBox[0].m_Params.TableName,
                                                                   m_Insert.m_aInputTextBox[0].m_Params.Field,
                                                                   m_lbTitleFirstTB.Text);
                }
                else
                {
                    // Update-all: joins one condition per (table, field) reference with " AND ".
                    // Example with two references where the second value is empty: "c1 AND (c2
                    // VOID OR c2 '')".
                    for (int i = 0; i < m_strNewReference.GetLength(0); i++)
                    {
                        // An empty reference value also matches rows stored with the "VOID"
                        // marker, so the two conditions are joined with OR inside brackets.
                        if (GetValue(m_strNewReference[i, 0], m_strNewReference[i, 1]) == "")
                        {
                            l_Condition += "(" + m_RequestCreator.CreateCondition(m_strNewReference[i, 0],
                                                                                  m_strNewReference[i, 1],
                                                                                  "VOID") + " OR ";
                        }
                        l_Condition += m_RequestCreator.CreateCondition(m_strNewReference[i, 0],
                                                                        m_strNewReference[i, 1],
                                                                        GetValue(m_strNewReference[i, 0], m_strNewReference[i, 1]));
                        if (GetValue(m_strNewReference[i, 0], m_strNewReference[i, 1]) == "")
                        {
                            l_Condition += ")";
                        }


                        // No " AND " after the last reference.
                        if (i != m_strNewReference.GetLength(0) - 1) l_Condition += " AND ";
                    }


                    // Only for the BOM table (any letter case), the user must confirm the
                    // multi-row update. Other tables are updated without asking.
                    if (m_Insert.m_aInputTextBox[0].m_Params.TableName.ToUpper() == "BOM")
                    {
                        // The row count shown is the first cell of the GetRows request for the
                        // same condition.
                        DialogResult l_Result = MessageBox.Show(string.Format("Do you want to update {0} rows" +
                                                                              "\nThis is all the rows corresponding to the same PN in this PCB" +
                                                                              "\nOnce you choose yes you can't go back" +
                                                                              "\nDo you want to update all those rows ?",
                                                                               m_ConnectedDataBase.SendRequest(m_RequestCreator.GetRows("BOM", l_Condition), ManageDataBase.Access.Read).Rows[0][0]),
                                                                "Multi update",
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Exclamation);

                        // Answering No keeps the form open and sends nothing.
                        l_bSend = l_Result == DialogResult.Yes ? true : false;
                    }
                }


                //Check primary key
                if (m_Insert.m_aInputTextBox[0].m_Params.Field.ToUpper() == m_strPrimaryKeyField.ToUpper())
                {
                    // The duplicate check applies only to a locked key. When the key is unlocked,
                    // ChangeMode has already put an existing key into update mode.
                    if (m_bLockModify)
                    {
                        // Compares the original key in the label with the current input, ignoring
                        // case. An unchanged key needs no check.
                        if (m_lbTitleFirstTB.Text.ToUpper() != m_Insert.m_aInputTextBox[0].m_InputTextBox.ToUpper())
                        {
                            RequestSimplifier l_Request = new RequestSimplifier(m_ConnectedDataBase);
                            if (l_Request.FieldValueExists(m_strTable,
                                                           m_strPrimaryKeyField,
                                                           m_Insert.m_aInputTextBox[0].m_InputTextBox) == true)
                            {
                                // Renaming the key to one that already exists would collide with
                                // another row, so the send is blocked.
                                l_bSend = false;
                                MessageBox.Show($"Duplicate primary key entry" +
                                                $"\nThis primary key is alredy existing",
                                                "Error",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Hand);
                            }
                        }

                    }
                }





                // Because of the short-circuit &&, the caller's additional condition is evaluated
                // only when the checks above passed. When it returns false, the form stays open
                // without a message.
                if (l_bSend == true && m_bAdditionalCondition)
                {
                    switch (m_TCurrentMode)
                    {
                        case TMode.insert:
                            // Set before the request so a close started during or after the send
                            // does not prompt again.
                            m_bHasBeenSentToDB = true;
                            // An insert needs no condition. The values go in the order returned by
                            // GetValues.
                            m_ConnectedDataBase.SendRequest(m_RequestCreator.InsertInTable(m_strTable, l_strValues));
                            MessageBox.Show(string.Format("{0} {1} has been added successfully", m_strTable, m_Insert.m_aInputTextBox[0].m_InputTextBox),
                                            "New",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);

                            break;

                        case TMode.update:
                            m_bHasBeenSentToDB = true;
                            // Uses the condition built above: either the key row or every row
                            // matching the multi-update references.
                            m_ConnectedDataBase.SendRequest(m_RequestCreator.UpdateTable(m_strTable, l_strValues, l_Condition));
                            MessageBox.Show(string.Format("{0} {1} has been updated", m_strTable, m_lbTitleFirstTB.Text),
                                            "Modify",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                            break;
                    }
                    // Closes after either mode. OnClose does not prompt because m_bHasBeenSentToDB
                    // is now true.
                    Close();
                }
            }
        }

        bool IsPrimaryKeyAlreadyExisting()
        {
            string l_strTable = m_strTable;
            // Only the key field is selected, which is enough to count matches.
            string[] l_strField = { m_Insert.m_aInputTextBox[0].m_Params.Field };
            // The condition uses the first control's table and field with the value currently
            // typed.
            string l_strCondition = m_RequestCreator.CreateCondition(m_Insert.m_aInputTextBox[0].m_Params.TableName,
                                                                     m_Insert.m_aInputTextBox[0].m_Params.Field,
                                                                     m_Insert.m_aInputTextBox[0].m_InputTextBox);

            DataTable l_DataTable = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(l_strTable,
                                                                                             l_strField,
                                                                                             l_strCondition),
                                                                ManageDataBase.Access.Read);

            // True when at least one row has this key value.
            return l_DataTable.Rows.Count > 0;

        }

        /// <summary>
        /// Swicth the mode of the form (update mode or insert mode), check if the primary key already exists in the database, if already existing you cannot insert a new row
        /// </summary>
        public void ChangeMode()
        {
            // A locked key never changes the mode. The form keeps the mode it was opened in.
            if (!m_bLockModify)
            {
                // Acts only when the key differs from the last value handled, so repeated
                // validations of the same key do not refill the fields.
                if (m_str1stTextBoxInputOld != m_Insert.m_aInputTextBox[0].m_InputTextBox)
                {
                    // Skipped in view mode, and when the first control is not the primary key
                    // field (compared ignoring case).
                    if (m_TCurrentMode != TMode.view && m_Insert.m_aInputTextBox[0].m_Params.Field.ToUpper() == m_strPrimaryKeyField.ToUpper())
                    {
                        // Stored before the lookup, so the same value is not looked up again.
                        m_str1stTextBoxInputOld = m_Insert.m_aInputTextBox[0].m_InputTextBox;
                        //already existing
                        if (IsPrimaryKeyAlreadyExisting())
                        {
                            // Example: typing an existing key "R10" switches the title and button
                            // to update and, when auto-fill is on, loads that row into the
                            // controls.
                            m_lbTitle.Text = m_lbTitle.Text.Replace("ADD NEW", "UPDATE");
                            m_BtnAddButton.Text = "Update";

                            if (m_bAutoFillOnChangeMode)
                            {
                                FillWithPK(m_Insert.m_aInputTextBox[0].m_InputTextBox);
                            }

                            m_TCurrentMode = TMode.update;
                        }
                        else
                        {
                            //update mode
                            if (m_TCurrentMode == TMode.update)
                            {
                                // Example: changing "R10" to a new key "R11" returns to insert.
                                // Defaults are restored only when leaving update mode, so values
                                // typed during an insert are kept.
                                m_lbTitle.Text = m_lbTitle.Text.Replace("UPDATE", "ADD NEW");
                                m_BtnAddButton.Text = "Add";
                                if (m_bAutoFillOnChangeMode)
                                {
                                    FillWithDefault();
                                }
                            }
                            // Any key not found in the table means insert, whatever the previous
                            // mode was.
                            m_TCurrentMode = TMode.insert;
                        }

                        // The designer adds four controls, so the layout is redone only while no
                        // other control has been added to the form itself. Controls added inside
                        // m_Insert do not count.
                        if (Controls.Count == 4)
                        {
                            ResizeComponent();
                        }

                    }
                }
            }
        }

        public void ChangeMode(string x_strValue)
        {
            // Sets the key programmatically, then runs the same detection as a user validation.
            m_Insert.m_aInputTextBox[0].m_InputTextBox = x_strValue;
            ChangeMode();
            // A value loaded by code is not a user edit, so the dirty flag is cleared to avoid a
            // save prompt on close.
            m_bDataChanged = false;
        }

        public void SetViewMode(string x_strValue)
        {
            // The lists are filled disabled: a value set moves the focus on (ManageFilter), and
            // an enabled list it leaves would be checked.
            m_Insert.m_aSearchList.ForEach(l => l.Enabled = false);
            // Loads the row first. The loops then make every text box, list and check box
            // read-only, enabling each one first.
            FillWithPK(x_strValue);
            for (int i = 0; i < m_Insert.m_aInputTextBox.Count; i++)
            {
                m_Insert.m_aInputTextBox[i].Enabled = true;
                m_Insert.m_aInputTextBox[i].ReadOnly();
            }
            for (int i = 0; i < m_Insert.m_aSearchList.Count; i++)
            {
                m_Insert.m_aSearchList[i].Enabled = true;
                m_Insert.m_aSearchList[i].ReadOnly();
            }
            for (int i = 0; i < m_Insert.m_aSmartCheckBox.Count; i++)
            {
                m_Insert.m_aSmartCheckBox[i].Enabled = true;
                m_Insert.m_aSmartCheckBox[i].ReadOnly();
            }

            // Replaces the whole title, including any "ADD NEW" or "UPDATE" prefix.
            m_lbTitle.Text = "View " + m_strTable;
            ResizeComponent();
            // In view mode SendToDataBase only closes the form, which matches this label.
            m_BtnAddButton.Text = "Close";

            m_TCurrentMode = TMode.view;
            // Buttons from AddButton sit on the form, while those from AddPath and AddCalendar sit
            // inside m_Insert. Both collections are searched for the shared name.
            foreach (Button button in Controls.OfType<Button>())
            {
                if (button.Name == "m_AdditionalButton")
                    button.Enabled = false;
            }
            foreach (Button button in m_Insert.Controls.OfType<Button>())
            {
                if (button.Name == "m_AdditionalButton")
                    button.Enabled = false;
            }
            // Re-enabled last so the Close button stays usable after the loops above.
            m_BtnAddButton.Enabled = true;
        }

        /// <summary>
        /// Fill the textbox with values in the database in the row corresponding to x_strPrimaryField. Works only for primary key that has only one column
        /// </summary>
        /// <param name="x_strPrimaryField">The value of the primary field</param>
        public void FillWithPK(string x_strPrimaryField)
        {


            // Matches the first control's field against the given value. Only single-column keys
            // can be matched this way.
            string l_strCondition = m_RequestCreator.CreateCondition(m_Insert.m_aInputTextBox[0].m_Params.TableName,
                                                                     m_Insert.m_aInputTextBox[0].m_Params.Field,
                                                                     x_strPrimaryField);

            // The whole row is read from the edited table.
            DataTable l_DataTable = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectAllInTable(m_strTable,
                                                                                             l_strCondition));

            // If no row matches, no control is changed.
            if (l_DataTable.Rows.Count > 0)
            {
                for (int i = 0; i < m_Insert.m_aInputTextBox.Count; i++)
                {
                    // Columns are looked up by field name with line breaks replaced by spaces. For
                    // example, a field named "Part\nNumber" reads column "Part Number".
                    m_Insert.m_aInputTextBox[i].m_InputTextBox = l_DataTable.Rows[0][m_Insert.m_aInputTextBox[i].m_Params.Field.Replace('\n', ' ')].ToString();
                    m_Insert.m_aInputTextBox[i].UnselectAll();
                }
                for (int i = 0; i < m_Insert.m_aSearchList.Count; i++)
                {
                    // Lists are filled from FieldDest, the foreign-key column in the edited table,
                    // and CorrespondingData selects the matching entry in the referenced table.
                    m_Insert.m_aSearchList[i].CorrespondingData(l_DataTable.Rows[0][m_Insert.m_aSearchList[i].m_Params.FieldDest.Replace('\n', ' ')].ToString());
                    m_Insert.m_aSearchList[i].UnselectAll();
                }
                for (int i = 0; i < m_Insert.m_aSmartCheckBox.Count; i++)
                {
                    m_Insert.m_aSmartCheckBox[i].m_InputCheckBox = l_DataTable.Rows[0][m_Insert.m_aSmartCheckBox[i].m_Params.Field.Replace('\n', ' ')].ToString();
                }

                // Gives the first control focus or selection according to its type, so the user
                // can type a new key right away.
                switch (m_Insert.m_TextBoxAssociation[0].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        m_Insert.m_aInputTextBox[0].SelectAll();
                        break;

                    case ParamsTextBox.TypeTextBox.SmartList:
                        m_Insert.m_aSearchList[0].SelectAll();
                        break;

                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        m_Insert.m_aSmartCheckBox[0].Focus();
                        break;

                    default:
                        MessageBox.Show("Error switch AddInDataBase.cs l477");
                        break;
                }

            }

        }

        /// <summary>
        /// Resets every control except the first text box, so the key the user just typed stays in
        /// place.
        /// </summary>
        void FillWithDefault()
        {
            for (int i = 1; i < m_Insert.m_aInputTextBox.Count; i++)
            {
                // CustomValue runs before SetDefaultValue for each text box.
                m_Insert.m_aInputTextBox[i].CustomValue();
                m_Insert.m_aInputTextBox[i].SetDefaultValue();
            }
            // Lists and check boxes are reset from index 0, since the key is expected in the first
            // text box.
            for (int i = 0; i < m_Insert.m_aSearchList.Count; i++)
            {
                m_Insert.m_aSearchList[i].SetDefaultValue();
            }
            for (int i = 0; i < m_Insert.m_aSmartCheckBox.Count; i++)
            {
                m_Insert.m_aSmartCheckBox[i].SetDefaultValue();
            }

        }

        /// <summary>
        /// Set the field with the corresponding value
        /// </summary>
        /// <param name="x_strTable">Table name</param>
        /// <param name="x_strField">Field to be filled</param>
        /// <param name="x_strValue">Value</param>
        public void SetValue(string x_strTable, string x_strField, string x_strValue)
        {
            m_Insert.SetValue(x_strTable, x_strField, x_strValue);
            // A value set by code is not a user edit, so the dirty flag is cleared.
            m_bDataChanged = false;
        }

        /// <summary>
        /// Disable or enable the textbox
        /// </summary>
        /// <param name="x_strTable">Table name</param>
        /// <param name="x_strField">Field fo the textbox</param>
        /// <param name="l_bState">State</param>
        public void EnableTB(string x_strTable, string x_strField, bool l_bState)
        {
            // GetTextBox returns -1 when no control matches the table and field.
            int l_iIndex = m_Insert.GetTextBox(x_strTable, x_strField);
            if (l_iIndex > -1)
            {
                m_Insert.EnableTB(l_iIndex, l_bState);
            }
            else
            {
                MessageBox.Show(@"Couldn't find textbox index", "AddInDataBase.cs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public string GetValue(string x_strTable, string x_strField)
        {
            string l_str = "";
            int l_i = m_Insert.GetTextBox(x_strTable, x_strField);
            // A missing control shows a warning and returns "". The update-all condition then
            // treats that reference as an empty value.
            if (l_i > -1)
            {
                l_str = m_Insert.GetDataTextBox(l_i);
            }
            else
            {
                MessageBox.Show(@"Couldn't find textbox index", "AddInDataBase.cs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return l_str;
        }

        /// <summary>
        /// [!] CALL AFTER INITFILTER Add button which can open a dialog window to select new path ('...')
        /// </summary>
        /// <param name="x_strField">File name (path)</param>
        /// <param name="x_bFolder">If the "..." button open a folder dialog box or file Dialog box</param>
        public void AddPath(string x_strField, bool x_bFolder)
        {

            //Get the textbox index for textbox
            int l_iIndexField = m_Insert.GetTextBox(m_strTable, x_strField);
            // l_iIndexField counts every control on the panel. GetIndexType turns it into the
            // index among text boxes only, which is what m_aInputTextBox needs.
            int l_iIndexTB = m_Insert.GetIndexType(l_iIndexField, ParamsTextBox.TypeTextBox.SmartTextBox);



            //Add delegate for opening file 
            m_Insert.m_aInputTextBox[l_iIndexTB].m_ActDClickOnTB = () =>
            {
                // Double-clicking the text box opens the path it contains.
                Utils.OpenFile(m_Insert.m_aInputTextBox[l_iIndexTB].m_InputTextBox);
            };



            //Create buttonand setup size, text
            Button l_Button = new Button();
            l_Button.Name = "m_AdditionalButton";   //Disable when viewmode
            // The button sits immediately left of the field. For a field at X = 200 it goes at X =
            // 175, on the same row.
            l_Button.Size = new Size(25, 20);
            l_Button.Text = "...";
            l_Button.UseVisualStyleBackColor = true;
            l_Button.Click += (sender, e) =>
            {
                // The choice between folder and file dialog is fixed when the button is created.
                if (x_bFolder == true)
                {
                    ButtonsPathFolderClicked(l_iIndexField);
                }
                else
                {
                    ButtonsPathFileClicked(l_iIndexField);
                }
            };


            // Added inside m_Insert, so the field location from GetLocation can be used without
            // converting coordinates.
            m_Insert.Controls.Add(l_Button);                    //Add button and set position
            Point l_Loc = m_Insert.GetLocation(l_iIndexField);
            l_Button.Location = new Point(l_Loc.X - l_Button.Size.Width, l_Loc.Y);

            // The tab index is the field's index, which puts the button next to its field in tab
            // order.
            l_Button.TabIndex = l_iIndexField;
            l_Button.BringToFront();

            //If m_ComponantPosition is set to something else than "manual", the graphic of all componant has to be refresh (done graphic refresh)
            m_ActionGraphicRefresh.Add(() =>
            {
                // Recomputes the location because the field may have moved since the button was
                // created.
                l_Loc = m_Insert.GetLocation(l_iIndexField);
                l_Button.Location = new Point(l_Loc.X - l_Button.Size.Width, l_Loc.Y);
            });
        }


        void ButtonsPathFolderClicked(int x_iIndex)
        {
            int l_iIndexInputTb = -1;
            int l_iIndexList = -1;
            int l_iIndexCb = -1;
            var l_MyFolderBrowserDialog = new FolderBrowserDialog();
            // Counts the controls of each type up to and including x_iIndex to get the field's
            // position within its own type list. Example: types [TextBox, List, TextBox] and index
            // 2 give text box index 1.
            for (int j = 0; j <= x_iIndex; j++)
            {
                switch (m_Insert.m_TextBoxAssociation[j].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        l_iIndexInputTb++;
                        break;

                    case ParamsTextBox.TypeTextBox.SmartList:
                        l_iIndexList++;
                        break;

                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        l_iIndexCb++;
                        break;

                    default:
                        MessageBox.Show("Error switch AddinDataBase.cs l 222");
                        break;
                }
            }

            switch (m_Insert.m_TextBoxAssociation[x_iIndex].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    // The dialog opens at the folder currently in the text box.
                    l_MyFolderBrowserDialog.SelectedPath = m_Insert.m_aInputTextBox[l_iIndexInputTb].m_InputTextBox;

                    DialogResult l_DialogResult = l_MyFolderBrowserDialog.ShowDialog();

                    // The text box changes only on OK or Yes. Cancelling keeps the old path.
                    if (l_DialogResult == DialogResult.OK || l_DialogResult == DialogResult.Yes)
                        m_Insert.m_aInputTextBox[l_iIndexInputTb].m_InputTextBox = l_MyFolderBrowserDialog.SelectedPath;
                    break;

                case ParamsTextBox.TypeTextBox.SmartList:
                    // Lists and check boxes have no path to browse, so a click on their button
                    // does nothing.
                    break;

                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    break;

                default:
                    MessageBox.Show("Error switch AddinDataBase.cs l 222");
                    break;
            }
        }


        void ButtonsPathFileClicked(int x_iIndex)
        {
            int l_iIndexInputTb = -1;
            int l_iIndexList = -1;
            int l_iIndexCb = -1;
            var l_MyFileBrowserDialog = new OpenFileDialog();
            // Same counting as ButtonsPathFolderClicked: it finds which text box the field is
            // among all text boxes.
            for (int j = 0; j <= x_iIndex; j++)
            {
                switch (m_Insert.m_TextBoxAssociation[j].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        l_iIndexInputTb++;
                        break;

                    case ParamsTextBox.TypeTextBox.SmartList:
                        l_iIndexList++;
                        break;

                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        l_iIndexCb++;
                        break;

                    default:
                        MessageBox.Show("Error switch AddinDataBase.cs l 222");
                        break;
                }
            }

            switch (m_Insert.m_TextBoxAssociation[x_iIndex].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    if (m_Insert.m_aInputTextBox[l_iIndexInputTb].m_InputTextBox != "")
                    {
                        // Starts in the current file's folder by removing the last '\'-separated
                        // part. For example, "D:\docs\a.pdf" loses "a.pdf" (5 characters) and
                        // gives "D:\docs\".
                        l_MyFileBrowserDialog.InitialDirectory = m_Insert.m_aInputTextBox[l_iIndexInputTb].m_InputTextBox.Remove(m_Insert.m_aInputTextBox[l_iIndexInputTb].m_InputTextBox.Length - m_Insert.m_aInputTextBox[l_iIndexInputTb].m_InputTextBox.Split('\\')[m_Insert.m_aInputTextBox[l_iIndexInputTb].m_InputTextBox.Split('\\').Length - 1].Length);
                    }
                    else
                    {
                        // With an empty text box the dialog starts at a fixed root folder.
                        l_MyFileBrowserDialog.InitialDirectory = @"L:\";
                    }
                    DialogResult l_DialogResult = l_MyFileBrowserDialog.ShowDialog();

                    if (l_DialogResult == DialogResult.OK || l_DialogResult == DialogResult.Yes)
                        m_Insert.m_aInputTextBox[l_iIndexInputTb].m_InputTextBox = l_MyFileBrowserDialog.FileName;
                    break;

                case ParamsTextBox.TypeTextBox.SmartList:
                    break;

                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    break;

                default:
                    MessageBox.Show("Error switch AddinDataBase.cs l 222");
                    break;
            }
        }

        /// <summary>
        /// [!] CALL AFTER INITFILTER Add a calendar button to select a date
        /// </summary>
        /// <param name="x_strField">The date field of the form will be related to this textbox</param>
        public void AddCalendar(string x_strField)
        {

            //Get the textbox index for textbox
            int l_iIndexField = m_Insert.GetTextBox(m_strTable, x_strField);



            //Get location of the related textbox of the searchlist
            Point l_Loc = m_Insert.GetLocation(l_iIndexField);
            // One calendar per field. The button below toggles it, and picking a date writes into
            // the field and hides it again.
            MonthCalendar l_MyCalendar = new MonthCalendar();


            Button l_Button = new Button();
            l_Button.Name = "m_AdditionalButton";   //Disable when viewmode
            // The button is 25 pixels high against a 20-pixel field row, so it is raised by (25 -
            // 20) / 2 = 2 pixels to centre on the field.
            l_Button.Size = new Size(25, 25);
            l_Button.Text = "";
            l_Button.ForeColor = Color.Transparent;
            l_Button.BackgroundImageLayout = ImageLayout.Stretch;
            l_Button.BackgroundImage = Resources.calendar_icons;
            l_Button.UseVisualStyleBackColor = true;

            l_Button.Click += (sender, e) =>
            {
                l_MyCalendar.Visible = !l_MyCalendar.Visible;
            };

            // The button sits in the panel, beside its field.
            m_Insert.Controls.Add(l_Button);                    //Add button and set position

            l_Button.Location = new Point(l_Loc.X - l_Button.Size.Width, l_Loc.Y - (l_Button.Size.Height - 20) / 2);
            l_Button.TabIndex = l_iIndexField;
            l_Button.BringToFront();


            // Named after the field so each calendar can be told apart.
            l_MyCalendar.Name = "m_Calendar" + x_strField;
            l_MyCalendar.Size = new Size(25, 20);
            // A single date per pick, because only Start is written.
            l_MyCalendar.MaxSelectionCount = 1;
            l_MyCalendar.DateSelected += (sender, x_DateEvent) =>
            {
                // The calendar's TabIndex holds the field index, which tells the handler which
                // control receives the date. Dates are written as yyyy-MM-dd, for example
                // 2020-03-07.
                m_Insert.SetDataTextBox(x_DateEvent.Start.ToString("yyyy-MM-dd"), ((MonthCalendar)sender).TabIndex);
                ((MonthCalendar)sender).Visible = false;
            };
            // Added to the form rather than the panel, so it can open beyond the panel's edges.
            base.Controls.Add(l_MyCalendar);                    //Add calendar and set position

            // Converts the panel-relative field location to form coordinates by adding the panel's
            // location, then places the calendar just under the button.
            l_MyCalendar.Location = new Point(l_Loc.X + m_Insert.Location.X - l_MyCalendar.Size.Width, l_Loc.Y + m_Insert.Location.Y + l_Button.Size.Height);
            // Read back by the DateSelected handler above, so it must stay equal to the field
            // index.
            l_MyCalendar.TabIndex = l_iIndexField;
            l_MyCalendar.Visible = false;
            l_MyCalendar.BringToFront();


            //If m_ComponantPosition is set to something else than "manual", the graphic of all componant has to be refresh (done graphic refresh)
            m_ActionGraphicRefresh.Add(() =>
            {
                l_Loc = m_Insert.GetLocation(l_iIndexField);
                l_Button.Location = new Point(l_Loc.X - l_Button.Size.Width, l_Loc.Y - (l_Button.Size.Height - 20) / 2);
                l_MyCalendar.Location = new Point(l_Loc.X + m_Insert.Location.X - l_MyCalendar.Size.Width, l_Loc.Y + m_Insert.Location.Y + l_Button.Size.Height);
            });

            // The field becomes read-only, so dates are entered through the calendar.
            m_Insert.SetReadOnly(l_iIndexField);
        }

        /// <summary>
        /// [!] CALL AFTER INITFILTER Add a button
        /// </summary>
        /// <param name="x_strField">Field of the textbox the button is placed beside</param>
        public void AddButton(string x_strTable, string x_strField, string x_strBtnText, Action x_ActOnClick)
        {
            //Get the textbox index for textbox
            int l_iIndexField = m_Insert.GetTextBox(x_strTable, x_strField);



            //Get location of the related textbox of the searchlist
            Point l_Location = m_Insert.GetLocation(l_iIndexField);


            // Unlike AddPath and AddCalendar, this button goes on the form, to the right of the
            // panel, and is still disabled by SetViewMode through the shared name.
            Button l_Button = new Button();
            l_Button.Name = "m_AdditionalButton";   //Disable when viewmode
            l_Button.Size = new Size(25, 20);
            l_Button.AutoSize = true;
            l_Button.Text = x_strBtnText;
            l_Button.UseVisualStyleBackColor = true;
            l_Button.Click += (sender, e) =>
            {
                x_ActOnClick();
            };
            l_Button.TabIndex = l_iIndexField;
            l_Button.BringToFront();

            // Adding a control to the form itself stops the resize in ChangeMode, which checks for
            // exactly four controls.
            Controls.Add(l_Button);                    //Add button and set position
            l_Button.Show();

            // X is the panel's right edge and Y is the field's row converted to form coordinates.
            l_Button.Location = new Point(m_Insert.Location.X + m_Insert.Size.Width, l_Location.Y + m_Insert.Location.Y);
            m_ActionGraphicRefresh.Add(() =>
            {
                l_Location = m_Insert.GetLocation(l_iIndexField);
                l_Button.Location = new Point(m_Insert.Location.X + m_Insert.Size.Width, l_Location.Y + m_Insert.Location.Y);
            });
        }

        /// <summary>
        /// [!] CALL BEFORE INITFILTER Add additional textbox
        /// </summary>
        /// <param name="x_strField">Name of the field</param>
        public void AddTextBox(string x_strField)
        {

            // Adds an enabled control. The overload below lets the caller choose.
            CreateParamTextBox(x_strField, true);
        }

        /// <summary>
        /// [!] CALL BEFORE INITFILTER Add additional textbox and precise if it's enable
        /// </summary>
        /// <param name="x_strField">Name of the field</param>
        public void AddTextBox(string x_strField, bool l_bEnable)
        {

            CreateParamTextBox(x_strField, l_bEnable);
        }



        /// <summary>
        /// Add connected picture: the picturebox will be on the right side of the filter componant and the path of the image is refreshed with the related textbox 
        /// </summary>
        /// <param name="x_iIndexTextBox">Index of the textbox related, 0 for the first one</param>
        public void AddConnectedPicture(int x_iIndexTextBox, Action x_ActDClickPicture)
        {
            // The picture is square and fills the width left of the form to the right of the
            // panel, minus 10. For example, 1000 - 427 - 286 - 10 = 277 pixels per side.
            int l_iSize = Size.Width - m_Insert.Size.Width - m_Insert.Location.X - 10;
            PictureBox l_Picture = new System.Windows.Forms.PictureBox();
            l_Picture.Cursor = System.Windows.Forms.Cursors.Hand;
            ((System.ComponentModel.ISupportInitialize)(l_Picture)).EndInit();
            l_Picture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            l_Picture.ErrorImage = Resources.ErrorImage;
            l_Picture.Margin = new System.Windows.Forms.Padding(0);
            l_Picture.Name = "m_Picture" + x_iIndexTextBox;
            l_Picture.Size = new System.Drawing.Size(l_iSize, l_iSize);
            // The picture starts 10 pixels before the panel's right edge and is centred vertically
            // on the panel.
            l_Picture.Location = new Point(m_Insert.Size.Width + m_Insert.Location.X - 10, m_Insert.Location.Y + (m_Insert.Size.Height - l_Picture.Size.Height) / 2);
            l_Picture.TabStop = false;

            Action l_ActRefreshImage = () =>
            {
                // The text box value is taken as an image path each time the text changes.
                string l_strPath = m_Insert.m_aInputTextBox[x_iIndexTextBox].m_InputTextBox;
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // Mono's picture box throws when a path comes while the last one still loads
                    // (one a key typed), so under Mono the picture is read at once.
                    l_Picture.Image = System.IO.File.Exists(l_strPath) ? Image.FromFile(l_strPath) : l_Picture.ErrorImage;
                }
                else
                {
                    // ImageLocation loads the image from the path.
                    l_Picture.ImageLocation = l_strPath;
                    l_Picture.Image = l_Picture.ErrorImage;  //Sometimes it doesnt show the update picture
                }
            };
            // Runs once immediately so a path that is already set is shown before any edit.
            l_ActRefreshImage();
            // A plain assignment, so any handler earlier set on this text box's m_ActTextChanged
            // is replaced.
            m_Insert.m_aInputTextBox[x_iIndexTextBox].m_ActTextChanged = l_ActRefreshImage;
            // Zoom keeps the image's aspect ratio inside the square.
            l_Picture.SizeMode = PictureBoxSizeMode.Zoom;

            l_Picture.DoubleClick += (sender, e) =>
            {
                x_ActDClickPicture();
            };

            Controls.Add(l_Picture);
            l_Picture.BringToFront();
        }

        /// <summary>
        /// Open the image using the textbox value
        /// </summary>
        /// <param name="x_iIndexTextBox">Index of the textbox (uses with a connected picture)</param>
        public void OpenImage(int x_iIndexTextBox)
        {
            // OpenFile reports false when the path cannot be opened, which shows the warning.
            if (!Utils.OpenFile(m_Insert.m_aInputTextBox[x_iIndexTextBox].m_InputTextBox))
            {
                MessageBox.Show("Path not found", "Open picture", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// [!] CALL BEFORE INITFILTER Create a button area, where you can put button you want, number of column deepends of the number of button per column
        /// </summary>
        /// <param name="x_iNbButton">Number of button</param>
        /// <param name="x_iBtnPerCol">Number of button per column</param>
        /// <param name="x_iWidthButton">Width of the button</param>
        /// <param name="x_ParamsButtons">Paramater of the button, if the number of button exceed the number in the list, a simple button will be create, look to MainPage.cs STParamsButton structure for more info </param>
        public void AddButtonArea(int x_iNbButton, int x_iBtnPerCol, int x_iWidthButton, List<MainForm.STParamsButton> x_ParamsButtons)
        {
            Panel l_Panel = new Panel();
            // CreateButtonArea builds the buttons inside the panel. Their number, buttons per
            // column and width set the panel size.
            CreateButtonArea l_Area = new CreateButtonArea(l_Panel);
            l_Area.m_iBtnPerCol = x_iBtnPerCol;
            l_Area.m_iWidthButton = x_iWidthButton;
            l_Area.CreateButton(x_iNbButton);
            // Entries in x_ParamsButtons configure the buttons. Buttons beyond the list stay
            // plain.
            l_Area.ChangeParameter(x_ParamsButtons);
            l_Panel.Size = l_Area.GetSize();
            // Centred horizontally just under the main button. No refresh action is registered, so
            // the panel does not follow later layout changes.
            l_Panel.Location = new Point((base.Size.Width - l_Panel.Size.Width) / 2, m_BtnAddButton.Location.Y + m_BtnAddButton.Size.Height);
            Controls.Add(l_Panel);
        }

        public void AddButtonTitle(string x_strText, Action x_ActionClick)
        {
            Button l_BtnTitle = new Button();
            l_BtnTitle.Text = x_strText;
            // Fixed width of 150, keeping the default height.
            l_BtnTitle.Size = new Size(150, l_BtnTitle.Size.Height);
            // Right-aligned 30 pixels inside the form width, level with the top of the panel.
            l_BtnTitle.Location = new Point(base.Size.Width - l_BtnTitle.Size.Width - 30, m_Insert.Location.Y);
            m_ActionGraphicRefresh.Add(() =>
            {
                l_BtnTitle.Location = new Point(base.Size.Width - l_BtnTitle.Size.Width - 30, m_Insert.Location.Y);
            });
            l_BtnTitle.Click += (sender, e) =>
            {
                x_ActionClick();
            };
            base.Controls.Add(l_BtnTitle);
        }
        /// <summary>
        /// [!] CALL BEFORE ChangeMode() change betwenn isert and update
        /// </summary>
        public void AddCheckBox(string x_strText, bool x_bInitCheck, Action x_ActOnCheck, Action x_ActOnUnCheck)
        {
            CheckBox l_CheckBox = new CheckBox();
            l_CheckBox.Name = "m_CheckBox";
            l_CheckBox.RightToLeft = RightToLeft.Yes;
            // Checked is set before the handler is attached, so the initial state does not run
            // either action.
            l_CheckBox.Checked = x_bInitCheck;
            l_CheckBox.Text = x_strText;
            // The check box takes the main button's place, and the button moves down by the check
            // box's height.
            l_CheckBox.Location = m_BtnAddButton.Location;
            m_BtnAddButton.Location = new Point(m_BtnAddButton.Location.X, l_CheckBox.Location.Y + l_CheckBox.Size.Height);
            l_CheckBox.CheckStateChanged += (sender, e) =>
            {
                // Runs one of the two caller actions on each state change.
                if (l_CheckBox.Checked == true)
                {
                    x_ActOnCheck();
                }
                else
                {
                    x_ActOnUnCheck();
                }
            };
            base.Controls.Add(l_CheckBox);
        }

        /// <summary>
        /// Add button to create na update button to with the name x_strField modifiy or insert to all rows in table x_strTable where the field x_strFieldRef is equal to defined value in x_straDataReferences
        /// </summary>
        /// <param name="x_strText">Text of the button (update all x_strText)</param>
        /// <param name="x_straDataReferences">Array of reference ( textbox value equal to the value x_straDataReferences --> "new A ='b' and new c = 'd'", it will be constititu by two value for table name and field name
        /// </param>
        public void AddButtonMultiModify(string x_strText, string[,] x_straDataReferences)
        {
            Button l_Button = new Button();
            l_Button.Name = "m_BtnMultiUpdate";
            // For x_strText "PN" the button reads "Update all PNs" and the main button reads "Add
            // PN" or "Update PN".
            l_Button.Text = string.Format("Update all {0}s", x_strText);
            l_Button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            l_Button.AutoSize = true;
            base.Controls.Add(l_Button);

            // The new button ends at the form's centre and the main button starts 15 pixels after
            // it, so the two sit side by side.
            l_Button.Location = new Point(base.Size.Width / 2 - l_Button.Size.Width, m_BtnAddButton.Location.Y);
            m_BtnAddButton.Text += " " + x_strText;
            m_BtnAddButton.Location = new Point(base.Size.Width / 2 + 15, m_BtnAddButton.Location.Y);

            l_Button.Click += (sender, e) =>
            {
                // The flag tells SendToDataBase to build the condition from the stored references.
                // It is cleared afterwards so later sends target one row again.
                m_bUpdateAll = true;
                SendToDataBase();
                m_bUpdateAll = false;
            };

            // Gives the main button the same size as the auto-sized multi-update button.
            m_BtnAddButton.Size = l_Button.Size;
            // Each row is a (table, field) pair. SendToDataBase reads the current value of each
            // through GetValue.
            m_strNewReference = x_straDataReferences;

        }

        public TextBox AddTextBox(string x_strTextDefault, string x_strInfo)
        {
            Label l_Label = new Label();
            TextBox l_TextBox = new TextBox();

            l_TextBox.Size = new Size(100, 20);
            l_TextBox.Text = x_strTextDefault;


            l_Label.Size = new Size(35, 13);
            l_Label.AutoSize = true;
            l_Label.Text = x_strInfo;

            // Both controls must be on the form before their sizes are used, because the label
            // auto-sizes to its text.
            Controls.Add(l_Label);
            Controls.Add(l_TextBox);

            // The pair is centred on the main button's X: the label goes half their combined width
            // to the left, and the text box follows it, centred on the label's height.
            l_Label.Location = new Point(m_BtnAddButton.Location.X - (l_Label.Size.Width + l_TextBox.Size.Width) / 2, m_BtnAddButton.Location.Y);
            l_TextBox.Location = new Point(l_Label.Location.X + l_Label.Size.Width, l_Label.Location.Y + l_Label.Height / 2 - l_TextBox.Size.Height / 2);
            // The main button moves down by the taller of the two controls plus 5 pixels, so the
            // next addition stacks below.
            m_BtnAddButton.Location = new Point(m_BtnAddButton.Location.X, m_BtnAddButton.Location.Y + (new int[] { l_TextBox.Size.Height, l_Label.Size.Height }).Max() + 5);
            return l_TextBox;
        }

        public void RefreshList(string x_strTable, string x_strField)
        {
            // Finds the list by table and field, then reloads it by its panel index.
            m_Insert.RefreshList(m_Insert.GetTextBox(x_strTable, x_strField));
        }

        public void SetReadOnly(int x_iIndexTexBox)
        {
            // The index counts every control on the panel, as GetTextBox returns it.
            m_Insert.SetReadOnly(x_iIndexTexBox);
        }

    }
}
