// Stand-in for Microsoft SQL Server: one client connection. Answers PRELOGIN and LOGIN7, runs SQL
// batches (DDL too: CREATE TABLE / INDEX / PROCEDURE, DROP PROCEDURE), sp_executesql and the
// procedures on SQLite, and begins, commits and rolls back transactions for the transaction manager
// requests.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    sealed class Var
    {
        public TypeInfo Type;
        public object Value;
    }

    sealed class Session : IDisposable
    {
        readonly Stream stream;
        readonly Schema schema;
        readonly SqliteConnection db;
        int packetSize = 4096;
        bool inTran;
        static long tranCounter;
        long tranId;
        bool noCount;

        public Session(Stream stream, Schema schema, string dbPath)
        {
            this.stream = stream;
            this.schema = schema;
            db = Open(dbPath);
        }

        public static SqliteConnection Open(string dbPath)
        {
            var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dbPath, DefaultTimeout = 30, Pooling = false }.ToString());
            c.Open();
            // LIKE as T-SQL has it: [abc], [a-z], [^a] and [%] classes, case-insensitive
            c.CreateFunction("like", (string pattern, string value) => Like(pattern, value, null), true);
            c.CreateFunction("like", (string pattern, string value, string escape) => Like(pattern, value, escape), true);
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 30000;";
                cmd.ExecuteNonQuery();
            }
            return c;
        }

        static readonly System.Collections.Concurrent.ConcurrentDictionary<string, System.Text.RegularExpressions.Regex> likeCache =
            new System.Collections.Concurrent.ConcurrentDictionary<string, System.Text.RegularExpressions.Regex>();

        static bool? Like(string pattern, string value, string escape)
        {
            if (pattern == null || value == null) return null;
            var re = likeCache.GetOrAdd(escape + "\u0000" + pattern, _ =>
            {
                var sb = new StringBuilder("^");
                for (int i = 0; i < pattern.Length; i++)
                {
                    char ch = pattern[i];
                    if (escape != null && escape.Length == 1 && ch == escape[0] && i + 1 < pattern.Length)
                        sb.Append(System.Text.RegularExpressions.Regex.Escape(pattern[++i].ToString()));
                    else if (ch == '%') sb.Append(".*");
                    else if (ch == '_') sb.Append('.');
                    else if (ch == '[' && pattern.IndexOf(']', i + 2) > 0)
                    {
                        int end = pattern.IndexOf(']', i + 2);
                        string set = pattern.Substring(i + 1, end - i - 1);
                        sb.Append('[');
                        if (set.StartsWith("^")) { sb.Append('^'); set = set.Substring(1); }
                        foreach (char sc in set) sb.Append(sc == '-' ? "-" : System.Text.RegularExpressions.Regex.Escape(sc.ToString()).Replace("]", "\\]"));
                        sb.Append(']');
                        i = end;
                    }
                    else sb.Append(System.Text.RegularExpressions.Regex.Escape(ch.ToString()));
                }
                sb.Append('$');
                return new System.Text.RegularExpressions.Regex(sb.ToString(),
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
            });
            return re.IsMatch(value);
        }

        public void Dispose()
        {
            // Any open transaction is rolled back when the connection closes; SQL Server also
            // rolls back an open transaction when its session ends.
            try { if (inTran) Exec("ROLLBACK"); } catch { }
            db.Dispose();
        }

        void Exec(string sql)
        {
            using (var cmd = db.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        /// <summary>sp_rename of a table (a migration gives its new tables the old names).</summary>
        void RenameTable(string from, string to)
        {
            Exec("ALTER TABLE \"" + from + "\" RENAME TO \"" + to + "\"");
            lock (schema)
            {
                var table = schema.Tables[from];
                schema.Tables.Remove(from);
                table.Name = to;
                schema.Tables[to] = table;
            }
        }

        /// <summary>
        /// ALTER TABLE ... ADD after the schema script (a migration): SQLite adds no constraint to a table, so the
        /// table is made anew with the change and its rows are copied into it.
        /// </summary>
        void AlterTable(List<Tok> t)
        {
            int i = 2;
            string name = Schema.ReadName(t, ref i);
            Table table;
            string columns;
            lock (schema)
            {
                columns = schema.Tables.TryGetValue(name, out table) ? string.Join(", ", table.Columns.Select(c => "\"" + c.Name + "\"")) : "";
                schema.Alter(t);
                table.Name = name + "_altered";
                foreach (var part in Schema.CreateTableSql(table).Split(";\n")) Exec(part);
                table.Name = name;
            }
            Exec("INSERT INTO \"" + name + "_altered\" (" + columns + ") SELECT " + columns + " FROM \"" + name + "\"");
            Exec("DROP TABLE \"" + name + "\"");
            Exec("ALTER TABLE \"" + name + "_altered\" RENAME TO \"" + name + "\"");
        }

        // ================================================================ message loop

        readonly System.Collections.Concurrent.BlockingCollection<(byte Type, byte[] Msg, bool Reset)> queue =
            new System.Collections.Concurrent.BlockingCollection<(byte, byte[], bool)>();
        volatile SqliteCommand current;
        volatile bool cancelled;

        public void Run()
        {
            // a reader thread takes the messages in, so that an attention stops the statement that runs
            var reader = new PacketReader(stream);
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        byte[] m = reader.ReadMessage(out byte t);
                        if (m == null) break;
                        if (t == PacketType.Attention)
                        {
                            cancelled = true;
                            try { if (current != null) SQLitePCL.raw.sqlite3_interrupt(db.Handle); } catch { }
                        }
                        queue.Add((t, m, reader.ResetConnection));
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                finally { queue.CompleteAdding(); }
            }) { IsBackground = true };
            thread.Start();
            foreach (var (type, msg, reset) in queue.GetConsumingEnumerable())
            {
                var w = new TokenWriter();
                if (reset && type != PacketType.PreLogin && type != PacketType.Login7)
                {
                    if (inTran) { try { Exec("ROLLBACK"); } catch { } inTran = false; }
                    noCount = false;
                    w.EnvChangeBytes(18, new byte[0], new byte[0]);
                }
                switch (type)
                {
                    case PacketType.PreLogin: PreLogin(w); break;
                    case PacketType.Login7: Login(msg, w); break;
                    case PacketType.SqlBatch: Batch(msg, w); break;
                    case PacketType.Rpc: Rpc(msg, w); break;
                    case PacketType.TransactionManager: Transaction(msg, w); break;
                    case PacketType.Attention:
                        cancelled = false;
                        w.Done(0xFD, DoneStatus.Attention, 0, 0);
                        break;
                    default:
                        w.Error(4014, 20, "The packet type " + type + " is not supported.", 0);
                        w.Done(0xFD, DoneStatus.Error, 0, 0);
                        break;
                }
                TokenWriter.Send(stream, PacketType.Reply, w.Buf.ToArray(), packetSize);
            }
        }

        /// <summary>
        /// Encryption is answered with 2 (not supported), so the client starts no TLS handshake and
        /// the login travels in clear. SQL Server can offer TLS here.
        /// </summary>
        void PreLogin(TokenWriter w)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator
            var opts = new List<(byte, byte[])>
            {
                (0, new byte[] { 11, 0, 0x08, 0x34, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, new byte[0]),
                (4, new byte[] { 0 }),
            };
            int offset = opts.Count * 5 + 1;
            foreach (var (tok, data) in opts)
            {
                w.Byte(tok);
                w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte((byte)(data.Length >> 8)); w.Byte((byte)data.Length);
                offset += data.Length;
            }
            w.Byte(0xFF);
            foreach (var (_, data) in opts) w.Bytes(data);
        }

        void Login(byte[] msg, TokenWriter w)
        {
            // The user name and password in LOGIN7 are never read, so every login is acknowledged.
            // SQL Server checks the credentials and answers a bad login with error 18456.
            int requested = BitConverter.ToInt32(msg, 8);
            int dbOffset = BitConverter.ToUInt16(msg, 68), dbLength = BitConverter.ToUInt16(msg, 70);
            // The database named at login is only echoed back in the ENVCHANGE. Every connection
            // still works on the one SQLite file. SQL Server switches to that database, or fails
            // the login if it does not exist.
            string database = dbLength > 0 ? Encoding.Unicode.GetString(msg, dbOffset, dbLength * 2) : "master";
            w.EnvChange(1, database, "master");
            w.EnvChangeBytes(7, TypeInfo.DefaultCollation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            int size = requested >= 512 && requested <= 32767 ? requested : 4096;
            w.EnvChange(4, size.ToString(CultureInfo.InvariantCulture), "4096");
            // LOGINACK: SQL_TSQL, TDS 7.4, program name, version 11.0.2100
            string prog = "Microsoft SQL Server";
            w.Byte(0xAD);
            w.UShort(1 + 4 + 1 + 2 * prog.Length + 4);
            w.Byte(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.BVarChar(prog);
            w.Byte(11); w.Byte(0); w.Byte(0x08); w.Byte(0x34);
            w.Done(0xFD, DoneStatus.Final, 0, 0);
            packetSize = size;
        }

        static int SkipHeaders(byte[] msg)
        {
            if (msg.Length < 4) return 0;
            int total = BitConverter.ToInt32(msg, 0);
            return total >= 4 && total <= msg.Length && total < 1024 ? total : 0;
        }

        // ================================================================ transactions

        void Transaction(byte[] msg, TokenWriter w)
        {
            int p = SkipHeaders(msg);
            int request = BitConverter.ToUInt16(msg, p);
            try
            {
                switch (request)
                {
                    case 5: Begin(w); break;
                    case 7:
                        EndTran(w, true);
                        if (msg.Length > p + 2 && msg.Length > p + 3 + msg[p + 2] * 2 && (msg[p + 3 + msg[p + 2] * 2] & 1) != 0) Begin(w);
                        break;
                    case 8:
                        EndTran(w, false);
                        if (msg.Length > p + 2 && msg.Length > p + 3 + msg[p + 2] * 2 && (msg[p + 3 + msg[p + 2] * 2] & 1) != 0) Begin(w);
                        break;
                    case 9: break;   // save point: nothing is rolled back to it here
                    default: throw new TSqlException(3902, "The transaction manager request " + request + " is not supported.");
                }
                w.Done(0xFD, DoneStatus.Final, 0, 0);
            }
            catch (Exception e)
            {
                WriteError(w, e, 1);
                w.Done(0xFD, DoneStatus.Error, 0, 0);
            }
        }

        void Begin(TokenWriter w)
        {
            if (inTran) throw new TSqlException(3902, "A transaction is already open on this connection.");
            // BEGIN IMMEDIATE takes SQLite's write lock for the whole file at once. A second
            // connection's BEGIN therefore waits up to the busy timeout, while SQL Server only
            // locks the rows and pages a transaction touches.
            Exec("BEGIN IMMEDIATE");
            inTran = true;
            tranId = System.Threading.Interlocked.Increment(ref tranCounter);
            w?.EnvChangeBytes(8, BitConverter.GetBytes(tranId), new byte[0]);
        }

        void EndTran(TokenWriter w, bool commit)
        {
            if (!inTran)
                throw new TSqlException(commit ? 3902 : 3903, "The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0)   // SQLite may have ended it on an error already
                Exec(commit ? "COMMIT" : "ROLLBACK");
            inTran = false;
            w?.EnvChangeBytes((byte)(commit ? 9 : 10), new byte[0], BitConverter.GetBytes(tranId));
        }

        // ================================================================ batches and RPC

        sealed class Ctx
        {
            public TokenWriter W;
            public byte DoneToken = 0xFD;
            public Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
            public int? Return;
            public long LastDonePos = -1;
        }

        void Batch(byte[] msg, TokenWriter w)
        {
            int p = SkipHeaders(msg);
            string sql = Encoding.Unicode.GetString(msg, p, msg.Length - p);
            var ctx = new Ctx { W = w };
            bool ok = RunText(sql, ctx);
            FinishDone(ctx, ok, 0xFD);
        }

        /// <summary>Clears the MORE bit of the last DONE, or writes a final DONE if there was none.</summary>
        void FinishDone(Ctx ctx, bool ok, byte token)
        {
            var buf = ctx.W.Buf;
            if (ok && ctx.LastDonePos >= 0 && ctx.LastDonePos == buf.Length - 13 && buf.GetBuffer()[ctx.LastDonePos] == token)
                buf.GetBuffer()[ctx.LastDonePos + 1] &= unchecked((byte)~DoneStatus.More);
            else if (ok)
                ctx.W.Done(token, DoneStatus.Final, 0, 0);
            else
                ctx.W.Done(token, DoneStatus.Error, 0, 0);
        }

        bool RunText(string sql, Ctx ctx)
        {
            try
            {
                var toks = TSql.Tokenize(sql);
                if (Schema.IsCreateProcedure(toks))
                {
                    CreateProcedure(toks, ctx);
                    return true;
                }
                if (toks.Count > 1 && toks[0].Is("ALTER") && (toks[1].Is("PROCEDURE") || toks[1].Is("PROC")))
                {
                    // a procedure changed by a script run later (a migration)
                    var p = Schema.ParseProcedure(toks);
                    lock (schema) schema.Procedures[p.Name] = p;
                    Done(ctx, Cmd.Other, 0, false);
                    return true;
                }
                var stmts = TSql.Parse(toks);
                foreach (var st in stmts)
                {
                    Run(st, ctx);
                    if (ctx.Return.HasValue) break;
                }
                return true;
            }
            catch (Exception e)
            {
                // The first failing statement ends the whole batch here. In SQL Server most
                // severity 16 errors, such as 2627 or 547, end only that statement, and the batch
                // goes on unless XACT_ABORT is on.
                WriteError(ctx.W, e, CurrentLine);
                return false;
            }
        }

        int CurrentLine = 1;

        /// <summary>Runs statements of the schema script; returns the error, if any.</summary>
        public string RunScript(List<Tok> toks)
        {
            var ctx = new Ctx { W = new TokenWriter() };
            try
            {
                foreach (var st in TSql.Parse(toks)) Run(st, ctx);
                return null;
            }
            catch (Exception e)
            {
                return "line " + CurrentLine + ": " + e.Message;
            }
        }

        void WriteError(TokenWriter w, Exception e, int line)
        {
            int number = 50000;
            string message = e.Message;
            if (e is TSqlException te) number = te.Number;
            else if (e is SqliteException se)
            {
                message = se.Message.Replace("SQLite Error " + se.SqliteErrorCode + ": ", "");
                if (message.StartsWith("'") && message.EndsWith("'.")) message = message.Substring(1, message.Length - 3);
                if (se.SqliteExtendedErrorCode == 1555 || se.SqliteExtendedErrorCode == 2067) number = 2627;       // PRIMARY KEY / UNIQUE
                else if (se.SqliteExtendedErrorCode == 787) number = 547;                                          // FOREIGN KEY
                else if (se.SqliteExtendedErrorCode == 1299) number = 515;                                         // NOT NULL
                else if (se.SqliteExtendedErrorCode == 275 && message.Contains("length("))
                {
                    number = 8152;
                    message = "String or binary data would be truncated.";
                }
                else if (message.Contains("no such table")) number = 208;
                else if (message.Contains("no such column")) number = 207;
                else if (message.Contains("syntax error")) number = 102;
            }
            else if (e is FormatException || e is InvalidCastException || e is OverflowException) number = 245;
            else Console.Error.WriteLine(e);
            w.Error(number, 16, message, line);
        }

        void Rpc(byte[] msg, TokenWriter w)
        {
            var r = new BinaryReader(new MemoryStream(msg), Encoding.Unicode);
            r.BaseStream.Position = SkipHeaders(msg);
            int nameLen = r.ReadUInt16();
            string proc;
            if (nameLen == 0xFFFF)
            {
                int id = r.ReadUInt16();
                // Only procedure id 10 is mapped. Other well-known ids, such as sp_prepare (11),
                // sp_execute (12) or sp_prepexec (13), become names like "#12" that CallProcedure
                // cannot find, so they fail with error 2812. SQL Server runs them.
                proc = id == 10 ? "sp_executesql" : "#" + id;
            }
            else proc = Encoding.Unicode.GetString(r.ReadBytes(nameLen * 2));
            r.ReadUInt16();   // option flags
            var ctx = new Ctx { W = w, DoneToken = 0xFF };
            bool savedNoCount = noCount;   // SET options made in a procedure end with it
            var args = new List<(string Name, bool Output, TypeInfo Type, object Value)>();
            bool ok;
            try
            {
                while (r.BaseStream.Position < msg.Length)
                {
                    byte b = msg[r.BaseStream.Position];
                    if (b == 0xFF || b == 0x80 || b == 0xFE) break;   // a second RPC in the request is not run
                    int nl = r.ReadByte();
                    string name = Encoding.Unicode.GetString(r.ReadBytes(nl * 2));
                    byte status = r.ReadByte();
                    var ti = TypeInfo.Read(r);
                    object v = ti.ReadValue(r);
                    args.Add((name, (status & 1) != 0, ti, v));
                }
                ok = proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || proc.Equals("sys.sp_executesql", StringComparison.OrdinalIgnoreCase)
                    ? ExecuteSql(args, ctx)
                    : CallProcedure(proc, args, ctx);
            }
            catch (Exception e)
            {
                WriteError(w, e, 1);
                ok = false;
            }
            noCount = savedNoCount;
            if (ok)
            {
                w.Byte(0x79);
                w.Int(ctx.Return ?? 0);
                for (int i = 0; i < args.Count; i++)
                {
                    if (!args[i].Output) continue;
                    var name = args[i].Name;
                    ctx.Vars.TryGetValue(name, out var v);
                    var ti = TypeInfo.Normalize(args[i].Type);
                    if (ti.IsPlp == false && (ti.Type == TypeInfo.NVARCHAR || ti.Type == TypeInfo.BIGVARCHR || ti.Type == TypeInfo.BIGVARBIN) && ti.MaxLen == 0)
                        ti.MaxLen = 8000;
                    w.Byte(0xAC);
                    w.UShort(i);
                    w.BVarChar(name);
                    w.Byte(1);
                    w.Int(0);
                    w.UShort(0);
                    ti.WriteInfo(w);
                    ti.WriteValue(w, v?.Value);
                }
                w.Done(0xFE, DoneStatus.Final, 0, 0);
            }
            else w.Done(0xFE, DoneStatus.Error, 0, 0);
        }

        bool ExecuteSql(List<(string Name, bool Output, TypeInfo Type, object Value)> args, Ctx ctx)
        {
            if (args.Count == 0) throw new TSqlException(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            string sql = args[0].Value as string ?? "";
            // The second argument, the parameter definition string, is never read. Each later
            // argument becomes a variable of the type the client sent. SQL Server declares the
            // variables from that string and rejects arguments that do not match it.
            for (int i = 2; i < args.Count; i++)
                ctx.Vars[args[i].Name] = new Var { Type = TypeInfo.Normalize(args[i].Type), Value = args[i].Value };
            return RunText(sql, ctx);
        }

        bool CallProcedure(string name, List<(string Name, bool Output, TypeInfo Type, object Value)> args, Ctx ctx)
        {
            string bare = name.Contains('.') ? name.Substring(name.LastIndexOf('.') + 1) : name;
            bare = bare.Trim('[', ']');
            if (!schema.Procedures.TryGetValue(bare, out var proc))
                throw new TSqlException(2812, "Could not find stored procedure '" + name + "'.");
            for (int i = 0; i < proc.Params.Count; i++)
            {
                var p = proc.Params[i];
                var ti = TypeInfo.FromSql(p.Type);
                int k = args.FindIndex(a => a.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (k < 0 && i < args.Count && args[i].Name == "") k = i;
                object v;
                if (k >= 0) v = args[k].Value;
                else if (p.Default != null) v = Eval(p.Default, ctx);
                else throw new TSqlException(201, "Procedure or function '" + proc.Name + "' expects parameter '" + p.Name + "', which was not supplied.");
                ctx.Vars[p.Name] = new Var { Type = ti, Value = Coerce(v, ti) };
            }
            foreach (var a in args)
                if (!ctx.Vars.ContainsKey(a.Name) && a.Name != "")
                    throw new TSqlException(8145, a.Name + " is not a parameter for procedure " + proc.Name + ".");
            try
            {
                foreach (var st in TSql.Parse(proc.Body))
                {
                    Run(st, ctx);
                    if (ctx.Return.HasValue) break;
                }
                return true;
            }
            catch (Exception e)
            {
                WriteError(ctx.W, e, CurrentLine);
                return false;
            }
        }

        // ================================================================ statements

        void Run(Stmt st, Ctx ctx)
        {
            CurrentLine = st.Line;
            switch (st.Kind)
            {
                case StmtKind.Block:
                    foreach (var s in st.Body)
                    {
                        Run(s, ctx);
                        if (ctx.Return.HasValue) return;
                    }
                    return;
                case StmtKind.If:
                    var cond = new List<Tok>();
                    cond.AddRange(TSql.Tokenize("SELECT CASE WHEN ("));
                    cond.AddRange(st.Tokens);
                    cond.AddRange(TSql.Tokenize(") THEN 1 ELSE 0 END"));
                    object v = Eval(cond, ctx, true);
                    if (TypeInfo.ToLong(v) != 0) Run(st.Then, ctx);
                    else if (st.Else != null) Run(st.Else, ctx);
                    return;
            }
            var t = st.Tokens;
            Tok f = t[0];
            if (f.Is("DECLARE")) { Declare(t, ctx); return; }
            if (f.Is("SET"))
            {
                if (t.Count > 2 && t[1].Kind == TokKind.Variable && t[2].IsSym("="))
                {
                    var target = Lookup(ctx, t[1].Text);
                    target.Value = Coerce(Eval(t.GetRange(3, t.Count - 3), ctx), target.Type);
                }
                else if (t.Count > 2 && t[1].Is("NOCOUNT")) noCount = t[2].Is("ON");
                return;   // SET options (ANSI_NULLS, IDENTITY_INSERT, ...) change nothing here
            }
            if (f.Is("RETURN"))
            {
                ctx.Return = t.Count > 1 ? (int)TypeInfo.ToLong(Eval(t.GetRange(1, t.Count - 1), ctx)) : 0;
                return;
            }
            // PRINT sends nothing back. SQL Server returns the printed text to the client as an
            // informational message.
            if (f.Is("PRINT")) return;
            // A second BEGIN TRAN while one is open throws 3902 here. In SQL Server, BEGIN
            // TRANSACTION nests and raises @@TRANCOUNT, and only the outermost COMMIT commits.
            if (f.Is("BEGIN") && t.Count > 1 && (t[1].Is("TRAN") || t[1].Is("TRANSACTION"))) { Begin(ctx.W); return; }
            if (f.Is("COMMIT")) { EndTran(ctx.W, true); return; }
            if (f.Is("ROLLBACK")) { EndTran(ctx.W, false); return; }
            if (f.Is("CREATE") && t.Count > 1 && t[1].Is("TABLE"))
            {
                var table = Schema.ParseCreateTable(t);
                lock (schema) schema.Tables[table.Name] = table;
                foreach (var part in Schema.CreateTableSql(table).Split(";\n"))
                    Exec(part);
                Done(ctx, Cmd.Other, 0, false);
                return;
            }
            if ((f.Is("ALTER") && t.Count > 1 && t[1].Is("TABLE")) || ((f.Is("EXEC") || f.Is("EXECUTE")) && t.Count > 4 && t[1].Is("sp_rename")))
            {
                if (f.Is("ALTER")) AlterTable(t);
                else RenameTable(t[2].Text, t[4].Text);
                Done(ctx, Cmd.Other, 0, false);
                return;
            }
            if (Schema.IsCreateIndex(t))
            {
                Exec(Schema.CreateIndexSql(t));
                Done(ctx, Cmd.Other, 0, false);
                return;
            }
            if (f.Is("DROP") && t.Count > 2 && (t[1].Is("PROCEDURE") || t[1].Is("PROC")))
            {
                DropProcedure(t, ctx);
                return;
            }
            if (f.Is("SELECT") && t.Count > 2 && t[1].Kind == TokKind.Variable && t[2].IsSym("="))
            {
                AssignSelect(t, ctx);
                return;
            }
            Query(t, ctx);
        }

        /// <summary>CREATE PROCEDURE: kept beside the schema script's procedures, run on RPC, listed in sysobjects (type 'P').</summary>
        void CreateProcedure(List<Tok> toks, Ctx ctx)
        {
            var proc = Schema.ParseProcedure(toks);
            lock (schema)
            {
                if (schema.Procedures.ContainsKey(proc.Name))
                    throw new TSqlException(2714, "There is already an object named '" + proc.Name + "' in the database.");
                schema.Procedures[proc.Name] = proc;
            }
            Exec("INSERT INTO sysprocedures (name) VALUES ('" + proc.Name + "')");
            Done(ctx, Cmd.Other, 0, false);
        }

        void DropProcedure(List<Tok> t, Ctx ctx)
        {
            int i = 2;
            string name = Schema.ReadName(t, ref i);
            lock (schema)
            {
                if (!schema.Procedures.Remove(name))
                    throw new TSqlException(3701, "Cannot drop the procedure '" + name + "', because it does not exist or you do not have permission.");
            }
            Exec("DELETE FROM sysprocedures WHERE name = '" + name + "'");
            Done(ctx, Cmd.Other, 0, false);
        }

        void Declare(List<Tok> t, Ctx ctx)
        {
            foreach (var part in TSql.SplitTop(t, 1, t.Count))
            {
                int i = 1;
                if (part[i].Is("AS")) i++;
                var ti = TypeInfo.FromSql(SqlType.Read(part, ref i));
                object v = null;
                if (i < part.Count && part[i].IsSym("=")) v = Coerce(Eval(part.GetRange(i + 1, part.Count - i - 1), ctx), ti);
                ctx.Vars[part[0].Text] = new Var { Type = ti, Value = v };
            }
        }

        Var Lookup(Ctx ctx, string name)
        {
            if (!ctx.Vars.TryGetValue(name, out var v))
                throw new TSqlException(137, "Must declare the scalar variable \"" + name + "\".");
            return v;
        }

        /// <summary>SELECT @a = x, @b = y FROM ...: the last row's values go to the variables.</summary>
        void AssignSelect(List<Tok> t, Ctx ctx)
        {
            int end = TSql.FindTop(t, 1, "FROM", "WHERE", "GROUP", "HAVING", "ORDER", "UNION", "EXCEPT", "INTERSECT");
            var targets = new List<Var>();
            var sel = new List<Tok> { t[0] };
            foreach (var item in TSql.SplitTop(t, 1, end))
            {
                if (item.Count < 3 || item[0].Kind != TokKind.Variable || !item[1].IsSym("="))
                    throw new TSqlException(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                targets.Add(Lookup(ctx, item[0].Text));
                if (sel.Count > 1) sel.Add(new Tok(TokKind.Symbol, ",", item[0].Line));
                sel.AddRange(item.Skip(2));
            }
            sel.AddRange(t.Skip(end));
            int rows = 0;
            using (var cmd = Command(TSql.Translate(sel), ctx))
            using (var rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    rows++;
                    for (int i = 0; i < targets.Count; i++)
                        targets[i].Value = Coerce(rdr.IsDBNull(i) ? null : rdr.GetValue(i), targets[i].Type);
                }
            }
            Done(ctx, Cmd.Select, rows, true);
        }

        object Eval(List<Tok> expr, Ctx ctx, bool isSelect = false)
        {
            var sel = isSelect ? expr : new List<Tok>(expr);
            if (!isSelect) sel.Insert(0, new Tok(TokKind.Word, "SELECT", expr.Count > 0 ? expr[0].Line : 1));
            using (var cmd = Command(TSql.Translate(sel), ctx))
            {
                var v = cmd.ExecuteScalar();
                return v is DBNull ? null : v;
            }
        }

        SqliteCommand Command(List<Tok> toks, Ctx ctx)
        {
            if (cancelled) throw new TSqlException(3621, "The statement has been terminated.");
            var cmd = db.CreateCommand();
            cmd.CommandText = TSql.Join(toks);
            current = cmd;
            foreach (var name in toks.Where(x => x.Kind == TokKind.Variable && !x.Text.StartsWith("@@")).Select(x => x.Text).Distinct())
            {
                var v = Lookup(ctx, name);
                cmd.Parameters.AddWithValue(name, ToSqlite(v.Value));
            }
            return cmd;
        }

        static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case DateTime dt: return dt.ToString(TypeInfo.DateFormat, CultureInfo.InvariantCulture);
                // Decimals are bound to SQLite as double, so digits beyond double precision are
                // lost. SQL Server keeps decimal values exact.
                case decimal m: return (double)m;
                case Guid g: return g.ToString().ToUpperInvariant();
                default: return v;
            }
        }

        /// <summary>A value from SQLite or from the client, held as a variable of the given type holds it.</summary>
        static object Coerce(object v, TypeInfo t)
        {
            if (v == null || v is DBNull) return null;
            if (t.IsInt) return TypeInfo.ToLong(v);
            if (t.Type == TypeInfo.BITN) return TypeInfo.ToLong(v) != 0;
            if (t.Type == TypeInfo.FLTN) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            if (t.Type == TypeInfo.DECIMALN) return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
            if (t.IsDate) return TypeInfo.ToDateTime(v);
            if (t.IsString) return TypeInfo.ToText(v);
            if (t.Type == TypeInfo.GUID) return v is Guid ? v : new Guid(v.ToString());
            return v;
        }

        void Done(Ctx ctx, ushort cmd, long rows, bool count)
        {
            ctx.LastDonePos = ctx.W.Buf.Length;
            ushort status = DoneStatus.More;
            if (count && !noCount) status |= DoneStatus.Count;
            ctx.W.Done(ctx.DoneToken, status, cmd, rows);
        }

        void Query(List<Tok> t, Ctx ctx)
        {
            var sql = TSql.Translate(t);
            ushort kind = t[0].Is("SELECT") ? Cmd.Select : t[0].Is("INSERT") ? Cmd.Insert : t[0].Is("UPDATE") ? Cmd.Update : t[0].Is("DELETE") ? Cmd.Delete : Cmd.Other;
            using (var cmd = Command(sql, ctx))
            using (var rdr = cmd.ExecuteReader())
            {
                if (rdr.FieldCount == 0)
                {
                    Done(ctx, kind, Math.Max(0, rdr.RecordsAffected), kind != Cmd.Other);
                    return;
                }
                var rows = new List<object[]>();
                while (rdr.Read())
                {
                    var row = new object[rdr.FieldCount];
                    rdr.GetValues(row);
                    rows.Add(row);
                }
                var cols = Describe(rdr, t, rows, ctx);
                var w = ctx.W;
                w.Byte(0x81);
                w.UShort(cols.Count);
                foreach (var (name, ti) in cols)
                {
                    w.Int(0);
                    // Every result column is flagged as nullable. SQL Server clears this flag for
                    // columns declared NOT NULL, so a client reading the metadata sees other
                    // nullability here.
                    w.UShort(0x0001 | 0x0008);  // nullable, updatable unknown
                    ti.WriteInfo(w);
                    w.BVarChar(name);
                }
                foreach (var row in rows)
                {
                    w.Byte(0xD1);
                    for (int i = 0; i < cols.Count; i++)
                    {
                        try { cols[i].Type.WriteValue(w, row[i]); }
                        catch (Exception e) when (!(e is TSqlException))
                        {
                            throw new TSqlException(245, "Conversion failed when converting the value '" + row[i] + "' of column '" + cols[i].Name + "' to data type " + cols[i].Type.DeclaredName + ".");
                        }
                    }
                }
                Done(ctx, Cmd.Select, rows.Count, true);
            }
        }

        /// <summary>
        /// Each result column's name and type: a column of a table has the type the schema script declares;
        /// an expression has the type SQL Server gives it (COUNT: int, MAX(col): col's type, CAST(x AS t): t,
        /// identity functions: numeric(38,0)), else the type its values need.
        /// </summary>
        List<(string Name, TypeInfo Type)> Describe(SqliteDataReader rdr, List<Tok> original, List<object[]> rows, Ctx ctx)
        {
            var result = new List<(string, TypeInfo)>();
            DataTable st = rdr.GetSchemaTable();
            List<List<Tok>> items = null;
            if (original[0].Is("SELECT"))
            {
                int s = 1;
                while (s < original.Count && (original[s].Is("DISTINCT") || original[s].Is("ALL"))) s++;
                int end = TSql.FindTop(original, s, "FROM", "WHERE", "GROUP", "HAVING", "ORDER", "UNION", "EXCEPT", "INTERSECT");
                items = TSql.SplitTop(original, s, end);
                if (items.Any(it => it.Count > 0 && it[it.Count - 1].IsSym("*"))) items = null;
            }
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                string name = rdr.GetName(i);
                string table = st.Rows[i]["BaseTableName"] as string;
                string column = st.Rows[i]["BaseColumnName"] as string;
                SqlType type = null;
                lock (schema) type = schema.ColumnType(table, column);
                var item = items != null && i < items.Count ? items[i] : null;
                if (type == null && item != null) type = ExpressionType(item);
                if (item != null && table == null && !HasAlias(item) && !(item.Count == 1 && item[0].IsName)) name = "";
                if (column != null && name.StartsWith(column + ":", StringComparison.Ordinal)) name = column;   // SQLite's "col:1" for a repeated name
                TypeInfo ti;
                if (type == null && item != null && item.Count == 1 && item[0].Kind == TokKind.Variable && ctx.Vars.TryGetValue(item[0].Text, out var var))
                {
                    ti = var.Type;
                    if (!ti.IsPlp && ti.MaxLen == 0 && (ti.IsString || ti.IsBinary)) ti = new TypeInfo { Type = ti.Type, MaxLen = 8000, Collation = ti.Collation };
                }
                else ti = TypeInfo.FromSql(type ?? ValueType(rows, i));
                result.Add((name, ti));
            }
            return result;
        }

        static bool HasAlias(List<Tok> item) =>
            item.Count >= 2 && item[item.Count - 1].IsName && (item[item.Count - 2].Is("AS") || !(item[item.Count - 2].IsSym(".") || item[item.Count - 2].IsSym("(")));

        SqlType ExpressionType(List<Tok> item)
        {
            if (item.Count == 0) return null;
            Tok f = item[0];
            if (f.Is("COUNT")) return new SqlType("int");
            if (f.Kind == TokKind.Variable && (f.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))) return new SqlType("numeric", 0, 38, 0);
            if (f.Is("SCOPE_IDENTITY") || f.Is("IDENT_CURRENT")) return new SqlType("numeric", 0, 38, 0);
            if (f.Is("GETDATE")) return new SqlType("datetime");
            if ((f.Is("CAST") || f.Is("CONVERT")) && item.Count > 2)
            {
                int i = f.Is("CAST") ? TSql.FindTop(item.GetRange(2, item.Count - 2), 0, "AS") + 3 : 2;
                if (i < item.Count) return SqlType.Read(item, ref i, 30);
            }
            if ((f.Is("MAX") || f.Is("MIN") || f.Is("SUM") || f.Is("ISNULL")) && item.Count > 2 && item[1].IsSym("("))
            {
                int i = 2;
                if (item[i].Is("DISTINCT")) i++;
                string col = item[i].Text;
                string tab = null;
                if (i + 2 < item.Count && item[i + 1].IsSym(".")) { tab = col; col = item[i + 2].Text; }
                lock (schema) return schema.ColumnType(tab, col) ?? schema.AnyColumnType(col);
            }
            return null;
        }

        static SqlType ValueType(List<object[]> rows, int i)
        {
            bool big = false, any = false;
            int maxLen = 0;
            Type kind = null;
            foreach (var r in rows)
            {
                var v = r[i];
                if (v == null || v is DBNull) continue;
                any = true;
                kind = kind ?? v.GetType();
                if (v is long l && (l < int.MinValue || l > int.MaxValue)) big = true;
                if (v is string s) maxLen = Math.Max(maxLen, s.Length);
                if (v is byte[] b) maxLen = Math.Max(maxLen, b.Length);
            }
            if (!any || kind == typeof(long)) return new SqlType(big ? "bigint" : "int");
            if (kind == typeof(double)) return new SqlType("float");
            if (kind == typeof(byte[])) return new SqlType("varbinary", maxLen > 8000 ? -1 : 8000);
            return new SqlType("nvarchar", maxLen > 4000 ? -1 : 4000);
        }
    }
}
