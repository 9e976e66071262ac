namespace EPDB_GalbelorPartDataBase
{
    partial class SearchPNinPCBA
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
            this.m_lbTitlePN = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_PanelBtnSelect = new System.Windows.Forms.Panel();
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_SmartSqlList = new GUI.SmartSqlList();
            this.m_InfoCase = new GUI.InfoCase();
            this.m_PanelBottomBtn = new System.Windows.Forms.Panel();
            this.m_FilterPCB = new GUI.ManageFilter();
            this.m_lbInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitlePN
            // 
            this.m_lbTitlePN.AutoSize = true;
            this.m_lbTitlePN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePN.Location = new System.Drawing.Point(685, 15);
            this.m_lbTitlePN.Name = "m_lbTitlePN";
            this.m_lbTitlePN.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitlePN.TabIndex = 5;
            this.m_lbTitlePN.Text = "Not Inizialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(474, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(210, 32);
            this.m_lbTitle.TabIndex = 4;
            this.m_lbTitle.Text = "PN in PCBAs :";
            // 
            // m_PanelBtnSelect
            // 
            this.m_PanelBtnSelect.Location = new System.Drawing.Point(762, 149);
            this.m_PanelBtnSelect.Name = "m_PanelBtnSelect";
            this.m_PanelBtnSelect.Size = new System.Drawing.Size(308, 100);
            this.m_PanelBtnSelect.TabIndex = 8;
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(892, 15);
            this.m_CasePicture.Margin = new System.Windows.Forms.Padding(0);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(123, 101);
            this.m_CasePicture.TabIndex = 9;
            this.m_CasePicture.TabStop = false;
            // 
            // m_SmartSqlList
            // 
            this.m_SmartSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SmartSqlList.Location = new System.Drawing.Point(12, 149);
            this.m_SmartSqlList.m_RowSelection = true;
            this.m_SmartSqlList.m_strDesc = "Total";
            this.m_SmartSqlList.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SmartSqlList.Name = "m_SmartSqlList";
            this.m_SmartSqlList.Size = new System.Drawing.Size(606, 300);
            this.m_SmartSqlList.TabIndex = 7;
            // 
            // m_InfoCase
            // 
            this.m_InfoCase.Location = new System.Drawing.Point(12, 66);
            this.m_InfoCase.Name = "m_InfoCase";
            this.m_InfoCase.Size = new System.Drawing.Size(246, 90);
            this.m_InfoCase.TabIndex = 6;
            // 
            // m_PanelBottomBtn
            // 
            this.m_PanelBottomBtn.Location = new System.Drawing.Point(12, 455);
            this.m_PanelBottomBtn.Name = "m_PanelBottomBtn";
            this.m_PanelBottomBtn.Size = new System.Drawing.Size(101, 131);
            this.m_PanelBottomBtn.TabIndex = 10;
            // 
            // m_FilterPCB
            // 
            this.m_FilterPCB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FilterPCB.Location = new System.Drawing.Point(119, 484);
            this.m_FilterPCB.Name = "m_FilterPCB";
            this.m_FilterPCB.Size = new System.Drawing.Size(499, 131);
            this.m_FilterPCB.TabIndex = 11;
            // 
            // m_lbInfo
            // 
            this.m_lbInfo.AutoSize = true;
            this.m_lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInfo.Location = new System.Drawing.Point(119, 455);
            this.m_lbInfo.Name = "m_lbInfo";
            this.m_lbInfo.Size = new System.Drawing.Size(416, 26);
            this.m_lbInfo.TabIndex = 12;
            this.m_lbInfo.Text = "When you make a reasearch with the filter, it will erase the current restriction " +
    "on the PN\r\nYou can come back to the previous PN restriction with the button sear" +
    "ch back PN\r\n";
            // 
            // SearchInPCBA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1077, 818);
            this.Controls.Add(this.m_lbInfo);
            this.Controls.Add(this.m_FilterPCB);
            this.Controls.Add(this.m_PanelBottomBtn);
            this.Controls.Add(this.m_CasePicture);
            this.Controls.Add(this.m_PanelBtnSelect);
            this.Controls.Add(this.m_SmartSqlList);
            this.Controls.Add(this.m_InfoCase);
            this.Controls.Add(this.m_lbTitlePN);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "SearchInPCBA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SearchInPCBA";
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label m_lbTitlePN;
        private System.Windows.Forms.Label m_lbTitle;
        private GUI.InfoCase m_InfoCase;
        public GUI.SmartSqlList m_SmartSqlList;
        private System.Windows.Forms.Panel m_PanelBtnSelect;
        private System.Windows.Forms.PictureBox m_CasePicture;
        private System.Windows.Forms.Panel m_PanelBottomBtn;
        private GUI.ManageFilter m_FilterPCB;
        private System.Windows.Forms.Label m_lbInfo;
    }
}
