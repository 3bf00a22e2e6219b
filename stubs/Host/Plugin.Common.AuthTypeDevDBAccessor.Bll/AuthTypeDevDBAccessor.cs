// Stand-in for Selnevel.ManagementConsole.Plugin.Common.AuthTypeDevDBAccessor.Bll.AuthTypeDevDBAccessor of
// the console (host): the authentication type in use per device, user and kind of authentication.
// Here the pairs are kept as lines "deviceId,userId,kind,type" in the file named by the appSettings
// key "AuthTypeDevFile" (relative to the application base), shared by the console's processes.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Selnevel.ManagementConsole.StandIn;

namespace Selnevel.ManagementConsole.Plugin.Common.AuthTypeDevDBAccessor.Bll
{
    public partial class AuthTypeDevDBAccessor
    {
        private static readonly object s_lock = new object();

        /// <summary>The authentication type set for the device, user and kind; 0 when none is set.</summary>
        public int GetAuthType(long i_deviceId, long i_userId, int i_authKind)
        {
            lock (s_lock)
            {
                foreach (long[] row in Read())
                {
                    if (row[0] == i_deviceId && row[1] == i_userId && row[2] == i_authKind)
                    {
                        return (int)row[3];
                    }
                }
                return 0;
            }
        }

        /// <summary>Sets the authentication type of the device, user and kind (adds or replaces it).</summary>
        public void MergeAuthType(long i_deviceId, long i_userId, int i_authKind, int i_authType)
        {
            StoreFile.Locked(FilePath(), () =>
            {
                List<string> lines = new List<string>();
                foreach (long[] row in Read())
                {
                    if (!(row[0] == i_deviceId && row[1] == i_userId && row[2] == i_authKind))
                    {
                        lines.Add(string.Join(",", row));
                    }
                }
                lines.Add(string.Join(",", new long[] { i_deviceId, i_userId, i_authKind, i_authType }));
                StoreFile.Replace(FilePath(), path => File.WriteAllLines(path, lines.ToArray()));
            });
        }

        private static List<long[]> Read()
        {
            List<long[]> rows = new List<long[]>();
            string path = FilePath();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split(',');
                    if (parts.Length == 4)
                    {
                        rows.Add(new long[] { long.Parse(parts[0]), long.Parse(parts[1]), long.Parse(parts[2]), long.Parse(parts[3]) });
                    }
                }
            }
            return rows;
        }

        private static string FilePath()
        {
            string file = ConfigurationManager.AppSettings["AuthTypeDevFile"];
            if (string.IsNullOrEmpty(file))
            {
                throw new ConfigurationErrorsException("appSettings key AuthTypeDevFile is not set.");
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }
    }
}
