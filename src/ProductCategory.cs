/*
 * Reads and writes rows of the Site_ProductCategory table, whose rows form a tree through
 * ParentID. An instance holds one row's columns: GetData fills them, and InsertData and UpdateData
 * write them back. The remaining methods change a single column or delete rows using only their
 * arguments. Each method opens and closes its own connection, and OLE DB binds parameters in the
 * order they are added, so that order must follow the SQL.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SolneLia.Web.Site
{
	public class ProductCategory
	{
	    private int _pk_Category;
	    private string _Name;
	    private string _CategoryText;
	    /// <summary>
	    /// InsertData always stores 0 for this column, and UpdateData does not write it.
	    /// </summary>
	    private int _Counts;
	    private int _SortID;
	    private int _IndexID;
	    private bool _Visible;
	    /// <summary>
	    /// Key of the parent row; DeleteData also removes rows whose ParentID equals the deleted
	    /// key.
	    /// </summary>
	    private int _ParentID;

        public int pk_Category
	    {
	        get { return _pk_Category; }
	        set { _pk_Category = value; }
	    }

        public string Name
	    {
	        get { return _Name; }
	        set { _Name = value; }
	    }

        public string CategoryText
	    {
	        get { return _CategoryText; }
	        set { _CategoryText = value; }
	    }

        public int Counts
	    {
	        get { return _Counts; }
	        set { _Counts = value; }
	    }

        public int SortID
	    {
	        get { return _SortID; }
	        set { _SortID = value; }
	    }

        public int IndexID
        {
            get { return _IndexID; }
            set { _IndexID = value; }
        }

        public bool Visible
	    {
	        get { return _Visible; }
	        set { _Visible = value; }
	    }

        public int ParentID
	    {
	        get { return _ParentID; }
	        set { _ParentID = value; }
	    }
        /// <summary>
        /// Loads row id into the fields, and a missing row leaves them unchanged. id is written
        /// into the SQL text rather than passed as a parameter.
        /// </summary>
        public void GetData(int id)
	    {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "select * from Site_ProductCategory where pk_Category=" + id;
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                System.Data.OleDb.OleDbDataReader dr = command.ExecuteReader();
                if (dr.Read())
                {
                    // A null in any integer or boolean column becomes an empty string through
                    // ToString, so Convert throws FormatException and the method exits once the
                    // connection is closed.
                    this._pk_Category = Convert.ToInt32(dr["pk_Category"].ToString());
                    this._Name = dr["Name"].ToString();
                    this._CategoryText = dr["CategoryText"].ToString();
                    this._Counts = Convert.ToInt32(dr["Counts"].ToString());
                    this._SortID = Convert.ToInt32(dr["SortID"].ToString());
                    this._IndexID = Convert.ToInt32(dr["IndexID"].ToString());
                    this._Visible = Convert.ToBoolean(dr["Visible"].ToString());
                    this._ParentID = Convert.ToInt32(dr["ParentID"].ToString());
                }
            }
            finally
            {
                cn.Close();
            }
	    }
	    /// <summary>
	    /// Inserts Name, CategoryText, ParentID and Visible, with Counts fixed at 0, and returns
	    /// the new key. SortID and IndexID are not written, and this object's pk_Category stays as
	    /// it was.
	    /// </summary>
	    public int InsertData()
	    {
			System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "insert into Site_ProductCategory(Name,CategoryText,Counts,ParentID,Visible) values (@Name,@CategoryText,@Counts,@ParentID,@Visible)";
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Name", System.Data.OleDb.OleDbType.VarChar, 50));
                command.Parameters["@Name"].Value = this._Name;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CategoryText", System.Data.OleDb.OleDbType.VarChar, 50));
                command.Parameters["@CategoryText"].Value = this._CategoryText;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Counts", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@Counts"].Value = 0;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@ParentID", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@ParentID"].Value = this._ParentID;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Visible", System.Data.OleDb.OleDbType.Boolean));
                command.Parameters["@Visible"].Value = this._Visible;
                command.ExecuteNonQuery();
                // @@identity is read on the same connection before it closes, giving the key of
                // the row just inserted.
                command.CommandText = "select @@identity";
                return Convert.ToInt32(command.ExecuteScalar());
            }
            finally
            {
                cn.Close();
            }
        }
	    /// <summary>
	    /// Writes Name, CategoryText, Visible and SortID to row id; this object's Counts, ParentID
	    /// and IndexID are ignored.
	    /// </summary>
	    public void UpdateData(int id)
	    {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "update Site_ProductCategory set Name=@Name,CategoryText=@CategoryText,Visible=@Visible,SortID=@SortID where pk_Category=" + id;
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Name", System.Data.OleDb.OleDbType.VarChar, 50));
                command.Parameters["@Name"].Value = this._Name;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CategoryText", System.Data.OleDb.OleDbType.VarChar, 50));
                command.Parameters["@CategoryText"].Value = this._CategoryText;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Visible", System.Data.OleDb.OleDbType.Boolean));
                command.Parameters["@Visible"].Value = this._Visible;
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SortID", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@SortID"].Value = this._SortID;
                command.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
	    }	
	    public void DeleteData(int id)
	    {
            // Removes row id and its direct children only. Deleting 5 also removes row 8 if its
            // ParentID is 5, but a row whose ParentID is 8 is kept.
            Sql.SqlQuery("delete from Site_ProductCategory where pk_Category=" + id + " or ParentID=" + id);
	    }
        /// <summary>
        /// Sets SortID of row id to id itself, so row 12 gets SortID 12; it reads neither this
        /// object's SortID nor a separate value.
        /// </summary>
        public void UpdateSortID(int id)
        {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "update Site_ProductCategory set SortID=@SortID where pk_Category=" + id;
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SortID", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@SortID"].Value = id;
                command.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }
        /// <summary>
        /// Sets IndexID of row id to id itself, so row 12 gets IndexID 12; this object's IndexID is
        /// not read.
        /// </summary>
        public void UpdateIndexID(int id)
        {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "update Site_ProductCategory set IndexID=@IndexID where pk_Category=" + id;
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@IndexID", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@IndexID"].Value = id;
                command.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }
	    /// <summary>
	    /// Sets SortID of row id to the given value without touching other rows: SetSortID(12, 3)
	    /// gives row 12 a SortID of 3.
	    /// </summary>
	    public void SetSortID(int id,int sortID)
	    {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            try
            {
                cn.Open();
                string sql = "update Site_ProductCategory set SortID=@SortID where pk_Category=" + id;
                System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(sql, cn);
                command.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SortID", System.Data.OleDb.OleDbType.Integer));
                command.Parameters["@SortID"].Value = sortID;
                command.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
	    }
	}
}
