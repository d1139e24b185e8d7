using System;
using System.Data;
using MySql.Data.MySqlClient;
using USBDEVINFO;

namespace App.Helpers
{
    /// <summary>
    /// Runs one SQL statement on the server-mode database (variablen.server, dbname, dbusername,
    /// dbpassword). Every call puts a new DataSet into variablen.ds (the rows of a SELECT, an empty
    /// table otherwise) and returns "OK", or the error message.
    /// </summary>
    public class Database
    {
        public string ExecuteQuery(string sql)
        {
            DataSet result = new DataSet();
            result.Tables.Add(new DataTable());
            variablen.ds = result;
            MySqlConnectionStringBuilder connection = new MySqlConnectionStringBuilder
            {
                Server = variablen.server ?? "",
                Database = variablen.dbname ?? "",
                UserID = variablen.dbusername ?? "",
                Password = variablen.dbpassword ?? "",
                SslMode = MySqlSslMode.None,
                CharacterSet = "utf8",
                AllowLoadLocalInfile = true,
            };
            try
            {
                using (MySqlConnection con = new MySqlConnection(connection.ConnectionString))
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(sql, con))
                {
                    result.Tables.Clear();
                    adapter.Fill(result);
                    if (result.Tables.Count == 0) result.Tables.Add(new DataTable());
                }
                return "OK";
            }
            catch (Exception e)
            {
                if (result.Tables.Count == 0) result.Tables.Add(new DataTable());
                return e.Message;
            }
        }
    }
}
