namespace EPDB_GalbelorPartDataBase
{
    partial class PNDetails
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_lbTitleSqlListPN = new System.Windows.Forms.Label();
            this.m_lbTitlePN = new System.Windows.Forms.Label();
            this.m_PanelInfo = new System.Windows.Forms.Panel();
            this.m_lbECADStatus = new System.Windows.Forms.Label();
            this.m_lbECADStatusState = new System.Windows.Forms.Label();
            this.m_lbMultiSourceStatusState = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_lbMultiSourceStatus = new System.Windows.Forms.Label();
            this.m_GBStockInfo = new System.Windows.Forms.GroupBox();
            this.m_PanelBtnStock = new System.Windows.Forms.Panel();
            this.m_lbPotReturnStateRecord = new System.Windows.Forms.Label();
            this.m_lbInPrepStateRecord = new System.Windows.Forms.Label();
            this.m_lbStockStateRecord = new System.Windows.Forms.Label();
            this.m_lbPotReturnState = new System.Windows.Forms.Label();
            this.m_lbInPrepState = new System.Windows.Forms.Label();
            this.m_lbInPrep = new System.Windows.Forms.Label();
            this.m_lbPotReturn = new System.Windows.Forms.Label();
            this.m_lbStockState = new System.Windows.Forms.Label();
            this.m_lbStock = new System.Windows.Forms.Label();
            this.m_PanelBtnTools = new System.Windows.Forms.Panel();
            this.m_PanelBtnLastTools = new System.Windows.Forms.Panel();
            this.m_SqlListPN = new GUI.SqlList();
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_lbTitleSqlListMPN = new System.Windows.Forms.Label();
            this.m_SqlListMPN = new GUI.SqlList();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_PanelInfo.SuspendLayout();
            this.m_GBStockInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(540, 13);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(205, 32);
            this.m_lbTitle.TabIndex = 1;
            this.m_lbTitle.Text = "PN DETAILS :";
            // 
            // m_lbTitleSqlListPN
            // 
            this.m_lbTitleSqlListPN.AutoSize = true;
            this.m_lbTitleSqlListPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListPN.Location = new System.Drawing.Point(32, 44);
            this.m_lbTitleSqlListPN.Name = "m_lbTitleSqlListPN";
            this.m_lbTitleSqlListPN.Size = new System.Drawing.Size(94, 17);
            this.m_lbTitleSqlListPN.TabIndex = 2;
            this.m_lbTitleSqlListPN.Text = "PN Details :";
            // 
            // m_lbTitlePN
            // 
            this.m_lbTitlePN.AutoSize = true;
            this.m_lbTitlePN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePN.Location = new System.Drawing.Point(751, 19);
            this.m_lbTitlePN.Name = "m_lbTitlePN";
            this.m_lbTitlePN.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitlePN.TabIndex = 3;
            this.m_lbTitlePN.Text = "Not Inizialized";
            // 
            // m_PanelInfo
            // 
            this.m_PanelInfo.Controls.Add(this.m_lbECADStatus);
            this.m_PanelInfo.Controls.Add(this.m_lbECADStatusState);
            this.m_PanelInfo.Controls.Add(this.m_lbMultiSourceStatusState);
            this.m_PanelInfo.Controls.Add(this.label3);
            this.m_PanelInfo.Controls.Add(this.m_lbMultiSourceStatus);
            this.m_PanelInfo.Location = new System.Drawing.Point(35, 155);
            this.m_PanelInfo.Name = "m_PanelInfo";
            this.m_PanelInfo.Size = new System.Drawing.Size(238, 70);
            this.m_PanelInfo.TabIndex = 4;
            // 
            // m_lbECADStatus
            // 
            this.m_lbECADStatus.AutoSize = true;
            this.m_lbECADStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbECADStatus.Location = new System.Drawing.Point(3, 43);
            this.m_lbECADStatus.Name = "m_lbECADStatus";
            this.m_lbECADStatus.Size = new System.Drawing.Size(88, 13);
            this.m_lbECADStatus.TabIndex = 7;
            this.m_lbECADStatus.Text = "ECAD Status :";
            // 
            // m_lbECADStatusState
            // 
            this.m_lbECADStatusState.AutoSize = true;
            this.m_lbECADStatusState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbECADStatusState.Location = new System.Drawing.Point(92, 43);
            this.m_lbECADStatusState.Name = "m_lbECADStatusState";
            this.m_lbECADStatusState.Size = new System.Drawing.Size(86, 13);
            this.m_lbECADStatusState.TabIndex = 6;
            this.m_lbECADStatusState.Text = "Not inizialized";
            // 
            // m_lbMultiSourceStatusState
            // 
            this.m_lbMultiSourceStatusState.AutoSize = true;
            this.m_lbMultiSourceStatusState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbMultiSourceStatusState.Location = new System.Drawing.Point(139, 13);
            this.m_lbMultiSourceStatusState.Name = "m_lbMultiSourceStatusState";
            this.m_lbMultiSourceStatusState.Size = new System.Drawing.Size(86, 13);
            this.m_lbMultiSourceStatusState.TabIndex = 5;
            this.m_lbMultiSourceStatusState.Text = "Not inizialized";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-296, -10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "label1";
            // 
            // m_lbMultiSourceStatus
            // 
            this.m_lbMultiSourceStatus.AutoSize = true;
            this.m_lbMultiSourceStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbMultiSourceStatus.Location = new System.Drawing.Point(3, 13);
            this.m_lbMultiSourceStatus.Name = "m_lbMultiSourceStatus";
            this.m_lbMultiSourceStatus.Size = new System.Drawing.Size(130, 13);
            this.m_lbMultiSourceStatus.TabIndex = 5;
            this.m_lbMultiSourceStatus.Text = "Multi-sources Status :";
            // 
            // m_GBStockInfo
            // 
            this.m_GBStockInfo.Controls.Add(this.m_PanelBtnStock);
            this.m_GBStockInfo.Controls.Add(this.m_lbPotReturnStateRecord);
            this.m_GBStockInfo.Controls.Add(this.m_lbInPrepStateRecord);
            this.m_GBStockInfo.Controls.Add(this.m_lbStockStateRecord);
            this.m_GBStockInfo.Controls.Add(this.m_lbPotReturnState);
            this.m_GBStockInfo.Controls.Add(this.m_lbInPrepState);
            this.m_GBStockInfo.Controls.Add(this.m_lbInPrep);
            this.m_GBStockInfo.Controls.Add(this.m_lbPotReturn);
            this.m_GBStockInfo.Controls.Add(this.m_lbStockState);
            this.m_GBStockInfo.Controls.Add(this.m_lbStock);
            this.m_GBStockInfo.Location = new System.Drawing.Point(35, 231);
            this.m_GBStockInfo.Margin = new System.Windows.Forms.Padding(0);
            this.m_GBStockInfo.Name = "m_GBStockInfo";
            this.m_GBStockInfo.Size = new System.Drawing.Size(387, 87);
            this.m_GBStockInfo.TabIndex = 5;
            this.m_GBStockInfo.TabStop = false;
            // 
            // m_PanelBtnStock
            // 
            this.m_PanelBtnStock.Location = new System.Drawing.Point(277, 20);
            this.m_PanelBtnStock.Margin = new System.Windows.Forms.Padding(0);
            this.m_PanelBtnStock.Name = "m_PanelBtnStock";
            this.m_PanelBtnStock.Size = new System.Drawing.Size(85, 32);
            this.m_PanelBtnStock.TabIndex = 17;
            // 
            // m_lbPotReturnStateRecord
            // 
            this.m_lbPotReturnStateRecord.AutoSize = true;
            this.m_lbPotReturnStateRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPotReturnStateRecord.ForeColor = System.Drawing.Color.Green;
            this.m_lbPotReturnStateRecord.Location = new System.Drawing.Point(177, 61);
            this.m_lbPotReturnStateRecord.Name = "m_lbPotReturnStateRecord";
            this.m_lbPotReturnStateRecord.Size = new System.Drawing.Size(86, 13);
            this.m_lbPotReturnStateRecord.TabIndex = 16;
            this.m_lbPotReturnStateRecord.Text = "Not inizialized";
            // 
            // m_lbInPrepStateRecord
            // 
            this.m_lbInPrepStateRecord.AutoSize = true;
            this.m_lbInPrepStateRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInPrepStateRecord.ForeColor = System.Drawing.Color.Green;
            this.m_lbInPrepStateRecord.Location = new System.Drawing.Point(177, 39);
            this.m_lbInPrepStateRecord.Name = "m_lbInPrepStateRecord";
            this.m_lbInPrepStateRecord.Size = new System.Drawing.Size(86, 13);
            this.m_lbInPrepStateRecord.TabIndex = 15;
            this.m_lbInPrepStateRecord.Text = "Not inizialized";
            // 
            // m_lbStockStateRecord
            // 
            this.m_lbStockStateRecord.AutoSize = true;
            this.m_lbStockStateRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockStateRecord.ForeColor = System.Drawing.Color.Green;
            this.m_lbStockStateRecord.Location = new System.Drawing.Point(177, 16);
            this.m_lbStockStateRecord.Name = "m_lbStockStateRecord";
            this.m_lbStockStateRecord.Size = new System.Drawing.Size(86, 13);
            this.m_lbStockStateRecord.TabIndex = 14;
            this.m_lbStockStateRecord.Text = "Not inizialized";
            // 
            // m_lbPotReturnState
            // 
            this.m_lbPotReturnState.AutoSize = true;
            this.m_lbPotReturnState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPotReturnState.Location = new System.Drawing.Point(84, 61);
            this.m_lbPotReturnState.Name = "m_lbPotReturnState";
            this.m_lbPotReturnState.Size = new System.Drawing.Size(86, 13);
            this.m_lbPotReturnState.TabIndex = 12;
            this.m_lbPotReturnState.Text = "Not inizialized";
            // 
            // m_lbInPrepState
            // 
            this.m_lbInPrepState.AutoSize = true;
            this.m_lbInPrepState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInPrepState.Location = new System.Drawing.Point(84, 39);
            this.m_lbInPrepState.Name = "m_lbInPrepState";
            this.m_lbInPrepState.Size = new System.Drawing.Size(86, 13);
            this.m_lbInPrepState.TabIndex = 10;
            this.m_lbInPrepState.Text = "Not inizialized";
            // 
            // m_lbInPrep
            // 
            this.m_lbInPrep.AutoSize = true;
            this.m_lbInPrep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInPrep.Location = new System.Drawing.Point(3, 39);
            this.m_lbInPrep.Name = "m_lbInPrep";
            this.m_lbInPrep.Size = new System.Drawing.Size(59, 13);
            this.m_lbInPrep.TabIndex = 11;
            this.m_lbInPrep.Text = "In prep. :";
            // 
            // m_lbPotReturn
            // 
            this.m_lbPotReturn.AutoSize = true;
            this.m_lbPotReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPotReturn.Location = new System.Drawing.Point(3, 61);
            this.m_lbPotReturn.Name = "m_lbPotReturn";
            this.m_lbPotReturn.Size = new System.Drawing.Size(75, 13);
            this.m_lbPotReturn.TabIndex = 13;
            this.m_lbPotReturn.Text = "Pot. return :";
            // 
            // m_lbStockState
            // 
            this.m_lbStockState.AutoSize = true;
            this.m_lbStockState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockState.Location = new System.Drawing.Point(84, 16);
            this.m_lbStockState.Name = "m_lbStockState";
            this.m_lbStockState.Size = new System.Drawing.Size(86, 13);
            this.m_lbStockState.TabIndex = 8;
            this.m_lbStockState.Text = "Not inizialized";
            // 
            // m_lbStock
            // 
            this.m_lbStock.AutoSize = true;
            this.m_lbStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStock.Location = new System.Drawing.Point(3, 16);
            this.m_lbStock.Name = "m_lbStock";
            this.m_lbStock.Size = new System.Drawing.Size(48, 13);
            this.m_lbStock.TabIndex = 9;
            this.m_lbStock.Text = "Stock :";
            // 
            // m_PanelBtnTools
            // 
            this.m_PanelBtnTools.Location = new System.Drawing.Point(425, 160);
            this.m_PanelBtnTools.Name = "m_PanelBtnTools";
            this.m_PanelBtnTools.Size = new System.Drawing.Size(305, 131);
            this.m_PanelBtnTools.TabIndex = 6;
            // 
            // m_PanelBtnLastTools
            // 
            this.m_PanelBtnLastTools.Location = new System.Drawing.Point(756, 183);
            this.m_PanelBtnLastTools.Name = "m_PanelBtnLastTools";
            this.m_PanelBtnLastTools.Size = new System.Drawing.Size(200, 100);
            this.m_PanelBtnLastTools.TabIndex = 7;
            // 
            // m_SqlListPN
            // 
            this.m_SqlListPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPN.Location = new System.Drawing.Point(35, 64);
            this.m_SqlListPN.m_RowSelection = true;
            this.m_SqlListPN.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPN.Name = "m_SqlListPN";
            this.m_SqlListPN.Size = new System.Drawing.Size(1144, 80);
            this.m_SqlListPN.TabIndex = 0;
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(965, 155);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(214, 143);
            this.m_CasePicture.TabIndex = 8;
            this.m_CasePicture.TabStop = false;
            // 
            // m_lbTitleSqlListMPN
            // 
            this.m_lbTitleSqlListMPN.AutoSize = true;
            this.m_lbTitleSqlListMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListMPN.Location = new System.Drawing.Point(38, 318);
            this.m_lbTitleSqlListMPN.Name = "m_lbTitleSqlListMPN";
            this.m_lbTitleSqlListMPN.Size = new System.Drawing.Size(123, 17);
            this.m_lbTitleSqlListMPN.TabIndex = 10;
            this.m_lbTitleSqlListMPN.Text = "Attached MPNs:";
            // 
            // m_SqlListMPN
            // 
            this.m_SqlListMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListMPN.Location = new System.Drawing.Point(35, 339);
            this.m_SqlListMPN.m_RowSelection = true;
            this.m_SqlListMPN.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListMPN.Name = "m_SqlListMPN";
            this.m_SqlListMPN.Size = new System.Drawing.Size(1144, 250);
            this.m_SqlListMPN.TabIndex = 9;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(35, 596);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(918, 54);
            this.m_PanelBtnBottom.TabIndex = 11;
            // 
            // PNDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1204, 662);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_lbTitleSqlListMPN);
            this.Controls.Add(this.m_SqlListMPN);
            this.Controls.Add(this.m_CasePicture);
            this.Controls.Add(this.m_PanelBtnLastTools);
            this.Controls.Add(this.m_PanelBtnTools);
            this.Controls.Add(this.m_GBStockInfo);
            this.Controls.Add(this.m_PanelInfo);
            this.Controls.Add(this.m_lbTitlePN);
            this.Controls.Add(this.m_lbTitleSqlListPN);
            this.Controls.Add(this.m_lbTitle);
            this.Controls.Add(this.m_SqlListPN);
            this.Name = "PNDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PNDetails";
            this.m_PanelInfo.ResumeLayout(false);
            this.m_PanelInfo.PerformLayout();
            this.m_GBStockInfo.ResumeLayout(false);
            this.m_GBStockInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.Label m_lbTitleSqlListPN;
        private System.Windows.Forms.Label m_lbTitlePN;
        private System.Windows.Forms.Panel m_PanelInfo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label m_lbMultiSourceStatusState;
        private System.Windows.Forms.Label m_lbMultiSourceStatus;
        private System.Windows.Forms.Label m_lbECADStatus;
        private System.Windows.Forms.Label m_lbECADStatusState;
        private System.Windows.Forms.GroupBox m_GBStockInfo;
        private System.Windows.Forms.Label m_lbPotReturnState;
        private System.Windows.Forms.Label m_lbInPrepState;
        private System.Windows.Forms.Label m_lbInPrep;
        private System.Windows.Forms.Label m_lbPotReturn;
        private System.Windows.Forms.Label m_lbStockState;
        private System.Windows.Forms.Label m_lbStock;
        private System.Windows.Forms.Label m_lbPotReturnStateRecord;
        private System.Windows.Forms.Label m_lbInPrepStateRecord;
        private System.Windows.Forms.Label m_lbStockStateRecord;
        private System.Windows.Forms.Panel m_PanelBtnStock;
        private System.Windows.Forms.Panel m_PanelBtnTools;
        private System.Windows.Forms.Panel m_PanelBtnLastTools;
        private System.Windows.Forms.PictureBox m_CasePicture;
        private System.Windows.Forms.Label m_lbTitleSqlListMPN;
        public GUI.SqlList m_SqlListMPN;
        private System.Windows.Forms.Panel m_PanelBtnBottom;
    }
}
