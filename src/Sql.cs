using System;
using System.Data;
using System.Data.OleDb;

namespace SolneLia.Web.Site
{
    /// <summary>
    /// Runs raw SQL against the site database for the data classes: statements, DataSets and row
    /// counts. Each call opens its own connection and closes it in finally.
    /// </summary>
    public class Sql
    {
        //执行SQL语句
        public static void SqlQuery(string sql)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                OleDbCommand myCommand = new OleDbCommand(sql, Conn);
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        //返回数据集
        public static DataSet SqlQueryDS(string sql)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            DataSet ds = new DataSet();
            try
            {
                // A statement that returns no rows, such as a DELETE, still runs and leaves the
                // DataSet without tables.
                OleDbDataAdapter myAdapter = new OleDbDataAdapter(sql, Conn);
                myAdapter.Fill(ds, "Table");
            }
            finally
            {
                Conn.Close();
            }
            return ds;
        }

        //统计记录数
        public static int GetResultCount(string table, string where)
        {
            OleDbConnection Conn = new OleDbConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                OleDbCommand myCommand = new OleDbCommand("select Count(*) from " + table + " where " + where, Conn);
                return Convert.ToInt32(myCommand.ExecuteScalar());
            }
            finally
            {
                Conn.Close();
            }
        }
    }
}
