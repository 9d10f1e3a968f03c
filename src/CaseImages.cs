#region Using directives

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#endregion

namespace SolneLia.Web.Site
{
    /// <summary>
    /// Maps rows of Site_CaseImages to fields. HasImage is set only by GetData(string), which also
    /// fills placeholder values when a case has no picture.
    /// </summary>
    public class CaseImages
    {
        // Define all the fields (member variables)
        int _fk_Case;
        string _FilePath;
        string _FileName;
        string _FileType;
        int _FileSize;
        string _Description;
        string _CreateDate;
        int _SortID;
        int _fk_Category;
        bool _IsMain;

        // Define all the properties

        public bool HasImage;

        public int fk_Case
        {
            get { return _fk_Case; }
            set { _fk_Case = value; }
        }

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public string FileType
        {
            get { return _FileType; }
            set { _FileType = value; }
        }

        public int FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        public int SortID
        {
            get { return _SortID; }
            set { _SortID = value; }
        }

        public int fk_Category
        {
            get { return _fk_Category; }
            set { _fk_Category = value; }
        }
        
        public bool IsMain
        {
            get { return _IsMain; }
            set { _IsMain = value; }
        }

        /// <summary>
        /// Returns the pictures of case sID that are not marked main, highest SortID first. Any
        /// failure gives null, including sID text that cannot be converted to an integer. No
        /// matching rows gives an empty table.
        /// </summary>
        public DataSet GetDS(string sID)
        {
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            DataSet RWDS = new DataSet();
            try
            {
                Conn.Open();
                string sSQL = "select * from Site_CaseImages where IsMain=False and fk_Case=@fk_Case order by SortID desc";
                System.Data.OleDb.OleDbDataAdapter myDA = new System.Data.OleDb.OleDbDataAdapter(sSQL, Conn);
                myDA.SelectCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_Case", System.Data.OleDb.OleDbType.Integer));
                // The string is converted to the Integer parameter type only when the command
                // runs, so bad text surfaces inside the try and ends in null.
                myDA.SelectCommand.Parameters["@fk_Case"].Value = sID;
                myDA.Fill(RWDS, "Site_CaseImages");
            }
            catch
            {
                RWDS = null;
            }
            finally
            {
                Conn.Close();
            }
            return RWDS;
        }
        /// <summary>
        /// Returns the FilePath of a picture marked main for case sID, or "no_image.jpg" when there
        /// is none. There is no catch here, so database errors reach the caller. There is no ORDER
        /// BY, so if several rows are marked main, whichever the reader returns first wins.
        /// </summary>
        public static string GetMainImage(string sID)
        {
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());

            try
            {
                Conn.Open();
                string sSQL = "select * from Site_CaseImages where IsMain=True and fk_Case=@fk_Case";
                System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);
                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_Case", System.Data.OleDb.OleDbType.Integer));
                Cmd.Parameters["@fk_Case"].Value = sID;
                System.Data.OleDb.OleDbDataReader myReader = Cmd.ExecuteReader();

                if (myReader.Read())
                {
                    return myReader["FilePath"].ToString();
                }
                return "no_image.jpg";
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// Loads the picture of case fkID with the lowest SortID, whether or not it is marked main.
        /// Callers can use HasImage to tell a real row from the placeholder.
        /// </summary>
        public void GetData(string fkID)
        {
            // Open the connection
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());

            // Setup the SQL Statement
            string sSQL = "select * from Site_CaseImages where fk_Case=@fk_Case order by SortID asc";

            // Setup the Command Object
            System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);
            Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_Case", System.Data.OleDb.OleDbType.Integer));
            Cmd.Parameters["@fk_Case"].Value = fkID;

            try
            {
                Conn.Open();

                // Execute the SQL Statement
                System.Data.OleDb.OleDbDataReader myReader = Cmd.ExecuteReader();

                if (myReader.Read())
                {
                    HasImage = true;
                    _FilePath = myReader["FilePath"].ToString();
                    _FileName = myReader["FileName"].ToString();
                    _FileType = myReader["FileType"].ToString();
                    _Description = myReader["Description"].ToString();
                    _fk_Case = System.Convert.ToInt32(myReader["fk_Case"].ToString());
                    _FileSize = System.Convert.ToInt32(myReader["FileSize"].ToString());
                    _CreateDate = myReader["CreateDate"].ToString();
                    _SortID = System.Convert.ToInt32(myReader["SortID"].ToString());
                    _fk_Category = System.Convert.ToInt32(myReader["fk_Category"].ToString());
                    _IsMain = System.Convert.ToBoolean(myReader["IsMain"].ToString());
                }
                else
                {
                    // The placeholder lets callers render a picture without checking HasImage.
                    // fk_Case, FileSize, SortID, fk_Category and IsMain are not reset and keep
                    // whatever the instance held before.
                    HasImage=false;
                    _FilePath="no_image.jpg";
                    _FileName="No Image Available";
                    _FileType="jpg";
                    _Description="No Image Available";
                    // CreateDate is text in the current culture's format here, while database rows
                    // supply the column's own text form.
                    _CreateDate=DateTime.Now.ToString();
                }
            }
            finally
            {
                Conn.Close();
            }
        }		// GetData

        /// <summary>
        /// Populates all the properties of the class based
        /// on the specified id which is the primary key of
        /// the record.
        /// </summary>
        /// <param name="id">Primary key of the record to read.</param>
        public void GetData(int id)
        {
            // Open the connection
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());

            // Setup the SQL Statement
            string sSQL = "select * from Site_CaseImages where pk_CaseImages=" + id;

            // Setup the Command Object
            System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);

            try
            {
                Conn.Open();

                // Execute the SQL Statement
                System.Data.OleDb.OleDbDataReader myReader = Cmd.ExecuteReader();

                // HasImage is not touched by this overload. When no row matches, every field keeps
                // its previous value.
                if (myReader.Read())
                {
                    _FilePath = myReader["FilePath"].ToString();
                    _FileName = myReader["FileName"].ToString();
                    _FileType = myReader["FileType"].ToString();
                    _Description = myReader["Description"].ToString();
                    // A null numeric or boolean column becomes an empty string, which the Convert
                    // calls reject with a FormatException.
                    _fk_Case = System.Convert.ToInt32(myReader["fk_Case"].ToString());
                    _FileSize = System.Convert.ToInt32(myReader["FileSize"].ToString());
                    _CreateDate = myReader["CreateDate"].ToString();
                    _SortID = System.Convert.ToInt32(myReader["SortID"].ToString());
                    _fk_Category = System.Convert.ToInt32(myReader["fk_Category"].ToString());
                    _IsMain = System.Convert.ToBoolean(myReader["IsMain"].ToString());
                }
               
            }
            finally
            {
                Conn.Close();
            }
        }		// GetData

        /// <summary>
        /// Inserts a new record into the database based
        /// on the values populated in all the properties.
        /// </summary>
        /// <returns>Primary Key of the newly inserted record.</returns>
        public Int32 InsertData()
        {
            // Open the connection
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());

            try
            {
                Conn.Open();

                // Setup the SQL Statement
                string sSQL = "insert into Site_CaseImages(fk_Case,FilePath,FileName,FileType,Description,";
                sSQL += "FileSize,CreateDate,fk_Category) ";
                // Parameters bind by position, so the Add calls below must follow this order.
                // SortID and IsMain are not inserted; a new picture takes the column defaults and
                // is main only after SetMain.
                sSQL += "values (@fk_Case,@FilePath,@FileName,@FileType,@Description,@FileSize,@CreateDate,@fk_Category)";

                // Setup the Command Object
                System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);

                // Create the parameters
                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_Case", System.Data.OleDb.OleDbType.Integer));
                Cmd.Parameters["@fk_Case"].Value = _fk_Case;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@FilePath", System.Data.OleDb.OleDbType.VarChar, 200));
                Cmd.Parameters["@FilePath"].Value = _FilePath;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@FileName", System.Data.OleDb.OleDbType.VarChar, 100));
                Cmd.Parameters["@FileName"].Value = _FileName;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@FileType", System.Data.OleDb.OleDbType.VarChar, 50));
                Cmd.Parameters["@FileType"].Value = _FileType;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Description", System.Data.OleDb.OleDbType.VarChar, 200));
                Cmd.Parameters["@Description"].Value = _Description;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@FileSize", System.Data.OleDb.OleDbType.Integer));
                Cmd.Parameters["@FileSize"].Value = _FileSize;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CreateDate", System.Data.OleDb.OleDbType.Date));
                // The insert always stamps the current time; the CreateDate property is ignored
                // here.
                Cmd.Parameters["@CreateDate"].Value = DateTime.Now;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_Category", System.Data.OleDb.OleDbType.Integer));
                Cmd.Parameters["@fk_Category"].Value = _fk_Category;

                // Execute the statement
                Cmd.ExecuteNonQuery();

                // @@identity must be read on the connection that ran the insert, so the same open
                // command is reused before the connection closes.
                Cmd.CommandText = "select @@identity";
                return System.Convert.ToInt32(Cmd.ExecuteScalar());
            }
            finally
            {
                Conn.Close();
            }
        }		// InsertData

        /// <summary>
        /// Updates an existing record into the database based
        /// on the values populated in all the properties and
        /// bases it on the specified id which is the
        /// primary key of the record.
        /// </summary>
        /// <param name="id">Primary key of the record to update.</param>
        public void UpdateData(int id)
        {
            // Open the connection
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());

            try
            {
                Conn.Open();

                // Setup the SQL Statement
                string sSQL = "update Site_CaseImages set Description=@Description where pk_CaseImages=" + id;

                // Setup the Command Object
                System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);

                // Create the parameters
                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Description", System.Data.OleDb.OleDbType.VarChar, 200));
                Cmd.Parameters["@Description"].Value = _Description;

                // Execute the statement
                Cmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }		// UpdateData

        /// <summary>
        /// Makes picture id the main picture of case fkID. That picture then drops out of GetDS,
        /// which lists only non-main pictures.
        /// </summary>
        public void SetMain(int fkID, int id)
        {
            // Open the connection
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());

            try
            {
                Conn.Open();

                // Setup the SQL Statement
                string sSQL1 = "update Site_CaseImages set IsMain=False where fk_Case=" + fkID;

                // Setup the Command Object
                System.Data.OleDb.OleDbCommand Cmd1 = new System.Data.OleDb.OleDbCommand(sSQL1, Conn);
                Cmd1.ExecuteNonQuery();

                // Setup the SQL Statement
                string sSQL2 = "update Site_CaseImages set IsMain=@IsMain where pk_CaseImages=" + id;

                // Setup the Command Object
                System.Data.OleDb.OleDbCommand Cmd2 = new System.Data.OleDb.OleDbCommand(sSQL2, Conn);

                // Create the parameters
                Cmd2.Parameters.Add(new System.Data.OleDb.OleDbParameter("@IsMain", System.Data.OleDb.OleDbType.Boolean));
                Cmd2.Parameters["@IsMain"].Value = true;

                // Execute the statement
                Cmd2.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Deletes an existing record from the database.
        /// Basing it on the specified id which is the
        /// primary key of the record.
        /// </summary>
        /// <param name="id">Primary key of the record to delete.</param>
        public void DeleteData(int id)
        {
            // Calls the Shared Sql delete query method
            Sql.SqlQuery("delete from Site_CaseImages where pk_CaseImages=" + id);
        }		// DeleteData

        /// <summary>
        /// Update SortID with new SortID based on existing record from the database.
        /// Basing it on the specified id which is the
        /// primary key of the record.
        /// </summary>
        /// <param name="id">Primary key of the record to update.</param>
        public void SetSortID(int id,int sortID)
        {
            // Open the connection
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());

            try
            {
                Conn.Open();

                // Setup the SQL Statement
                string sSQL = "update Site_CaseImages set SortID=@SortID where pk_CaseImages=" + id;

                // Setup the Command Object
                System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);

                // Create the parameters
                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SortID", System.Data.OleDb.OleDbType.Integer));
                Cmd.Parameters["@SortID"].Value = sortID;

                // Execute the statement
                Cmd.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }		// SetSortID
    }	// Site_CaseImages
}
