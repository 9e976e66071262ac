/*
 * Plain settings holders: a link between two table fields, database login details that keep their
 * defaults against blank input, and paths to external tools. Values are set through properties and
 * read back as they are, except in the login class, whose setters ignore null or empty strings.
 */
namespace Tools
{
    public class Association
    {
        public string TableName1 { get; set; }
        public string Field1 { get; set; }
        public string TableName2 { get; set; }
        public string Field2 { get; set; }

        public string ToString()
        {
            // Each non-null part adds a comma and a label, and the leading comma is trimmed
            // afterwards; e.g. TableName1 "A", Field1 null, TableName2 "B" and Field2 "id" give
            // "TableName1:A,TableName2:B,Field2:id", while all null gives an empty string.
            string str = $"{ (TableName1 == null ? "" : $",TableName1:{TableName1}") }" +
                         $"{ (Field1 == null ? "" : $",Field1:{Field1}") }" +
                         $"{ (TableName2 == null ? "" : $",TableName2:{TableName2}") }" +
                         $"{ (Field2 == null ? "" : $",Field2:{Field2}") }";
            return str.TrimStart(',');
        }
    }

    public class LogInDataBase
    {
        public string Server { get; set; }

        public string Port { get; set; }

        private string m_Database { get; set; } = "DVPELEC";

        public string Database
        {
            get
            {
                return m_Database;
            }
            set
            {
                // A null or empty value keeps the current name, so it can never become blank;
                // whitespace is stored unchanged. User and Password follow the same rule.
                m_Database = value == null || value == "" ? m_Database : value;
            }
        }

        private string m_User { get; set; } = "<DB_USER>";

        public string User
        {
            get
            {
                return m_User;
            }
            set
            {
                m_User = value == null || value == "" ? m_User : value;
            }
        }

        private string m_Password = "<DB_PASSWORD>";

        public string Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                m_Password = value == null || value == "" ? m_Password : value;
            }
        }

        public string ToString()
        {
            // Server and Port have no default, so when they are unset they print as empty text,
            // e.g. "SERVER = ; PORT = ; DATABASE = ...".
            return $"SERVER = {Server}; PORT = {Port}; DATABASE = {Database}; UID = {User}; PASSWORD = {Password};";
        }
    }

    public class Applications
    {
        public string CadenceInstallDir { get; set; }

        public string Allegro { get; set; }

        public string AllegroViewer { get; set; }

        public string Capture { get; set; }

        public string TempPath { get; set; }

        public string PCBtools { get; set; }

        public string UserGuide { get; set; }

        public string SSHPath { get; set; }

        public string LinuxProjectPath { get; set; }

    }
}
