// Stand-in for Microsoft SQL Server: a small TDS server on 127.0.0.1 that the data layer's
// System.Data.SqlClient talks to; it keeps the data in SQLite and makes the database from the
// project's T-SQL schema scripts at start.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    sealed class Settings
    {
        public string Address { get; set; } = "127.0.0.1";
        /// <summary>
        /// The default port is 14330, whereas SQL Server listens on 1433 by default.
        /// </summary>
        public int Port { get; set; } = 14330;
        public string[] SchemaScript { get; set; }
        public string DatabaseFile { get; set; }
        /// <summary>
        /// By default the database file is deleted and made again from the scripts at each start,
        /// so rows written in an earlier run are gone; SQL Server keeps its databases across
        /// restarts.
        /// </summary>
        public bool RecreateOnStart { get; set; } = true;
    }

    static class Program
    {
        static int Main(string[] args)
        {
            string settingsPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "..", "settings.json");
            settingsPath = Path.GetFullPath(settingsPath);
            var settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(settingsPath),
                new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            string dir = Path.GetDirectoryName(settingsPath);
            string[] schemaPaths = settings.SchemaScript.Select(script => Path.GetFullPath(Path.Combine(dir, script))).ToArray();
            string dbPath = Path.GetFullPath(Path.Combine(dir, settings.DatabaseFile));

            Schema schema;
            try
            {
                schema = Schema.Load(schemaPaths);
                CreateDatabase(schema, dbPath, settings.RecreateOnStart);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("SQL Server stand-in: cannot make the database from " + string.Join(", ", schemaPaths) + ": " + e.Message);
                return 1;
            }

            var listener = new TcpListener(IPAddress.Parse(settings.Address), settings.Port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on " + settings.Address + ":" + settings.Port + ", database " + dbPath);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var thread = new Thread(() =>
                {
                    try
                    {
                        using (client)
                        using (var session = new Session(client.GetStream(), schema, dbPath))
                            session.Run();
                    }
                    catch (IOException) { }
                    catch (Exception e) { Console.Error.WriteLine(e); }
                }) { IsBackground = true };
                thread.Start();
            }
        }

        /// <summary>Makes the SQLite database: the schema's tables, indexes and views, then the script's other statements.</summary>
        static void CreateDatabase(Schema schema, string dbPath, bool recreate)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dbPath));
            if (!recreate && File.Exists(dbPath)) return;
            foreach (var f in new[] { dbPath, dbPath + "-wal", dbPath + "-shm", dbPath + "-journal" })
                if (File.Exists(f)) File.Delete(f);
            using (var db = Session.Open(dbPath))
            {
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA journal_mode = WAL";
                    cmd.ExecuteNonQuery();
                }
                using (var tx = db.BeginTransaction())
                {
                    foreach (var ddl in schema.Ddl)
                        foreach (var part in ddl.Split(";\n"))
                            using (var cmd = db.CreateCommand())
                            {
                                cmd.Transaction = tx;
                                cmd.CommandText = part;
                                try { cmd.ExecuteNonQuery(); }
                                catch (SqliteException e) { throw new Exception(e.Message + " in: " + part); }
                            }
                    using (var cmd = db.CreateCommand())
                    {
                        // the catalogue view that [sysobjects] reads come to, with the procedures (type 'P')
                        cmd.Transaction = tx;
                        // Procedures appear here by name only, and every sqlite_master entry is
                        // listed, SQLite's own sqlite_sequence too, with an index shown as type
                        // 'K', whereas SQL Server's sysobjects lists no plain index.
                        cmd.CommandText = "CREATE TABLE sysprocedures (name TEXT PRIMARY KEY COLLATE NOCASE);"
                            + "CREATE VIEW sysobjects AS SELECT name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' WHEN 'index' THEN 'K' ELSE 'TR' END AS type FROM sqlite_master"
                            + " UNION ALL SELECT name, 'P' FROM sysprocedures";
                        cmd.ExecuteNonQuery();
                        foreach (var name in schema.Procedures.Keys)
                        {
                            cmd.CommandText = "INSERT INTO sysprocedures (name) VALUES ($name)";
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("$name", name);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                }
            }
            // the script's own statements (rows it inserts) run as a client's batch would
            foreach (var batch in schema.Batches)
            {
                var ms = new MemoryStream();
                using (var session = new Session(ms, schema, dbPath))
                {
                    var err = session.RunScript(batch);
                    if (err != null) throw new Exception(err);
                }
            }
        }
    }
}
