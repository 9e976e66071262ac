namespace EPDB_GalbelorPartDataBase
{
    partial class PNreturnBox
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
            this.m_PanelBtnTextBox = new System.Windows.Forms.Panel();
            this.m_lbDescSqlList = new System.Windows.Forms.Label();
            this.m_lbQtyExpected = new System.Windows.Forms.Label();
            this.m_lbDescRet = new System.Windows.Forms.Label();
            this.m_lbDescQtyExpected = new System.Windows.Forms.Label();
            this.m_SqlListStock = new GUI.SqlList();
            this.m_TBReturned = new GUI.IntTextBox();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_GBBottom = new System.Windows.Forms.GroupBox();
            this.m_PanelBtnGroupBox = new System.Windows.Forms.Panel();
            this.m_CBDN = new System.Windows.Forms.ComboBox();
            this.m_lbMFGorder = new System.Windows.Forms.Label();
            this.m_lbDescSelectedDN = new System.Windows.Forms.Label();
            this.m_lbDescMfgOrder = new System.Windows.Forms.Label();
            this.m_GBBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PanelBtnTextBox
            // 
            this.m_PanelBtnTextBox.Location = new System.Drawing.Point(258, 3);
            this.m_PanelBtnTextBox.Name = "m_PanelBtnTextBox";
            this.m_PanelBtnTextBox.Size = new System.Drawing.Size(127, 81);
            this.m_PanelBtnTextBox.TabIndex = 4;
            // 
            // m_lbDescSqlList
            // 
            this.m_lbDescSqlList.AutoSize = true;
            this.m_lbDescSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbDescSqlList.Location = new System.Drawing.Point(4, 120);
            this.m_lbDescSqlList.Name = "m_lbDescSqlList";
            this.m_lbDescSqlList.Size = new System.Drawing.Size(48, 13);
            this.m_lbDescSqlList.TabIndex = 5;
            this.m_lbDescSqlList.Text = "Stock :";
            // 
            // m_lbQtyExpected
            // 
            this.m_lbQtyExpected.AutoSize = true;
            this.m_lbQtyExpected.Location = new System.Drawing.Point(190, 46);
            this.m_lbQtyExpected.Name = "m_lbQtyExpected";
            this.m_lbQtyExpected.Size = new System.Drawing.Size(13, 13);
            this.m_lbQtyExpected.TabIndex = 1;
            this.m_lbQtyExpected.Text = "0";
            // 
            // m_lbDescRet
            // 
            this.m_lbDescRet.AutoSize = true;
            this.m_lbDescRet.Location = new System.Drawing.Point(12, 69);
            this.m_lbDescRet.Name = "m_lbDescRet";
            this.m_lbDescRet.Size = new System.Drawing.Size(175, 13);
            this.m_lbDescRet.TabIndex = 2;
            this.m_lbDescRet.Text = "Quantity put back into stock/prep. :";
            // 
            // m_lbDescQtyExpected
            // 
            this.m_lbDescQtyExpected.AutoSize = true;
            this.m_lbDescQtyExpected.Location = new System.Drawing.Point(12, 46);
            this.m_lbDescQtyExpected.Name = "m_lbDescQtyExpected";
            this.m_lbDescQtyExpected.Size = new System.Drawing.Size(148, 13);
            this.m_lbDescQtyExpected.TabIndex = 0;
            this.m_lbDescQtyExpected.Text = "Quantity expected from MFR :";
            // 
            // m_SqlListStock
            // 
            this.m_SqlListStock.Location = new System.Drawing.Point(7, 136);
            this.m_SqlListStock.m_RowSelection = true;
            this.m_SqlListStock.Name = "m_SqlListStock";
            this.m_SqlListStock.Size = new System.Drawing.Size(612, 100);
            this.m_SqlListStock.TabIndex = 6;
            // 
            // m_TBReturned
            // 
            this.m_TBReturned.Location = new System.Drawing.Point(190, 68);
            this.m_TBReturned.m_iValue = 0;
            this.m_TBReturned.Name = "m_TBReturned";
            this.m_TBReturned.Size = new System.Drawing.Size(59, 20);
            this.m_TBReturned.TabIndex = 3;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(7, 242);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(200, 48);
            this.m_PanelBtnBottom.TabIndex = 7;
            // 
            // m_GBBottom
            // 
            this.m_GBBottom.Controls.Add(this.m_PanelBtnGroupBox);
            this.m_GBBottom.Controls.Add(this.m_CBDN);
            this.m_GBBottom.Controls.Add(this.m_lbMFGorder);
            this.m_GBBottom.Controls.Add(this.m_lbDescSelectedDN);
            this.m_GBBottom.Controls.Add(this.m_lbDescMfgOrder);
            this.m_GBBottom.Location = new System.Drawing.Point(7, 296);
            this.m_GBBottom.Name = "m_GBBottom";
            this.m_GBBottom.Size = new System.Drawing.Size(537, 54);
            this.m_GBBottom.TabIndex = 8;
            this.m_GBBottom.TabStop = false;
            this.m_GBBottom.Text = "Affect to a new preparation...    ";
            // 
            // m_PanelBtnGroupBox
            // 
            this.m_PanelBtnGroupBox.Location = new System.Drawing.Point(344, 14);
            this.m_PanelBtnGroupBox.Name = "m_PanelBtnGroupBox";
            this.m_PanelBtnGroupBox.Size = new System.Drawing.Size(187, 25);
            this.m_PanelBtnGroupBox.TabIndex = 2;
            // 
            // m_CBDN
            // 
            this.m_CBDN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CBDN.FormattingEnabled = true;
            this.m_CBDN.Location = new System.Drawing.Point(223, 23);
            this.m_CBDN.Name = "m_CBDN";
            this.m_CBDN.Size = new System.Drawing.Size(103, 21);
            this.m_CBDN.TabIndex = 1;
            // 
            // m_lbMFGorder
            // 
            this.m_lbMFGorder.AutoSize = true;
            this.m_lbMFGorder.Location = new System.Drawing.Point(68, 26);
            this.m_lbMFGorder.Name = "m_lbMFGorder";
            this.m_lbMFGorder.Size = new System.Drawing.Size(64, 13);
            this.m_lbMFGorder.TabIndex = 0;
            this.m_lbMFGorder.Text = "Not inizialed";
            // 
            // m_lbDescSelectedDN
            // 
            this.m_lbDescSelectedDN.AutoSize = true;
            this.m_lbDescSelectedDN.Location = new System.Drawing.Point(145, 26);
            this.m_lbDescSelectedDN.Name = "m_lbDescSelectedDN";
            this.m_lbDescSelectedDN.Size = new System.Drawing.Size(77, 13);
            this.m_lbDescSelectedDN.TabIndex = 0;
            this.m_lbDescSelectedDN.Text = "Selected DN : ";
            // 
            // m_lbDescMfgOrder
            // 
            this.m_lbDescMfgOrder.AutoSize = true;
            this.m_lbDescMfgOrder.Location = new System.Drawing.Point(6, 26);
            this.m_lbDescMfgOrder.Name = "m_lbDescMfgOrder";
            this.m_lbDescMfgOrder.Size = new System.Drawing.Size(66, 13);
            this.m_lbDescMfgOrder.TabIndex = 0;
            this.m_lbDescMfgOrder.Text = "MFG order : ";
            // 
            // PNreturnBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 357);
            this.Controls.Add(this.m_GBBottom);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_PanelBtnTextBox);
            this.Controls.Add(this.m_SqlListStock);
            this.Controls.Add(this.m_lbDescSqlList);
            this.Controls.Add(this.m_lbQtyExpected);
            this.Controls.Add(this.m_TBReturned);
            this.Controls.Add(this.m_lbDescRet);
            this.Controls.Add(this.m_lbDescQtyExpected);
            this.Name = "PNreturnBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PNreturnBox";
            this.m_GBBottom.ResumeLayout(false);
            this.m_GBBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel m_PanelBtnTextBox;
        private GUI.SqlList m_SqlListStock;
        private System.Windows.Forms.Label m_lbDescSqlList;
        private System.Windows.Forms.Label m_lbQtyExpected;
        private GUI.IntTextBox m_TBReturned;
        private System.Windows.Forms.Label m_lbDescRet;
        private System.Windows.Forms.Label m_lbDescQtyExpected;
        private System.Windows.Forms.Panel m_PanelBtnBottom;
        private System.Windows.Forms.GroupBox m_GBBottom;
        private System.Windows.Forms.Panel m_PanelBtnGroupBox;
        private System.Windows.Forms.ComboBox m_CBDN;
        private System.Windows.Forms.Label m_lbMFGorder;
        private System.Windows.Forms.Label m_lbDescSelectedDN;
        private System.Windows.Forms.Label m_lbDescMfgOrder;
    }
}
