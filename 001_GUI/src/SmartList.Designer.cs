namespace GUI
{
    partial class SmartList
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
            this.m_lbDesc = new System.Windows.Forms.Label();
            this.m_DropDownList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_lbDesc
            // 
            this.m_lbDesc.AutoSize = true;
            this.m_lbDesc.Location = new System.Drawing.Point(3, 11);
            this.m_lbDesc.Name = "m_lbDesc";
            this.m_lbDesc.Size = new System.Drawing.Size(29, 13);
            this.m_lbDesc.TabIndex = 0;
            this.m_lbDesc.Text = "Field";
            // 
            // m_DropDownList
            // 
            this.m_DropDownList.FormattingEnabled = true;
            this.m_DropDownList.Location = new System.Drawing.Point(38, 8);
            this.m_DropDownList.Name = "m_DropDownList";
            this.m_DropDownList.Size = new System.Drawing.Size(121, 21);
            this.m_DropDownList.TabIndex = 2;
            // 
            // SmartList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_DropDownList);
            this.Controls.Add(this.m_lbDesc);
            this.Name = "SmartList";
            this.Size = new System.Drawing.Size(175, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label m_lbDesc;
        private System.Windows.Forms.ComboBox m_DropDownList;
    }
}
