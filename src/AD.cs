/*
 * Holds one Site_AD row in plain fields exposed as properties, and moves it to and from the
 * database over OLE DB. The two GetData overloads fill the properties from the first row that
 * matches an ad type or a primary key. InsertData and UpdateData write the current field values
 * back, and DeleteData removes a row by key. Methods that run an OleDbCommand open their own
 * connection and close it in a finally block. Every write also clears a cache entry whose name is
 * "SolneLia_SiteAD_" followed by an ad type.
 */
using System;
using System.Web;
using System.Data.OleDb;
namespace SolneLia.Web.Site
{
	/// <summary>
	/// Site_AD 类自动生成的类
	/// 创建日期：2010-02-11
	/// </summary>
	public class AD
	{
		#region 字段
		private int _pk_AD;
		private int _ADType;
		private int _ImageSize;
		private int _ImageWidth;
		private int _ImageHeight;
		private string _ADTitle;
		private string _ADDescription;
		private string _ImagePath;
		private string _ImageType;
		/// <summary>
		/// Kept as the text the reader returned. InsertData stamps the current time instead of
		/// using this value, and UpdateData does not write it.
		/// </summary>
		private string _CreateDate;
		private bool _Visible;
		private string _Link;
		private int _SortID;
		#endregion

		#region 属性
		public int pk_AD
		{
			set
			{
				_pk_AD=value;
			}
			get
			{
				return _pk_AD;
			}
		}
		/// <summary>
		/// 广告类型
		/// </summary>
		public int ADType
		{
			set
			{
				_ADType=value;
			}
			get
			{
				return _ADType;
			}
		}
		public int ImageSize
		{
			set
			{
				_ImageSize=value;
			}
			get
			{
				return _ImageSize;
			}
		}
		public int ImageWidth
		{
			set
			{
				_ImageWidth=value;
			}
			get
			{
				return _ImageWidth;
			}
		}
		/// <summary>
		/// 图片高
		/// </summary>
		public int ImageHeight
		{
			set
			{
				_ImageHeight=value;
			}
			get
			{
				return _ImageHeight;
			}
		}
		/// <summary>
		/// 广告名称
		/// </summary>
		public string ADTitle
		{
			set
			{
				_ADTitle=value;
			}
			get
			{
				return _ADTitle;
			}
		}
		public string ADDescription
		{
			set
			{
				_ADDescription=value;
			}
			get
			{
				return _ADDescription;
			}
		}
		public string ImagePath
		{
			set
			{
				_ImagePath=value;
			}
			get
			{
				return _ImagePath;
			}
		}
		public string ImageType
		{
			set
			{
				_ImageType=value;
			}
			get
			{
				return _ImageType;
			}
		}
		public string CreateDate
		{
			set
			{
				_CreateDate=value;
			}
			get
			{
				return _CreateDate;
			}
		}
		public bool Visible
		{
			set
			{
				_Visible=value;
			}
			get
			{
				return _Visible;
			}
		}
		public string Link
		{
			set
			{
				_Link=value;
			}
			get
			{
				return _Link;
			}
		}
		/// <summary>
		/// Read by both GetData overloads but written by neither InsertData nor UpdateData.
		/// </summary>
		public int SortID
		{
			set
			{
				_SortID=value;
			}
			get
			{
				return _SortID;
			}
		}
		#endregion

		#region 加载指定ID的数据
		/// <summary>
		/// 加载指定ID的数据
		/// </summary>
		/// <param name="ADTypeID">广告类型ID</param>
		public void GetData(int ADTypeID)
		{
			// Only the first row returned is loaded, and the query has no ORDER BY. When several
			// ads share ADTypeID, the one chosen depends on the database's row order. When no row
			// matches, every property keeps its previous value.
			OleDbConnection myConnection=new OleDbConnection(Connection.ConnString());
			try
			{
				myConnection.Open();
				string strSQL = "select * from Site_AD where ADType=@ADType";//ADType广告类型ID
				OleDbCommand myCommand = new OleDbCommand(strSQL,myConnection);
				myCommand.Parameters.Add(new OleDbParameter("@ADType", OleDbType.Integer));
				myCommand.Parameters["@ADType"].Value = ADTypeID;
				OleDbDataReader rdr = myCommand.ExecuteReader();
				if(rdr.Read())
				{
					// Each value goes through ToString before conversion. A NULL column becomes an
					// empty string, which Convert.ToInt32 rejects with a FormatException. The load
					// then stops part way, with the earlier properties already overwritten.
					this.pk_AD=Convert.ToInt32(rdr[ "pk_AD" ].ToString());
					this.ADType=Convert.ToInt32(rdr[ "ADType" ].ToString());
					this.ImageSize=Convert.ToInt32(rdr[ "ImageSize" ].ToString());
					this.ImageWidth=Convert.ToInt32(rdr[ "ImageWidth" ].ToString());
					this.ImageHeight=Convert.ToInt32(rdr[ "ImageHeight" ].ToString());
					this.ADTitle=rdr[ "ADTitle" ].ToString();
					this.ADDescription=rdr[ "ADDescription" ].ToString();
					this.ImagePath=rdr[ "ImagePath" ].ToString();
					this.ImageType=rdr[ "ImageType" ].ToString();
					this.CreateDate=rdr[ "CreateDate" ].ToString();
					// Convert.ToBoolean accepts the "True" or "False" text that a boolean column
					// yields, in any letter case.
					this.Visible=Convert.ToBoolean(rdr[ "Visible" ].ToString());
					this.Link=rdr[ "Link" ].ToString();
					this.SortID=Convert.ToInt32(rdr[ "SortID" ].ToString());
				}
			}
			finally
			{
				// Runs even if Open, the query or a conversion throws, so the connection is
				// released before the exception reaches the caller.
				myConnection.Close();
			}
		}
		#endregion
		#region 加载指定ID的数据
		/// <summary>
		/// 加载指定ID的数据
		/// </summary>
		/// <param name="id">主键编号</param>
		public void GetData(string id)
		{
			OleDbConnection myConnection=new OleDbConnection(Connection.ConnString());
			try
			{
				myConnection.Open();
				string strSQL = "select * from Site_AD where pk_AD=@pk_AD";
				OleDbCommand myCommand = new OleDbCommand(strSQL,myConnection);
				myCommand.Parameters.Add(new OleDbParameter("@pk_AD", OleDbType.Integer));
				// int.Parse throws a FormatException for non-numeric text such as "abc", and an
				// OverflowException above 2147483647, before the query runs.
				myCommand.Parameters["@pk_AD"].Value = int.Parse(id);
				OleDbDataReader rdr = myCommand.ExecuteReader();
				if(rdr.Read())
				{
					// Uses the same column-to-property mapping as the type-based overload,
					// overwriting this object's properties in place.
					this.ADType=Convert.ToInt32(rdr[ "ADType" ].ToString());
					this.ImageSize=Convert.ToInt32(rdr[ "ImageSize" ].ToString());
					this.ImageWidth=Convert.ToInt32(rdr[ "ImageWidth" ].ToString());
					this.ImageHeight=Convert.ToInt32(rdr[ "ImageHeight" ].ToString());
					this.ADTitle=rdr[ "ADTitle" ].ToString();
					this.ADDescription=rdr[ "ADDescription" ].ToString();
					this.ImagePath=rdr[ "ImagePath" ].ToString();
					this.ImageType=rdr[ "ImageType" ].ToString();
					this.CreateDate=rdr[ "CreateDate" ].ToString();
					this.Visible=Convert.ToBoolean(rdr[ "Visible" ].ToString());
					this.Link=rdr[ "Link" ].ToString();
					this.SortID=Convert.ToInt32(rdr[ "SortID" ].ToString());
				}
			}
			finally
			{
				myConnection.Close();
			}
		}
		#endregion
		#region 插入一条记录
		/// <summary>
		/// 插入一条记录,返回编号
		/// </summary>
		public int InsertData()
		{
			OleDbConnection myConnection=new OleDbConnection(Connection.ConnString());
			try
			{
				myConnection.Open();
				// SortID is not among the inserted columns. CreateDate is filled from the clock,
				// not from the CreateDate property.
				string strSQL = "insert into Site_AD(ADType,ImageSize,ImageWidth,ImageHeight,ADTitle,ADDescription,ImagePath,ImageType,CreateDate,Visible,Link) values (@ADType,@ImageSize,@ImageWidth,@ImageHeight,@ADTitle,@ADDescription,@ImagePath,@ImageType,@CreateDate,@Visible,@Link)";
				OleDbCommand myCommand = new OleDbCommand(strSQL,myConnection);
				// OLE DB matches these parameters to the @ placeholders by position, not by name.
				// The Add calls must stay in the same order as the values list.
				myCommand.Parameters.Add(new OleDbParameter("@ADType", OleDbType.Integer));
				myCommand.Parameters["@ADType"].Value = this._ADType;
				myCommand.Parameters.Add(new OleDbParameter("@ImageSize", OleDbType.Integer));
				myCommand.Parameters["@ImageSize"].Value = this._ImageSize;
				myCommand.Parameters.Add(new OleDbParameter("@ImageWidth", OleDbType.Integer));
				myCommand.Parameters["@ImageWidth"].Value = this._ImageWidth;
				myCommand.Parameters.Add(new OleDbParameter("@ImageHeight", OleDbType.Integer));
				myCommand.Parameters["@ImageHeight"].Value = this._ImageHeight;
				myCommand.Parameters.Add(new OleDbParameter("@ADTitle", OleDbType.VarChar,50));
				myCommand.Parameters["@ADTitle"].Value = this._ADTitle;
				myCommand.Parameters.Add(new OleDbParameter("@ADDescription", OleDbType.VarChar,200));
				myCommand.Parameters["@ADDescription"].Value = this._ADDescription;
				myCommand.Parameters.Add(new OleDbParameter("@ImagePath", OleDbType.VarChar,50));
				myCommand.Parameters["@ImagePath"].Value = this._ImagePath;
				myCommand.Parameters.Add(new OleDbParameter("@ImageType", OleDbType.VarChar,50));
				myCommand.Parameters["@ImageType"].Value = this._ImageType;
				myCommand.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
				myCommand.Parameters["@CreateDate"].Value = System.DateTime.Now;
				myCommand.Parameters.Add(new OleDbParameter("@Visible", OleDbType.Boolean));
				myCommand.Parameters["@Visible"].Value = this._Visible;
				myCommand.Parameters.Add(new OleDbParameter("@Link", OleDbType.VarChar,250));
				myCommand.Parameters["@Link"].Value = this._Link;
				myCommand.ExecuteNonQuery();
				// The key is built from the current ADType, e.g. type 3 gives "SolneLia_SiteAD_3".
				// It is cleared once the row is stored, so no other request caches the old list again.
				String.RemoveCache("SolneLia_SiteAD_"+_ADType);
				// @@identity returns the last identity value produced on this connection. It must
				// therefore run on the same still-open connection, right after the insert, so the
				// command is reused with new text.
				myCommand.CommandText="select @@identity";
				return(Convert.ToInt32(myCommand.ExecuteScalar()));
			}
			finally
			{
				myConnection.Close();
			}
		}
		#endregion

		#region 更新一条记录
		/// <summary>
		/// 更新一条记录
		/// </summary>
		public void UpdateData(int id)
		{
			OleDbConnection myConnection=new OleDbConnection(Connection.ConnString());
			try
			{
				myConnection.Open();
				// id is an int, so the concatenated text holds only digits; id 42 gives "where
				// pk_AD=42". Only these eight columns are written. ImageSize, ImageType,
				// CreateDate and SortID keep their stored values.
				string strSQL = "update Site_AD set ADType=@ADType,ADTitle=@ADTitle,ADDescription=@ADDescription,Visible=@Visible,ImagePath=@ImagePath,Link=@Link,ImageWidth=@ImageWidth,ImageHeight=@ImageHeight where pk_AD="+id+"";
				OleDbCommand myCommand = new OleDbCommand(strSQL,myConnection);
				// Added in the same order as the placeholders in the set list, because OLE DB
				// binds by position.
				myCommand.Parameters.Add(new OleDbParameter("@ADType", OleDbType.Integer));
				myCommand.Parameters["@ADType"].Value = this._ADType;
				myCommand.Parameters.Add(new OleDbParameter("@ADTitle", OleDbType.VarChar,50));
				myCommand.Parameters["@ADTitle"].Value = this._ADTitle;
				myCommand.Parameters.Add(new OleDbParameter("@ADDescription", OleDbType.VarChar,200));
				myCommand.Parameters["@ADDescription"].Value = this._ADDescription;
				myCommand.Parameters.Add(new OleDbParameter("@Visible", OleDbType.Boolean));
				myCommand.Parameters["@Visible"].Value = this._Visible;
				myCommand.Parameters.Add(new OleDbParameter("@ImagePath", OleDbType.VarChar,50));
				myCommand.Parameters["@ImagePath"].Value = this._ImagePath;
				myCommand.Parameters.Add(new OleDbParameter("@Link", OleDbType.VarChar,250));
				myCommand.Parameters["@Link"].Value = this._Link;
				myCommand.Parameters.Add(new OleDbParameter("@ImageWidth", OleDbType.Integer));
				myCommand.Parameters["@ImageWidth"].Value = this._ImageWidth;
				myCommand.Parameters.Add(new OleDbParameter("@ImageHeight", OleDbType.Integer));
				myCommand.Parameters["@ImageHeight"].Value = this._ImageHeight;
				// The stored ADType is read first, so an ad moved to another type leaves both lists.
				AD stored = new AD();
				// The lookup runs on its own connection through GetData. If no row has this id,
				// stored.ADType stays 0 and the key ending in _0 is the one cleared.
				stored.GetData(id.ToString());
				myCommand.ExecuteNonQuery();
				// For example, an ad moved from type 2 to type 5 clears SolneLia_SiteAD_2 and
				// SolneLia_SiteAD_5. When the type is unchanged, the same key is cleared twice.
				String.RemoveCache("SolneLia_SiteAD_"+stored.ADType);
				String.RemoveCache("SolneLia_SiteAD_"+_ADType);
			}
			finally
			{
				myConnection.Close();
			}
		}
		#endregion
		#region 删除一条记录
		/// <summary>
		/// 删除一条记录
		/// </summary>
		/// <param name="id">pk_AD</param>
		public void DeleteData(int id)
		{
			// The row is read first for its ADType, whose cached list is cleared after the delete.
			GetData(id.ToString());
			// GetData has just overwritten this object's properties with the stored row. If no row
			// matched, _ADType keeps its earlier value, and that type's key is the one cleared.
			Sql.SqlQuery("delete from Site_AD where pk_AD="+id+"");
			String.RemoveCache("SolneLia_SiteAD_"+_ADType);
		}
		#endregion
	}
}
