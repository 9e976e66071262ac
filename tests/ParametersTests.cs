using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using GUI;
using Tools;
using Xunit;

namespace Tests
{
    /// <summary>The shipped Parameters.JSON (issue 5): it loads, passes the checks, and each list family runs against the schema</summary>
    [Collection("Program")]
    public class ParametersTests
    {
        private readonly ProgramFixture m_Program;
        private MainForm m_Main => m_Program.m_Main;

        public ParametersTests(ProgramFixture x_Program) { m_Program = x_Program; }

        /// <summary>Run x_Action on the window thread, closing every modal window it opens; gives back their texts</summary>
        private static List<string> Dialogs(Action x_Action)
        {
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                HashSet<Form> l_Done = new HashSet<Form>();
                Timer l_Timer = new Timer { Interval = 50 };
                l_Timer.Tick += (s, e) =>
                {
                    foreach (Form l_Form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !l_Done.Contains(f)).ToList())
                    {
                        l_Done.Add(l_Form);
                        l_Seen.Add(string.Join("\n", new[] { l_Form.Text }.Concat(l_Form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(l_Form))).Concat(Ui.Controls(l_Form).Select(c => c.Text))));
                        l_Form.BeginInvoke((Action)(() => l_Form.Close()));
                    }
                };
                l_Timer.Start();
                try { x_Action(); }
                finally { l_Timer.Stop(); l_Timer.Dispose(); }
            });
            return l_Seen;
        }

        /// <summary>The shipped file as the program reads it</summary>
        private JSONParameters Load() => new ManageParameters(m_Main.m_DVPELEC).GetParams("Parameters.JSON");

        /// <summary>The properties of one family (name prefix, type)</summary>
        private static IEnumerable<(string, T)> Family<T>(JSONParameters x_Params, string x_strPrefix)
            => typeof(JSONParameters).GetProperties().Where(p => p.Name.StartsWith(x_strPrefix) && p.PropertyType == typeof(T))
                .Select(p => (p.Name, (T)p.GetValue(x_Params)));

        /// <summary>The request with its "$Name" placeholders filled as the windows fill them (board quantity "n*", others a value)</summary>
        private static string Fill(string x_strRequest)
            => Regex.Replace(x_strRequest.Replace("`$CurrentPCBQty`", "1").Replace("$CurrentPCBQty", "1*"), @"\$[A-Za-z]+", "0");

        /// <summary>The shipped file loads, every property the code reads is present, and CheckParams accepts it</summary>
        [Fact]
        public void ShippedFileLoadsAndPassesCheckParams()
        {
            JSONParameters l_Params = Load();
            Assert.NotNull(l_Params);
            Assert.Empty(typeof(JSONParameters).GetProperties().Where(p => p.GetValue(l_Params) == null).Select(p => p.Name));
            Assert.True(new ManageParameters(m_Main.m_DVPELEC).CheckParams(l_Params));
            Assert.Equal("127.0.0.1", l_Params.LogInInformation.Server);
        }

        /// <summary>SqlList*: each list's request runs on the schema without an SQL error</summary>
        [Fact]
        public void SqlListsRunAgainstTheSchema()
        {
            JSONParameters l_Params = Load();
            MySQLRequestCreator l_Creator = new MySQLRequestCreator();
            foreach ((string l_strName, SqlListParameters l_List) in Family<SqlListParameters>(l_Params, "SqlList"))
            {
                List<string> l_Seen = Dialogs(() => m_Main.m_DVPELEC.SendRequest(Fill(l_Creator.SelectInMultitable(l_List.SqlList)), ManageDataBase.Access.Read));
                Assert.True(l_Seen.Count == 0, l_strName + ": " + string.Join(" / ", l_Seen));
            }
        }

        /// <summary>Filter*: each filter passes CheckParamsFilter and builds its boxes (drop-down lists read from the schema)</summary>
        [Fact]
        public void FiltersRunAgainstTheSchema()
        {
            JSONParameters l_Params = Load();
            foreach ((string l_strName, FilterParameters l_Filter) in Family<FilterParameters>(l_Params, "Filter"))
            {
                bool l_bChecked = false;
                List<string> l_Seen = Dialogs(() =>
                {
                    l_bChecked = new ManageParameters(m_Main.m_DVPELEC).CheckParamsFilter(l_Filter);
                    using (ManageFilter l_Box = new ManageFilter())
                    {
                        l_Box.m_ConnectedDatabase = m_Main.m_DVPELEC;
                        l_Box.m_Params = l_Filter.Filter;
                        l_Box.m_TextBoxAssociation.AddRange(l_Filter.TextBox);
                        l_Box.Initialization();
                        l_Box.Validation();
                    }
                });
                Assert.True(l_bChecked && l_Seen.Count == 0, l_strName + ": " + string.Join(" / ", l_Seen));
            }
        }

        /// <summary>Insert*: each add form opens on the schema (key, drop-down lists) without an error</summary>
        [Fact]
        public void InsertFormsRunAgainstTheSchema()
        {
            JSONParameters l_Params = Load();
            foreach ((string l_strName, FilterParameters l_Insert) in Family<FilterParameters>(l_Params, "Insert"))
            {
                bool l_bChecked = false;
                List<string> l_Seen = Dialogs(() =>
                {
                    l_bChecked = new ManageParameters(m_Main.m_DVPELEC).CheckParamsFilter(l_Insert);
                    new AddInDataBase(m_Main.m_DVPELEC, l_Insert).Dispose();
                });
                Assert.True(l_bChecked && l_Seen.Count == 0, l_strName + ": " + string.Join(" / ", l_Seen));
            }
        }

        /// <summary>Export*: each Excel layout has its widths and titles, and the export queries run on the schema</summary>
        [Fact]
        public void ExportsRunAgainstTheSchema()
        {
            JSONParameters l_Params = Load();
            MySQLRequestCreator l_Creator = new MySQLRequestCreator();
            foreach ((string l_strName, ExportExcel l_Export) in Family<ExportExcel>(l_Params, "Export"))
            {
                Assert.True(l_Export.WidthColumn?.Length > 0 && l_Export.TitleText != null, l_strName);
                if (l_Export.BOMTable == null) continue;
                string l_strRequest = Fill(l_Creator.SelectInMultitable(l_Export.BOMTable));
                List<string> l_Seen = Dialogs(() => m_Main.m_DVPELEC.SendRequest(l_strRequest, ManageDataBase.Access.Read));
                Assert.True(l_Seen.Count == 0, l_strName + ": " + string.Join(" / ", l_Seen));
            }
        }
    }
}
