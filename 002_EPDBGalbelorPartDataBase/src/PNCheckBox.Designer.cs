namespace EPDB_GalbelorPartDataBase
{
    partial class PNCheckBox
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
            this.m_lbDescPN = new System.Windows.Forms.Label();
            this.m_lbPN = new System.Windows.Forms.Label();
            this.m_lbDescMFGorder = new System.Windows.Forms.Label();
            this.m_lbMFGorder = new System.Windows.Forms.Label();
            this.m_lbDescDN = new System.Windows.Forms.Label();
            this.m_lbDN = new System.Windows.Forms.Label();
            this.m_lbDescQtyRequired = new System.Windows.Forms.Label();
            this.m_lbQtyRequired = new System.Windows.Forms.Label();
            this.m_lbDescQtyPrep = new System.Windows.Forms.Label();
            this.m_lbQtyPrep = new System.Windows.Forms.Label();
            this.m_lbDescQty = new System.Windows.Forms.Label();
            this.m_TBQty = new GUI.IntTextBox();
            this.m_PanelBtnTextBox = new System.Windows.Forms.Panel();
            this.m_PanelBtnRight = new System.Windows.Forms.Panel();
            this.m_lbDescSqlList = new System.Windows.Forms.Label();
            this.m_SqlListStock = new GUI.SqlList();
            this.SuspendLayout();
            // 
            // m_lbDescPN
            // 
            this.m_lbDescPN.AutoSize = true;
            this.m_lbDescPN.Location = new System.Drawing.Point(12, 12);
            this.m_lbDescPN.Name = "m_lbDescPN";
            this.m_lbDescPN.Size = new System.Drawing.Size(72, 13);
            this.m_lbDescPN.TabIndex = 0;
            this.m_lbDescPN.Text = "Part Number :";
            // 
            // m_lbPN
            // 
            this.m_lbPN.AutoSize = true;
            this.m_lbPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPN.Location = new System.Drawing.Point(200, 12);
            this.m_lbPN.Name = "m_lbPN";
            this.m_lbPN.Size = new System.Drawing.Size(71, 13);
            this.m_lbPN.TabIndex = 1;
            this.m_lbPN.Text = "Not inizialed";
            // 
            // m_lbDescMFGorder
            // 
            this.m_lbDescMFGorder.AutoSize = true;
            this.m_lbDescMFGorder.Location = new System.Drawing.Point(12, 30);
            this.m_lbDescMFGorder.Name = "m_lbDescMFGorder";
            this.m_lbDescMFGorder.Size = new System.Drawing.Size(66, 13);
            this.m_lbDescMFGorder.TabIndex = 2;
            this.m_lbDescMFGorder.Text = "MFG order : ";
            // 
            // m_lbMFGorder
            // 
            this.m_lbMFGorder.AutoSize = true;
            this.m_lbMFGorder.Location = new System.Drawing.Point(200, 30);
            this.m_lbMFGorder.Name = "m_lbMFGorder";
            this.m_lbMFGorder.Size = new System.Drawing.Size(64, 13);
            this.m_lbMFGorder.TabIndex = 3;
            this.m_lbMFGorder.Text = "Not inizialed";
            // 
            // m_lbDescDN
            // 
            this.m_lbDescDN.AutoSize = true;
            this.m_lbDescDN.Location = new System.Drawing.Point(12, 48);
            this.m_lbDescDN.Name = "m_lbDescDN";
            this.m_lbDescDN.Size = new System.Drawing.Size(32, 13);
            this.m_lbDescDN.TabIndex = 4;
            this.m_lbDescDN.Text = "DN : ";
            // 
            // m_lbDN
            // 
            this.m_lbDN.AutoSize = true;
            this.m_lbDN.Location = new System.Drawing.Point(200, 48);
            this.m_lbDN.Name = "m_lbDN";
            this.m_lbDN.Size = new System.Drawing.Size(64, 13);
            this.m_lbDN.TabIndex = 5;
            this.m_lbDN.Text = "Not inizialed";
            // 
            // m_lbDescQtyRequired
            // 
            this.m_lbDescQtyRequired.AutoSize = true;
            this.m_lbDescQtyRequired.Location = new System.Drawing.Point(12, 66);
            this.m_lbDescQtyRequired.Name = "m_lbDescQtyRequired";
            this.m_lbDescQtyRequired.Size = new System.Drawing.Size(143, 13);
            this.m_lbDescQtyRequired.TabIndex = 6;
            this.m_lbDescQtyRequired.Text = "Quantity still required (order) :";
            // 
            // m_lbQtyRequired
            // 
            this.m_lbQtyRequired.AutoSize = true;
            this.m_lbQtyRequired.Location = new System.Drawing.Point(200, 66);
            this.m_lbQtyRequired.Name = "m_lbQtyRequired";
            this.m_lbQtyRequired.Size = new System.Drawing.Size(13, 13);
            this.m_lbQtyRequired.TabIndex = 7;
            this.m_lbQtyRequired.Text = "0";
            // 
            // m_lbDescQtyPrep
            // 
            this.m_lbDescQtyPrep.AutoSize = true;
            this.m_lbDescQtyPrep.Location = new System.Drawing.Point(12, 84);
            this.m_lbDescQtyPrep.Name = "m_lbDescQtyPrep";
            this.m_lbDescQtyPrep.Size = new System.Drawing.Size(135, 13);
            this.m_lbDescQtyPrep.TabIndex = 8;
            this.m_lbDescQtyPrep.Text = "Quantity in this preparation :";
            // 
            // m_lbQtyPrep
            // 
            this.m_lbQtyPrep.AutoSize = true;
            this.m_lbQtyPrep.Location = new System.Drawing.Point(200, 84);
            this.m_lbQtyPrep.Name = "m_lbQtyPrep";
            this.m_lbQtyPrep.Size = new System.Drawing.Size(13, 13);
            this.m_lbQtyPrep.TabIndex = 9;
            this.m_lbQtyPrep.Text = "0";
            // 
            // m_lbDescQty
            // 
            this.m_lbDescQty.AutoSize = true;
            this.m_lbDescQty.Location = new System.Drawing.Point(12, 107);
            this.m_lbDescQty.Name = "m_lbDescQty";
            this.m_lbDescQty.Size = new System.Drawing.Size(170, 13);
            this.m_lbDescQty.TabIndex = 10;
            this.m_lbDescQty.Text = "Quantity prepared from the location :";
            // 
            // m_TBQty
            // 
            this.m_TBQty.Location = new System.Drawing.Point(200, 104);
            this.m_TBQty.m_iValue = 0;
            this.m_TBQty.Name = "m_TBQty";
            this.m_TBQty.Size = new System.Drawing.Size(59, 20);
            this.m_TBQty.TabIndex = 11;
            // 
            // m_PanelBtnTextBox
            // 
            this.m_PanelBtnTextBox.Location = new System.Drawing.Point(259, 99);
            this.m_PanelBtnTextBox.Name = "m_PanelBtnTextBox";
            this.m_PanelBtnTextBox.Size = new System.Drawing.Size(225, 25);
            this.m_PanelBtnTextBox.TabIndex = 12;
            // 
            // m_PanelBtnRight
            // 
            this.m_PanelBtnRight.Location = new System.Drawing.Point(400, 3);
            this.m_PanelBtnRight.Name = "m_PanelBtnRight";
            this.m_PanelBtnRight.Size = new System.Drawing.Size(190, 96);
            this.m_PanelBtnRight.TabIndex = 13;
            // 
            // m_lbDescSqlList
            // 
            this.m_lbDescSqlList.AutoSize = true;
            this.m_lbDescSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbDescSqlList.Location = new System.Drawing.Point(4, 132);
            this.m_lbDescSqlList.Name = "m_lbDescSqlList";
            this.m_lbDescSqlList.Size = new System.Drawing.Size(48, 13);
            this.m_lbDescSqlList.TabIndex = 14;
            this.m_lbDescSqlList.Text = "Stock :";
            // 
            // m_SqlListStock
            // 
            this.m_SqlListStock.Location = new System.Drawing.Point(7, 148);
            this.m_SqlListStock.m_RowSelection = true;
            this.m_SqlListStock.Name = "m_SqlListStock";
            this.m_SqlListStock.Size = new System.Drawing.Size(583, 100);
            this.m_SqlListStock.TabIndex = 15;
            // 
            // PNCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 255);
            this.Controls.Add(this.m_SqlListStock);
            this.Controls.Add(this.m_lbDescSqlList);
            this.Controls.Add(this.m_PanelBtnRight);
            this.Controls.Add(this.m_PanelBtnTextBox);
            this.Controls.Add(this.m_TBQty);
            this.Controls.Add(this.m_lbDescQty);
            this.Controls.Add(this.m_lbQtyPrep);
            this.Controls.Add(this.m_lbDescQtyPrep);
            this.Controls.Add(this.m_lbQtyRequired);
            this.Controls.Add(this.m_lbDescQtyRequired);
            this.Controls.Add(this.m_lbDN);
            this.Controls.Add(this.m_lbDescDN);
            this.Controls.Add(this.m_lbMFGorder);
            this.Controls.Add(this.m_lbDescMFGorder);
            this.Controls.Add(this.m_lbPN);
            this.Controls.Add(this.m_lbDescPN);
            this.Name = "PNCheckBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PNCheckBox";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lbDescPN;
        private System.Windows.Forms.Label m_lbPN;
        private System.Windows.Forms.Label m_lbDescMFGorder;
        private System.Windows.Forms.Label m_lbMFGorder;
        private System.Windows.Forms.Label m_lbDescDN;
        private System.Windows.Forms.Label m_lbDN;
        private System.Windows.Forms.Label m_lbDescQtyRequired;
        private System.Windows.Forms.Label m_lbQtyRequired;
        private System.Windows.Forms.Label m_lbDescQtyPrep;
        private System.Windows.Forms.Label m_lbQtyPrep;
        private System.Windows.Forms.Label m_lbDescQty;
        private GUI.IntTextBox m_TBQty;
        private System.Windows.Forms.Panel m_PanelBtnTextBox;
        private System.Windows.Forms.Panel m_PanelBtnRight;
        private System.Windows.Forms.Label m_lbDescSqlList;
        private GUI.SqlList m_SqlListStock;
    }
}
