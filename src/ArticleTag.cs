/*
 * Keeps one Site_ArticleTag row, a key and a name, in memory and reads, inserts, updates or
 * deletes it over OLE DB. GetData is the only method that sets _pk_Tag. InsertData returns the new
 * key without storing it, and UpdateData and DeleteData use their id argument rather than the
 * field. Each method that opens a connection closes it in a finally block.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;

namespace SolneLia.Web.Site
{
    /// <summary>
    /// 实体类  对应表Site_ArticleTag
    /// </summary>
    public class ArticleTag
    {
        #region 定义好默认值的private字段

        /// <summary>
        /// Stays 0 until GetData finds a row or a caller sets pk_Tag.
        /// </summary>
        private int _pk_Tag;
        private string _Name;

        #endregion

        #region 定义属性用于接收和返回private字段值

        public int pk_Tag
        {
            set
            {
                _pk_Tag = value;
            }
            get
            {
                return this._pk_Tag;
            }
        }

        /// <summary>
        /// 标签名称
        /// </summary>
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

        #endregion


        /// <summary>
        /// 读取一个表Site_ArticleTag
        /// </summary>
        /// <param name="id">pk_Tag</param>
        public void GetData(int id)
        {
            OleDbConnection conn = new OleDbConnection(Connection.ConnString());
            try
            {
                conn.Open();
                // The integer id is appended to the SQL text, so id 12 yields "where pk_Tag=12";
                // an id with no row leaves both fields as they were.
                string sql = "select * from Site_ArticleTag where pk_Tag=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                OleDbDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    // The key is read back from the row, so after a successful call pk_Tag equals
                    // the id passed in.
                    _pk_Tag = Convert.ToInt32(rdr["pk_Tag"].ToString());
                    _Name = rdr["Name"].ToString();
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
                string sqlInsert = "insert into Site_ArticleTag(Name) values (@Name)";
                OleDbCommand cmd = new OleDbCommand(sqlInsert, conn);

                // As the only parameter, its position matches the single placeholder in the
                // insert.
                cmd.Parameters.Add(new OleDbParameter("@Name", OleDbType.VarChar, 50));
                cmd.Parameters["@Name"].Value = _Name;

                cmd.ExecuteNonQuery();
                //获取刚刚插入的ID
                cmd.CommandText = "select @@identity";
                // Runs on the same open connection as the insert, since @@identity reports the
                // last identity generated on that connection; the connection must stay open until
                // this line.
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

                // Only Name is written, and the target row comes from id, not from the pk_Tag
                // property.
                string sql = "update Site_ArticleTag set Name=@Name where pk_Tag=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);

                cmd.Parameters.Add(new OleDbParameter("@Name", OleDbType.VarChar, 50));
                cmd.Parameters["@Name"].Value = _Name;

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
            // Delegates to Sql.SqlQuery; the in-memory fields keep their values after the row is
            // gone.
            Sql.SqlQuery("delete from Site_ArticleTag where pk_Tag=" + id);
        }

    }
}
