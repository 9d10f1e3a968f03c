/*
 * Holds one Site_Recruit row in fourteen private fields and reads, inserts, updates or deletes it
 * over OLE DB. GetData copies every column of the row whose pk_Recruit equals the id into the
 * fields, all as strings except SortID, RenShu and Issue. InsertData writes all fourteen columns
 * but takes CreateDate from the clock, not from the field, and returns the new key. UpdateData
 * writes twelve of them and leaves CreateBy and CreateDate as stored. Each method that opens a
 * connection closes it in a finally block.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;

namespace SolneLia.Web.Site
{
    /// <summary>
    /// 实体类  对应表Site_Recruit
    /// </summary>
    public class Recruit
    {
        #region 定义好默认值的private字段

        /// <summary>
        /// SortID and RenShu start at 0 and are written as 0 if never set.
        /// </summary>
        private int _SortID;
        private int _RenShu;
        private string _ZhiWei;
        private string _DiDian;
        private string _XueLi;
        private string _XingBie;
        private string _ZhuanYe;
        private string _DaiYu;
        private string _JingYan;
        /// <summary>
        /// Held as text although InsertData and UpdateData bind it as an OleDbType.Date parameter,
        /// so it must contain text that converts to a date when a row is written.
        /// </summary>
        private string _JieZhi;
        private string _JuTi;
        /// <summary>
        /// Defaults to false, so a record inserted without setting Issue is stored with Issue
        /// false.
        /// </summary>
        private bool _Issue = false;
        private string _CreateBy;
        /// <summary>
        /// GetData fills this from the column's ToString, so for a date value its format follows
        /// the current culture; InsertData ignores it.
        /// </summary>
        private string _CreateDate;

        #endregion

        #region 定义属性用于接收和返回private字段值

        /// <summary>
        /// 排序
        /// </summary>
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

        public int RenShu
        {
            set
            {
                _RenShu = value;
            }
            get
            {
                return this._RenShu;
            }
        }

        /// <summary>
        /// 招聘职位
        /// </summary>
        public string ZhiWei
        {
            set
            {
                _ZhiWei = value;
            }
            get
            {
                return this._ZhiWei;
            }
        }

        public string DiDian
        {
            set
            {
                _DiDian = value;
            }
            get
            {
                return this._DiDian;
            }
        }

        public string XueLi
        {
            set
            {
                _XueLi = value;
            }
            get
            {
                return this._XueLi;
            }
        }

        public string XingBie
        {
            set
            {
                _XingBie = value;
            }
            get
            {
                return this._XingBie;
            }
        }

        public string ZhuanYe
        {
            set
            {
                _ZhuanYe = value;
            }
            get
            {
                return this._ZhuanYe;
            }
        }

        public string DaiYu
        {
            set
            {
                _DaiYu = value;
            }
            get
            {
                return this._DaiYu;
            }
        }

        public string JingYan
        {
            set
            {
                _JingYan = value;
            }
            get
            {
                return this._JingYan;
            }
        }

        public string JieZhi
        {
            set
            {
                _JieZhi = value;
            }
            get
            {
                return this._JieZhi;
            }
        }

        public string JuTi
        {
            set
            {
                _JuTi = value;
            }
            get
            {
                return this._JuTi;
            }
        }

        public bool Issue
        {
            set
            {
                _Issue = value;
            }
            get
            {
                return this._Issue;
            }
        }

        public string CreateBy
        {
            set
            {
                _CreateBy = value;
            }
            get
            {
                return this._CreateBy;
            }
        }

        public string CreateDate
        {
            set
            {
                _CreateDate = value;
            }
            get
            {
                return this._CreateDate;
            }
        }

        #endregion


        /// <summary>
        /// 读取一个表Site_Recruit
        /// </summary>
        /// <param name="id">pk_Recruit</param>
        public void GetData(int id)
        {
            // A new connection is made for each call and closed in the finally block even if the
            // reader or a conversion throws.
            OleDbConnection conn = new OleDbConnection(Connection.ConnString());
            try
            {
                conn.Open();
                // The integer id is appended to the SQL, so id 3 gives "where pk_Recruit=3"; with
                // no such row Read returns false and all fields keep their previous values.
                string sql = "select * from Site_Recruit where pk_Recruit=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                OleDbDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    _ZhiWei = rdr["ZhiWei"].ToString();
                    _DiDian = rdr["DiDian"].ToString();
                    _XueLi = rdr["XueLi"].ToString();
                    _XingBie = rdr["XingBie"].ToString();
                    _ZhuanYe = rdr["ZhuanYe"].ToString();
                    _DaiYu = rdr["DaiYu"].ToString();
                    _JingYan = rdr["JingYan"].ToString();
                    _JieZhi = rdr["JieZhi"].ToString();
                    _JuTi = rdr["JuTi"].ToString();
                    // A NULL in SortID, RenShu or Issue becomes an empty string after ToString,
                    // and these Convert calls throw FormatException on it; NULLs in the string
                    // columns simply become empty strings.
                    _SortID = Convert.ToInt32(rdr["SortID"].ToString());
                    _RenShu = Convert.ToInt32(rdr["RenShu"].ToString());
                    // Convert.ToBoolean parses the "True"/"False" text the boolean column
                    // produces, ignoring case.
                    _Issue = Convert.ToBoolean(rdr["Issue"].ToString());
                    _CreateBy = rdr["CreateBy"].ToString();
                    _CreateDate = rdr["CreateDate"].ToString();                 			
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
                // The placeholders follow the column list one for one; the OLE DB provider binds
                // by position, so the Add calls below must stay in this same order.
                string sqlInsert = "insert into Site_Recruit(SortID,RenShu,ZhiWei,DiDian,XueLi,XingBie,ZhuanYe,DaiYu,JingYan,JieZhi,JuTi,Issue,CreateBy,CreateDate) values (@SortID,@RenShu,@ZhiWei,@DiDian,@XueLi,@XingBie,@ZhuanYe,@DaiYu,@JingYan,@JieZhi,@JuTi,@Issue,@CreateBy,@CreateDate)";
                OleDbCommand cmd = new OleDbCommand(sqlInsert, conn);

                cmd.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                cmd.Parameters["@SortID"].Value = _SortID;

                cmd.Parameters.Add(new OleDbParameter("@RenShu", OleDbType.Integer));
                cmd.Parameters["@RenShu"].Value = _RenShu;

                cmd.Parameters.Add(new OleDbParameter("@ZhiWei", OleDbType.VarChar, 50));
                cmd.Parameters["@ZhiWei"].Value = _ZhiWei;

                cmd.Parameters.Add(new OleDbParameter("@DiDian", OleDbType.VarChar, 50));
                cmd.Parameters["@DiDian"].Value = _DiDian;

                cmd.Parameters.Add(new OleDbParameter("@XueLi", OleDbType.VarChar, 50));
                cmd.Parameters["@XueLi"].Value = _XueLi;

                cmd.Parameters.Add(new OleDbParameter("@XingBie", OleDbType.VarChar, 50));
                cmd.Parameters["@XingBie"].Value = _XingBie;

                cmd.Parameters.Add(new OleDbParameter("@ZhuanYe", OleDbType.VarChar, 50));
                cmd.Parameters["@ZhuanYe"].Value = _ZhuanYe;

                cmd.Parameters.Add(new OleDbParameter("@DaiYu", OleDbType.VarChar, 50));
                cmd.Parameters["@DaiYu"].Value = _DaiYu;

                cmd.Parameters.Add(new OleDbParameter("@JingYan", OleDbType.VarChar, 50));
                cmd.Parameters["@JingYan"].Value = _JingYan;

                cmd.Parameters.Add(new OleDbParameter("@JieZhi", OleDbType.Date));
                cmd.Parameters["@JieZhi"].Value = _JieZhi;

                cmd.Parameters.Add(new OleDbParameter("@JuTi", OleDbType.VarChar, -1));
                cmd.Parameters["@JuTi"].Value = _JuTi;

                cmd.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                cmd.Parameters["@Issue"].Value = _Issue;

                cmd.Parameters.Add(new OleDbParameter("@CreateBy", OleDbType.VarChar, 50));
                cmd.Parameters["@CreateBy"].Value = _CreateBy;

                cmd.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
                // CreateDate is stamped with the server's local time at insert; whatever the
                // CreateDate property holds is not used here.
                cmd.Parameters["@CreateDate"].Value = DateTime.Now;

                // The insert executes first; only after it succeeds is CommandText replaced, so a
                // failed insert throws before any key is read.
                cmd.ExecuteNonQuery();
                //获取刚刚插入的ID
                cmd.CommandText = "select @@identity";
                // Must run on the same open connection as the insert, because @@identity gives the
                // last identity created on that connection; the returned key is not kept in the
                // object.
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

                // The twelve SET columns match the twelve Add calls below in order. CreateBy and
                // CreateDate are absent, so an update never changes them, and an id with no row
                // updates nothing without raising an error.
                string sql = "update Site_Recruit set SortID=@SortID,RenShu=@RenShu,ZhiWei=@ZhiWei,DiDian=@DiDian,XueLi=@XueLi,XingBie=@XingBie,ZhuanYe=@ZhuanYe,DaiYu=@DaiYu,JingYan=@JingYan,JieZhi=@JieZhi,JuTi=@JuTi,Issue=@Issue where pk_Recruit=" + id;
                OleDbCommand cmd = new OleDbCommand(sql, conn);

                cmd.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                cmd.Parameters["@SortID"].Value = _SortID;

                cmd.Parameters.Add(new OleDbParameter("@RenShu", OleDbType.Integer));
                cmd.Parameters["@RenShu"].Value = _RenShu;

                cmd.Parameters.Add(new OleDbParameter("@ZhiWei", OleDbType.VarChar, 50));
                cmd.Parameters["@ZhiWei"].Value = _ZhiWei;

                cmd.Parameters.Add(new OleDbParameter("@DiDian", OleDbType.VarChar, 50));
                cmd.Parameters["@DiDian"].Value = _DiDian;

                cmd.Parameters.Add(new OleDbParameter("@XueLi", OleDbType.VarChar, 50));
                cmd.Parameters["@XueLi"].Value = _XueLi;

                cmd.Parameters.Add(new OleDbParameter("@XingBie", OleDbType.VarChar, 50));
                cmd.Parameters["@XingBie"].Value = _XingBie;

                cmd.Parameters.Add(new OleDbParameter("@ZhuanYe", OleDbType.VarChar, 50));
                cmd.Parameters["@ZhuanYe"].Value = _ZhuanYe;

                cmd.Parameters.Add(new OleDbParameter("@DaiYu", OleDbType.VarChar, 50));
                cmd.Parameters["@DaiYu"].Value = _DaiYu;

                cmd.Parameters.Add(new OleDbParameter("@JingYan", OleDbType.VarChar, 50));
                cmd.Parameters["@JingYan"].Value = _JingYan;

                cmd.Parameters.Add(new OleDbParameter("@JieZhi", OleDbType.Date));
                cmd.Parameters["@JieZhi"].Value = _JieZhi;

                cmd.Parameters.Add(new OleDbParameter("@JuTi", OleDbType.VarChar, -1));
                cmd.Parameters["@JuTi"].Value = _JuTi;

                cmd.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                cmd.Parameters["@Issue"].Value = _Issue;

                // The affected-row count returned by ExecuteNonQuery is discarded, so callers
                // cannot tell a missed id from a successful update.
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
            // Removes the row through Sql.SqlQuery; the object's fields still hold the old values
            // afterwards.
            Sql.SqlQuery("delete from Site_Recruit where pk_Recruit=" + id);
        }

    }
}
