// Stand-in for DalviRix.Extern.Shell32Tools, the maker's wrapper over the Windows shell, which
// can't be had on this host. It holds only the members FileCollector calls and does their work
// with System.IO: icons are a plain placeholder (the shell's icon renderer is not rebuilt), and a
// delete removes files for good, as there is no Recycle Bin here, whatever the flags say.
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace DalviRix.Extern.Shell32Tools
{
    public class Shell32Tools
    {
        static Icon Placeholder;

        public static Icon GetIcon(string Path, bool Open)
        {
            if(Placeholder==null)
                Placeholder = Icon.FromHandle(new Bitmap(16, 16).GetHicon());
            return Placeholder;
        }

        /// <summary>
        /// The name the shell shows for a path: its last part, or the path itself for a root.
        /// </summary>
        public static string GetFileName(string Path)
        {
            string Name = System.IO.Path.GetFileName(Path.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            return Name.Length==0 ? Path : Name;
        }
    }

    public class ShellFileOperation
    {
        public enum FileOperations
        {
            FO_DELETE
        }

        public enum ShellFileOperationFlags
        {
            FOF_ALLOWUNDO
        }

        public FileOperations Operation;
        public ShellFileOperationFlags OperationFlags;
        public string[] SourceFiles;
        public IntPtr OwnerWindow;

        /// <summary>
        /// Deletes each source, a folder with all it holds; false when that failed.
        /// </summary>
        public bool DoOperation()
        {
            try
            {
                foreach(string S in SourceFiles)
                {
                    if(Directory.Exists(S))
                        Directory.Delete(S, true);
                    else
                        File.Delete(S);
                }
            }catch(Exception E)
            {
                Console.Error.WriteLine(E.Message);
                return false;
            }
            return true;
        }
    }

    public class ShellCopyBuffer
    {
        static ArrayList Queue = new ArrayList();

        public static void Init()
        {
            Queue.Clear();
        }

        public static void Add(string Source, string Target)
        {
            Queue.Add(new string[]{Source, Target});
        }

        /// <summary>
        /// Copies every queued file to its target, overwriting what is there.
        /// </summary>
        public static void ExecuteCopy(IntPtr Owner)
        {
            foreach(string[] Pair in Queue)
                File.Copy(Pair[0], Pair[1], true);
        }
    }
}
