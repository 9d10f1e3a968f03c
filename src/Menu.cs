/*
 * Reads and writes rows of the Site_Menu table through OLE DB, holding one row at a time in the
 * instance's private fields. GetData, by key or by URL, fills those fields. InsertData and
 * UpdateData write them back, and SetSortID, UpMove and DownMove change only the SortID column.
 * Each method opens its own connection and closes it in a finally block, so the instance fields
 * are the only state shared between calls. UpMove and DownMove call GetData first, which
 * overwrites those fields. DeleteData runs through Sql.SqlQuery instead of a connection of its
 * own.
 */
using System;
using System.Data.OleDb;

namespace SolneLia.Web.Site
{
    //网站菜单
    public class Menu
    {
        #region 属性

        /// <summary>
        /// Maps one row of Site_Menu. ParentID links an entry to its parent entry in the same
        /// table.
        /// </summary>
        private int _pk_Menu;
        public int pk_Menu
        {
            get { return _pk_Menu; }
            set { _pk_Menu = value; }
        }

        /// <summary>
        /// Left unset, ParentID stays 0 and InsertData stores 0. DeleteData(id) also removes every
        /// row whose ParentID equals id.
        /// </summary>
        private int _ParentID;
        public int ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }

        /// <summary>
        /// Changed by SetSortID, UpMove and DownMove as well as by UpdateData; InsertData also
        /// stores it.
        /// </summary>
        private int _SortID;
        public int SortID
        {
            get { return _SortID; }
            set { _SortID = value; }
        }

        private string _MenuName;
        public string MenuName
        {
            get { return _MenuName; }
            set { _MenuName = value; }
        }

        /// <summary>
        /// GetData(string) matches rows on this column, so it doubles as the lookup key for a page
        /// path.
        /// </summary>
        private string _MenuUrl;
        public string MenuUrl
        {
            get { return _MenuUrl; }
            set { _MenuUrl = value; }
        }

        private string _MenuIcon;
        public string MenuIcon
        {
            get { return _MenuIcon; }
            set { _MenuIcon = value; }
        }

        private bool _Issue;
        public bool Issue
        {
            get { return _Issue; }
            set { _Issue = value; }
        }

        private int _Type;
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// InsertData stores Category, but UpdateData leaves the column as it was.
        /// </summary>
        private int _Category;
        public int Category
        {
            get { return _Category; }
            set { _Category = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 根据ID取得一条数据
        /// </summary>
        /// <param name="id">ID</param>
        public void GetData(int id)
        {
            // The connection is closed in the finally block even when a query or a conversion
            // throws; the reader is left to that close.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // id is an int, so the concatenated text holds only its digits and an optional
                // minus sign.
                string SqlCmd = "select * from Site_Menu where pk_Menu=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                OleDbDataReader myReader = myCommand.ExecuteReader();
                // When no row matches, no field is touched, and the instance keeps its earlier
                // values.
                if (myReader.Read())
                {
                    // Every column goes through ToString and then Convert. A DBNull column becomes
                    // an empty string, and Convert.ToInt32 of an empty string throws
                    // FormatException, leaving the fields assigned before it already changed.
                    this._pk_Menu = Convert.ToInt32(myReader["pk_Menu"].ToString());
                    this._ParentID = Convert.ToInt32(myReader["ParentID"].ToString());
                    this._SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    this._MenuName = myReader["MenuName"].ToString();
                    this._MenuUrl = myReader["MenuUrl"].ToString();
                    this._MenuIcon = myReader["MenuIcon"].ToString();
                    // Convert.ToBoolean accepts only the text "True" or "False" in any letter
                    // case, which is what ToString gives for a boolean column.
                    this._Issue = Convert.ToBoolean(myReader["Issue"].ToString());
                    this._Type = Convert.ToInt32(myReader["Type"].ToString());
                    this._Category = Convert.ToInt32(myReader["Category"].ToString());
                }
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 根据Path取得一条数据
        /// </summary>
        /// <param name="sPath">Path</param>
        public void GetData(string sPath)
        {
            // Same steps as GetData(int), but the key is a parameter value rather than text
            // concatenated into the query.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "select * from Site_Menu where MenuUrl=@MenuUrl";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                // The 200-character size matches the @MenuUrl parameter used by InsertData and
                // UpdateData.
                myCommand.Parameters.Add(new OleDbParameter("@MenuUrl", OleDbType.VarChar, 200));
                // A null path is sent as an empty string so the parameter always carries a value.
                myCommand.Parameters["@MenuUrl"].Value = sPath ?? "";
                OleDbDataReader myReader = myCommand.ExecuteReader();
                // Only the first matching row is read when several entries share a MenuUrl.
                if (myReader.Read())
                {
                    this._pk_Menu = Convert.ToInt32(myReader["pk_Menu"].ToString());
                    this._ParentID = Convert.ToInt32(myReader["ParentID"].ToString());
                    this._SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    this._MenuName = myReader["MenuName"].ToString();
                    this._MenuUrl = myReader["MenuUrl"].ToString();
                    this._MenuIcon = myReader["MenuIcon"].ToString();
                    this._Issue = Convert.ToBoolean(myReader["Issue"].ToString());
                    this._Type = Convert.ToInt32(myReader["Type"].ToString());
                    this._Category = Convert.ToInt32(myReader["Category"].ToString());
                }
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int InsertData()
        {
            // pk_Menu is not written; the database assigns the key and the method returns it. The
            // instance's own _pk_Menu stays unchanged.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Parameters follow the column order of this list, because OLE DB binds them by
                // position.
                string SqlCmd = "insert into Site_Menu(ParentID,SortID,MenuName,MenuUrl,MenuIcon,Issue,Type,Category) "
                    + "values (@ParentID,@SortID,@MenuName,@MenuUrl,@MenuIcon,@Issue,@Type,@Category)";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                // Each parameter is added and then looked up by name to set its value; the name
                // only finds it in the collection, while the order of Add calls decides the
                // binding.
                myCommand.Parameters.Add(new OleDbParameter("@ParentID", OleDbType.Integer));
                myCommand.Parameters["@ParentID"].Value = this._ParentID;
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = this._SortID;
                myCommand.Parameters.Add(new OleDbParameter("@MenuName", OleDbType.VarChar, 50));
                myCommand.Parameters["@MenuName"].Value = this._MenuName;
                myCommand.Parameters.Add(new OleDbParameter("@MenuUrl", OleDbType.VarChar, 200));
                myCommand.Parameters["@MenuUrl"].Value = this._MenuUrl;
                myCommand.Parameters.Add(new OleDbParameter("@MenuIcon", OleDbType.VarChar, 50));
                myCommand.Parameters["@MenuIcon"].Value = this._MenuIcon;
                myCommand.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                myCommand.Parameters["@Issue"].Value = this._Issue;
                myCommand.Parameters.Add(new OleDbParameter("@Type", OleDbType.Integer));
                myCommand.Parameters["@Type"].Value = this._Type;
                myCommand.Parameters.Add(new OleDbParameter("@Category", OleDbType.Integer));
                myCommand.Parameters["@Category"].Value = this._Category;
                myCommand.ExecuteNonQuery();
                // The same command object is reused, so the second statement runs on the
                // connection that is still open from the insert.
                myCommand.CommandText = "select @@identity";
                // @@identity must run on the same open connection that did the insert to return
                // the new key.
                return Convert.ToInt32(myCommand.ExecuteScalar());
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="id">ID</param>
        public void UpdateData(int id)
        {
            // The target row comes from id, not from pk_Menu. A Menu loaded from one row can be
            // written over another, as the tests do with an instance read by URL.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Category is not in the SET list, so an update never changes it, even though the
                // property is set.
                string SqlCmd = "update Site_Menu set ParentID=@ParentID,SortID=@SortID,"
                    + "MenuName=@MenuName,MenuUrl=@MenuUrl,MenuIcon=@MenuIcon,Issue=@Issue,"
                    + "Type=@Type where pk_Menu=" + id;
                // Seven parameters are bound in the order their placeholders appear in the SET
                // list; the key in the WHERE clause is literal text.
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                myCommand.Parameters.Add(new OleDbParameter("@ParentID", OleDbType.Integer));
                myCommand.Parameters["@ParentID"].Value = this._ParentID;
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = this._SortID;
                myCommand.Parameters.Add(new OleDbParameter("@MenuName", OleDbType.VarChar, 50));
                myCommand.Parameters["@MenuName"].Value = this._MenuName;
                myCommand.Parameters.Add(new OleDbParameter("@MenuUrl", OleDbType.VarChar, 200));
                myCommand.Parameters["@MenuUrl"].Value = this._MenuUrl;
                myCommand.Parameters.Add(new OleDbParameter("@MenuIcon", OleDbType.VarChar, 50));
                myCommand.Parameters["@MenuIcon"].Value = this._MenuIcon;
                myCommand.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                myCommand.Parameters["@Issue"].Value = this._Issue;
                myCommand.Parameters.Add(new OleDbParameter("@Type", OleDbType.Integer));
                myCommand.Parameters["@Type"].Value = this._Type;
                // When no row has pk_Menu equal to id, nothing is updated and no error is raised.
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="id">ID</param>
        public void DeleteData(int id)
        {
            // This removes the entry and its direct children only. Entries whose parent is one of
            // those children remain.
            Sql.SqlQuery("delete from Site_Menu where pk_Menu=" + id + " or ParentID=" + id + "");
        }

        /// <summary>
        /// 设置排序
        /// </summary>
        /// <param name="id">菜单ID</param>
        /// <param name="sortID">排序ID</param>
        public void SetSortID(int id, int sortID)
        {
            // SortID is written straight to the row without loading it, so this instance's fields,
            // including _SortID, keep their old values.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "update Site_Menu set SortID=@SortID where pk_Menu=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = sortID;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 菜单向上移动
        /// </summary>
        /// <param name="id">菜单ID</param>
        public void UpMove(int id)
        {
            // The update command is built before GetData runs. GetData then opens and closes a
            // second connection while Conn is still open.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "update Site_Menu set SortID=@SortID where pk_Menu=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                // GetData reloads every field of this instance, so unsaved property values are
                // lost.
                this.GetData(id);
                // The parameter gets its value only after GetData has refreshed _SortID, so the
                // new value is based on the stored row and not on the caller's property.
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                // For menus, moving up lowers SortID by one. A SortID of 5 becomes 4, with no swap
                // against the neighbouring entry.
                myCommand.Parameters["@SortID"].Value = this._SortID - 1;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 菜单向下移动
        /// </summary>
        /// <param name="id">菜单ID</param>
        public void DownMove(int id)
        {
            // Same steps as UpMove, with the opposite step; calling it twice on SortID 6 gives 8.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "update Site_Menu set SortID=@SortID where pk_Menu=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                // If id matches no row, _SortID keeps whatever this instance held, and the UPDATE
                // then touches no row.
                this.GetData(id);
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                // For menus, moving down raises SortID by one.
                myCommand.Parameters["@SortID"].Value = this._SortID + 1;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }
        #endregion
    }
}
