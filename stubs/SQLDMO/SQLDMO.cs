// Stand-in for Microsoft SQL-DMO (the COM library SQLDMO that administers a SQL Server).
// It is a plain stand-in: it connects to the named server and sends the RESTORE statement that
// SQL-DMO would send; what the server does with it is the server's business.
using System.Data.SqlClient;

namespace SQLDMO
{
    public enum SQLDMO_RESTORE_TYPE { SQLDMORestore_Database = 0 }

    public interface SQLServer
    {
        bool LoginSecure { get; set; }
        void Connect(object ServerName, object Login, object Password);
        void DisConnect();
    }

    public interface Restore
    {
        SQLDMO_RESTORE_TYPE Action { get; set; }
        string Database { get; set; }
        string Files { get; set; }
        int FileNumber { get; set; }
        bool ReplaceDatabase { get; set; }
        void SQLRestore(SQLServer server);
    }

    public class SQLServerClass : SQLServer
    {
        internal SqlConnection Connection;
        public bool LoginSecure { get; set; }

        public void Connect(object ServerName, object Login, object Password)
        {
            string cs = "Data Source=" + ServerName + ";Initial Catalog=master;" + (LoginSecure ? "Integrated Security=true" : "User ID=" + Login + ";Password=" + Password);
            Connection = new SqlConnection(cs);
            Connection.Open();
        }

        public void DisConnect()
        {
            if (Connection != null) Connection.Close();
        }
    }

    public class RestoreClass : Restore
    {
        public SQLDMO_RESTORE_TYPE Action { get; set; }
        public string Database { get; set; }
        public string Files { get; set; }
        public int FileNumber { get; set; }
        public bool ReplaceDatabase { get; set; }

        public void SQLRestore(SQLServer server)
        {
            string sql = "RESTORE DATABASE [" + Database + "] FROM DISK='" + Files.Replace("'", "''") + "' WITH FILE=" + FileNumber + (ReplaceDatabase ? ", REPLACE" : "");
            new SqlCommand(sql, ((SQLServerClass)server).Connection).ExecuteNonQuery();
        }
    }
}
