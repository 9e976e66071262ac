namespace EPDB_GalbelorPartDataBase
{
	partial class SearchCaseInPN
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
			this.m_PanelInfo = new System.Windows.Forms.Panel();
			this.m_lbComment = new System.Windows.Forms.Label();
			this.m_lbCommentState = new System.Windows.Forms.Label();
			this.m_lbPCBfpState = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.m_lbPCBfp = new System.Windows.Forms.Label();
			this.m_lbTitleCase = new System.Windows.Forms.Label();
			this.m_lbTitle = new System.Windows.Forms.Label();
			this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
			this.m_PanelBtnTools = new System.Windows.Forms.Panel();
			this.m_CasePicture = new System.Windows.Forms.PictureBox();
			this.m_SqlListCase = new GUI.SmartSqlList();
			this.m_PanelInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
			this.SuspendLayout();
			// 
			// m_PanelInfo
			// 
			this.m_PanelInfo.Controls.Add(this.m_lbComment);
			this.m_PanelInfo.Controls.Add(this.m_lbCommentState);
			this.m_PanelInfo.Controls.Add(this.m_lbPCBfpState);
			this.m_PanelInfo.Controls.Add(this.label3);
			this.m_PanelInfo.Controls.Add(this.m_lbPCBfp);
			this.m_PanelInfo.Location = new System.Drawing.Point(8, 108);
			this.m_PanelInfo.Name = "m_PanelInfo";
			this.m_PanelInfo.Size = new System.Drawing.Size(391, 71);
			this.m_PanelInfo.TabIndex = 17;
			// 
			// m_lbComment
			// 
			this.m_lbComment.AutoSize = true;
			this.m_lbComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lbComment.Location = new System.Drawing.Point(31, 45);
			this.m_lbComment.Name = "m_lbComment";
			this.m_lbComment.Size = new System.Drawing.Size(66, 13);
			this.m_lbComment.TabIndex = 7;
			this.m_lbComment.Text = "Comment :";
			// 
			// m_lbCommentState
			// 
			this.m_lbCommentState.AutoSize = true;
			this.m_lbCommentState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lbCommentState.Location = new System.Drawing.Point(103, 45);
			this.m_lbCommentState.Name = "m_lbCommentState";
			this.m_lbCommentState.Size = new System.Drawing.Size(86, 13);
			this.m_lbCommentState.TabIndex = 6;
			this.m_lbCommentState.Text = "Not inizialized";
			// 
			// m_lbPCBfpState
			// 
			this.m_lbPCBfpState.AutoSize = true;
			this.m_lbPCBfpState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lbPCBfpState.Location = new System.Drawing.Point(103, 15);
			this.m_lbPCBfpState.Name = "m_lbPCBfpState";
			this.m_lbPCBfpState.Size = new System.Drawing.Size(86, 13);
			this.m_lbPCBfpState.TabIndex = 5;
			this.m_lbPCBfpState.Text = "Not inizialized";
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
			// m_lbPCBfp
			// 
			this.m_lbPCBfp.AutoSize = true;
			this.m_lbPCBfp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lbPCBfp.Location = new System.Drawing.Point(7, 15);
			this.m_lbPCBfp.Name = "m_lbPCBfp";
			this.m_lbPCBfp.Size = new System.Drawing.Size(90, 13);
			this.m_lbPCBfp.TabIndex = 5;
			this.m_lbPCBfp.Text = "PCB footprint :";
			// 
			// m_lbTitleCase
			// 
			this.m_lbTitleCase.AutoSize = true;
			this.m_lbTitleCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lbTitleCase.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
			this.m_lbTitleCase.Location = new System.Drawing.Point(554, 15);
			this.m_lbTitleCase.Name = "m_lbTitleCase";
			this.m_lbTitleCase.Size = new System.Drawing.Size(146, 25);
			this.m_lbTitleCase.TabIndex = 16;
			this.m_lbTitleCase.Text = "Not Inizialized";
			// 
			// m_lbTitle
			// 
			this.m_lbTitle.AutoSize = true;
			this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.m_lbTitle.Location = new System.Drawing.Point(344, 9);
			this.m_lbTitle.Name = "m_lbTitle";
			this.m_lbTitle.Size = new System.Drawing.Size(204, 32);
			this.m_lbTitle.TabIndex = 15;
			this.m_lbTitle.Text = "Case in PNS :";
			// 
			// m_PanelBtnBottom
			// 
			this.m_PanelBtnBottom.Location = new System.Drawing.Point(8, 462);
			this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
			this.m_PanelBtnBottom.Size = new System.Drawing.Size(974, 54);
			this.m_PanelBtnBottom.TabIndex = 21;
			// 
			// m_PanelBtnTools
			// 
			this.m_PanelBtnTools.Location = new System.Drawing.Point(782, 113);
			this.m_PanelBtnTools.Name = "m_PanelBtnTools";
			this.m_PanelBtnTools.Size = new System.Drawing.Size(200, 100);
			this.m_PanelBtnTools.TabIndex = 19;
			// 
			// m_CasePicture
			// 
			this.m_CasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_CasePicture.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
			this.m_CasePicture.Location = new System.Drawing.Point(895, 7);
			this.m_CasePicture.Name = "m_CasePicture";
			this.m_CasePicture.Size = new System.Drawing.Size(100, 100);
			this.m_CasePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.m_CasePicture.TabIndex = 18;
			this.m_CasePicture.TabStop = false;
			// 
			// m_SqlListCase
			// 
			this.m_SqlListCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_SqlListCase.Location = new System.Drawing.Point(8, 250);
			this.m_SqlListCase.m_RowSelection = true;
			this.m_SqlListCase.m_strDesc = "Total";
			this.m_SqlListCase.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
			this.m_SqlListCase.Name = "m_SqlListCase";
			this.m_SqlListCase.Size = new System.Drawing.Size(974, 205);
			this.m_SqlListCase.TabIndex = 23;
			// 
			// SearchCaseInPN
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1101, 554);
			this.Controls.Add(this.m_SqlListCase);
			this.Controls.Add(this.m_PanelInfo);
			this.Controls.Add(this.m_lbTitleCase);
			this.Controls.Add(this.m_lbTitle);
			this.Controls.Add(this.m_PanelBtnBottom);
			this.Controls.Add(this.m_PanelBtnTools);
			this.Controls.Add(this.m_CasePicture);
			this.Name = "SearchCaseInPN";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SearchCaseInPN";
			this.m_PanelInfo.ResumeLayout(false);
			this.m_PanelInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Panel m_PanelInfo;
		private System.Windows.Forms.Label m_lbComment;
		private System.Windows.Forms.Label m_lbCommentState;
		private System.Windows.Forms.Label m_lbPCBfpState;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label m_lbPCBfp;
		private System.Windows.Forms.Label m_lbTitleCase;
		private System.Windows.Forms.Label m_lbTitle;
		private System.Windows.Forms.Panel m_PanelBtnBottom;
		private System.Windows.Forms.Panel m_PanelBtnTools;
		private System.Windows.Forms.PictureBox m_CasePicture;
		public GUI.SmartSqlList m_SqlListCase;
	}
}
