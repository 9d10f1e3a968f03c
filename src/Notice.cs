/*
 * Maps Site_Notice rows onto fields for a notice's type, sort position, title, content, creation
 * and edit stamps and an issue flag. GetData loads one row by key. InsertData, UpdateData and
 * DeleteData change rows and then remove the cached notices, while SetSortID changes only the sort
 * value. Each method opens and closes its own connection, so the fields are the only state kept
 * between calls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


namespace SolneLia.Web.Site
{
	#region Notice
	/// <summary>
	/// Holds one Site_Notice row. InsertData, UpdateData and DeleteData drop the cached notices under
	/// the key "SolneLia_Notice", so the key string must stay the same in these methods.
	/// </summary>
	public class Notice
	{
		public Notice()
		{
		}

		private int _pk_Notice;
		private int _NoticeType;
		private int _SortID;
		private string _NoticeTitle;
		private string _NoticeContent;
		private string _CreateBy;
		private string _CreateDate;
		private string _UpdateBy;
		private string _UpdateDate;
		private bool _Issue;
		public int pk_Notice
		{
			get{return _pk_Notice;}
			set{_pk_Notice = value;}
		}
		public int NoticeType
		{
			get{return _NoticeType;}
			set{_NoticeType = value;}
		}
		public int SortID
		{
			get{return _SortID;}
			set{_SortID = value;}
		}
		public string NoticeTitle
		{
			get{return _NoticeTitle;}
			set{_NoticeTitle = value;}
		}
		public string NoticeContent
		{
			get{return _NoticeContent;}
			set{_NoticeContent = value;}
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
		public string UpdateBy
		{
			get{return _UpdateBy;}
			set{_UpdateBy = value;}
		}
		public string UpdateDate
		{
			get{return _UpdateDate;}
			set{_UpdateDate = value;}
		}
		public bool Issue
		{
			get{return _Issue;}
			set{_Issue = value;}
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

				// The id is an int, so the concatenated text is always a number. Only the first
				// matching row is copied.
				string Sql = "select * from Site_Notice where pk_Notice=" + id;
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);

				OleDbDataReader Odr = Cmd.ExecuteReader();
				// When no row matches, every field keeps its earlier value.
				if(Odr.Read())
				{
					_pk_Notice = Convert.ToInt32(Odr["pk_Notice"].ToString());
					// A null numeric or boolean column reads as an empty string, and Convert then
					// throws a FormatException.
					_NoticeType = Convert.ToInt32(Odr["NoticeType"].ToString());
					_SortID = Convert.ToInt32(Odr["SortID"].ToString());
					_NoticeTitle = Odr["NoticeTitle"].ToString();
					_NoticeContent = Odr["NoticeContent"].ToString();
					_CreateBy = Odr["CreateBy"].ToString();
					// Both dates hold the text form of the stored value, so their format follows
					// the current culture.
					_CreateDate = Odr["CreateDate"].ToString();
					_UpdateBy = Odr["UpdateBy"].ToString();
					_UpdateDate = Odr["UpdateDate"].ToString();
					_Issue = Convert.ToBoolean(Odr["Issue"].ToString());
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

				// UpdateBy and UpdateDate are not in the column list, so a new notice gets no edit
				// stamp from this call. CreateDate always takes DateTime.Now instead of
				// _CreateDate.
				string Sql = "insert into Site_Notice (NoticeType,SortID,NoticeTitle,NoticeContent,CreateBy,CreateDate,Issue) values (@NoticeType,@SortID,@NoticeTitle,@NoticeContent,@CreateBy,@CreateDate,@Issue)";
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				// OleDb binds by position, so the Add calls must follow the placeholder order.
				Cmd.Parameters.Add(new OleDbParameter("@NoticeType",OleDbType.Integer));
				Cmd.Parameters["@NoticeType"].Value = _NoticeType;
				Cmd.Parameters.Add(new OleDbParameter("@SortID",OleDbType.Integer));
				Cmd.Parameters["@SortID"].Value = _SortID;
				Cmd.Parameters.Add(new OleDbParameter("@NoticeTitle",OleDbType.VarChar,200));
				Cmd.Parameters["@NoticeTitle"].Value = _NoticeTitle;
				Cmd.Parameters.Add(new OleDbParameter("@NoticeContent",OleDbType.VarChar,-1));
				Cmd.Parameters["@NoticeContent"].Value = _NoticeContent;
				Cmd.Parameters.Add(new OleDbParameter("@CreateBy",OleDbType.VarChar,50));
				Cmd.Parameters["@CreateBy"].Value = _CreateBy;
				Cmd.Parameters.Add(new OleDbParameter("@CreateDate",OleDbType.Date));
				Cmd.Parameters["@CreateDate"].Value = DateTime.Now;
				Cmd.Parameters.Add(new OleDbParameter("@Issue",OleDbType.Boolean));
				Cmd.Parameters["@Issue"].Value = _Issue;
				
				Cmd.ExecuteNonQuery();
				//清除公告缓存
				HttpRuntime.Cache.Remove("SolneLia_Notice");
				// The cache entry is already gone by this point, so if reading @@identity fails,
				// the insert stays stored and the cache stays cleared. The read must use this same
				// open connection.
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

				// Only title, content, editor, edit time and issue flag change, and UpdateDate
				// always becomes DateTime.Now. NoticeType, SortID and the creation stamps keep
				// their stored values.
				string Sql = "update Site_Notice set NoticeTitle=@NoticeTitle,NoticeContent=@NoticeContent,UpdateBy=@UpdateBy,UpdateDate=@UpdateDate,Issue=@Issue where pk_Notice=" + id;
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				// OleDb binds by position, so the Add calls must stay in the same order as the
				// placeholders.
				Cmd.Parameters.Add(new OleDbParameter("@NoticeTitle",OleDbType.VarChar,200));
				Cmd.Parameters["@NoticeTitle"].Value = _NoticeTitle;
				Cmd.Parameters.Add(new OleDbParameter("@NoticeContent",OleDbType.VarChar,-1));
				Cmd.Parameters["@NoticeContent"].Value = _NoticeContent;
				Cmd.Parameters.Add(new OleDbParameter("@UpdateBy",OleDbType.VarChar,50));
				Cmd.Parameters["@UpdateBy"].Value = _UpdateBy;
				Cmd.Parameters.Add(new OleDbParameter("@UpdateDate",OleDbType.Date));
				Cmd.Parameters["@UpdateDate"].Value = DateTime.Now;
				Cmd.Parameters.Add(new OleDbParameter("@Issue",OleDbType.Boolean));
				Cmd.Parameters["@Issue"].Value = _Issue;

				// The cache is cleared only after ExecuteNonQuery returns, so a failed update
				// leaves the cached notices in place.
				Cmd.ExecuteNonQuery();
				//清除公告缓存
				HttpRuntime.Cache.Remove("SolneLia_Notice");
			}
			finally
			{
				Conn.Close();
			}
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

				// Uses only its arguments. This is the one write here that does not remove the
				// SolneLia_Notice cache entry.
				string Sql = "update Site_Notice set SortID=@SortID where pk_Notice=" + id;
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
		/// 删除数据
		/// </summary>
		/// <param name="id">参数：地段标志</param>
		public void DeleteData(int id)
		{
			// If Sql.SqlQuery throws, the cache entry is not removed, since the removal comes
			// after it.
			Sql.SqlQuery("delete from Site_Notice where pk_Notice=" + id);
			//清除公告缓存
			HttpRuntime.Cache.Remove("SolneLia_Notice");
		}

	}
	#endregion

}
