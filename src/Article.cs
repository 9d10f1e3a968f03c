/*
 * Maps one row of the Site_Article table to an object and reads and writes it through OleDb.
 * Instance methods work on the private fields: GetData fills them from a row, InsertData,
 * UpdateData and UpdateSetting write them back, and GetDataSet uses fk_Category and Title as its
 * filter, so callers set those fields before calling. UpMove and DownMove reload the row through
 * GetData before shifting its SortID. The static helpers change click and vote counters directly
 * in the table, and GetScore leaves the last totals it read in two static fields. Each method
 * opens its own connection from Connection.ConnString() and closes it in a finally block, so the
 * connection is released even when a query throws.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace SolneLia.Web.Site
{
    //文章
    public class Article
    {
        #region 属性

        /// <summary>
        /// Primary key of the row; GetData sets it, while InsertData ignores it and returns the new
        /// key instead.
        /// </summary>
        private int _pk_Article;
        public int pk_Article
        {
            get { return _pk_Article; }
            set { _pk_Article = value; }
        }

        /// <summary>
        /// Category key; GetDataSet filters on it, and InsertData and UpdateData store it.
        /// </summary>
        private int _fk_Category;
        public int fk_Category
        {
            get { return _fk_Category; }
            set { _fk_Category = value; }
        }

        private string _Tags;
        public string Tags
        {
            get { return _Tags; }
            set { _Tags = value; }
        }

        private string _Title;
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _SubTitle;
        public string SubTitle
        {
            get { return _SubTitle; }
            set { _SubTitle = value; }
        }

        private string _Contents;
        public string Contents
        {
            get { return _Contents; }
            set { _Contents = value; }
        }

        /// <summary>
        /// Written only by UpdateSetting; InsertData and UpdateData leave the TitleImage column
        /// untouched.
        /// </summary>
        private string _TitleImage;
        public string TitleImage
        {
            get { return _TitleImage; }
            set { _TitleImage = value; }
        }

        /// <summary>
        /// Held as text because GetData copies the column with ToString; InsertData writes
        /// DateTime.Now to the column instead of this value.
        /// </summary>
        private string _CreateDate;
        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        /// <summary>
        /// Same text form as CreateDate; UpdateData writes DateTime.Now to the column, not this
        /// value.
        /// </summary>
        private string _Modified;
        public string Modified
        {
            get { return _Modified; }
            set { _Modified = value; }
        }

        /// <summary>
        /// Filled by GetData only; InsertData takes the creator from the session, not from this
        /// field.
        /// </summary>
        private int _CreateUserID;
        public int CreateUserID
        {
            get { return _CreateUserID; }
            set { _CreateUserID = value; }
        }

        private bool _Issue;
        public bool Issue
        {
            get { return _Issue; }
            set { _Issue = value; }
        }

        private bool _Comment;
        public bool Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        /// <summary>
        /// Read by GetData; changed in the table only by ClicksCount, never by InsertData or
        /// UpdateData.
        /// </summary>
        private int _Clicks;
        public int Clicks
        {
            get { return _Clicks; }
            set { _Clicks = value; }
        }

        /// <summary>
        /// Ordering value changed only by SetSortID, UpMove and DownMove.
        /// </summary>
        private int _SortID;
        public int SortID
        {
            get { return _SortID; }
            set { _SortID = value; }
        }

        /// <summary>
        /// Running total of every vote value added by UpdateScore; GetScore divides it by ScoreIn.
        /// </summary>
        private int _Score;
        public int Score
        {
            get { return _Score; }
            set { _Score = value; }
        }

        /// <summary>
        /// Number of votes counted, raised by one on each UpdateScore call.
        /// </summary>
        private int _ScoreIn;
        public int ScoreIn
        {
            get { return _ScoreIn; }
            set { _ScoreIn = value; }
        }

        private string _Author;
        public string Author
        {
            get { return _Author; }
            set { _Author = value; }
        }

        private string _Source;
        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        private bool _IsPic;
        public bool IsPic
        {
            get { return _IsPic; }
            set { _IsPic = value; }
        }

        /// <summary>
        /// Filled by GetData; InsertData stores the session user name instead of this value.
        /// </summary>
        private string _CreateUserName;
        public string CreateUserName
        {
            get { return _CreateUserName; }
            set { _CreateUserName = value; }
        }

        private string _Visual;
        public string Visual
        {
            get { return _Visual; }
            set { _Visual = value; }
        }

        /// <summary>
        /// Static, so one value is shared by every caller in the process; GetScore overwrites both
        /// fields on each call with the totals of the article it last read.
        /// </summary>
        public static int score;
        public static int scoreIn;
        #endregion

        #region 方法
        /// <summary>
        /// 过滤排序字段，只保留字段名可用的字符
        /// </summary>
        /// <param name="value">排序字段或排序类型</param>
        /// <returns>过滤后的字符串</returns>
        private static string SafeOrderPart(string value)
        {
            // A null or empty input yields an empty string rather than throwing.
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            // Keeps each letter or digit (char.IsLetterOrDigit also accepts non-Latin letters),
            // underscore, space, comma, dot and square brackets, and drops every other character,
            // so "SortID, [Title]-" becomes "SortID, [Title]".
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                if (char.IsLetterOrDigit(ch) || ch == '_' || ch == ' ' || ch == ',' || ch == '.' || ch == '[' || ch == ']')
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 取得一个分页数据集
        /// </summary>
        /// <param name="CurrentPageIndex">当前页数</param>
        /// <param name="PageSize">页大小</param>
        /// <param name="OrderByKey">排序字段</param>
        /// <param name="OrderByType">排序类型</param>
        /// <returns>返回数据集</returns>
        public DataSet GetDataSet(int CurrentPageIndex, int PageSize, string OrderByKey, string OrderByType)
        {
            // The connection is never opened here because DataAdapter.Fill opens a closed
            // connection itself and closes it again afterwards.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            DataSet ds = new DataSet();
            try
            {
                // Turns the 1-based page number into the count of rows to skip: page 3 with
                // PageSize 10 gives 20, so Fill returns rows 21 to 30.
                CurrentPageIndex = PageSize * (CurrentPageIndex - 1);
                OleDbDataAdapter myAdapter = new OleDbDataAdapter();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select *,");
                // The subquery repeats the outer filter, so every returned row carries the total
                // number of matches, letting a pager read the full count from any row of the page.
                strSql.Append("(Select Count(*) from Site_Article where fk_Category=@fk_Category and Title like '%' + @Title + '%') as RowCounts");
                // The sort key and direction cannot be parameters, so both go through
                // SafeOrderPart before being joined into the text.
                strSql.Append(" from Site_Article where fk_Category=@fk_Category and Title like '%' + @Title + '%' order by " + SafeOrderPart(OrderByKey) + " " + SafeOrderPart(OrderByType));
                OleDbCommand cmd = new OleDbCommand(strSql.ToString(), Conn);
                // The Title value is wrapped in '%' on both sides, so an empty title matches every
                // row in the category.
                cmd.Parameters.AddWithValue("@fk_Category", this._fk_Category);
                cmd.Parameters.AddWithValue("@Title", this._Title);
                myAdapter.SelectCommand = cmd;
                // Fill skips the first CurrentPageIndex rows and keeps at most PageSize; the
                // result goes into a table named "1" inside the DataSet.
                myAdapter.Fill(ds, CurrentPageIndex, PageSize, "1");
            }
            finally
            {
                Conn.Close();
            }
            return ds;
        }

        /// <summary>
        /// 根据ID取得一条数据
        /// </summary>
        /// <param name="id">ID</param>
        public void GetData(int id)
        {
            // Fills this instance from the row with the given key; when no row matches, every
            // field keeps its previous value.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                // Opened explicitly because ExecuteReader, unlike DataAdapter.Fill, needs an open
                // connection.
                Conn.Open();
                string SqlCmd = "select * from Site_Article where pk_Article=@pk_Article";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                myCommand.Parameters.Add(new OleDbParameter("@pk_Article", OleDbType.Integer));
                myCommand.Parameters["@pk_Article"].Value = id;
                OleDbDataReader myReader = myCommand.ExecuteReader();
                if (myReader.Read())
                {
                    // Numeric and boolean columns go through ToString and then Convert, so a null
                    // in any of them becomes an empty string and the conversion throws; boolean
                    // columns print as "True" or "False", which Convert.ToBoolean accepts.
                    this._pk_Article = Convert.ToInt32(myReader["pk_Article"].ToString());
                    this._fk_Category = Convert.ToInt32(myReader["fk_Category"].ToString());
                    this._Tags = myReader["Tags"].ToString();
                    this._Title = myReader["Title"].ToString();
                    this._SubTitle = myReader["SubTitle"].ToString();
                    this._Visual = myReader["Visual"].ToString();
                    this._Contents = myReader["Contents"].ToString();
                    this._TitleImage = myReader["TitleImage"].ToString();
                    this._CreateDate = myReader["CreateDate"].ToString();
                    this._Modified = myReader["Modified"].ToString();
                    this._CreateUserID = Convert.ToInt32(myReader["CreateUserID"].ToString());
                    this._CreateUserName = myReader["CreateUserName"].ToString();
                    this._Issue = Convert.ToBoolean(myReader["Issue"].ToString());
                    this._Comment = Convert.ToBoolean(myReader["Comment"].ToString());
                    this._Clicks = Convert.ToInt32(myReader["Clicks"].ToString());
                    this._SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    this._Score = Convert.ToInt32(myReader["Score"].ToString());
                    this._ScoreIn = Convert.ToInt32(myReader["ScoreIn"].ToString());
                    this._Author = myReader["Author"].ToString();
                    this._Source = myReader["Source"].ToString();
                    this._IsPic = Convert.ToBoolean(myReader["IsPic"].ToString());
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
            // Adds a row from the current fields and returns the key the database assigned to it.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // The key, Clicks, SortID, TitleImage and Modified are not inserted, so they take
                // the table defaults.
                string SqlCmd = "insert into Site_Article(fk_Category,Tags,Title,Contents,CreateDate,CreateUserID,CreateUserName,Issue,Comment,Score,ScoreIn,Author,Source,IsPic,SubTitle,Visual) "
                    + "values (@fk_Category,@Tags,@Title,@Contents,@CreateDate,@CreateUserID,@CreateUserName,@Issue,@Comment,@Score,@ScoreIn,@Author,@Source,@IsPic,@SubTitle,@Visual)";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                // OleDb binds parameters by position, not by name, so they are added in the same
                // order as the placeholders in the values list; inserting a column means adding
                // its parameter at the matching place.
                myCommand.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
                myCommand.Parameters["@fk_Category"].Value = this._fk_Category;
                myCommand.Parameters.Add(new OleDbParameter("@Tags", OleDbType.VarChar, 255));
                myCommand.Parameters["@Tags"].Value = this._Tags;
                myCommand.Parameters.Add(new OleDbParameter("@Title", OleDbType.VarChar, 200));
                myCommand.Parameters["@Title"].Value = this._Title;
                // A size of -1 leaves the length of the contents unrestricted, unlike the fixed
                // sizes on the other text parameters.
                myCommand.Parameters.Add(new OleDbParameter("@Contents", OleDbType.VarChar, -1));
                myCommand.Parameters["@Contents"].Value = this._Contents;
                myCommand.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
                myCommand.Parameters["@CreateDate"].Value = DateTime.Now;
                myCommand.Parameters.Add(new OleDbParameter("@CreateUserID", OleDbType.Integer));
                // The creator comes from the session keys Admin_UserID and Admin_UserName; if
                // either key is missing the ToString call throws and no row is written.
                myCommand.Parameters["@CreateUserID"].Value = int.Parse(HttpContext.Current.Session["Admin_UserID"].ToString());
                myCommand.Parameters.Add(new OleDbParameter("@CreateUserName", OleDbType.VarChar, 20));
                myCommand.Parameters["@CreateUserName"].Value = HttpContext.Current.Session["Admin_UserName"].ToString();
                myCommand.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                myCommand.Parameters["@Issue"].Value = this._Issue;
                myCommand.Parameters.Add(new OleDbParameter("@Comment", OleDbType.Boolean));
                myCommand.Parameters["@Comment"].Value = this._Comment;
                myCommand.Parameters.Add(new OleDbParameter("@Score", OleDbType.Integer));
                myCommand.Parameters["@Score"].Value = this._Score;
                myCommand.Parameters.Add(new OleDbParameter("@ScoreIn", OleDbType.Integer));
                myCommand.Parameters["@ScoreIn"].Value = this._ScoreIn;
                myCommand.Parameters.Add(new OleDbParameter("@Author", OleDbType.VarChar, 50));
                myCommand.Parameters["@Author"].Value = this._Author;
                myCommand.Parameters.Add(new OleDbParameter("@Source", OleDbType.VarChar, 50));
                myCommand.Parameters["@Source"].Value = this._Source;
                myCommand.Parameters.Add(new OleDbParameter("@IsPic", OleDbType.Boolean));
                myCommand.Parameters["@IsPic"].Value = this._IsPic;
                myCommand.Parameters.Add(new OleDbParameter("@SubTitle", OleDbType.VarChar, 250));
                myCommand.Parameters["@SubTitle"].Value = this._SubTitle;
                myCommand.Parameters.Add(new OleDbParameter("@Visual", OleDbType.VarChar, 10));
                myCommand.Parameters["@Visual"].Value = this._Visual;
                myCommand.ExecuteNonQuery();
                // Reuses the same command on the same still-open connection, so @@identity returns
                // the key generated by the insert just above; it has to run before the connection
                // closes in finally.
                myCommand.CommandText = "select @@identity";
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
            // Writes the editable fields back to the row with the given key; creator, creation
            // date, clicks, votes, SortID, TitleImage and IsPic are left as they are.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // The key is an int, so concatenating it adds only digits; the other values are
                // parameters added below in placeholder order.
                string SqlCmd = "update Site_Article set fk_Category=@fk_Category,Tags=@Tags,Title=@Title,Contents=@Contents,Modified=@Modified,Issue=@Issue,Comment=@Comment,Author=@Author,Source=@Source,SubTitle=@SubTitle,Visual=@Visual where pk_Article=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                myCommand.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
                myCommand.Parameters["@fk_Category"].Value = this._fk_Category;
                myCommand.Parameters.Add(new OleDbParameter("@Tags", OleDbType.VarChar, 255));
                myCommand.Parameters["@Tags"].Value = this._Tags;
                myCommand.Parameters.Add(new OleDbParameter("@Title", OleDbType.VarChar, 200));
                myCommand.Parameters["@Title"].Value = this._Title;
                myCommand.Parameters.Add(new OleDbParameter("@Contents", OleDbType.VarChar, -1));
                myCommand.Parameters["@Contents"].Value = this._Contents;
                myCommand.Parameters.Add(new OleDbParameter("@Modified", OleDbType.Date));
                // Modified is stamped with the server's current time on each save, whatever the
                // Modified field holds.
                myCommand.Parameters["@Modified"].Value = DateTime.Now;
                myCommand.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                myCommand.Parameters["@Issue"].Value = this._Issue;
                myCommand.Parameters.Add(new OleDbParameter("@Comment", OleDbType.Boolean));
                myCommand.Parameters["@Comment"].Value = this._Comment;
                myCommand.Parameters.Add(new OleDbParameter("@Author", OleDbType.VarChar, 50));
                myCommand.Parameters["@Author"].Value = this._Author;
                myCommand.Parameters.Add(new OleDbParameter("@Source", OleDbType.VarChar, 50));
                myCommand.Parameters["@Source"].Value = this._Source;
                myCommand.Parameters.Add(new OleDbParameter("@SubTitle", OleDbType.VarChar, 250));
                myCommand.Parameters["@SubTitle"].Value = this._SubTitle;
                myCommand.Parameters.Add(new OleDbParameter("@Visual", OleDbType.VarChar, 10));
                myCommand.Parameters["@Visual"].Value = this._Visual;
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
            // Passes the delete statement for the given key to Sql.SqlQuery instead of opening a
            // connection here.
            Sql.SqlQuery("delete from Site_Article where pk_Article=" + id + "");
        }

        /// <summary>
        /// 更新TitleImage
        /// </summary>
        /// <param name="id">ID</param>
        public void UpdateSetting(int id)
        {
            // Stores only the TitleImage field, so the caller sets TitleImage on this instance
            // before calling.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "update Site_Article set TitleImage=@TitleImage where pk_Article=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                myCommand.Parameters.Add(new OleDbParameter("@TitleImage", OleDbType.VarChar, 200));
                myCommand.Parameters["@TitleImage"].Value = this._TitleImage;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 更新访问量
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="clicks">访问量</param>
        public static void ClicksCount(int id, int clicks)
        {
            // Static: the caller passes the count it already read, and the method stores that
            // count plus one, so 41 becomes 42.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "update Site_Article set Clicks=@Clicks where pk_Article=@pk_Article";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                myCommand.Parameters.Add(new OleDbParameter("@Clicks", OleDbType.Integer));
                // The stored value comes from the argument, not from the table, so it reflects
                // what the caller read earlier.
                myCommand.Parameters["@Clicks"].Value = clicks + 1;
                myCommand.Parameters.Add(new OleDbParameter("@pk_Article", OleDbType.Integer));
                myCommand.Parameters["@pk_Article"].Value = id;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 设置排序
        /// </summary>
        /// <param name="id">文章ID</param>
        /// <param name="sortID">排序ID</param>
        public void SetSortID(int id, int sortID)
        {
            // Writes the given sortID as is, with no check against the SortID values of other
            // rows.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "update Site_Article set SortID=@SortID where pk_Article=" + id + "";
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
        /// 文章向上移动
        /// </summary>
        /// <param name="id">文章ID</param>
        public void UpMove(int id)
        {
            // Raises the stored SortID of one article by one; SortID values of other rows are not
            // changed.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "update Site_Article set SortID=@SortID where pk_Article=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                // GetData opens a second connection and overwrites every field of this instance
                // with the stored row, so any unsaved field values are lost; the new value is then
                // derived from the stored SortID, e.g. 5 becomes 6.
                this.GetData(id);
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = this._SortID + 1;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 文章向下移动
        /// </summary>
        /// <param name="id">文章ID</param>
        public void DownMove(int id)
        {
            // Mirror of UpMove that lowers the stored SortID by one instead.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string SqlCmd = "update Site_Article set SortID=@SortID where pk_Article=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                // Reloads the row first, so a SortID of 5 is written as 4 and the other fields of
                // this instance are replaced by the stored values.
                this.GetData(id);
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = this._SortID - 1;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 计算平均分
        /// </summary>
        /// <param name="id">文章ID</param>
        /// <returns>平均分</returns>
        public static int GetScore(int id)
        {
            // Reads the article into a fresh instance, so the caller's own objects are not
            // touched; only the two static fields change.
            Article articleInfo = new Article();
            articleInfo.GetData(id);
            score = articleInfo.Score;
            scoreIn = articleInfo.ScoreIn;
            int result;
            // With no votes yet ScoreIn is 0, and the result is 0 instead of a division by zero.
            if (articleInfo.ScoreIn != 0)
            {
                // Integer division truncates: a total of 17 over 4 votes gives 4, not 4.25.
                result = articleInfo.Score / articleInfo.ScoreIn;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// 更新投票数
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="score">投票数</param>
        public static void UpdateScore(int id, int score)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // The addition happens inside the database in a single statement, so the totals
                // are not read first: with Score 17, ScoreIn 4 and a vote of 5 the row becomes 22
                // and 5, and GetScore then returns 4.
                string SqlCmd = "update Site_Article set Score=Score+@Score,ScoreIn=ScoreIn+1 where pk_Article=" + id + "";
                OleDbCommand myCommand = new OleDbCommand(SqlCmd, Conn);
                myCommand.Parameters.Add(new OleDbParameter("@Score", OleDbType.Integer));
                myCommand.Parameters["@Score"].Value = score;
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
