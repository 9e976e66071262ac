using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.CustomMessage
{
    // ----------------------------------
    // Class InputMessage
    // ----------------------------------
    /// <summary>
    /// Dialog that asks for one value.
    /// </summary>
    public class InputMessage : Tools.FormTemplate
    {
        // ----------------------------------
        // Attributs
        // ----------------------------------
        private System.Windows.Forms.Label m_lbPrompt;
        private System.Windows.Forms.TextBox m_TBValue;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;

        /// <summary>
        /// true when the value must be a whole number.
        /// </summary>
        private bool m_bInteger = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // ----------------------------------
        // Methodes
        // ----------------------------------
        private InputMessage()
        {
            InitializeComponent();
        }

        private InputMessage(string x_strPrompt, string x_strDefaultValue, bool x_bInteger)
        {
            InitializeComponent();
            Utils.DefaultCursor();

            m_bInteger = x_bInteger;
            m_lbPrompt.Text = x_strPrompt;
            // The label keeps its width and takes the height of the wrapped text.
            m_lbPrompt.Height = TextRenderer.MeasureText(x_strPrompt, m_lbPrompt.Font, new Size(m_lbPrompt.Width, 0), TextFormatFlags.WordBreak).Height;
            m_TBValue.Text = x_strDefaultValue;

            // The text box and the buttons go below the prompt.
            m_TBValue.Location = new Point(12, m_lbPrompt.Bottom + 12);
            m_btnCancel.Location = new Point(m_TBValue.Right - m_btnCancel.Width, m_TBValue.Bottom + 12);
            m_btnOk.Location = new Point(m_btnCancel.Left - m_btnOk.Width - 6, m_TBValue.Bottom + 12);
            ClientSize = new Size(ClientSize.Width, m_btnOk.Bottom + 12);

            // A whole number is required: Ok is enabled only while the text is one.
            m_TBValue.TextChanged += ( sender, e ) => { m_btnOk.Enabled = !m_bInteger || int.TryParse(m_TBValue.Text, out int l_iValue); };
            m_btnOk.Enabled = !m_bInteger || int.TryParse(m_TBValue.Text, out int l_iDefault);
            m_TBValue.Enter += ( sender, e ) => { m_TBValue.SelectAll(); };
        }

        /// <summary>
        /// Show dialog to ask for a value.
        /// </summary>
        /// <param name="x_strPrompt">Question shown above the text box</param>
        /// <param name="x_strDefaultValue">Value the text box starts with</param>
        /// <param name="x_bInteger">true when the value must be a whole number</param>
        /// <returns>The text (an int when x_bInteger), null on cancel or close</returns>
        public static object Show(string x_strPrompt, string x_strDefaultValue, bool x_bInteger)
        {
            object l_Result = null;
            InputMessage l_IM = new InputMessage(x_strPrompt, x_strDefaultValue, x_bInteger);
            if (l_IM.ShowDialog() == DialogResult.OK)
            {
                if (!x_bInteger)
                    l_Result = l_IM.m_TBValue.Text;
                else if (int.TryParse(l_IM.m_TBValue.Text, out int l_iValue))
                    l_Result = l_iValue;
            }
            l_IM.Dispose();

            return l_Result;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lbPrompt = new System.Windows.Forms.Label();
            this.m_TBValue = new System.Windows.Forms.TextBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lbPrompt
            // 
            this.m_lbPrompt.Location = new System.Drawing.Point(12, 12);
            this.m_lbPrompt.Name = "m_lbPrompt";
            this.m_lbPrompt.Size = new System.Drawing.Size(344, 13);
            this.m_lbPrompt.TabIndex = 0;
            // 
            // m_TBValue
            // 
            this.m_TBValue.Name = "m_TBValue";
            this.m_TBValue.Size = new System.Drawing.Size(344, 20);
            this.m_TBValue.TabIndex = 1;
            // 
            // m_btnOk
            // 
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 2;
            this.m_btnOk.Text = "Ok";
            this.m_btnOk.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // InputMessage
            // 
            this.AcceptButton = this.m_btnOk;
            this.CancelButton = this.m_btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 100);
            this.Controls.Add(this.m_lbPrompt);
            this.Controls.Add(this.m_TBValue);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Input";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
