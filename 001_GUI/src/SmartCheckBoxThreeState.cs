/*
 * Wraps one CheckBox as a boolean input described by a ParamsTextBox and turns its state into a
 * SQL fragment in m_strCondition. The constructor labels the box, applies the enabled and
 * read-only settings, picks three-state behaviour for Search and two-state for Insert, then loads
 * DefaultValue through m_InputCheckBox. Every check-state change or validation rebuilds
 * m_strCondition before m_ActValidated fires, so that callback reads the fresh condition. Values
 * travel as strings: "1", "0", or "" for the undecided state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    public partial class SmartCheckBoxThreeState : UserControl
    {
        public ParamsTextBox m_Params;

        string m_SearchText
        {
            get => m_CheckBox.Text;
            set => m_CheckBox.Text = value;
        }
        /// <summary>
        /// The getter maps Unchecked to "0", Checked to "1" and Indeterminate to "". The setter
        /// accepts "0", "false" or "False" and "1", "true" or "True". Any other string, including
        /// null and "", gives Indeterminate, so an unset default leaves the box undecided.
        /// </summary>
        public string m_InputCheckBox
        {
            get
            {
                string str = "";
                switch (m_CheckBox.CheckState)
                {
                    case CheckState.Unchecked:
                        str = "0"; break;
                    case CheckState.Checked:
                        str = "1"; break;
                    case CheckState.Indeterminate:
                        str = ""; break;
                    default:
                        MessageBox.Show("Error switch SmartCheckBoxThreeState.cs l58"); break;
                }
                return str;
            }
            set
            {
                switch (value)
                {
                    case "0":
                    case "false":
                    case "False":
                        m_CheckBox.CheckState = CheckState.Unchecked; break;
                    case "1":
                    case "true":
                    case "True":
                        m_CheckBox.CheckState = CheckState.Checked; break;
                    default:
                        m_CheckBox.CheckState = CheckState.Indeterminate; break;
                }
            }
        }

        MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        public string m_strCondition = "";

        /// <summary>
        /// Both callbacks start as empty lambdas, so the handlers attached in InitEvent can invoke
        /// them before an owner assigns its own.
        /// </summary>
        public Action m_ActValidated = () => { };
        public Action m_ActStateChanged = () => { };

        public SmartCheckBoxThreeState()
        {
            InitializeComponent();
        }

        public SmartCheckBoxThreeState(ParamsTextBox x_Params)
        {
            m_Params = x_Params;

            InitializeComponent();

            // With no description the label falls back to the field name, e.g. Field "Active"
            // shows "Active :".
            if (m_Params.Descritpion == "")
            {
                m_SearchText = m_Params.Field + " :";
            }
            else
            {
                m_SearchText = m_Params.Descritpion;
            }

            // Handlers are attached before the mode switch and the default value below, so those
            // assignments already run SetCondition and the callbacks whenever they change the
            // state.
            InitEvent();
            ResizeAuto();

            if(Global.DebugMode)
            {
                BorderStyle = BorderStyle.FixedSingle;
            }

            m_CheckBox.Enabled = x_Params.Enabled;
            if(x_Params.ReadOnly)
            {
                ReadOnly();
            }

            switch (m_Params.TFonction)
            {
                case ParamsTextBox.Fonction.Search:
                    m_CheckBox.ThreeState = true;
                    m_CheckBox.CheckState = CheckState.Indeterminate;
                    break;
                case ParamsTextBox.Fonction.Insert:
                    m_CheckBox.ThreeState = false;
                    m_CheckBox.Checked = false;
                    break;
                default:
                    MessageBox.Show("Error switch SmartCheckBox.cs l128", "Error switch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            // This is applied after the mode switch, so a DefaultValue of "1" in Insert mode
            // overrides the unchecked start.
            m_InputCheckBox = m_Params.DefaultValue;
        }

        public void InitEvent()
        {
            // Return steps the state by incrementing the CheckState enum. In three-state mode it
            // goes Unchecked → Checked → Indeterminate → Unchecked, and in two-state mode
            // Unchecked → Checked → Unchecked. The wrap to Unchecked is taken from Indeterminate,
            // or from Checked when ThreeState is off.
            m_CheckBox.KeyDown += (sender, x_KeyPressed) => { if (x_KeyPressed.KeyCode == Keys.Return) { m_CheckBox.CheckState = m_CheckBox.CheckState != CheckState.Indeterminate && (m_CheckBox.ThreeState || m_CheckBox.CheckState != CheckState.Checked) ? ++m_CheckBox.CheckState : CheckState.Unchecked; } };

            m_CheckBox.Validated += (sender, e) => { SetCondition(); m_ActValidated(); };
            m_CheckBox.CheckStateChanged += (sender, e) => { SetCondition(); m_ActValidated(); };
            // Handlers on one event run in attach order, so m_ActStateChanged sees the condition
            // already rebuilt.
            m_CheckBox.CheckStateChanged += (sender, e) => { m_ActStateChanged(); };
        }

        public void AdjusteSize(Size x_Size)
        {
            Size = x_Size;
            ResizeAuto();
        }
        public void ResizeAuto()
        {
            // Centres the box vertically with integer halves: a 34 px control and a 17 px box give
            // y = 17 - 8 = 9.
            m_CheckBox.Location = new Point(0, Size.Height / 2 - m_CheckBox.Height / 2);
        }
        /// <summary>
        /// An Indeterminate box (empty input) clears the condition. Insert builds "Field=value",
        /// e.g. "Active=1". Search delegates to MySQLRequestCreator.CreateCondition.
        /// </summary>
        public void SetCondition()
        {
            if (m_InputCheckBox != "")
            {
                switch (m_Params.TFonction)
                {
                    case ParamsTextBox.Fonction.Search:
                        m_strCondition = m_RequestCreator.CreateCondition(m_Params.TableName, m_Params.Field, m_InputCheckBox);
                        break;
                    case ParamsTextBox.Fonction.Insert:
                        m_strCondition = $"{m_Params.Field}={m_InputCheckBox}";
                        break;
                    default:
                        MessageBox.Show("Error switch SmartCheckBoxThreeState.cs l148");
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
            m_CheckBox.AutoCheck = false;
        }

        /// <summary>
        /// Search resets to "", which means Indeterminate and no filter. Insert returns to the
        /// configured DefaultValue.
        /// </summary>
        public void SetDefaultValue()
        {
            if(m_Params.TFonction == ParamsTextBox.Fonction.Insert)
            {
                m_InputCheckBox = m_Params.DefaultValue;
            }
            else
            {
                m_InputCheckBox = "";
            }
        }
    }
}
