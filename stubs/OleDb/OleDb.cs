// Stand-in for System.Data.OleDb with the Jet/ACE text driver (Microsoft.ACE.OLEDB.12.0 or
// Microsoft.Jet.OLEDB.4.0 with Extended Properties "text"), which Windows has and this machine
// lacks: Mono's OleDbConnection throws NotImplementedException. Compiled into the library on
// non-Windows builds, these types take the place of Mono's (CS0436). Only the members
// AClsCommonDBConnect uses are here, and OleDbParameter as a caller makes one. The SQL is handed
// to SQLite (Mono.Data.Sqlite, an in-memory database) as it is but for the table names below:
// Open reads Schema.ini in the Data Source folder (ColNameHeader, Format CSVDelimited/
// TabDelimited, ColN lines) and loads each listed Shift-JIS file into table <ext> of a schema
// attached as <base name>, so "FROM Ini.csv" names Ini.csv; Jet's other forms, [Ini.csv] and
// Ini#csv, are read as that name, outside quoted text. Empty fields are NULL and text columns
// compare without case. Outside a transaction every command first reads the files again, as
// the driver reads them on each query; tables changed by a committed command are written back
// to their files. STRCONV converts as VBA's StrConv on Japanese Windows (case, width, katakana/
// hiragana; 128, vbFromUnicode, gives the Shift-JIS bytes); SQLite has IIF. Parameters bind
// by position to "?".
// SQLite attaches at most 10 schemas, so a folder may hold files of up to 10 base names.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using ZenvoLin.Class.Static;

namespace System.Data.OleDb
{
    /// <summary>Connection to a folder of text files.</summary>
    public sealed class OleDbConnection : IDisposable
    {
        /// <summary>A file listed in Schema.ini and its table.</summary>
        private sealed class TextTable
        {
            public string Path, Schema, Table;
            public bool Header = true, IsTab;
            public SortedDictionary<int, string[]> Columns = new SortedDictionary<int, string[]>();
            public string Name => "\"" + Schema.Replace("\"", "\"\"") + "\".\"" + Table.Replace("\"", "\"\"") + "\"";
        }

        private SqliteConnection _sqlite;
        private readonly List<TextTable> _tables = new List<TextTable>();
        private readonly HashSet<TextTable> _changed = new HashSet<TextTable>();

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(StrConvFunction));
        }

        public string ConnectionString { get; set; }

        public ConnectionState State => _sqlite == null ? ConnectionState.Closed : ConnectionState.Open;

        internal OleDbTransaction Transaction { get; set; }

        public void Open()
        {
            if (_sqlite != null) { throw new InvalidOperationException("The connection is already open."); }
            _tables.Clear();
            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? string.Empty };
            string strFolder = builder.ContainsKey("Data Source") ? Convert.ToString(builder["Data Source"]) : null;
            if (string.IsNullOrEmpty(strFolder) || !Directory.Exists(strFolder))
            {
                throw new InvalidOperationException(string.Format("'{0}' is not a valid path.", strFolder));
            }
            strFolder = strFolder.TrimEnd('\\', '/') + IO.Path.DirectorySeparatorChar;

            // Schema.ini: a [file] section per file, with its settings and ColN=name type lines.
            string strSchema = strFolder + "Schema.ini";
            TextTable objTable = null;
            if (File.Exists(strSchema))
            {
                foreach (string strLine in File.ReadAllLines(strSchema, SClsCommonInfo.GCST_ENCODE_SHIFT_JIS).Select(s => s.Trim()))
                {
                    if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                    {
                        string strName = strLine.Substring(1, strLine.Length - 2);
                        string strExt = IO.Path.GetExtension(strName).TrimStart('.');
                        objTable = new TextTable { Path = strFolder + strName, Schema = strExt.Length > 0 ? IO.Path.GetFileNameWithoutExtension(strName) : "main", Table = strExt.Length > 0 ? strExt : strName };
                        _tables.Add(objTable);
                        continue;
                    }
                    int intPos = strLine.IndexOf('=');
                    if (objTable == null || intPos < 1) { continue; }
                    string strKey = strLine.Substring(0, intPos).Trim();
                    string strValue = strLine.Substring(intPos + 1).Trim();
                    Match objCol = Regex.Match(strKey, @"^Col(\d+)$", RegexOptions.IgnoreCase);
                    if (strKey.Equals("ColNameHeader", StringComparison.OrdinalIgnoreCase)) { objTable.Header = strValue.Equals("True", StringComparison.OrdinalIgnoreCase); }
                    else if (strKey.Equals("Format", StringComparison.OrdinalIgnoreCase)) { objTable.IsTab = strValue.Equals("TabDelimited", StringComparison.OrdinalIgnoreCase); }
                    else if (objCol.Success)
                    {
                        // "name type [Width n]"; the name may hold spaces or be quoted.
                        Match objDef = Regex.Match(strValue, @"^(""(?<n>[^""]*)""|(?<n>.*?))\s+(?<t>\w+)(\s+Width\s+\d+)?$", RegexOptions.IgnoreCase);
                        objTable.Columns[int.Parse(objCol.Groups[1].Value)] = objDef.Success
                            ? new[] { objDef.Groups["n"].Value, objDef.Groups["t"].Value }
                            : new[] { strValue.Trim('"'), "Text" };
                    }
                }
            }

            try
            {
                _sqlite = new SqliteConnection("Data Source=:memory:");
                _sqlite.Open();
                var lstSchema = new HashSet<string>(new[] { "main", "temp" }, StringComparer.OrdinalIgnoreCase);
                foreach (TextTable objOne in _tables)
                {
                    // Without ColN lines the columns come from the first line: its names, or F1, F2...
                    if (objOne.Columns.Count < 1)
                    {
                        string[] arrFirst = ReadRows(objOne).FirstOrDefault() ?? new string[0];
                        for (int i = 0; i < arrFirst.Length; i++) { objOne.Columns[i + 1] = new[] { objOne.Header ? arrFirst[i] : "F" + (i + 1), "Text" }; }
                    }
                    if (lstSchema.Add(objOne.Schema))
                    {
                        Execute(string.Format("ATTACH DATABASE ':memory:' AS \"{0}\"", objOne.Schema.Replace("\"", "\"\"")));
                    }
                    Execute(string.Format("CREATE TABLE {0} ({1})", objOne.Name, string.Join(", ", objOne.Columns.Values.Select(c => "\"" + c[0].Replace("\"", "\"\"") + "\" "
                        + (Regex.IsMatch(c[1], "^(Integer|Long|Short|Byte|Bit|Double|Float|Single|Currency|Decimal)$", RegexOptions.IgnoreCase) ? "NUMERIC" : "TEXT COLLATE NOCASE")))));
                    // The update hook is not called for a DELETE without WHERE unless the table has a
                    // trigger, so each table gets one that does nothing.
                    Execute(string.Format("CREATE TEMP TRIGGER \"zv_{0}\" AFTER DELETE ON {1} BEGIN SELECT 1; END", _tables.IndexOf(objOne), objOne.Name));
                }
                _sqlite.Update += (sender, e) =>
                {
                    _changed.UnionWith(_tables.Where(t => t.Schema.Equals(e.Database, StringComparison.OrdinalIgnoreCase) && t.Table.Equals(e.Table, StringComparison.OrdinalIgnoreCase)));
                };
            }
            catch
            {
                // A connection that failed to open is left closed.
                Close();
                throw;
            }
        }

        public void Close()
        {
            if (Transaction != null) { Transaction.Dispose(); }
            if (_sqlite != null) { _sqlite.Dispose(); }
            _sqlite = null;
            _tables.Clear();
            _changed.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            if (_sqlite == null) { throw new InvalidOperationException("The connection is not open."); }
            if (Transaction != null) { throw new InvalidOperationException("OleDbConnection does not support parallel transactions."); }
            Reload();
            Transaction = new OleDbTransaction(this, _sqlite.BeginTransaction());
            return Transaction;
        }

        /// <summary>Runs a command: outside a transaction on the files as they are now, and writes changes back.</summary>
        internal T Run<T>(OleDbCommand paramCommand, Func<SqliteCommand, T> paramAction)
        {
            if (_sqlite == null) { throw new InvalidOperationException("The connection is not open."); }
            bool blnAuto = Transaction == null;
            if (blnAuto) { Reload(); }
            using (SqliteCommand objCommand = _sqlite.CreateCommand())
            {
                objCommand.CommandText = TableNames(paramCommand.CommandText);
                objCommand.Transaction = Transaction == null ? null : Transaction.Sqlite;
                foreach (OleDbParameter objParameter in paramCommand.Parameters)
                {
                    objCommand.Parameters.Add(new SqliteParameter { Value = objParameter.Value ?? DBNull.Value });
                }
                T objResult = paramAction(objCommand);
                if (blnAuto) { WriteBack(); }
                return objResult;
            }
        }

        /// <summary>Writes each file named as [name.ext] or name#ext as its table; quoted text is left as it is.</summary>
        private string TableNames(string paramSql)
        {
            foreach (TextTable objTable in _tables)
            {
                string strPattern = string.Format(@"('(?:[^']|'')*')|\[{0}\.{1}\]|(?<!\w){0}#{1}(?!\w)", Regex.Escape(objTable.Schema), Regex.Escape(objTable.Table));
                paramSql = Regex.Replace(paramSql, strPattern, m => m.Groups[1].Success ? m.Value : objTable.Name, RegexOptions.IgnoreCase);
            }
            return paramSql;
        }

        /// <summary>Reads every file into its table again.</summary>
        private void Reload()
        {
            using (SqliteTransaction objTransaction = _sqlite.BeginTransaction())
            {
                foreach (TextTable objTable in _tables)
                {
                    Execute("DELETE FROM " + objTable.Name);
                    using (SqliteCommand objInsert = _sqlite.CreateCommand())
                    {
                        objInsert.CommandText = string.Format("INSERT INTO {0} VALUES ({1})", objTable.Name, string.Join(", ", objTable.Columns.Select(c => "?")));
                        foreach (string[] arrRow in ReadRows(objTable).Skip(objTable.Header ? 1 : 0))
                        {
                            objInsert.Parameters.Clear();
                            for (int i = 0; i < objTable.Columns.Count; i++)
                            {
                                objInsert.Parameters.Add(new SqliteParameter { Value = (i < arrRow.Length && arrRow[i].Length > 0) ? (object)arrRow[i] : DBNull.Value });
                            }
                            objInsert.ExecuteNonQuery();
                        }
                    }
                }
                objTransaction.Commit();
            }
            // The tables now hold what the files hold.
            _changed.Clear();
        }

        /// <summary>Writes each changed table to its file, with a header line when the file has one.</summary>
        internal void WriteBack()
        {
            foreach (TextTable objTable in _changed)
            {
                var lstLine = new List<string>();
                if (objTable.Header) { lstLine.Add(objTable.Columns.Values.Select(c => c[0]).JoinCsv(objTable.IsTab, !objTable.IsTab)); }
                using (SqliteCommand objSelect = _sqlite.CreateCommand())
                {
                    objSelect.CommandText = "SELECT * FROM " + objTable.Name + " ORDER BY rowid";
                    using (SqliteDataReader objReader = objSelect.ExecuteReader())
                    {
                        while (objReader.Read())
                        {
                            lstLine.Add(Enumerable.Range(0, objReader.FieldCount).Select(i => Convert.ToString(objReader.GetValue(i), CultureInfo.InvariantCulture)).JoinCsv(objTable.IsTab, !objTable.IsTab));
                        }
                    }
                }
                using (StreamWriter objWriter = SClsCommonFile.FileOpenWrite(objTable.Path, false, false, false))
                {
                    lstLine.ForEach(objWriter.WriteLine);
                }
            }
            _changed.Clear();
        }

        internal void Discard()
        {
            _changed.Clear();
        }

        private static IEnumerable<string[]> ReadRows(TextTable paramTable)
        {
            if (!File.Exists(paramTable.Path)) { return new string[0][]; }
            return File.ReadAllLines(paramTable.Path, SClsCommonInfo.GCST_ENCODE_SHIFT_JIS).Where(s => s.Length > 0).Select(s => SClsCommonUtil.SplitCsv(s, paramTable.IsTab));
        }

        private void Execute(string paramSql)
        {
            using (SqliteCommand objCommand = _sqlite.CreateCommand())
            {
                objCommand.CommandText = paramSql;
                objCommand.ExecuteNonQuery();
            }
        }
    }

    /// <summary>Transaction of a connection.</summary>
    public sealed class OleDbTransaction : IDisposable
    {
        private readonly OleDbConnection _connection;

        internal OleDbTransaction(OleDbConnection paramConnection, SqliteTransaction paramTransaction)
        {
            _connection = paramConnection;
            Sqlite = paramTransaction;
        }

        internal SqliteTransaction Sqlite { get; private set; }

        public void Commit()
        {
            Sqlite.Commit();
            _connection.WriteBack();
            Dispose();
        }

        public void Rollback()
        {
            Sqlite.Rollback();
            _connection.Discard();
            Dispose();
        }

        public void Dispose()
        {
            if (Sqlite == null) { return; }
            // A transaction left open is rolled back, as the provider does.
            Sqlite.Dispose();
            Sqlite = null;
            _connection.Discard();
            if (_connection.Transaction == this) { _connection.Transaction = null; }
        }
    }

    /// <summary>Parameter bound by position to a "?" marker.</summary>
    public sealed class OleDbParameter
    {
        public OleDbParameter() { }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    /// <summary>Parameters of a command, in marker order.</summary>
    public sealed class OleDbParameterCollection : List<OleDbParameter> { }

    /// <summary>SQL command.</summary>
    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbConnection _connection;

        /// <summary>The command runs in the connection's current transaction.</summary>
        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
        {
            CommandText = cmdText;
            _connection = connection;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; } = CommandType.Text;

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            return _connection.Run(this, c => c.ExecuteNonQuery());
        }

        internal int Fill(DataTable paramTable)
        {
            return _connection.Run(this, c => { using (var objAdapter = new SqliteDataAdapter(c)) { return objAdapter.Fill(paramTable); } });
        }

        public void Dispose() { }
    }

    /// <summary>Fills a table from a SELECT command.</summary>
    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            return SelectCommand.Fill(dataTable);
        }

        public void Dispose() { }
    }

    /// <summary>Only named by AClsCommonDBConnect, which never gets one; nothing creates it here.</summary>
    public sealed class OleDbDataReader : IDisposable
    {
        private OleDbDataReader() { }

        public void Close() { }

        public void Dispose() { }
    }

    /// <summary>The Jet function STRCONV(string, conversion), as VBA's StrConv on Japanese Windows.</summary>
    [SqliteFunction(Name = "STRCONV", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal sealed class StrConvFunction : SqliteFunction
    {
        /// <summary>Full-width forms of U+FF61-U+FF9F, the half-width katakana.</summary>
        private const string Kana = "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";
        private const string Voiced = "カキクケコサシスセソタチツテトハヒフヘホ";
        private const string SemiVoiced = "ハヒフヘホ";
        private static readonly CultureInfo Japanese = new CultureInfo("ja-JP");

        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull) { return DBNull.Value; }
            string strValue = Convert.ToString(args[0], CultureInfo.InvariantCulture);
            int intConversion = Convert.ToInt32(args[1], CultureInfo.InvariantCulture);
            // vbFromUnicode: the bytes in the system code page, compared byte by byte.
            if (intConversion == 128) { return SClsCommonInfo.GCST_ENCODE_SHIFT_JIS.GetBytes(strValue); }
            // 1 upper, 2 lower, 3 proper, 4 wide, 8 narrow, 16 katakana, 32 hiragana.
            if ((intConversion & ~63) != 0 || (intConversion & 12) == 12 || (intConversion & 48) == 48)
            {
                throw new ArgumentException("Invalid procedure call or argument.");
            }
            switch (intConversion & 3)
            {
                case 1: strValue = strValue.ToUpper(Japanese); break;
                case 2: strValue = strValue.ToLower(Japanese); break;
                case 3:
                    // The first letter after a start, NUL, tab, line break or space is upper case.
                    char[] arrChar = strValue.ToLower(Japanese).ToCharArray();
                    for (int i = 0; i < arrChar.Length; i++)
                    {
                        if (i == 0 || "\0\t\n\v\f\r \u3000".IndexOf(arrChar[i - 1]) >= 0) { arrChar[i] = char.ToUpper(arrChar[i], Japanese); }
                    }
                    strValue = new string(arrChar);
                    break;
            }
            // Widening comes before the kana change and narrowing after it, so that ｶﾞ becomes が
            // and が becomes ｶﾞ.
            if ((intConversion & 4) != 0) { strValue = ToWide(strValue); }
            if ((intConversion & 48) != 0)
            {
                char[] arrKana = strValue.ToCharArray();
                for (int i = 0; i < arrKana.Length; i++)
                {
                    char c = arrKana[i];
                    if ((intConversion & 16) != 0 && ((c >= '\u3041' && c <= '\u3096') || c == 'ゝ' || c == 'ゞ')) { arrKana[i] = (char)(c + 0x60); }
                    if ((intConversion & 32) != 0 && ((c >= '\u30A1' && c <= '\u30F6') || c == 'ヽ' || c == 'ヾ')) { arrKana[i] = (char)(c - 0x60); }
                }
                strValue = new string(arrKana);
            }
            if ((intConversion & 8) != 0) { strValue = ToNarrow(strValue); }
            return strValue;
        }

        private static string ToWide(string paramValue)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < paramValue.Length; i++)
            {
                char c = paramValue[i];
                if (c == ' ') { c = '\u3000'; }
                else if (c >= '!' && c <= '~') { c = (char)(c + 0xFEE0); }
                else if (c >= '\uFF61' && c <= '\uFF9F')
                {
                    // A following sound mark joins the kana: ｶﾞ is ガ, ﾊﾟ is パ, ｳﾞ is ヴ.
                    c = Kana[c - 0xFF61];
                    char chrNext = i + 1 < paramValue.Length ? paramValue[i + 1] : '\0';
                    if (chrNext == '\uFF9E' && c == 'ウ') { c = 'ヴ'; i++; }
                    else if (chrNext == '\uFF9E' && Voiced.IndexOf(c) >= 0) { c++; i++; }
                    else if (chrNext == '\uFF9F' && SemiVoiced.IndexOf(c) >= 0) { c = (char)(c + 2); i++; }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static string ToNarrow(string paramValue)
        {
            var sb = new StringBuilder();
            foreach (char chrOne in paramValue)
            {
                char c = chrOne;
                if (c == '\u3000') { c = ' '; }
                else if (c >= '\uFF01' && c <= '\uFF5E') { c = (char)(c - 0xFEE0); }
                else if (Kana.IndexOf(c) >= 0) { c = (char)(0xFF61 + Kana.IndexOf(c)); }
                // A voiced kana splits into the kana and its sound mark: ガ is ｶﾞ, パ is ﾊﾟ.
                else if (c == 'ヴ') { sb.Append('\uFF73'); c = '\uFF9E'; }
                else if (Voiced.IndexOf((char)(c - 1)) >= 0) { sb.Append((char)(0xFF61 + Kana.IndexOf((char)(c - 1)))); c = '\uFF9E'; }
                else if (SemiVoiced.IndexOf((char)(c - 2)) >= 0) { sb.Append((char)(0xFF61 + Kana.IndexOf((char)(c - 2)))); c = '\uFF9F'; }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
