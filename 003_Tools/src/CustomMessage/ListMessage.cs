using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.CustomMessage
{
    // ----------------------------------
    // Class ListMessage
    // ----------------------------------
    /// <summary>
    /// Dialog to choose one item of a list.
    /// </summary>
    public class ListMessage : Tools.FormTemplate
    {
        // ----------------------------------
        // Attributs
        // ----------------------------------
        private System.Windows.Forms.PictureBox m_PBIcon;
        private System.Windows.Forms.Label m_lbMessage;
        private System.Windows.Forms.ListBox m_LBItems;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // ----------------------------------
        // Methodes
        // ----------------------------------
        private ListMessage()
        {
            InitializeComponent();
        }

        private ListMessage(string x_strTitle, string x_strMessage, string[] x_strItems, MessageBoxIcon x_Icon)
        {
            InitializeComponent();
            Utils.DefaultCursor();

            Text = x_strTitle;
            m_lbMessage.Text = x_strMessage;
            // The label keeps its width and takes the height of the wrapped text.
            m_lbMessage.Height = TextRenderer.MeasureText(x_strMessage, m_lbMessage.Font, new Size(m_lbMessage.Width, 0), TextFormatFlags.WordBreak).Height;
            m_PBIcon.Image = MessageDetails.IconImage(x_Icon);
            m_LBItems.Items.AddRange(x_strItems);
            // The first item is chosen by default, so Ok always returns an item when there is one.
            if (m_LBItems.Items.Count > 0)
                m_LBItems.SelectedIndex = 0;

            // The list and the buttons go below the message (or the icon when the message is shorter).
            int l_iTop = Math.Max(m_lbMessage.Bottom, m_PBIcon.Bottom) + 12;
            m_LBItems.Location = new Point(12, l_iTop);
            m_btnCancel.Location = new Point(m_LBItems.Right - m_btnCancel.Width, m_LBItems.Bottom + 12);
            m_btnOk.Location = new Point(m_btnCancel.Left - m_btnOk.Width - 6, m_LBItems.Bottom + 12);
            ClientSize = new Size(ClientSize.Width, m_btnOk.Bottom + 12);
        }

        /// <summary>
        /// Show dialog to choose one item of a list.
        /// </summary>
        /// <param name="x_strTitle">Window title</param>
        /// <param name="x_strMessage">Message above the list</param>
        /// <param name="x_strItems">Items of the list</param>
        /// <param name="x_Icon">Icon beside the message</param>
        /// <returns>Index of the chosen item, -1 on cancel</returns>
        public static int Show(string x_strTitle, string x_strMessage, string[] x_strItems, MessageBoxIcon x_Icon)
        {
            int l_iResult = -1;
            ListMessage l_LM = new ListMessage(x_strTitle, x_strMessage, x_strItems, x_Icon);
            if (l_LM.ShowDialog() == DialogResult.OK)
            {
                l_iResult = l_LM.m_LBItems.SelectedIndex;
            }
            l_LM.Dispose();

            return l_iResult;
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
            this.m_PBIcon = new System.Windows.Forms.PictureBox();
            this.m_lbMessage = new System.Windows.Forms.Label();
            this.m_LBItems = new System.Windows.Forms.ListBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_PBIcon
            // 
            this.m_PBIcon.Location = new System.Drawing.Point(12, 12);
            this.m_PBIcon.Name = "m_PBIcon";
            this.m_PBIcon.Size = new System.Drawing.Size(32, 32);
            this.m_PBIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_PBIcon.TabStop = false;
            // 
            // m_lbMessage
            // 
            this.m_lbMessage.Location = new System.Drawing.Point(56, 12);
            this.m_lbMessage.Name = "m_lbMessage";
            this.m_lbMessage.Size = new System.Drawing.Size(300, 13);
            this.m_lbMessage.TabIndex = 0;
            // 
            // m_LBItems
            // 
            this.m_LBItems.IntegralHeight = false;
            this.m_LBItems.Name = "m_LBItems";
            this.m_LBItems.Size = new System.Drawing.Size(344, 160);
            this.m_LBItems.TabIndex = 1;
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
            // ListMessage
            // 
            this.AcceptButton = this.m_btnOk;
            this.CancelButton = this.m_btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 260);
            this.Controls.Add(this.m_PBIcon);
            this.Controls.Add(this.m_lbMessage);
            this.Controls.Add(this.m_LBItems);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ListMessage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
