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
	public class ConfigInfo
	{
		/// <summary>
		/// pk_SiteInfo and IndexID are separate keys: GetData and UpdateData find a row by IndexID,
		/// DeleteData by pk_SiteInfo, and InsertData writes neither, so neither is set by the
		/// insert.
		/// </summary>
		private int _pk_SiteInfo;		//编号
		private int _IndexID;		//序数
		private string _SiteName;		//网站名称
		private string _SiteTitle;		//标题
		private string _SiteKeyword;		//关键词
		private string _SiteDescription;		//描述
		private string _SiteUrl;		//域名
		private string _SiteLogo;		//LOGO
		private string _SiteCopyRight;		//版权信息

		/// <summary>
		/// 编号
		/// </summary>
		public int pk_SiteInfo
		{
			get { return _pk_SiteInfo; }
			set { _pk_SiteInfo = value; }
		}
		/// <summary>
		/// 序数
		/// </summary>
		public int IndexID
		{
			get { return _IndexID; }
			set { _IndexID = value; }
		}
		/// <summary>
		/// 网站名称
		/// </summary>
		public string SiteName
		{
			get { return _SiteName; }
			set { _SiteName = value; }
		}
		/// <summary>
		/// 标题
		/// </summary>
		public string SiteTitle
		{
			get { return _SiteTitle; }
			set { _SiteTitle = value; }
		}
		/// <summary>
		/// 关键词
		/// </summary>
		public string SiteKeyword
		{
			get { return _SiteKeyword; }
			set { _SiteKeyword = value; }
		}
		/// <summary>
		/// 描述
		/// </summary>
		public string SiteDescription
		{
			get { return _SiteDescription; }
			set { _SiteDescription = value; }
		}
		/// <summary>
		/// 域名
		/// </summary>
		public string SiteUrl
		{
			get { return _SiteUrl; }
			set { _SiteUrl = value; }
		}
		/// <summary>
		/// LOGO
		/// </summary>
		public string SiteLogo
		{
			get { return _SiteLogo; }
			set { _SiteLogo = value; }
		}
		/// <summary>
		/// 版权信息
		/// </summary>
		public string SiteCopyRight
		{
			get { return _SiteCopyRight; }
			set { _SiteCopyRight = value; }
		}

		/// <summary>
		/// 获得序号是ID的实体
		/// </summary>
		/// <param name="id"></param>
		public void GetData(int id)
		{
			// The connection string is built from HttpContext.Current, so this needs a live HTTP
			// request; the finally block closes the connection even when opening or the query
			// throws.
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			
			try
			{
				cn.Open();
				string strSql="select * from Site_Info where IndexID=@IndexID";
				OleDbCommand cmd=new OleDbCommand(strSql,cn);
				// OLE DB binds parameters by position, not by name, so this single parameter fills
				// the single @IndexID placeholder.
				cmd.Parameters.Add(new OleDbParameter("@IndexID",OleDbType.Integer));
				cmd.Parameters["@IndexID"].Value=id;
				OleDbDataReader dr=cmd.ExecuteReader();

				// Only the first matching row is read; when none matches, every field keeps the
				// value it had before the call.
				if(dr.Read())
				{
					// Each column goes through ToString first: a NULL becomes an empty string,
					// which leaves the string fields empty but makes Convert.ToInt32 throw
					// FormatException for the two integer keys.
					_pk_SiteInfo=Convert.ToInt32(dr["pk_SiteInfo"].ToString());									                     
					_IndexID=Convert.ToInt32(dr["IndexID"].ToString());
					_SiteName=dr["SiteName"].ToString();
					_SiteTitle=dr["SiteTitle"].ToString();									                     
					_SiteKeyword=dr["SiteKeyword"].ToString();									                     
					_SiteDescription=dr["SiteDescription"].ToString();									                     
					_SiteUrl=dr["SiteUrl"].ToString();
					_SiteLogo=dr["SiteLogo"].ToString();
					_SiteCopyRight=dr["SiteCopyRight"].ToString();	
				}

			}
			finally
			{
				cn.Close();
			}
		}
		/// <summary>
		/// 插入一条数据
		/// </summary>
		/// <returns>返回标识符</returns>
		public int InsertData()
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			
			try
			{
				cn.Open();
				string sql="insert into Site_Info(SiteName,SiteTitle,SiteKeyword,SiteDescription,SiteUrl,SiteLogo,SiteCopyRight) values (@SiteName,@SiteTitle,@SiteKeyword,@SiteDescription,@SiteUrl,@SiteLogo,@SiteCopyRight)";

				OleDbCommand cmd=new OleDbCommand(sql,cn);
				cmd.Parameters.Add(new OleDbParameter("@SiteName",OleDbType.VarChar,100));
				cmd.Parameters["@SiteName"].Value=_SiteName;

				cmd.Parameters.Add(new OleDbParameter("@SiteTitle",OleDbType.VarChar,250));
				cmd.Parameters["@SiteTitle"].Value=_SiteTitle;

				cmd.Parameters.Add(new OleDbParameter("@SiteKeyword",OleDbType.VarChar,250));
				cmd.Parameters["@SiteKeyword"].Value=_SiteKeyword;

				cmd.Parameters.Add(new OleDbParameter("@SiteDescription",OleDbType.VarChar,250));
				cmd.Parameters["@SiteDescription"].Value=_SiteDescription;

				cmd.Parameters.Add(new OleDbParameter("@SiteUrl",OleDbType.VarChar,100));
				cmd.Parameters["@SiteUrl"].Value=_SiteUrl;

				cmd.Parameters.Add(new OleDbParameter("@SiteLogo",OleDbType.VarChar,100));
				cmd.Parameters["@SiteLogo"].Value=_SiteLogo;

				cmd.Parameters.Add(new OleDbParameter("@SiteCopyRight",OleDbType.VarChar,-1));
				cmd.Parameters["@SiteCopyRight"].Value=_SiteCopyRight;

				cmd.ExecuteNonQuery();

				// The command is reused on the same still-open connection because @@identity
				// reports the last identity value generated on that connection; closing it between
				// the two calls would lose the new key.
				cmd.CommandText="select @@identity";
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void UpdateData(int id)
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			
			try
			{
				cn.Open();
				// Unlike the SET values, the row selector is the integer id written into the text,
				// matched against IndexID as in GetData.
				string sql="update Site_Info set SiteName=@SiteName,SiteTitle=@SiteTitle,SiteKeyword=@SiteKeyword,SiteDescription=@SiteDescription,SiteUrl=@SiteUrl,SiteLogo=@SiteLogo,SiteCopyRight=@SiteCopyRight where IndexID="+ id +"";
				OleDbCommand cmd=new OleDbCommand(sql,cn);
				
				// Because OLE DB binds by position, these seven Add calls must stay in the same
				// order as the placeholders in the SET list; the names only label them.
				cmd.Parameters.Add(new OleDbParameter("@SiteName",OleDbType.VarChar,100));
				cmd.Parameters["@SiteName"].Value=_SiteName;

				cmd.Parameters.Add(new OleDbParameter("@SiteTitle",OleDbType.VarChar,250));
				cmd.Parameters["@SiteTitle"].Value=_SiteTitle;

				cmd.Parameters.Add(new OleDbParameter("@SiteKeyword",OleDbType.VarChar,250));
				cmd.Parameters["@SiteKeyword"].Value=_SiteKeyword;

				cmd.Parameters.Add(new OleDbParameter("@SiteDescription",OleDbType.VarChar,250));
				cmd.Parameters["@SiteDescription"].Value=_SiteDescription;

				cmd.Parameters.Add(new OleDbParameter("@SiteUrl",OleDbType.VarChar,100));
				cmd.Parameters["@SiteUrl"].Value=_SiteUrl;

				cmd.Parameters.Add(new OleDbParameter("@SiteLogo",OleDbType.VarChar,100));
				cmd.Parameters["@SiteLogo"].Value=_SiteLogo;

				cmd.Parameters.Add(new OleDbParameter("@SiteCopyRight",OleDbType.VarChar,-1));
				cmd.Parameters["@SiteCopyRight"].Value=_SiteCopyRight;

				// The cache takes the new settings only once a row holds them.
				if (cmd.ExecuteNonQuery() == 0) return;
				// Six values are copied into the application-wide cache under fixed SolneLia_
				// keys; SiteUrl, pk_SiteInfo and IndexID are not, so an update that changes only
				// the URL leaves the cached values as they were.
				HttpRuntime.Cache["SolneLia_SiteName"] = _SiteName;
                HttpRuntime.Cache["SolneLia_SiteTitle"] = _SiteTitle;
                HttpRuntime.Cache["SolneLia_SiteKeyword"] = _SiteKeyword;
                HttpRuntime.Cache["SolneLia_SiteDescription"] = _SiteDescription;
                HttpRuntime.Cache["SolneLia_SiteCopyRight"] = _SiteCopyRight;

				HttpRuntime.Cache["SolneLia_SiteLogo"] = _SiteLogo;
			}
			finally
			{
				cn.Close();
			}
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void DeleteData(int id)
		{
			// Deletion keys on pk_SiteInfo, not IndexID, so this id refers to a different column
			// than the one GetData and UpdateData take; the statement text is handed to
			// Sql.SqlQuery.
			Sql.SqlQuery("delete from Site_Info where pk_SiteInfo=" + id +"");
		}

	}
}
