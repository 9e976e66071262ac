/*
 * Checks, through the fixture's running program, three groups of rules: which rights each kind of
 * statement needs, which rows the condition syntax of MySQLRequestCreator selects, and what
 * ManageLog writes. xUnit makes a new instance for each test, so each test has its own prefix.
 * Every row, table and user a test makes carries that prefix or is listed, and Dispose signs admin
 * back in before removing them. Requests go through Send, which answers the expected
 * MessageDetails windows and returns their texts, while setup and checks use the fixture's direct
 * Sql, which bypasses the rights under test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace Tests
{
    /// <summary>Users of the tests: created with chosen rights, logged in as the program does</summary>
    internal static class TestUsers
    {
        /// <summary>A new user (password "pw") with only these rights (columns of Users set to 1, Select included when named)</summary>
        public static string Create(ProgramFixture x_Program, params string[] x_strRights)
        {
            // A new name for each call: the prefix plus the low digits of the clock ticks.
            string l_strUser = ProgramFixture.Unique("t5u");
            // The password is stored as LogIn.CryptPassword builds it from "pw" and the user name,
            // so LogAs can sign in with "pw"; Select is written as 0 so that reading is a right
            // only when it is named.
            x_Program.Sql("INSERT INTO Users (Username, Password, `Select`) VALUES (@0, @1, 0)", l_strUser, LogIn.CryptPassword("pw", l_strUser));
            // Each right names a column of Users; it goes into the SQL text in backticks, because
            // a column name cannot be a parameter.
            foreach (string l_strRight in x_strRights) x_Program.Sql($"UPDATE Users SET `{l_strRight}`=1 WHERE Username=@0", l_strUser);
            return l_strUser;
        }

        /// <summary>Sign in as that user and read the rights again, as the log-in does</summary>
        public static void LogAs(ProgramFixture x_Program, string x_strUser, string x_strPassword)
        {
            // The sign-in and the reread of rights run on the window thread, where the log-in
            // window is shown.
            Ui.Run(() =>
            {
                // The answer is registered before Show, so it fills and submits the window that
                // Show opens.
                Ui.Answer<LogIn>(l => ProgramFixture.LogInAs(l, x_strUser, x_strPassword));
                // A failed sign-in stops the test here, before any rights are reread.
                Assert.Equal(LogIn.ConnectionStatus.Success, LogIn.Show(x_Program.m_Main.m_DVPELEC));
                // Global.UserAccess is reread for the user now signed in; Dispose reads its
                // Username to decide whether to sign admin back in.
                Global.ResetUserAccess(x_Program.m_Main.m_DVPELEC);
            });
        }
    }

    /// <summary>The rules the jobs rest on: rights per statement, the condition syntax of MySQLRequestCreator, the log</summary>
    [Collection("Program")]
    public class RulesTests : IDisposable
    {
        /// <summary>
        /// Shared by every class of the "Program" collection: one main window and one signed-in
        /// user for all of them, so each test must leave admin signed in.
        /// </summary>
        private readonly ProgramFixture m_Program;
        /// <summary>
        /// Read through the main window at each use rather than stored.
        /// </summary>
        private ManageDataBase m_DVPELEC => m_Program.m_Main.m_DVPELEC;
        private readonly MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        /// <summary>
        /// Every key a test writes starts with this prefix, and Dispose deletes with LIKE prefix%,
        /// so tests do not meet each other's rows.
        /// </summary>
        private readonly string m_strPrefix = ProgramFixture.Unique("R5");
        /// <summary>
        /// Users made by LogAsNewUser, deleted by Dispose.
        /// </summary>
        private readonly List<string> m_strUsers = new List<string>();

        public RulesTests(ProgramFixture x_Program) { m_Program = x_Program; }

        public void Dispose()
        {
            // Admin is signed back in so that the next test of the collection starts as the
            // fixture left it; the deletes below use direct SQL and need no right.
            if (Global.UserAccess.Username != "admin") TestUsers.LogAs(m_Program, "admin", "admin");
            // Stock rows, which name a part number, are removed before the PartNumber rows of the
            // same prefix.
            m_Program.Sql("DELETE FROM Stock WHERE `Part Number` LIKE @0", m_strPrefix + "%");
            m_Program.Sql("DELETE FROM MFGorder WHERE `MFG Order` LIKE @0", m_strPrefix + "%");
            m_Program.Sql("DELETE FROM MfrPartNumber WHERE `Mfr Item No` LIKE @0", m_strPrefix + "%");
            m_Program.Sql("DELETE FROM PartNumber WHERE `Part Number` LIKE @0", m_strPrefix + "%");
            m_Program.Sql("DELETE FROM `Case` WHERE `Case` LIKE @0", m_strPrefix + "%");
            // The table made by UndefinedStatementsNeedNoRightAndSelectNeedsOne; IF EXISTS lets
            // every other test pass through this step.
            m_Program.Sql($"DROP TABLE IF EXISTS `{m_strPrefix}T`");
            // Users go last, once admin has replaced them as the signed-in user.
            foreach (string l_strUser in m_strUsers) m_Program.Sql("DELETE FROM Users WHERE Username=@0", l_strUser);
        }

        /// <summary>
        /// Creates a user with only these rights, records it for Dispose and signs in with the "pw"
        /// that TestUsers.Create stores.
        /// </summary>
        private string LogAsNewUser(params string[] x_strRights)
        {
            string l_strUser = TestUsers.Create(m_Program, x_strRights);
            m_strUsers.Add(l_strUser);
            TestUsers.LogAs(m_Program, l_strUser, "pw");
            return l_strUser;
        }

        /// <summary>
        /// The first column of each row as text; a NULL gives an empty string.
        /// </summary>
        private List<string> Column(string x_strSql, params object[] x_Values)
            => m_Program.Sql(x_strSql, x_Values).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();

        /// <summary>Send the request as the program does; the MessageDetails it opens are answered and their texts given back</summary>
        private List<string> Send(string x_strRequest, ManageDataBase.Access x_Access, int x_iDetails)
        {
            // Filled on the window thread by the answers, and read here after Ui.Run returns.
            List<string> l_Seen = new List<string>();
            Ui.Run(() =>
            {
                // One answer for each expected MessageDetails window, and each answer adds that
                // window's text to l_Seen; with x_iDetails 0 the array is empty and the list comes
                // back empty.
                Ui.Answer(null, null, Enumerable.Range(0, x_iDetails).Select(i => Ui.Details(l_Seen)).ToArray());
                // The access says whether the request reads or writes; a refused request shows a
                // MessageDetails instead of running.
                m_DVPELEC.SendRequest(x_strRequest, x_Access);
            });
            return l_Seen;
        }

        // +#==============================================
        // |                   Rights (Utils.CheckUserAccessRequest)
        // +==============================================

        /// <summary>A user who may only read: every write is refused with a MessageDetails listing the user's rights, and runs nothing</summary>
        [Fact]
        public void ReadOnlyUserIsRefusedEveryWrite()
        {
            // Written directly, so the row exists whatever rights the user has.
            string l_strCase = m_strPrefix + "c";
            m_Program.Sql("INSERT INTO `Case` (`Case`, Comment) VALUES (@0, 'old')", l_strCase);
            string l_strUser = LogAsNewUser("Select");
            // One request for each kind of write: insert, update, delete, new field and clearing
            // the table.
            string[] l_strRequests =
            {
                m_RequestCreator.InsertInTable("Case", new[] { "Case=" + m_strPrefix + "new" }),
                m_RequestCreator.UpdateTable("Case", new[] { "Comment=new" }, m_RequestCreator.CreateCondition("Case", "Case", l_strCase)),
                m_RequestCreator.DeleteFromTable("Case", "Case=" + l_strCase),
                m_RequestCreator.NewField("Case", "T5Field", "INT", true, "VOID"),
                m_RequestCreator.ClearTable("Case"),
            };
            foreach (string l_strRequest in l_strRequests)
            {
                // Exactly one MessageDetails for each refused request; its text lists the user's
                // rights, so Select appears and Insert does not.
                string l_strSeen = Assert.Single(Send(l_strRequest, ManageDataBase.Access.Write, 1));
                Assert.StartsWith("Access denied", l_strSeen);
                Assert.Contains($"Permission for the user {l_strUser} :", l_strSeen);
                Assert.Contains("Select", l_strSeen);
                Assert.DoesNotContain("Insert", l_strSeen);
            }
            // The LIKE on the prefix matches both the old case and the "new" one the insert would
            // have made, so a single row still reading "old" shows that the insert, update, delete
            // and clear all did nothing.
            Assert.Equal(new[] { "old" }, Column("SELECT Comment FROM `Case` WHERE `Case` LIKE @0", m_strPrefix + "%"));
            // The new field was not added either.
            Assert.DoesNotContain("T5Field", Column("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='Case'"));
            // The Select right still lets this user read the case through the program.
            Assert.Equal(l_strCase, Ui.Run(() => m_DVPELEC.SendRequest(m_RequestCreator.SelectInTable("Case", new[] { "Case" }, m_RequestCreator.CreateCondition("Case", "Case", l_strCase)))).Rows[0][0]);
        }

        /// <summary>Statements of no known type (CREATE TABLE …) need no right; a user without Select cannot read</summary>
        [Fact]
        public void UndefinedStatementsNeedNoRightAndSelectNeedsOne()
        {
            // No right at all, Select included.
            LogAsNewUser();
            // CREATE TABLE is of no known type, so it runs without a refusal: zero details are
            // expected.
            Assert.Empty(Send($"CREATE TABLE `{m_strPrefix}T` (`ID` INT NOT NULL)", ManageDataBase.Access.Write, 0));
            Assert.Single(Column("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@0", m_strPrefix + "T"));
            // Without Select, reading is refused.
            Assert.StartsWith("Access denied", Assert.Single(Send("SELECT * FROM `Users`", ManageDataBase.Access.Read, 1)));
        }

        /// <summary>The stock rights allow writing the stock tables (manufacturing orders included) and no other table</summary>
        [Fact]
        public void StockRightsWriteOnlyTheStockTables()
        {
            string l_strPN = m_strPrefix + "p";
            // Written directly, because the user will have no right on PartNumber; the Stock row
            // below points to it.
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`) VALUES (@0)", l_strPN);
            LogAsNewUser("Select", "InsertStock", "UpdateStock", "DeleteStock");
            // Inserting an order is allowed, so the stock rights also cover MFGorder.
            Assert.Empty(Send(m_RequestCreator.InsertInTable("MFGorder", new[] { "MFG Order=" + m_strPrefix + "m", "Batch=1" }), ManageDataBase.Access.Write, 0));
            Assert.Empty(Send(m_RequestCreator.InsertInTable("Stock", new[] { "Part Number=" + l_strPN, "Stock=4" }), ManageDataBase.Access.Write, 0));
            Assert.Empty(Send(m_RequestCreator.UpdateTable("MFGorder", new[] { "Batch=2" }, m_RequestCreator.CreateCondition("MFGorder", "MFG Order", m_strPrefix + "m")), ManageDataBase.Access.Write, 0));
            // The only refusal: PartNumber is outside the stock tables.
            Assert.StartsWith("Access denied", Assert.Single(Send(m_RequestCreator.UpdateTable("PartNumber", new[] { "Value=1k" }, m_RequestCreator.CreateCondition("PartNumber", "Part Number", l_strPN)), ManageDataBase.Access.Write, 1)));
            // Batch went from 1 at insert to 2, so the update ran.
            Assert.Equal(new[] { "2" }, Column("SELECT Batch FROM MFGorder WHERE `MFG Order`=@0", m_strPrefix + "m"));
            Assert.Equal(new[] { "4" }, Column("SELECT Stock FROM Stock WHERE `Part Number`=@0", l_strPN));
            // IFNULL reads NULL as empty, so the check holds whether Value was left NULL or empty,
            // as long as it is not 1k.
            Assert.Equal(new[] { "" }, Column("SELECT IFNULL(Value, '') FROM PartNumber WHERE `Part Number`=@0", l_strPN));
        }

        // +#==============================================
        // |                   Condition syntax (MySQLRequestCreator)
        // +==============================================

        /// <summary>The rows that a condition in the program's syntax selects, among this test's cases</summary>
        private List<string> Cases(string x_strRestriction)
        {
            // Two restrictions on Case: the prefix pattern keeps only this test's rows, and the
            // second restriction is the syntax under test.
            string l_strCondition = m_RequestCreator.CreateCondition("Case", new[] { "Case=" + m_strPrefix + "*", x_strRestriction });
            // The prefix is cut off and the rest sorted, so the rows compare as the letters a to
            // d.
            return Ui.Run(() => m_DVPELEC.SendRequest(m_RequestCreator.SelectInTable("Case", new[] { "Case" }, l_strCondition))).Rows.Cast<DataRow>()
                .Select(r => r[0].ToString().Substring(m_strPrefix.Length)).OrderBy(c => c).ToList();
        }

        /// <summary>VOID (null or empty), !VOID (not null), | (or), &amp; (and), ! (not), * (like), &lt; &gt; and Table.Field in a condition value</summary>
        [Fact]
        public void ConditionSyntaxSelectsTheRows()
        {
            // Row a has a NULL Comment, b an empty one, c and d some text; c's Comment equals its
            // ALT_SYMBOLS, which the last check uses.
            m_Program.Sql("INSERT INTO `Case` (`Case`, Comment, `Jedec Name`, ALT_SYMBOLS) VALUES (@0, NULL, 'b', 'x'), (@1, '', 'c', 'y'), (@2, 'x1', 'd', 'x1'), (@3, 'y2', 'e', 'z')",
                m_strPrefix + "a", m_strPrefix + "b", m_strPrefix + "c", m_strPrefix + "d");
            // VOID takes both NULL and empty.
            Assert.Equal(new[] { "a", "b" }, Cases("Comment=VOID"));
            // !VOID leaves out only NULL: b, whose Comment is empty, is kept.
            Assert.Equal(new[] { "b", "c", "d" }, Cases("Comment=!VOID"));
            Assert.Equal(new[] { "c", "d" }, Cases("Comment=x1|y2"));
            // & needs both parts: c and d each fail one, and a, with a NULL Comment, is not
            // returned either.
            Assert.Equal(new[] { "b" }, Cases("Comment=!x1&!y2"));
            Assert.Equal(new[] { "c" }, Cases("Comment=x*"));
            // Negated like: a's NULL row is again left out.
            Assert.Equal(new[] { "b", "d" }, Cases("Comment=!x*"));
            // Compared as text on Jedec Name: only d ('e') is above 'd', and c ('d') is not.
            Assert.Equal(new[] { "d" }, Cases("Jedec Name=>d"));
            // Only a ('b') is below 'c'.
            Assert.Equal(new[] { "a" }, Cases("Jedec Name=<c"));
            // A value of the form Table.Field compares with that column of the same row: c holds
            // x1 in both.
            Assert.Equal(new[] { "c" }, Cases("Comment=Case.ALT_SYMBOLS"));
        }

        /// <summary>Operator tokens in a column: (SUM) with (DEFAULT) over joined rows, grouped by part number</summary>
        [Fact]
        public void OperatorTokensSumTheStock()
        {
            // p gets stock below and q gets none.
            string l_strPN = m_strPrefix + "p", l_strEmpty = m_strPrefix + "q";
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`) VALUES (@0), (@1)", l_strPN, l_strEmpty);
            // Two locations of p: 3 + 4 = 7.
            m_Program.Sql("INSERT INTO Stock (`Part Number`, Stock) VALUES (@0, 3), (@0, 4)", l_strPN);
            // (SUM) adds up Stock in each group and (DEFAULT)0 puts 0 where there is nothing to
            // add; the last argument groups by PartNumber.Part Number. The expected q=0 shows that
            // the join keeps a part with no Stock row.
            string l_strSql = m_RequestCreator.SelectInMultitable(
                new[]
                {
                    new Table { TableName = "PartNumber", Columns = new[] { new Column { Field = "Part Number", Index = 0, Width = 100 } } },
                    new Table { TableName = "Stock", Columns = new[] { new Column { Field = "(SUM)Stock(DEFAULT)0", Alias = "Qty", Index = 1, Width = 100 } } },
                },
                new[] { new Association { TableName1 = "PartNumber", Field1 = "Part Number", TableName2 = "Stock", Field2 = "Part Number" } },
                new[] { new Condition { Table = "PartNumber", Restriction = "Part Number=" + m_strPrefix + "*" } },
                new[] { new Association { TableName1 = "PartNumber", Field1 = "Part Number" } });
            DataTable l_Result = Ui.Run(() => m_DVPELEC.SendRequest(l_strSql));
            Assert.Equal(new[] { l_strPN + "=7", l_strEmpty + "=0" },
                l_Result.Rows.Cast<DataRow>().Select(r => r["Part Number"] + "=" + r["Qty"]).OrderBy(s => s));
        }

        // +#==============================================
        // |                   Log (ManageLog)
        // +==============================================

        /// <summary>The last row of a log table for these search words in Action</summary>
        private DataRow LastLog(string x_strTable, string x_strAction)
            => m_Program.Sql($"SELECT * FROM `{x_strTable}` WHERE Action=@0 ORDER BY `N°` DESC LIMIT 1", x_strAction).Rows.Cast<DataRow>().FirstOrDefault();

        /// <summary>An insert into a watched table writes a Log row: who, the new key and the watched values</summary>
        [Fact]
        public void InsertIsLoggedWithTheNewKeyAndValues()
        {
            // Sent as admin, the fixture's user, whom the log row must name.
            Send(m_RequestCreator.InsertInTable("MfrPartNumber", new[] { "Mfr Item No=" + m_strPrefix + "i", "Comment=first" }), ManageDataBase.Access.Write, 0);
            // The database assigns the ID, and the log's Action carries it in brackets.
            string l_strID = Column("SELECT ID FROM MfrPartNumber WHERE `Mfr Item No`=@0", m_strPrefix + "i").Single();
            DataRow l_Log = LastLog("Log", $"MPN Add [{l_strID}]");
            Assert.NotNull(l_Log);
            Assert.Equal("admin", l_Log["User"]);
            Assert.Equal("MFR Item: " + m_strPrefix + "i", l_Log["Comment1"]);
            Assert.Equal("Comment: first", l_Log["Comment3"]);
        }

        /// <summary>A change of a stock row goes to LogStock with the new and the old value; its deletion logs the deleted values</summary>
        [Fact]
        public void StockChangesGoToLogStock()
        {
            string l_strPN = m_strPrefix + "p";
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`) VALUES (@0)", l_strPN);
            m_Program.Sql("INSERT INTO Stock (`Part Number`, Stock) VALUES (@0, 3)", l_strPN);
            // The row was written directly, so any LogStock row for this ID comes from the program
            // calls below.
            string l_strID = Column("SELECT ID FROM Stock WHERE `Part Number`=@0", l_strPN).Single();
            // From 3 to 7 through the program: the log keeps 7 as the new value and 3 as the old
            // one.
            Send(m_RequestCreator.UpdateTable("Stock", new[] { "Stock=7" }, m_RequestCreator.CreateCondition("Stock", "ID", l_strID)), ManageDataBase.Access.Write, 0);
            DataRow l_Modify = LastLog("LogStock", $"Stock Location Modify [{l_strID}]");
            Assert.NotNull(l_Modify);
            Assert.Equal("Stock: 7", l_Modify["Comment1"]);
            Assert.Equal("3", l_Modify["OldComment1"]);
            // Deleted after the change, so the logged quantity is 7.
            Send(m_RequestCreator.DeleteFromTable("Stock", "ID=" + l_strID), ManageDataBase.Access.Write, 0);
            DataRow l_Delete = LastLog("LogStock", $"Stock Location Delete [{l_strID}]");
            Assert.NotNull(l_Delete);
            Assert.Equal("PN: " + l_strPN, l_Delete["Comment1"]);
            Assert.Equal("Stock Location: 7", l_Delete["Comment2"]);
            // The change went to LogStock only, not to Log.
            Assert.Null(LastLog("Log", $"Stock Location Modify [{l_strID}]"));
        }
    }
}
