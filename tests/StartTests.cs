/*
 * Drives the start, sign-in, user change and close of the fixture's main window, which every test
 * shares with the other classes of the "Program" collection. Each window is answered through Ui
 * before the call that opens it, and all window work runs inside Ui.Run on the window thread.
 * Tests that sign in as someone else, start a second main window or add a user restore admin, the
 * globals and the Users table in finally blocks, so later tests find the program as the fixture
 * left it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace Tests
{
    /// <summary>Start and log-in</summary>
    [Collection("Program")]
    public class StartTests
    {
        private readonly ProgramFixture m_Program;
        public StartTests(ProgramFixture x_Program) { m_Program = x_Program; }

        [Fact]
        public void StartLogsInTheFirstUserWithAllRights()
        {
            // The fixture signed in as admin, whose rights include the admin panel.
            Assert.Equal("admin", Global.UserAccess.Username);
            Assert.True(Global.UserAccess.AdminPanel);
            // The tab pages are read on the window thread; m_tabPN is among them once a user is
            // signed in.
            Assert.Contains(Ui.Run(() => m_Program.m_Main.m_tabControl.TabPages.Cast<TabPage>().Select(p => p.Name).ToList()), n => n == "m_tabPN");
        }

        /// <summary>Cancelling the sign-in closes the starting program without the exit question</summary>
        [Fact]
        public void CancelSignInClosesTheStartingProgram()
        {
            // Kept so that it can be put back after the second main window has started.
            Action l_Reset = Global.ActionOnUserAccessReset;
            try
            {
                MainForm l_Second = Ui.Run(() =>
                {
                    Ui.Answer<LogIn>(l =>
                    {
                        Ui.Find<TextBox>(l, "m_TBUsername").Text = "admin";
                        // A user name is typed, then Cancel: the starting window gets no user.
                        Ui.Click(l, "Cancel");
                    });
                    MainForm l_Main = new MainForm();
                    l_Main.Show();
                    // Lets the queued messages run, so the close of the new window happens before
                    // the check.
                    Application.DoEvents();
                    return l_Main;
                });
                // The new window is either disposed or at least gone from the open forms.
                Assert.True(Ui.Run(() => l_Second.IsDisposed || !Application.OpenForms.Cast<Form>().Contains(l_Second)));
            }
            finally
            {
                Ui.Run(() =>
                {
                    // The hook, the log and the globals are set back on the fixture's database
                    // manager, so later tests work on the fixture's window again.
                    Global.ActionOnUserAccessReset = l_Reset;
                    ManageLog.InitDataBase(m_Program.m_Main.m_DVPELEC);
                    Global.InitGlobalObject(m_Program.m_Main.m_DVPELEC);
                });
            }
            // Cancelling closed only the new window; the fixture's window is still open.
            Assert.Contains(Ui.Run(() => Application.OpenForms.Cast<Form>().ToList()), f => f == m_Program.m_Main);
        }

        /// <summary>The user name is pre-filled from the Windows login, and Enter in the password box signs in</summary>
        [Fact]
        public void UserNameFromWindowsLoginAndEnterSignsIn()
        {
            string l_strUser = ProgramFixture.Unique("t5w");
            // WindowsName is set to the current Windows user, so the log-in box should offer this
            // user.
            m_Program.Sql("INSERT INTO Users (Username, Password, WindowsName) VALUES (@0, @1, @2)", l_strUser, LogIn.CryptPassword("pw", l_strUser), Environment.UserName);
            try
            {
                string l_strShown = null;
                LogIn.ConnectionStatus l_Status = Ui.Run(() =>
                {
                    Ui.Answer<LogIn>(l =>
                    {
                        l_strShown = Ui.Find<TextBox>(l, "m_TBUsername").Text;
                        Ui.Find<TextBox>(l, "m_TBPassword").Text = "pw";
                        // Enter in the password box signs in, with no click on the button.
                        l.OnKeysDown(Keys.Return);
                    });
                    return LogIn.Show(m_Program.m_Main.m_DVPELEC);
                });
                Assert.Equal(l_strUser, l_strShown);
                Assert.Equal(LogIn.ConnectionStatus.Success, l_Status);
            }
            finally
            {
                m_Program.Sql("DELETE FROM Users WHERE Username=@0", l_strUser);
                // The sign-in succeeded as the new user, so admin is signed in again for later
                // tests.
                TestUsers.LogAs(m_Program, "admin", "admin");
            }
        }

        /// <summary>Log off closes every window of the previous user; the next user gets his own rights</summary>
        [Fact]
        public void LogOffClosesEveryWindowAndChangesTheRights()
        {
            // Only Select, so this user gets no admin panel.
            string l_strUser = TestUsers.Create(m_Program, "Select");
            List<string> l_Seen = new List<string>();
            try
            {
                Ui.Run(() =>
                {
                    m_Program.m_Main.m_ActAdminPanel.ShowTable("Log");
                    m_Program.m_Main.m_ActAdminPanel.ShowTable("LogStock");
                    m_Program.m_Main.m_ActAdminPanel.ShowTable("Users");
                    // Three viewers are open before the change.
                    Assert.Equal(3, Application.OpenForms.OfType<TableViewer>().Count());
                    // Answers in order: Yes to the log-off question, with its text recorded, then
                    // the sign-in as the new user.
                    Ui.Answer(null, null, Ui.Box("Yes", l_Seen), Ui.Of<LogIn>(l => ProgramFixture.LogInAs(l, l_strUser, "pw")));
                    m_Program.m_Main.m_InitEvent.ChangeUser();
                });
                // The question names the user who is leaving.
                Assert.Contains("admin,do you want to log off ?", l_Seen[0]);
                Assert.Empty(Ui.Run(() => Application.OpenForms.OfType<TableViewer>().ToList()));
                // The admin tab goes away together with the admin rights.
                Assert.DoesNotContain(Ui.Run(() => m_Program.m_Main.m_tabControl.TabPages.Cast<TabPage>().ToList()), p => p == m_Program.m_Main.m_TabPageAdmin);
                Assert.Contains(Ui.Run(() => Ui.Controls(m_Program.m_Main).OfType<Label>().Select(l => l.Text).ToList()), t => t == "Log as : " + l_strUser);
            }
            finally
            {
                // Back to admin, through the cancel branch: Cancel, "No" to the exit question, then the sign-in
                Ui.Run(() =>
                {
                    // Yes to log off, Cancel at the sign-in, No to the exit question (its text
                    // recorded second), then admin signs in.
                    Ui.Answer(null, null, Ui.Box("Yes"), Ui.Of<LogIn>(l => Ui.Click(l, "Cancel")), Ui.Box("No", l_Seen),
                        Ui.Of<LogIn>(l => ProgramFixture.LogInAs(l, "admin", "admin")));
                    m_Program.m_Main.m_InitEvent.ChangeUser();
                });
                m_Program.Sql("DELETE FROM Users WHERE Username=@0", l_strUser);
            }
            // This text is recorded in the finally block, so it is checked only after that block.
            Assert.Contains("Do you want to exit the application ?", l_Seen[1]);
            Assert.Contains(Ui.Run(() => m_Program.m_Main.m_tabControl.TabPages.Cast<TabPage>().ToList()), p => p == m_Program.m_Main.m_TabPageAdmin);
        }

        /// <summary>Closing the main window asks first; Cancel keeps it open</summary>
        [Fact]
        public void QuitAsksFirst()
        {
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                // Cancel answers the close question.
                Ui.Answer(null, null, Ui.Box("Cancel", l_Seen));
                m_Program.m_Main.Close();
            });
            Assert.Contains("Do you want to close the application ?", Assert.Single(l_Seen));
            // The window is still shown and not disposed.
            Assert.True(Ui.Run(() => m_Program.m_Main.Visible && !m_Program.m_Main.IsDisposed));
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            LogIn.ConnectionStatus l_Status = Ui.Run(() =>
            {
                Ui.Answer<LogIn>(l => ProgramFixture.LogInAs(l, "admin", "wrong"));
                return LogIn.Show(m_Program.m_Main.m_DVPELEC);
            });
            // A wrong password ends as Failed.
            Assert.Equal(LogIn.ConnectionStatus.Failed, l_Status);
        }
    }
}
