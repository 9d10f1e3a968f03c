/*
 * Reads and writes rows of the Site_Case table through OLE DB, with each instance carrying one
 * row's columns in its private fields. GetData fills those fields from a row by key, and
 * InsertData and UpdateData send them back, so a caller sets properties or loads a row before
 * saving. Every method opens its own connection from Connection.ConnString() and closes it in a
 * finally block, so no connection is shared between calls. ClicksCount, UpMove and DownMove call
 * GetData first, which reloads this instance, while GetScore and UpdateScore keep a per-case score
 * total and vote count and derive an integer average from them.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace SolneLia.Web.Site
{
    /// <summary>
    /// An instance mirrors one case row; its fields stay zero, null or false until GetData or the
    /// setters fill them.
    /// </summary>
    public class Case
    {
        #region defind property
        private int _pk_Case;
        private int _fk_Category;
        private string _CaseName;
        private string _Location;
        private string _Description1;
        private string _Description2;
        private string _Description3;
        /// <summary>
        /// Dates are held as the reader's text form of the column; InsertData and UpdateData ignore
        /// these fields and write DateTime.Now instead.
        /// </summary>
        private string _CreateDate;
        private string _Modified;
        /// <summary>
        /// Filled only by GetData; InsertData takes the creator id and name from the session, not
        /// from this field or _CreateUserName.
        /// </summary>
        private int _CreateUserID;
        private bool _Issue;
        private bool _Comment;
        private int _Clicks;
        private int _SortID;
        /// <summary>
        /// Running sum of all submitted scores, while _ScoreIn counts the votes, so _Score /
        /// _ScoreIn is the average that GetScore returns.
        /// </summary>
        private int _Score;
        private int _ScoreIn;
        /// <summary>
        /// The price is kept as text, bound as up to 50 characters by InsertData and UpdateData.
        /// </summary>
        private string _CasePrice;
        private int _CaseQty;
        private string _CreateUserName;
        /// <summary>
        /// Set by GetScore from the last case it loaded; being static, one value is shared by every
        /// instance and caller and each GetScore call overwrites it.
        /// </summary>
        public static int score;
        public static int scoreIn;

        public int pk_Case
        {
            get
            {
                return _pk_Case;
            }
            set
            {
                _pk_Case = value;
            }
        }

        public int fk_Category
        {
            get
            {
                return _fk_Category;
            }
            set
            {
                _fk_Category = value;
            }
        }

        public string CaseName
        {
            get
            {
                return _CaseName;
            }
            set
            {
                _CaseName = value;
            }
        }

        public string Location
        {
            get
            {
                return _Location;
            }
            set
            {
                _Location = value;
            }
        }

        public string Description1
        {
            get
            {
                return _Description1;
            }
            set
            {
                _Description1 = value;
            }
        }

        public string Description2
        {
            get
            {
                return _Description2;
            }
            set
            {
                _Description2 = value;
            }
        }

        public string Description3
        {
            get
            {
                return _Description3;
            }
            set
            {
                _Description3 = value;
            }
        }

        public string CreateDate
        {
            get
            {
                return _CreateDate;
            }
            set
            {
                _CreateDate = value;
            }
        }

        public string Modified
        {
            get
            {
                return _Modified;
            }
            set
            {
                _Modified = value;
            }
        }

        public int CreateUserID
        {
            get
            {
                return _CreateUserID;
            }
            set
            {
                _CreateUserID = value;
            }
        }

        public bool Issue
        {
            get
            {
                return _Issue;
            }
            set
            {
                _Issue = value;
            }
        }

        public bool Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                _Comment = value;
            }
        }

        public int Clicks
        {
            get
            {
                return _Clicks;
            }
            set
            {
                _Clicks = value;
            }
        }

        public int SortID
        {
            get
            {
                return _SortID;
            }
            set
            {
                _SortID = value;
            }
        }

        public int Score
        {
            get
            {
                return _Score;
            }
            set
            {
                _Score = value;
            }
        }

        public int ScoreIn
        {
            get
            {
                return _ScoreIn;
            }
            set
            {
                _ScoreIn = value;
            }
        }

        public string CasePrice
        {
            get
            {
                return _CasePrice;
            }
            set
            {
                _CasePrice = value;
            }
        }

        public int CaseQty
        {
            get
            {
                return _CaseQty;
            }
            set
            {
                _CaseQty = value;
            }
        }

        public string CreateUserName
        {
            get
            {
                return _CreateUserName;
            }
            set
            {
                _CreateUserName = value;
            }
        }
        #endregion

        /// <summary>
        /// Returns one page of cases in category _fk_Category whose name contains _CaseName, so
        /// those two fields must be set before calling. CurrentPageIndex is 1-based, and every
        /// returned row also carries RowCounts, the number of matches across all pages, which a
        /// pager can use to count pages. The rows land in a DataTable named "1".
        /// </summary>
        public DataSet GetDataSet(int CurrentPageIndex, int PageSize, string OrderByKey,string OrderByType)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            DataSet ds = new DataSet();
            try
            {
                // Turns the page number into the zero-based first record to keep: page 3 with 10
                // per page gives 10 * (3 - 1) = 20, so records 20 to 29 are returned. A page
                // number below 1 gives a negative start, which DataAdapter.Fill rejects with an
                // ArgumentException.
                CurrentPageIndex = PageSize * (CurrentPageIndex - 1);
                // The sort column is pasted into the SQL text, so only one word of letters, digits
                // and underscores is let through; anything else, null or empty falls back to
                // pk_Case.
                if (!System.Text.RegularExpressions.Regex.IsMatch(OrderByKey ?? "", @"^\w+$"))
                {
                    OrderByKey = "pk_Case";
                }
                // The direction is reduced to exactly desc, asc or empty, ignoring case, so no
                // other text reaches the SQL; empty leaves the database's default ascending order.
                OrderByType = string.Equals(OrderByType, "desc", StringComparison.OrdinalIgnoreCase) ? "desc"
                    : (string.Equals(OrderByType, "asc", StringComparison.OrdinalIgnoreCase) ? "asc" : "");
                OleDbDataAdapter myDataAdapter = new OleDbDataAdapter();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select *,");
                // The sub-select repeats the outer filter, so RowCounts is the number of matching
                // rows before paging.
                strSql.Append("(Select Count(*) from Site_Case where fk_Category=@fk_Category and CaseName like '%' + @CaseName + '%') as RowCounts");
                strSql.Append(" from Site_Case where fk_Category=@fk_Category and CaseName like '%' + @CaseName + '%' order by " + OrderByKey + " " + OrderByType);
                OleDbCommand cmd = new OleDbCommand(strSql.ToString(), connect);
                cmd.Parameters.AddWithValue("@fk_Category", _fk_Category);
                cmd.Parameters.AddWithValue("@CaseName", _CaseName);
                myDataAdapter.SelectCommand = cmd;
                // The connection was left closed, so Fill opens and closes it itself; it reads
                // past the skipped records and keeps at most PageSize rows from the computed
                // start.
                myDataAdapter.Fill(ds, CurrentPageIndex, PageSize, "1");
            }
            finally
            {
                // Still releases the connection when building the command throws before Fill runs.
                connect.Close();
            }
            return ds;
        }

        /// <summary>
        /// Returns the Price of one Site_CasePrice row of case fid as text, or an empty string when
        /// the case has no price rows. fid is bound to an Integer parameter, so it has to be
        /// numeric text; the method is static and needs no loaded instance.
        /// </summary>
        public static string GetFirstPrice(string fid)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();
                // Only the first row after sorting by IsMain ascending is read, so which price is
                // returned depends on how the database orders its boolean values.
                string sql = "select top 1 * from Site_CasePrice where fk_Case=@fk_Case order by IsMain asc";
                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                myCommand.Parameters.Add(new OleDbParameter("@fk_Case", OleDbType.Integer));
                myCommand.Parameters["@fk_Case"].Value = fid;
                OleDbDataReader myReader = myCommand.ExecuteReader();
                if (myReader.Read())
                {
                    return myReader["Price"].ToString();
                }
                else
                {
                    return "";
                }
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Lists the published cases (Issue true) of category id into a table named Site_Case. Any
        /// exception, a failed connection included, is swallowed and null returned, so callers must
        /// check for null; a category with no cases gives a data set holding an empty table, not
        /// null.
        /// </summary>
        public DataSet GetDS(int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            DataSet myDataSet = new DataSet();

            try
            {
                connect.Open();
                // Higher SortID comes first here, which is why UpMove raises SortID to move a case
                // up the list.
                string sql = "select * from Site_Case where Issue=True and fk_Category="+ id +" order by SortID desc";
                OleDbDataAdapter myAdapter = new OleDbDataAdapter(sql, connect);
                myAdapter.Fill(myDataSet, "Site_Case");
            }
            catch
            {
                myDataSet = null;
            }
            finally
            {
                connect.Close();
            }
            return myDataSet;
        }

        /// <summary>
        /// Loads case id into this instance's fields. When no row matches, nothing changes and no
        /// error is raised, so the fields keep whatever they held before. Each value passes through
        /// ToString and Convert, so a NULL in a numeric or boolean column reads as an empty string
        /// and makes Convert throw a FormatException.
        /// </summary>
        public void GetData(int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());            
            try
            {
                connect.Open();

                string sql = "select * from Site_Case where pk_Case=@pk_Case";
                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                myCommand.Parameters.Add(new OleDbParameter("@pk_Case", OleDbType.Integer));
                myCommand.Parameters["@pk_Case"].Value = id;
                OleDbDataReader myReader = myCommand.ExecuteReader();

                if (myReader.Read())
                {
                    _pk_Case = Convert.ToInt32(myReader["pk_Case"].ToString());
                    _fk_Category = Convert.ToInt32(myReader["fk_Category"].ToString());
                    _CaseName = myReader["CaseName"].ToString();
                    _Location = myReader["Location"].ToString();
                    _Description1 = myReader["Description1"].ToString();
                    _Description2 = myReader["Description2"].ToString();
                    _Description3 = myReader["Description3"].ToString();
                    _CreateDate = myReader["CreateDate"].ToString();
                    _Modified = myReader["Modified"].ToString();
                    _CreateUserID = Convert.ToInt32(myReader["CreateUserID"].ToString());
                    _CreateUserName = myReader["CreateUserName"].ToString();
                    _Issue = Convert.ToBoolean(myReader["Issue"].ToString());
                    _Comment = Convert.ToBoolean(myReader["Comment"].ToString());
                    _Clicks = Convert.ToInt32(myReader["Clicks"].ToString());
                    _SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    _Score = Convert.ToInt32(myReader["Score"].ToString());
                    _ScoreIn = Convert.ToInt32(myReader["ScoreIn"].ToString());
                    _CasePrice = myReader["CasePrice"].ToString();
                    _CaseQty = Convert.ToInt32(myReader["CaseQty"].ToString());
                }
            }            
            finally
            {
                connect.Close();
            }
        }
                
        /// <summary>
        /// Inserts the instance's fields as a new case and returns its pk_Case. Clicks, SortID and
        /// Modified are not written, so they take the table's defaults. It needs a current HTTP
        /// request whose session holds Admin_UserID and Admin_UserName: a missing key throws
        /// NullReferenceException and a non-numeric user id throws FormatException, both before the
        /// insert runs.
        /// </summary>
        public int InsertData()
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                string sql = "insert into Site_Case(fk_Category,CaseName,Location,Description1,Description2,Description3,CreateDate,CreateUserID,CreateUserName,Issue,Comment,Score,ScoreIn,CasePrice,CaseQty) values (@fk_Category,@CaseName,@Location,@Description1,@Description2,@Description3,@CreateDate,@CreateUserID,@CreateUserName,@Issue,@Comment,@Score,@ScoreIn,@CasePrice,@CaseQty)";

                OleDbCommand myCommand = new OleDbCommand(sql, connect);                
                // OLE DB binds parameters by position rather than by name, so they are added in
                // the same order as the placeholders in the SQL; reordering either list puts
                // values into the wrong columns.
                myCommand.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
                myCommand.Parameters["@fk_Category"].Value = _fk_Category;                
                myCommand.Parameters.Add(new OleDbParameter("@CaseName", OleDbType.VarChar, 100));
                myCommand.Parameters["@CaseName"].Value = _CaseName;
                myCommand.Parameters.Add(new OleDbParameter("@Location", OleDbType.VarChar, 50));
                myCommand.Parameters["@Location"].Value = _Location;
                myCommand.Parameters.Add(new OleDbParameter("@Description1", OleDbType.VarChar, -1));
                myCommand.Parameters["@Description1"].Value = _Description1;
                myCommand.Parameters.Add(new OleDbParameter("@Description2", OleDbType.VarChar, 200));
                myCommand.Parameters["@Description2"].Value = _Description2;
                myCommand.Parameters.Add(new OleDbParameter("@Description3", OleDbType.VarChar, 200));
                myCommand.Parameters["@Description3"].Value = _Description3;
                myCommand.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
                // CreateDate comes from the server clock, not from _CreateDate.
                myCommand.Parameters["@CreateDate"].Value = DateTime.Now;                
                myCommand.Parameters.Add(new OleDbParameter("@CreateUserID", OleDbType.Integer));
                myCommand.Parameters["@CreateUserID"].Value = int.Parse(System.Web.HttpContext.Current.Session["Admin_UserID"].ToString());
                myCommand.Parameters.Add(new OleDbParameter("@CreateUserName", OleDbType.VarChar, 20));
                myCommand.Parameters["@CreateUserName"].Value = System.Web.HttpContext.Current.Session["Admin_UserName"].ToString();
                myCommand.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                myCommand.Parameters["@Issue"].Value = _Issue;
                myCommand.Parameters.Add(new OleDbParameter("@Comment", OleDbType.Boolean));
                myCommand.Parameters["@Comment"].Value = _Comment;
                myCommand.Parameters.Add(new OleDbParameter("@Score", OleDbType.Integer));
                myCommand.Parameters["@Score"].Value = _Score;
                myCommand.Parameters.Add(new OleDbParameter("@ScoreIn", OleDbType.Integer));
                myCommand.Parameters["@ScoreIn"].Value = _ScoreIn;
                myCommand.Parameters.Add(new OleDbParameter("@CasePrice", OleDbType.VarChar, 50));
                myCommand.Parameters["@CasePrice"].Value = _CasePrice;
                myCommand.Parameters.Add(new OleDbParameter("@CaseQty", OleDbType.Integer));
                myCommand.Parameters["@CaseQty"].Value = _CaseQty;
                myCommand.ExecuteNonQuery();
                // @@identity is read on the same open connection right after the insert, which
                // ties it to this row; a new connection would not return it.
                myCommand.CommandText = "select @@identity";

                return Convert.ToInt32(myCommand.ExecuteScalar());
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Writes the editable fields to case id, the argument rather than _pk_Case, and stamps
        /// Modified with the current time. Score, ScoreIn, Clicks, SortID and the creation and
        /// creator columns are not in the statement, so they keep their stored values. An id with
        /// no row updates nothing and raises no error.
        /// </summary>
        public void UpdateData(int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                string sql = "update Site_Case set fk_Category=@fk_Category,CaseName=@CaseName,Location=@Location,Description1=@Description1,Description2=@Description2,Description3=@Description3,Modified=@Modified,Issue=@Issue,Comment=@Comment,CasePrice=@CasePrice,CaseQty=@CaseQty where pk_Case=" + id;

                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                
                // As in InsertData, parameters follow the order of their placeholders because OLE
                // DB binds them by position.
                myCommand.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
                myCommand.Parameters["@fk_Category"].Value = _fk_Category;                
                myCommand.Parameters.Add(new OleDbParameter("@CaseName", OleDbType.VarChar, 100));
                myCommand.Parameters["@CaseName"].Value = _CaseName;
                myCommand.Parameters.Add(new OleDbParameter("@Location", OleDbType.VarChar, 50));
                myCommand.Parameters["@Location"].Value = _Location;
                myCommand.Parameters.Add(new OleDbParameter("@Description1", OleDbType.VarChar, -1));
                myCommand.Parameters["@Description1"].Value = _Description1;
                myCommand.Parameters.Add(new OleDbParameter("@Description2", OleDbType.VarChar, 200));
                myCommand.Parameters["@Description2"].Value = _Description2;
                myCommand.Parameters.Add(new OleDbParameter("@Description3", OleDbType.VarChar, 200));
                myCommand.Parameters["@Description3"].Value = _Description3;
                myCommand.Parameters.Add(new OleDbParameter("@Modified", OleDbType.Date));
                myCommand.Parameters["@Modified"].Value = DateTime.Now;                
                myCommand.Parameters.Add(new OleDbParameter("@Issue", OleDbType.Boolean));
                myCommand.Parameters["@Issue"].Value = _Issue;
                myCommand.Parameters.Add(new OleDbParameter("@Comment", OleDbType.Boolean));
                myCommand.Parameters["@Comment"].Value = _Comment;
                myCommand.Parameters.Add(new OleDbParameter("@CasePrice", OleDbType.VarChar, 50));
                myCommand.Parameters["@CasePrice"].Value = _CasePrice;
                myCommand.Parameters.Add(new OleDbParameter("@CaseQty", OleDbType.Integer));
                myCommand.Parameters["@CaseQty"].Value = _CaseQty;
                myCommand.ExecuteNonQuery();                
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Passes the delete statement for case id to Sql.SqlQuery; id is an int, so only a number
        /// enters the SQL text.
        /// </summary>
        public void DeleteData(int id)
        {            
            Sql.SqlQuery("delete from Site_Case where pk_Case=" + id);            
        }
                
        #region New For Store
        /// <summary>
        /// Adds one to the stored click count of case id. GetData runs first on its own connection
        /// and loads the row into this instance.
        /// </summary>
        public void ClicksCount(int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                // The increment is done by the database in one statement, so it does not depend on
                // the Clicks value loaded into this instance.
                string sql = "update Site_Case set Clicks=Clicks+1 where pk_Case=@pk_Case";

                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                // GetData runs before the update, so this instance's Clicks holds the count from
                // before this increment.
                GetData(id);
                myCommand.Parameters.Add(new OleDbParameter("@pk_Case", OleDbType.Integer));
                myCommand.Parameters["@pk_Case"].Value = id;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Writes an exact SortID for case id without reading the row first; GetDS lists higher
        /// values first.
        /// </summary>
        public void SetSortID(int id, int sortID)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                string sql = "update Site_Case set SortID=@SortID where pk_Case=" + id;

                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = sortID;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Moves case id one step toward the top of GetDS's list by raising its SortID by one. It
        /// reads the current value through GetData, which also overwrites every field of this
        /// instance, then writes it back plus one, so SortID 5 becomes 6. Neighbours are not
        /// swapped, so one step can create or break a tie with another case rather than exchange
        /// places.
        /// </summary>
        public void UpMove(int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();
                
                string sql = "update Site_Case set SortID=@SortID where pk_Case=" + id;
                
                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                // GetData uses its own connection; if id has no row, _SortID keeps its earlier
                // value and the update matches no row.
                GetData(id);
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = _SortID + 1;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Mirror of UpMove that lowers SortID by one, so 5 becomes 4 and the case sorts later in
        /// GetDS. No lower bound is kept, so values can go below zero.
        /// </summary>
        public void DownMove(int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                string sql = "update Site_Case set SortID=@SortID where pk_Case=" + id;

                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                GetData(id);
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = _SortID-1;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Returns the average score of case id as Score / ScoreIn, loaded through a fresh
        /// instance. Integer division truncates: a total of 14 over 3 votes gives 4, not 4.67. With
        /// no votes, or an id with no row that leaves the new instance at zero, the result is 0
        /// rather than a division by zero. It also stores the raw total and count in the static
        /// score and scoreIn.
        /// </summary>
        public static int GetScore(int id)
        {
            Case caseInfo = new Case();
            caseInfo.GetData(id);
            score = caseInfo.Score;
            scoreIn = caseInfo.ScoreIn;
            int averageScore;            
            if (caseInfo.ScoreIn != 0)
            {
                averageScore = caseInfo.Score / caseInfo.ScoreIn;
            }
            else
            {
                averageScore = 0;
            }
            return averageScore;
        }

        /// <summary>
        /// Records one vote of value score for case id: the score is added to the stored total and
        /// the vote count rises by one. From Score 14 and ScoreIn 3, a vote of 5 gives 19 and 4,
        /// and GetScore then returns 19 / 4 = 4. The parameter score hides the static field of the
        /// same name, which is not changed here.
        /// </summary>
        public static void UpdateScore(int id,int score)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                // The database adds to its own totals, so no vote made at the same time is lost.
                string sql = "update Site_Case set Score=Score+@Score,ScoreIn=ScoreIn+1 where pk_Case=" + id;

                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                myCommand.Parameters.Add(new OleDbParameter("@Score", OleDbType.Integer));
                myCommand.Parameters["@Score"].Value = score;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                connect.Close();
            }
        }
        #endregion
    }
}
