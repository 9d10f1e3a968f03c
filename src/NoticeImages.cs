/*
 * Manages image rows of the Site_NoticeImages table through OLE DB, each tied to a notice by
 * fk_Notice, with the IsMain flag marking the notice's main image. An instance carries one row in
 * its private fields: either GetData overload fills them, InsertData saves them as a new row, and
 * UpdateData writes back only the description. GetDS lists a notice's non-main images,
 * GetMainImage returns the main image's path with no_image.jpg as the fallback, and SetMain moves
 * the flag between images. Every method opens its own connection and closes it in a finally block.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace SolneLia.Web.Site
{
    public class NoticeImages
    {
        #region defind property
        private int _fk_Notice;
        private string _FilePath;
        private string _FileName;
        private string _FileType;
        private int _FileSize;
        private string _Description;
        /// <summary>
        /// Held as the reader's text form of the column; InsertData writes DateTime.Now instead of
        /// this value.
        /// </summary>
        private string _CreateDate;
        private int _SortID;
        private int _fk_Category;
        private bool _IsMain;

        /// <summary>
        /// Set only by GetData(string): true when the notice had at least one image row, false when
        /// placeholder values were filled in instead; other methods leave it as it was.
        /// </summary>
        public bool HasImage;

        public int fk_Notice
        {
            get
            {
                return _fk_Notice;
            }
            set
            {
                _fk_Notice = value;
            }
        }

        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
            }
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }

        public string FileType
        {
            get
            {
                return _FileType;
            }
            set
            {
                _FileType = value;
            }
        }

        public int FileSize
        {
            get
            {
                return _FileSize;
            }
            set
            {
                _FileSize = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        public string CreateDate
        {
            get
            {
                return _CreateDate;
            }
            set
            {
                _CreateDate = value;
            }
        }

        public int SortID
        {
            get
            {
                return _SortID;
            }
            set
            {
                _SortID = value;
            }
        }

        public int fk_Category
        {
            get
            {
                return _fk_Category;
            }
            set
            {
                _fk_Category = value;
            }
        }

        public bool IsMain
        {
            get
            {
                return _IsMain;
            }
            set
            {
                _IsMain = value;
            }
        }
        #endregion

        /// <summary>
        /// Lists the images of notice sID that are not the main one, highest SortID first, into a
        /// table named Site_NoticeImages. sID is bound to an Integer parameter and has to be
        /// numeric text. Any exception, a failed connection included, is swallowed and null
        /// returned, so callers must check for null.
        /// </summary>
        public DataSet GetDS(string sID)
        {            
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            DataSet myDataSet = new DataSet();

            try
            {
                connect.Open();

                string sql = "select * from Site_NoticeImages where IsMain=False and fk_Notice=@fk_Notice order by SortID desc";                

                OleDbDataAdapter myAdapter = new OleDbDataAdapter(sql, connect);
                myAdapter.SelectCommand.Parameters.Add(new OleDbParameter("@fk_Notice", OleDbType.Integer));
                myAdapter.SelectCommand.Parameters["@fk_Notice"].Value = sID;
                myAdapter.Fill(myDataSet, "Site_NoticeImages");
            }
            catch
            {
                myDataSet = null;
            }
            finally
            {
                connect.Close();
            }

            return myDataSet;
        }

        /// <summary>
        /// Returns the FilePath of notice sID's main image, or "no_image.jpg" when no row is
        /// flagged main, so callers always get a path to show. With no order by, if several rows
        /// were flagged the first one the database returns is used. Unlike GetDS, errors are not
        /// caught here and reach the caller.
        /// </summary>
        public static string GetMainImage(string sID)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                string sql = "select * from Site_NoticeImages where IsMain=True and fk_Notice=@fk_Notice";
                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                myCommand.Parameters.Add(new OleDbParameter("@fk_Notice", OleDbType.Integer));
                myCommand.Parameters["@fk_Notice"].Value = sID;
                OleDbDataReader myReader = myCommand.ExecuteReader();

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
                connect.Close();
            }
        }
        
        /// <summary>
        /// Loads the image of notice fkID with the lowest SortID, which may be the main image since
        /// IsMain is not filtered, and sets HasImage. With no rows it fills placeholder text, the
        /// no_image.jpg path and the current time as CreateDate; fk_Notice, FileSize, SortID,
        /// fk_Category and IsMain then keep their earlier values, which are zero and false on a new
        /// instance.
        /// </summary>
        public void GetData(string fkID)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                // Ascending order, the opposite of GetDS, so the row picked is the one with the
                // lowest SortID.
                string sql = "select * from Site_NoticeImages where fk_Notice=@fk_Notice order by SortID asc";
                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                myCommand.Parameters.Add(new OleDbParameter("@fk_Notice", OleDbType.Integer));
                myCommand.Parameters["@fk_Notice"].Value = fkID;
                OleDbDataReader myReader = myCommand.ExecuteReader();
                if (myReader.Read())
                {
                    HasImage = true;
                    _FilePath = myReader["FilePath"].ToString();
                    _FileName = myReader["FileName"].ToString();
                    _FileType = myReader["FileType"].ToString();
                    _Description = myReader["Description"].ToString();
                    _fk_Notice = Convert.ToInt32(myReader["fk_Notice"].ToString());
                    _FileSize = Convert.ToInt32(myReader["FileSize"].ToString());
                    _CreateDate = myReader["CreateDate"].ToString();
                    _SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    _fk_Category = Convert.ToInt32(myReader["fk_Category"].ToString());
                    _IsMain = Convert.ToBoolean(myReader["IsMain"].ToString());
                }
                else
                {
                    HasImage = false;
                    _FilePath = "no_image.jpg";
                    _FileName = "No Image Available";
                    _FileType = "jpg";
                    _Description = "No Image Available";
                    _CreateDate = DateTime.Now.ToString();
                }
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Loads image id by its primary key into the fields. When no row matches nothing changes,
        /// HasImage included. A NULL in fk_Notice, FileSize, SortID, fk_Category or IsMain reads as
        /// an empty string and makes Convert throw.
        /// </summary>
        public void GetData(int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());

            try
            {
                connect.Open();

                string sql = "select * from Site_NoticeImages where pk_NoticeImages=" + id;
                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                OleDbDataReader myReader = myCommand.ExecuteReader();
                if (myReader.Read())
                {
                    _FilePath = myReader["FilePath"].ToString();
                    _FileName = myReader["FileName"].ToString();
                    _FileType = myReader["FileType"].ToString();
                    _Description = myReader["Description"].ToString();
                    _fk_Notice = Convert.ToInt32(myReader["fk_Notice"].ToString());
                    _FileSize = Convert.ToInt32(myReader["FileSize"].ToString());
                    _CreateDate = myReader["CreateDate"].ToString();
                    _SortID = Convert.ToInt32(myReader["SortID"].ToString());
                    _fk_Category = Convert.ToInt32(myReader["fk_Category"].ToString());
                    _IsMain = Convert.ToBoolean(myReader["IsMain"].ToString());
                }
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Saves the fields as a new image and returns its pk_NoticeImages. SortID and IsMain are
        /// not written, so the new row takes the table's defaults for them and is made main only
        /// through SetMain.
        /// </summary>
        public int InsertData()
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                string sql = "insert into Site_NoticeImages(fk_Notice,FilePath,FileName,FileType,Description,FileSize,CreateDate,fk_Category) values (@fk_Notice,@FilePath,@FileName,@FileType,@Description,@FileSize,@CreateDate,@fk_Category)";

                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                // Parameters are added in placeholder order because OLE DB binds them by position,
                // not by name.
                myCommand.Parameters.Add(new OleDbParameter("@fk_Notice", OleDbType.Integer));
                myCommand.Parameters["@fk_Notice"].Value = _fk_Notice;
                myCommand.Parameters.Add(new OleDbParameter("@FilePath", OleDbType.VarChar, 200));
                myCommand.Parameters["@FilePath"].Value = _FilePath;
                myCommand.Parameters.Add(new OleDbParameter("@FileName", OleDbType.VarChar, 100));
                myCommand.Parameters["@FileName"].Value = _FileName;
                myCommand.Parameters.Add(new OleDbParameter("@FileType", OleDbType.VarChar, 50));
                myCommand.Parameters["@FileType"].Value = _FileType;
                myCommand.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarChar, 200));
                myCommand.Parameters["@Description"].Value = _Description;
                myCommand.Parameters.Add(new OleDbParameter("@FileSize", OleDbType.Integer));
                myCommand.Parameters["@FileSize"].Value = _FileSize;
                myCommand.Parameters.Add(new OleDbParameter("@CreateDate", OleDbType.Date));
                myCommand.Parameters["@CreateDate"].Value = DateTime.Now;
                myCommand.Parameters.Add(new OleDbParameter("@fk_Category", OleDbType.Integer));
                myCommand.Parameters["@fk_Category"].Value = _fk_Category;
                myCommand.ExecuteNonQuery();
                // @@identity is read on the same connection straight after the insert so that it
                // refers to this new row.
                myCommand.CommandText = "select @@identity";

                return Convert.ToInt32(myCommand.ExecuteScalar());
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Changes only the description of image id to _Description; every other column keeps its
        /// stored value.
        /// </summary>
        public void UpdateData(int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                string sql = "update Site_NoticeImages set Description=@Description where pk_NoticeImages=" + id;

                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                myCommand.Parameters.Add(new OleDbParameter("@Description", OleDbType.VarChar, 200));
                myCommand.Parameters["@Description"].Value = _Description;                
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Makes image id the main image of notice fkID. Nothing checks that id belongs to fkID.
        /// </summary>
        public void SetMain(int fkID,int id)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                // Clearing every flag of the notice first and then setting one leaves that image
                // as the notice's only main image when it belongs to fkID; in the other order the
                // clearing would undo the new flag. The two updates are separate statements, so if
                // the second fails the notice has no main image and GetMainImage returns
                // no_image.jpg.
                string sql_1 = "update Site_NoticeImages set IsMain=False where fk_Notice=" + fkID;
                OleDbCommand myCommand_1 = new OleDbCommand(sql_1, connect);
                myCommand_1.ExecuteNonQuery();

                string sql = "update Site_NoticeImages set IsMain=@IsMain where pk_NoticeImages=" + id;
                OleDbCommand myCommand = new OleDbCommand(sql, connect);                
                myCommand.Parameters.Add(new OleDbParameter("@IsMain", OleDbType.Boolean));
                myCommand.Parameters["@IsMain"].Value = true;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                connect.Close();
            }
        }

        /// <summary>
        /// Passes the delete statement for image id to Sql.SqlQuery; if the removed row was the
        /// main image, GetMainImage returns no_image.jpg until SetMain picks another.
        /// </summary>
        public void DeleteData(int id)
        {             
            Sql.SqlQuery("delete from Site_NoticeImages where pk_NoticeImages=" + id);           
        }

        /// <summary>
        /// Writes an exact SortID for image id; GetDS lists higher values first, while
        /// GetData(string) picks the lowest.
        /// </summary>
        public void SetSortID(int id, int sortID)
        {
            OleDbConnection connect = new OleDbConnection(Connection.ConnString());
            try
            {
                connect.Open();

                string sql = "update Site_NoticeImages set SortID=@SortID where pk_NoticeImages=" + id;

                OleDbCommand myCommand = new OleDbCommand(sql, connect);
                myCommand.Parameters.Add(new OleDbParameter("@SortID", OleDbType.Integer));
                myCommand.Parameters["@SortID"].Value = sortID;
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                connect.Close();
            }
        }
    }
}
