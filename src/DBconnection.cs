using System;
using System.Configuration;
using System.Data.SqlClient;

namespace _2DTDMScheduler
{
    /// <summary>
    /// The connection to the users database; the connection string "TDMScheduler" in App.config
    /// points it at the server.
    /// </summary>
    public class DBconnection
    {
        public SqlConnection con;

        /// <summary>
        /// Opens con. A server that cannot be reached leaves con closed, so the command run on it
        /// fails inside the caller's guard and is reported as a database message.
        /// </summary>
        public void connection()
        {
            con = new SqlConnection(ConfigurationManager.ConnectionStrings["TDMScheduler"].ConnectionString);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
            }
        }
    }
}
