/*
 * Maps Site_Link rows onto fields and adds a paged listing. GetDataSet returns one page of all
 * links, sorted by a column the caller names, with the table's total row count on every row.
 * GetData, InsertData, UpdateData and DeleteData work on a single row by key. Each method builds
 * its own connection and closes it in a finally block, so instances share no connection state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;


namespace SolneLia.Web.Site
{
	#region Link
	public class Link
	{
		public Link()
		{
		}

		private int _pk_Link;
		private int _LinkType;
		private int _SortID;
		private string _LinkText;
		private string _LinkUrl;
		private string _CreateBy;
		private string _CreateDate;
		private string _ImagePath;
		private bool _Visible;
		public int pk_Link
		{
			get{return _pk_Link;}
			set{_pk_Link = value;}
		}
		public int LinkType
		{
			get{return _LinkType;}
			set{_LinkType = value;}
		}
		public int SortID
		{
			get{return _SortID;}
			set{_SortID = value;}
		}
		public string LinkText
		{
			get{return _LinkText;}
			set{_LinkText = value;}
		}
		public string LinkUrl
		{
			get{return _LinkUrl;}
			set{_LinkUrl = value;}
		}
		public string CreateBy
		{
			get{return _CreateBy;}
			set{_CreateBy = value;}
		}
		public string CreateDate
		{
			get{return _CreateDate;}
			set{_CreateDate = value;}
		}
		public string ImagePath
		{
			get{return _ImagePath;}
			set{_ImagePath = value;}
		}
		public bool Visible
		{
			get{return _Visible;}
			set{_Visible = value;}
		}
		/// <summary>
		/// 取分页视图
		/// </summary>
		public DataSet GetDataSet(int CurrentPageIndex,int PageSize,string OrderByKey,string OrderByType)
		{
			// The connection is not opened here, because DataAdapter.Fill opens a closed
			// connection itself and closes it again when done.
			OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			DataSet Ds = new DataSet();

			try
			{
				// CurrentPageIndex is reused as the zero-based start record. Page 3 with PageSize
				// 10 gives 10*(3-1) = 20, so rows 20 to 29 come back, and page 1 starts at 0. Page
				// 0 or below gives a negative start, which Fill rejects with an ArgumentException.
				CurrentPageIndex = PageSize*(CurrentPageIndex-1);
				OleDbDataAdapter oda = new OleDbDataAdapter();

				// The sort column is spliced into the statement text, so it is limited to a plain
				// identifier. Null or anything else falls back to pk_Link. A name that matches the
				// pattern but is no column still fails when the query runs.
				if (OrderByKey == null || !Regex.IsMatch(OrderByKey, "^[A-Za-z_][A-Za-z0-9_]*$"))
					OrderByKey = "pk_Link";
				// Only asc or desc in any letter case is kept. Otherwise no direction is written
				// and the default ascending order applies.
				if (OrderByType == null || !Regex.IsMatch(OrderByType.Trim(), "^(?i:asc|desc)$"))
					OrderByType = "";
			
				StringBuilder sb = new StringBuilder();
				sb.Append("select *,");
				// RowCounts repeats the whole table's count on each row, so a pager can read the
				// total from any row of the page. An empty page has no row to read it from.
				sb.Append("(Select Count(*) from Site_Link) as RowCounts");
				sb.Append(" from Site_Link order by " + OrderByKey + " " + OrderByType.Trim());

				OleDbCommand cmd = new OleDbCommand(sb.ToString(), Conn);
				oda.SelectCommand = cmd;
				// Fill copies at most PageSize rows, starting at the computed offset, into a table
				// named "1". A PageSize of 0 means no limit, so every row from the offset on is
				// returned.
				oda.Fill(Ds, CurrentPageIndex, PageSize, "1");
				return Ds;
			}
			finally
			{
				Conn.Close();
			}

		}
		/// <summary>
		/// 取数据
		/// </summary>
		/// <param name="id">参数：编号</param>
		public void GetData(int id)
		{
			OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
			{
				Conn.Open();

				string Sql = "select * from Site_Link where pk_Link=@pk_Link";
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				// OleDb binds by position; the single parameter fills the single placeholder.
				Cmd.Parameters.Add(new OleDbParameter("@pk_Link",OleDbType.Integer));
				Cmd.Parameters["@pk_Link"].Value = id;

				OleDbDataReader Odr = Cmd.ExecuteReader();
				// When no row matches, the fields keep their earlier values.
				if(Odr.Read())
				{
					_pk_Link = Convert.ToInt32(Odr["pk_Link"].ToString());
					_LinkType = Convert.ToInt32(Odr["LinkType"].ToString());
					_SortID = Convert.ToInt32(Odr["SortID"].ToString());
					_LinkText = Odr["LinkText"].ToString();
					_LinkUrl = Odr["LinkUrl"].ToString();
					_CreateBy = Odr["CreateBy"].ToString();
					// CreateDate holds the text form of the stored value, so its format follows
					// the current culture.
					_CreateDate = Odr["CreateDate"].ToString();
					_ImagePath = Odr["ImagePath"].ToString();
					_Visible = Convert.ToBoolean(Odr["Visible"].ToString());
				}
			}
			finally
			{
				Conn.Close();
			}
		}
		/// <summary>
		/// 添加数据
		/// </summary>
		public int InsertData()
		{
			OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
			{
				Conn.Open();

				// SortID is not in the column list, so _SortID is not stored by an insert.
				string Sql = "insert into Site_Link(LinkType,LinkText,LinkUrl,CreateBy,CreateDate,ImagePath,Visible) values (@LinkType,@LinkText,@LinkUrl,@CreateBy,@CreateDate,@ImagePath,@Visible)";
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				Cmd.Parameters.Add(new OleDbParameter("@LinkType",OleDbType.Integer));
				Cmd.Parameters["@LinkType"].Value = _LinkType;
				Cmd.Parameters.Add(new OleDbParameter("@LinkText",OleDbType.VarChar,50));
				Cmd.Parameters["@LinkText"].Value = _LinkText;
				Cmd.Parameters.Add(new OleDbParameter("@LinkUrl",OleDbType.VarChar,200));
				Cmd.Parameters["@LinkUrl"].Value = _LinkUrl;
				Cmd.Parameters.Add(new OleDbParameter("@CreateBy",OleDbType.VarChar,50));
				Cmd.Parameters["@CreateBy"].Value = _CreateBy;
				Cmd.Parameters.Add(new OleDbParameter("@CreateDate",OleDbType.Date));
				// CreateDate always takes the current time, whatever _CreateDate holds.
				Cmd.Parameters["@CreateDate"].Value = DateTime.Now;
				Cmd.Parameters.Add(new OleDbParameter("@ImagePath",OleDbType.VarChar,100));
				Cmd.Parameters["@ImagePath"].Value = _ImagePath;
				Cmd.Parameters.Add(new OleDbParameter("@Visible",OleDbType.Boolean));
				Cmd.Parameters["@Visible"].Value = _Visible;

				Cmd.ExecuteNonQuery();
				// @@identity is per connection, so it must be read on this same open connection
				// right after the insert.
				Cmd.CommandText = "select @@identity";
				return Convert.ToInt32(Cmd.ExecuteScalar());
			}
			finally
			{
				Conn.Close();
			}
		}
		/// <summary>
		/// 更新数据
		/// </summary>
		/// <param name="id">参数：地段标志</param>
		public void UpdateData(int id)
		{
			OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
			{
				Conn.Open();

				// Only text, URL, image path and visibility change. LinkType, SortID, CreateBy and
				// CreateDate keep their stored values.
				string Sql = "update Site_Link set LinkText=@LinkText,LinkUrl=@LinkUrl,ImagePath=@ImagePath,Visible=@Visible where pk_Link=" + id;
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				Cmd.Parameters.Add(new OleDbParameter("@LinkText",OleDbType.VarChar,50));
				Cmd.Parameters["@LinkText"].Value = _LinkText;
				Cmd.Parameters.Add(new OleDbParameter("@LinkUrl",OleDbType.VarChar,200));
				Cmd.Parameters["@LinkUrl"].Value = _LinkUrl;
				Cmd.Parameters.Add(new OleDbParameter("@ImagePath",OleDbType.VarChar,100));
				Cmd.Parameters["@ImagePath"].Value = _ImagePath;
				Cmd.Parameters.Add(new OleDbParameter("@Visible",OleDbType.Boolean));
				Cmd.Parameters["@Visible"].Value = _Visible;

				Cmd.ExecuteNonQuery();
			}
			finally
			{
				Conn.Close();
			}
		}
		/// <summary>
		/// 删除数据
		/// </summary>
		/// <param name="id">参数：地段标志</param>
		public void DeleteData(int id)
		{
			// Only the row is removed; no file named by ImagePath is deleted.
			Sql.SqlQuery("delete from Site_Link where pk_Link=" + id);
		}
	}
	#endregion

}
