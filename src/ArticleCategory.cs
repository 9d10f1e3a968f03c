/*
 * Maps one Site_ArticleCategory row onto fields that GetData fills and that InsertData and
 * UpdateData write back. Each database method opens its own OleDb connection from
 * Connection.ConnString and closes it in a finally block, so the fields are the only state kept
 * between calls. SortID and Counts have their own writers. SetSortID changes one row's sort value.
 * The static UpdateCounts walks every category and calls SetCounts with the value
 * Sql.GetResultCount returns for that category's Site_Article rows.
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

namespace SolneLia.Web.Site
{
	#region ArticleCategory
	public class ArticleCategory
	{
		public ArticleCategory()
		{
		}

		private int _pk_Category;
		private string _Name;
		private string _CategoryText;
		private int _Counts;
		private int _IndexID;
		private int _SortID;
		private bool _Visible;
		public int pk_Category
		{
			get{return _pk_Category;}
			set{_pk_Category = value;}
		}
		public string Name
		{
			get{return _Name;}
			set{_Name = value;}
		}
		public string CategoryText
		{
			get{return _CategoryText;}
			set{_CategoryText = value;}
		}
		public int Counts
		{
			get{return _Counts;}
			set{_Counts = value;}
		}
		public int IndexID
		{
			get{return _IndexID;}
			set{_IndexID = value;}
		}
		public int SortID
		{
			get{return _SortID;}
			set{_SortID = value;}
		}
		public bool Visible
		{
			get{return _Visible;}
			set{_Visible = value;}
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

				// The id is an int, so the concatenated text is always a plain number. The reader
				// is advanced once, so only the first matching row is copied.
				string Sql = "select * from Site_ArticleCategory where pk_Category=" + id;
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);

				OleDbDataReader Odr = Cmd.ExecuteReader();
				// When no row matches, every field keeps its earlier value, so a caller cannot
				// tell a miss from a hit by the fields unless it resets them first.
				if(Odr.Read())
				{
					_pk_Category = Convert.ToInt32(Odr["pk_Category"].ToString());
					_Name = Odr["Name"].ToString();
					_CategoryText = Odr["CategoryText"].ToString();
					// Numeric and boolean columns go through ToString and then Convert. A database
					// null turns into an empty string, on which Convert.ToInt32 and
					// Convert.ToBoolean throw a FormatException.
					_Counts = Convert.ToInt32(Odr["Counts"].ToString());
					_IndexID = Convert.ToInt32(Odr["IndexID"].ToString());
					_SortID = Convert.ToInt32(Odr["SortID"].ToString());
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

				string Sql = "insert into Site_ArticleCategory(Name,CategoryText,Counts,IndexID,SortID,Visible) values (@Name,@CategoryText,@Counts,@IndexID,@SortID,@Visible)";
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				// OleDb binds parameters by position, not by name, so the Add calls must follow
				// the order of the placeholders in the statement.
				Cmd.Parameters.Add(new OleDbParameter("@Name",OleDbType.VarChar,50));
				Cmd.Parameters["@Name"].Value = _Name;
				Cmd.Parameters.Add(new OleDbParameter("@CategoryText",OleDbType.VarChar,50));
				Cmd.Parameters["@CategoryText"].Value = _CategoryText;
				Cmd.Parameters.Add(new OleDbParameter("@Counts",OleDbType.Integer));
				// Counts is always inserted as 0, whatever _Counts holds; SetCounts or
				// UpdateCounts set it later.
				Cmd.Parameters["@Counts"].Value = 0;
				Cmd.Parameters.Add(new OleDbParameter("@IndexID",OleDbType.Integer));
				Cmd.Parameters["@IndexID"].Value = _IndexID;
				Cmd.Parameters.Add(new OleDbParameter("@SortID",OleDbType.Integer));
				Cmd.Parameters["@SortID"].Value = _SortID;
				Cmd.Parameters.Add(new OleDbParameter("@Visible",OleDbType.Boolean));
				Cmd.Parameters["@Visible"].Value = _Visible;

				Cmd.ExecuteNonQuery();
				// @@identity is kept per connection, so this must run on this same open
				// connection, before the finally block closes it.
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

				// Only Name, CategoryText and Visible are written. Counts, IndexID and SortID keep
				// their stored values, and SetCounts and SetSortID are the only writers of two of
				// those.
				string Sql = "update Site_ArticleCategory set Name=@Name,CategoryText=@CategoryText,Visible=@Visible where pk_Category=" + id;
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				Cmd.Parameters.Add(new OleDbParameter("@Name",OleDbType.VarChar,50));
				Cmd.Parameters["@Name"].Value = _Name;
				Cmd.Parameters.Add(new OleDbParameter("@CategoryText",OleDbType.VarChar,50));
				Cmd.Parameters["@CategoryText"].Value = _CategoryText;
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
			// Sql here is the helper class. In the methods that declare a local string named Sql,
			// that local hides the class, so helper calls cannot be added there without renaming
			// it.
			Sql.SqlQuery("delete from Site_ArticleCategory where pk_Category=" + id);
		}
		/// <summary>
		/// 设置排序值
		/// </summary>
		public void SetSortID(int id,int sortID)
		{
			OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
			{
				Conn.Open();

				// Uses only its arguments and no instance field, so any instance, even a fresh
				// one, can reorder any row. An id that matches no row updates nothing and raises
				// no error.
				string Sql = "update Site_ArticleCategory set SortID=@SortID where pk_Category=" + id;
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				Cmd.Parameters.Add(new OleDbParameter("@SortID",OleDbType.Integer));
				Cmd.Parameters["@SortID"].Value = sortID;

				Cmd.ExecuteNonQuery();
			}
			finally
			{
				Conn.Close();
			}
		}
		/// <summary>
		/// 更新文章分类中的相关文章统计
		/// </summary>
		public static void UpdateCounts()
		{
			// Reads every category by key order and calls SetCounts once per row, and SetCounts
			// opens a new connection for each call. For example, if Sql.GetResultCount returns 5
			// for fk_Category=3, row 3 ends with Counts = 5.
			DataTable dt = Sql.SqlQueryDS("select * from Site_ArticleCategory order by pk_Category").Tables[0];
			int iCategoryId = 0;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				iCategoryId = int.Parse(dt.Rows[i]["pk_Category"].ToString());
				SetCounts(iCategoryId, Sql.GetResultCount("Site_Article","fk_Category=" + iCategoryId));
			}			
		}
		/// <summary>
		/// 设置文章分类中的相关文章统计
		/// </summary>
		public static void SetCounts(int id,int count)
		{
			// Static, so it writes only from its arguments. An id that matches no row changes
			// nothing.
			OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
			{
				Conn.Open();

				string Sql = "update Site_ArticleCategory set Counts=@Counts where pk_Category=" + id;
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				Cmd.Parameters.Add(new OleDbParameter("@Counts",OleDbType.Integer));
				Cmd.Parameters["@Counts"].Value = count;

				Cmd.ExecuteNonQuery();
			}
			finally
			{
				Conn.Close();
			}

		}
	}
	#endregion

}
