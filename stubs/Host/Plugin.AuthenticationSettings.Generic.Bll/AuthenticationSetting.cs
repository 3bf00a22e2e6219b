// Stand-in for Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Bll.AuthenticationSetting<T>
// of the console (host): keeps one authentication information object per table (AuthInfoTableName), type,
// user and target. Here each object is a binary-serialized file in the folder named by the appSettings
// key "AuthInfoFolder" (relative to the application base), shared by the console's processes.
using System;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model;
using Selnevel.ManagementConsole.StandIn;

namespace Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Bll
{
    public partial class AuthenticationSetting<T> where T : class, ISerializableAuthenticationInformation, new()
    {
        private static readonly object s_lock = new object();

        /// <summary>The information stored for the user and target, or null when none is stored.</summary>
        public T GetAuthInfo(long i_userId, long i_targetId)
        {
            T probe = new T();
            string path = PathOf(probe.AuthInfoTableName, probe.ImpersonateUserForGet(i_userId), i_targetId);
            lock (s_lock)
            {
                if (!File.Exists(path))
                {
                    return null;
                }
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    return (T)new BinaryFormatter().Deserialize(fs);
                }
            }
        }

        /// <summary>Stores the information (adds or replaces it) under its table, user and target.</summary>
        public void SetAuthInfo(T i_authInfo)
        {
            string path = PathOf(i_authInfo.AuthInfoTableName, i_authInfo.ImpersonateUserForSet(i_authInfo.UserId), i_authInfo.TargetId);
            StoreFile.Replace(path, temp =>
            {
                using (FileStream fs = new FileStream(temp, FileMode.Create, FileAccess.Write))
                {
                    new BinaryFormatter().Serialize(fs, i_authInfo);
                }
            });
        }

        private static string PathOf(string i_table, long i_userId, long i_targetId)
        {
            string folder = ConfigurationManager.AppSettings["AuthInfoFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                throw new ConfigurationErrorsException("appSettings key AuthInfoFolder is not set.");
            }
            folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            Directory.CreateDirectory(folder);
            // Kinds of information that share a table (the plug-in's SMS and NTLM settings) are kept apart by their type.
            return Path.Combine(folder, i_table + "_" + typeof(T).Name + "_" + i_userId.ToString() + "_" + i_targetId.ToString() + ".bin");
        }
    }
}
