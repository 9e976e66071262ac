namespace GUI
{
    partial class InfoCase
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lbCase = new System.Windows.Forms.Label();
            this.m_lbCaseState = new System.Windows.Forms.Label();
            this.m_lbPCBfp = new System.Windows.Forms.Label();
            this.m_lbPCBfpState = new System.Windows.Forms.Label();
            this.m_lbComment = new System.Windows.Forms.Label();
            this.m_lbCommentState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbCase
            // 
            this.m_lbCase.AutoSize = true;
            this.m_lbCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbCase.Location = new System.Drawing.Point(3, 0);
            this.m_lbCase.Name = "m_lbCase";
            this.m_lbCase.Size = new System.Drawing.Size(46, 13);
            this.m_lbCase.TabIndex = 0;
            this.m_lbCase.Text = "Case :";
            // 
            // m_lbCaseState
            // 
            this.m_lbCaseState.AutoSize = true;
            this.m_lbCaseState.Location = new System.Drawing.Point(96, 0);
            this.m_lbCaseState.Name = "m_lbCaseState";
            this.m_lbCaseState.Size = new System.Drawing.Size(72, 13);
            this.m_lbCaseState.TabIndex = 1;
            this.m_lbCaseState.Text = "Not inizialized";
            // 
            // m_lbPCBfp
            // 
            this.m_lbPCBfp.AutoSize = true;
            this.m_lbPCBfp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPCBfp.Location = new System.Drawing.Point(3, 25);
            this.m_lbPCBfp.Name = "m_lbPCBfp";
            this.m_lbPCBfp.Size = new System.Drawing.Size(90, 13);
            this.m_lbPCBfp.TabIndex = 2;
            this.m_lbPCBfp.Text = "PCB footprint :";
            // 
            // m_lbPCBfpState
            // 
            this.m_lbPCBfpState.AutoSize = true;
            this.m_lbPCBfpState.Location = new System.Drawing.Point(96, 25);
            this.m_lbPCBfpState.Name = "m_lbPCBfpState";
            this.m_lbPCBfpState.Size = new System.Drawing.Size(72, 13);
            this.m_lbPCBfpState.TabIndex = 3;
            this.m_lbPCBfpState.Text = "Not inizialized";
            // 
            // m_lbComment
            // 
            this.m_lbComment.AutoSize = true;
            this.m_lbComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbComment.Location = new System.Drawing.Point(3, 50);
            this.m_lbComment.Name = "m_lbComment";
            this.m_lbComment.Size = new System.Drawing.Size(66, 13);
            this.m_lbComment.TabIndex = 4;
            this.m_lbComment.Text = "Comment :";
            // 
            // m_lbCommentState
            // 
            this.m_lbCommentState.AutoSize = true;
            this.m_lbCommentState.Location = new System.Drawing.Point(96, 50);
            this.m_lbCommentState.Name = "m_lbCommentState";
            this.m_lbCommentState.Size = new System.Drawing.Size(72, 13);
            this.m_lbCommentState.TabIndex = 5;
            this.m_lbCommentState.Text = "Not inizialized";
            // 
            // InfoCase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lbCommentState);
            this.Controls.Add(this.m_lbComment);
            this.Controls.Add(this.m_lbPCBfpState);
            this.Controls.Add(this.m_lbPCBfp);
            this.Controls.Add(this.m_lbCaseState);
            this.Controls.Add(this.m_lbCase);
            this.Name = "InfoCase";
            this.Size = new System.Drawing.Size(246, 90);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label m_lbCase;
        private System.Windows.Forms.Label m_lbCaseState;
        private System.Windows.Forms.Label m_lbPCBfp;
        private System.Windows.Forms.Label m_lbPCBfpState;
        private System.Windows.Forms.Label m_lbComment;
        private System.Windows.Forms.Label m_lbCommentState;
    }
}
