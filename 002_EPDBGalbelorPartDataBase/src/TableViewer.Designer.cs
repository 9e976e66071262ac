namespace EPDB_GalbelorPartDataBase
{
    partial class TableViewer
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
            this.m_lbTitleTable = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_SmartSqlList = new GUI.SmartSqlList();
            this.m_Filter = new GUI.ManageFilter();
            this.m_lbInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbTitleTable
            // 
            this.m_lbTitleTable.AutoSize = true;
            this.m_lbTitleTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleTable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitleTable.Location = new System.Drawing.Point(679, 16);
            this.m_lbTitleTable.Name = "m_lbTitleTable";
            this.m_lbTitleTable.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitleTable.TabIndex = 4;
            this.m_lbTitleTable.Text = "Not Inizialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(422, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(251, 32);
            this.m_lbTitle.TabIndex = 3;
            this.m_lbTitle.Text = "TABLE VIEWER :";
            // 
            // m_SmartSqlList
            // 
            this.m_SmartSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SmartSqlList.Location = new System.Drawing.Point(11, 262);
            this.m_SmartSqlList.m_RowSelection = true;
            this.m_SmartSqlList.m_strDesc = "Total";
            this.m_SmartSqlList.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SmartSqlList.Name = "m_SmartSqlList";
            this.m_SmartSqlList.Size = new System.Drawing.Size(1328, 321);
            this.m_SmartSqlList.TabIndex = 1;
            // 
            // m_Filter
            // 
            this.m_Filter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Filter.Location = new System.Drawing.Point(2, 91);
            this.m_Filter.Name = "m_Filter";
            this.m_Filter.Size = new System.Drawing.Size(1337, 164);
            this.m_Filter.TabIndex = 0;
            // 
            // m_lbInfo
            // 
            this.m_lbInfo.AutoSize = true;
            this.m_lbInfo.Location = new System.Drawing.Point(0, 0);
            this.m_lbInfo.Name = "m_lbInfo";
            this.m_lbInfo.Size = new System.Drawing.Size(235, 26);
            this.m_lbInfo.TabIndex = 5;
            this.m_lbInfo.Text = "By default, double click on the list delete the row\r\nand shift double click refre" +
    "sh the list";
            // 
            // TableViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1350, 596);
            this.Controls.Add(this.m_lbInfo);
            this.Controls.Add(this.m_lbTitleTable);
            this.Controls.Add(this.m_lbTitle);
            this.Controls.Add(this.m_SmartSqlList);
            this.Controls.Add(this.m_Filter);
            this.Name = "TableViewer";
            this.Text = "TableViewer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label m_lbTitleTable;
        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.Label m_lbInfo;
    }
}
