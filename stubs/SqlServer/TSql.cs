// Stand-in for Microsoft SQL Server: reads the T-SQL that the data layer sends, splits a batch into
// statements (IF / ELSE / BEGIN ... END included) and turns the T-SQL forms that the data layer uses
// into SQLite's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Tokenize turns a batch into Tok values, Parse groups them into a tree of Stmt (simple
    /// statements, IF with Then and Else, BEGIN ... END blocks), Translate rewrites a token list,
    /// and Join writes tokens back out as text. Where a statement ends is guessed from keywords,
    /// depth in parentheses and CASE ... END nesting, not from the full T-SQL grammar. So a
    /// statement that begins with a word outside StartsStatement, such as WHILE, is taken into the
    /// statement before it unless a semicolon separates them.
    /// </summary>
    enum TokKind { Word, QuotedName, String, Number, Variable, Symbol }

    sealed class Tok
    {
        public TokKind Kind;
        public string Text;          // as written (for a bracketed or quoted name: the bare name)
        public int Line;
        public Tok(TokKind kind, string text, int line) { Kind = kind; Text = text; Line = line; }
        public bool Is(string word) => (Kind == TokKind.Word) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsSym(string s) => Kind == TokKind.Symbol && Text == s;
        public bool IsName => Kind == TokKind.Word || Kind == TokKind.QuotedName;
        public string Sql()
        {
            switch (Kind)
            {
                case TokKind.QuotedName: return "\"" + Text.Replace("\"", "\"\"") + "\"";
                case TokKind.String: return "'" + Text.Replace("'", "''") + "'";
                default: return Text;
            }
        }
        public override string ToString() => Sql();
    }

    /// <summary>A T-SQL error that goes back to the client as an ERROR token.</summary>
    sealed class TSqlException : Exception
    {
        public int Number;
        public TSqlException(int number, string message) : base(message) { Number = number; }
    }

    static class TSql
    {
        public static List<Tok> Tokenize(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length, line = 1;
            while (i < n)
            {
                char c = sql[i];
                if (c == '\n') { line++; i++; continue; }
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? n : end + 2;
                    line += sql.Substring(i, end - i).Count(ch => ch == '\n');
                    i = end;
                    continue;
                }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new TSqlException(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        if (sql[i] == '\n') line++;
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok(TokKind.String, sb.ToString(), line));
                    continue;
                }
                // A double-quoted text is always a name here, while SQL Server reads it as a
                // string when QUOTED_IDENTIFIER is OFF.
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    i++;
                    // With no closing mark the name takes the rest of the batch and no error is
                    // raised, where SQL Server rejects the batch.
                    while (i < n)
                    {
                        if (sql[i] == close)
                        {
                            if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    i++;
                    list.Add(new Tok(TokKind.QuotedName, sb.ToString(), line));
                    continue;
                }
                if (c == '@')
                {
                    int s = i;
                    i++;
                    if (i < n && sql[i] == '@') i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$' || sql[i] == '@')) i++;
                    list.Add(new Tok(TokKind.Variable, sql.Substring(s, i - s), line));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                    {
                        i += 2;
                        while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    }
                    else
                    {
                        while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                        if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                        {
                            i += 2;
                            while (i < n && char.IsDigit(sql[i])) i++;
                        }
                    }
                    list.Add(new Tok(TokKind.Number, sql.Substring(s, i - s), line));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int s = i;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Tok(TokKind.Word, sql.Substring(s, i - s), line));
                    continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : null;
                if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "!<" || two == "!>" || two == "||")
                {
                    list.Add(new Tok(TokKind.Symbol, two, line));
                    i += 2;
                    continue;
                }
                list.Add(new Tok(TokKind.Symbol, c.ToString(), line));
                i++;
            }
            return list;
        }

        public static string Join(IEnumerable<Tok> toks)
        {
            var sb = new StringBuilder();
            Tok prev = null;
            foreach (var t in toks)
            {
                if (prev != null && !(prev.IsSym("(") || t.IsSym(")") || t.IsSym(",") || prev.IsSym(".") || t.IsSym(".")
                    || (t.IsSym("(") && prev.Kind == TokKind.Word && !IsKeyword(prev.Text))))
                    sb.Append(' ');
                sb.Append(t.Sql());
                prev = t;
            }
            return sb.ToString();
        }

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT","FROM","WHERE","AND","OR","NOT","IN","EXISTS","ON","JOIN","INNER","LEFT","RIGHT","OUTER","FULL","CROSS",
            "INSERT","INTO","VALUES","UPDATE","SET","DELETE","AS","UNION","EXCEPT","INTERSECT","ALL","GROUP","ORDER","BY","HAVING",
            "DISTINCT","IS","NULL","LIKE","BETWEEN","CASE","WHEN","THEN","ELSE","END","IF","BEGIN","DECLARE","RETURN","TOP","WITH"
        };
        public static bool IsKeyword(string w) => Keywords.Contains(w);

        // ---------------------------------------------------------------- batch structure

        /// <summary>Splits a batch (or a procedure body) into statements.</summary>
        public static List<Stmt> Parse(List<Tok> toks)
        {
            int pos = 0;
            var list = new List<Stmt>();
            while (pos < toks.Count)
            {
                if (toks[pos].IsSym(";")) { pos++; continue; }
                list.Add(ParseStatement(toks, ref pos));
            }
            return list;
        }

        static Stmt ParseStatement(List<Tok> toks, ref int pos)
        {
            Tok first = toks[pos];
            if (first.Is("IF"))
            {
                pos++;
                int start = pos, depth = 0;
                while (pos < toks.Count)
                {
                    Tok t = toks[pos];
                    if (t.IsSym("(")) depth++;
                    else if (t.IsSym(")")) depth--;
                    else if (depth == 0 && pos > start && StartsStatement(t)) break;
                    pos++;
                }
                var stmt = new Stmt { Kind = StmtKind.If, Line = first.Line, Tokens = toks.GetRange(start, pos - start) };
                if (pos >= toks.Count) throw new TSqlException(102, "Incorrect syntax near the end of the IF statement.");
                stmt.Then = ParseStatement(toks, ref pos);
                while (pos < toks.Count && toks[pos].IsSym(";")) pos++;
                if (pos < toks.Count && toks[pos].Is("ELSE"))
                {
                    pos++;
                    stmt.Else = ParseStatement(toks, ref pos);
                }
                return stmt;
            }
            if (first.Is("BEGIN") && !(pos + 1 < toks.Count && (toks[pos + 1].Is("TRAN") || toks[pos + 1].Is("TRANSACTION"))))
            {
                pos++;
                var block = new Stmt { Kind = StmtKind.Block, Line = first.Line, Body = new List<Stmt>() };
                while (true)
                {
                    if (pos >= toks.Count) throw new TSqlException(102, "Incorrect syntax: BEGIN without END.");
                    if (toks[pos].IsSym(";")) { pos++; continue; }
                    if (toks[pos].Is("END")) { pos++; break; }
                    block.Body.Add(ParseStatement(toks, ref pos));
                }
                return block;
            }
            // a simple statement runs until ';', END / ELSE of the enclosing block, or the start of the next statement
            int s = pos, d = 0, caseDepth = 0;
            bool valuesDone = false, sawValues = false, sawSet = false;
            string kind = first.Kind == TokKind.Word ? first.Text.ToUpperInvariant() : "";
            pos++;
            while (pos < toks.Count)
            {
                Tok t = toks[pos];
                if (t.IsSym("(")) d++;
                else if (t.IsSym(")")) { d--; if (d == 0 && sawValues) valuesDone = true; }
                else if (d == 0)
                {
                    if (t.IsSym(";")) break;
                    if (t.Is("CASE")) caseDepth++;
                    else if (t.Is("END")) { if (caseDepth > 0) caseDepth--; else break; }
                    else if (t.Is("ELSE") && caseDepth == 0) break;
                    else if (t.Is("VALUES")) sawValues = true;
                    else if (caseDepth == 0 && StartsStatement(t))
                    {
                        Tok prev = toks[pos - 1];
                        bool cont = false;
                        if (t.Is("SELECT"))
                        {
                            if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS")) cont = true;
                            else if (kind == "INSERT" && !valuesDone) cont = true;
                            else if (kind == "CREATE" || kind == "ALTER") cont = true;
                        }
                        else if ((t.Is("UPDATE") || t.Is("DELETE")) && prev.Is("ON")) cont = true;
                        else if (t.Is("SET") && kind == "UPDATE" && !sawSet) { sawSet = true; cont = true; }
                        else if (kind == "CREATE" || kind == "ALTER") cont = !t.Is("CREATE") && !t.Is("ALTER") && !t.Is("INSERT");
                        if (!cont) break;
                    }
                }
                pos++;
            }
            return new Stmt { Kind = StmtKind.Simple, Line = first.Line, Tokens = toks.GetRange(s, pos - s) };
        }

        static bool StartsStatement(Tok t) =>
            t.Is("SELECT") || t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE") || t.Is("IF") || t.Is("BEGIN")
            || t.Is("DECLARE") || t.Is("SET") || t.Is("RETURN") || t.Is("CREATE") || t.Is("ALTER") || t.Is("DROP")
            || t.Is("COMMIT") || t.Is("ROLLBACK") || t.Is("EXEC") || t.Is("EXECUTE") || t.Is("PRINT");

        // ---------------------------------------------------------------- T-SQL -> SQLite

        /// <summary>
        /// Turns the T-SQL forms that the data layer's SQL uses into SQLite's: bracketed names,
        /// @@IDENTITY, SCOPE_IDENTITY(), IDENT_CURRENT('t'), ISNULL, GETDATE(), table hints
        /// WITH (TABLOCKX), + between strings, a number run into a keyword (0AND), the nested
        /// join form "A JOIN B JOIN C ON x ON y", and [sysobjects].
        /// </summary>
        public static List<Tok> Translate(List<Tok> src)
        {
            var o = new List<Tok>(src.Count + 8);
            for (int i = 0; i < src.Count; i++)
            {
                Tok t = src[i];
                int line = t.Line;
                if (t.Kind == TokKind.Variable && (t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)))
                {
                    // @@IDENTITY and SCOPE_IDENTITY() below both become last_insert_rowid().
                    // SQLite's value leaves out rows that triggers inserted once those triggers
                    // end, and it is 0 rather than NULL when the connection has inserted nothing.
                    // SQL Server's @@IDENTITY does count rows inserted by triggers.
                    o.Add(W("last_insert_rowid", line)); o.Add(S("(", line)); o.Add(S(")", line));
                    continue;
                }
                if (t.Is("SCOPE_IDENTITY") && Next(src, i, 1, "(") && Next(src, i, 2, ")"))
                {
                    o.Add(W("last_insert_rowid", line)); o.Add(S("(", line)); o.Add(S(")", line));
                    i += 2;
                    continue;
                }
                if (t.Is("IDENT_CURRENT") && Next(src, i, 1, "(") && i + 3 < src.Count && src[i + 2].Kind == TokKind.String && src[i + 3].IsSym(")"))
                {
                    string table = src[i + 2].Text;
                    if (table.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) table = table.Substring(4);
                    o.AddRange(Tokenize("(SELECT seq FROM sqlite_sequence WHERE name = '" + table.Trim('[', ']').Replace("'", "''") + "' COLLATE NOCASE)"));
                    i += 3;
                    continue;
                }
                if (t.Is("ISNULL") && Next(src, i, 1, "("))
                {
                    o.Add(W("IFNULL", line));
                    continue;
                }
                if (t.Is("GETDATE") && Next(src, i, 1, "(") && Next(src, i, 2, ")"))
                {
                    // GETDATE() becomes local time as text in the form YYYY-MM-DD HH:MM:SS.SSS,
                    // not a datetime value as in SQL Server, so comparisons and arithmetic on it
                    // work on text.
                    o.AddRange(Tokenize("strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')"));
                    i += 2;
                    continue;
                }
                // Listed table hints are removed with their parentheses, so no lock they ask for
                // is taken, while SQL Server applies them.
                if (t.Is("WITH") && Next(src, i, 1, "(") && i + 2 < src.Count && IsTableHint(src[i + 2]))
                {
                    int j = i + 2;
                    while (j < src.Count && !src[j].IsSym(")")) j++;
                    i = j;
                    continue;
                }
                // + becomes || only when one side is a string literal or a CAST/CONVERT to a
                // character type. Two string columns keep +, which SQLite adds as numbers while
                // SQL Server concatenates them. '1' + 2 gives '12' here but 3 in SQL Server, which
                // converts the string to int.
                if (t.IsSym("+") && (IsStringOperand(src, i - 1, true) || IsStringOperand(src, i + 1, false)))
                {
                    o.Add(S("||", line));
                    continue;
                }
                // Only the dbo schema prefix is dropped, and any other schema is kept as written.
                if (t.IsName && (t.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)) && Next(src, i, 1, "."))
                {
                    i++;
                    continue;
                }
                if (t.Kind == TokKind.QuotedName && t.Text.Equals("sysobjects", StringComparison.OrdinalIgnoreCase))
                {
                    o.Add(W("sysobjects", line));
                    continue;
                }
                o.Add(t);
            }
            return NestJoins(o);
        }

        static Tok W(string s, int line) => new Tok(TokKind.Word, s, line);
        static Tok S(string s, int line) => new Tok(TokKind.Symbol, s, line);
        static bool Next(List<Tok> l, int i, int k, string sym) => i + k < l.Count && l[i + k].IsSym(sym);

        static bool IsTableHint(Tok t) =>
            t.Is("TABLOCKX") || t.Is("TABLOCK") || t.Is("NOLOCK") || t.Is("UPDLOCK") || t.Is("ROWLOCK") || t.Is("HOLDLOCK") || t.Is("READPAST") || t.Is("XLOCK");

        /// <summary>Is the operand that ends (before) or starts (after) at <paramref name="i"/> a character string?</summary>
        static bool IsStringOperand(List<Tok> l, int i, bool before)
        {
            if (i < 0 || i >= l.Count) return false;
            if (l[i].Kind == TokKind.String) return true;
            if (before && l[i].IsSym(")"))
            {
                int depth = 0, j = i;
                for (; j >= 0; j--)
                {
                    if (l[j].IsSym(")")) depth++;
                    else if (l[j].IsSym("(") && --depth == 0) break;
                }
                return j > 0 && (l[j - 1].Is("CAST") || l[j - 1].Is("CONVERT")) && IsCharCast(l, j);
            }
            if (!before && (l[i].Is("CAST") || l[i].Is("CONVERT")) && Next(l, i, 1, "(")) return IsCharCast(l, i + 1);
            return false;
        }

        static bool IsCharCast(List<Tok> l, int open)
        {
            int depth = 0;
            for (int j = open; j < l.Count; j++)
            {
                if (l[j].IsSym("(")) depth++;
                else if (l[j].IsSym(")")) { if (--depth == 0) return false; }
                else if (depth == 1 && (l[j].Is("AS") || (l[j].IsSym(",") && l[open - 1].Is("CONVERT"))))
                {
                    Tok ty = l[j].Is("AS") ? l[j + 1] : l[open + 1];
                    return IsCharType(ty.Text);
                }
                if (l[open - 1].Is("CONVERT") && j == open + 1) return IsCharType(l[j].Text);
            }
            return false;
        }

        public static bool IsCharType(string t)
        {
            t = t.ToLowerInvariant();
            return t == "varchar" || t == "nvarchar" || t == "char" || t == "nchar" || t == "text" || t == "ntext";
        }

        /// <summary>"A JOIN B JOIN C ON x ON y" (T-SQL's nested join) becomes "A JOIN (B JOIN C ON x) ON y".</summary>
        static List<Tok> NestJoins(List<Tok> l)
        {
            var open = new List<int>();     // per nesting: depth in parentheses at which it was opened
            var innerOn = new List<bool>();
            var o = new List<Tok>(l.Count + 4);
            int depth = 0;
            for (int i = 0; i < l.Count; i++)
            {
                Tok t = l[i];
                if (t.IsSym("(")) depth++;
                if (t.IsSym(")")) depth--;
                if (t.Is("ON") && open.Count > 0 && open[open.Count - 1] == depth)
                {
                    int k = open.Count - 1;
                    if (innerOn[k])
                    {
                        o.Add(S(")", t.Line));
                        open.RemoveAt(k);
                        innerOn.RemoveAt(k);
                    }
                    else innerOn[k] = true;
                }
                o.Add(t);
                if (t.Is("JOIN"))
                {
                    // the joined table [AS alias], then: another JOIN keyword means a nested join
                    int j = i + 1;
                    if (j < l.Count && l[j].IsName)
                    {
                        j++;
                        if (j < l.Count && l[j].IsSym(".")) j += 2;
                        if (j < l.Count && l[j].Is("AS")) j++;
                        if (j < l.Count && l[j].IsName && !IsJoinWord(l[j]) && !l[j].Is("ON") && !l[j].Is("WHERE")) j++;
                        if (j < l.Count && IsJoinWord(l[j]) && !l[j].Is("CROSS"))
                        {
                            o.Add(S("(", t.Line));
                            open.Add(depth);
                            innerOn.Add(false);
                        }
                    }
                }
            }
            return o;
        }

        static bool IsJoinWord(Tok t) => t.Is("JOIN") || t.Is("INNER") || t.Is("LEFT") || t.Is("RIGHT") || t.Is("FULL") || t.Is("CROSS");

        /// <summary>Splits the tokens at top-level commas between <paramref name="from"/> and <paramref name="to"/>.</summary>
        public static List<List<Tok>> SplitTop(List<Tok> l, int from, int to)
        {
            var parts = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0, caseDepth = 0;
            for (int i = from; i < to; i++)
            {
                Tok t = l[i];
                if (t.IsSym("(")) depth++;
                else if (t.IsSym(")")) depth--;
                else if (t.Is("CASE")) caseDepth++;
                else if (t.Is("END") && caseDepth > 0) caseDepth--;
                if (depth == 0 && caseDepth == 0 && t.IsSym(","))
                {
                    parts.Add(cur);
                    cur = new List<Tok>();
                    continue;
                }
                cur.Add(t);
            }
            parts.Add(cur);
            return parts;
        }

        /// <summary>Index of the first top-level occurrence of one of the words, from <paramref name="from"/>, or l.Count.</summary>
        public static int FindTop(List<Tok> l, int from, params string[] words)
        {
            int depth = 0;
            for (int i = from; i < l.Count; i++)
            {
                if (l[i].IsSym("(")) depth++;
                else if (l[i].IsSym(")")) depth--;
                else if (depth == 0 && words.Any(w => l[i].Is(w))) return i;
            }
            return l.Count;
        }
    }

    enum StmtKind { Simple, If, Block }

    sealed class Stmt
    {
        public StmtKind Kind;
        public int Line;
        public List<Tok> Tokens;     // simple statement, or the condition of IF
        public Stmt Then, Else;      // IF
        public List<Stmt> Body;      // BEGIN ... END
    }
}
