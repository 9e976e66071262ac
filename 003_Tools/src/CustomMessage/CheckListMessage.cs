using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Tools.CustomMessage
{
    // ----------------------------------
    // Class CheckListMessage
    // ----------------------------------
    /// <summary>
    /// Dialog to tick items of a list.
    /// </summary>
    public class CheckListMessage : Tools.FormTemplate
    {
        // ----------------------------------
        // Attributs
        // ----------------------------------
        private System.Windows.Forms.Label m_lbMessage;
        private System.Windows.Forms.CheckedListBox m_CLBItems;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // ----------------------------------
        // Methodes
        // ----------------------------------
        private CheckListMessage()
        {
            InitializeComponent();
        }

        /// <param name="x_bChecked">Starting state of each item (same order as x_strItems)</param>
        private CheckListMessage(string x_strTitle, string x_strMessage, string[] x_strItems, bool[] x_bChecked)
        {
            InitializeComponent();
            Utils.DefaultCursor();

            Text = x_strTitle;
            m_lbMessage.Text = x_strMessage;
            // The label keeps its width and takes the height of the wrapped text.
            m_lbMessage.Height = TextRenderer.MeasureText(x_strMessage, m_lbMessage.Font, new Size(m_lbMessage.Width, 0), TextFormatFlags.WordBreak).Height;
            for (int i = 0; i < x_strItems.Length; i++)
            {
                m_CLBItems.Items.Add(x_strItems[i], i < x_bChecked.Length && x_bChecked[i]);
            }

            // The list and the buttons go below the message.
            m_CLBItems.Location = new Point(12, m_lbMessage.Bottom + 12);
            m_btnCancel.Location = new Point(m_CLBItems.Right - m_btnCancel.Width, m_CLBItems.Bottom + 12);
            m_btnOk.Location = new Point(m_btnCancel.Left - m_btnOk.Width - 6, m_CLBItems.Bottom + 12);
            ClientSize = new Size(ClientSize.Width, m_btnOk.Bottom + 12);
        }

        /// <summary>
        /// Show dialog to tick items of a list.
        /// </summary>
        /// <param name="x_strTitle">Window title</param>
        /// <param name="x_strMessage">Message above the list</param>
        /// <param name="x_strItems">Items of the list</param>
        /// <param name="x_bChecked">Starting state of each item</param>
        /// <returns>Texts of the checked items, null on cancel or close</returns>
        public static string[] Show(string x_strTitle, string x_strMessage, string[] x_strItems, bool[] x_bChecked)
        {
            string[] l_strResult = null;
            CheckListMessage l_CLM = new CheckListMessage(x_strTitle, x_strMessage, x_strItems, x_bChecked);
            if (l_CLM.ShowDialog() == DialogResult.OK)
            {
                l_strResult = l_CLM.m_CLBItems.CheckedItems.Cast<object>().Select(x_Item => x_Item.ToString()).ToArray();
            }
            l_CLM.Dispose();

            return l_strResult;
        }

        /// <param name="x_bAllChecked">Starting state of all the items</param>
        public static string[] Show(string x_strTitle, string x_strMessage, string[] x_strItems, bool x_bAllChecked)
        {
            return Show(x_strTitle, x_strMessage, x_strItems, Enumerable.Repeat(x_bAllChecked, x_strItems.Length).ToArray());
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
            this.m_lbMessage = new System.Windows.Forms.Label();
            this.m_CLBItems = new System.Windows.Forms.CheckedListBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lbMessage
            // 
            this.m_lbMessage.Location = new System.Drawing.Point(12, 12);
            this.m_lbMessage.Name = "m_lbMessage";
            this.m_lbMessage.Size = new System.Drawing.Size(344, 13);
            this.m_lbMessage.TabIndex = 0;
            // 
            // m_CLBItems
            // 
            this.m_CLBItems.CheckOnClick = true;
            this.m_CLBItems.IntegralHeight = false;
            this.m_CLBItems.Name = "m_CLBItems";
            this.m_CLBItems.Size = new System.Drawing.Size(344, 200);
            this.m_CLBItems.TabIndex = 1;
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
            // CheckListMessage
            // 
            this.AcceptButton = this.m_btnOk;
            this.CancelButton = this.m_btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 300);
            this.Controls.Add(this.m_lbMessage);
            this.Controls.Add(this.m_CLBItems);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckListMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CheckListMessage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
