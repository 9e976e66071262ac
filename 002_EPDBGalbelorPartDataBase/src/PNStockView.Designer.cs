namespace EPDB_GalbelorPartDataBase
{
    partial class PNStockView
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
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_PanelBtnSelect = new System.Windows.Forms.Panel();
            this.m_lbStock = new System.Windows.Forms.Label();
            this.m_SqlListStock = new GUI.SqlList();
            this.m_lbInPrep = new System.Windows.Forms.Label();
            this.m_SqlListInPrep = new GUI.SqlList();
            this.m_lbPotRet = new System.Windows.Forms.Label();
            this.m_SqlListPotRet = new GUI.SqlList();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitlePN
            // 
            this.m_lbTitlePN.AutoSize = true;
            this.m_lbTitlePN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePN.Location = new System.Drawing.Point(520, 15);
            this.m_lbTitlePN.Name = "m_lbTitlePN";
            this.m_lbTitlePN.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitlePN.TabIndex = 1;
            this.m_lbTitlePN.Text = "Not Inizialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(340, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(174, 32);
            this.m_lbTitle.TabIndex = 0;
            this.m_lbTitle.Text = "PN STOCK :";
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_CasePicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(864, 0);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(100, 100);
            this.m_CasePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_CasePicture.TabIndex = 2;
            this.m_CasePicture.TabStop = false;
            // 
            // m_PanelBtnSelect
            // 
            this.m_PanelBtnSelect.Location = new System.Drawing.Point(744, 100);
            this.m_PanelBtnSelect.Name = "m_PanelBtnSelect";
            this.m_PanelBtnSelect.Size = new System.Drawing.Size(220, 70);
            this.m_PanelBtnSelect.TabIndex = 3;
            // 
            // m_lbStock
            // 
            this.m_lbStock.AutoSize = true;
            this.m_lbStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStock.Location = new System.Drawing.Point(0, 170);
            this.m_lbStock.Name = "m_lbStock";
            this.m_lbStock.Size = new System.Drawing.Size(105, 13);
            this.m_lbStock.TabIndex = 4;
            this.m_lbStock.Text = "Stock locations :";
            // 
            // m_SqlListStock
            // 
            this.m_SqlListStock.Location = new System.Drawing.Point(0, 186);
            this.m_SqlListStock.m_RowSelection = true;
            this.m_SqlListStock.Name = "m_SqlListStock";
            this.m_SqlListStock.Size = new System.Drawing.Size(964, 200);
            this.m_SqlListStock.TabIndex = 5;
            // 
            // m_lbInPrep
            // 
            this.m_lbInPrep.AutoSize = true;
            this.m_lbInPrep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInPrep.Location = new System.Drawing.Point(0, 386);
            this.m_lbInPrep.Name = "m_lbInPrep";
            this.m_lbInPrep.Size = new System.Drawing.Size(102, 13);
            this.m_lbInPrep.TabIndex = 6;
            this.m_lbInPrep.Text = "In preparation :";
            // 
            // m_SqlListInPrep
            // 
            this.m_SqlListInPrep.Location = new System.Drawing.Point(0, 402);
            this.m_SqlListInPrep.Name = "m_SqlListInPrep";
            this.m_SqlListInPrep.Size = new System.Drawing.Size(964, 150);
            this.m_SqlListInPrep.TabIndex = 7;
            // 
            // m_lbPotRet
            // 
            this.m_lbPotRet.AutoSize = true;
            this.m_lbPotRet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPotRet.Location = new System.Drawing.Point(0, 552);
            this.m_lbPotRet.Name = "m_lbPotRet";
            this.m_lbPotRet.Size = new System.Drawing.Size(196, 13);
            this.m_lbPotRet.TabIndex = 8;
            this.m_lbPotRet.Text = "Potential return from manufacturer :";
            // 
            // m_SqlListPotRet
            // 
            this.m_SqlListPotRet.Location = new System.Drawing.Point(0, 568);
            this.m_SqlListPotRet.Name = "m_SqlListPotRet";
            this.m_SqlListPotRet.Size = new System.Drawing.Size(964, 150);
            this.m_SqlListPotRet.TabIndex = 9;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(0, 718);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(600, 40);
            this.m_PanelBtnBottom.TabIndex = 10;
            // 
            // PNStockView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1000, 780);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_SqlListPotRet);
            this.Controls.Add(this.m_lbPotRet);
            this.Controls.Add(this.m_SqlListInPrep);
            this.Controls.Add(this.m_lbInPrep);
            this.Controls.Add(this.m_SqlListStock);
            this.Controls.Add(this.m_lbStock);
            this.Controls.Add(this.m_PanelBtnSelect);
            this.Controls.Add(this.m_CasePicture);
            this.Controls.Add(this.m_lbTitlePN);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "PNStockView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PNStockView";
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lbTitlePN;
        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.PictureBox m_CasePicture;
        private System.Windows.Forms.Panel m_PanelBtnSelect;
        private System.Windows.Forms.Label m_lbStock;
        private GUI.SqlList m_SqlListStock;
        private System.Windows.Forms.Label m_lbInPrep;
        private GUI.SqlList m_SqlListInPrep;
        private System.Windows.Forms.Label m_lbPotRet;
        private GUI.SqlList m_SqlListPotRet;
        private System.Windows.Forms.Panel m_PanelBtnBottom;
    }
}
