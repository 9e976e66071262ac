namespace EPDB_GalbelorPartDataBase
{
    partial class MainForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Designer code for MainForm program
        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_TabPageAdmin = new System.Windows.Forms.TabPage();
            this.m_GroupBoxManageTable = new System.Windows.Forms.GroupBox();
            this.m_TBTableGBTable = new System.Windows.Forms.TextBox();
            this.m_GroupBoxUser = new System.Windows.Forms.GroupBox();
            this.m_TBUsernameGBUser = new System.Windows.Forms.TextBox();
            this.m_PanelBtnAdmin = new System.Windows.Forms.Panel();
            this.m_GroupBoxToolsPwd = new System.Windows.Forms.GroupBox();
            this.m_CBHidePwd = new System.Windows.Forms.CheckBox();
            this.m_TBUsernameGBCrypt = new System.Windows.Forms.TextBox();
            this.m_TBPasswordCryptedGBCrypt = new System.Windows.Forms.TextBox();
            this.m_TBPasswordGBCrypt = new System.Windows.Forms.TextBox();
            this.m_tabControl.SuspendLayout();
            this.m_TabPageAdmin.SuspendLayout();
            this.m_GroupBoxManageTable.SuspendLayout();
            this.m_GroupBoxUser.SuspendLayout();
            this.m_GroupBoxToolsPwd.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.Controls.Add(this.m_TabPageAdmin);
            this.m_tabControl.ItemSize = new System.Drawing.Size(42, 18);
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.Padding = new System.Drawing.Point(0, 0);
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Size = new System.Drawing.Size(1485, 660);
            this.m_tabControl.TabIndex = 0;
            // 
            // m_TabPageAdmin
            // 
            this.m_TabPageAdmin.Controls.Add(this.m_GroupBoxManageTable);
            this.m_TabPageAdmin.Controls.Add(this.m_GroupBoxUser);
            this.m_TabPageAdmin.Controls.Add(this.m_PanelBtnAdmin);
            this.m_TabPageAdmin.Controls.Add(this.m_GroupBoxToolsPwd);
            this.m_TabPageAdmin.Location = new System.Drawing.Point(4, 22);
            this.m_TabPageAdmin.Name = "m_TabPageAdmin";
            this.m_TabPageAdmin.Padding = new System.Windows.Forms.Padding(3);
            this.m_TabPageAdmin.Size = new System.Drawing.Size(1477, 634);
            this.m_TabPageAdmin.TabIndex = 0;
            this.m_TabPageAdmin.Text = "Admin";
            this.m_TabPageAdmin.UseVisualStyleBackColor = true;
            // 
            // m_GroupBoxManageTable
            // 
            this.m_GroupBoxManageTable.Controls.Add(this.m_TBTableGBTable);
            this.m_GroupBoxManageTable.Location = new System.Drawing.Point(6, 288);
            this.m_GroupBoxManageTable.Name = "m_GroupBoxManageTable";
            this.m_GroupBoxManageTable.Size = new System.Drawing.Size(642, 113);
            this.m_GroupBoxManageTable.TabIndex = 2;
            this.m_GroupBoxManageTable.TabStop = false;
            this.m_GroupBoxManageTable.Text = "Table viewer";
            // 
            // m_TBTableGBTable
            // 
            this.m_TBTableGBTable.Location = new System.Drawing.Point(3, 87);
            this.m_TBTableGBTable.Name = "m_TBTableGBTable";
            this.m_TBTableGBTable.Size = new System.Drawing.Size(117, 20);
            this.m_TBTableGBTable.TabIndex = 10;
            this.m_TBTableGBTable.Text = "Table";
            // 
            // m_GroupBoxUser
            // 
            this.m_GroupBoxUser.Controls.Add(this.m_TBUsernameGBUser);
            this.m_GroupBoxUser.Location = new System.Drawing.Point(266, 169);
            this.m_GroupBoxUser.Name = "m_GroupBoxUser";
            this.m_GroupBoxUser.Size = new System.Drawing.Size(257, 113);
            this.m_GroupBoxUser.TabIndex = 3;
            this.m_GroupBoxUser.TabStop = false;
            this.m_GroupBoxUser.Text = "User management";
            // 
            // m_TBUsernameGBUser
            // 
            this.m_TBUsernameGBUser.Location = new System.Drawing.Point(6, 87);
            this.m_TBUsernameGBUser.Name = "m_TBUsernameGBUser";
            this.m_TBUsernameGBUser.Size = new System.Drawing.Size(114, 20);
            this.m_TBUsernameGBUser.TabIndex = 10;
            this.m_TBUsernameGBUser.Text = "Username";
            // 
            // m_PanelBtnAdmin
            // 
            this.m_PanelBtnAdmin.Location = new System.Drawing.Point(6, 6);
            this.m_PanelBtnAdmin.Name = "m_PanelBtnAdmin";
            this.m_PanelBtnAdmin.Size = new System.Drawing.Size(995, 157);
            this.m_PanelBtnAdmin.TabIndex = 0;
            // 
            // m_GroupBoxToolsPwd
            // 
            this.m_GroupBoxToolsPwd.Controls.Add(this.m_CBHidePwd);
            this.m_GroupBoxToolsPwd.Controls.Add(this.m_TBUsernameGBCrypt);
            this.m_GroupBoxToolsPwd.Controls.Add(this.m_TBPasswordCryptedGBCrypt);
            this.m_GroupBoxToolsPwd.Controls.Add(this.m_TBPasswordGBCrypt);
            this.m_GroupBoxToolsPwd.Location = new System.Drawing.Point(6, 169);
            this.m_GroupBoxToolsPwd.Name = "m_GroupBoxToolsPwd";
            this.m_GroupBoxToolsPwd.Size = new System.Drawing.Size(254, 113);
            this.m_GroupBoxToolsPwd.TabIndex = 1;
            this.m_GroupBoxToolsPwd.TabStop = false;
            this.m_GroupBoxToolsPwd.Text = "Crypt password";
            // 
            // m_CBHidePwd
            // 
            this.m_CBHidePwd.AutoSize = true;
            this.m_CBHidePwd.Checked = true;
            this.m_CBHidePwd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_CBHidePwd.Location = new System.Drawing.Point(158, 64);
            this.m_CBHidePwd.Name = "m_CBHidePwd";
            this.m_CBHidePwd.Size = new System.Drawing.Size(96, 17);
            this.m_CBHidePwd.TabIndex = 2;
            this.m_CBHidePwd.Text = "Hide password";
            this.m_CBHidePwd.UseVisualStyleBackColor = true;
            // 
            // m_TBUsernameGBCrypt
            // 
            this.m_TBUsernameGBCrypt.Location = new System.Drawing.Point(6, 35);
            this.m_TBUsernameGBCrypt.Name = "m_TBUsernameGBCrypt";
            this.m_TBUsernameGBCrypt.Size = new System.Drawing.Size(238, 20);
            this.m_TBUsernameGBCrypt.TabIndex = 0;
            this.m_TBUsernameGBCrypt.Text = "Username";
            // 
            // m_TBPasswordCryptedGBCrypt
            // 
            this.m_TBPasswordCryptedGBCrypt.Location = new System.Drawing.Point(6, 87);
            this.m_TBPasswordCryptedGBCrypt.Name = "m_TBPasswordCryptedGBCrypt";
            this.m_TBPasswordCryptedGBCrypt.ReadOnly = true;
            this.m_TBPasswordCryptedGBCrypt.Size = new System.Drawing.Size(238, 20);
            this.m_TBPasswordCryptedGBCrypt.TabIndex = 3;
            this.m_TBPasswordCryptedGBCrypt.Text = "Crypted pwd";
            // 
            // m_TBPasswordGBCrypt
            // 
            this.m_TBPasswordGBCrypt.Location = new System.Drawing.Point(6, 61);
            this.m_TBPasswordGBCrypt.Name = "m_TBPasswordGBCrypt";
            this.m_TBPasswordGBCrypt.Size = new System.Drawing.Size(146, 20);
            this.m_TBPasswordGBCrypt.TabIndex = 1;
            this.m_TBPasswordGBCrypt.Text = "Password";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1204, 862);
            this.Controls.Add(this.m_tabControl);
            this.Name = "MainForm";
            this.Text = "GALBELORPartClient";
            this.m_tabControl.ResumeLayout(false);
            this.m_TabPageAdmin.ResumeLayout(false);
            this.m_GroupBoxManageTable.ResumeLayout(false);
            this.m_GroupBoxManageTable.PerformLayout();
            this.m_GroupBoxUser.ResumeLayout(false);
            this.m_GroupBoxUser.PerformLayout();
            this.m_GroupBoxToolsPwd.ResumeLayout(false);
            this.m_GroupBoxToolsPwd.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
