/*
 * Builds files in a fresh temporary folder, saves a selection for them and drives Form1 with it: a
 * silent copy from the command line, the tree restored from the file, ticking in the window and
 * copying with the start button, and reporting folders the copy could not make.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FileCollector.Tests
{
    public class SelectionTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own random folder.
        /// </summary>
        string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Makes Data (a.txt, Sub/B.txt, skip/s.txt, skip/keep/k.txt), Other/x.txt, top.txt and
        /// out/old.txt under Dir, and saves a selection that ticks Data, unticks Data/skip, ticks
        /// Data/skip/keep again and targets out.
        /// </summary>
        string MakeSelection(bool WithEntries)
        {
            Directory.CreateDirectory(Path.Combine(Dir, "Data/Sub"));
            Directory.CreateDirectory(Path.Combine(Dir, "Data/skip/keep"));
            Directory.CreateDirectory(Path.Combine(Dir, "Other"));
            Directory.CreateDirectory(Path.Combine(Dir, "out"));
            foreach(string F in new[]{"Data/a.txt", "Data/Sub/B.txt", "Data/skip/s.txt", "Data/skip/keep/k.txt", "Other/x.txt", "top.txt", "out/old.txt"})
                File.WriteAllText(Path.Combine(Dir, F), F);
            CollectorSettings CS = new CollectorSettings();
            CS.TargetPath = Path.Combine(Dir, "out");
            if(WithEntries)
            {
                CS.AddInformation(Path.Combine(Dir, "Data"), true);
                CS.AddInformation(Path.Combine(Dir, "Data/skip"), false);
                CS.AddInformation(Path.Combine(Dir, "Data/skip/keep"), true);
            }
            string File1 = Path.Combine(Dir, "sel.fc");
            CS.Save(File1);
            return File1;
        }

        bool Copied(string Name)
        {
            // Accepts either a file or a folder under out.
            return File.Exists(Path.Combine(Dir, "out/" + Name)) || Directory.Exists(Path.Combine(Dir, "out/" + Name));
        }

        [Fact]
        public void SilentCopyClearsTheTargetAndCopiesTheTickedItems()
        {
            // With -s the copy finishes inside the constructor, without the window being shown, so
            // the checks can follow at once.
            new Form1(new[]{MakeSelection(true), "-s"});
            Assert.True(Copied("Data/a.txt"));
            Assert.Equal("Data/Sub/B.txt", File.ReadAllText(Path.Combine(Dir, "out/Data/Sub/B.txt")));
            // old.txt was already in out, so its absence shows the target was emptied first; skip
            // is unticked, keep under it is ticked again, and the unticked Other and top.txt stay
            // behind.
            Assert.False(Copied("old.txt"));
            Assert.False(Copied("Data/skip/s.txt"));
            Assert.True(Copied("Data/skip/keep/k.txt"));
            Assert.False(Copied("Other"));
            Assert.False(Copied("top.txt"));
            Directory.Delete(Dir, true);
        }

        [Fact]
        public void OpeningASelectionExpandsTheTreeDownToItsEntries()
        {
            using(Form1 F = new Form1(new[]{MakeSelection(true)}))
            {
                F.Show();
                TreeNode Node = ((TreeView)F.Controls["tvMain"]).Nodes[0];
                // Dir is an absolute path, so splitting on the separator and dropping empty parts
                // walks from the root node down to Data.
                foreach(string Part in (Dir + "/Data").Split(new[]{'/'}, System.StringSplitOptions.RemoveEmptyEntries))
                    Node = TreeTests.Child(Node, Part);
                Assert.True(Node.IsExpanded);
                Assert.True(Node.Checked);
                Assert.False(TreeTests.Child(Node, "skip").Checked);
                // a.txt has no entry of its own and shows as ticked through Data.
                Assert.True(TreeTests.Child(Node, "a.txt").Checked);
                Assert.Equal(Path.Combine(Dir, "out"), F.Controls["tbTargetPath"].Text);
                F.Close();
            }
            Directory.Delete(Dir, true);
        }

        [Fact]
        public void TickingAFolderInTheWindowTicksWhatIsBelowAndCopyCopiesIt()
        {
            using(Form1 F = new Form1(new[]{MakeSelection(false)}))
            {
                F.Show();
                TreeNode Other = TreeTests.Child(TreeTests.ExpandTo(F, Dir), "Other");
                Other.Checked = true;
                Other.Expand();
                // The selection has no entries, so the tick on x.txt can only come from ticking
                // Other in the window.
                Assert.True(TreeTests.Child(Other, "x.txt").Checked);
                ((Button)F.Controls["bStart"]).PerformClick();
                F.Close();
            }
            Assert.True(Copied("Other/x.txt"));
            Assert.False(Copied("Data"));
            Assert.False(Copied("old.txt"));
            Directory.Delete(Dir, true);
        }

        [Fact]
        public void CopyShowsTheFoldersItCouldNotMake()
        {
            string File1 = MakeSelection(true);
            // Data holds a folder just short of the longest path the host takes, which out's
            // copy of it passes.
            string Deep = Path.Combine(Dir, "Data");
            // For example, at a length of 4000 the next part is 93 letters, and with the separator
            // Path.Combine adds the path ends at 4094.
            while(Deep.Length<4094)
                Deep = Path.Combine(Deep, new string('d', System.Math.Min(250, 4093-Deep.Length)));
            Directory.CreateDirectory(Deep);
            bool Shown = false;
            using(Form1 F = new Form1(new[]{File1}))
            using(Timer T = new Timer())
            {
                F.Show();
                T.Interval = 100;
                // The message box is modal, so PerformClick below does not return until it closes;
                // the timer still ticks on this thread meanwhile and closes every form other than
                // the main window.
                T.Tick += delegate
                {
                    // Closing a form takes it out of Application.OpenForms, so the loop runs over
                    // a copy.
                    foreach(Form Box in new System.Collections.ArrayList(Application.OpenForms))
                        if(Box!=F)
                        {
                            Shown = true;
                            Box.Close();
                        }
                };
                T.Start();
                ((Button)F.Controls["bStart"]).PerformClick();
                F.Close();
            }
            Assert.True(Shown);
            // The folder that could not be made does not stop the copy of the other ticked files.
            Assert.True(Copied("Data/a.txt"));
            Directory.Delete(Dir, true);
        }
    }
}
