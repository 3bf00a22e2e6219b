// Part of the console stand-in, not a console type. The console keeps its data in its database; the stand-in keeps
// it in files that the site, the worker (one thread per device) and the scheduler stand-in read and write at once.
// StoreFile gives those files what the database gives: one writer at a time, across threads (a monitor) and across
// processes (a record lock on "<file>.lock", which a process that ends releases), and no partial file: the whole
// content is written to a temporary file beside the store and then renamed over it, so a reader sees the old or
// the new content and a write that fails leaves the store as it was.
using System;
using System.IO;
using System.Threading;

namespace Selnevel.ManagementConsole.StandIn
{
    public static class StoreFile
    {
        private static readonly object s_lock = new object();

        /// <summary>Runs i_work while no other thread or process of the console works on the store i_path.</summary>
        public static void Locked(string i_path, Action i_work)
        {
            lock (s_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(i_path));
                using (FileStream lockFile = new FileStream(i_path + ".lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    for (int attempt = 0; ; attempt++)
                    {
                        try
                        {
                            lockFile.Lock(0, 1);
                            break;
                        }
                        catch (IOException) when (attempt < 1200)
                        {
                            Thread.Sleep(50);
                        }
                    }
                    try
                    {
                        i_work();
                    }
                    finally
                    {
                        lockFile.Unlock(0, 1);
                    }
                }
            }
        }

        /// <summary>Puts what i_write writes to the path it is given in the place of the store i_path.</summary>
        public static void Replace(string i_path, Action<string> i_write)
        {
            string temp = i_path + "." + Guid.NewGuid().ToString("N") + ".tmp";
            try
            {
                i_write(temp);
                if (File.Exists(i_path))
                {
                    File.Replace(temp, i_path, null);
                }
                else
                {
                    File.Move(temp, i_path);
                }
            }
            finally
            {
                File.Delete(temp);
            }
        }
    }
}
