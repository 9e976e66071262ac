/*
 * A sign-up dialog built on the login form. It adds a confirm-password box and checks the Users
 * table for the typed name when the username box is left. It checks that both passwords match when
 * the confirm box is left, and inserts the new user when the button is clicked. Static fields
 * carry the last info message and username from one dialog to the next, saved when the form
 * closes. Show runs the dialog modally and turns its result into a RegisterState.
 */
using System.Linq;
using System.Windows.Forms;
using Tools;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
	public partial class Register : LogIn
	{
		/// <summary>
		/// Returns the static DefaultUserName, which CreateUser and FormClosed overwrite, so a new
		/// Register opens with the name last typed.
		/// </summary>
		public static string LastUserName { get { return DefaultUserName; } }

		private static string DefaultUserName = "New User";

		TextBox m_TBPasswordConfirm;
		Label m_lbPasswordConfirm;

		string m_strPassword { get { return m_TBPassword.Text; } }
		bool m_bUserCreated = false;

		public enum RegisterState
		{
			Sucess,
			Failed,
			Abort
		}

		/// <summary>
		/// Static so the message outlives the instance: FormClosed copies the info label here, and
		/// the next constructor puts it back.
		/// </summary>
		static string m_strInitErrorMessage = "";
		private Register(ManageDataBase x_ConnectedDataBase)
		{
			m_ConnectedDatabase = x_ConnectedDataBase;
			InitializeComponent();
			m_lbInfo.Text = m_strInitErrorMessage;
			m_btnSignIn.Text = "Sign up";
			m_TBUsername.Text = LastUserName;

			m_TBUsername.Validated += (sender, e) => { CheckUser(); };
			m_TBPasswordConfirm.Validated += (sender, e) => { CheckPassword(); };
			m_btnSignIn.Click += (sender, e) => { CreateUser(); };
			this.FormClosed += (sender, e) => { m_strInitErrorMessage = m_lbInfo.Text; DefaultUserName = m_TBUsername.Text; };
			InitEventTextBoxEnter();
		}

		void InitEventTextBoxEnter()
		{
			// Enter selects the whole text, and Return moves focus to the next control in tab
			// order, which lets the Validated checks run.
			foreach (TextBox x_TextBox in Controls.OfType<TextBox>())
			{
				x_TextBox.Enter += (sender, e) => { x_TextBox.SelectAll(); };
				x_TextBox.KeyDown += (sender, x_Keys) =>
				{
					if (x_Keys.KeyData == Keys.Return)
						SelectNextControl(x_TextBox, true, true, true, true);
				};
			}
		}

		bool CheckUser()
		{
			// The first cell of the first row of the Users query is parsed as an int, and the name
			// counts as taken only when that value is exactly 1.
			bool bUserAlreadyExist = Utils.StringToInt(m_ConnectedDatabase.SendRequest(m_RequestCreator.GetRows("Users", m_RequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "Users", Restriction = "Username=" + m_strUserName } })), ManageDataBase.Access.Read).Rows[0][0].ToString()) == 1;
			if (bUserAlreadyExist)
				m_lbInfo.Text = "This username already exists";
			else
				m_lbInfo.Text = "";
			return bUserAlreadyExist;
		}

		bool CheckPassword()
		{
			bool bPasswordSame = m_TBPassword.Text == m_TBPasswordConfirm.Text;
			if (!bPasswordSame)
				m_lbInfo.Text = "The passwords are not the same";
			else
				m_lbInfo.Text = "";
			return bPasswordSame;
		}

		void CreateUser()
		{
			// Both checks run again on click because Validated may not have fired. The insert
			// happens only for a free name with matching passwords. A password of "VOID" is stored
			// as NULL; any other password goes through CryptPassword with the username.
			if (!CheckUser())
				if (CheckPassword())
				{
					m_ConnectedDatabase.SendRequest(m_RequestCreator.InsertInTable("Users", new string[] { "Username=" + m_strUserName, "Password=" + (m_strPassword == "VOID" ? "NULL" : CryptPassword(m_strPassword, m_strUserName)) }), ManageDataBase.Access.Write);
					m_bUserCreated = true;
				}
			DefaultUserName = m_TBUsername.Text;
		}
		new public static RegisterState Show(ManageDataBase x_ConnectedDataBase)
		{
			Register x_Register = new Register(x_ConnectedDataBase);
			RegisterState x_RegisterState = RegisterState.Abort;
			// Any result other than OK gives Abort. After OK, the result is Sucess only if
			// CreateUser reached the insert, otherwise Failed.
			if (x_Register.ShowDialog() != DialogResult.OK) return x_RegisterState;

			x_RegisterState = x_Register.m_bUserCreated ? RegisterState.Sucess : RegisterState.Failed;
			return x_RegisterState;
		}
	}
}
