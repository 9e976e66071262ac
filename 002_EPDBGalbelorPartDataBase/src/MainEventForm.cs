/*
 * Handles form-level events of the main window: it registers each newly opened form, applies the
 * user's access rights to the admin tab, closes secondary forms and switches users. The
 * constructor hooks EnableGroupBox onto Global.ActionOnUserAccessReset, so the rights are
 * reapplied whenever Global invokes that action. InitEvent keeps m_Main.m_ListForms keyed by each
 * form's numbered title: it adds the form on open and removes it on close.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainEventForm
    {
        private MainForm m_Main;

        public MainEventForm(MainForm x_Main)
        {
            m_Main = x_Main;
            Global.ActionOnUserAccessReset = () =>
            {
                EnableGroupBox();
            };
        }

        /// <summary>Init the opened from : Title, closed form events...</summary>
        public void InitEvent(object x_Form)
        {
            // x_Form must be a Form; the cast throws InvalidCastException otherwise.
            Form l_CurrentForm = (Form)x_Form;

            int l_iIndexForm = 1;

            // On close, the form is unregistered from Global, parameters are reread, and both its
            // title key and the empty-string key are removed from m_ListForms.
            l_CurrentForm.FormClosed += new FormClosedEventHandler(
            delegate (object sender, FormClosedEventArgs e)
            {
                Global.ClosedForm(l_CurrentForm.Name);
                m_Main.GetParams();
                m_Main.m_ListForms.Remove(l_CurrentForm.Text);
                m_Main.m_ListForms.Remove("");
            });

            // Finds the lowest number n from 1 up such that no open form is titled Text+n. The new
            // form still has its bare title at this point, so it never matches itself. For
            // example, with "Stock2" open and "Stock1" closed, the new form becomes "Stock1".
            while (Application.OpenForms.Cast<Form>().Where(x_FormsFound => x_FormsFound.Text == l_CurrentForm.Text + l_iIndexForm.ToString()).Count() > 0)
            {
                l_iIndexForm++;
            }

            l_CurrentForm.Text += l_iIndexForm.ToString();

            Global.NewFormOpened(l_CurrentForm);

            m_Main.m_ListForms.Add(l_CurrentForm.Text, x_Form);

            // The FormClosed handler is already attached by now, so closing a form here also
            // removes it from m_ListForms.
            if (!m_Main.GetParams())
            {
                l_CurrentForm.Close();
            }
        }

        /// <summary> Enable or disable the button for admin according to User right </summary>
        public void EnableGroupBox()
        {
            // The admin tab is removed without the AdminPanel right. When the right is granted,
            // the tab is added only if it is missing, which avoids a second copy.
            if (!Global.UserAccess.AdminPanel)
            {
                m_Main.m_tabControl.TabPages.Remove(m_Main.m_TabPageAdmin);
            }
            else
            {
                if (!m_Main.m_tabControl.TabPages.Contains(m_Main.m_TabPageAdmin))
                {
                    m_Main.m_tabControl.TabPages.Add(m_Main.m_TabPageAdmin);
                }
            }
            m_Main.m_GroupBoxUser.Enabled = Global.UserAccess.UserTools;
            m_Main.m_GroupBoxToolsPwd.Enabled = Global.UserAccess.CryptTools;
            m_Main.m_GroupBoxManageTable.Enabled = Global.UserAccess.TableTools;

            // These loops read Enabled after the three assignments above, so any group box a right
            // just disabled gets hidden. Show and Hide do not change Enabled, so the second query
            // sees the same states as the first.
            foreach (GroupBox l_GroupBox in m_Main.m_TabPageAdmin.Controls.OfType<GroupBox>().Where(X_GroupBox => !X_GroupBox.Enabled))
            {
                l_GroupBox.Hide();
            }

            foreach (GroupBox l_GroupBox in m_Main.m_TabPageAdmin.Controls.OfType<GroupBox>().Where(X_GroupBox => X_GroupBox.Enabled))
            {
                l_GroupBox.Show();
            }

            m_Main.ChangeUserName(Global.UserAccess.Username);
        }

        /// <summary>Close all form except from mainform</summary>
        public void CloseAllForm()
        {
            // Closing a form removes it from OpenForms, so the loop walks backwards: only the forms
            // already visited slide down.
            for (int l_iIndex = Application.OpenForms.Count - 1; l_iIndex >= 0; l_iIndex--)
            {
                // The check compares exact types, so only forms whose type is exactly MainForm
                // stay open.
                if (Application.OpenForms[l_iIndex].GetType() != typeof(MainForm))
                {
                    Application.OpenForms[l_iIndex].Close();
                }
            }
        }

        /// <summary>Close All open form and ask for user's login</summary>
        public void ChangeUser()
        {
            // If the user declines to log off, nothing else happens.
            bool l_bClosed = false;
            LogIn.ConnectionStatus l_Login = LogIn.ConnectionStatus.Failed;

            DialogResult result = MessageBox.Show($"{Global.UserAccess.Username},do you want to log off ?", "Log off", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                l_bClosed = true;
                CloseAllForm();
            }

            if (l_bClosed)
            {
                // The login dialog repeats until the status is no longer Failed. An Abort that the
                // user does not confirm is turned back into Failed, so the dialog shows again.
                while (l_Login == LogIn.ConnectionStatus.Failed)
                {
                    l_Login = LogIn.Show(m_Main.m_DVPELEC);

                    switch (l_Login)
                    {
                        case LogIn.ConnectionStatus.Abort:
                            result = MessageBox.Show("Do you want to exit the application ?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result != DialogResult.Yes)
                            {
                                l_Login = LogIn.ConnectionStatus.Failed;
                            }
                            break;

                        default:
                            break;
                    }
                }

                // A confirmed Abort closes the main window. Any other status resets access for the
                // new user.
                if (l_Login == LogIn.ConnectionStatus.Abort)
                {
                    m_Main.m_bCloseAlert = false;
                    m_Main.Close();
                }
                else
                {
                    Global.ResetUserAccess(m_Main.m_DVPELEC);
                }
            }
        }
    }
}
