/*
 * Helpers that walk Form1's tree view as a user would, shared with the selection tests, and one
 * test of the order in which an expanded folder lists its items.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileCollector.Tests
{
    public class TreeTests
    {
        /// <summary>
        /// Expands the window's tree from the root down to Dir, as a user clicks the boxes, and
        /// gives Dir's node.
        /// </summary>
        public static TreeNode ExpandTo(Form1 F, string Dir)
        {
            TreeView Tree = (TreeView)F.Controls["tvMain"];
            TreeNode Node = Tree.Nodes[0];
            Node.Expand();
            // Empty parts are dropped, so the leading separator of an absolute path adds no step
            // and the walk starts below the root node.
            foreach(string Part in Dir.Split(new char[]{Path.DirectorySeparatorChar}, System.StringSplitOptions.RemoveEmptyEntries))
            {
                Node = Child(Node, Part);
                Node.Expand();
            }
            return Node;
        }

        public static TreeNode Child(TreeNode Node, string Text)
        {
            foreach(TreeNode N in Node.Nodes)
                if(N.Text==Text)
                    return N;
            // No child with that text gives null, which makes the next Child or Expand on it
            // throw.
            return null;
        }

        [Fact]
        public void ExpandingAFolderListsItsFoldersFirstThenItsFilesByName()
        {
            string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(Dir, "b"));
            Directory.CreateDirectory(Path.Combine(Dir, "A"));
            File.WriteAllText(Path.Combine(Dir, "C.txt"), "");
            File.WriteAllText(Path.Combine(Dir, "a.txt"), "");
            using(Form1 F = new Form1(new string[0]))
            {
                TreeNode Node = ExpandTo(F, Dir);
                // Folders A and b come before the files, and each group is ordered ignoring case,
                // so a.txt precedes C.txt.
                Assert.Equal(new[]{"A", "b", "a.txt", "C.txt"}, new[]{Node.Nodes[0].Text, Node.Nodes[1].Text, Node.Nodes[2].Text, Node.Nodes[3].Text});
                Assert.Equal(4, Node.Nodes.Count);
            }
            Directory.Delete(Dir, true);
        }
    }
}
