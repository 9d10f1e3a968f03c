/*
 * Maps one row of the Site_Service table onto a plain object and reads or writes it through OLE
 * DB. GetData fills the fields from the row whose IndexID matches, InsertData adds a row from six
 * of the fields and returns its new key, and UpdateData writes nine fields back by IndexID. Each
 * of these opens its own connection from Connection.ConnString and closes it in a finally block,
 * so no connection outlives a call. DeleteData instead removes by pk_Service through Sql.SqlQuery,
 * and GetArrString is a standalone helper that splits a pipe-delimited string into five slots.
 */
using System;
using System.Data.OleDb;

namespace SolneLia.Web.Site
{
    public class Service
    {
        /// <summary>
        /// Row key read back by GetData; InsertData and UpdateData never write it, so the database
        /// decides it.
        /// </summary>
        private int _pk_Service;
        private string _SevName;
        private string _SevTitle;
        private string _SevID;
        private string _SevSite;
        private string _SevLogo;
        /// <summary>
        /// Filled only by GetData; UpdateData selects its row by its own argument, not by this
        /// field.
        /// </summary>
        private int _IndexID;
        private bool _Visible;
        /// <summary>
        /// Start and end times are kept as text and sent as 255-character VarChar values, so no
        /// date parsing happens here.
        /// </summary>
        private string _StartTime;
        private string _EndTime;
        private string _Remark;

        public int pk_Service
        {
            get { return _pk_Service; }
            set { _pk_Service = value; }
        }
        public string SevName
        {
            get { return _SevName; }
            set { _SevName = value; }
        }
        public string SevTitle
        {
            get { return _SevTitle; }
            set { _SevTitle = value; }
        }
        public string SevID
        {
            get { return _SevID; }
            set { _SevID = value; }
        }
        public string SevSite
        {
            get { return _SevSite; }
            set { _SevSite = value; }
        }
        public string SevLogo
        {
            get { return _SevLogo; }
            set { _SevLogo = value; }
        }
        public int IndexID
        {
            get { return _IndexID; }
            set { _IndexID = value; }
        }
        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        #region 方法

        //实体类赋值
        public void GetData(string id)
        {
            // The object keeps whatever values it held before if no row has this IndexID, since
            // nothing is cleared and no exception is raised.
            OleDbConnection con = new OleDbConnection(Connection.ConnString());
            try
            {
                con.Open();
                string sql = "select top 1 * from Site_Service where IndexID=@IndexID";
                OleDbCommand cmd = new OleDbCommand(sql, con);
                cmd.Parameters.Add(new OleDbParameter("@IndexID", OleDbType.Integer));
                // The id arrives as a string but the parameter is typed Integer, so it is
                // converted when the command runs and a non-numeric id fails there.
                cmd.Parameters["@IndexID"].Value = id;
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // Numeric columns go through ToString then Convert.ToInt32, so a null column
                    // yields an empty string and throws a FormatException.
                    _pk_Service = Convert.ToInt32(dr["pk_Service"].ToString());
                    _SevName =  dr["SevName"].ToString();
                    _SevTitle =  dr["SevTitle"].ToString();
                    _SevID =  dr["SevID"].ToString();
                    _SevSite =  dr["SevSite"].ToString();
                    _SevLogo =  dr["SevLogo"].ToString();
                    _IndexID = Convert.ToInt32(dr["IndexID"].ToString());
                    // Convert.ToBoolean accepts the "True" or "False" text that a boolean column
                    // prints as.
                    _Visible = Convert.ToBoolean(dr["Visible"].ToString());
                    _StartTime =  dr["StartTime"].ToString();
                    _EndTime =  dr["EndTime"].ToString();
                    _Remark =  dr["Remark"].ToString();
                }
            }
            finally
            {
                // Runs even when reading throws, so the connection is released on every path.
                con.Close();
            }
        }

        //返回数组
        public string[] GetArrString(string str)
        {
            // Callers always get exactly five slots, so indexing 0 to 4 is safe even for null or
            // short input, which leave the unfilled slots "".
            string[] arrSevName = new string[] { "", "", "", "", "" };
            if (str != null)
            {
                //把字符串末尾的"|"去掉
                if (str.Length > 0)
                {
                    // Drops the last character on the assumption that it is a trailing "|"; for
                    // example "a|b|c|" becomes "a|b|c" and then fills "a","b","c","","".
                    str = str.Substring(0, str.Length - 1);
                }
                //把字符串里的"|" 去掉
                string[] arrStr = str.Split('|');
                // Fields past the fifth are dropped. Missing trailing fields stay "".
                for (int i = 0; i < arrStr.Length && i < arrSevName.Length; i++)
                {
                    arrSevName[i] = arrStr[i];
                }
            }
            return arrSevName;
        }

        //插入记录，并返回自增值
        public int InsertData()
        {
            OleDbConnection con = new OleDbConnection(Connection.ConnString());
            try
            {
                con.Open();
                // IndexID, StartTime, EndTime and Remark are not inserted, so the new row gets
                // their table defaults.
                string sql = "insert into Site_Service(SevName,SevTitle,SevID,SevSite,SevLogo,Visible) values (@SevName,@SevTitle,@SevID,@SevSite,@SevLogo,@Visible)";
                OleDbCommand cmd = new OleDbCommand(sql, con);
                // OLE DB binds parameters by position, not by name, so the Add calls must stay in
                // the same order as the placeholders in the SQL text.
                cmd.Parameters.Add(new OleDbParameter("@SevName", OleDbType.VarChar, 255));
                cmd.Parameters["@SevName"].Value = this._SevName;
                cmd.Parameters.Add(new OleDbParameter("@SevTitle", OleDbType.VarChar, 255));
                cmd.Parameters["@SevTitle"].Value = this._SevTitle;
                cmd.Parameters.Add(new OleDbParameter("@SevID", OleDbType.VarChar, 255));
                cmd.Parameters["@SevID"].Value = this._SevID;
                cmd.Parameters.Add(new OleDbParameter("@SevSite", OleDbType.VarChar, 255));
                cmd.Parameters["@SevSite"].Value = this._SevSite;
                cmd.Parameters.Add(new OleDbParameter("@SevLogo", OleDbType.VarChar, 255));
                cmd.Parameters["@SevLogo"].Value = this._SevLogo;
                cmd.Parameters.Add(new OleDbParameter("@Visible", OleDbType.Boolean));
                cmd.Parameters["@Visible"].Value = this._Visible;

                cmd.ExecuteNonQuery();
                // The same command and open connection are reused so @@identity reports the
                // autonumber produced by the insert just run; closing first would lose it.
                cmd.CommandText = "select @@identity";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            finally
            {
                con.Close();
            }
        }

        //根据IndexID修改实体类表的记录
        public void UpdateData(int id)
        {
            OleDbConnection con = new OleDbConnection(Connection.ConnString());
            try
            {
                con.Open();
                // The row is chosen by the id argument, not by the _IndexID field, and the nine
                // placeholders are matched by their position in the order the parameters are added
                // below.
                string sql = "update Site_Service set SevName=@SevName,SevTitle=@SevTitle,SevID=@SevID,SevSite=@SevSite,SevLogo=@SevLogo,Visible=@Visible,StartTime=@StartTime,EndTime=@EndTime,Remark=@Remark where IndexID=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, con);
                cmd.Parameters.Add(new OleDbParameter("@SevName", OleDbType.VarChar, 255));
                cmd.Parameters["@SevName"].Value = this._SevName;
                cmd.Parameters.Add(new OleDbParameter("@SevTitle", OleDbType.VarChar, 255));
                cmd.Parameters["@SevTitle"].Value = this._SevTitle;
                cmd.Parameters.Add(new OleDbParameter("@SevID", OleDbType.VarChar, 255));
                cmd.Parameters["@SevID"].Value = this._SevID;
                cmd.Parameters.Add(new OleDbParameter("@SevSite", OleDbType.VarChar, 255));
                cmd.Parameters["@SevSite"].Value = this._SevSite;
                cmd.Parameters.Add(new OleDbParameter("@SevLogo", OleDbType.VarChar, 255));
                cmd.Parameters["@SevLogo"].Value = this._SevLogo;
                cmd.Parameters.Add(new OleDbParameter("@Visible", OleDbType.Boolean));
                cmd.Parameters["@Visible"].Value = this._Visible;
                cmd.Parameters.Add(new OleDbParameter("@StartTime", OleDbType.VarChar, 255));
                cmd.Parameters["@StartTime"].Value = this._StartTime;
                cmd.Parameters.Add(new OleDbParameter("@EndTime", OleDbType.VarChar, 255));
                cmd.Parameters["@EndTime"].Value = this._EndTime;
                cmd.Parameters.Add(new OleDbParameter("@Remark", OleDbType.VarChar, 255));
                cmd.Parameters["@Remark"].Value = this._Remark;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }

        //根据pk_Service删除记录
        public void DeleteData(int id)
        {
            // Unlike GetData and UpdateData, this selects the row by pk_Service, and it opens no
            // connection of its own here.
            Sql.SqlQuery("delete from Site_Service where pk_Service=" + id);
        }

        #endregion
    }
}
