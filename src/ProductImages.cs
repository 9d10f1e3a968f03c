/*
 * Handles picture records for products, held in Site_ProductImages and reached through OleDb.
 * Every method builds a connection from Connection.ConnString(), opens it and closes it in a
 * finally block, so nothing stays open between calls. An instance carries one row in its private
 * fields: GetData fills them, InsertData saves them as a new row and UpdateData saves the
 * description, while SetMain, SetSortID and DeleteData take ids as arguments. SetMain flags one
 * picture per product as main; GetMainImage returns its path and GetDS returns the other pictures.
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
public class ProductImages {
	private int _fk_Product;
	public int fk_Product {
		get {
			return _fk_Product;
		}
		set {
			_fk_Product = value;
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
	/// Stored as a string; on insert the clock value DateTime.Now is written instead of this field.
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
	/// Left out of InsertData; SetSortID writes it later.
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
	/// Only a database read fills this; SetMain is what changes it, and InsertData and UpdateData
	/// never send it.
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
	/// GetData(string) sets it either way; GetData(int) never does.
	/// </summary>
	public bool HasImage;

	/// <summary>
	/// Gives the product's pictures that are not main, ordered from highest SortID down. A failure
	/// anywhere in open or fill yields null instead of an exception; no matching rows yield an
	/// empty table named Site_ProductImages.
	/// </summary>
	public DataSet GetDS(string sID)
	{
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());  
		
		DataSet ds=new DataSet();
		  
		try
		{
			conn.Open();
			string sql="select * from Site_ProductImages where IsMain=False and fk_Product=@fk_Product order by SortID desc";
		
			OleDbDataAdapter myAdapter = new OleDbDataAdapter(sql,conn);                             
			// With OleDb the placeholder is matched by position, so the parameter name is only a
			// label.
			myAdapter.SelectCommand.Parameters.Add(new OleDbParameter("@fk_Product", OleDbType.Integer));
			// sID is a string put into an Integer parameter; conversion happens when the query
			// runs, and a non-numeric value makes it throw, which the catch turns into null.
			myAdapter.SelectCommand.Parameters["@fk_Product"].Value = sID;
            myAdapter.Fill(ds,"Site_ProductImages");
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
	/// Static and free of instance state. Yields the main picture's FilePath, or "no_image.jpg"
	/// when the product has no flagged row; exceptions propagate.
	/// </summary>
	public static string GetMainImage(string sID)
	{
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());
        try
        {
            conn.Open();
			string sql="select * from Site_ProductImages where IsMain=True and fk_Product=@fk_Product";
			OleDbCommand comm = new OleDbCommand(sql,conn);
			comm.Parameters.Add(new OleDbParameter("@fk_Product", OleDbType.Integer));
			comm.Parameters["@fk_Product"].Value = sID;
		  	OleDbDataReader dr=comm.ExecuteReader();
		  		
	    	// Only the first row is read; without an order by, several flagged rows leave the
	    	// choice to the database.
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
	/// Fills the fields from the product's picture with the smallest SortID, regardless of IsMain.
	/// Example: SortIDs 5, 2 and 8 load the row with 2.
	/// </summary>
	public void GetData(string fkID)  
	{
	    OleDbConnection conn = new OleDbConnection(Connection.ConnString());
        try
        {
            conn.Open();
			string sql="select * from Site_ProductImages where fk_Product=@fk_Product order by SortID asc";
			OleDbCommand comm = new OleDbCommand(sql,conn);
			comm.Parameters.Add(new OleDbParameter("@fk_Product", OleDbType.Integer));
			comm.Parameters["@fk_Product"].Value = fkID;
		  	OleDbDataReader dr=comm.ExecuteReader();
		  		
	    	if (dr.Read())
			{	
				HasImage=true;
				_FilePath=dr["FilePath"].ToString();
				_FileName=dr["FileName"].ToString();
				_FileType=dr["FileType"].ToString();
				_Description=dr["Description"].ToString();
				// These conversions go through text, so a DBNull column becomes "" and
				// Convert.ToInt32 throws a FormatException.
				_fk_Product=Convert.ToInt32(dr["fk_Product"].ToString());
				_FileSize=Convert.ToInt32(dr["FileSize"].ToString());
				_CreateDate=dr["CreateDate"].ToString();
				_SortID=Convert.ToInt32(dr["SortID"].ToString());
				_fk_Category=Convert.ToInt32(dr["fk_Category"].ToString());
				_IsMain=Convert.ToBoolean(dr["IsMain"].ToString());
	    	}
		    else
		    {
		    	// Fallback text fields; the numeric fields and IsMain are not reset, so they carry
		    	// earlier values.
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
	/// Reads the row with this primary key. With no match the object is left exactly as it was,
	/// HasImage included.
	/// </summary>
	public void GetData(int id)  
	{
	    OleDbConnection conn = new OleDbConnection(Connection.ConnString());
        try
        {
            conn.Open();
			string sql="select * from Site_ProductImages where pk_ProductImages="+id;
			OleDbCommand comm = new OleDbCommand(sql,conn);
		  	OleDbDataReader dr=comm.ExecuteReader();
		  		
	    	if (dr.Read())
			{	
				_FilePath=dr["FilePath"].ToString();
				_FileName=dr["FileName"].ToString();
				_FileType=dr["FileType"].ToString();
				_Description=dr["Description"].ToString();
				_fk_Product=Convert.ToInt32(dr["fk_Product"].ToString());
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
	/// Saves the fields as a new row and returns the generated key; CreateDate comes from
	/// DateTime.Now, and SortID and IsMain are left to the database.
	/// </summary>
	public int InsertData()
	{
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());
		  
		try
		{
			conn.Open();
			
			string sql="insert into Site_ProductImages(fk_Product,FilePath,FileName,FileType,Description,FileSize,CreateDate,fk_Category) values (@fk_Product,@FilePath,@FileName,@FileType,@Description,@FileSize,@CreateDate,@fk_Category)";
					
			OleDbCommand comm = new OleDbCommand(sql,conn);

			// Keep this order in step with the values list; OleDb assigns values by position, so
			// swapping two Add calls swaps the columns.
			comm.Parameters.Add(new OleDbParameter("@fk_Product", OleDbType.Integer));
			comm.Parameters["@fk_Product"].Value = _fk_Product;
			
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
			// @@identity is per connection, so it is asked on the same open connection straight
			// after the insert.
			comm.CommandText = "select @@identity";
			return Convert.ToInt32(comm.ExecuteScalar());
		}
		finally{
			conn.Close();
		}
	}
	

	/// <summary>
	/// Writes Description alone to the row with this id.
	/// </summary>
	public void UpdateData(int id)  
	{
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());
		  
		try
		{
			conn.Open();
			
			string sql="update Site_ProductImages set Description=@Description where pk_ProductImages="+id;
					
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
	/// Example: product 7 with pictures 20 (main) and 21; SetMain(7, 21) sets both false, then 21
	/// true. id is not checked against fkID.
	/// </summary>
	public void SetMain(int fkID,int id)  
	{
        OleDbConnection conn = new OleDbConnection(Connection.ConnString());
        try
        {
            conn.Open();

			string q1="update Site_ProductImages set IsMain=False where fk_Product="+fkID;
			OleDbCommand comm1 = new OleDbCommand(q1, conn);
			comm1.ExecuteNonQuery();


			// If this statement fails after the first one, the product has no main picture.
			string q2="update Site_ProductImages set IsMain=@IsMain where pk_ProductImages="+id;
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
	/// Deletes the row by key through Sql.SqlQuery; no file handling happens here.
	/// </summary>
	public void DeleteData(int id)  
	{
		Sql.SqlQuery("delete from Site_ProductImages where pk_ProductImages="+id);
		
	}
	
	
	
	/// <summary>
	/// Larger SortID values come first in GetDS, whose order is descending, while GetData(string)
	/// loads the smallest.
	/// </summary>
	public void SetSortID(int id,int sortID)  
	{
		
		OleDbConnection conn = new OleDbConnection(Connection.ConnString());
		  
		try
		{
			conn.Open();
			
			string sql="update Site_ProductImages set SortID=@SortID where pk_ProductImages="+id;
					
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
