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
            Assert.Equal("admin", Global.UserAccess.Username);
            Assert.True(Global.UserAccess.AdminPanel);
            Assert.Contains(Ui.Run(() => m_Program.m_Main.m_tabControl.TabPages.Cast<TabPage>().Select(p => p.Name).ToList()), n => n == "m_tabPN");
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            LogIn.ConnectionStatus l_Status = Ui.Run(() =>
            {
                Ui.Answer<LogIn>(l => ProgramFixture.LogInAs(l, "admin", "wrong"));
                return LogIn.Show(m_Program.m_Main.m_DVPELEC);
            });
            Assert.Equal(LogIn.ConnectionStatus.Failed, l_Status);
        }
    }
}
