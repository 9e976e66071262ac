using System;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Tools
{
    /// <summary>
    /// Modal sign-in dialog. Show builds one, waits for it to close and returns how the attempt
    /// ended.
    /// </summary>
    public class LogIn : FormTemplate
    {
        // DataBase used to sign in the user
        protected ManageDataBase m_ConnectedDatabase;

        // Composant object
        protected Label m_lbUser;
        protected TextBox m_TBUsername;
        protected Button m_btnSignIn;
        protected Label m_lbPassword;
        protected TextBox m_TBPassword;
        protected Button m_btnCancel;

        // Allow to indicate an error comming from the previous sign in
        protected Label m_lbInfo;

        private System.ComponentModel.IContainer components = null;

        // +#==============================================
        // |                   Accessor
        // +==============================================
        protected string m_strUserName => (m_TBUsername.Text == "") ? "VOID" : m_TBUsername.Text;
        /// <summary>
        /// An empty box is sent as the literal text VOID instead of a hash. Otherwise the password
        /// is hashed with the current user-name text as key, so editing the name changes the hash.
        /// </summary>
        protected string m_strPassword => (m_TBPassword.Text == "") ? "VOID" : CryptPassword(m_TBPassword.Text);

        /// <summary>
        /// Static and shared by every LogIn. Global reads it through LastUserName to load
        /// permissions.
        /// </summary>
        private static string DefaultUserName = "Guest";
        public static string LastUserName => DefaultUserName;

        // Allow access to the Request data from the methods
        protected MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();

        // The conenction succed is defined by the connection status
        public enum ConnectionStatus { Success, Failed, Abort };
        /// <summary>
        /// Stays Abort unless a button or Return sets it, so closing the window any other way
        /// reports Abort.
        /// </summary>
        protected ConnectionStatus m_ConnectionStatus = ConnectionStatus.Abort;


        // +#==============================================
        // |                   Constructor
        // +==============================================

        //Void constructor used by the compiler to generate and edit the composant
        protected LogIn()
        {
            // Designer constructor: no database and InitEvent is not called, so the buttons and
            // keys have no handlers.
            InitializeComponent();

            // Make sure that the cursor is in this state otherwise the wait state end when the generic sign in is called
            Utils.DefaultCursor();

            // This event allow the m_lbInfo to stay at the center of the form
            m_lbInfo.TextChanged += (object sender, EventArgs e)
                => { m_lbInfo.Location = new Point((Size.Width - m_lbInfo.Size.Width) / 2, 0); };
        }

        protected LogIn(ManageDataBase x_ConnectedDataBase)
        {
            m_ConnectedDatabase = x_ConnectedDataBase;

            // Initialization of the Composnt
            InitializeComponent();

            // Make sure that the cursor is in this state otherwise the wait state end when the generic sign in is called
            Utils.DefaultCursor();

            // This event allow the m_lbInfo to stay at the center of the form
            m_lbInfo.TextChanged += (object sender, EventArgs e)
                => { m_lbInfo.Location = new Point((Size.Width - m_lbInfo.Size.Width) / 2, 0); };

            // Set the different event
            InitEvent();

            // Initializr the current state
            m_lbInfo.Hide();

            // Pre-fills the name from the Users row whose WindowsName matches the logged-on
            // account. Without a match, it falls back to the last stored name.
            DataTable dt = m_ConnectedDatabase.SendRequest(m_RequestCreator.SelectInTable("Users", new string[] { "UserName" }, m_RequestCreator.CreateCondition("Users", "WindowsName", Environment.UserName)), ManageDataBase.Access.ForceRead);
            m_TBUsername.Text = (dt.Rows.Count > 0) ? dt.Rows[0]["UserName"].ToString() : DefaultUserName;
        }

        protected void InitEvent() {
            // Make sure that the cursor is the default one
            Utils.DefaultCursor();

            //1.Event that trigger after pressing on the cancel button
            m_btnCancel.Click += (object sender, EventArgs e) => { m_ConnectionStatus = ConnectionStatus.Abort; };

            //2.Event that trigger after pressing on the sing in button
            m_btnSignIn.Click += (object sender, EventArgs e) => { m_ConnectionStatus = CheckUserPassword() ? ConnectionStatus.Success : ConnectionStatus.Failed; };

            //3.Event that trigger triggering when Keys are down
            m_TBUsername.KeyDown += (object sender, KeyEventArgs x_KeysPressed) =>
            {
                // Validation of the entry using the text input
                if (m_TBPassword.Text == "" && m_TBUsername.Text != "" && x_KeysPressed.KeyCode == Keys.Return)
                {
                    // Return in the name box only moves to the password box while the password is
                    // empty; otherwise it signs in through OnKeysDown.
                    m_TBPassword.Focus();
                }
                // Or using the default value
                else
                {
                    OnKeysDown(x_KeysPressed.KeyCode);
                }
            };
            m_TBPassword.KeyDown += (object sender, KeyEventArgs x_KeysPressed) => { OnKeysDown(x_KeysPressed.KeyCode); };

            //4.Event that select the text inside the input field when hover
            m_TBPassword.Enter += (object sender, EventArgs e) => { m_TBPassword.SelectAll(); };
            m_TBUsername.Enter += (object sender, EventArgs e) => { m_TBUsername.SelectAll(); };

            // Stores the typed name, or VOID when empty, even after cancel or failure. The next
            // dialog and the permission loading use it.
            FormClosed += (object sender, FormClosedEventArgs e) => { DefaultUserName = m_strUserName; };
        }

        // +#==============================================
        // |                   Methods
        // +==============================================
        public void OnKeysDown(Keys x_KeyPressed)
        {
            // Return both checks the password and closes the dialog with OK; other keys are
            // ignored.
            if (x_KeyPressed == Keys.Return)
            {
                m_ConnectionStatus = CheckUserPassword() ? ConnectionStatus.Success : ConnectionStatus.Failed;
                DialogResult = DialogResult.OK;
            }
        }

        // This function crypt a password string that can then be compare with the HMAC-SHA512 in the database
        public string CryptPassword(string x_strPassword) { return CryptPassword(x_strPassword, m_strUserName); }
        public bool CheckUserPassword()
        {
            // Connection to the database
            DataTable Result = m_ConnectedDatabase.SendRequest(m_RequestCreator.GetRows("Users", m_RequestCreator.CreateCondition(
                new Condition{ Table = "Users", Restriction = "Username=" + m_strUserName }, 
                new Condition{ Table = "Users", Restriction = "Password=" + m_strPassword }
                )), ManageDataBase.Access.ForceRead);

            // Only a first cell that parses to exactly 1 counts as success.
            return Utils.StringToInt(Result.Rows[0][0].ToString()) == 1;
        }

        // +#==============================================
        // |                   Function
        // +==============================================
        public static ConnectionStatus Show(ManageDataBase x_ConnectedDataBase)
        {
            return Show(x_ConnectedDataBase, null);
        }
        public static ConnectionStatus Show(ManageDataBase x_ConnectedDataBase, string x_strErrorMessage)
        {
            LogIn NewWindow = new LogIn(x_ConnectedDataBase);

            // Show the error message of the previous sign in, if any
            if (x_strErrorMessage != null)
            {
                NewWindow.m_lbInfo.Text = x_strErrorMessage;
                NewWindow.m_lbInfo.Show();
                NewWindow.m_lbInfo.Location = new Point((NewWindow.Size.Width - NewWindow.m_lbInfo.Size.Width) / 2, NewWindow.m_lbInfo.Location.Y);
            }

            // Blocks until closed. The click handlers set m_ConnectionStatus before the button's
            // DialogResult closes the form.
            NewWindow.ShowDialog();

            return NewWindow.m_ConnectionStatus;
        }

        public static string CryptPassword(string x_strPassword, string x_strUserName)
        {
            // Result
            string Result = "";

            // Crypt the Username string
            byte[] Key = Encoding.UTF8.GetBytes(string.Format("SALT_PREFIX{0}SALT_SUFFIX", x_strUserName));

            // Crypt the password string
            byte[] Data = Encoding.UTF8.GetBytes(x_strPassword);

            // Crypt the password using the user as the key
            HMACSHA512 HashCrypter = new HMACSHA512(Key);
            byte[] Hash = HashCrypter.ComputeHash(Data);
            // 64 hash bytes become 128 lowercase hex characters; for example, bytes 0A FF become
            // "0aff".
            Result = BitConverter.ToString(Hash).Replace("-", "").ToLower();

            return Result;
        }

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
            this.m_lbUser = new System.Windows.Forms.Label();
            this.m_TBUsername = new System.Windows.Forms.TextBox();
            this.m_btnSignIn = new System.Windows.Forms.Button();
            this.m_lbPassword = new System.Windows.Forms.Label();
            this.m_TBPassword = new System.Windows.Forms.TextBox();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_lbInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbUser
            // 
            this.m_lbUser.AutoSize = true;
            this.m_lbUser.Location = new System.Drawing.Point(12, 40);
            this.m_lbUser.Name = "m_lbUser";
            this.m_lbUser.Size = new System.Drawing.Size(61, 13);
            this.m_lbUser.TabIndex = 0;
            this.m_lbUser.Text = "Username :";
            // 
            // m_TBUsername
            // 
            this.m_TBUsername.Location = new System.Drawing.Point(79, 40);
            this.m_TBUsername.Name = "m_TBUsername";
            this.m_TBUsername.Size = new System.Drawing.Size(148, 20);
            this.m_TBUsername.TabIndex = 1;
            this.m_TBUsername.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_btnSignIn
            // 
            this.m_btnSignIn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnSignIn.Location = new System.Drawing.Point(263, 35);
            this.m_btnSignIn.Name = "m_btnSignIn";
            this.m_btnSignIn.Size = new System.Drawing.Size(75, 23);
            this.m_btnSignIn.TabIndex = 10;
            this.m_btnSignIn.Text = "Sign in";
            this.m_btnSignIn.UseVisualStyleBackColor = true;
            // 
            // m_lbPassword
            // 
            this.m_lbPassword.AutoSize = true;
            this.m_lbPassword.Location = new System.Drawing.Point(12, 89);
            this.m_lbPassword.Name = "m_lbPassword";
            this.m_lbPassword.Size = new System.Drawing.Size(59, 13);
            this.m_lbPassword.TabIndex = 2;
            this.m_lbPassword.Text = "Password :";
            // 
            // m_TBPassword
            // 
            this.m_TBPassword.Location = new System.Drawing.Point(77, 86);
            this.m_TBPassword.Name = "m_TBPassword";
            this.m_TBPassword.PasswordChar = '•';
            this.m_TBPassword.Size = new System.Drawing.Size(150, 20);
            this.m_TBPassword.TabIndex = 3;
            this.m_TBPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.m_btnCancel.Location = new System.Drawing.Point(263, 79);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 11;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_lbInfo
            // 
            this.m_lbInfo.AutoSize = true;
            this.m_lbInfo.ForeColor = System.Drawing.Color.Firebrick;
            this.m_lbInfo.Location = new System.Drawing.Point(159, 9);
            this.m_lbInfo.Name = "m_lbInfo";
            this.m_lbInfo.Size = new System.Drawing.Size(25, 13);
            this.m_lbInfo.TabIndex = 6;
            this.m_lbInfo.Text = "Info";
            // 
            // LogIn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 134);
            this.Controls.Add(this.m_lbInfo);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnSignIn);
            this.Controls.Add(this.m_TBPassword);
            this.Controls.Add(this.m_TBUsername);
            this.Controls.Add(this.m_lbPassword);
            this.Controls.Add(this.m_lbUser);
            this.Name = "LogIn";
            this.Text = "LogIn";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
