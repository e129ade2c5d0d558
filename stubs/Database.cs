// Stand-in for the ERP's database access layer (SQL Server with the vendor's stored procedures),
// which cannot be had. It answers from a data file: a DataSet written as XML with its schema
// (DataSet.WriteXml(path, XmlWriteMode.WriteSchema)) whose path is in the environment variable
// P_FI_PRINT_DB, loaded once and kept in memory (Save appends there, never to the file).
// - a stored procedure answers the rows of the table named after it (further result sets: tables
//   <name>_2, <name>_3, ...; output parameters: the first row of <name>_OUT), filtered as the
//   callers' parameters say: a '|' list is a list of NO_DOCU, each alone or after CD_COMPANY
//   (H-PRJ's group-ware status); the parameter before it, or the first one, is CD_COMPANY; the one
//   two places before it is CD_PC (company, 회계단위, vouchers);
// - a plain "SELECT columns FROM table [alias] [WHERE ...] [GROUP BY ...] [ORDER BY ...]" is
//   answered through DataTable.Select once alias prefixes are dropped;
// - any other SELECT (joins, subqueries, functions) goes to SQLite: the tables it names are copied
//   from the data file into an in-memory SQLite database and the query runs there;
//   GETTABLEFROMSPLIT('a|b|') is read as that list's items, in a column CD_STR. Other SQL throws.
// Written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Duzon.ERPU
{
    public class SpInfo
    {
        public string SpNameSelect { get; set; }
        public object[] SpParamsSelect { get; set; }
        public string SpNameInsert { get; set; }
        /// <summary>the columns to save, by name</summary>
        public object[] SpParamsInsert { get; set; }
        /// <summary>the DataTable whose rows Save stores</summary>
        public object DataValue { get; set; }
        public string CompanyID { get; set; }
        public string UserID { get; set; }
    }

    public class SpInfoCollection : List<SpInfo> { }

    public class ResultData
    {
        /// <summary>a DataTable (FillDataTable) or a DataSet (FillDataSet)</summary>
        public object DataValue { get; set; }
        public object[,] OutParamsSelect { get; set; }
    }

    public static class IFRSConfig
    {
        public static bool IFRSPage { get; set; }
    }

    public static class T
    {
        /// <summary>gives every column a default of its type ("" for text, 0 for numbers) and fills
        /// the empty cells of the rows already there with it</summary>
        public static void SetDefaultValue(DataTable dt)
        {
            foreach (DataColumn c in dt.Columns)
            {
                if (c.AutoIncrement || c.Expression != string.Empty || c.DefaultValue != DBNull.Value) continue;
                object value = TypeDefault(c.DataType);
                if (value == null) continue;
                c.DefaultValue = value;
                if (c.ReadOnly) continue;
                foreach (DataRow row in dt.Rows)
                    if (row.RowState != DataRowState.Deleted && row[c] == DBNull.Value) row[c] = value;
            }
        }

        static object TypeDefault(Type type)
        {
            if (type == typeof(string)) return string.Empty;
            if (type == typeof(bool)) return false;
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(0, type);
            return null;
        }
    }

    public static class DBHelper
    {
        public const string Setting = "P_FI_PRINT_DB";
        // callers read up to four output parameters; a procedure without a <name>_OUT table gives nulls
        const int OutParamCount = 8;

        static readonly object Gate = new object();
        static DataSet data;

        /// <summary>the procedures called since the last Load, as "NAME(p1, p2, ...)", for tests</summary>
        public static List<string> Calls { get; } = new List<string>();

        /// <summary>the database in memory; loaded from P_FI_PRINT_DB on first use</summary>
        public static DataSet Data
        {
            get
            {
                lock (Gate)
                {
                    if (data == null)
                    {
                        string path = Environment.GetEnvironmentVariable(Setting);
                        if (string.IsNullOrEmpty(path))
                            throw new InvalidOperationException(Setting + " is not set: the path of the database file (e.g. example/data/db.xml)");
                        Load(path);
                    }
                    return data;
                }
            }
        }

        /// <summary>loads the database from a file (null: an empty database), dropping what was in memory</summary>
        public static void Load(string path)
        {
            var ds = new DataSet("DB");
            if (!string.IsNullOrEmpty(path))
            {
                if (!File.Exists(path)) throw new FileNotFoundException(Setting + ": no database file " + path, path);
                ds.ReadXml(path, XmlReadMode.ReadSchema);
            }
            lock (Gate)
            {
                data = ds;
                Calls.Clear();
            }
        }

        #region the calls of the module

        public static DataTable GetDataTable(string sql)
        {
            return IsQuery(sql) ? Query(sql) : Procedure(sql.Trim(), null);
        }

        public static DataTable GetDataTable(string sp, params object[] p)
        {
            return IsQuery(sp) ? Query(sp) : Procedure(sp.Trim(), p);
        }

        public static DataTable GetDataTable(string sp, object[] p, string sort)
        {
            DataTable t = Procedure(sp.Trim(), p);
            if (string.IsNullOrEmpty(sort)) return t;
            return new DataView(t, "", sort, DataViewRowState.CurrentRows).ToTable();
        }

        public static DataTable GetDataTable(string sp, object[] p, out object[] outParams)
        {
            outParams = OutParams(sp.Trim(), p);
            return Procedure(sp.Trim(), p);
        }

        public static DataSet GetDataSet(string sp, params object[] p)
        {
            return ResultSets(sp.Trim(), p);
        }

        public static object ExecuteScalar(string sql)
        {
            DataTable t = GetDataTable(sql);
            return t.Rows.Count > 0 && t.Columns.Count > 0 ? t.Rows[0][0] : null;
        }

        /// <summary>appends the rows of DataValue to the table named SpNameInsert, columns SpParamsInsert
        /// (all of DataValue's if none), CD_COMPANY from CompanyID where the row has none</summary>
        public static bool Save(SpInfo si)
        {
            var rows = si.DataValue as DataTable;
            if (rows == null) throw new ArgumentException("DB: Save " + si.SpNameInsert + " without a DataTable in DataValue");

            var names = new List<string>();
            if (si.SpParamsInsert != null && si.SpParamsInsert.Length > 0)
                names.AddRange(si.SpParamsInsert.Select(o => Convert.ToString(o)));
            else
            {
                names.AddRange(rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                if (!names.Contains("CD_COMPANY")) names.Add("CD_COMPANY");
            }

            int n = 0;
            lock (Gate)
            {
                DataTable target = Data.Tables[si.SpNameInsert];
                if (target == null) target = Data.Tables.Add(si.SpNameInsert);
                foreach (string name in names)
                    if (!target.Columns.Contains(name))
                        target.Columns.Add(name, rows.Columns.Contains(name) ? rows.Columns[name].DataType : typeof(string));

                foreach (DataRow r in rows.Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    DataRow row = target.NewRow();
                    foreach (string name in names)
                    {
                        object value = rows.Columns.Contains(name) ? r[name] : DBNull.Value;
                        if (name == "CD_COMPANY" && (value == DBNull.Value || Convert.ToString(value) == ""))
                            value = (object)si.CompanyID ?? DBNull.Value;
                        row[name] = value;
                    }
                    target.Rows.Add(row);
                    n++;
                }
                target.AcceptChanges();
            }
            Console.Error.WriteLine("DB: " + si.SpNameInsert + " +" + n + " rows");
            return true;
        }

        #endregion

        #region the calls of the host stand-in (Global.MainFrame)

        public static ResultData FillDataTable(SpInfo si)
        {
            string sp = si.SpNameSelect.Trim();
            object[] outs = OutParams(sp, si.SpParamsSelect);
            var out2 = new object[1, outs.Length];
            for (int i = 0; i < outs.Length; i++) out2[0, i] = outs[i];
            return new ResultData { DataValue = Procedure(sp, si.SpParamsSelect), OutParamsSelect = out2 };
        }

        /// <summary>a DataSet with one table per procedure, in order</summary>
        public static object FillDataSet(SpInfoCollection sic)
        {
            var ds = new DataSet();
            foreach (SpInfo si in sic)
            {
                DataTable t = Procedure(si.SpNameSelect.Trim(), si.SpParamsSelect);
                if (ds.Tables.Contains(t.TableName)) t.TableName += "_" + (ds.Tables.Count + 1);
                ds.Tables.Add(t);
            }
            return ds;
        }

        /// <summary>a ResultData whose DataValue is the DataSet of the procedure's result sets</summary>
        public static object FillDataSet(string sp, object[] p)
        {
            return new ResultData { DataValue = ResultSets(sp.Trim(), p), OutParamsSelect = new object[1, 0] };
        }

        #endregion

        #region stored procedures

        static DataTable Procedure(string sp, object[] p)
        {
            lock (Gate)
            {
                DataTable source = Data.Tables[sp];
                Calls.Add(sp + "(" + string.Join(", ", (p ?? new object[0]).Select(o => Convert.ToString(o))) + ")");
                if (source == null) return new DataTable(sp);
                return Filter(source, p);
            }
        }

        static DataSet ResultSets(string sp, object[] p)
        {
            var ds = new DataSet();
            ds.Tables.Add(Procedure(sp, p));
            lock (Gate)
                for (int i = 2; Data.Tables.Contains(sp + "_" + i); i++)
                    ds.Tables.Add(Filter(Data.Tables[sp + "_" + i], p));
            return ds;
        }

        static object[] OutParams(string sp, object[] p)
        {
            lock (Gate)
            {
                DataTable source = Data.Tables[sp + "_OUT"];
                if (source == null) return new object[OutParamCount];
                DataTable t = Filter(source, p);
                if (t.Rows.Count == 0) return new object[t.Columns.Count];
                return t.Rows[0].ItemArray.Select(v => v == DBNull.Value ? null : v).ToArray();
            }
        }

        /// <summary>the rows of the vouchers, company and 회계단위 asked for. The callers pass
        /// (company, 회계단위, "no1|no2|", ...), (company, "no1|", ...), ("no1|", ...) or (company, ...)</summary>
        static DataTable Filter(DataTable source, object[] p)
        {
            p = p ?? new object[0];
            int pipe = Array.FindIndex(p, o => o is string && ((string)o).Contains("|"));
            var conditions = new List<string>();

            if (pipe >= 0 && source.Columns.Contains("NO_DOCU"))
            {
                string[] docus = ((string)p[pipe]).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => s.Trim()).Where(s => s != "").ToArray();
                if (docus.Length == 0) return source.Clone();
                string list = "(" + string.Join(", ", docus.Select(Quote)) + ")";
                // an item is a NO_DOCU, or CD_COMPANY followed by NO_DOCU
                conditions.Add(source.Columns.Contains("CD_COMPANY")
                    ? "(NO_DOCU IN " + list + " OR (CD_COMPANY + NO_DOCU) IN " + list + ")" : "NO_DOCU IN " + list);
            }
            if (p.Length > 0 && pipe != 0 && IsKey(p[0]) && source.Columns.Contains("CD_COMPANY"))
                conditions.Add("CD_COMPANY = " + Quote((string)p[0]));
            if (pipe >= 2 && IsKey(p[pipe - 1]) && source.Columns.Contains("CD_PC"))
                conditions.Add("CD_PC = " + Quote((string)p[pipe - 1]));

            DataTable result = source.Clone();
            foreach (DataRow row in source.Select(string.Join(" AND ", conditions)))
                result.ImportRow(row);
            result.AcceptChanges();
            return result;
        }

        static bool IsKey(object o)
        {
            var s = o as string;
            return !string.IsNullOrEmpty(s) && !s.Contains("|") && s != "***";
        }

        static string Quote(string s)
        {
            return "'" + s.Replace("'", "''") + "'";
        }

        #endregion

        #region plain SELECT

        static readonly Regex SelectSyntax = new Regex(
            @"^\s*SELECT\s+(?<distinct>DISTINCT\s+)?(?<cols>.+?)\s+FROM\s+(?<table>\w+)" +
            @"(?:\s+(?:AS\s+)?(?!(?:WHERE|GROUP|ORDER)\b)(?<alias>\w+))?" +
            @"(?:\s+WHERE\s+(?<where>.+?))?(?:\s+GROUP\s+BY\s+(?<group>.+?))?(?:\s+ORDER\s+BY\s+(?<order>.+?))?\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        static readonly Regex ColumnSyntax = new Regex(
            @"^(?:(?<alias>\w+)\.)?(?<col>\*|\w+)(?:\s+(?:AS\s+)?(?<as>\w+))?$", RegexOptions.IgnoreCase);

        static bool IsQuery(string sql)
        {
            return Regex.IsMatch(sql ?? "", @"^\s*SELECT\b", RegexOptions.IgnoreCase);
        }

        static Exception Unreadable(string sql, string why, Exception inner = null)
        {
            return new NotSupportedException("DB: the stand-in can't read this query (" + why + "): " + sql, inner);
        }

        static DataTable Query(string sql)
        {
            try
            {
                return PlainQuery(sql);
            }
            catch (NotSupportedException)
            {
                return SqliteQuery(sql);
            }
        }

        static DataTable PlainQuery(string sql)
        {
            Match m = SelectSyntax.Match(sql);
            if (!m.Success) throw Unreadable(sql, "not SELECT columns FROM table [alias] [WHERE] [GROUP BY] [ORDER BY]");
            string cols = m.Groups["cols"].Value, where = m.Groups["where"].Value;
            string group = m.Groups["group"].Value, order = m.Groups["order"].Value;
            if (cols.Contains("(") || Regex.IsMatch(where, @"\bSELECT\b", RegexOptions.IgnoreCase))
                throw Unreadable(sql, "functions or subqueries");

            // selected columns: (source column or "*", name in the result)
            var selected = new List<KeyValuePair<string, string>>();
            foreach (string item in SplitOutsideQuotes(cols, ','))
            {
                Match c = ColumnSyntax.Match(item.Trim());
                if (!c.Success) throw Unreadable(sql, "column " + item.Trim());
                string col = c.Groups["col"].Value;
                selected.Add(new KeyValuePair<string, string>(col, c.Groups["as"].Success ? c.Groups["as"].Value : col));
            }

            string tableName = m.Groups["table"].Value;
            DataTable source;
            lock (Gate)
            {
                source = Data.Tables[tableName];
                if (source != null) source = source.Copy();
            }
            if (source == null)
            {
                var empty = new DataTable(tableName);
                foreach (var s in selected)
                    if (s.Key != "*" && !empty.Columns.Contains(s.Value)) empty.Columns.Add(s.Value, typeof(string));
                return empty;
            }

            DataRow[] rows;
            try
            {
                rows = source.Select(ToExpression(where), ToExpression(order));
            }
            catch (Exception e) when (e is EvaluateException || e is SyntaxErrorException || e is IndexOutOfRangeException)
            {
                throw Unreadable(sql, e.Message, e);
            }

            var result = new DataTable(tableName);
            var from = new List<string>();
            foreach (var s in selected)
            {
                if (s.Key == "*")
                {
                    foreach (DataColumn dc in source.Columns)
                        if (!result.Columns.Contains(dc.ColumnName))
                        {
                            result.Columns.Add(dc.ColumnName, dc.DataType);
                            from.Add(dc.ColumnName);
                        }
                    continue;
                }
                if (!source.Columns.Contains(s.Key)) throw Unreadable(sql, "no column " + s.Key + " in " + tableName);
                result.Columns.Add(s.Value, source.Columns[s.Key].DataType);
                from.Add(s.Key);
            }
            foreach (DataRow row in rows)
                result.Rows.Add(from.Select(name => row[name]).ToArray());

            bool distinct = m.Groups["distinct"].Success;
            if (group != "")
            {
                var keys = SplitOutsideQuotes(ToExpression(group), ',').Select(k => k.Trim().ToUpperInvariant()).ToList();
                if (selected.Any(s => s.Key == "*" || !keys.Contains(s.Key.ToUpperInvariant())))
                    throw Unreadable(sql, "GROUP BY other than the selected columns");
                distinct = true;
            }
            if (distinct)
            {
                string[] names = result.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
                result = new DataView(result).ToTable(tableName, true, names);
            }
            result.AcceptChanges();
            return result;
        }

        /// <summary>runs the query in an in-memory SQLite database holding the data file's tables that it names</summary>
        static DataTable SqliteQuery(string sql)
        {
            sql = Regex.Replace(sql, @"GETTABLEFROMSPLIT\s*\(\s*'((?:[^']|'')*)'\s*\)", m =>
                "(SELECT NULL AS CD_STR WHERE 0" + string.Concat(m.Groups[1].Value.Replace("''", "'").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(item => " UNION ALL SELECT " + Quote(item))) + ")", RegexOptions.IgnoreCase);
            using (var connection = new SqliteConnection("Data Source=:memory:"))
            {
                connection.Open();
                lock (Gate)
                    foreach (string name in Regex.Matches(sql, @"\b(?:FROM|JOIN)\s+(\w+)", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value).Distinct(StringComparer.OrdinalIgnoreCase))
                        if (Data.Tables.Contains(name)) CopyToSqlite(Data.Tables[name], connection);
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    var result = new DataTable();
                    using (SqliteDataReader reader = command.ExecuteReader())
                        result.Load(reader);
                    return result;
                }
            }
        }

        static void CopyToSqlite(DataTable table, SqliteConnection connection)
        {
            DataColumn[] columns = table.Columns.Cast<DataColumn>().ToArray();
            using (SqliteTransaction transaction = connection.BeginTransaction())
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "CREATE TABLE \"" + table.TableName + "\" (" + string.Join(", ", columns.Select(c => "\"" + c.ColumnName + "\" " +
                    (c.DataType == typeof(string) ? "TEXT" : c.DataType == typeof(int) || c.DataType == typeof(long) ? "INTEGER" : "NUMERIC"))) + ")";
                command.ExecuteNonQuery();
                command.CommandText = "INSERT INTO \"" + table.TableName + "\" VALUES (" + string.Join(", ", columns.Select((c, i) => "$p" + i)) + ")";
                foreach (DataRow row in table.Rows)
                {
                    command.Parameters.Clear();
                    for (int i = 0; i < columns.Length; i++) command.Parameters.AddWithValue("$p" + i, row[i]);
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>SQL condition or ORDER BY list → DataTable.Select expression: alias prefixes
        /// dropped, != as &lt;&gt;, N'..' as '..'; string literals kept as they are</summary>
        static string ToExpression(string sql)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                if (sql[i] == '\'')
                {
                    int j = i + 1;
                    while (j < sql.Length && !(sql[j] == '\'' && (j + 1 >= sql.Length || sql[j + 1] != '\''))) j += sql[j] == '\'' ? 2 : 1;
                    sb.Append(sql, i, Math.Min(j + 1, sql.Length) - i);
                    i = j + 1;
                    continue;
                }
                int k = i;
                while (k < sql.Length && sql[k] != '\'') k++;
                string part = sql.Substring(i, k - i);
                part = Regex.Replace(part, @"(?<![\w.])[A-Za-z_]\w*\.(?=[A-Za-z_\[])", "");
                part = part.Replace("!=", "<>");
                part = Regex.Replace(part, @"(?<!\w)N$", "");
                sb.Append(part);
                i = k;
            }
            return sb.ToString().Trim();
        }

        static List<string> SplitOutsideQuotes(string s, char separator)
        {
            var parts = new List<string>();
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'') quoted = !quoted;
                else if (s[i] == separator && !quoted)
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start));
            return parts;
        }

        #endregion
    }
}

// decryption of encrypted columns: nothing in the stand-in's data is encrypted, so the data comes back as it is
namespace Duzon.ERPU.UEncryption
{
    public static class UEncryption
    {
        public static DataTable SearchDecryptionTable(DataTable dt, string[] columns, Duzon.BizOn.Erpu.Security.DataType[] types)
        {
            return dt;
        }
    }
}

// called as UEncryption.UEncryption from a file that has only "using Duzon.ERPU;"
namespace UEncryption
{
    public static class UEncryption
    {
        public static DataTable SearchDecryptionTableDocuMngd(DataTable dt)
        {
            return dt;
        }
    }
}

namespace Duzon.BizOn.Erpu.Security
{
    public enum DataType { DiEncData }
}
