/*
 * A labelled text box control that turns what the user types into a condition string for database
 * queries. The two-argument constructor stores the parameters and database handle, sets the label,
 * applies read-only mode, wires the text box events, loads the default value and lays out the
 * label and box. After that, editing flows through TextChanged (caller hook, "$Last" lookup,
 * ghost-character removal) and Validated (rebuild m_strCondition, then caller hook). The
 * parameterless constructor only shows a placeholder label and wires no events, leaving m_Params
 * null.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GUI
{
    public partial class SmartTextBox : UserControl
    {
        public Tools.ManageDataBase m_ConnectedDataBase;
        public Tools.ParamsTextBox m_Params;
        Tools.MySQLRequestCreator m_RequestCreator = new Tools.MySQLRequestCreator();
        /// <summary>
        /// Write-only; assigning an action also switches the text box cursor to a hand to show that
        /// double-click does something.
        /// </summary>
        public System.Action m_ActDClickOnTB
        {
            set
            {
                m_ActionDClickOnTextBox = value;
                m_TBCond.Cursor = Cursors.Hand;
            }
        }
        
        public int m_iHeightTB
        {
            get
            {
                return m_TBCond.Size.Height;
            }
        }

        private string m_SearchText
        {
            get { return m_lbField.Text; }
            set { m_lbField.Text = value; }
        }

        public int m_iWidthLB
        {
            get
            {
                return m_lbField.Width;
            }
        }

        public string m_InputTextBox
        {
            get
            {
                return m_TBCond.Text;
            }
            set
            {
                m_TBCond.Text = value;
            }
        }
        
        /// <summary>
        /// Rebuilt by SetCondition on each Validated event, and set back to empty when the box is
        /// empty.
        /// </summary>
        public string m_strCondition = "";//condition select ex: ( Field_1 = String_TBCond)

        
        /// <summary>
        /// Hooks start as no-op lambdas so the event handlers can invoke them without null checks.
        /// </summary>
        public System.Action m_ActKeyEnter = () => { };
        public System.Action m_ActValidated = () => { };
        public System.Action m_ActTextChanged = () => { };

        System.Action m_ActionDClickOnTextBox = () => { };

        public SmartTextBox()
        {
            InitializeComponent();
            m_SearchText = "Not initialized";
        }
        public SmartTextBox(Tools.ParamsTextBox x_Params,Tools.ManageDataBase x_DataBase)
        {
            m_Params = x_Params;
            m_ConnectedDataBase = x_DataBase;
            InitializeComponent();
            // With an empty description the label falls back to the field name, e.g. Field "Name"
            // gives "Name :".
            if(m_Params.Descritpion=="")
            {
                m_SearchText = m_Params.Field + " :";
            }
            else
            {
                m_SearchText = m_Params.Descritpion;
            }
            if(x_Params.ReadOnly)
            {
                ReadOnly();
            }
            CustomValue();
            InitEvent();
            // Set after InitEvent so the TextChanged handlers run on the default, letting a
            // "$Last" default be resolved by CustomValue.
            m_InputTextBox = m_Params.DefaultValue==null?"": m_Params.DefaultValue;
            // Runs after the label text is set, since the auto-sized label's width feeds the text
            // box position.
            ResizeAuto();

            if (Tools.Global.DebugMode)
            {
                BorderStyle = BorderStyle.FixedSingle;
            }
        }
        public void InitEvent()
        {
            m_TBCond.Enter += (sender, e) =>
            {
                m_TBCond.SelectAll();
            };
            m_TBCond.KeyDown += (sender, x_KeyPressed) =>
            {
                if (x_KeyPressed.KeyCode == Keys.Return)
                {
                    m_ActKeyEnter();
                }
            };
            m_TBCond.Validated += (sender, e) =>
            {
                SetCondition();
                m_ActValidated();
            };
            m_TBCond.TextChanged += (sender, e) =>
            {
                m_ActTextChanged();
                CustomValue();
            };
            m_TBCond.MouseDoubleClick += (sender, e) =>
            {
                m_ActionDClickOnTextBox();
            };
            // A second TextChanged handler runs after the first, so it sees any value CustomValue
            // wrote. Rewriting the text fires TextChanged again, and that repeat does nothing once
            // the text no longer matches.
            m_TBCond.TextChanged += (sender, e) =>
            {
                CheckAndReplaceGhostChar();
            };
        }
        public void UnselectAll()
        {
            m_TBCond.Select(0, 0);
        }
        public void SelectAll()
        {
            m_TBCond.Focus();
            m_TBCond.SelectAll();
        }
        /// <summary>
        /// Only Insert mode strips ghost characters; Search input is left as typed.
        /// </summary>
        public void CheckAndReplaceGhostChar()
        {
            if (m_Params.TFonction == Tools.ParamsTextBox.Fonction.Insert)
            {
                if (Tools.Utils.CheckForGhostChar(m_InputTextBox))
                {
                    m_InputTextBox = Tools.Utils.RemoveGhostChar(m_InputTextBox);
                }
            }
        }
        public void CustomValue()
        {
            if (m_InputTextBox == "$Last")
            {
                // Selects the field column in descending order and strips the trailing semicolon
                // so ORDER BY can be appended; the first row holds the highest value. An empty
                // table gives "" to GuessNextValue.
                DataTable Result = m_ConnectedDataBase.SendRequest(m_RequestCreator.SelectInTable(m_Params.TableName, new string[] { m_Params.Field }).TrimEnd(';') + string.Format(" ORDER BY `{0}`.`{1}` DESC", m_Params.TableName, m_Params.Field));
                string Last_Value = Result.Rows.Count > 0 ? Result.Rows[0][0].ToString() : "";
                m_InputTextBox = Tools.Utils.GuessNextValue(Last_Value);
            }
        }
        /// <summary>
        /// Insert mode restores the configured default; every other mode clears the box.
        /// </summary>
        public void SetDefaultValue()
        {
            if(m_Params.TFonction== Tools.ParamsTextBox.Fonction.Insert)
            {
                m_InputTextBox = m_Params.DefaultValue;
            }
            else
            {
                m_InputTextBox = "";
            }
        }
        public void AdjusteSize(Size x_Size)
        {
            Size = x_Size;
            ResizeAuto();
        }
        public void ResizeAuto()
        {
            // Centres vertically with integer division: a height of 32 and a label height of 13
            // give y = 16 - 6 = 10.
            m_lbField.Location = new Point(0, this.Size.Height / 2 - m_lbField.Height / 2);
            m_TBCond.Location = new Point(m_lbField.Width+m_Params.SpaceLbTb,this.Size.Height/2- m_TBCond.Height/2);
            // The box fills the remaining width: 175 wide, a 29-wide label and a SpaceLbTb of 5
            // leave 141.
            m_TBCond.Width = this.Size.Width- m_lbField.Width- m_Params.SpaceLbTb;
        }
        public void SetCondition()
        {
            // Empty input yields an empty condition, so no clause is built for this field.
            if (m_InputTextBox!="")
            {
                switch (m_Params.TFonction)
                {
                    case Tools.ParamsTextBox.Fonction.Search:
                        // Newlines in the field name become spaces before the condition is built.
                        m_strCondition = m_RequestCreator.CreateCondition(m_Params.TableName, m_Params.Field.Replace('\n', ' '), m_InputTextBox);
                        break;
                    case Tools.ParamsTextBox.Fonction.Insert:
                        CheckAndReplaceGhostChar();
                        // Joins the field and the raw text as Field=value, with no quoting added.
                        m_strCondition = string.Format("{0}={1}", m_Params.Field.Replace('\n', ' '), m_InputTextBox);
                        break;
                    default:
                        MessageBox.Show("Error switch SmartTextBox.cs l148");
                        break;
                }
            }
            else
            {
                m_strCondition = "";
            }
        }
        public void ReadOnly()
        {
            m_TBCond.ReadOnly = true;
        }
    }
}
