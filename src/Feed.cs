/*
 * Maps Site_Feed rows onto fields for an RSS file name, version, title, link, description, main
 * flag and category key. GetData loads a row by key and GetMainData loads the first row flagged
 * IsMain. InsertData and UpdateData write the fields back, and DeleteData removes both the row and
 * the named file under ~/Feeds. Each database method opens its own connection and closes it in a
 * finally block, so the fields are the only state carried between calls.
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
	#region Feed
	public class Feed
	{
		public Feed()
		{
		}

		private string _RssFileName;
		private string _RssVersion;
		private string _RssTitle;
		private string _RssLink;
		private string _RssDescription;
		private bool _IsMain;
		private int _fk_Category;
		public string RssFileName
		{
			get{return _RssFileName;}
			set{_RssFileName = value;}
		}
		public string RssVersion
		{
			get{return _RssVersion;}
			set{_RssVersion = value;}
		}
		public string RssTitle
		{
			get{return _RssTitle;}
			set{_RssTitle = value;}
		}
		public string RssLink
		{
			get{return _RssLink;}
			set{_RssLink = value;}
		}
		public string RssDescription
		{
			get{return _RssDescription;}
			set{_RssDescription = value;}
		}
		public bool IsMain
		{
			get{return _IsMain;}
			set{_IsMain = value;}
		}
		public int fk_Category
		{
			get{return _fk_Category;}
			set{_fk_Category = value;}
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

				// The key is passed as a parameter here, while the update and delete statements
				// concatenate it. OleDb matches it by position to the single placeholder.
				string Sql = "select * from Site_Feed where pk_Feed=@pk_Feed";
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				Cmd.Parameters.Add(new OleDbParameter("@pk_Feed",OleDbType.Integer));
				Cmd.Parameters["@pk_Feed"].Value = id;

				OleDbDataReader Odr = Cmd.ExecuteReader();
				// When no row matches, the fields keep their earlier values. DeleteData relies on
				// this by blanking the file name before calling here.
				if(Odr.Read())
				{
					_RssFileName = Odr["RssFileName"].ToString();
					_RssVersion = Odr["RssVersion"].ToString();
					_RssTitle = Odr["RssTitle"].ToString();
					_RssLink = Odr["RssLink"].ToString();
					_RssDescription = Odr["RssDescription"].ToString();
					// A null IsMain or fk_Category reads as an empty string, and Convert then
					// throws a FormatException.
					_IsMain = Convert.ToBoolean(Odr["IsMain"].ToString());
					_fk_Category = Convert.ToInt32(Odr["fk_Category"].ToString());
				}
			}
			finally
			{
				Conn.Close();
			}
		}
		/// <summary>
		/// 取主RSS
		/// </summary>
		public bool GetMainData()
		{
			OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
			{
				Conn.Open();

				string Sql = "select * from Site_Feed where IsMain=True";
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);

				OleDbDataReader Odr = Cmd.ExecuteReader();
				// Only the first row returned is used and the query has no order by. If several
				// rows are flagged main, which one loads depends on the order the database returns
				// them.
				if(Odr.Read())
				{
					_RssFileName = Odr["RssFileName"].ToString();
					_RssVersion = Odr["RssVersion"].ToString();
					_RssTitle = Odr["RssTitle"].ToString();
					_RssLink = Odr["RssLink"].ToString();
					_RssDescription = Odr["RssDescription"].ToString();
					_IsMain = Convert.ToBoolean(Odr["IsMain"].ToString());
					_fk_Category = Convert.ToInt32(Odr["fk_Category"].ToString());
					return true;
				}
				// False means no row is flagged main, and the fields then keep whatever they held
				// before.
				return false;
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

				// IsMain is not in the column list, so _IsMain is never stored by an insert.
				string Sql = "insert into Site_Feed(RssFileName,RssVersion,RssTitle,RssLink,RssDescription,fk_Category) values (@RssFileName,@RssVersion,@RssTitle,@RssLink,@RssDescription,@fk_Category)";
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				// OleDb binds by position, so the Add calls must stay in the same order as the
				// placeholders.
				Cmd.Parameters.Add(new OleDbParameter("@RssFileName",OleDbType.VarChar,50));
				Cmd.Parameters["@RssFileName"].Value = _RssFileName;
				Cmd.Parameters.Add(new OleDbParameter("@RssVersion",OleDbType.VarChar,10));
				Cmd.Parameters["@RssVersion"].Value = _RssVersion;
				Cmd.Parameters.Add(new OleDbParameter("@RssTitle",OleDbType.VarChar,50));
				Cmd.Parameters["@RssTitle"].Value = _RssTitle;
				Cmd.Parameters.Add(new OleDbParameter("@RssLink",OleDbType.VarChar,50));
				Cmd.Parameters["@RssLink"].Value = _RssLink;
				Cmd.Parameters.Add(new OleDbParameter("@RssDescription",OleDbType.VarChar,200));
				Cmd.Parameters["@RssDescription"].Value = _RssDescription;
				Cmd.Parameters.Add(new OleDbParameter("@fk_Category",OleDbType.Integer));
				Cmd.Parameters["@fk_Category"].Value = _fk_Category;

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

				// RssFileName can change here, but no file under ~/Feeds is renamed or removed.
				// IsMain and fk_Category are not written.
				string Sql = "update Site_Feed set RssFileName=@RssFileName,RssVersion=@RssVersion,RssTitle=@RssTitle,RssLink=@RssLink,RssDescription=@RssDescription where pk_Feed=" + id;
				OleDbCommand Cmd = new OleDbCommand(Sql,Conn);
				Cmd.Parameters.Add(new OleDbParameter("@RssFileName",OleDbType.VarChar,50));
				Cmd.Parameters["@RssFileName"].Value = _RssFileName;
				Cmd.Parameters.Add(new OleDbParameter("@RssVersion",OleDbType.VarChar,10));
				Cmd.Parameters["@RssVersion"].Value = _RssVersion;
				Cmd.Parameters.Add(new OleDbParameter("@RssTitle",OleDbType.VarChar,50));
				Cmd.Parameters["@RssTitle"].Value = _RssTitle;
				Cmd.Parameters.Add(new OleDbParameter("@RssLink",OleDbType.VarChar,50));
				Cmd.Parameters["@RssLink"].Value = _RssLink;
				Cmd.Parameters.Add(new OleDbParameter("@RssDescription",OleDbType.VarChar,200));
				Cmd.Parameters["@RssDescription"].Value = _RssDescription;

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
			// The row must be read before it is deleted, because the file name to remove comes
			// from it. The name is emptied first, so a missing row names no other feed's file.
			_RssFileName = "";
			GetData(id);
		
			// The delete runs even when GetData found no row; it then matches nothing.
			Sql.SqlQuery("delete from Site_Feed where pk_Feed=" + id);
				
			try
			{
				// Any exception from MapPath or File.Delete is swallowed, including the case where
				// no request is running. The row then stays deleted even though the file remains.
				// File.Delete itself raises no error for a missing file.
				System.IO.File.Delete(System.Web.HttpContext.Current.Server.MapPath("~/Feeds/" + _RssFileName));
			}
			catch{}
			
		}
	}
	#endregion

}
