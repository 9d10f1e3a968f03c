/*
 * Represents one Site_Product row and carries the OLE DB queries that read and change it. Instance
 * methods share the private fields as state: GetData fills them from a row, and InsertData and
 * UpdateData write them back. UpMove and DownMove call GetData first and compute the new SortID
 * from the loaded value. GetDataSet returns a paged list filtered by this instance's category and
 * name. GetDS returns the published products of one category. Static helpers read a product's
 * first price and keep a running rating as a total and a count of raters.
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
	public class Product
	{
		private int _pk_Product;		//编号
		private int _fk_Category;		//分类
		private string _ProductNumber;		//货号
		private string _ProductName;		//名称
		private string _Location;		//位置
		private string _Description1;		//摘要
		private string _Description2;		//关键字
		private string _Description3;		//简介
		/// <summary>
		/// CreateDate and Modified are text copies filled by GetData; InsertData and UpdateData
		/// ignore them and write DateTime.Now to the matching column instead.
		/// </summary>
		private string _CreateDate;		//发布时间
		private string _Modified;		//更新时间
		/// <summary>
		/// InsertData ignores these two fields and takes the creator's id and name from the
		/// Admin_UserID and Admin_UserName session values instead.
		/// </summary>
		private int _CreateUserID;		//发布者ID
		private bool _Issue;		//发布
		private bool _Comment;		//允许评论
		/// <summary>
		/// Clicks, SortID, Score and ScoreIn change through their own methods: UpdateData writes
		/// none of them, and InsertData writes Score and ScoreIn but not Clicks or SortID.
		/// </summary>
		private int _Clicks;		//点击
		private int _SortID;		//排序
		private int _Score;		//评分
		private int _ScoreIn;		//评分人数
		private string _ProductPrice;		//产品价格
		private int _ProductQty;		//产品库存
		private string _CreateUserName;		//发布者名字
		private string _SpecialPrice;		//特价与会员价
		private string _Freight;		//运费

		public int pk_Product 
		{
			get { return _pk_Product; }
			set { _pk_Product = value; }
		}
		public int fk_Category 
		{
			get { return _fk_Category; }
			set { _fk_Category = value; }
		}
		public string ProductNumber
		{
			get { return _ProductNumber; }
			set { _ProductNumber = value; }
		}
		public string ProductName
		{
			get { return _ProductName; }
			set { _ProductName = value; }
		}
		public string Location
		{
			get { return _Location; }
			set { _Location = value; }
		}
		public string Description1
		{
			get { return _Description1; }
			set { _Description1 = value; }
		}
		public string Description2
		{
			get { return _Description2; }
			set { _Description2 = value; }
		}
		public string Description3
		{
			get { return _Description3; }
			set { _Description3 = value; }
		}
		public string CreateDate
		{
			get { return _CreateDate; }
			set { _CreateDate = value; }
		}
		public string Modified
		{
			get { return _Modified; }
			set { _Modified = value; }
		}
		public int CreateUserID 
		{
			get { return _CreateUserID; }
			set { _CreateUserID = value; }
		}
		public bool Issue 
		{
			get { return _Issue; }
			set { _Issue = value; }
		}
		public bool Comment 
		{
			get { return _Comment; }
			set { _Comment = value; }
		}
		public int Clicks 
		{
			get { return _Clicks; }
			set { _Clicks = value; }
		}
		public int SortID
		{
			get { return _SortID; }
			set { _SortID = value; }
		}
		public int Score 
		{
			get { return _Score; }
			set { _Score = value; }
		}
		public int ScoreIn 
		{
			get { return _ScoreIn; }
			set { _ScoreIn = value; }
		}
		public string ProductPrice 
		{
			get { return _ProductPrice; }
			set { _ProductPrice = value; }
		}
		public int ProductQty 
		{
			get { return _ProductQty; }
			set { _ProductQty = value; }
		}
		public string CreateUserName 
		{
			get { return _CreateUserName; }
			set { _CreateUserName = value; }
		}
		public string SpecialPrice 
		{
			get { return _SpecialPrice; }
			set { _SpecialPrice = value; }
		}
		public string Freight 
		{
			get { return _Freight; }
			set { _Freight = value; }
		}

		/// <summary>
		/// 获取目录产品
		/// </summary>
		/// <param name="CurrentPageIndex">当前页</param>
		/// <param name="PageSize">每页显示的记录数</param>
		/// <param name="OrderByKey">排序的键</param>
		/// <param name="OrderByType">排序的方式：升序或者降序</param>
		/// <returns></returns>
		public DataSet GetDataSet(int CurrentPageIndex,int PageSize,string OrderByKey,string OrderByType)
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			DataSet ds=new DataSet();
			try
			{
				// The page number is turned into a zero-based starting row: page 3 with PageSize
				// 20 gives 20 * (3 - 1) = 40, and page 1 gives 0.
				CurrentPageIndex = PageSize * (CurrentPageIndex - 1);	
				OleDbDataAdapter da = new OleDbDataAdapter();
				System.Text.StringBuilder sql = new System.Text.StringBuilder();
				sql.Append("select Site_Product.*,Site_ProductCategory.CategoryText,");
				// This subquery repeats the main query's join and filter, so every returned row
				// carries RowCounts, the total number of matches across all pages, without a
				// second round trip.
				sql.Append("(Select Count(*) from Site_Product left outer join Site_ProductCategory on Site_Product.fk_Category=Site_ProductCategory.pk_Category where (Site_ProductCategory.pk_Category=@fk_Category or Site_ProductCategory.ParentID=@fk_Category) and ProductName like '%' + @ProductName + '%') as RowCounts ");
				sql.Append("from Site_Product left outer join Site_ProductCategory on Site_Product.fk_Category=Site_ProductCategory.pk_Category ");
				// A product matches when its category is the requested one or a direct child of it
				// through ParentID, and its name contains the search text anywhere; the order key
				// and direction pass through SafeOrderPart first.
				sql.Append("where (Site_ProductCategory.pk_Category=@fk_Category or Site_ProductCategory.ParentID=@fk_Category) and ProductName like '%' + @ProductName + '%' order by Site_Product." + SafeOrderPart(OrderByKey) + " "+ SafeOrderPart(OrderByType));
				
				OleDbCommand cmd = new OleDbCommand(sql.ToString(),cn);

				// The filters come from this instance's fk_Category and ProductName, so set both
				// properties before calling.
				cmd.Parameters.AddWithValue("@fk_Category",_fk_Category);
				cmd.Parameters.AddWithValue("@ProductName",_ProductName);
				da.SelectCommand = cmd;
				// Fill opens the connection itself and, of the full result, stores only up to
				// PageSize rows beginning at the computed start, in a DataTable named "1"; the
				// earlier rows are still read from the database and discarded.
				da.Fill(ds, CurrentPageIndex, PageSize, "1");
			}
			finally
			{
				cn.Close();
			}
			return ds;
		}

		/// <summary>
		/// 排序字段只允许字母、数字和下划线
		/// </summary>
		private static string SafeOrderPart(string value)
		{
			// The order key and direction are spliced into the SQL text, so they are limited to
			// letters, digits and underscores: null or any other character yields an empty string.
			if (value == null)
			{
				return "";
			}
			// The whole value is rejected on the first bad character rather than trimmed: "SortID"
			// and "desc" pass unchanged, while "SortID desc" returns empty because of the space.
			// char.IsLetterOrDigit accepts Unicode letters as well as ASCII.
			foreach (char ch in value)
			{
				if (!char.IsLetterOrDigit(ch) && ch != '_')
				{
					return "";
				}
			}
			return value;
		}

		/// <summary>
		/// 获取产品第一种价格
		/// </summary>
		/// <param name="fid"></param>
		/// <returns></returns>
		public static string GetFirstPrice(string fid)
		{
			OleDbConnection cn = new OleDbConnection(Connection.ConnString());
			try
			{
				cn.Open();
				int productID;
				// The id is parsed after the connection opens; a non-numeric fid returns an empty
				// string, and the finally block still closes the connection.
				if (!int.TryParse(fid, out productID))
				{
					return "";
				}
				// Of a product's price rows, the one with the lowest IsMain value comes first and
				// only that first row is read; having no price row also yields an empty string.
				string sql = "select top 1 * from Site_ProductPrice where fk_Product=@fk_Product order by IsMain asc";
				OleDbCommand cmd = new OleDbCommand(sql, cn);
				cmd.Parameters.Add(new OleDbParameter("@fk_Product", OleDbType.Integer));
				cmd.Parameters["@fk_Product"].Value = productID;
				OleDbDataReader odr = cmd.ExecuteReader();
				if (odr.Read())
				{
					return odr["Price"].ToString();
				}
				else
				{
					return "";
				}
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// 获取分类内的产品
		/// </summary>
		/// <param name="id">分类编号</param>
		/// <returns></returns>
		public DataSet GetDS(int id)
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());

			DataSet ds=new DataSet();
			try
			{
				cn.Open();
				// Only products with Issue set are listed, highest SortID first, so raising SortID
				// moves a product up this list.
				string strSql="select * from Site_Product where Issue=True and fk_Category=" + id + " order by SortID desc";
				OleDbDataAdapter da=new OleDbDataAdapter(strSql,cn);
				da.Fill(ds,"Site_Product");

			}
			catch
			{
				// Any failure, including a bad connection, returns null instead of throwing, so
				// callers must check for null before using the result.
				ds=null;
			}
			finally
			{
				cn.Close();
			}
			return ds;
		}

		/// <summary>
		/// 获得序号是ID的实体
		/// </summary>
		/// <param name="id"></param>
		public void GetData(int id)
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			
			try
			{
				cn.Open();
				string strSql="select * from Site_Product where pk_Product=@pk_Product";
				OleDbCommand cmd=new OleDbCommand(strSql,cn);
				cmd.Parameters.Add(new OleDbParameter("@pk_Product",OleDbType.Integer));
				cmd.Parameters["@pk_Product"].Value=id;
				OleDbDataReader dr=cmd.ExecuteReader();

				// As in ConfigInfo.GetData, a missing row leaves every field unchanged, and a NULL
				// in any integer or boolean column makes its Convert call throw because ToString
				// gives an empty string.
				if(dr.Read())
				{
					_pk_Product=Convert.ToInt32(dr["pk_Product"].ToString());									                     
					_fk_Category=Convert.ToInt32(dr["fk_Category"].ToString());									                     
					_ProductNumber=dr["ProductNumber"].ToString();									                     
					_ProductName=dr["ProductName"].ToString();									                     
					_Location=dr["Location"].ToString();
					
					_Description1=dr["Description1"].ToString();
					
					_Description2=dr["Description2"].ToString();									                     
					_Description3=dr["Description3"].ToString();									                     
					_CreateDate=dr["CreateDate"].ToString();									                     
					_Modified=dr["Modified"].ToString();									                     
					_CreateUserID=Convert.ToInt32(dr["CreateUserID"].ToString());									                     
					_CreateUserName=dr["CreateUserName"].ToString();									                     
					// Boolean columns come back as the text True or False, which Convert.ToBoolean
					// parses back to a bool.
					_Issue=Convert.ToBoolean(dr["Issue"].ToString());									                     
				
					_Comment=Convert.ToBoolean(dr["Comment"].ToString());									                     
					_Clicks=Convert.ToInt32(dr["Clicks"].ToString());									                     
					_SortID=Convert.ToInt32(dr["SortID"].ToString());									                     
					_Score=Convert.ToInt32(dr["Score"].ToString());									                     
					_ScoreIn=Convert.ToInt32(dr["ScoreIn"].ToString());									                     
					_ProductPrice=dr["ProductPrice"].ToString();									                     
					_ProductQty=Convert.ToInt32(dr["ProductQty"].ToString());									                     
					_SpecialPrice=dr["SpecialPrice"].ToString();									                     
					_Freight=dr["Freight"].ToString();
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
				// Eighteen columns are written; pk_Product comes back through @@identity, and
				// Modified, Clicks and SortID are left out.
				string sql="insert into Site_Product(fk_Category,ProductNumber,ProductName,Location,Description1,Description2,Description3,CreateDate,CreateUserID,CreateUserName,Issue,Comment,Score,ScoreIn,ProductPrice,ProductQty,SpecialPrice,Freight) values (@fk_Category,@ProductNumber,@ProductName,@Location,@Description1,@Description2,@Description3,@CreateDate,@CreateUserID,@CreateUserName,@Issue,@Comment,@Score,@ScoreIn,@ProductPrice,@ProductQty,@SpecialPrice,@Freight)";

				OleDbCommand cmd=new OleDbCommand(sql,cn);

				// OLE DB fills placeholders by position, so these Add calls must follow the column
				// order of the VALUES list exactly; reordering them would store values in the
				// wrong columns or fail on a type mismatch.
				cmd.Parameters.Add(new OleDbParameter("@fk_Category",OleDbType.Integer));
				cmd.Parameters["@fk_Category"].Value=_fk_Category;

				cmd.Parameters.Add(new OleDbParameter("@ProductNumber",OleDbType.VarChar,50));
				cmd.Parameters["@ProductNumber"].Value=_ProductNumber;

				cmd.Parameters.Add(new OleDbParameter("@ProductName",OleDbType.VarChar,100));
				cmd.Parameters["@ProductName"].Value=_ProductName;

				cmd.Parameters.Add(new OleDbParameter("@Location",OleDbType.VarChar,50));
				cmd.Parameters["@Location"].Value=_Location;

				cmd.Parameters.Add(new OleDbParameter("@Description1",OleDbType.VarChar,-1));
				cmd.Parameters["@Description1"].Value=_Description1;

				cmd.Parameters.Add(new OleDbParameter("@Description2",OleDbType.VarChar,200));
				cmd.Parameters["@Description2"].Value=_Description2;

				cmd.Parameters.Add(new OleDbParameter("@Description3",OleDbType.VarChar,200));
				cmd.Parameters["@Description3"].Value=_Description3;

				cmd.Parameters.Add(new OleDbParameter("@CreateDate",OleDbType.Date));
				// The creation time is the web server's local clock at insert time, not the
				// CreateDate field.
				cmd.Parameters["@CreateDate"].Value=DateTime.Now;

				cmd.Parameters.Add(new OleDbParameter("@CreateUserID",OleDbType.Integer));
				// The creator comes from the session, so this needs a request whose session holds
				// Admin_UserID as an integer string and also Admin_UserName; a missing key throws
				// NullReferenceException and a non-numeric id throws FormatException.
				cmd.Parameters["@CreateUserID"].Value=int.Parse(HttpContext.Current.Session["Admin_UserID"].ToString());

				cmd.Parameters.Add(new OleDbParameter("@CreateUserName",OleDbType.VarChar,20));
				cmd.Parameters["@CreateUserName"].Value=HttpContext.Current.Session["Admin_UserName"].ToString();

				cmd.Parameters.Add(new OleDbParameter("@Issue",OleDbType.Boolean));
				cmd.Parameters["@Issue"].Value=_Issue;

				cmd.Parameters.Add(new OleDbParameter("@Comment",OleDbType.Boolean));
				cmd.Parameters["@Comment"].Value=_Comment;

				cmd.Parameters.Add(new OleDbParameter("@Score",OleDbType.Integer));
				cmd.Parameters["@Score"].Value=_Score;

				cmd.Parameters.Add(new OleDbParameter("@ScoreIn",OleDbType.Integer));
				cmd.Parameters["@ScoreIn"].Value=_ScoreIn;

				cmd.Parameters.Add(new OleDbParameter("@ProductPrice",OleDbType.VarChar,50));
				cmd.Parameters["@ProductPrice"].Value=_ProductPrice;

				cmd.Parameters.Add(new OleDbParameter("@ProductQty",OleDbType.Integer));
				cmd.Parameters["@ProductQty"].Value=_ProductQty;

				cmd.Parameters.Add(new OleDbParameter("@SpecialPrice",OleDbType.VarChar,50));
				cmd.Parameters["@SpecialPrice"].Value=_SpecialPrice;

				cmd.Parameters.Add(new OleDbParameter("@Freight",OleDbType.VarChar,50));
				cmd.Parameters["@Freight"].Value=_Freight;


				cmd.ExecuteNonQuery();

				// This runs on the same open connection, since @@identity returns the last
				// identity value generated there; the result is the new pk_Product.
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
				// Fourteen columns are set, Modified among them; CreateDate, CreateUserID,
				// CreateUserName, Clicks, SortID, Score and ScoreIn keep their stored values, and
				// the row is chosen by pk_Product.
				string sql="update Site_Product set fk_Category=@fk_Category,ProductNumber=@ProductNumber,ProductName=@ProductName,Location=@Location,Description1=@Description1,Description2=@Description2,Description3=@Description3,Modified=@Modified,Issue=@Issue,Comment=@Comment,ProductPrice=@ProductPrice,ProductQty=@ProductQty,SpecialPrice=@SpecialPrice,Freight=@Freight where pk_Product="+ id +"";
				OleDbCommand cmd=new OleDbCommand(sql,cn);


				// The Add order must match the SET list, as OLE DB binds by position.
				cmd.Parameters.Add(new OleDbParameter("@fk_Category",OleDbType.Integer));
				cmd.Parameters["@fk_Category"].Value=_fk_Category;

				cmd.Parameters.Add(new OleDbParameter("@ProductNumber",OleDbType.VarChar,50));
				cmd.Parameters["@ProductNumber"].Value=_ProductNumber;

				cmd.Parameters.Add(new OleDbParameter("@ProductName",OleDbType.VarChar,100));
				cmd.Parameters["@ProductName"].Value=_ProductName;

				cmd.Parameters.Add(new OleDbParameter("@Location",OleDbType.VarChar,50));
				cmd.Parameters["@Location"].Value=_Location;

				cmd.Parameters.Add(new OleDbParameter("@Description1",OleDbType.VarChar,-1));
				cmd.Parameters["@Description1"].Value=_Description1;

				cmd.Parameters.Add(new OleDbParameter("@Description2",OleDbType.VarChar,200));
				cmd.Parameters["@Description2"].Value=_Description2;

				cmd.Parameters.Add(new OleDbParameter("@Description3",OleDbType.VarChar,200));
				cmd.Parameters["@Description3"].Value=_Description3;

				cmd.Parameters.Add(new OleDbParameter("@Modified",OleDbType.Date));
				cmd.Parameters["@Modified"].Value=DateTime.Now;

				cmd.Parameters.Add(new OleDbParameter("@Issue",OleDbType.Boolean));
				cmd.Parameters["@Issue"].Value=_Issue;

				cmd.Parameters.Add(new OleDbParameter("@Comment",OleDbType.Boolean));
				cmd.Parameters["@Comment"].Value=_Comment;

				cmd.Parameters.Add(new OleDbParameter("@ProductPrice",OleDbType.VarChar,50));
				cmd.Parameters["@ProductPrice"].Value=_ProductPrice;

				cmd.Parameters.Add(new OleDbParameter("@ProductQty",OleDbType.Integer));
				cmd.Parameters["@ProductQty"].Value=_ProductQty;

				cmd.Parameters.Add(new OleDbParameter("@SpecialPrice",OleDbType.VarChar,50));
				cmd.Parameters["@SpecialPrice"].Value=_SpecialPrice;

				cmd.Parameters.Add(new OleDbParameter("@Freight",OleDbType.VarChar,50));
				cmd.Parameters["@Freight"].Value=_Freight;
				
				cmd.ExecuteNonQuery();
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
			// Deletes by pk_Product through Sql.SqlQuery; rows in Site_ProductPrice for this
			// product are not touched here.
			Sql.SqlQuery("delete from Site_Product where pk_Product=" + id +"");
		}

		/// <summary>
		/// 点击数+1
		/// </summary>
		/// <param name="id"></param>
		public void ClicksCount(int id)
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			
			try
			{
				cn.Open();
				string sql="update Site_Product set Clicks=Clicks+1 where pk_Product=@pk_Product";
				OleDbCommand cmd=new OleDbCommand(sql,cn);

				// GetData reloads this instance's fields before the increment, so afterwards
				// Clicks holds the count from before this click, one less than the stored value.
				GetData(id);

				// The database adds one to the stored count. For example, Clicks 41 becomes 42.
				cmd.Parameters.Add(new OleDbParameter("@pk_Product",OleDbType.Integer));
				cmd.Parameters["@pk_Product"].Value=id;

				cmd.ExecuteNonQuery();
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// 设置排序编号
		/// </summary>
		/// <param name="id">编号</param>
		/// <param name="sortID">排序编号</param>
		public void SetSortID(int id,int sortID)
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			
			try
			{
				cn.Open();
				string sql="update Site_Product set SortID=@SortID where pk_Product="+id+"";
				OleDbCommand cmd=new OleDbCommand(sql,cn);

				cmd.Parameters.Add(new OleDbParameter("@SortID",OleDbType.Integer));
				cmd.Parameters["@SortID"].Value=sortID;

				cmd.ExecuteNonQuery();
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// 序号加一
		/// </summary>
		/// <param name="id"></param>
		public void UpMove(int id)
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			
			try
			{
				cn.Open();
				string sql="update Site_Product set SortID=@SortID where pk_Product="+id+"";
				OleDbCommand cmd=new OleDbCommand(sql,cn);

				// The current SortID is read through GetData, which replaces all of this
				// instance's fields with the stored row, and the new value is computed from it.
				GetData(id);

				cmd.Parameters.Add(new OleDbParameter("@SortID",OleDbType.Integer));
				// Adding one moves the product up, because GetDS sorts by SortID descending:
				// SortID 7 becomes 8. If the id has no row, _SortID keeps its earlier value and
				// the update matches nothing.
				cmd.Parameters["@SortID"].Value=_SortID+1;

				cmd.ExecuteNonQuery();
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// 序号减一
		/// </summary>
		/// <param name="id"></param>
		public void DownMove(int id)
		{
			OleDbConnection cn=new OleDbConnection(Connection.ConnString());
			
			try
			{
				cn.Open();
				string sql="update Site_Product set SortID=@SortID where pk_Product="+id+"";
				OleDbCommand cmd=new OleDbCommand(sql,cn);

				GetData(id);

				cmd.Parameters.Add(new OleDbParameter("@SortID",OleDbType.Integer));
				// This mirrors UpMove: SortID 7 becomes 6, placing the product later in GetDS
				// order, and a SortID of 0 becomes -1.
				cmd.Parameters["@SortID"].Value=_SortID-1;

				cmd.ExecuteNonQuery();
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// These are static, so one pair of values is shared by the whole process; GetScore
		/// overwrites them on every call with the raw total and the number of raters of the product
		/// it read.
		/// </summary>
		public static int score, scoreIn;//返回总分和打分人数

		/// <summary>
		/// 获取平均分
		/// </summary>
		/// <param name="id">产品ID</param>
		/// <returns>返回平均分</returns>
		public static int GetScore(int id)
		{
			Product product = new Product();
			product.GetData(id);
			score = product.Score;
			scoreIn = product.ScoreIn;
			int s;
			// With no raters the average is 0 instead of a division by zero; a missing product
			// also gives 0, since a new Product starts with Score and ScoreIn at 0.
			if (product.ScoreIn != 0)
			{
				// Integer division truncates: Score 17 over ScoreIn 4 gives 4, not 4.25.
				s = product.Score / product.ScoreIn;
			}
			else
			{
				s = 0;
			}
			return s;
		}

		/// <summary>
		/// 更新分数
		/// </summary>
		public static void UpdateScore(int id, int score)
		{
			OleDbConnection cn = new OleDbConnection(Connection.ConnString());
			try
			{
				cn.Open();
				// Each rating adds its points to the total and one to the count: Score 17, ScoreIn
				// 4 and a new score of 5 give 22 and 5, so GetScore then returns 22 / 5 = 4.
				string sql = "update Site_Product set Score=Score+@Score,ScoreIn=ScoreIn+1 where pk_Product=" + id + "";
				OleDbCommand cmd = new OleDbCommand(sql, cn);

				cmd.Parameters.Add(new OleDbParameter("@Score", OleDbType.Integer));
				cmd.Parameters["@Score"].Value = score;

				cmd.ExecuteNonQuery();
			}
			finally
			{
				cn.Close();
			}
		}
	}
}
