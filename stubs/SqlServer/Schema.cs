// Stand-in for Microsoft SQL Server: reads the project's T-SQL schema scripts, makes their tables in
// SQLite and keeps each column's declared T-SQL type for the column metadata sent to the client;
// the same DDL that a client sends in a batch is run by Session with this code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>A declared T-SQL type: name, length (-1 = max), precision and scale.</summary>
    sealed class SqlType
    {
        public string Name;
        public int Length;
        public int Precision;
        public int Scale;
        public SqlType(string name, int length = 0, int precision = 0, int scale = 0)
        {
            Name = name.ToLowerInvariant(); Length = length; Precision = precision; Scale = scale;
        }
        public override string ToString() => Name + (Length != 0 ? "(" + (Length < 0 ? "max" : Length.ToString()) + ")" : "");

        /// <summary>Reads "type [(n | max | p, s)]" at <paramref name="i"/>; a length left out is <paramref name="defaultLength"/> (1 in a declaration, 30 in CAST).</summary>
        public static SqlType Read(List<Tok> l, ref int i, int defaultLength = 1)
        {
            string name = l[i].Text;
            i++;
            if (name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i < l.Count && l[i].IsSym(".")) { name = l[i + 1].Text; i += 2; }
            if (name.Equals("double", StringComparison.OrdinalIgnoreCase) && i < l.Count && l[i].Is("precision")) { name = "float"; i++; }
            var t = new SqlType(name);
            if (i < l.Count && l[i].IsSym("("))
            {
                var args = new List<string>();
                i++;
                while (i < l.Count && !l[i].IsSym(")"))
                {
                    if (!l[i].IsSym(",")) args.Add(l[i].Text);
                    i++;
                }
                i++;
                if (args.Count > 0)
                {
                    if (t.Name == "decimal" || t.Name == "numeric")
                    {
                        t.Precision = int.Parse(args[0]);
                        t.Scale = args.Count > 1 ? int.Parse(args[1]) : 0;
                    }
                    else if (args[0].Equals("max", StringComparison.OrdinalIgnoreCase)) t.Length = -1;
                    else if (t.Name == "float" || t.Name == "datetime2" || t.Name == "time" || t.Name == "datetimeoffset") { }
                    else t.Length = int.Parse(args[0]);
                }
            }
            if ((t.Name == "decimal" || t.Name == "numeric") && t.Precision == 0) t.Precision = 18;
            if ((t.Name == "varchar" || t.Name == "nvarchar" || t.Name == "char" || t.Name == "nchar" || t.Name == "varbinary" || t.Name == "binary") && t.Length == 0) t.Length = defaultLength;
            return t;
        }

        public bool IsText => Name.Contains("char") || Name == "text" || Name == "ntext" || Name == "xml" || Name == "sysname";
    }

    sealed class Column
    {
        public string Name;
        public SqlType Type;
        public bool NotNull;
        public bool Identity;
        public long Seed = 1;
        public string Default;              // SQLite expression
        public List<string> Extra = new List<string>();
    }

    sealed class Table
    {
        public string Name;
        public List<Column> Columns = new List<Column>();
        public List<string> PrimaryKey;
        public List<string> Constraints = new List<string>();   // SQLite table constraints
        public Column Find(string name) => Columns.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    sealed class Procedure
    {
        public string Name;
        public List<(string Name, SqlType Type, bool Output, List<Tok> Default)> Params = new List<(string, SqlType, bool, List<Tok>)>();
        public List<Tok> Body;
    }

    sealed class Schema
    {
        public readonly Dictionary<string, Table> Tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, Procedure> Procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);
        public readonly List<string> Ddl = new List<string>();            // CREATE TABLE / INDEX / VIEW for SQLite
        public readonly List<List<Tok>> Batches = new List<List<Tok>>(); // the rest of the script (INSERTs ...), run once the tables exist

        public SqlType ColumnType(string table, string column)
        {
            if (table == null || column == null) return null;
            return Tables.TryGetValue(table, out var t) ? t.Find(column)?.Type : null;
        }

        /// <summary>The declared type of a column of that name in any table (for MAX(col) and the like).</summary>
        public SqlType AnyColumnType(string column) =>
            Tables.Values.Select(t => t.Find(column)).FirstOrDefault(c => c != null)?.Type;

        /// <summary>True for a CREATE PROCEDURE batch (SQL Server takes one only as a batch of its own).</summary>
        public static bool IsCreateProcedure(List<Tok> toks) =>
            toks.Count > 1 && toks[0].Is("CREATE") && (toks[1].Is("PROCEDURE") || toks[1].Is("PROC"));

        /// <summary>True for CREATE [UNIQUE] [NON]CLUSTERED INDEX.</summary>
        public static bool IsCreateIndex(List<Tok> l) => l[0].Is("CREATE") && TSql.FindTop(l, 1, "INDEX") < Math.Min(l.Count, 5);

        public static Schema Load(IEnumerable<string> paths)
        {
            var schema = new Schema();
            var pending = new List<Table>();
            var indexes = new List<string>();
            var views = new List<string>();
            string text = string.Join("\nGO\n", paths.Select(File.ReadAllText));
            foreach (string batch in Regex.Split(text, @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                var toks = TSql.Tokenize(batch);
                if (toks.Count == 0) continue;
                if (IsCreateProcedure(toks))
                {
                    var p = ParseProcedure(toks);
                    // A later procedure of the same name replaces the earlier one here, whereas
                    // SQL Server refuses to create a procedure that already exists.
                    schema.Procedures[p.Name] = p;
                    continue;
                }
                var rest = new List<Tok>();
                foreach (var st in TSql.Parse(toks))
                    schema.Take(st, pending, indexes, views, rest);
                if (rest.Count > 0) schema.Batches.Add(rest);
            }
            // All tables are made only after every batch is read, then all indexes, then all
            // views, and the script's other statements run after that, unlike SQL Server, which
            // runs each batch in script order.
            foreach (var t in pending) schema.Ddl.Add(CreateTableSql(t));
            schema.Ddl.AddRange(indexes);
            schema.Ddl.AddRange(views);
            return schema;
        }

        void Take(Stmt st, List<Table> pending, List<string> indexes, List<string> views, List<Tok> rest)
        {
            if (st.Kind == StmtKind.If) { Take(st.Then, pending, indexes, views, rest); return; }   // the database is new: IF NOT EXISTS ... holds
            if (st.Kind == StmtKind.Block) { foreach (var s in st.Body) Take(s, pending, indexes, views, rest); return; }
            // Of the remaining statements, SET, USE, PRINT and DROP are dropped without effect,
            // whereas SQL Server carries them out.
            var l = st.Tokens;
            if (l[0].Is("CREATE") && l.Count > 1 && l[1].Is("TABLE"))
            {
                var t = ParseCreateTable(l);
                Tables[t.Name] = t;
                pending.Add(t);
            }
            else if (IsCreateIndex(l))
                indexes.Add(CreateIndexSql(l));
            else if (l[0].Is("CREATE") && l.Count > 1 && l[1].Is("VIEW"))
            {
                int i = 2;
                string name = ReadName(l, ref i);
                views.Add("CREATE VIEW \"" + name + "\" AS " + TSql.Join(TSql.Translate(l.GetRange(i + 1, l.Count - i - 1))));
            }
            else if (l[0].Is("ALTER") && l.Count > 1 && l[1].Is("TABLE"))
                Alter(l);
            else if (l[0].Is("SET") || l[0].Is("USE") || l[0].Is("PRINT") || l[0].Is("DROP")) { }
            else
            {
                rest.AddRange(l);
                rest.Add(new Tok(TokKind.Symbol, ";", l[0].Line));
            }
        }

        public static string ReadName(List<Tok> l, ref int i)
        {
            string name = l[i].Text;
            i++;
            while (i + 1 < l.Count && l[i].IsSym(".")) { name = l[i + 1].Text; i += 2; }
            return name;
        }

        static List<string> ReadNameList(List<Tok> l, ref int i)
        {
            var names = new List<string>();
            i++; // (
            while (i < l.Count && !l[i].IsSym(")"))
            {
                if (l[i].IsName && !l[i].Is("ASC") && !l[i].Is("DESC")) names.Add(l[i].Text);
                i++;
            }
            i++;
            return names;
        }

        static string Quote(IEnumerable<string> names) => string.Join(", ", names.Select(n => "\"" + n + "\""));

        static void SkipParens(List<Tok> l, ref int i)
        {
            int depth = 0;
            do
            {
                if (l[i].IsSym("(")) depth++;
                else if (l[i].IsSym(")")) depth--;
                i++;
            } while (i < l.Count && depth > 0);
        }

        /// <summary>The parenthesised (or single-token) expression at <paramref name="i"/>, translated.</summary>
        static string ReadExpr(List<Tok> l, ref int i)
        {
            int s = i;
            if (l[i].IsSym("(")) SkipParens(l, ref i);
            else
            {
                if (l[i].IsSym("-") || l[i].IsSym("+")) i++;
                i++;
                if (i < l.Count && l[i].IsSym("(")) SkipParens(l, ref i);
            }
            return "(" + TSql.Join(TSql.Translate(l.GetRange(s, i - s))) + ")";
        }

        public static Table ParseCreateTable(List<Tok> l)
        {
            int i = 2;
            var t = new Table { Name = ReadName(l, ref i) };
            int end = i;
            SkipParens(l, ref end);
            foreach (var part in TSql.SplitTop(l, i + 1, end - 1))
            {
                if (part.Count == 0) continue;
                if (part[0].Is("CONSTRAINT") || part[0].Is("PRIMARY") || part[0].Is("UNIQUE") || part[0].Is("FOREIGN") || part[0].Is("CHECK"))
                    AddConstraint(t, part, 0);
                else
                    t.Columns.Add(ParseColumn(t, part));
            }
            return t;
        }

        static Column ParseColumn(Table t, List<Tok> p)
        {
            int i = 0;
            var c = new Column { Name = p[i++].Text };
            c.Type = SqlType.Read(p, ref i);
            while (i < p.Count)
            {
                Tok k = p[i];
                if (k.Is("IDENTITY"))
                {
                    c.Identity = true;
                    i++;
                    // Only the seed is read: an IDENTITY increment other than 1 is ignored, so ids
                    // still grow by one, unlike SQL Server.
                    if (i < p.Count && p[i].IsSym("(")) { c.Seed = long.Parse(p[i + 1].Text); SkipParens(p, ref i); }
                }
                else if (k.Is("NOT") && i + 1 < p.Count && p[i + 1].Is("NULL")) { c.NotNull = true; i += 2; }
                else if (k.Is("NOT") && i + 1 < p.Count && p[i + 1].Is("FOR")) { i += 3; }   // NOT FOR REPLICATION
                else if (k.Is("NULL")) i++;
                else if (k.Is("CONSTRAINT")) i += 2;
                else if (k.Is("DEFAULT")) { i++; c.Default = ReadExpr(p, ref i); }
                else if (k.Is("PRIMARY"))
                {
                    i += 2;
                    while (i < p.Count && (p[i].Is("CLUSTERED") || p[i].Is("NONCLUSTERED"))) i++;
                    t.PrimaryKey = new List<string> { c.Name };
                }
                else if (k.Is("UNIQUE")) { i++; while (i < p.Count && (p[i].Is("CLUSTERED") || p[i].Is("NONCLUSTERED"))) i++; c.Extra.Add("UNIQUE"); }
                else if (k.Is("REFERENCES"))
                {
                    int s = i;
                    i++;
                    string rt = ReadName(p, ref i);
                    string rc = p[i].IsSym("(") ? "(" + Quote(ReadNameList(p, ref i)) + ")" : "";
                    c.Extra.Add("REFERENCES \"" + rt + "\" " + rc + ReadActions(p, ref i));
                }
                else if (k.Is("CHECK")) { i++; c.Extra.Add("CHECK " + ReadExpr(p, ref i)); }
                else if (k.Is("COLLATE")) i += 2;
                else i++;   // ROWGUIDCOL, SPARSE, ...
            }
            return c;
        }

        static string ReadActions(List<Tok> p, ref int i)
        {
            string s = "";
            while (i + 2 < p.Count && p[i].Is("ON") && (p[i + 1].Is("DELETE") || p[i + 1].Is("UPDATE")))
            {
                s += " ON " + p[i + 1].Text.ToUpperInvariant();
                i += 2;
                if (p[i].Is("NO")) { s += " NO ACTION"; i += 2; }
                else if (p[i].Is("SET")) { s += " SET " + p[i + 1].Text.ToUpperInvariant(); i += 2; }
                else { s += " CASCADE"; i++; }
            }
            if (i < p.Count && p[i].Is("NOT")) i += 3;
            return s;
        }

        /// <summary>A table constraint at <paramref name="i"/>: [CONSTRAINT n] PRIMARY KEY / UNIQUE / FOREIGN KEY / CHECK / DEFAULT x FOR c.</summary>
        static void AddConstraint(Table t, List<Tok> p, int i)
        {
            string name = null;
            if (p[i].Is("CONSTRAINT")) { name = p[i + 1].Text; i += 2; }
            string prefix = name != null ? "CONSTRAINT \"" + name + "\" " : "";
            if (p[i].Is("PRIMARY") || p[i].Is("UNIQUE"))
            {
                bool pk = p[i].Is("PRIMARY");
                i += pk ? 2 : 1;
                while (i < p.Count && (p[i].Is("CLUSTERED") || p[i].Is("NONCLUSTERED"))) i++;
                // A UNIQUE constraint in SQLite lets any number of rows hold NULL, whereas SQL
                // Server allows only one, and the same holds for a column's own UNIQUE.
                var cols = ReadNameList(p, ref i);
                if (pk) t.PrimaryKey = cols;
                else t.Constraints.Add(prefix + "UNIQUE (" + Quote(cols) + ")");
            }
            else if (p[i].Is("FOREIGN"))
            {
                i += 2;
                var cols = ReadNameList(p, ref i);
                i++; // REFERENCES
                string rt = ReadName(p, ref i);
                var rcols = ReadNameList(p, ref i);
                t.Constraints.Add(prefix + "FOREIGN KEY (" + Quote(cols) + ") REFERENCES \"" + rt + "\" (" + Quote(rcols) + ")" + ReadActions(p, ref i));
            }
            else if (p[i].Is("CHECK"))
            {
                i++;
                while (i < p.Count && p[i].Is("NOT")) i += 3;
                t.Constraints.Add(prefix + "CHECK " + ReadExpr(p, ref i));
            }
            else if (p[i].Is("DEFAULT"))
            {
                i++;
                string expr = ReadExpr(p, ref i);
                i++; // FOR
                var c = t.Find(p[i].Text);
                if (c != null) c.Default = expr;
            }
        }

        internal void Alter(List<Tok> l)
        {
            int i = 2;
            string name = ReadName(l, ref i);
            if (!Tables.TryGetValue(name, out var t)) throw new TSqlException(4902, "Cannot find the object \"" + name + "\" because it does not exist.");
            if (i < l.Count && l[i].Is("WITH")) i += 2;   // WITH CHECK / NOCHECK
            // ALTER TABLE forms other than ADD change nothing here, whereas SQL Server applies
            // them.
            if (i >= l.Count || !l[i].Is("ADD")) return;   // CHECK CONSTRAINT ... and the like
            i++;
            foreach (var part in TSql.SplitTop(l, i, l.Count))
            {
                if (part.Count == 0) continue;
                if (part[0].Is("CONSTRAINT") || part[0].Is("PRIMARY") || part[0].Is("UNIQUE") || part[0].Is("FOREIGN") || part[0].Is("CHECK") || part[0].Is("DEFAULT"))
                    AddConstraint(t, part, 0);
                else
                    t.Columns.Add(ParseColumn(t, part));
            }
        }

        public static string CreateTableSql(Table t)
        {
            var defs = new List<string>();
            var identity = t.Columns.FirstOrDefault(c => c.Identity);
            foreach (var c in t.Columns)
            {
                string d = "\"" + c.Name + "\" ";
                if (c == identity) d += "INTEGER PRIMARY KEY AUTOINCREMENT";
                else
                {
                    // SQLite takes the type name only as an affinity and stores a value of any
                    // type in the column, so apart from the length check below a declared type is
                    // not enforced as SQL Server enforces it.
                    d += c.Type.Name + (c.Type.Length > 0 ? "(" + c.Type.Length + ")" : "");
                    if (c.NotNull) d += " NOT NULL";
                    if (c.Default != null) d += " DEFAULT " + c.Default;
                    // A declared COLLATE was skipped when the column was parsed, so every text
                    // column compares case-insensitively here, even where SQL Server would use a
                    // case-sensitive collation.
                    if (c.Type.IsText) d += " COLLATE NOCASE";
                    // SQL Server refuses a value longer than the column (error 8152)
                    if (c.Type.Length > 0 && (c.Type.IsText || c.Type.Name.Contains("binary")))
                        d += " CHECK (length(\"" + c.Name + "\") <= " + c.Type.Length + ")";
                }
                foreach (var e in c.Extra) d += " " + e;
                defs.Add(d);
            }
            if (t.PrimaryKey != null)
            {
                // the identity column is SQLite's rowid; any other primary key stays a unique key
                if (identity == null) defs.Add("PRIMARY KEY (" + Quote(t.PrimaryKey) + ")");
                else if (!(t.PrimaryKey.Count == 1 && t.PrimaryKey[0].Equals(identity.Name, StringComparison.OrdinalIgnoreCase)))
                    defs.Add("UNIQUE (" + Quote(t.PrimaryKey) + ")");
            }
            defs.AddRange(t.Constraints);
            string sql = "CREATE TABLE \"" + t.Name + "\" (\n  " + string.Join(",\n  ", defs) + "\n)";
            if (identity != null && identity.Seed != 1)
                sql += ";\nINSERT INTO sqlite_sequence (name, seq) VALUES ('" + t.Name + "', " + (identity.Seed - 1) + ")";
            return sql;
        }

        public static string CreateIndexSql(List<Tok> l)
        {
            int i = 1;
            bool unique = false;
            while (!l[i].Is("INDEX")) { if (l[i].Is("UNIQUE")) unique = true; i++; }
            i++;
            string name = l[i++].Text;
            i++; // ON
            string table = ReadName(l, ref i);
            var cols = new List<string>();
            int s = i;
            SkipParens(l, ref i);
            foreach (var part in TSql.SplitTop(l, s + 1, i - 1))
                cols.Add("\"" + part[0].Text + "\"" + (part.Count > 1 && part[1].Is("DESC") ? " DESC" : ""));
            // Only the column list is kept: anything after it, such as INCLUDE or a WHERE filter,
            // is left out, so a filtered unique index here covers every row; CLUSTERED and
            // NONCLUSTERED are dropped too.
            return "CREATE " + (unique ? "UNIQUE " : "") + "INDEX \"" + name + "\" ON \"" + table + "\" (" + string.Join(", ", cols) + ")";
        }

        internal static Procedure ParseProcedure(List<Tok> l)
        {
            int i = 2;
            var p = new Procedure { Name = ReadName(l, ref i) };
            bool paren = i < l.Count && l[i].IsSym("(");
            if (paren) i++;
            while (i < l.Count && l[i].Kind == TokKind.Variable)
            {
                string name = l[i++].Text;
                if (l[i].Is("AS")) i++;
                var type = SqlType.Read(l, ref i);
                List<Tok> def = null;
                bool output = false;
                if (i < l.Count && l[i].IsSym("="))
                {
                    i++;
                    int s = i;
                    if (l[i].IsSym("-")) i++;
                    i++;
                    def = l.GetRange(s, i - s);
                }
                while (i < l.Count && (l[i].Is("OUTPUT") || l[i].Is("OUT") || l[i].Is("READONLY"))) { output |= !l[i].Is("READONLY"); i++; }
                p.Params.Add((name, type, output, def));
                if (i < l.Count && l[i].IsSym(",")) i++;
            }
            if (paren && l[i].IsSym(")")) i++;
            while (i < l.Count && !l[i].Is("AS")) i++;   // WITH RECOMPILE, ...
            i++;
            p.Body = l.GetRange(i, l.Count - i);
            return p;
        }
    }
}
