namespace EPDB_GalbelorPartDataBase
{
    partial class AddInDataBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_BtnAddButton = new System.Windows.Forms.Button();
            this.m_Insert = new GUI.ManageInsert();
            this.m_lbTitleFirstTB = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(381, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(157, 31);
            this.m_lbTitle.TabIndex = 0;
            this.m_lbTitle.Text = "ADD NEW ";
            // 
            // m_BtnAddButton
            // 
            this.m_BtnAddButton.Location = new System.Drawing.Point(389, 310);
            this.m_BtnAddButton.Name = "m_BtnAddButton";
            this.m_BtnAddButton.Size = new System.Drawing.Size(100, 23);
            this.m_BtnAddButton.TabIndex = 3;
            this.m_BtnAddButton.Text = "Add";
            this.m_BtnAddButton.UseVisualStyleBackColor = true;
            // 
            // m_Insert
            // 
            this.m_Insert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Insert.Location = new System.Drawing.Point(183, 100);
            this.m_Insert.Name = "m_Insert";
            this.m_Insert.Size = new System.Drawing.Size(427, 164);
            this.m_Insert.TabIndex = 2;
            // 
            // m_lbTitleFirstTB
            // 
            this.m_lbTitleFirstTB.AutoSize = true;
            this.m_lbTitleFirstTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleFirstTB.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitleFirstTB.Location = new System.Drawing.Point(544, 15);
            this.m_lbTitleFirstTB.Name = "m_lbTitleFirstTB";
            this.m_lbTitleFirstTB.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitleFirstTB.TabIndex = 5;
            this.m_lbTitleFirstTB.Text = "Not Inizialized";
            // 
            // AddInDataBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1005, 638);
            this.Controls.Add(this.m_lbTitleFirstTB);
            this.Controls.Add(this.m_BtnAddButton);
            this.Controls.Add(this.m_Insert);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "AddInDataBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AddInDataBase";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lbTitle;
        private GUI.ManageInsert m_Insert;
        private System.Windows.Forms.Button m_BtnAddButton;
        private System.Windows.Forms.Label m_lbTitleFirstTB;
    }
}
