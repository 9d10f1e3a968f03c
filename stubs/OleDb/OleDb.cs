// Stand-in for the Access (Jet) OLE DB engine, which does not exist on Linux and which Mono's
// System.Data.OleDb does not implement. It hands the site's SQL to SQLite (Mono.Data.Sqlite) and
// keeps the Access behaviour that the data classes rely on: parameters bound by position, values
// converted to their OleDbType, Yes/No stored as -1/0, "select top N", "select @@identity" and
// "+" joining text. Only the members that src/ calls are here. It is compiled into the library,
// where its types take the place of those that System.Data declares.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        Double = 5,
        Date = 7,
        Boolean = 11,
        VarChar = 200
    }

    public class OleDbConnection
    {
        static readonly object CreateLock = new object();
        readonly string _file;
        internal readonly SqliteConnection Sqlite;
        internal SqliteDataReader OpenReader;

        public OleDbConnection(string connectionString)
        {
            // "Provider=...;Data Source=<file>": only the file matters here.
            Match m = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase);
            _file = m.Groups[1].Value.Trim();
            Sqlite = new SqliteConnection("Data Source=" + _file + ";Version=3");
        }

        internal ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Open()
        {
            // A database file that does not exist yet is made from the schema script beside it
            // (site.db from site.sql).
            lock (CreateLock)
            {
                bool isNew = !File.Exists(_file);
                Sqlite.Open();
                if (isNew)
                {
                    using (SqliteCommand cmd = Sqlite.CreateCommand())
                    {
                        cmd.CommandText = File.ReadAllText(Path.ChangeExtension(_file, ".sql"));
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        public void Close()
        {
            // The data classes never close their readers; closing the connection ends them.
            if (OpenReader != null)
            {
                OpenReader.Dispose();
                OpenReader = null;
            }
            Sqlite.Close();
        }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, OleDbType dbType)
        {
            ParameterName = name;
            OleDbType = dbType;
        }

        public OleDbParameter(string name, OleDbType dbType, int size) : this(name, dbType)
        {
        }

        internal OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        internal string ParameterName;
        internal OleDbType OleDbType;
        public object Value { get; set; }

        // The value as Jet stores it: converted to the parameter's type, Yes/No as -1 or 0.
        internal object JetValue()
        {
            if (Value == null)
            {
                throw new InvalidOperationException("Parameter " + ParameterName + " has no default value.");
            }
            if (Value == DBNull.Value)
            {
                return Value;
            }
            switch (OleDbType)
            {
                case OleDbType.Integer:
                    return Convert.ToInt32(Value);
                case OleDbType.Double:
                    return Convert.ToDouble(Value);
                case OleDbType.Date:
                    return Convert.ToDateTime(Value);
                case OleDbType.Boolean:
                    return Convert.ToBoolean(Value) ? -1 : 0;
                case OleDbType.VarChar:
                    return Convert.ToString(Value);
            }
            // AddWithValue: the type follows the value.
            if (Value is bool)
            {
                return (bool)Value ? -1 : 0;
            }
            return Value;
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter parameter)
        {
            Items.Add(parameter);
            return parameter;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            return Add(new OleDbParameter(name, value));
        }

        public OleDbParameter this[string name]
        {
            get
            {
                OleDbParameter found = Items.Find(p => p.ParameterName == name);
                if (found == null)
                {
                    throw new IndexOutOfRangeException("No parameter named " + name + ".");
                }
                return found;
            }
        }
    }

    public class OleDbDataReader
    {
        readonly SqliteDataReader _reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            _reader = reader;
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public object this[string name]
        {
            get { return _reader[name]; }
        }
    }

    public class OleDbCommand
    {
        // Outside string literals: @@identity, the Yes/No literals, parameter markers and "+".
        static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|@@identity\b|\b(?:true|false)\b|@\w+|\+", RegexOptions.IgnoreCase);
        static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        internal OleDbConnection Connection;
        public readonly OleDbParameterCollection Parameters = new OleDbParameterCollection();

        // Rewrites the Access SQL for SQLite and binds the parameters as Jet does: the i-th
        // distinct @name, in order of first appearance, takes the i-th parameter, a repeated name
        // is one parameter, and parameters beyond the statement's names are ignored.
        internal SqliteCommand Prepare()
        {
            string sql = CommandText;
            List<string> names = new List<string>();
            sql = Token.Replace(sql, delegate(Match m)
            {
                string t = m.Value;
                if (t[0] == '\'')
                {
                    return t;
                }
                if (t.StartsWith("@@"))
                {
                    return "last_insert_rowid()";
                }
                if (t[0] == '@')
                {
                    if (!names.Contains(t))
                    {
                        names.Add(t);
                    }
                    return t;
                }
                if (t == "+")
                {
                    // Beside a text literal, Access's "+" joins text.
                    string before = sql.Substring(0, m.Index).TrimEnd();
                    string after = sql.Substring(m.Index + 1).TrimStart();
                    return before.EndsWith("'") || after.StartsWith("'") ? "||" : "+";
                }
                return t.Equals("true", StringComparison.OrdinalIgnoreCase) ? "-1" : "0";
            });
            Match top = Top.Match(sql);
            if (top.Success)
            {
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            }
            if (names.Count > Parameters.Items.Count)
            {
                throw new InvalidOperationException("No value given for one or more required parameters.");
            }
            SqliteCommand cmd = Connection.Sqlite.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < names.Count; i++)
            {
                cmd.Parameters.Add(new SqliteParameter(names[i], Parameters.Items[i].JetValue()));
            }
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Prepare())
            {
                return cmd.ExecuteScalar();
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            Connection.OpenReader = Prepare().ExecuteReader();
            return new OleDbDataReader(Connection.OpenReader);
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, connection);
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return Fill(dataSet, 0, 0, srcTable);
        }

        // Reads the whole result and keeps maxRecords rows (0: all) from startRecord on. A closed
        // connection is opened for the fill and closed again.
        public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool wasClosed = connection.State != ConnectionState.Open;
            if (wasClosed)
            {
                connection.Open();
            }
            try
            {
                using (SqliteCommand cmd = SelectCommand.Prepare())
                {
                    return new SqliteDataAdapter(cmd).Fill(dataSet, startRecord, maxRecords, srcTable);
                }
            }
            finally
            {
                if (wasClosed)
                {
                    connection.Close();
                }
            }
        }
    }
}
