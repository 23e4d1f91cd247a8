using System;
using System.Collections;
using System.IO;

namespace FileCollector
{
    /// <summary>
    /// Orders the items of a folder as a file manager lists them: folders before files, each
    /// group by name, ignoring case.
    /// </summary>
    public class FolderItemComparer : IComparer
    {
        public int Compare(object X, object Y)
        {
            bool XIsDir = X is DirectoryInfo;
            bool YIsDir = Y is DirectoryInfo;
            if(XIsDir!=YIsDir)
                return XIsDir ? -1 : 1;
            return String.Compare(((FileSystemInfo)X).Name, ((FileSystemInfo)Y).Name, true);
        }
    }
}
