using GUI;
using System.Windows.Forms;
using System.Drawing;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    partial class MPNDetails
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
            this.m_lbTitleMPN = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_PanelInfo = new System.Windows.Forms.Panel();
            this.m_lbPurchQualStatus = new System.Windows.Forms.Label();
            this.m_lbPurchQualStatusState = new System.Windows.Forms.Label();
            this.m_lbMPN = new System.Windows.Forms.Label();
            this.m_lbMPNState = new System.Windows.Forms.Label();
            this.m_lbManufacturerState = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_lbManufacturer = new System.Windows.Forms.Label();
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_PanelBtnTools = new System.Windows.Forms.Panel();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_SqlListMPN = new GUI.SmartSqlList();
            this.m_PanelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitleMPN
            // 
            this.m_lbTitleMPN.AutoSize = true;
            this.m_lbTitleMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleMPN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitleMPN.Location = new System.Drawing.Point(505, 15);
            this.m_lbTitleMPN.Name = "m_lbTitleMPN";
            this.m_lbTitleMPN.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitleMPN.TabIndex = 5;
            this.m_lbTitleMPN.Text = "Not Inizialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(402, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(97, 32);
            this.m_lbTitle.TabIndex = 4;
            this.m_lbTitle.Text = "MPN :";
            // 
            // m_PanelInfo
            // 
            this.m_PanelInfo.Controls.Add(this.m_lbPurchQualStatus);
            this.m_PanelInfo.Controls.Add(this.m_lbPurchQualStatusState);
            this.m_PanelInfo.Controls.Add(this.m_lbMPN);
            this.m_PanelInfo.Controls.Add(this.m_lbMPNState);
            this.m_PanelInfo.Controls.Add(this.m_lbManufacturerState);
            this.m_PanelInfo.Controls.Add(this.label3);
            this.m_PanelInfo.Controls.Add(this.m_lbManufacturer);
            this.m_PanelInfo.Location = new System.Drawing.Point(2, 108);
            this.m_PanelInfo.Name = "m_PanelInfo";
            this.m_PanelInfo.Size = new System.Drawing.Size(409, 105);
            this.m_PanelInfo.TabIndex = 6;
            // 
            // m_lbPurchQualStatus
            // 
            this.m_lbPurchQualStatus.AutoSize = true;
            this.m_lbPurchQualStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPurchQualStatus.Location = new System.Drawing.Point(3, 77);
            this.m_lbPurchQualStatus.Name = "m_lbPurchQualStatus";
            this.m_lbPurchQualStatus.Size = new System.Drawing.Size(186, 13);
            this.m_lbPurchQualStatus.TabIndex = 9;
            this.m_lbPurchQualStatus.Text = "Purchasing and Quality Status :";
            // 
            // m_lbPurchQualStatusState
            // 
            this.m_lbPurchQualStatusState.AutoSize = true;
            this.m_lbPurchQualStatusState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPurchQualStatusState.Location = new System.Drawing.Point(195, 77);
            this.m_lbPurchQualStatusState.Name = "m_lbPurchQualStatusState";
            this.m_lbPurchQualStatusState.Size = new System.Drawing.Size(86, 13);
            this.m_lbPurchQualStatusState.TabIndex = 8;
            this.m_lbPurchQualStatusState.Text = "Not inizialized";
            // 
            // m_lbMPN
            // 
            this.m_lbMPN.AutoSize = true;
            this.m_lbMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbMPN.Location = new System.Drawing.Point(25, 43);
            this.m_lbMPN.Name = "m_lbMPN";
            this.m_lbMPN.Size = new System.Drawing.Size(164, 13);
            this.m_lbMPN.TabIndex = 7;
            this.m_lbMPN.Text = "Manufacturer Part Number :";
            // 
            // m_lbMPNState
            // 
            this.m_lbMPNState.AutoSize = true;
            this.m_lbMPNState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbMPNState.Location = new System.Drawing.Point(195, 43);
            this.m_lbMPNState.Name = "m_lbMPNState";
            this.m_lbMPNState.Size = new System.Drawing.Size(86, 13);
            this.m_lbMPNState.TabIndex = 6;
            this.m_lbMPNState.Text = "Not inizialized";
            // 
            // m_lbManufacturerState
            // 
            this.m_lbManufacturerState.AutoSize = true;
            this.m_lbManufacturerState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbManufacturerState.Location = new System.Drawing.Point(195, 13);
            this.m_lbManufacturerState.Name = "m_lbManufacturerState";
            this.m_lbManufacturerState.Size = new System.Drawing.Size(86, 13);
            this.m_lbManufacturerState.TabIndex = 5;
            this.m_lbManufacturerState.Text = "Not inizialized";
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
            // m_lbManufacturer
            // 
            this.m_lbManufacturer.AutoSize = true;
            this.m_lbManufacturer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbManufacturer.Location = new System.Drawing.Point(99, 13);
            this.m_lbManufacturer.Name = "m_lbManufacturer";
            this.m_lbManufacturer.Size = new System.Drawing.Size(90, 13);
            this.m_lbManufacturer.TabIndex = 5;
            this.m_lbManufacturer.Text = "Manufacturer :";
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_CasePicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(905, 7);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(100, 100);
            this.m_CasePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_CasePicture.TabIndex = 10;
            this.m_CasePicture.TabStop = false;
            // 
            // m_PanelBtnTools
            // 
            this.m_PanelBtnTools.Location = new System.Drawing.Point(792, 113);
            this.m_PanelBtnTools.Name = "m_PanelBtnTools";
            this.m_PanelBtnTools.Size = new System.Drawing.Size(200, 100);
            this.m_PanelBtnTools.TabIndex = 11;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(18, 462);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(974, 54);
            this.m_PanelBtnBottom.TabIndex = 13;
            // 
            // m_SqlListMPN
            // 
            this.m_SqlListMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListMPN.Location = new System.Drawing.Point(18, 220);
            this.m_SqlListMPN.m_RowSelection = true;
            this.m_SqlListMPN.m_strDesc = "Total";
            this.m_SqlListMPN.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListMPN.Name = "m_SqlListMPN";
            this.m_SqlListMPN.Size = new System.Drawing.Size(974, 235);
            this.m_SqlListMPN.TabIndex = 14;
            // 
            // MPNDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1017, 528);
            this.Controls.Add(this.m_SqlListMPN);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_PanelBtnTools);
            this.Controls.Add(this.m_CasePicture);
            this.Controls.Add(this.m_PanelInfo);
            this.Controls.Add(this.m_lbTitleMPN);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "MPNDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MPNDetails";
            this.m_PanelInfo.ResumeLayout(false);
            this.m_PanelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public GUI.SmartSqlList m_SqlListMPN;
        private Label m_lbTitleMPN;
        private Label m_lbTitle;
        private Panel m_PanelInfo;
        private Label m_lbPurchQualStatus;
        private Label m_lbPurchQualStatusState;
        private Label m_lbMPN;
        private Label m_lbMPNState;
        private Label m_lbManufacturerState;
        private Label label3;
        private Label m_lbManufacturer;
        private PictureBox m_CasePicture;

        private Panel m_PanelBtnTools;
        private Panel m_PanelBtnBottom;
    }
}
