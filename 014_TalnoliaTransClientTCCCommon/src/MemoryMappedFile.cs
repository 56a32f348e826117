using System;
using System.IO;

namespace Talnolia.TransClient
{
    /// <summary>
    /// A window handle shared under a name between the programs of one user: TCC writes the handle
    /// of its main window ("TCCMain"), the wizard reads it to bring that window forward. The handle
    /// is kept in a small file named after the share in the temporary folder.
    /// </summary>
    public class MemoryMappedFile
    {
        private string _Name;

        public MemoryMappedFile(string pName)
        {
            _Name = pName;
        }

        private static string _GetPath(string pName)
        {
            return Path.Combine(Path.GetTempPath(), "Talnolia." + pName + ".handle");
        }

        public void WriteHandle(IntPtr pHandle)
        {
            File.WriteAllText(_GetPath(_Name), pHandle.ToInt64().ToString());
        }

        /// <summary>
        /// Returns the handle last written under pName, or IntPtr.Zero when none was written.
        /// </summary>
        public static IntPtr ReadHandle(string pName)
        {
            string strPath = _GetPath(pName);
            if (!File.Exists(strPath))
            {
                return IntPtr.Zero;
            }
            return new IntPtr(Convert.ToInt64(File.ReadAllText(strPath)));
        }
    }
}
