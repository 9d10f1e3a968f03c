/*
 * Represents one Site_Content article row and keeps it in step with the database through OleDb,
 * opening a fresh connection in each data method. An article can be found by its key or by its
 * Tag, and lookup and delete each come in those two forms. Every method that changes rows
 * afterwards calls String.RemoveCache with the key SolneLia_Contact. That call comes after the
 * statement, so when the statement throws, the cache call is skipped.
 */
using System;
using System.Data.OleDb;

namespace SolneLia.Web.Site
{
	/// <summary>
	/// 文章
	/// </summary>
	public class Content
	{
		/// <summary>
		/// Set by GetData(string) from the row it finds. GetData(int) leaves it as it was, so after
		/// a lookup by key it holds id only if the caller set it.
		/// </summary>
		private int _pk_Content;
		/// <summary>
        /// 文章ID
        /// </summary>
		public int pk_Content
		{
			get
            {
                return this._pk_Content;
            }
			set 
            {
                this._pk_Content=value;
            }
		}

		private string _Title;
		/// <summary>
        /// 標題
        /// </summary>
		public string Title
		{
			get
            {
                return this._Title;
            }
			set 
            {
                this._Title=value;
            }
		}

		private string _Contents;
		/// <summary>
        /// 內容
        /// </summary>
		public string Contents
		{
			get
            {
                return this._Contents;
            }
			set 
            {
                this._Contents=value;
            }
		}

		private string _Tag;
		/// <summary>
        /// 標籤
        /// </summary>
		public string Tag
		{
			get
            {
                return this._Tag;
            }
			set 
            {
                this._Tag=value;
            }
		}

		private string _CreateDate;
		/// <summary>
        /// 建立日期
        /// </summary>
		public string CreateDate
		{
			get
            {
                return this._CreateDate;
            }
			set 
            {
                this._CreateDate=value;
            }
		}

		/// <summary>
		/// Written by UpdateData with the current time and left out of InsertData. A new article
		/// therefore keeps whatever the table gives this column until its first update.
		/// </summary>
		private string _Modified;
		/// <summary>
        /// 修改日期
        /// </summary>
		public string Modified
		{
			get
            {
                return this._Modified;
            }
			set 
            {
                this._Modified=value;
            }
		}

		private bool _Issue;
		/// <summary>
        /// 發行
        /// </summary>
		public bool Issue
		{
			get
            {
                return this._Issue;
            }
			set 
            {
                this._Issue=value;
            }
		}

		/// <summary>
		/// Stored by InsertData only. UpdateData does not write it, so the value chosen at creation
		/// survives every UpdateData call.
		/// </summary>
		private bool _IsModule;
		/// <summary>
        /// 預設
        /// </summary>
		public bool IsModule
		{
			get
            {
                return this._IsModule;
            }
			set 
            {
                this._IsModule=value;
            }
        }

        public void GetData(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "select * from Site_Content where pk_Content=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                OleDbDataReader myReader = myCmd.ExecuteReader();
                // With no matching row the fields keep their earlier values. The two flags go
                // through Convert.ToBoolean, which throws on the empty string a NULL column
                // yields.
                if (myReader.Read())
                {
                    this._Title = myReader["Title"].ToString();
                    this._Contents = myReader["Contents"].ToString();
                    this._Tag = myReader["Tag"].ToString();
                    this._CreateDate = myReader["CreateDate"].ToString();
                    this._Modified = myReader["Modified"].ToString();
                    this._Issue = Convert.ToBoolean(myReader["Issue"].ToString());
                    this._IsModule = Convert.ToBoolean(myReader["IsModule"].ToString());
                }
            }
            finally
            {
                Conn.Close();
            }
        }

        public void GetData(string sTag)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Tag is not required to be unique here. If several rows share it, only the first
                // row the reader returns is loaded.
                string strSQL = "select * from Site_Content where Tag=@Tag";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@Tag", OleDbType.VarChar, 100));
                myCmd.Parameters["@Tag"].Value = sTag;
                OleDbDataReader myReader = myCmd.ExecuteReader();
                if (myReader.Read())
                {
                    // This overload also fills the key, so an article found by tag can then be
                    // passed by pk_Content to UpdateData or DeleteData(int).
                    this._pk_Content = Convert.ToInt32(myReader["pk_Content"].ToString());
                    this._Title = myReader["Title"].ToString();
                    this._Contents = myReader["Contents"].ToString();
                    this._Tag = myReader["Tag"].ToString();
                    this._CreateDate = myReader["CreateDate"].ToString();
                    this._Modified = myReader["Modified"].ToString();
                    this._Issue = Convert.ToBoolean(myReader["Issue"].ToString());
                    this._IsModule = Convert.ToBoolean(myReader["IsModule"].ToString());
                }
            }
            finally
            {
                Conn.Close();
            }
        }

        public int InsertData()
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "insert into Site_Content(Title,Contents,Tag,CreateDate,Issue,IsModule) values (@Title,@Contents,@Tag,@CreateDate,@Issue,@IsModule)";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@Title", OleDbType.VarChar, 200));
                myCmd.Parameters["@Title"].Value = this._Title;
                myCmd.Parameters.Add(new OleDbParameter("@Contents", OleDbType.VarChar, -1));
                myCmd.Parameters["@Contents"].Value = this._Contents;
                myCmd.Parameters.Add(new OleDbParameter("@Tag", OleDbType.VarChar, 100));
                myCmd.Parameters["@Tag"].Value = this._Tag;
                myCmd.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
                // CreateDate is taken from the clock at insert time, and the CreateDate property
                // is ignored.
                myCmd.Parameters["@CreateDate"].Value = DateTime.Now;
                myCmd.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                myCmd.Parameters["@Issue"].Value = this._Issue;
                myCmd.Parameters.Add(new OleDbParameter("@IsModule", OleDbType.Boolean));
                myCmd.Parameters["@IsModule"].Value = this._IsModule;
                myCmd.ExecuteNonQuery();
				// The cache entry is removed once the row is stored, so no other request caches the
				// old box again.
				String.RemoveCache("SolneLia_Contact");
                // CommandText is swapped on the same command and connection, so @@identity still
                // refers to the insert just run. This must stay ahead of the finally block that
                // closes the connection.
                myCmd.CommandText = "select @@identity";
                return Convert.ToInt32(myCmd.ExecuteScalar());
            }
            finally
            {
                Conn.Close();
            }
        }

        public void UpdateData(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Title, Contents, Tag, Modified and Issue change, while CreateDate and IsModule
                // keep their stored values. The id is in the SQL text, so only the five parameters
                // bind, in the order added.
                string strSQL = "update Site_Content set Title=@Title,Contents=@Contents,Tag=@Tag,Modified=@Modified,Issue=@Issue where pk_Content=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@Title", OleDbType.VarChar, 200));
                myCmd.Parameters["@Title"].Value = this._Title;
                myCmd.Parameters.Add(new OleDbParameter("@Contents", OleDbType.VarChar, -1));
                myCmd.Parameters["@Contents"].Value = this._Contents;
                myCmd.Parameters.Add(new OleDbParameter("@Tag", OleDbType.VarChar, 100));
                myCmd.Parameters["@Tag"].Value = this._Tag;
                myCmd.Parameters.Add(new OleDbParameter("@Modified", OleDbType.Date));
                // Modified is stamped with the current time on each update, whatever the Modified
                // property holds.
                myCmd.Parameters["@Modified"].Value = DateTime.Now;
                myCmd.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                myCmd.Parameters["@Issue"].Value = this._Issue;
                myCmd.ExecuteNonQuery();
				// As in InsertData, the cache entry is removed once the statement has run.
				String.RemoveCache("SolneLia_Contact");
            }
            finally
            {
                Conn.Close();
            }
        }

        public void DeleteData(int id)
        {
            // Neither delete overload removes the Site_ContentImages rows whose fk_Content points
            // at this content page.
            Sql.SqlQueryDS("delete from Site_Content where pk_Content=" + id);
            // Here the cache call follows Sql.SqlQueryDS with no try block, so if that call
            // throws, the cache key is not removed.
            String.RemoveCache("SolneLia_Contact");
        }

        public void DeleteData(string tag)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Deletes every row whose Tag equals the given text, not only the first one,
                // whereas GetData(string) loads just one.
                string strSQL = "delete from Site_Content where Tag=@Tag";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@Tag", OleDbType.VarChar, 100));
                myCmd.Parameters["@Tag"].Value = tag;
                myCmd.ExecuteNonQuery();
                String.RemoveCache("SolneLia_Contact");
            }
            finally
            {
                Conn.Close();
            }
        }
    }
}
