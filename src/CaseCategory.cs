/*
 * Maps one row of Site_CaseCategory onto private fields behind plain properties and reads or
 * writes it over OleDb, opening and closing a new connection in each data method. GetData loads
 * every column by key. InsertData and UpdateData write from the fields, but each writes a
 * different subset of columns, so a property set before the call is not always stored. Ordering
 * lives in SortID and IndexID and is changed through separate methods. Each of those updates a
 * single row, so reordering many categories takes one call per row.
 */
using System;
using System.Data.OleDb;
 
namespace SolneLia.Web.Site
{
	/// <summary>
    /// 案例類別
	/// </summary>
	public class CaseCategory
	{
        private int _pk_Category;
		/// <summary>
        /// 分類ID
        /// </summary>
		public int pk_Category
		{
			get
            {
                return this._pk_Category;
            }
			set 
            {
                this._pk_Category=value;
            }
		}

		private string _Name;
		/// <summary>
        /// 英文
        /// </summary>
		public string Name
		{
			get
            {
                return this._Name;
            }
			set 
            {
                this._Name=value;
            }
		}

		private string _CategoryText;
		/// <summary>
        /// 分類名稱
        /// </summary>
		public string CategoryText
		{
			get
            {
                return this._CategoryText;
            }
			set 
            {
                this._CategoryText=value;
            }
		}

		/// <summary>
		/// Filled by GetData only. No method here stores this property's value.
		/// </summary>
		private int _Counts;
		/// <summary>
        /// 筆數
        /// </summary>
		public int Counts
		{
			get
            {
                return this._Counts;
            }
			set 
            {
                this._Counts=value;
            }
		}

		private int _SortID;
		/// <summary>
        /// 排序
        /// </summary>
		public int SortID
		{
			get
            {
                return this._SortID;
            }
			set 
            {
                this._SortID=value;
            }
		}

        /// <summary>
        /// Read by GetData, but neither InsertData nor UpdateData writes it. UpdateIndexID is the
        /// only method here that stores this column.
        /// </summary>
        private int _IndexID;
        public int IndexID
        {
            get
            {
                return this._IndexID;
            }
            set
            {
                this._IndexID = value;
            }
        }

		private bool _Visible;
		/// <summary>
        /// 顯示
        /// </summary>
		public bool Visible
		{
			get
            {
                return this._Visible;
            }
			set 
            {
                this._Visible=value;
            }
		}

        public void GetData(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // If no row matches, Read returns false and the fields keep their earlier values.
                string strSQL = "select * from Site_CaseCategory where pk_Category=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                OleDbDataReader myReader = myCmd.ExecuteReader();
                if (myReader.Read())
                {
                    this._pk_Category = Convert.ToInt32(myReader["pk_Category"].ToString());
                    this._Name = myReader["Name"].ToString();
                    this._CategoryText = myReader["CategoryText"].ToString();
                    this._Counts = Convert.ToInt32(myReader["Counts"].ToString());
                    this._SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    this._IndexID = Convert.ToInt32(myReader["IndexID"].ToString());
                    // Convert.ToBoolean accepts the text True or False in any case, which is what
                    // a boolean column gives through ToString. An empty string from a NULL value
                    // throws a FormatException.
                    this._Visible = Convert.ToBoolean(myReader["Visible"].ToString());
                }
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// 新增ㄧ筆資料到完全表
        /// </summary>
        public int InsertData()
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // IndexID is not in the column list, so a new row gets whatever the table supplies
                // for it.
                string strSQL = "insert into Site_CaseCategory(Name,CategoryText,Counts,SortID,Visible) values (@Name,@CategoryText,@Counts,@SortID,@Visible)";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@Name", OleDbType.VarChar, 50));
                myCmd.Parameters["@Name"].Value = this._Name;
                myCmd.Parameters.Add(new OleDbParameter("@CategoryText", OleDbType.VarChar, 50));
                myCmd.Parameters["@CategoryText"].Value = this._CategoryText;
                myCmd.Parameters.Add(new OleDbParameter("@Counts", OleDbType.Integer));
                // Every new category starts with Counts 0, whatever the Counts property holds.
                myCmd.Parameters["@Counts"].Value = 0;
                myCmd.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCmd.Parameters["@SortID"].Value = this._SortID;
                myCmd.Parameters.Add(new OleDbParameter("@Visible", OleDbType.Boolean));
                myCmd.Parameters["@Visible"].Value = this._Visible;
                myCmd.ExecuteNonQuery();
                // @@identity must be read on this same connection before the finally block closes
                // it, since it reports the last identity created on that connection.
                myCmd.CommandText = "select @@identity";
                return Convert.ToInt32(myCmd.ExecuteScalar());
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// 更新一筆資料到完全表
        /// </summary>
        public void UpdateData(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Only Name, CategoryText and Visible change; SortID, IndexID and Counts keep
                // their stored values. Parameters are added in placeholder order because OleDb
                // binds them by position.
                string strSQL = "update Site_CaseCategory set Name=@Name,CategoryText=@CategoryText,Visible=@Visible where pk_Category=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@Name", OleDbType.VarChar, 50));
                myCmd.Parameters["@Name"].Value = this._Name;
                myCmd.Parameters.Add(new OleDbParameter("@CategoryText", OleDbType.VarChar, 50));
                myCmd.Parameters["@CategoryText"].Value = this._CategoryText;
                myCmd.Parameters.Add(new OleDbParameter("@Visible", OleDbType.Boolean));
                myCmd.Parameters["@Visible"].Value = this._Visible;
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// 刪除完全表該筆資料
        /// </summary>
        public void DeleteData(int id)
        {
            // The delete statement is handed to Sql.SqlQuery rather than run on a connection
            // opened here.
            Sql.SqlQuery("delete from Site_CaseCategory where pk_Category=" + id);
        }
        /// <summary>
        /// 用來排序
        /// </summary>
        public void UpdateSortID(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "update Site_CaseCategory set SortID=@SortID where pk_Category=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                // The key itself is written as the sort value, so row 7 ends with SortID 7.
                // SetSortID is the method that stores any other value.
                myCmd.Parameters["@SortID"].Value = id;
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        public void UpdateIndexID(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "update Site_CaseCategory set IndexID=@IndexID where pk_Category=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@IndexID", OleDbType.Integer));
                // As in UpdateSortID, the key becomes the value: row 12 ends with IndexID 12.
                myCmd.Parameters["@IndexID"].Value = id;
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 用來設定排序
        /// </summary>
        public void SetSortID(int id, int sortID)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "update Site_CaseCategory set SortID=@SortID where pk_Category=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                // The stored value comes from sortID. SetSortID(5, 2) sets row 5's SortID to 2
                // without shifting any other row, so two rows can end up with the same SortID.
                myCmd.Parameters["@SortID"].Value = sortID;
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }
    }
}
