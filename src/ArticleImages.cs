/*
 * Stores and edits picture records for articles in the Site_ArticleImages table through OleDb.
 * Each method opens its own connection from Connection.ConnString() and closes it in finally, so
 * calls share no connection and may come in any order. The private fields buffer one row: the
 * GetData overloads fill them, InsertData and UpdateData write them back, and SetMain, SetSortID
 * and DeleteData act on ids passed in. SetMain leaves the IsMain flag on one picture per article,
 * which GetMainImage reads and GetDS leaves out.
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
public class ArticleImages {
	private int _fk_Article;
	public int fk_Article {
		get {
			return _fk_Article;
		}
		set {
			_fk_Article = value;
		}
	}
	private string _FilePath;
	public string FilePath {
		get {
			return _FilePath;
		}
		set {
			_FilePath = value;
		}
	}
	private string _FileName;
	public string FileName {
		get {
			return _FileName;
		}
		set {
			_FileName = value;
		}
	}
	private string _FileType;
	public string FileType {
		get {
			return _FileType;
		}
		set {
			_FileType = value;
		}
	}
	private int _FileSize;
	public int FileSize {
		get {
			return _FileSize;
		}
		set {
			_FileSize = value;
		}
	}
	private string _Description;
	public string Description {
		get {
			return _Description;
		}
		set {
			_Description = value;
		}
	}
	/// <summary>
	/// Kept as text; InsertData ignores it and writes DateTime.Now instead.
	/// </summary>
	private string _CreateDate;
	public string CreateDate {
		get {
			return _CreateDate;
		}
		set {
			_CreateDate = value;
		}
	}
	/// <summary>
	/// Not written by InsertData; SetSortID sets it afterwards.
	/// </summary>
	private int _SortID;
	public int SortID {
		get {
			return _SortID;
		}
		set {
			_SortID = value;
		}
	}
	private int _fk_Category;
	public int fk_Category {
		get {
			return _fk_Category;
		}
		set {
			_fk_Category = value;
		}
	}
	/// <summary>
	/// Neither InsertData nor UpdateData writes this; SetMain changes it in the database.
	/// </summary>
	private bool _IsMain;
	public bool IsMain {
		get {
			return _IsMain;
		}
		set {
			_IsMain = value;
		}
	}
	/// <summary>
	/// Set only by GetData(string); GetData(int) leaves it unchanged.
	/// </summary>
	public bool HasImage;


	/// <summary>
	/// Returns the article's non-main pictures, highest SortID first. Any exception is swallowed
	/// and null returned, while an article with no such pictures gives an empty table.
	/// </summary>
	public DataSet GetDS(string sID)
	{
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());  
		
		DataSet ds=new DataSet();
		  
		try
		{
			conn.Open();
			string sql="select * from Site_ArticleImages where IsMain=False and fk_Article=@fk_Article order by SortID desc";
		
			OleDbDataAdapter myAdapter = new OleDbDataAdapter(sql,conn);                             
			// OleDb binds parameters by the order they are added, not by name; the @fk_Article
			// name only labels the placeholder.
			myAdapter.SelectCommand.Parameters.Add(new OleDbParameter("@fk_Article", OleDbType.Integer));
			// The string goes into an Integer parameter; the provider converts it when the query
			// runs, and a non-numeric value makes that run fail.
			myAdapter.SelectCommand.Parameters["@fk_Article"].Value = sID;
            myAdapter.Fill(ds,"Site_ArticleImages");
		}
		catch
		{
			ds=null;
		}
		finally{
			conn.Close();
		}
		return ds;
	}
	
	
	/// <summary>
	/// Returns the FilePath of a picture flagged main, or "no_image.jpg" when none is; unlike
	/// GetDS, errors reach the caller, with the connection still closed by finally.
	/// </summary>
	public static string GetMainImage(string sID)
	{
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());
        try
        {
            conn.Open();
			string sql="select * from Site_ArticleImages where IsMain=True and fk_Article=@fk_Article";
			OleDbCommand comm = new OleDbCommand(sql,conn);
			comm.Parameters.Add(new OleDbParameter("@fk_Article", OleDbType.Integer));
			comm.Parameters["@fk_Article"].Value = sID;
		  	OleDbDataReader dr=comm.ExecuteReader();
		  		
	    	if (dr.Read())
			{	
				return dr["FilePath"].ToString();
			}
			
			return "no_image.jpg";
        }
        finally
        {
            conn.Close();
        }
	}  


	/// <summary>
	/// Loads the article's picture with the lowest SortID, main or not. Example: rows with SortID
	/// 3, 1 and 2 give the row with 1.
	/// </summary>
	public void GetData(string fkID)  
	{
	    OleDbConnection conn = new OleDbConnection(Connection.ConnString());
        try
        {
            conn.Open();
			string sql="select * from Site_ArticleImages where fk_Article=@fk_Article order by SortID asc";
			OleDbCommand comm = new OleDbCommand(sql,conn);
			comm.Parameters.Add(new OleDbParameter("@fk_Article", OleDbType.Integer));
			comm.Parameters["@fk_Article"].Value = fkID;
		  	OleDbDataReader dr=comm.ExecuteReader();
		  		
	    	if (dr.Read())
			{	
				HasImage=true;
				_FilePath=dr["FilePath"].ToString();
				_FileName=dr["FileName"].ToString();
				_FileType=dr["FileType"].ToString();
				_Description=dr["Description"].ToString();
				// A DBNull here becomes an empty string, which Convert.ToInt32 rejects with a
				// FormatException.
				_fk_Article=Convert.ToInt32(dr["fk_Article"].ToString());
				_FileSize=Convert.ToInt32(dr["FileSize"].ToString());
				_CreateDate=dr["CreateDate"].ToString();
				_SortID=Convert.ToInt32(dr["SortID"].ToString());
				_fk_Category=Convert.ToInt32(dr["fk_Category"].ToString());
				_IsMain=Convert.ToBoolean(dr["IsMain"].ToString());
	    	}
		    else
		    {
		    	// Placeholder values; fk_Article, FileSize, SortID, fk_Category and IsMain keep
		    	// what the object held before.
		    	HasImage=false;
				_FilePath="no_image.jpg";
				_FileName="No Image Available";
				_FileType="jpg";
				_Description="No Image Available";
				_CreateDate=DateTime.Now.ToString();
			}
			
			
        }
        finally
        {
            conn.Close();
        }
		
	}  


	/// <summary>
	/// Loads one row by primary key; if none matches, all fields and HasImage stay unchanged.
	/// </summary>
	public void GetData(int id)  
	{
	    OleDbConnection conn = new OleDbConnection(Connection.ConnString());
        try
        {
            conn.Open();
			string sql="select * from Site_ArticleImages where pk_ArticleImages="+id;
			OleDbCommand comm = new OleDbCommand(sql,conn);
		  	OleDbDataReader dr=comm.ExecuteReader();
		  		
	    	if (dr.Read())
			{	
				_FilePath=dr["FilePath"].ToString();
				_FileName=dr["FileName"].ToString();
				_FileType=dr["FileType"].ToString();
				_Description=dr["Description"].ToString();
				_fk_Article=Convert.ToInt32(dr["fk_Article"].ToString());
				_FileSize=Convert.ToInt32(dr["FileSize"].ToString());
				_CreateDate=dr["CreateDate"].ToString();
				_SortID=Convert.ToInt32(dr["SortID"].ToString());
				_fk_Category=Convert.ToInt32(dr["fk_Category"].ToString());
				_IsMain=Convert.ToBoolean(dr["IsMain"].ToString());
	    	}
			
			
        }
        finally
        {
            conn.Close();
        }
		
	}  
	
	/// <summary>
	/// Inserts the buffered fields as a new row and returns its key; SortID and IsMain are not in
	/// the column list.
	/// </summary>
	public int InsertData()
	{
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());
		  
		try
		{
			conn.Open();
			
			string sql="insert into Site_ArticleImages(fk_Article,FilePath,FileName,FileType,Description,FileSize,CreateDate,fk_Category) values (@fk_Article,@FilePath,@FileName,@FileType,@Description,@FileSize,@CreateDate,@fk_Category)";
					
			OleDbCommand comm = new OleDbCommand(sql,conn);

			// The Add calls must follow the placeholder order of the values list, since OleDb
			// matches by position.
			comm.Parameters.Add(new OleDbParameter("@fk_Article", OleDbType.Integer));
			comm.Parameters["@fk_Article"].Value = _fk_Article;
			
			comm.Parameters.Add(new OleDbParameter("@FilePath", OleDbType.VarChar,200));
			comm.Parameters["@FilePath"].Value = _FilePath;

			comm.Parameters.Add(new OleDbParameter("@FileName", OleDbType.VarChar,100));
			comm.Parameters["@FileName"].Value = _FileName;			

			comm.Parameters.Add(new OleDbParameter("@FileType", OleDbType.VarChar,50));
			comm.Parameters["@FileType"].Value = _FileType;			

			comm.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarChar,200));
			comm.Parameters["@Description"].Value = _Description;			
			
			comm.Parameters.Add(new OleDbParameter("@FileSize", OleDbType.Integer));
			comm.Parameters["@FileSize"].Value = _FileSize;			

			comm.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
			comm.Parameters["@CreateDate"].Value = DateTime.Now;			

			comm.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
			comm.Parameters["@fk_Category"].Value = _fk_Category;			

			comm.ExecuteNonQuery();			
			// @@identity reports the last key generated on this connection, so it runs on the same
			// open command before finally closes it.
			comm.CommandText = "select @@identity";
			return Convert.ToInt32(comm.ExecuteScalar());
		}
		finally{
			conn.Close();
		}
	}
	

	/// <summary>
	/// Only Description is written; the object's other fields are ignored.
	/// </summary>
	public void UpdateData(int id)  
	{
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());
		  
		try
		{
			conn.Open();
			
			string sql="update Site_ArticleImages set Description=@Description where pk_ArticleImages="+id;
					
			OleDbCommand comm = new OleDbCommand(sql,conn);

			comm.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarChar,200));
			comm.Parameters["@Description"].Value = _Description;			
						
			comm.ExecuteNonQuery();			

		}
		finally{
			conn.Close();
		}
	}
	
	/// <summary>
	/// Example: article 5 has picture 10 flagged and 11 not; SetMain(5, 11) clears both, then flags
	/// 11. Nothing checks that id belongs to fkID.
	/// </summary>
	public void SetMain(int fkID,int id)  
	{
        OleDbConnection conn = new OleDbConnection(Connection.ConnString());
        try
        {
            conn.Open();

			string q1="update Site_ArticleImages set IsMain=False where fk_Article="+fkID;
			OleDbCommand comm1 = new OleDbCommand(q1, conn);
			comm1.ExecuteNonQuery();


			// If this second statement fails after the first one ran, the article is left with
			// no main picture.
			string q2="update Site_ArticleImages set IsMain=@IsMain where pk_ArticleImages="+id;
			OleDbCommand comm2 = new OleDbCommand(q2,conn);
			comm2.Parameters.Add(new OleDbParameter("@IsMain", OleDbType.Boolean));
			comm2.Parameters["@IsMain"].Value = true;						
			comm2.ExecuteNonQuery();		
			
		


        }
        finally
        {
            conn.Close();
        }
	}    
		
	
	/// <summary>
	/// Removes only the row, via Sql.SqlQuery; the file at FilePath is not touched here.
	/// </summary>
	public void DeleteData(int id)  
	{
		Sql.SqlQuery("delete from Site_ArticleImages where pk_ArticleImages="+id);
		
	}
	
	
	
	/// <summary>
	/// GetDS lists by SortID descending while GetData(string) takes the lowest, so a larger value
	/// moves a picture up the list.
	/// </summary>
	public void SetSortID(int id,int sortID)  
	{
		
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());
		  
		try
		{
			conn.Open();
			
			string sql="update Site_ArticleImages set SortID=@SortID where pk_ArticleImages="+id;
					
			OleDbCommand comm = new OleDbCommand(sql,conn);

			comm.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
			comm.Parameters["@SortID"].Value = sortID;			
						
			comm.ExecuteNonQuery();			

		}
		finally{
			conn.Close();
		}

	}		

}

}
