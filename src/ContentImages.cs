/*
 * Manages the image rows of Site_ContentImages that belong to a content page through fk_Content,
 * including which image is the main one and in what order they appear. GetDS returns the non-main
 * images in a DataSet, and GetMainImage returns only the main image path. GetData(string) loads a
 * page's first image into the fields, and GetData(int) loads one image by its own key. The literal
 * no_image.jpg is the fallback when a page has no image, in both GetMainImage and GetData(string).
 * Writes go through InsertData, UpdateData, SetMain and SetSortID, each opening and closing its
 * own connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace SolneLia.Web.Site
{
	/// <summary>
	/// ContentImages 的摘要描述
	/// </summary>
	public class ContentImages
	{
	    /// <summary>
	    /// Set only by GetData(string): true when the page had an image row, false when placeholder
	    /// values were filled in. Until that overload runs it keeps its default of false.
	    /// </summary>
	    public bool HasImage;
		private int _fk_Content;
		public int fk_Content
		{
			get
            {
                return this._fk_Content;
            }
			set 
            {
                this._fk_Content=value;
            }
		}


		private string _FilePath;
		public string FilePath
		{
			get
            {
                return this._FilePath;
            }
			set 
            {
                this._FilePath=value;
            }
		}
		
		
		private string _FileName;
		public string FileName
		{
			get
            {
                return this._FileName;
            }
			set 
            {
                this._FileName=value;
            }
		}
		
		private string _FileType;
		public string FileType
		{
			get
            {
                return this._FileType;
            }
			set 
            {
                this._FileType=value;
            }
		}

		private int _FileSize;
		public int FileSize
		{
			get
            {
                return this._FileSize;
            }
			set 
            {
                this._FileSize=value;
            }
		}

		private string _Description;
		public string Description
		{
			get
            {
                return this._Description;
            }
			set 
            {
                this._Description=value;
            }
		}

		private string _CreateDate;
		public string CreateDate
		{
			get
            {
                return this._CreateDate;
            }
			set 
            {
                this._CreateDate=value;
            }
		}

		/// <summary>
		/// GetDS lists by SortID descending, while GetData(string) picks the row with the lowest
		/// SortID. InsertData does not write it.
		/// </summary>
		private int _SortID;
		public int SortID
		{
			get
            {
                return this._SortID;
            }
			set 
            {
                this._SortID=value;
            }
		}
				
		private int _fk_Category;
		public int fk_Category
		{
			get
            {
                return this._fk_Category;
            }
			set 
            {
                this._fk_Category=value;
            }
		}

		/// <summary>
		/// Not set on insert. In this class it changes only through SetMain.
		/// </summary>
		private bool _IsMain;
		public bool IsMain
		{
			get
            {
                return this._IsMain;
            }
			set 
            {
                this._IsMain=value;
            }
        }

        public DataSet GetDS(string sID)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            // Created before the try, so a query that finds no images still returns a DataSet with
            // an empty table, not null.
            DataSet MyDS = new DataSet();
            try
            {
                Conn.Open();
                // The main image is left out, and rows come back highest SortID first, e.g. 3, 2,
                // 1.
                string strSQL = "select * from Site_ContentImages where IsMain=False and fk_Content=@fk_Content order by SortID desc";
                OleDbDataAdapter MyAdapter = new OleDbDataAdapter(strSQL, Conn);
                MyAdapter.SelectCommand.Parameters.Add(new OleDbParameter("@fk_Content", OleDbType.Integer));
                MyAdapter.SelectCommand.Parameters["@fk_Content"].Value = sID;
                MyAdapter.Fill(MyDS, "Site_ContentImages");
            }
            catch
            {
                // Any failure, from opening the connection to filling the table, becomes a null
                // result instead of an exception. Callers must check for null before reading
                // Tables.
                MyDS = null;
            }
            finally
            {
                Conn.Close();
            }
            return MyDS;
        }

        /// <summary>
        /// Static, so it needs no instance. It returns only the FilePath text, not an image record.
        /// </summary>
        public static string GetMainImage(string sID)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "select * from Site_ContentImages where IsMain=True and fk_Content=@fk_Content";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@fk_Content", OleDbType.Integer));
                myCmd.Parameters["@fk_Content"].Value = sID;
                OleDbDataReader myReader = myCmd.ExecuteReader();
                // If several rows are flagged as main, the first one the reader returns wins. With
                // none, the placeholder file name comes back.
                if (myReader.Read())
                {
                    return myReader["FilePath"].ToString();
                }
                else
                {
                    return "no_image.jpg";
                }
            }
            finally
            {
                Conn.Close();
            }
        }

        public void GetData(string fkID)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Ascending SortID means the image with the lowest sort value is loaded. Unlike
                // GetDS, this query does not exclude the main image.
                string strSQL = "select * from Site_ContentImages where fk_Content=@fk_Content order by SortID asc";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@fk_Content", OleDbType.Integer));
                myCmd.Parameters["@fk_Content"].Value = fkID;
                OleDbDataReader myReader = myCmd.ExecuteReader();
                if (myReader.Read())
                {
                    this.HasImage = true;
                    this._FilePath = myReader["FilePath"].ToString();
                    this._FileName = myReader["FileName"].ToString();
                    this._FileType = myReader["FileType"].ToString();
                    this._Description = myReader["Description"].ToString();
                    this._fk_Content = Convert.ToInt32(myReader["fk_Content"].ToString());
                    this._FileSize = Convert.ToInt32(myReader["FileSize"].ToString());
                    this._CreateDate = myReader["CreateDate"].ToString();
                    this._SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    this._fk_Category = Convert.ToInt32(myReader["fk_Category"].ToString());
                    this._IsMain = Convert.ToBoolean(myReader["IsMain"].ToString());
                }
                else
                {
                    // With no image, the text fields get placeholder values and CreateDate gets
                    // the current time as text. fk_Content, FileSize, SortID, fk_Category and
                    // IsMain keep their earlier values.
                    this.HasImage = false;
                    this._FilePath = "no_image.jpg";
                    this._FileName = "No Image Available";
                    this._FileType = "jpg";
                    this._Description = "No Image Available";
                    this._CreateDate = DateTime.Now.ToString();
                }
            }
            finally
            {
                Conn.Close();
            }
        }

        public void GetData(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Looks up one image by its own key. HasImage is not touched, and with no match
                // the fields keep their earlier values.
                string strSQL = "select * from Site_ContentImages where pk_ContentImages=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                OleDbDataReader myReader = myCmd.ExecuteReader();
                if (myReader.Read())
                {
                    this._FilePath = myReader["FilePath"].ToString();
                    this._FileName = myReader["FileName"].ToString();
                    this._FileType = myReader["FileType"].ToString();
                    this._Description = myReader["Description"].ToString();
                    this._fk_Content = Convert.ToInt32(myReader["fk_Content"].ToString());
                    this._FileSize = Convert.ToInt32(myReader["FileSize"].ToString());
                    this._CreateDate = myReader["CreateDate"].ToString();
                    this._SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    this._fk_Category = Convert.ToInt32(myReader["fk_Category"].ToString());
                    this._IsMain = Convert.ToBoolean(myReader["IsMain"].ToString());
                }
            }
            finally
            {
                Conn.Close();
            }
        }

        public int InsertData()
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // IsMain and SortID are not in the column list, so a new image gets whatever the
                // table supplies until SetMain or SetSortID changes them.
                string strSQL = "insert into Site_ContentImages(fk_Content,FilePath,FileName,FileType,Description,FileSize,CreateDate,fk_Category) values (@fk_Content,@FilePath,@FileName,@FileType,@Description,@FileSize,@CreateDate,@fk_Category)";
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                // OleDb binds by position, so the Add calls follow the placeholder order of the
                // insert, from fk_Content through fk_Category.
                myCmd.Parameters.Add(new OleDbParameter("@fk_Content", OleDbType.Integer));
                myCmd.Parameters["@fk_Content"].Value = this._fk_Content;
                myCmd.Parameters.Add(new OleDbParameter("@FilePath", OleDbType.VarChar, 200));
                myCmd.Parameters["@FilePath"].Value = this._FilePath;
                myCmd.Parameters.Add(new OleDbParameter("@FileName", OleDbType.VarChar, 100));
                myCmd.Parameters["@FileName"].Value = this._FileName;
                myCmd.Parameters.Add(new OleDbParameter("@FileType", OleDbType.VarChar, 50));
                myCmd.Parameters["@FileType"].Value = this._FileType;
                myCmd.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarChar, 200));
                myCmd.Parameters["@Description"].Value = this._Description;
                myCmd.Parameters.Add(new OleDbParameter("@FileSize", OleDbType.Integer));
                myCmd.Parameters["@FileSize"].Value = this._FileSize;
                myCmd.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
                myCmd.Parameters["@CreateDate"].Value = DateTime.Now;
                myCmd.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
                myCmd.Parameters["@fk_Category"].Value = this._fk_Category;
                myCmd.ExecuteNonQuery();
                // Read on the same connection straight after the insert, so @@identity gives this
                // row's new key.
                myCmd.CommandText = "select @@identity";
                return Convert.ToInt32(myCmd.ExecuteScalar());
            }
            finally
            {
                Conn.Close();
            }
        }

        public void UpdateData(int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Only Description changes; the file, its page and its order stay as stored.
                string strSQL = "update Site_ContentImages set Description=@Description where pk_ContentImages=" + id;
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarChar, 200));
                myCmd.Parameters["@Description"].Value = this._Description;
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Clears IsMain on every image of fkID, then sets it on row id. The two updates are separate
        /// statements, so if the second fails the first stays applied. Nothing here checks that id
        /// belongs to fkID.
        /// </summary>
        public void SetMain(int fkID, int id)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // Both updates run in this order on the connection opened above. For fkID 3 and id
                // 12, all images of page 3 lose the flag, and then row 12 gains it.
                OleDbCommand myCmd = new OleDbCommand("update Site_ContentImages set IsMain=False where fk_Content=" + fkID, Conn);
                myCmd.ExecuteNonQuery();
                OleDbCommand myCmd1 = new OleDbCommand("update Site_ContentImages set IsMain=@IsMain where pk_ContentImages=" + id, Conn);
                myCmd1.Parameters.Add(new OleDbParameter("@IsMain", OleDbType.Boolean));
                myCmd1.Parameters["@IsMain"].Value = true;
                myCmd1.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        public void DeleteData(int id)
        {
            // The statement is handed to Sql.SqlQuery. This method does nothing with the file
            // named by FilePath.
            Sql.SqlQuery("delete from Site_ContentImages where pk_ContentImages=" + id);
        }

        public void SetSortID(int id, int sortID)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string strSQL = "update Site_ContentImages set SortID=@SortID where pk_ContentImages=" + id; 
                OleDbCommand myCmd = new OleDbCommand(strSQL, Conn);
                myCmd.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                // For SetSortID(12, 5), row 12 gets SortID 5 and no other row moves, so reordering
                // a list takes one call per row.
                myCmd.Parameters["@SortID"].Value = sortID;
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

    }
}
