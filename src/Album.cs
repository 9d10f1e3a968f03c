/*
 * Holds one row of the Site_Album table in private fields behind plain properties, and moves that
 * row to and from the database over OleDb. Each data method opens its own connection from
 * Connection.ConnString(), runs its command and closes the connection in a finally block, so no
 * connection outlives a call. A caller sets the properties and then calls InsertData or
 * UpdateData, which write the current field values. GetData(id) goes the other way and fills the
 * fields from the row with that key. InsertData returns the new key, which can then be passed to
 * GetData, UpdateData, UpdateFileName or DeleteData.
 */
using System;
using System.Data.OleDb;

/// <summary>
/// 相簿
/// </summary>
namespace SolneLia.Web.Site
{
	public class Album
	{
		private int _fk_Category;
		/// <summary>
        /// 分類ID
        /// </summary>
		public int fk_Category
		{
			get
            {
                return this._fk_Category;
            }
			set 
            {
                this._fk_Category=value;
            }
		}

		private int _FileSize;
		/// <summary>
        /// 檔案大小
        /// </summary>
		public int FileSize
		{
			get
            {
                return this._FileSize;
            }
			set 
            {
                this._FileSize=value;
            }
		}
				
		private string _FileName;
		/// <summary>
        /// 檔案名稱
        /// </summary>
		public string FileName
		{
			get
            {
                return this._FileName;
            }
			set 
            {
                this._FileName=value;
            }
		}
		
		private string _FilePath;
		/// <summary>
        /// 檔案來源
        /// </summary>
		public string FilePath
		{
			get
            {
                return this._FilePath;
            }
			set 
            {
                this._FilePath=value;
            }
		}

		private string _Description;
		/// <summary>
        /// 說明
        /// </summary>
		public string Description
		{
			get
            {
                return this._Description;
            }
			set 
            {
                this._Description=value;
            }
		}

		/// <summary>
		/// Kept as a string. InsertData ignores it and stores the current time, and GetData never
		/// fills it, so it holds only what the caller set.
		/// </summary>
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
		/// Written only by InsertData. UpdateData leaves the stored creator as it was, and GetData
		/// does not read it back.
		/// </summary>
		private string _CreateBy;
		/// <summary>
        /// 建立者
        /// </summary>
		public string CreateBy
		{
			get
            {
                return this._CreateBy;
            }
			set 
            {
                this._CreateBy=value;
            }
        }

        //取得資料
        public void GetData(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "select * from Site_Album where pk_Album=@pk_Album";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                // The OleDb provider binds parameters by the order they are added, not by name, so
                // each Add must follow the order of the placeholders in the SQL text.
                myCmd.Parameters.Add(new OleDbParameter("@pk_Album", OleDbType.Integer));
                myCmd.Parameters["@pk_Album"].Value = id;
                OleDbDataReader myReader = myCmd.ExecuteReader();
                // If no row has this key, Read returns false and every field keeps its earlier
                // value, with no exception.
                if (myReader.Read())
                {
                    // A NULL column becomes an empty string through ToString, and Convert.ToInt32
                    // rejects that with a FormatException. The finally block still closes the
                    // connection.
                    this._fk_Category = Convert.ToInt32(myReader["fk_Category"].ToString());
                    this._FileSize = Convert.ToInt32(myReader["FileSize"].ToString());
                    this._FilePath = myReader["FilePath"].ToString();
                    this._FileName = myReader["FileName"].ToString();
                    this._Description = myReader["Description"].ToString();
                }
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// 新增ㄧ筆資料
        /// </summary>
        public int InsertData()
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "insert into Site_Album(fk_Category,FileSize,FileName,FilePath,Description,CreateDate,CreateBy) values (@fk_Category,@FileSize,@FileName,@FilePath,@Description,@CreateDate,@CreateBy)";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
                myCmd.Parameters["@fk_Category"].Value = this._fk_Category;
                myCmd.Parameters.Add(new OleDbParameter("@FileSize", OleDbType.Integer));
                myCmd.Parameters["@FileSize"].Value = this._FileSize;
                myCmd.Parameters.Add(new OleDbParameter("@FileName", OleDbType.VarChar, 200));
                myCmd.Parameters["@FileName"].Value = this._FileName;
                myCmd.Parameters.Add(new OleDbParameter("@FilePath", OleDbType.VarChar, 200));
                myCmd.Parameters["@FilePath"].Value = this._FilePath;
                myCmd.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarChar, 250));
                myCmd.Parameters["@Description"].Value = this._Description;
                myCmd.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
                // The creation time comes from the clock at insert time, not from the CreateDate
                // property.
                myCmd.Parameters["@CreateDate"].Value = DateTime.Now;
                myCmd.Parameters.Add(new OleDbParameter("@CreateBy", OleDbType.VarChar, 50));
                myCmd.Parameters["@CreateBy"].Value = this._CreateBy;
                myCmd.ExecuteNonQuery();
                // @@identity reports the last identity value made on this connection. It must
                // therefore be read on the same open connection right after the insert and before
                // the finally block closes it.
                myCmd.CommandText = "select @@identity";
                return Convert.ToInt32(myCmd.ExecuteScalar());	//回傳剛新增資料的 ID
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// 更新ㄧ筆資料
        /// </summary>
        public void UpdateData(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Only the five columns named here change, and CreateDate and CreateBy keep their
                // stored values. The id is part of the SQL text, so the five parameters are the
                // only placeholders, and the Add calls below must follow their order.
                string strSQL = "update Site_Album set fk_Category=@fk_Category,FileSize=@FileSize,FileName=@FileName,FilePath=@FilePath,Description=@Description where pk_Album=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
                myCmd.Parameters["@fk_Category"].Value = this._fk_Category;
                myCmd.Parameters.Add(new OleDbParameter("@FileSize", OleDbType.Integer));
                myCmd.Parameters["@FileSize"].Value = this._FileSize;
                myCmd.Parameters.Add(new OleDbParameter("@FileName", OleDbType.VarChar, 200));
                myCmd.Parameters["@FileName"].Value = this._FileName;
                myCmd.Parameters.Add(new OleDbParameter("@FilePath", OleDbType.VarChar, 200));
                myCmd.Parameters["@FilePath"].Value = this._FilePath;
                myCmd.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarChar, 250));
                myCmd.Parameters["@Description"].Value = this._Description;
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Writes only FileName to row id, so the name can change without resending the other
        /// columns. Set FileName before calling.
        /// </summary>
        public void UpdateFileName(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "update Site_Album set FileName=@FileName where pk_Album=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@FileName", OleDbType.VarChar, 200));
                myCmd.Parameters["@FileName"].Value = this._FileName;
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        } 
        /// <summary>
        /// 刪除該筆資料
        /// </summary>
        public void DeleteData(int id)
        {
            // The delete statement, with id appended as text, is handed to Sql.SqlQuery. No
            // connection is opened here.
            Sql.SqlQuery("delete from Site_Album where pk_Album=" + id);
        }
    }
}
