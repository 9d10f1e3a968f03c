/*
 * Reads and writes rows of the Site_Comment table through OLE DB, with one instance holding one
 * comment's columns. GetData copies a row into the fields, and InsertData and UpdateData write the
 * fields back, so callers set properties before writing and read them after loading. GetDS,
 * GetDataCount, ClicksCount and DeleteData take their keys from arguments. Each method opens its
 * own connection and closes it in finally, so no connection is shared between calls. OLE DB binds
 * parameters by the order they are added, not by their @names, so that order must follow the SQL.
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
	public class Comments
	{
	    /// <summary>
	    /// Holds the key of the row GetData last loaded; InsertData does not set it from the new
	    /// key, and UpdateData matches rows by its argument instead.
	    /// </summary>
	    private int _pk_Comment;
	    /// <summary>
	    /// Together with _Category this selects the comments GetDS returns, while GetDataCount
	    /// filters on it alone.
	    /// </summary>
	    private int _fk_ID;
	    private int _Category;
	    private string _Name;
	    private string _Mail;
	    private string _Website;
	    private string _Comment;
	    /// <summary>
	    /// GetDS returns only rows whose Issue column is true, so a row stored with false is left
	    /// out of that list.
	    /// </summary>
	    private bool _Issue;
	    /// <summary>
	    /// Kept as the text of the date column; InsertData ignores it and writes DateTime.Now.
	    /// </summary>
	    private string _CreateDate;
	    private string _IPAddress;
	    private string _Topic;
	    private string _Content;
	    /// <summary>
	    /// InsertData and UpdateData never write it; only ClicksCount changes the stored count.
	    /// </summary>
	    private int _Clicks;

        public int pk_Comment
	    {
	        get { return _pk_Comment; }
	        set { _pk_Comment = value; }
	    }

        public int fk_ID
	    {
	        get { return _fk_ID; }
	        set { _fk_ID = value; }
	    }

        public int Category
	    {
	        get { return _Category; }
	        set { _Category = value; }
	    }

        public string Name
	    {
	        get { return _Name; }
	        set { _Name = value; }
	    }

        public string Mail
	    {
	        get { return _Mail; }
	        set { _Mail = value; }
	    }

        public string Website
	    {
	        get { return _Website; }
	        set { _Website = value; }
	    }

        public string Comment
	    {
	        get { return _Comment; }
	        set { _Comment = value; }
	    }

        public bool Issue
	    {
	        get { return _Issue; }
	        set { _Issue = value; }
	    }

        public string CreateDate
	    {
	        get { return _CreateDate; }
	        set { _CreateDate = value; }
	    }

        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }

        public string Topic
	    {
	        get { return _Topic; }
	        set { _Topic = value; }
	    }

        public string Content
	    {
	        get { return _Content; }
	        set { _Content = value; }
	    }

        public int Clicks
	    {
	        get { return _Clicks; }
	        set { _Clicks = value; }
	    }
        /// <summary>
        /// Returns the rows for one fk_ID and category that have Issue set, in a table named
        /// Site_Comment. It returns null on any failure, including a connection error or an sID
        /// that is not a whole number, so callers must check for null. No matching rows gives a
        /// DataSet holding an empty table.
        /// </summary>
        public DataSet GetDS(string sID, int iCategory)
        {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            DataSet ds = new DataSet();
            try
            {
                cn.Open();
                // The category is written into the SQL text while fk_ID goes in as a parameter;
                // category 3 gives Category=3.
                string sql = "select * from Site_Comment where Issue=True and fk_ID=@fk_ID and Category=" + iCategory;
                System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter(sql, cn);
                adapter.SelectCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_ID", System.Data.OleDb.OleDbType.Integer));
                // The string is converted to an integer when the command runs, so "12" binds as
                // 12, while text such as "abc" makes Fill throw and the catch returns null.
                adapter.SelectCommand.Parameters["@fk_ID"].Value = sID;
                adapter.Fill(ds, "Site_Comment");
            }
            catch
            {
                ds = null;
            }
            finally
            {
                cn.Close();
            }
            return ds;
        }
        /// <summary>
        /// Loads row id into the fields. If no row matches, every field keeps its earlier value and
        /// nothing is raised, so on a fresh object pk_Comment still reads 0 after a miss.
        /// </summary>
        public void GetData(int id)
	    {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "select * from Site_Comment where pk_Comment=@pk_Comment";
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@pk_Comment", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@pk_Comment"].Value = id;
                System.Data.OleDb.OleDbDataReader dr = command.ExecuteReader();
                if (dr.Read())
                {
                    // Each value passes through ToString, so a null in an integer or boolean
                    // column becomes an empty string and Convert throws FormatException. Unlike in
                    // GetDS, that exception leaves the method once finally has closed the
                    // connection.
                    this._pk_Comment = Convert.ToInt32(dr["pk_Comment"].ToString());
                    this._fk_ID = Convert.ToInt32(dr["fk_ID"].ToString());
                    this._Category = Convert.ToInt32(dr["Category"].ToString());
                    this._Name = dr["Name"].ToString();
                    this._Mail = dr["Mail"].ToString();
                    this._Website = dr["Website"].ToString();
                    this._Comment = dr["Comment"].ToString();
                    this._Issue = Convert.ToBoolean(dr["Issue"].ToString());
                    this._CreateDate = dr["CreateDate"].ToString();
                    this._IPAddress = dr["IPAddress"].ToString();
                    this._Topic = dr["Topic"].ToString();
                    this._Content = dr["Content"].ToString();
                    this._Clicks = Convert.ToInt32(dr["Clicks"].ToString());
                }
            }
            finally
            {
                cn.Close();
            }
	    }
	    /// <summary>
	    /// Counts every row with this fk_ID across all categories, whether or not Issue is set, so
	    /// the result can exceed the row count GetDS returns for one category.
	    /// </summary>
	    public int GetDataCount(int id)
	    {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "select Count(*) as iCount from Site_Comment where fk_ID=@fk_ID";
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_ID", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@fk_ID"].Value = id;
                System.Data.OleDb.OleDbDataReader dr = command.ExecuteReader();
                // Count(*) without GROUP BY returns one row even when nothing matches, so a miss
                // gives 0 through the first branch.
                if (dr.Read())
                {
                    return int.Parse(dr["iCount"].ToString());
                }
                else
                {
                    return 0;
                }
            }
            finally
            {
                cn.Close();
            }
	    }
	    /// <summary>
	    /// Adds one to the stored Clicks of comment id; a key with no row updates nothing and
	    /// leaves the fields as they were.
	    /// </summary>
	    public void ClicksCount(int id)
	    {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "update Site_Comment set Clicks=Clicks+1 where pk_Comment=@pk_Comment";
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                // GetData reloads all of this object's fields from the row on its own connection.
                // This replaces whatever the caller had set. The database adds one to the stored
                // count, so a stored Clicks of 7 becomes 8.
                GetData(id);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@pk_Comment", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@pk_Comment"].Value = id;
                // This runs after GetData, so the object's Clicks keeps the count from before this
                // increment, 7 in the example above, while the row now holds 8.
                command.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
	    }  
	    /// <summary>
	    /// Writes this object's fields as a new row and returns the key the database assigned.
	    /// pk_Comment and Clicks are not in the column list, so their field values are ignored, and
	    /// this object's pk_Comment is not updated.
	    /// </summary>
	    public int InsertData()
	    {
			System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "insert into Site_Comment(fk_ID,Category,Name,Mail,Website,Comment,Issue,CreateDate,IPAddress,Topic,Content) values (@fk_ID,@Category,@Name,@Mail,@Website,@Comment,@Issue,@CreateDate,@IPAddress,@Topic,@Content)";
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                // Added in the same order as the values list, which is the order OLE DB binds them
                // in.
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_ID", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@fk_ID"].Value = this._fk_ID;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Category", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@Category"].Value = this._Category;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Name", System.Data.OleDb.OleDbType.VarChar, 50));
                command.Parameters["@Name"].Value = this._Name;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Mail", System.Data.OleDb.OleDbType.VarChar, 100));
                command.Parameters["@Mail"].Value = this._Mail;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Website", System.Data.OleDb.OleDbType.VarChar, 200));
                command.Parameters["@Website"].Value = this._Website;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Comment", System.Data.OleDb.OleDbType.VarChar, -1));
                command.Parameters["@Comment"].Value = this._Comment;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Issue", System.Data.OleDb.OleDbType.Boolean));
                command.Parameters["@Issue"].Value = this._Issue;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CreateDate", System.Data.OleDb.OleDbType.Date));
                // The creation time comes from the server clock at insert, whatever CreateDate
                // holds.
                command.Parameters["@CreateDate"].Value = DateTime.Now;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@IPAddress", System.Data.OleDb.OleDbType.VarChar, 50));
                command.Parameters["@IPAddress"].Value = this._IPAddress;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Topic", System.Data.OleDb.OleDbType.VarChar, 100));
                command.Parameters["@Topic"].Value = this._Topic;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Content", System.Data.OleDb.OleDbType.VarChar, -1));
                command.Parameters["@Content"].Value = this._Content;
                command.ExecuteNonQuery();
                // @@identity is read on the same open connection right after the insert, which
                // ties the number to this row; read on another connection it would not give this
                // key.
                command.CommandText = "select @@identity";
                return Convert.ToInt32(command.ExecuteScalar());
            }
            finally
            {
                cn.Close();
            }
        }
	    /// <summary>
	    /// Writes only Comment, Issue and Topic to the row whose key is id. The other fields are
	    /// ignored, and setting Issue to true here is what makes the row appear in GetDS.
	    /// </summary>
	    public void UpdateData(int id)
	    {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "update Site_Comment set Comment=@Comment,Issue=@Issue,Topic=@Topic where pk_Comment=" + id;
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                // Added in the order Comment, Issue, Topic to match the SET list.
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Comment", System.Data.OleDb.OleDbType.VarChar, -1));
                command.Parameters["@Comment"].Value = this._Comment;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Issue", System.Data.OleDb.OleDbType.Boolean));
                command.Parameters["@Issue"].Value = this._Issue;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Topic", System.Data.OleDb.OleDbType.VarChar, 100));
                command.Parameters["@Topic"].Value = this._Topic;
                command.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
	    }	
	    /// <summary>
	    /// Passes a delete for key id to Sql.SqlQuery, with the int written into the statement: id
	    /// 12 gives pk_Comment=12.
	    /// </summary>
	    public void DeleteData(int id)
	    {
            Sql.SqlQuery("delete from Site_Comment where pk_Comment=" + id + "");
	    }
	}
}
