using System;
using System.Windows.Forms;

namespace GUI
{
    /// <summary>
    /// Text box for a whole number.
    /// </summary>
    public partial class IntTextBox : TextBox
    {
        /// <summary>
        /// Gets or sets the value shown; a text that is not a number reads as 0.
        /// </summary>
        public int m_iValue
        {
            get { return Tools.Utils.StringToInt(Text); }
            set { Text = value.ToString(); }
        }

        /// <summary>
        /// Run when the value entered is below zero.
        /// </summary>
        public Action m_ActNegativeValue = () => { };

        public IntTextBox()
        {
            InitializeComponent();
            InitEvent();
        }

        public void InitEvent()
        {
            TextChanged += (sender, e) =>
            {
                if (m_iValue < 0)
                {
                    m_ActNegativeValue();
                }
            };
        }
    }
}
