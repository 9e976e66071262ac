namespace EPDB_GalbelorPartDataBase
{
    partial class PCBADetails
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lbTitlePCBA = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_lbTitleSqlListPCBA = new System.Windows.Forms.Label();
            this.m_PanelBtnTitle = new System.Windows.Forms.Panel();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_SqlListBOM = new GUI.SmartSqlList();
            this.m_FilterBOM = new GUI.ManageFilter();
            this.m_SqlListPCBA = new GUI.SqlList();
            this.SuspendLayout();
            // 
            // m_lbTitlePCBA
            // 
            this.m_lbTitlePCBA.AutoSize = true;
            this.m_lbTitlePCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePCBA.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
            this.m_lbTitlePCBA.Location = new System.Drawing.Point(645, 20);
            this.m_lbTitlePCBA.Name = "m_lbTitlePCBA";
            this.m_lbTitlePCBA.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitlePCBA.TabIndex = 5;
            this.m_lbTitlePCBA.Text = "Not Inizialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.m_lbTitle.Location = new System.Drawing.Point(394, 13);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(245, 32);
            this.m_lbTitle.TabIndex = 4;
            this.m_lbTitle.Text = "PCBA DETAILS :";
            // 
            // m_lbTitleSqlListPCBA
            // 
            this.m_lbTitleSqlListPCBA.AutoSize = true;
            this.m_lbTitleSqlListPCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListPCBA.Location = new System.Drawing.Point(12, 65);
            this.m_lbTitleSqlListPCBA.Name = "m_lbTitleSqlListPCBA";
            this.m_lbTitleSqlListPCBA.Size = new System.Drawing.Size(113, 17);
            this.m_lbTitleSqlListPCBA.TabIndex = 7;
            this.m_lbTitleSqlListPCBA.Text = "PCBA Details :";
            // 
            // m_PanelBtnTitle
            // 
            this.m_PanelBtnTitle.Location = new System.Drawing.Point(990, 3);
            this.m_PanelBtnTitle.Name = "m_PanelBtnTitle";
            this.m_PanelBtnTitle.Size = new System.Drawing.Size(200, 100);
            this.m_PanelBtnTitle.TabIndex = 10;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(15, 651);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(1046, 100);
            this.m_PanelBtnBottom.TabIndex = 11;
            // 
            // m_SqlListBOM
            // 
            this.m_SqlListBOM.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListBOM.Location = new System.Drawing.Point(15, 281);
            this.m_SqlListBOM.m_RowSelection = true;
            this.m_SqlListBOM.m_strDesc = "Total";
            this.m_SqlListBOM.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListBOM.Name = "m_SqlListBOM";
            this.m_SqlListBOM.Size = new System.Drawing.Size(1212, 416);
            this.m_SqlListBOM.TabIndex = 9;
            // 
            // m_FilterBOM
            // 
            this.m_FilterBOM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FilterBOM.Location = new System.Drawing.Point(15, 157);
            this.m_FilterBOM.Name = "m_FilterBOM";
            this.m_FilterBOM.Size = new System.Drawing.Size(712, 118);
            this.m_FilterBOM.TabIndex = 8;
            // 
            // m_SqlListPCBA
            // 
            this.m_SqlListPCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPCBA.Location = new System.Drawing.Point(15, 85);
            this.m_SqlListPCBA.m_RowSelection = true;
            this.m_SqlListPCBA.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPCBA.Name = "m_SqlListPCBA";
            this.m_SqlListPCBA.Size = new System.Drawing.Size(1144, 56);
            this.m_SqlListPCBA.TabIndex = 6;
            // 
            // PCBADetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1204, 893);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_PanelBtnTitle);
            this.Controls.Add(this.m_SqlListBOM);
            this.Controls.Add(this.m_FilterBOM);
            this.Controls.Add(this.m_lbTitleSqlListPCBA);
            this.Controls.Add(this.m_SqlListPCBA);
            this.Controls.Add(this.m_lbTitlePCBA);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "PCBADetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PCBADetails";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label m_lbTitlePCBA;
        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.Label m_lbTitleSqlListPCBA;
        private GUI.SqlList m_SqlListPCBA;
        private GUI.ManageFilter m_FilterBOM;
        public GUI.SmartSqlList m_SqlListBOM;
        private System.Windows.Forms.Panel m_PanelBtnTitle;
        private System.Windows.Forms.Panel m_PanelBtnBottom;
    }
}
