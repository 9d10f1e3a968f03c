/*
 * Holds one row of the Site_Operate table as plain fields and moves those fields between the
 * object and the database over OleDb. GetData fills every field from the row picked by IndexID.
 * The update methods each write only their own group of columns back to that row: general
 * settings, image sizes, or the WM_ settings. Callers are expected to load or set the fields
 * before calling InsertData or an Update method, because each one sends whatever the fields hold.
 * Two static methods read and write the SiteTheme column without needing an instance. UpdateData
 * and SetDefaultTheme also touch cache entries once their update has run.
 */
using System;
using System.Web;
using System.Data.OleDb;

namespace SolneLia.Web.Site
{
	/// <summary>
	/// 表Site_Operate的操作类
	/// </summary>
	public class Operate
	{
        #region 公共属性

		/// <summary>
		/// Every property is a bare wrapper over its backing field, with no validation or range
		/// checks. Values come only from GetData or from the caller. A fresh instance starts with
		/// 0, false or null in each field until one of those sets it.
		/// </summary>
		private int _pk_Operate;
		public int pk_Operate
		{
			get{ return _pk_Operate; }
			set{ _pk_Operate = value;	}
		}
        
		private bool _IsSiteOpen;
		public bool IsSiteOpen
		{
			get{ return _IsSiteOpen; }
			set{ _IsSiteOpen = value;	}
		}
        
		private string _ClosedInfo;
		public string ClosedInfo
		{
			get{ return _ClosedInfo; }
			set{ _ClosedInfo = value;	}
		}
        
		private bool _AllowComment;
		public bool AllowComment
		{
			get{ return _AllowComment; }
			set{ _AllowComment = value;	}
		}
        
		private int _ShowPageSize;
		public int ShowPageSize
		{
			get{ return _ShowPageSize; }
			set{ _ShowPageSize = value;	}
		}
        
		private string _SiteLogoPath;
		public string SiteLogoPath
		{
			get{ return _SiteLogoPath; }
			set{ _SiteLogoPath = value;	}
		}
        
		private string _ArticleImagePath;
		public string ArticleImagePath
		{
			get{ return _ArticleImagePath; }
			set{ _ArticleImagePath = value;	}
		}
        
		private string _ProductImagePath;
		public string ProductImagePath
		{
			get{ return _ProductImagePath; }
			set{ _ProductImagePath = value;	}
		}
        
		private string _ADImagePath;
		public string ADImagePath
		{
			get{ return _ADImagePath; }
			set{ _ADImagePath = value;	}
		}
        
		private int _ImgSize_S_W;
		public int ImgSize_S_W
		{
			get{ return _ImgSize_S_W; }
			set{ _ImgSize_S_W = value;	}
		}
        
		private int _ImgSize_S_H;
		public int ImgSize_S_H
		{
			get{ return _ImgSize_S_H; }
			set{ _ImgSize_S_H = value;	}
		}
        
		private int _ImgSize_M_W;
		public int ImgSize_M_W
		{
			get{ return _ImgSize_M_W; }
			set{ _ImgSize_M_W = value;	}
		}
        
		private int _ImgSize_M_H;
		public int ImgSize_M_H
		{
			get{ return _ImgSize_M_H; }
			set{ _ImgSize_M_H = value;	}
		}
        
		/// <summary>
		/// SiteTheme is written by InsertData and by the static SetDefaultTheme. UpdateData leaves
		/// this column unchanged, so setting this property and calling UpdateData does not save it.
		/// </summary>
		private string _SiteTheme;
		public string SiteTheme
		{
			get{ return _SiteTheme; }
            set { _SiteTheme = value; }
		}
        
		private string _WM_Text;
		public string WM_Text
		{
			get{ return _WM_Text; }
			set{ _WM_Text = value;	}
		}
        
		private string _WM_Font;
		public string WM_Font
		{
			get{ return _WM_Font; }
			set{ _WM_Font = value;	}
		}
        
		private int _WM_FontSize;
		public int WM_FontSize
		{
			get{ return _WM_FontSize; }
			set{ _WM_FontSize = value;	}
		}
        
		private int _WM_Bottom;
		public int WM_Bottom
		{
			get{ return _WM_Bottom; }
			set{ _WM_Bottom = value;	}
		}
        
		private int _WM_Right;
		public int WM_Right
		{
			get{ return _WM_Right; }
			set{ _WM_Right = value;	}
		}
        
		private int _WM_Alpha;
		public int WM_Alpha
		{
			get{ return _WM_Alpha; }
			set{ _WM_Alpha = value;	}
		}
        
		private int _WM_Red;
		public int WM_Red
		{
			get{ return _WM_Red; }
			set{ _WM_Red = value;	}
		}
        
		private int _WM_Green;
		public int WM_Green
		{
			get{ return _WM_Green; }
			set{ _WM_Green = value;	}
		}
        
		private int _WM_Blue;
		public int WM_Blue
		{
			get{ return _WM_Blue; }
			set{ _WM_Blue = value;	}
		}
        
		private int _WM_Show_W;
		public int WM_Show_W
		{
			get{ return _WM_Show_W; }
			set{ _WM_Show_W = value;	}
		}
        
		private int _WM_Show_H;
		public int WM_Show_H
		{
			get{ return _WM_Show_H; }
			set{ _WM_Show_H = value;	}
		}
        
		/// <summary>
		/// WM_IsShow is saved by UpdateImage, not by UpdateWaterMark, even though it shares the WM_
		/// prefix with the fields that UpdateWaterMark writes.
		/// </summary>
		private bool _WM_IsShow;
		public bool WM_IsShow
		{
			get{ return _WM_IsShow; }
			set{ _WM_IsShow = value;	}
		}
        
		private bool _WM_Mode;
		public bool WM_Mode
		{
			get{ return _WM_Mode; }
			set{ _WM_Mode = value;	}
		}
        
		private string _WM_ImagePath;
		public string WM_ImagePath
		{
			get{ return _WM_ImagePath; }
			set{ _WM_ImagePath = value;	}
		}
        
		/// <summary>
		/// SiteCounter and SiteFlow are written back only by UpdateData. UpdateData also passes the
		/// "SolneLia_SiteCounter" entry to String.RemoveCache afterwards.
		/// </summary>
		private bool _SiteCounter;
		public bool SiteCounter
		{
			get{ return _SiteCounter; }
            set { _SiteCounter = value; }
		}
        
		private int _SiteFlow;
		public int SiteFlow
		{
			get{ return _SiteFlow; }
            set { _SiteFlow = value; }
		}
        
		/// <summary>
		/// IndexID is the column that GetData, the Update methods and the theme methods select on.
		/// DeleteData selects on pk_Operate instead. InsertData sets neither of them in the new
		/// row.
		/// </summary>
		private int _IndexID;
		public int IndexID
		{
			get{ return _IndexID; }
			set{ _IndexID = value;	}
		}
        
		private int _WM_Rotate;
		public int WM_Rotate
		{
			get{ return _WM_Rotate; }
			set{ _WM_Rotate = value;	}
		}
        
		private int _WM_Size;
		public int WM_Size
		{
			get{ return _WM_Size; }
			set{ _WM_Size = value;	}
		}
        
		/// <summary>
		/// UpdateData writes UrlExtension to the table and also copies it into HttpRuntime.Cache.
		/// </summary>
		private string _UrlExtension;
		public string UrlExtension
		{
			get{ return _UrlExtension; }
			set{ _UrlExtension = value;	}
		}
        
		#endregion

        #region 数据库操作
		
		/// <summary>
		/// 得到一个对象记录
		/// </summary>
        /// <param name="id">ID</param>
		public void GetData(int id)
		{
            // A new connection is opened on each call and closed in finally. Nothing is shared
            // between calls except the instance fields.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
			{
                Conn.Open();
                string strSql = "select * from Site_Operate where IndexID=@IndexID";
                OleDbCommand Command = new OleDbCommand(strSql, Conn);
                // OleDb binds parameters by their position in the collection, not by name. The one
                // placeholder here lines up with this one parameter.
                Command.Parameters.Add(new OleDbParameter("@IndexID", OleDbType.Integer));
                Command.Parameters["@IndexID"].Value = id;                
				OleDbDataReader rdr = Command.ExecuteReader();
                // Only the first matching row is read. If no row has this IndexID, no field is
                // assigned and the object keeps its earlier values without any error.
                if (rdr.Read())
					{
						// Each value goes through ToString before it is converted. A DBNull column
						// becomes "", which Convert.ToInt32 and Convert.ToBoolean reject with
						// FormatException, so a null numeric or yes/no column makes the whole load
						// fail part way. Boolean columns come through as "True" or "False", which
						// Convert.ToBoolean parses back. Text columns that are null simply become
						// "".
						_pk_Operate = Convert.ToInt32(rdr["pk_Operate"].ToString());
						_IndexID = Convert.ToInt32(rdr["IndexID"].ToString());
						_IsSiteOpen = Convert.ToBoolean(rdr["IsSiteOpen"].ToString());
						// String columns cannot fail here. A null ClosedInfo, or a null in any
						// other text column, is stored as an empty string rather than null.
						_ClosedInfo = rdr["ClosedInfo"].ToString();
						_AllowComment = Convert.ToBoolean(rdr["AllowComment"].ToString());
						_ShowPageSize = Convert.ToInt32(rdr["ShowPageSize"].ToString());
						_SiteLogoPath = rdr["SiteLogoPath"].ToString();
						_ArticleImagePath = rdr["ArticleImagePath"].ToString();
						_ProductImagePath = rdr["ProductImagePath"].ToString();
						_ADImagePath = rdr["ADImagePath"].ToString();
						_ImgSize_S_W = Convert.ToInt32(rdr["ImgSize_S_W"].ToString());
						_ImgSize_S_H = Convert.ToInt32(rdr["ImgSize_S_H"].ToString());
						_ImgSize_M_W = Convert.ToInt32(rdr["ImgSize_M_W"].ToString());
						_ImgSize_M_H = Convert.ToInt32(rdr["ImgSize_M_H"].ToString());
						_SiteTheme = rdr["SiteTheme"].ToString();
						_WM_Text = rdr["WM_Text"].ToString();
						_WM_Font = rdr["WM_Font"].ToString();
						_WM_FontSize = Convert.ToInt32(rdr["WM_FontSize"].ToString());
						_WM_Bottom = Convert.ToInt32(rdr["WM_Bottom"].ToString());
						_WM_Right = Convert.ToInt32(rdr["WM_Right"].ToString());
						_WM_Alpha = Convert.ToInt32(rdr["WM_Alpha"].ToString());
						_WM_Red = Convert.ToInt32(rdr["WM_Red"].ToString());
						_WM_Green = Convert.ToInt32(rdr["WM_Green"].ToString());
						_WM_Blue = Convert.ToInt32(rdr["WM_Blue"].ToString());
						_WM_Show_W = Convert.ToInt32(rdr["WM_Show_W"].ToString());
						_WM_Show_H = Convert.ToInt32(rdr["WM_Show_H"].ToString());
                        _WM_IsShow = Convert.ToBoolean(rdr["WM_IsShow"].ToString());
						_WM_Mode = Convert.ToBoolean(rdr["WM_Mode"].ToString());
						_WM_ImagePath = rdr["WM_ImagePath"].ToString();
						_SiteCounter = Convert.ToBoolean(rdr["SiteCounter"].ToString());
						_SiteFlow = Convert.ToInt32(rdr["SiteFlow"].ToString());
						_WM_Rotate = Convert.ToInt32(rdr["WM_Rotate"].ToString());
						_WM_Size = Convert.ToInt32(rdr["WM_Size"].ToString());
						_UrlExtension = rdr["UrlExtension"].ToString();
					}
            }
            finally
            {
                // Close runs even when a conversion above throws, and the exception still reaches
                // the caller. Fields assigned before the failing column keep their new values.
                Conn.Close();
            }
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int InsertData()
		{
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
			{
                Conn.Open();
                // Only these eight columns are given values. ClosedInfo, the path columns,
                // UrlExtension, the WM_ columns and IndexID are not part of this insert.
                string strSql = "insert into Site_Operate(IsSiteOpen,AllowComment,ShowPageSize,ImgSize_S_W,ImgSize_S_H,ImgSize_M_W,ImgSize_M_H,SiteTheme) values "
                    + "(@IsSiteOpen,@AllowComment,@ShowPageSize,@ImgSize_S_W,@ImgSize_S_H,@ImgSize_M_W,@ImgSize_M_H,@SiteTheme)";
                OleDbCommand Command = new OleDbCommand(strSql, Conn);
                // The parameters must be added in the same order as the placeholders in the values
                // list, because OleDb matches them by position. Reordering either list without the
                // other would put values into the wrong columns.
                Command.Parameters.Add(new OleDbParameter("@IsSiteOpen", OleDbType.Boolean));
                Command.Parameters["@IsSiteOpen"].Value = _IsSiteOpen;
                Command.Parameters.Add(new OleDbParameter("@AllowComment", OleDbType.Boolean));
                Command.Parameters["@AllowComment"].Value = _AllowComment;
                Command.Parameters.Add(new OleDbParameter("@ShowPageSize", OleDbType.Integer));
                Command.Parameters["@ShowPageSize"].Value = _ShowPageSize;
                Command.Parameters.Add(new OleDbParameter("@ImgSize_S_W", OleDbType.Integer));
                Command.Parameters["@ImgSize_S_W"].Value = _ImgSize_S_W;
                Command.Parameters.Add(new OleDbParameter("@ImgSize_S_H", OleDbType.Integer));
                Command.Parameters["@ImgSize_S_H"].Value = _ImgSize_S_H;
                Command.Parameters.Add(new OleDbParameter("@ImgSize_M_W", OleDbType.Integer));
                Command.Parameters["@ImgSize_M_W"].Value = _ImgSize_M_W;
                Command.Parameters.Add(new OleDbParameter("@ImgSize_M_H", OleDbType.Integer));
                Command.Parameters["@ImgSize_M_H"].Value = _ImgSize_M_H;
                // SiteTheme is declared as VarChar with size 100. The same size is used by
                // SetDefaultTheme.
                Command.Parameters.Add(new OleDbParameter("@SiteTheme", OleDbType.VarChar, 100));
                Command.Parameters["@SiteTheme"].Value = _SiteTheme;

                Command.ExecuteNonQuery();

                // The same command object and the still-open connection are reused on purpose.
                // @@identity reports the last identity generated on this connection, so this query
                // must run before the finally block closes it.
                Command.CommandText = "select @@identity";
                // The new key is returned to the caller but not stored in _pk_Operate. For
                // example, if the insert created key 7, the method returns 7 while pk_Operate
                // stays at its previous value.
                return Convert.ToInt32(Command.ExecuteScalar());
            }
            finally
            {
                Conn.Close();
            }
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void UpdateData(int id)
		{
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
			try
            {
                Conn.Open();
                // Eleven columns are set from the fields. id is an int, so concatenating it gives
                // only digits; for example id 1 produces "... where IndexID=1". Nothing checks how
                // many rows changed, so an id with no row does nothing and raises no error.
                string strSql = "update Site_Operate set IsSiteOpen=@IsSiteOpen,ClosedInfo=@ClosedInfo,AllowComment=@AllowComment,ShowPageSize=@ShowPageSize,"
                    + "SiteLogoPath=@SiteLogoPath,ArticleImagePath=@ArticleImagePath,ProductImagePath=@ProductImagePath,ADImagePath=@ADImagePath,SiteCounter=@SiteCounter,SiteFlow=@SiteFlow,"
                    + "UrlExtension=@UrlExtension where IndexID=" + id;
                OleDbCommand Command = new OleDbCommand(strSql, Conn);
                // The eleven parameters are added in the same order as the placeholders in the SET
                // list, since OleDb binds by position. ClosedInfo is declared as VarChar(250) and
                // UrlExtension as VarChar(10).
                Command.Parameters.Add(new OleDbParameter("@IsSiteOpen", OleDbType.Boolean));
                Command.Parameters["@IsSiteOpen"].Value = _IsSiteOpen;
                Command.Parameters.Add(new OleDbParameter("@ClosedInfo", OleDbType.VarChar, 250));
                Command.Parameters["@ClosedInfo"].Value = _ClosedInfo;
                Command.Parameters.Add(new OleDbParameter("@AllowComment", OleDbType.Boolean));
                Command.Parameters["@AllowComment"].Value = _AllowComment;
                Command.Parameters.Add(new OleDbParameter("@ShowPageSize", OleDbType.Integer));
                Command.Parameters["@ShowPageSize"].Value = _ShowPageSize;
                Command.Parameters.Add(new OleDbParameter("@SiteLogoPath", OleDbType.VarChar, 100));
                Command.Parameters["@SiteLogoPath"].Value = _SiteLogoPath;
                Command.Parameters.Add(new OleDbParameter("@ArticleImagePath", OleDbType.VarChar, 100));
                Command.Parameters["@ArticleImagePath"].Value = _ArticleImagePath;
                Command.Parameters.Add(new OleDbParameter("@ProductImagePath", OleDbType.VarChar, 100));
                Command.Parameters["@ProductImagePath"].Value = _ProductImagePath;
                Command.Parameters.Add(new OleDbParameter("@ADImagePath", OleDbType.VarChar, 100));
                Command.Parameters["@ADImagePath"].Value = _ADImagePath;
                Command.Parameters.Add(new OleDbParameter("@SiteCounter", OleDbType.Boolean));
                Command.Parameters["@SiteCounter"].Value = _SiteCounter;
                Command.Parameters.Add(new OleDbParameter("@SiteFlow", OleDbType.Integer));
                Command.Parameters["@SiteFlow"].Value = _SiteFlow;
                Command.Parameters.Add(new OleDbParameter("@UrlExtension", OleDbType.VarChar, 10));
                Command.Parameters["@UrlExtension"].Value = _UrlExtension;
                // If this statement throws, control goes straight to finally, so neither cache
                // change below takes place.
                Command.ExecuteNonQuery();
                // Both cache changes happen once the update has run. The URL extension is
                // written straight into HttpRuntime.Cache under "SolneLia_UrlExtension". The
                // counter entry is passed to String.RemoveCache.
                HttpRuntime.Cache["SolneLia_UrlExtension"] = _UrlExtension;
                String.RemoveCache("SolneLia_SiteCounter");
			}
			finally
			{
                Conn.Close();
            }
		}

		/// <summary>
		/// 更新图片参数
		/// </summary>
        public void UpdateImage(int id)
        {
            // This is the second of three partial updates. Only the four ImgSize_ fields and
            // WM_IsShow are sent, so the other fields do not need to be loaded first for this
            // call.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSql = "update Site_Operate set ImgSize_S_W=@ImgSize_S_W,ImgSize_S_H=@ImgSize_S_H,ImgSize_M_W=@ImgSize_M_W,ImgSize_M_H=@ImgSize_M_H,"
                    + "WM_IsShow=@WM_IsShow where IndexID=" + id;
                OleDbCommand Command = new OleDbCommand(strSql, Conn);
                // The five parameters follow the same order as the SET list for positional OleDb
                // binding. No cache entry is changed after this update.
                Command.Parameters.Add(new OleDbParameter("@ImgSize_S_W", OleDbType.Integer));
                Command.Parameters["@ImgSize_S_W"].Value = _ImgSize_S_W;
                Command.Parameters.Add(new OleDbParameter("@ImgSize_S_H", OleDbType.Integer));
                Command.Parameters["@ImgSize_S_H"].Value = _ImgSize_S_H;
                Command.Parameters.Add(new OleDbParameter("@ImgSize_M_W", OleDbType.Integer));
                Command.Parameters["@ImgSize_M_W"].Value = _ImgSize_M_W;
                Command.Parameters.Add(new OleDbParameter("@ImgSize_M_H", OleDbType.Integer));
                Command.Parameters["@ImgSize_M_H"].Value = _ImgSize_M_H;
                Command.Parameters.Add(new OleDbParameter("@WM_IsShow", OleDbType.Boolean));
                Command.Parameters["@WM_IsShow"].Value = _WM_IsShow;

                Command.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
		}

        /// <summary>
        /// 更新水印参数
        /// </summary>
        public void UpdateWaterMark(int id)
        {
            // This writes fifteen WM_ columns in one statement. WM_IsShow is not among them;
            // UpdateImage saves it.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSql = "update Site_Operate set WM_Text=@WM_Text,WM_Font=@WM_Font,WM_FontSize=@WM_FontSize,WM_Bottom=@WM_Bottom,WM_Right=@WM_Right,WM_Alpha=@WM_Alpha,WM_Red=@WM_Red,WM_Green=@WM_Green,"
                    + "WM_Blue=@WM_Blue,WM_Show_W=@WM_Show_W,WM_Show_H=@WM_Show_H,WM_Mode=@WM_Mode,WM_ImagePath=@WM_ImagePath,WM_Rotate=@WM_Rotate,WM_Size=@WM_Size"
                    + " where IndexID=" + id;
                OleDbCommand Command = new OleDbCommand(strSql, Conn);
                // Parameters must follow the SET list order exactly, including WM_ImagePath and
                // WM_Rotate near the end. WM_Text and WM_ImagePath are declared with size 200 and
                // WM_Font with size 50.
                Command.Parameters.Add(new OleDbParameter("@WM_Text", OleDbType.VarChar, 200));
                Command.Parameters["@WM_Text"].Value = _WM_Text;
                Command.Parameters.Add(new OleDbParameter("@WM_Font", OleDbType.VarChar, 50));
                Command.Parameters["@WM_Font"].Value = _WM_Font;
                Command.Parameters.Add(new OleDbParameter("@WM_FontSize", OleDbType.Integer));
                Command.Parameters["@WM_FontSize"].Value = _WM_FontSize;
                Command.Parameters.Add(new OleDbParameter("@WM_Bottom", OleDbType.Integer));
                Command.Parameters["@WM_Bottom"].Value = _WM_Bottom;
                Command.Parameters.Add(new OleDbParameter("@WM_Right", OleDbType.Integer));
                Command.Parameters["@WM_Right"].Value = _WM_Right;
                Command.Parameters.Add(new OleDbParameter("@WM_Alpha", OleDbType.Integer));
                Command.Parameters["@WM_Alpha"].Value = _WM_Alpha;
                Command.Parameters.Add(new OleDbParameter("@WM_Red", OleDbType.Integer));
                Command.Parameters["@WM_Red"].Value = _WM_Red;
                Command.Parameters.Add(new OleDbParameter("@WM_Green", OleDbType.Integer));
                Command.Parameters["@WM_Green"].Value = _WM_Green;
                Command.Parameters.Add(new OleDbParameter("@WM_Blue", OleDbType.Integer));
                Command.Parameters["@WM_Blue"].Value = _WM_Blue;
                Command.Parameters.Add(new OleDbParameter("@WM_Show_W", OleDbType.Integer));
                Command.Parameters["@WM_Show_W"].Value = _WM_Show_W;
                Command.Parameters.Add(new OleDbParameter("@WM_Show_H", OleDbType.Integer));
                Command.Parameters["@WM_Show_H"].Value = _WM_Show_H;
                Command.Parameters.Add(new OleDbParameter("@WM_Mode", OleDbType.Boolean));
                Command.Parameters["@WM_Mode"].Value = _WM_Mode;
                Command.Parameters.Add(new OleDbParameter("@WM_ImagePath", OleDbType.VarChar, 200));
                Command.Parameters["@WM_ImagePath"].Value = _WM_ImagePath;
                Command.Parameters.Add(new OleDbParameter("@WM_Rotate", OleDbType.Integer));
                Command.Parameters["@WM_Rotate"].Value = _WM_Rotate;
                Command.Parameters.Add(new OleDbParameter("@WM_Size", OleDbType.Integer));
                Command.Parameters["@WM_Size"].Value = _WM_Size;

                Command.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
		}		

        /// <summary>
        /// 设置默认模板
        /// </summary>
        public static void SetDefaultTheme(int id, string siteTheme)
        {
            // This method is static and uses only its arguments, so it changes the stored theme
            // without touching any Operate instance. An instance loaded earlier still holds the
            // old SiteTheme value.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSql = "update Site_Operate set SiteTheme=@SiteTheme where IndexID=" + id;
                OleDbCommand Command = new OleDbCommand(strSql, Conn);
                Command.Parameters.Add(new OleDbParameter("@SiteTheme", OleDbType.VarChar, 100));
                Command.Parameters["@SiteTheme"].Value = siteTheme;
                Command.ExecuteNonQuery();
                // The "SolneLia_SiteTheme" entry is passed to String.RemoveCache once the
                // update has run.
                String.RemoveCache("SolneLia_SiteTheme");
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// 获取默认模板
        /// </summary>
        public static string GetDefaultTheme(int id)
        {
            // This method reads the whole row but returns only SiteTheme. Callers get null for two
            // different cases: no matching row, or any exception, including failure to open the
            // connection.
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try 
            {	        
				Conn.Open();
                string strSql = "select * from Site_Operate where IndexID=@IndexID";
                OleDbCommand Command = new OleDbCommand(strSql, Conn);
                Command.Parameters.Add(new OleDbParameter("@IndexID", OleDbType.Integer));
                Command.Parameters["@IndexID"].Value = id;                
				OleDbDataReader rdr = Command.ExecuteReader();
                if (rdr.Read())
                {
                    // The finally block closes the connection after this value is taken and before
                    // the caller receives it. A DBNull theme comes back as "" rather than null.
                    return rdr["SiteTheme"].ToString();
                }
                return null;
			}
			catch
			{
                // Every exception is caught and turned into null, so a database error looks the
                // same to the caller as a missing row.
                return null;
			}
            finally
            {
                Conn.Close();
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
        public void DeleteData(int id)
		{
            // Unlike the other methods, this one matches on pk_Operate, not IndexID, and it runs
            // through Sql.SqlQuery instead of opening its own OleDb connection. It reads no
            // instance fields, so only the argument decides which row is deleted.
            Sql.SqlQuery("delete from Site_Operate where pk_Operate=" + id);
        }
		
		#endregion 
	}
}
