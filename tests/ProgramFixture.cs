using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using MySql.Data.MySqlClient;
using Tools;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program as its users start it: MainForm reads Parameters.JSON from the working folder, connects to
    /// the database that .ci/run created and shows the log-in, which the fixture answers with the first user.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public MainForm m_Main;

        public ProgramFixture()
        {
            m_Main = Ui.Run(() =>
            {
                Ui.Answer<LogIn>(l => LogInAs(l, "admin", "admin"));
                MainForm l_Main = new MainForm();
                l_Main.Show();
                return l_Main;
            });
        }

        /// <summary>Fill the log-in window and sign in</summary>
        public static void LogInAs(LogIn x_LogIn, string x_strUser, string x_strPassword)
        {
            Ui.Find<TextBox>(x_LogIn, "m_TBUsername").Text = x_strUser;
            Ui.Find<TextBox>(x_LogIn, "m_TBPassword").Text = x_strPassword;
            Ui.Find<Button>(x_LogIn, "m_btnSignIn").PerformClick();
        }

        /// <summary>Run SQL on the test database directly (not through the program), values as parameters @0, @1 …</summary>
        public DataTable Sql(string x_strSql, params object[] x_Values)
        {
            using (MySqlConnection l_Connection = new MySqlConnection(m_Main.m_Params.LogInInformation.ToString()))
            using (MySqlCommand l_Command = new MySqlCommand(x_strSql, l_Connection))
            {
                for (int i = 0; i < x_Values.Length; i++) l_Command.Parameters.AddWithValue("@" + i, x_Values[i]);
                l_Connection.Open();
                DataTable l_Result = new DataTable();
                using (MySqlDataReader l_Reader = l_Command.ExecuteReader()) l_Result.Load(l_Reader);
                return l_Result;
            }
        }

        /// <summary>A value no earlier run has used, so that tests do not meet each other's rows</summary>
        public static string Unique(string x_strPrefix) => x_strPrefix + DateTime.Now.Ticks.ToString().Substring(8);

        public void Dispose()
        {
            Ui.Run(() =>
            {
                m_Main.m_bCloseAlert = false;
                foreach (Form l_Form in Application.OpenForms.Cast<Form>().ToList()) l_Form.Close();
            });
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }
}
