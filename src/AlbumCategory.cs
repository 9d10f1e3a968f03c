/*
 * Maps one row of Site_AlbumCategory onto five private fields and moves them between the object
 * and the database over OLE DB. GetData fills the fields from the row whose pk_Category equals the
 * given id. InsertData and UpdateData write the current field values back, so callers set the
 * properties first and then call one of them. The key itself is never held in the object: read,
 * update and delete take it as an argument, and InsertData returns the new one. Each method that
 * opens a connection closes it in a finally block.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;

namespace SolneLia.Web.Site
{
    /// <summary>
    /// 实体类  对应表Site_AlbumCategory
    /// </summary>
    public class AlbumCategory
    {
        #region 定义好默认值的private字段

        /// <summary>
        /// No field has an initializer, so until GetData finds a row the strings are null, SortID
        /// is 0 and Visible is false, and InsertData writes those values as they are.
        /// </summary>
        private string _Name;
        private int _SortID;
        private bool _Visible;
        private string _ImageUrl;
        private string _Remark;

        #endregion

        #region 定义属性用于接收和返回private字段值

        public string Name
        {
            set
            {
                _Name = value;
            }
            get
            {
                return this._Name;
            }
        }

        public int SortID
        {
            set
            {
                _SortID = value;
            }
            get
            {
                return this._SortID;
            }
        }

        public bool Visible
        {
            set
            {
                _Visible = value;
            }
            get
            {
                return this._Visible;
            }
        }

        public string ImageUrl
        {
            set
            {
                _ImageUrl = value;
            }
            get
            {
                return this._ImageUrl;
            }
        }

        public string Remark
        {
            set
            {
                _Remark = value;
            }
            get
            {
                return this._Remark;
            }
        }

        #endregion


        /// <summary>
        /// 读取一个表Site_AlbumCategory
        /// </summary>
        /// <param name="id">pk_Category</param>
        public void GetData(int id)
        {
            // A new connection is built from Connection.ConnString on each call and closed in the
            // finally block even if the query or a conversion throws.
            OleDbConnection conn = new OleDbConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string sql = "select * from Site_AlbumCategory where pk_Category=@pk_Category";
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                // The OLE DB provider binds parameters by their position in the command, not by
                // name, so the order of Add calls must follow the order of the placeholders in the
                // SQL text.
                cmd.Parameters.Add(new OleDbParameter("@pk_Category", OleDbType.Integer));
                cmd.Parameters["@pk_Category"].Value = id;
                OleDbDataReader rdr = cmd.ExecuteReader();
                // With no matching row Read returns false and every field keeps its previous
                // value; the method gives no sign that nothing was found.
                if (rdr.Read())
                {
                    _Name = rdr["Name"].ToString();
                    _Remark = rdr["Remark"].ToString();
                    _ImageUrl = rdr["ImageUrl"].ToString();
                    // Both values pass through ToString first: Convert.ToBoolean accepts the
                    // "True"/"False" text a boolean column yields, while a NULL in Visible or
                    // SortID becomes an empty string on which these conversions throw
                    // FormatException.
                    _Visible = Convert.ToBoolean(rdr["Visible"].ToString());
                    _SortID = Convert.ToInt32(rdr["SortID"].ToString());
                }
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// 插入一行数据
        /// </summary>
        public int InsertData()
        {
            OleDbConnection conn = new OleDbConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string sqlInsert = "insert into Site_AlbumCategory(Name,SortID,Visible,ImageUrl,Remark) values (@Name,@SortID,@Visible,@ImageUrl,@Remark)";
                OleDbCommand cmd = new OleDbCommand(sqlInsert, conn);

                // The five Add calls follow the column order Name, SortID, Visible, ImageUrl,
                // Remark of the insert statement; reordering one side without the other would swap
                // values between columns.
                cmd.Parameters.Add(new OleDbParameter("@Name", OleDbType.VarChar, 100));
                cmd.Parameters["@Name"].Value = _Name;

                cmd.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                cmd.Parameters["@SortID"].Value = _SortID;

                cmd.Parameters.Add(new OleDbParameter("@Visible", OleDbType.Boolean));
                cmd.Parameters["@Visible"].Value = _Visible;

                cmd.Parameters.Add(new OleDbParameter("@ImageUrl", OleDbType.VarChar, 200));
                cmd.Parameters["@ImageUrl"].Value = _ImageUrl;

                cmd.Parameters.Add(new OleDbParameter("@Remark", OleDbType.VarChar, 200));
                cmd.Parameters["@Remark"].Value = _Remark;

                // The insert runs first and only then is CommandText replaced, so a failed insert
                // throws before any key is read.
                cmd.ExecuteNonQuery();
                //获取刚刚插入的ID
                cmd.CommandText = "select @@identity";
                // This reuses the same command on the still-open connection because @@identity
                // reports the last identity generated on that connection; it must run before the
                // finally block closes it. The key is returned but not stored in this object.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// 更新一行数据
        /// </summary>
        public void UpdateData(int id)
        {
            OleDbConnection conn = new OleDbConnection(Connection.ConnString());
            try
            {
                conn.Open();

                // The id is concatenated as an integer, so id 7 gives "... where pk_Category=7";
                // if no row has that key the statement changes nothing and no error is raised.
                string sql = "update Site_AlbumCategory set Name=@Name,SortID=@SortID,Visible=@Visible,ImageUrl=@ImageUrl,Remark=@Remark where pk_Category=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);

                cmd.Parameters.Add(new OleDbParameter("@Name", OleDbType.VarChar, 100));
                cmd.Parameters["@Name"].Value = _Name;

                cmd.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                cmd.Parameters["@SortID"].Value = _SortID;

                cmd.Parameters.Add(new OleDbParameter("@Visible", OleDbType.Boolean));
                cmd.Parameters["@Visible"].Value = _Visible;

                cmd.Parameters.Add(new OleDbParameter("@ImageUrl", OleDbType.VarChar, 200));
                cmd.Parameters["@ImageUrl"].Value = _ImageUrl;

                cmd.Parameters.Add(new OleDbParameter("@Remark", OleDbType.VarChar, 200));
                cmd.Parameters["@Remark"].Value = _Remark;

                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void DeleteData(int id)
        {
            // Deletes by key through Sql.SqlQuery instead of opening a connection here; the
            // object's fields are left untouched.
            Sql.SqlQuery("delete from Site_AlbumCategory where pk_Category=" + id);
        }

    }
}
