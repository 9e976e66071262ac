using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.CustomMessage
{
    // ----------------------------------
    // Class MessageDetails
    // ----------------------------------
    /// <summary>
    /// Message box with a list of details shown below it by the button "Details".
    /// Show is modal, ShowAsync is not (debug traces, notices inside loops). At most
    /// Global.MaxMessageDetails of them are open at once; past that, new ones are not shown.
    /// </summary>
    public class MessageDetails : Tools.FormTemplate
    {
        // ----------------------------------
        // Attributs
        // ----------------------------------
        private System.Windows.Forms.PictureBox m_PBIcon;
        private System.Windows.Forms.Label m_lbText;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnDetails;
        private System.Windows.Forms.TextBox m_TBDetails;

        /// <summary>
        /// true while the details are shown (m_TBDetails.Visible reads false until the form is shown).
        /// </summary>
        private bool m_bShowDetails = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // ----------------------------------
        // Methodes
        // ----------------------------------
        private MessageDetails()
        {
            InitializeComponent();
        }

        private MessageDetails(string x_strTitle, string x_strText, string[] x_strDetails, MessageBoxIcon x_Icon, bool x_bShowDetails)
        {
            InitializeComponent();
            Utils.DefaultCursor();

            Text = x_strTitle;
            m_lbText.Text = x_strText;
            // The label keeps its width and takes the height of the wrapped text.
            m_lbText.Height = TextRenderer.MeasureText(x_strText, m_lbText.Font, new Size(m_lbText.Width, 0), TextFormatFlags.WordBreak).Height;
            m_PBIcon.Image = IconImage(x_Icon);
            m_TBDetails.Text = string.Join(Environment.NewLine, x_strDetails);

            // The buttons and the details go below the text (or the icon when the text is shorter).
            int l_iTop = Math.Max(m_lbText.Bottom, m_PBIcon.Bottom) + 12;
            m_TBDetails.Location = new Point(12, l_iTop + 35);
            m_btnDetails.Location = new Point(12, l_iTop);
            m_btnOk.Location = new Point(m_TBDetails.Right - m_btnOk.Width, l_iTop);
            m_bShowDetails = x_bShowDetails;
            SetHeight();

            m_btnDetails.Click += ( sender, e ) =>
            {
                m_bShowDetails = !m_bShowDetails;
                SetHeight();
            };
            FormClosed += ( sender, e ) => { Global.AddMessageDetails(false); };
        }

        /// <summary>
        /// Fit the form to the buttons, or to the details when they are shown.
        /// </summary>
        private void SetHeight()
        {
            m_TBDetails.Visible = m_bShowDetails;
            m_btnDetails.Text = m_bShowDetails ? "Details <<" : "Details >>";
            ClientSize = new Size(ClientSize.Width, (m_bShowDetails ? m_TBDetails.Bottom : m_btnOk.Bottom) + 12);
        }

        /// <summary>
        /// Picture of the system icon matching a MessageBoxIcon (null for None). Also used by ListMessage.
        /// </summary>
        internal static Image IconImage(MessageBoxIcon x_Icon)
        {
            switch (x_Icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                default: return null;
            }
        }

        /// <summary>
        /// Open the window, modal or not, unless Global.MaxMessageDetails are already open.
        /// </summary>
        private static void Open(string x_strTitle, string x_strText, string[] x_strDetails, MessageBoxIcon x_Icon, bool x_bShowDetails, bool x_bModal)
        {
            if (Global.MessageDetailsOpened >= Global.MaxMessageDetails)
                return;

            MessageDetails l_MD = new MessageDetails(x_strTitle, x_strText, x_strDetails, x_Icon, x_bShowDetails);
            Global.AddMessageDetails(true);
            if (x_bModal)
            {
                l_MD.ShowDialog();
                l_MD.Dispose();
            }
            else
            {
                l_MD.Show();
            }
        }

        /// <summary>
        /// Show the message and wait until it is closed.
        /// </summary>
        /// <param name="x_strTitle">Window title</param>
        /// <param name="x_strText">Message</param>
        /// <param name="x_strDetails">Details, one a line, shown by the button "Details"</param>
        public static void Show(string x_strTitle, string x_strText, string[] x_strDetails)
        {
            Open(x_strTitle, x_strText, x_strDetails, MessageBoxIcon.None, false, true);
        }
        public static void Show(string x_strTitle, string x_strText, string[] x_strDetails, MessageBoxIcon x_Icon)
        {
            Open(x_strTitle, x_strText, x_strDetails, x_Icon, false, true);
        }
        /// <param name="x_bShowDetails">true to open with the details already shown</param>
        public static void Show(string x_strTitle, string x_strText, string[] x_strDetails, MessageBoxIcon x_Icon, bool x_bShowDetails)
        {
            Open(x_strTitle, x_strText, x_strDetails, x_Icon, x_bShowDetails, true);
        }

        /// <summary>
        /// Show the message without waiting for it to be closed.
        /// </summary>
        public static void ShowAsync(string x_strTitle, string x_strText, string[] x_strDetails)
        {
            Open(x_strTitle, x_strText, x_strDetails, MessageBoxIcon.None, false, false);
        }
        public static void ShowAsync(string x_strTitle, string x_strText, string[] x_strDetails, MessageBoxIcon x_Icon)
        {
            Open(x_strTitle, x_strText, x_strDetails, x_Icon, false, false);
        }
        public static void ShowAsync(string x_strTitle, string x_strText, string[] x_strDetails, MessageBoxIcon x_Icon, bool x_bShowDetails)
        {
            Open(x_strTitle, x_strText, x_strDetails, x_Icon, x_bShowDetails, false);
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
            this.m_lbText = new System.Windows.Forms.Label();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnDetails = new System.Windows.Forms.Button();
            this.m_TBDetails = new System.Windows.Forms.TextBox();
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
            // m_lbText
            // 
            this.m_lbText.Location = new System.Drawing.Point(56, 12);
            this.m_lbText.Name = "m_lbText";
            this.m_lbText.Size = new System.Drawing.Size(360, 13);
            this.m_lbText.TabIndex = 0;
            // 
            // m_btnOk
            // 
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 1;
            this.m_btnOk.Text = "Ok";
            this.m_btnOk.UseVisualStyleBackColor = true;
            // 
            // m_btnDetails
            // 
            this.m_btnDetails.Name = "m_btnDetails";
            this.m_btnDetails.Size = new System.Drawing.Size(75, 23);
            this.m_btnDetails.TabIndex = 2;
            this.m_btnDetails.Text = "Details >>";
            this.m_btnDetails.UseVisualStyleBackColor = true;
            // 
            // m_TBDetails
            // 
            this.m_TBDetails.Multiline = true;
            this.m_TBDetails.Name = "m_TBDetails";
            this.m_TBDetails.ReadOnly = true;
            this.m_TBDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_TBDetails.Size = new System.Drawing.Size(404, 150);
            this.m_TBDetails.TabIndex = 3;
            this.m_TBDetails.WordWrap = false;
            // 
            // MessageDetails
            // 
            this.AcceptButton = this.m_btnOk;
            this.CancelButton = this.m_btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 120);
            this.Controls.Add(this.m_PBIcon);
            this.Controls.Add(this.m_lbText);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_btnDetails);
            this.Controls.Add(this.m_TBDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MessageDetails";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
