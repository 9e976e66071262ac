namespace EPDB_GalbelorPartDataBase
{
	partial class Register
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
			this.m_TBPasswordConfirm = new System.Windows.Forms.TextBox();
			this.m_lbPasswordConfirm = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_TBPasswordConfirm
			// 
			this.m_TBPasswordConfirm.Location = new System.Drawing.Point(79, 123);
			this.m_TBPasswordConfirm.Name = "m_TBPasswordConfirm";
			this.m_TBPasswordConfirm.PasswordChar = '•';
			this.m_TBPasswordConfirm.Size = new System.Drawing.Size(148, 20);
			this.m_TBPasswordConfirm.TabIndex = 5;
			this.m_TBPasswordConfirm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// m_lbPasswordConfirm
			// 
			this.m_lbPasswordConfirm.AutoSize = true;
			this.m_lbPasswordConfirm.Location = new System.Drawing.Point(25, 126);
			this.m_lbPasswordConfirm.Name = "m_lbPasswordConfirm";
			this.m_lbPasswordConfirm.Size = new System.Drawing.Size(48, 13);
			this.m_lbPasswordConfirm.TabIndex = 4;
			this.m_lbPasswordConfirm.Text = "Confirm :";
			// 
			// Register
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(413, 178);
			this.Controls.Add(this.m_lbPasswordConfirm);
			this.Controls.Add(this.m_TBPasswordConfirm);
			this.Name = "Register";
			this.Text = "Register";
			this.Controls.SetChildIndex(this.m_TBPasswordConfirm, 0);
			this.Controls.SetChildIndex(this.m_lbPasswordConfirm, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
