using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{
    /// <summary>
    /// The VersionCompare is class for comparing version numbers.
    /// </summary>
    public class VersionCompare : IComparer<String>
    {
        private static readonly char PIRIOD = '.';

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <remarks>
        /// As this class is a common definition, this constructor does NOT do more.
        /// </remarks>
        public VersionCompare()
        {
        }

        #endregion

        #region IComparer<String> メンバ

        /// <summary>
        /// It is a method for comparing version numbers.
        /// </summary>
        /// <param name="x">version number</param>
        /// <param name="y">version number</param>
        /// <returns>
        /// If the x and the y are equal, this method returns 0.
        /// If the x is greater than the y, this method returns an integer greater than 0.
        /// If the x is less than the y, this method returns an integer less than 0.
        /// </returns>
        public int Compare(string x, string y)
        {
            int ret = 0;
            if (string.IsNullOrEmpty(x) && string.IsNullOrEmpty(y))
            {
                ret = 0;
            }
            else if (string.IsNullOrEmpty(x))
            {
                ret = -1;
            }
            else if (string.IsNullOrEmpty(y))
            {
                ret = 1;
            }
            else
            {
                // Each dot-separated part is compared in order; parts that both parse as integers
                // compare by number, so "1.10" is greater than "1.9".
                string[] vx = x.Split(PIRIOD);
                string[] vy = y.Split(PIRIOD);
                int loopCount = vx.Length;
                if (vx.Length > vy.Length)
                {
                    loopCount = vy.Length;
                }
                for (int i = 0; i < loopCount; i++)
                {
                    string chx = vx[i];
                    string chy = vy[i];
                    int vxInt = 0;
                    int vyInt = 0;
                    if ((int.TryParse(chx, out vxInt)) &&
                        (int.TryParse(chy, out vyInt)))
                    {
                        if (vxInt > vyInt)
                        {
                            ret = 1;
                            break;
                        }
                        else if (vxInt < vyInt)
                        {
                            ret = -1;
                            break;
                        }
                    }
                    else
                    {
                        // If either part is not an integer, the two parts are compared as
                        // culture-sensitive strings, so "1.a" against "1.2" depends on text order.
                        ret = string.Compare(chx, chy);
                        if (ret != 0)
                        {
                            break;
                        }
                    }
                }
                // When the shared parts are equal the longer version is greater, so "1.0" is less
                // than "1.0.0".
                if (ret == 0)
                {
                    if (vx.Length > vy.Length)
                    {
                        ret = 1;
                    }
                    else if (vx.Length < vy.Length)
                    {
                        ret = -1;
                    }
                }
            }
            return ret;
        }

        #endregion
    }
}
