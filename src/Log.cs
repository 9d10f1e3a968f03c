/*
 * Reads and writes rows of the Site_Log table, which stores a client address, a time and a path
 * for each request recorded. InsertData is static and takes its values from the current HTTP
 * request. GetData and UpdateData work on one instance and a key, DeleteData and DeleteAll take
 * their keys from arguments, and GetDataSet returns one sorted page of rows for display. Each
 * method uses its own connection.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SolneLia.Web.Site
{
	public class Log
	{
	    private int _pk_Log;
	    private string _LogIP;
	    private string _LogTime;
	    private string _LogPath;

        public int pk_Log
	    {
	        get { return _pk_Log; }
	        set { _pk_Log = value; }
	    }

        public string LogIP
	    {
	        get { return _LogIP; }
	        set { _LogIP = value; }
	    }

        public string LogTime
	    {
	        get { return _LogTime; }
	        set { _LogTime = value; }
	    }

        public string LogPath
	    {
	        get { return _LogPath; }
	        set { _LogPath = value; }
	    }
        /// <summary>
        /// Returns one page of log rows in a table named "1". Each row carries RowCounts, the total
        /// number of log rows, for use by a pager.
        /// </summary>
        public DataSet GetDataSet(int CurrentPageIndex, int PageSize, string OrderByKey, string OrderByType)
        {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            DataSet ds = new DataSet();
            try
            {
                // Pages start at 1, and the number becomes the index of the first record: page 3
                // with PageSize 20 gives 40, so rows 41 to 60 are kept.
                CurrentPageIndex = PageSize * (CurrentPageIndex - 1);
                // Both sort values go into the SQL text. The key must be a plain identifier or it
                // falls back to pk_Log, and the direction must be asc or desc in any letter case
                // or it is dropped, which leaves the database's default ascending order.
                if (OrderByKey == null || !System.Text.RegularExpressions.Regex.IsMatch(OrderByKey, "^[A-Za-z_][A-Za-z0-9_]*$"))
                    OrderByKey = "pk_Log";
                if (!"asc".Equals(OrderByType, StringComparison.OrdinalIgnoreCase) && !"desc".Equals(OrderByType, StringComparison.OrdinalIgnoreCase))
                    OrderByType = "";
                System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter();
                System.Text.StringBuilder queryString = new System.Text.StringBuilder();
                queryString.Append("select *,");
                queryString.Append("(Select Count(*) from Site_Log) as RowCounts");
                queryString.Append(" from Site_Log order by " + OrderByKey + " " + OrderByType);
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(queryString.ToString(), cn);
                adapter.SelectCommand = command;
                // The connection is never opened above; Fill opens a closed connection itself and
                // closes it again afterwards.
                adapter.Fill(ds, CurrentPageIndex, PageSize, "1");
            }
            finally
            {
                cn.Close();
            }
            return ds;
        }
        /// <summary>
        /// Copies LogIP, LogTime and LogPath of row id into this object. pk_Log is not set, and a
        /// missing row leaves the fields unchanged.
        /// </summary>
        public void GetData(int id)
	    {
			System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "select * from Site_Log where pk_Log=@pk_Log";
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@pk_Log", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@pk_Log"].Value = id;
                System.Data.OleDb.OleDbDataReader dr = command.ExecuteReader();
                if (dr.Read())
                {
                    this._LogIP = dr["LogIP"].ToString();
                    this._LogTime = dr["LogTime"].ToString();
                    this._LogPath = dr["LogPath"].ToString();
                }
            }
            finally
            {
                cn.Close();
            }
	    }
	    /// <summary>
	    /// Records the current request and returns the new row's key. It reads HttpContext.Current,
	    /// so it only works while a request is being handled.
	    /// </summary>
	    public static int InsertData()
	    {
			System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "insert into Site_Log(LogIP,LogTime,LogPath) values (@LogIP,@LogTime,@LogPath)";
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@LogIP", System.Data.OleDb.OleDbType.VarChar, 50));
                command.Parameters["@LogIP"].Value = HttpContext.Current.Request.UserHostAddress;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@LogTime", System.Data.OleDb.OleDbType.Date));
                command.Parameters["@LogTime"].Value = DateTime.Now;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@LogPath", System.Data.OleDb.OleDbType.VarChar, 255));
                // The path is lower-cased, so /Home and /home are logged as the same path.
                command.Parameters["@LogPath"].Value = HttpContext.Current.Request.Path.ToString().ToLower();
                command.ExecuteNonQuery();
                // Read on the same connection before it closes, so the identity is the key of this
                // insert.
                command.CommandText = "select @@identity";
                return Convert.ToInt32(command.ExecuteScalar());
            }
            finally
            {
                cn.Close();
            }
        }
	    /// <summary>
	    /// Writes LogIP and LogPath from this object to row id but sets LogTime to the current
	    /// time; the LogTime property is not used.
	    /// </summary>
	    public void UpdateData(int id)
	    {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "update Site_Log set LogIP=@LogIP,LogTime=@LogTime,LogPath=@LogPath where pk_Log=" + id;
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@LogIP", System.Data.OleDb.OleDbType.VarChar, 50));
                command.Parameters["@LogIP"].Value = this._LogIP;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@LogTime", System.Data.OleDb.OleDbType.Date));
                command.Parameters["@LogTime"].Value = DateTime.Now;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@LogPath", System.Data.OleDb.OleDbType.VarChar, 255));
                command.Parameters["@LogPath"].Value = this._LogPath;
                command.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
	    }	
	    public void DeleteData(int id)
	    {
            Sql.SqlQuery("delete from Site_Log where pk_Log=" + id + "");
	    }
        /// <summary>
        /// Passes a delete of every log row, with no filter, to Sql.SqlQuery.
        /// </summary>
        public void DeleteAll()
        {
            Sql.SqlQuery("delete from Site_Log");
        }
	}
}
