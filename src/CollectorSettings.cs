using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace FileCollector
{
    public class CollectorSettings
    {
        protected string targetPath = "";

        // The host's folder separator, "\" on Windows and "/" here.
        static readonly string Sep = System.IO.Path.DirectorySeparatorChar.ToString();

        public CollectorSettings()
        {

        }

        public string TargetPath
        {
            get
            {
                return targetPath;
            }
            set
            {
                targetPath = value;
            }
        }

        public void AddInformation(string Path, bool Positive)
        {        
            // Paths are stored without a trailing separator and matched without regard to case, so
            // "C:\Data\" and "c:\data" are the same entry; the root "/" is stored as "".
            if(Path.EndsWith(Sep))
                Path = Path.Substring(0, Path.Length-1);	
            foreach(CEntry Entry in Entries)
                if(String.Equals(Entry.Path, Path, StringComparison.OrdinalIgnoreCase))
                {               
                    // Unticking a path that had a positive entry removes it, so the path falls
                    // back to the rule of its nearest ancestor.
                    if(Entry.Positive && !Positive)
                        Entries.Remove(Entry);
                    else
                        Entry.Positive = Positive;
                    return;
                }

            // A path with no entry yet gets a new one, whichever way it was ticked.
            Entries.Add(new CEntry(Path,Positive));
        }
               
        public bool CheckPath(string Path)
        {
            return CheckPath(Path, null);
        }

        /// <summary>
        /// An exact entry wins; otherwise the longest entry that is a parent folder decides, e.g.
        /// "c:\a" false beats "c:" true for "c:\a\b". No match gives false.
        /// </summary>
        protected bool CheckPath(string Path, CEntry Ignore)
        {
            string GoalString = "";
            bool GoalValue = false;
            foreach(CEntry Entry in Entries)
            {	
                if(ReferenceEquals(Entry,Ignore))
                    continue;
                if(String.Equals(Path, Entry.Path, StringComparison.OrdinalIgnoreCase))
                    return Entry.Positive;
                // ">=" lets the root entry "" win over no match, whose GoalString is "" too.
                if(Path.StartsWith(Entry.Path+Sep, StringComparison.OrdinalIgnoreCase) && Entry.Path.Length>=GoalString.Length)
                {
                    GoalString = Entry.Path;
                    GoalValue = Entry.Positive;
                }
            }
            return GoalValue;
        }

        /// <summary>
        /// True when a positive entry lies below Path, so a copy must walk into Path even where
        /// Path itself is not selected.
        /// </summary>
        public bool HasPositiveBelow(string Path)
        {
            foreach(CEntry Entry in Entries)
                if(Entry.Positive && Entry.Path.StartsWith(Path+Sep, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// An entry that gives the same answer as its ancestors would without it is redundant and
        /// removed.
        /// </summary>
        public void CleanUp()
        {
            ArrayList Temp = new ArrayList();
            foreach(CEntry Entry in Entries)
            {
                if(CheckPath(Entry.Path, Entry) == Entry.Positive)
                    Temp.Add(Entry);
            }
            // Removal runs in a second loop because Entries cannot change while it is being
            // enumerated.
            foreach(CEntry Entry in Temp)
                Entries.Remove(Entry);
        }

        public string GetHighestContaining(string Path)
        {
            string Final = Path;
            foreach(CEntry Entry in Entries)
            {
                if(!Entry.Positive)
                    continue;
                // Finds the shortest positive entry above Path, so the outermost ticked ancestor
                // wins.
                if(Path.StartsWith(Entry.Path+Sep, StringComparison.OrdinalIgnoreCase) && Entry.Path.Length<Final.Length)				
                    Final = Entry.Path;			
            }
            // A root holds no separator, "c:" or "" for "/", and comes back with one, so "c:" names
            // the drive root rather than the current folder on that drive.
            if(Final.IndexOf(Sep)<0)
                return Final+Sep;
            else
            {
                // The parent of the chosen path is returned, e.g. "c:\a\b" gives "c:\a", "c:\a"
                // gives "c:\" and "/srv" gives "/".
                string Parent = Final.Substring(0,Final.LastIndexOf(Sep));
                return Parent.IndexOf(Sep)<0 ? Parent+Sep : Parent;
            }
        }
      
        protected ArrayList entries = new ArrayList();
        [Browsable(false)]
        public IList Entries
        {
            get
            { 
                return entries;
            }
        }

        public class CEntry
        {
            public string Path;
            public bool Positive;

            public CEntry(string Pa, bool Po)
            {
                Path = Pa;
                Positive = Po;
            }
        }

        public void Save(string Filename)
        {
            using(BinaryWriter BW = new BinaryWriter(File.OpenWrite(Filename)))
            {
                // Layout: target path, entry count, then path and flag for each entry; Read takes
                // them in the same order.
                BW.Write(TargetPath);
                BW.Write(Entries.Count);
                foreach(CEntry Entry in Entries)
                {
                    BW.Write(Entry.Path);
                    BW.Write(Entry.Positive);
                }
                BW.Flush();
            }
        }

        public void Read(string Filename)
        {
            using(BinaryReader BR = new BinaryReader(File.OpenRead(Filename)))
            {
                string Target = BR.ReadString();
                ArrayList Read = new ArrayList();
                int L = BR.ReadInt32();
                for(int q=0;q<L;q++)
                    Read.Add(new CEntry(BR.ReadString(),BR.ReadBoolean()));
                // Entries are replaced, not merged, with those from the file, once all of it is
                // read.
                TargetPath = Target;
                entries = Read;
            }
        }
          
    }
}
