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
    /// Maps one row of Site_CasePrice to fields. Every method opens its own connection and closes
    /// it in a finally block, so no connection stays open between calls.
    /// </summary>
    public class CasePrice
    {
        // Define all the fields (member variables)
        int _pk_Price;
        int _fk_Case;
        string _Name;
        double _Price;
        string _Description;
        bool _IsMain;

        // Define all the properties
        public int pk_Price
        {
            get { return _pk_Price; }
            set { _pk_Price = value; }
        }

        public int fk_Case
        {
            get { return _fk_Case; }
            set { _fk_Case = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public double Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public bool IsMain
        {
            get { return _IsMain; }
            set { _IsMain = value; }
        }
        /// <summary>
        /// Returns all price rows whose fk_Case equals id, in a table named "Site_CasePrice". Any
        /// failure, including a failed open, returns null instead of throwing, so callers must
        /// check for null. No matching rows gives an empty table.
        /// </summary>
        public DataSet GetDS(int id)
        {
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());
            DataSet RWDS = new DataSet();
            try
            {
                Conn.Open();
                string sSQL = "select * from Site_CasePrice where fk_Case=" + id;
                System.Data.OleDb.OleDbDataAdapter myDA = new System.Data.OleDb.OleDbDataAdapter(sSQL, Conn);
                myDA.Fill(RWDS, "Site_CasePrice");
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
            string sSQL = "select * from Site_CasePrice where pk_Price=" + id;

            // Setup the Command Object
            System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);

            try
            {
                Conn.Open();

                // Execute the SQL Statement
                System.Data.OleDb.OleDbDataReader myReader = Cmd.ExecuteReader();

                // Only the first row is read. When no row matches, every field keeps its previous
                // value, so a reused instance can still hold an earlier record.
                if (myReader.Read())
                {
                    // A null column becomes an empty string through ToString, and Convert.ToInt32
                    // rejects that with a FormatException. The same applies to Price and IsMain
                    // below.
                    _pk_Price = System.Convert.ToInt32(myReader["pk_Price"].ToString());
                    _fk_Case = System.Convert.ToInt32(myReader["fk_Case"].ToString());
                    _Name = myReader["Name"].ToString();
                    _Price = System.Convert.ToDouble(myReader["Price"].ToString());
                    _Description = myReader["Description"].ToString();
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
                string sSQL = "insert into Site_CasePrice(fk_Case,Name,Price,Description) ";
                // OLE DB binds parameters by position, not by name, so the Add calls must follow
                // the order of the placeholders here. IsMain is not inserted, so a new row takes
                // the column default and becomes main only through SetMain.
                sSQL += "values (@fk_Case,@Name,@Price,@Description)";

                // Setup the Command Object
                System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);

                // Create the parameters
                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fk_Case", System.Data.OleDb.OleDbType.Integer));
                Cmd.Parameters["@fk_Case"].Value = _fk_Case;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Name", System.Data.OleDb.OleDbType.VarChar,50));
                Cmd.Parameters["@Name"].Value = _Name;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Price", System.Data.OleDb.OleDbType.Double));
                Cmd.Parameters["@Price"].Value = _Price;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Description", System.Data.OleDb.OleDbType.VarChar,200));
                Cmd.Parameters["@Description"].Value = _Description;

                // Execute the statement
                Cmd.ExecuteNonQuery();

                // The same command and open connection are reused because @@identity reports the
                // last identity generated on this connection. Asked on another connection, it
                // would not give this row's key.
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
                string sSQL = "update Site_CasePrice set Name=@Name,Price=@Price,Description=@Description where pk_Price=" + id;

                // Setup the Command Object
                System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(sSQL, Conn);

                // Create the parameters
                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Name", System.Data.OleDb.OleDbType.VarChar,50));
                Cmd.Parameters["@Name"].Value = _Name;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Price", System.Data.OleDb.OleDbType.Double));
                Cmd.Parameters["@Price"].Value = _Price;

                Cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@Description", System.Data.OleDb.OleDbType.VarChar,200));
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
        /// Makes row id the main price of case fkID by clearing the flag on every row of that case
        /// and then setting it on the one row.
        /// </summary>
        public void SetMain(int fkID,int id)
        {
            // Open the connection
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(Connection.ConnString());

            try
            {
                Conn.Open();

                // Setup the SQL Statement
                string sSQL1 = "update Site_CasePrice set IsMain=False where fk_Case=" + fkID;

                // Setup the Command Object
                System.Data.OleDb.OleDbCommand Cmd1 = new System.Data.OleDb.OleDbCommand(sSQL1, Conn);
                Cmd1.ExecuteNonQuery();

                // Setup the SQL Statement
                string sSQL2 = "update Site_CasePrice set IsMain=@IsMain where pk_Price=" + id;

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
            Sql.SqlQuery("delete from Site_CasePrice where pk_Price=" + id);
        }		// DeleteData
    }	// Site_CasePrice
}
