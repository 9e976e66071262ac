/*
 * Builds a grid of WinForms buttons inside either a GroupBox or a Panel, and sends each click to
 * an action stored in a parallel list of button parameters. CreateButton allocates m_Button, so it
 * must run before any other method here: each of them indexes into that array. Buttons fill
 * columns top to bottom, m_iBtnPerCol to a column. ChangeParameter swaps entries in
 * m_STParamsButton and restyles the matching buttons, and GetWidth and GetSize report the area the
 * grid takes. The public layout fields are read as each button is created, so they must be set
 * before CreateButton.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class CreateButtonArea
    {
        /// <summary>
        /// Each constructor sets only one of m_GroupBox and m_Panel and leaves the other null.
        /// CreateButton and the click handler act on whichever one is non-null.
        /// </summary>
        private GroupBox m_GroupBox;
        private Panel m_Panel;
        public Button[] m_Button;
        private ToolTip m_ToolTip = new ToolTip();

        public int m_PaddingVertical = 5;
        public int m_PaddingHorizontal = 15;

        public int m_iWidthButton = 180;
        public int m_iHeightButton = 25;

        public int m_iBtnPerCol = 3;

        /// <summary>
        /// Holds one entry per button, in button order. The click handler picks the entry at the
        /// clicked button's TabIndex and runs its m_ActButton.
        /// </summary>
        public List<MainForm.STParamsButton> m_STParamsButton = new List<MainForm.STParamsButton>();

        public CreateButtonArea(GroupBox x_GroupBox)
        {
            m_GroupBox = x_GroupBox;
        }

        public CreateButtonArea(Panel x_Panel)
        {
            m_Panel = x_Panel;
            // In debug mode the panel gets a single border, so its bounds show on screen.
            if (Global.DebugMode)
            {
                m_Panel.BorderStyle = BorderStyle.FixedSingle;
            }
        }

        public void CreateButton(int x_iNbButton)
        {
            m_Button = new Button[x_iNbButton];

            for (int l_iIndex = 0; l_iIndex < m_Button.Length; l_iIndex++)
            {
                // The placeholder has an empty action, so a click before ChangeParameter does
                // nothing and still finds an entry at its index.
                m_STParamsButton.Add(new MainForm.STParamsButton { m_ActButton =  () => { } });

                m_Button[l_iIndex] = OneButton(l_iIndex);
                // The click handler finds its entry through TabIndex, so TabIndex must stay equal
                // to the array index.
                m_Button[l_iIndex].TabIndex = l_iIndex;

                if (m_GroupBox != null)
                {
                    m_GroupBox.Controls.Add(m_Button[l_iIndex]);
                }
                if (m_Panel != null)
                {
                    m_Panel.Controls.Add(m_Button[l_iIndex]);
                }

                m_Button[l_iIndex].Show();

                // In C#, a for-loop variable is shared by all iterations, so a lambda that
                // captured l_iIndex would see its final value. The handler reads the index from
                // the sender's TabIndex instead.
                m_Button[l_iIndex].Click += (x_sender, e) =>
                {
                    Button l_Btn = (Button)x_sender;

                    Utils.WaitCursor();

                    if (m_Panel != null)
                    {
                        m_Panel.Focus();
                    }

                    if (m_GroupBox != null)
                    {
                        m_GroupBox.Focus();
                    }

                    m_STParamsButton[l_Btn.TabIndex].m_ActButton();

                    Utils.DefaultCursor();
                };
            }
        }

        private Button OneButton(int x_iIndex)
        {
            Button l_Btn = new Button();
            l_Btn.Name = "m_Button" + x_iIndex.ToString();

            l_Btn.Text = "Not Inizialized";
            l_Btn.ForeColor = Color.Red;

            l_Btn.UseVisualStyleBackColor = true;
            l_Btn.Size = new Size(m_iWidthButton, m_iHeightButton);
            l_Btn.TabIndex = x_iIndex;
            // The column is index / m_iBtnPerCol and the row is index % m_iBtnPerCol. With the
            // defaults, index 4 falls in column 1, row 1: x = 1*(180+15)+15 = 210 and y = 1*(25+5)
            // + 25/4 + 5 = 30+6+5 = 41.
            l_Btn.Location = new System.Drawing.Point(x_iIndex / m_iBtnPerCol * (l_Btn.Size.Width + m_PaddingHorizontal) + m_PaddingHorizontal,
                                                        x_iIndex % m_iBtnPerCol * (l_Btn.Size.Height + m_PaddingVertical) + l_Btn.Size.Height / 4 + m_PaddingVertical);
            return l_Btn;
        }

        /// <summary>
        /// An entry is applied only when its m_iIndex is below the button count; other entries are
        /// ignored. If two entries share an index, the later one wins. Each applied button turns
        /// black, replacing the red "Not Inizialized" look, and gets its text, enabled state,
        /// visibility (the inverse of m_bHide) and tooltip.
        /// </summary>
        public void ChangeParameter(List<MainForm.STParamsButton> x_ParamsButton)
        {
            for (int l_iIndex = 0; l_iIndex < x_ParamsButton.Count; l_iIndex++)
            {
                if (x_ParamsButton[l_iIndex].m_iIndex < m_Button.Length)
                {
                    m_STParamsButton[x_ParamsButton[l_iIndex].m_iIndex] = x_ParamsButton[l_iIndex];

                    m_Button[x_ParamsButton[l_iIndex].m_iIndex].Text = x_ParamsButton[l_iIndex].m_strBtnText;
                    m_Button[x_ParamsButton[l_iIndex].m_iIndex].Enabled = x_ParamsButton[l_iIndex].m_bEnable;
                    m_Button[x_ParamsButton[l_iIndex].m_iIndex].Visible = !x_ParamsButton[l_iIndex].m_bHide;
                    m_Button[x_ParamsButton[l_iIndex].m_iIndex].ForeColor = Color.Black;
                    m_ToolTip.SetToolTip(m_Button[x_ParamsButton[l_iIndex].m_iIndex], x_ParamsButton[l_iIndex].m_strToolTipText);
                }
            }
        }

        /// <summary>
        /// Flags map to buttons by position. Buttons past the end of x_bEnable keep their state,
        /// and flags past the last button are ignored.
        /// </summary>
        public void EnableButton(bool[] x_bEnable)
        {
            for (int l_iIndex = 0; l_iIndex < x_bEnable.Length; l_iIndex++)
            {
                if (l_iIndex < m_Button.Length)
                {
                    m_Button[l_iIndex].Enabled = x_bEnable[l_iIndex];
                }
            }
        }

        public void EnableAllButton()
        {
            for (int l_iIndex = 0; l_iIndex < m_Button.Length; l_iIndex++)
            {
                m_Button[l_iIndex].Enabled = true;
            }
        }

        public void DisableAllButton()
        {
            for (int l_iIndex = 0; l_iIndex < m_Button.Length; l_iIndex++)
            {
                m_Button[l_iIndex].Enabled = false;
            }
        }

        /// <summary>
        /// An index outside the button range is ignored without error.
        /// </summary>
        public void ChangeText(int x_iIndex, string x_strText)
        {
            if (x_iIndex >= 0 && x_iIndex < m_Button.Length)
            {
                m_Button[x_iIndex].Text = x_strText;
            }
        }

        /// <summary>
        /// Same range rule as ChangeText: an out-of-range index does nothing.
        /// </summary>
        public void ChangeColor(int x_iIndex, Color x_Color)
        {
            if (x_iIndex >= 0 && x_iIndex < m_Button.Length)
            {
                m_Button[x_iIndex].ForeColor = x_Color;
            }
        }

        /// <summary>
        /// Same range rule: an out-of-range index does nothing.
        /// </summary>
        public void ChangeFont(int x_iIndex, Font x_Font)
        {
            if (x_iIndex >= 0 && x_iIndex < m_Button.Length)
            {
                m_Button[x_iIndex].Font = x_Font;
            }
        }

        /// <summary>Get the Width of the whole button area</summary>
        public int GetWidth()
        {
            // The column count is the button count divided by m_iBtnPerCol, rounded up; the
            // trailing +padding-padding adds nothing. For 14 buttons at 3 per column: 14 % 3 = 2,
            // so 14/3+1 = 5 columns, and (15+180)*5 = 975. With no buttons the width is 0.
            return (m_PaddingHorizontal + m_iWidthButton) * (m_Button.Length % m_iBtnPerCol == 0 ? m_Button.Length / m_iBtnPerCol : m_Button.Length / m_iBtnPerCol + 1) + m_PaddingHorizontal - m_PaddingHorizontal;
        }

        /// <summary>Get the size in pixel of the whole button area</summary>
        public Size GetSize()
        {
            // The row count is m_iBtnPerCol, or the button count if that is smaller. Each row is
            // height + height/4 + padding. For 14 buttons: 3 * (25+6+5) = 108. For 2 buttons: 2 *
            // 36 = 72.
            return new Size(
                GetWidth(),
                (m_iBtnPerCol < m_Button.Length ? m_iBtnPerCol : m_Button.Length) * (m_iHeightButton + m_iHeightButton / 4 + m_PaddingVertical)
             );
        }
    }
}
