using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace ShellPathNameConvert
{
    /// <summary>
    /// Converts a path to its short (8.3) form through kernel32.
    /// </summary>
    public static class Convert
    {
        #region Dll Imports
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetShortPathName(string longPath, StringBuilder shortPath, int bufferSize);
        #endregion
        #region Public Methods

        /// <summary>
        /// The path must exist. Throws Win32Exception when the system cannot convert it.
        /// </summary>
        public static string ToShortPathName(string longPath)
        {
            StringBuilder shortPath = new StringBuilder(260);
            int length = GetShortPathName(longPath, shortPath, shortPath.Capacity);
            if (length > shortPath.Capacity)
            {
                // The buffer was too small; length is the size it needs.
                shortPath.Capacity = length;
                length = GetShortPathName(longPath, shortPath, shortPath.Capacity);
            }
            if (length == 0)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            return shortPath.ToString();
        }
        #endregion
    }
}
