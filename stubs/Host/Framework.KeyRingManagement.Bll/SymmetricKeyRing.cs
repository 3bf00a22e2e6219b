// Stand-in for Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll.SymmetricKeyRing of the
// console (host): keeps symmetric keys under integer ids in a key file, so that data encrypted in
// one process (web) can be decrypted in another (worker). The file is the appSetting
// "KeyRingFile" (default: KeyRing.xml in the application base folder). It holds a master key and
// each key wrapped (AES-encrypted) with the master key:
//   <KeyRing master="base64"><Key id="1" algorithm="Rijndael256-cbc" iv="base64">base64</Key></KeyRing>
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Xml;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Model;
using Selnevel.ManagementConsole.StandIn;

namespace Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll
{
    public partial class SymmetricKeyRing
    {
        private static readonly object s_lock = new object();

        /// <summary>Adds a key to the ring and returns its id.</summary>
        public int Add(SymmetricKey key)
        {
            using (FileLock fileLock = new FileLock())
            {
                XmlDocument doc = Load(true);
                SymmetricKey master = Master(doc);
                int id = 0;
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("Key"))
                {
                    id = Math.Max(id, int.Parse(e.GetAttribute("id"), CultureInfo.InvariantCulture));
                }
                id++;
                SymmetricEncryptedData wrapped = master.Encrypt(key.KeyBytes);
                XmlElement node = doc.CreateElement("Key");
                node.SetAttribute("id", id.ToString(CultureInfo.InvariantCulture));
                node.SetAttribute("algorithm", key.Algorithm);
                node.SetAttribute("iv", Convert.ToBase64String(wrapped.InitialVector));
                node.InnerText = Convert.ToBase64String(wrapped.Data);
                doc.DocumentElement.AppendChild(node);
                Save(doc);
                return id;
            }
        }

        /// <summary>The key with the id, or null when the ring has no such key.</summary>
        public SymmetricKey Get(int keyId)
        {
            using (FileLock fileLock = new FileLock())
            {
                XmlDocument doc = Load(false);
                if (doc == null)
                {
                    return null;
                }
                XmlElement node = Find(doc, keyId);
                if (node == null)
                {
                    return null;
                }
                byte[] key = Master(doc).Decrypt(new SymmetricEncryptedData(
                    Convert.FromBase64String(node.InnerText), Convert.FromBase64String(node.GetAttribute("iv"))));
                return new SymmetricKey(node.GetAttribute("algorithm"), key);
            }
        }

        /// <summary>Removes the key with the id (nothing when there is none).</summary>
        public void Remove(int keyId)
        {
            using (FileLock fileLock = new FileLock())
            {
                XmlDocument doc = Load(false);
                XmlElement node = doc == null ? null : Find(doc, keyId);
                if (node != null)
                {
                    doc.DocumentElement.RemoveChild(node);
                    Save(doc);
                }
            }
        }

        internal static void EnsureMasterKey()
        {
            using (FileLock fileLock = new FileLock())
            {
                XmlDocument doc = Load(true);
                if (doc.DocumentElement.GetAttribute("master").Length == 0)
                {
                    Master(doc);
                    Save(doc);
                }
            }
        }

        private static string FilePath
        {
            get
            {
                string path = ConfigurationManager.AppSettings["KeyRingFile"];
                if (string.IsNullOrEmpty(path))
                {
                    path = "KeyRing.xml";
                }
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }
        }

        private static XmlDocument Load(bool create)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(FilePath))
            {
                doc.Load(FilePath);
                return doc;
            }
            if (!create)
            {
                return null;
            }
            doc.AppendChild(doc.CreateElement("KeyRing"));
            return doc;
        }

        private static void Save(XmlDocument doc)
        {
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            StoreFile.Replace(FilePath, doc.Save);
        }

        private static SymmetricKey Master(XmlDocument doc)
        {
            string master = doc.DocumentElement.GetAttribute("master");
            if (master.Length == 0)
            {
                byte[] key = new byte[32];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(key);
                }
                doc.DocumentElement.SetAttribute("master", Convert.ToBase64String(key));
                return new SymmetricKey("Rijndael256-cbc", key);
            }
            return new SymmetricKey("Rijndael256-cbc", Convert.FromBase64String(master));
        }

        private static XmlElement Find(XmlDocument doc, int keyId)
        {
            return (XmlElement)doc.DocumentElement.SelectSingleNode(
                "Key[@id='" + keyId.ToString(CultureInfo.InvariantCulture) + "']");
        }

        /// <summary>Serialises use of the key file within the process.</summary>
        private sealed class FileLock : IDisposable
        {
            public FileLock()
            {
                Monitor.Enter(s_lock);
            }

            public void Dispose()
            {
                Monitor.Exit(s_lock);
            }
        }
    }
}
