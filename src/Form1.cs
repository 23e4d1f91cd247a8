/*
 * Shows the drives as a checkbox tree whose checks edit the include and exclude rules held in a
 * CollectorSettings, and copies the chosen files and folders into one target folder. The tree
 * loads lazily: each folder gets a placeholder child with no Tag, and BeforeExpand swaps it for
 * the real listing through FillNode, which sets each new node's check from the rules. Ticking a
 * node records a rule for its path and re-derives the checks of the loaded nodes below it. Start
 * empties the target, walks each needed source folder with RecCopy, hands the chosen files to
 * ShellCopyBuffer and runs it at the end. With a settings file and "-s" on the command line, the
 * copy runs at once and no window is shown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using DalviRix.Extern.Shell32Tools;

namespace FileCollector
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {   
        private System.Windows.Forms.ImageList ilMain;
        private System.Windows.Forms.MainMenu mMain;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miOpen;
        private System.Windows.Forms.MenuItem miSave;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem miExit;
        private System.Windows.Forms.MenuItem miHelp;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.TreeView tvMain;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbTargetPath;
		private System.Windows.Forms.Button bBrowse;
		private System.Windows.Forms.Button bStart;
		private System.Windows.Forms.MenuItem miSaveAs;
		private System.Windows.Forms.MenuItem miNew;
		private System.ComponentModel.IContainer components;
        
        Hashtable LoadedIcons = new Hashtable();
        /// <summary>
        /// Rules of the current document; every tree check and the copy read from it, and Open or
        /// New replace or clear its contents.
        /// </summary>
        CollectorSettings CS = new CollectorSettings();
        /// <summary>
        /// Target folder paths that RecCopy could not create or fill; bStart_Click lists them after
        /// a copy.
        /// </summary>
        ArrayList Errors = new ArrayList();
                
        /// <summary>
        /// Set when the constructor already ran a command-line copy, so Main exits without showing
        /// the form.
        /// </summary>
        bool CloseNow;
		
        public Form1(string[] args)
        {     
            // With an argument the settings load before any control exists; a second argument "-s"
            // runs the copy straight away and skips building the window.
            if(args.Length>0)
            {
                CS.Read(args[0]);
                if(args.Length>1 && args[1]=="-s")
                {
                    Start();
                    CloseNow = true;
                    return;
                }else
                    Changed = false;
            }
            
            InitializeComponent();

            if(args.Length>0)
                OpenDocument = args[0];
            else
                OpenDocument = "";

            // Only drive roots are added here; Form1_Load rebuilds the tree and expands it to each
            // stored rule.
            InitTree();
        }

        string openDocument = "";
        string OpenDocument
        {
            get
            {
                return openDocument;
            }
            set
            {
                openDocument = value;
                this.Text = "FilesCopyTool" + (openDocument.Length==0?"":" - "+openDocument);
            }
        }

        bool changed;
        bool Changed
        {
            get
            {
                return changed;
            }
            set
            {
                changed = value;
                // The trailing "*" in the title marks unsaved edits; each branch adds or strips it
                // only when needed, so repeated sets leave at most one mark.
                if(!changed && this.Text.EndsWith("*"))
                    this.Text = this.Text.Substring(0, this.Text.Length-1);
                if(changed && !this.Text.EndsWith("*"))
                    this.Text += "*";
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.ilMain = new System.Windows.Forms.ImageList(this.components);
			this.mMain = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miNew = new System.Windows.Forms.MenuItem();
			this.miOpen = new System.Windows.Forms.MenuItem();
			this.miSave = new System.Windows.Forms.MenuItem();
			this.miSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miHelp = new System.Windows.Forms.MenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.tvMain = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.tbTargetPath = new System.Windows.Forms.TextBox();
			this.bBrowse = new System.Windows.Forms.Button();
			this.bStart = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ilMain
			// 
			this.ilMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ilMain.ImageSize = new System.Drawing.Size(16, 16);
			this.ilMain.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mMain
			// 
			this.mMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				  this.menuItem1,
																				  this.miHelp});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miNew,
																					  this.miOpen,
																					  this.miSave,
																					  this.miSaveAs,
																					  this.menuItem4,
																					  this.miExit});
			this.menuItem1.Text = "File";
			// 
			// miNew
			// 
			this.miNew.Index = 0;
			this.miNew.Text = "New";
			this.miNew.Click += new System.EventHandler(this.miNew_Click);
			// 
			// miOpen
			// 
			this.miOpen.Index = 1;
			this.miOpen.Text = "Open...";
			this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
			// 
			// miSave
			// 
			this.miSave.Index = 2;
			this.miSave.Text = "Save...";
			this.miSave.Click += new System.EventHandler(this.miSave_Click);
			// 
			// miSaveAs
			// 
			this.miSaveAs.Index = 3;
			this.miSaveAs.Text = "Save as...";
			this.miSaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// miExit
			// 
			this.miExit.Index = 5;
			this.miExit.Text = "Exit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miHelp
			// 
			this.miHelp.Index = 1;
			this.miHelp.Text = "Help";
			this.miHelp.Click += new System.EventHandler(this.miHelp_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "fc";
			this.openFileDialog1.Filter = "FilesCopyTool Dateien|*.fc|Alle Dateien|*.*";
			this.openFileDialog1.Title = "Datei öffnen";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "FilesCopyTool Dateien|*.fc|Alle Dateien|*.*";
			this.saveFileDialog1.Title = "Datei speichern";
			// 
			// tvMain
			// 
			this.tvMain.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tvMain.CheckBoxes = true;
			this.tvMain.ImageIndex = 0;
			this.tvMain.ImageList = this.ilMain;
			this.tvMain.Location = new System.Drawing.Point(0, 0);
			this.tvMain.Name = "tvMain";
			this.tvMain.SelectedImageIndex = 0;
			this.tvMain.Size = new System.Drawing.Size(613, 412);
			this.tvMain.TabIndex = 0;
			this.tvMain.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterCheck);
			this.tvMain.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvMain_BeforeExpand);
			// 
			// label1
			// 
			this.label1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.label1.Location = new System.Drawing.Point(0, 421);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(134, 21);
			this.label1.TabIndex = 1;
			this.label1.Text = "Target Directory";
			// 
			// tbTargetPath
			// 
			this.tbTargetPath.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.tbTargetPath.Location = new System.Drawing.Point(107, 418);
			this.tbTargetPath.Name = "tbTargetPath";
			this.tbTargetPath.Size = new System.Drawing.Size(354, 21);
			this.tbTargetPath.TabIndex = 2;
			this.tbTargetPath.Validated += new System.EventHandler(this.tbTargetPath_Validated);
			// 
			// bBrowse
			// 
			this.bBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bBrowse.Location = new System.Drawing.Point(463, 417);
			this.bBrowse.Name = "bBrowse";
			this.bBrowse.Size = new System.Drawing.Size(65, 25);
			this.bBrowse.TabIndex = 3;
			this.bBrowse.Text = "&Browse";
			this.bBrowse.Click += new System.EventHandler(this.bBrowse_Click);
			// 
			// bStart
			// 
			this.bStart.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bStart.Location = new System.Drawing.Point(534, 417);
			this.bStart.Name = "bStart";
			this.bStart.Size = new System.Drawing.Size(76, 25);
			this.bStart.TabIndex = 4;
			this.bStart.Text = "&Copy";
			this.bStart.Click += new System.EventHandler(this.bStart_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(617, 448);
			this.Controls.Add(this.bStart);
			this.Controls.Add(this.bBrowse);
			this.Controls.Add(this.tbTargetPath);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tvMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mMain;
			this.Name = "Form1";
			this.Text = "Files Copy Tool";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
            Form1 F = new Form1(args);
            if(F.CloseNow)
                return;
            
			Application.Run(F);
		}

        public TreeNode BuildTreeNode(string Path, ImageList IL)
        {
            TreeNode Temp = new TreeNode();
            
            // Two icons go in per node, the second from GetIcon with true, and the node points at
            // the last two slots: with 4 images already, ImageIndex is 4 and SelectedImageIndex 5.
            IL.Images.Add(Shell32Tools.GetIcon(Path,false));
            IL.Images.Add(Shell32Tools.GetIcon(Path,true));

            Temp.ImageIndex = IL.Images.Count-2;
            Temp.SelectedImageIndex = IL.Images.Count-1;
            Temp.Text = Shell32Tools.GetFileName(Path);
            return Temp;
        }

        public bool FillNode(TreeNode N)
        {
            // An unfilled folder has exactly one child, the placeholder with no Tag; any other
            // shape means it was filled before, so false lets the expand go on unchanged.
            if(N.Nodes.Count!=1 || N.Nodes[0].Tag!=null)
                return false;

            FileSystemInfo Info = N.Tag as FileSystemInfo;
            N.Nodes.Clear();               

            if(!(Info is DirectoryInfo))
                return false;
            
            Cursor = Cursors.WaitCursor;

            TreeNode Node;
            FileSystemInfo[] FI;
            try
            {
                FI = ((DirectoryInfo)Info).GetFileSystemInfos();
                Array.Sort(FI, new FolderItemComparer());

                foreach(FileSystemInfo FSI in FI)
                {
                    Node = BuildTreeNode(FSI.FullName, N.TreeView.ImageList);
                    Node.Tag = FSI;
                    if(FSI is DirectoryInfo)
                        Node.Nodes.Add("DUMMY");

                    // The check is set before the node joins the tree, so AfterCheck is not raised
                    // and no rule is recorded for it.
                    RecursiveSetCheck(Node);                
                    N.Nodes.Add(Node);
                }
            }catch
            {
                // On failure the placeholder goes back and true is returned, which
                // tvMain_BeforeExpand passes on as Cancel, so the node stays collapsed.
                N.Nodes.Add("DUMMY");
                return true;
            }finally
            {
                Cursor = Cursors.Default;
            }

            return false;
        }

        private void tvMain_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            e.Cancel = FillNode(e.Node);
        }

        private void RecursiveSetCheck(TreeNode T)
        {
            // Placeholder children carry no Tag and are skipped, so the recursion only touches
            // nodes already listed.
            if(T.Tag==null)
                return;

            // CheckPath takes an exact rule if one exists, else the longest rule above the path,
            // else false.
            T.Checked = CS.CheckPath(((FileSystemInfo)T.Tag).FullName);
            foreach(TreeNode Temp in T.Nodes)
                RecursiveSetCheck(Temp);
        }

        private void InitTree()
        {
            string[] Drives = Directory.GetLogicalDrives();
            tvMain.Nodes.Clear();

            TreeNode Temp;
            foreach(string S in Drives)
            {
                Temp = BuildTreeNode(S, ilMain);
                Temp.Tag = new DirectoryInfo(S);
                RecursiveSetCheck(Temp);
                // The placeholder makes the drive expandable without reading it until it is
                // opened.
                Temp.Nodes.Add("DUMMY");
                tvMain.Nodes.Add(Temp);
            }
        }

        private void ShowPath(string Path)
        {
            // Lowercased on both sides so the prefix test ignores case, as CollectorSettings
            // matches its paths.
            Path = Path.ToLower();
            TreeNodeCollection TNC = tvMain.Nodes;
            string S;
            bool Run;
            // The walk ends when no child lies above Path, leaving the path's own node visible but
            // not expanded, e.g. "c:\a\b" expands "c:\" and "c:\a".
            do
            {
                Run=false;
                foreach(TreeNode TN in TNC)
                {
                    // A folder that could not be listed keeps its placeholder, which has no Tag.
                    if(TN.Tag==null)
                        continue;
                    S = ((FileSystemInfo)TN.Tag).FullName.ToLower().TrimEnd(System.IO.Path.DirectorySeparatorChar);
                    // A node is entered when the path lies below it; roots such as "c:\" and "/"
                    // hold no separator once it is trimmed and are entered for any path on them.
                    if(Path.StartsWith(S+System.IO.Path.DirectorySeparatorChar) || (S.IndexOf(System.IO.Path.DirectorySeparatorChar)<0 && Path.StartsWith(S)))
                    {
                        Run = true;
                        // Expanding raises BeforeExpand, which fills the node, so its real
                        // children are searched on the next pass.
                        TN.Expand();
                        TNC = TN.Nodes;
                        break;                  
                    }
                }
            }while(Run);

        }

        private void ShowCollectorSettings()
        {
            InitTree();
            // The rebuilt tree takes its checks from the rules as nodes load; expanding to each
            // entry makes every rule visible.
            foreach(CollectorSettings.CEntry Entry in CS.Entries)
            {
                ShowPath(Entry.Path);
            }
        }

        /// <summary>
        /// Mirrors Source under Target: folders first, each created, given the source's times and
        /// attributes and walked, then files handed on.
        /// </summary>
        public void RecCopy(DirectoryInfo Source, DirectoryInfo Target)
        {
            // First copy all Directories.
            DirectoryInfo[] Dirs = Source.GetDirectories();
            DirectoryInfo Target2;
            foreach(DirectoryInfo DI in Dirs)
            {
                // Only folders the rules select, or that hold a selected item deeper down, are
                // created and walked.
                if(CS.CheckPath(DI.FullName) || CS.HasPositiveBelow(DI.FullName))
                { 
                     // Any failure in creating, stamping or walking deeper skips this folder with
                     // all below it and records its target path.
                     try{
                         if(!Directory.Exists(Target.FullName + Path.DirectorySeparatorChar + DI.Name))
                                Directory.CreateDirectory(Target.FullName + Path.DirectorySeparatorChar + DI.Name);
                     
                         Target2 = new DirectoryInfo(Target.FullName + Path.DirectorySeparatorChar + DI.Name);
                         Target2.Attributes = FileAttributes.Directory;
                         Target2.CreationTime = DI.CreationTime;
                         Target2.LastAccessTime = DI.LastAccessTime;
                         Target2.LastWriteTime = DI.LastWriteTime;
                         Target2.Attributes = DI.Attributes;

                         RecCopy(DI, Target2);
                     }catch
                     {
                         Console.WriteLine("Error creating directory {0}!",Target.FullName + Path.DirectorySeparatorChar + DI.Name);
                         Errors.Add(Target.FullName + Path.DirectorySeparatorChar + DI.Name);
                     }
                }
            }
            // Now copy all Files.
            FileInfo[] Files = Source.GetFiles();
            foreach(FileInfo FI in Files)
            {
                // Files are only handed to ShellCopyBuffer here; Start initialises it before the
                // walks and calls ExecuteCopy after all of them.
                if(CS.CheckPath(FI.FullName))
                    ShellCopyBuffer.Add(FI.FullName,Target.FullName + Path.DirectorySeparatorChar + FI.Name);
            }
        }
        
        public bool DeleteDirectory(string FullPath)
        {
            ShellFileOperation SFO = new ShellFileOperation();
            SFO.Operation = ShellFileOperation.FileOperations.FO_DELETE;
            // FOF_ALLOWUNDO asks the shell to move the deleted folder to the Recycle Bin rather
            // than remove it for good.
            SFO.OperationFlags = ShellFileOperation.ShellFileOperationFlags.FOF_ALLOWUNDO;
            SFO.SourceFiles = new string[]{FullPath};
            SFO.OwnerWindow = this.Handle;
            
            return SFO.DoOperation();
        }

        private void Start()
        {
            // Errors is reset per run so bStart_Click reports only this copy's failures.
            Errors = new ArrayList();
            // An existing target is deleted first; if the shell call reports failure or the folder
            // still exists, nothing is copied.
            if(Directory.Exists(CS.TargetPath))
                if(!DeleteDirectory(CS.TargetPath) || Directory.Exists(CS.TargetPath))
                    return;
            Directory.CreateDirectory(CS.TargetPath);            
            DirectoryInfo TargetInfo = new DirectoryInfo(CS.TargetPath);

            ArrayList usedDirs = new ArrayList();
                        
            ShellCopyBuffer.Init();
            string SourceDir;
            foreach(CollectorSettings.CEntry Entry in CS.Entries)
            {
                if(Entry.Positive)
                {
                    // Walks start at the parent of the highest positive rule above the entry: with
                    // "c:\a" and "c:\a\b\c" both positive, each gives "c:\", and files land under
                    // target\a\b\c.
                    SourceDir = CS.GetHighestContaining(Entry.Path);
                    // usedDirs keeps a start folder from being walked twice; its comparison is
                    // case-sensitive.
                    if(!usedDirs.Contains(SourceDir))
                    {
                        RecCopy(new DirectoryInfo(SourceDir), TargetInfo);
                        usedDirs.Add(SourceDir);
                    }
                    
                }
            }

            // All queued files are copied in one operation, with the form as owner window.
            ShellCopyBuffer.ExecuteCopy(this.Handle);
                       
        }

        bool _IsChecking;
        private void tvMain_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Setting child checks below raises AfterCheck again; the flag keeps those inner calls
            // from recording rules of their own.
            if(_IsChecking)
                return;
	
            _IsChecking = true;
            // Drive roots end with a separator, which AddInformation strips, so "C:\" is stored as
            // "C:".
            CS.AddInformation(((FileSystemInfo)e.Node.Tag).FullName, e.Node.Checked);
            RecursiveSetCheck(e.Node);
            _IsChecking = false;

            Changed = true;
        }

        private void miExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void miHelp_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("iexplore.exe", "http://www.converter-tools.example");
        }

        private void miNew_Click(object sender, System.EventArgs e)
        {
            // Clearing the rules and rebuilding the tree drops every check, since nodes take their
            // state from the rules.
            CS.Entries.Clear();
            CS.TargetPath = "";
            tbTargetPath.Text = CS.TargetPath;
            InitTree();
            OpenDocument = "";
            Changed = false;
        }

        private void miOpen_Click(object sender, System.EventArgs e)
        {
            if(openFileDialog1.ShowDialog()!=DialogResult.OK)
                return;

            Cursor = Cursors.WaitCursor;
            // Read replaces the rules, so the tree is rebuilt from them rather than patched.
            CS.Read(openFileDialog1.FileName);
            tbTargetPath.Text = CS.TargetPath;
            ShowCollectorSettings();
            Cursor = Cursors.Default;

            OpenDocument = openFileDialog1.FileName;
            Changed = false;
        }

        private void miSaveAs_Click(object sender, System.EventArgs e)
        {            
            if(saveFileDialog1.ShowDialog()!=DialogResult.OK)
                return;

            // The chosen name becomes the document first, so the Save handler finds it and writes
            // there.
            OpenDocument = saveFileDialog1.FileName;
            miSave_Click(sender, e);
        }

        private void miSave_Click(object sender, System.EventArgs e)
        {
            // Without a file name the save goes through Save as; a cancelled dialog saves nothing,
            // and the two handlers stop calling each other once a name is set.
            if(OpenDocument == "")
            {
                miSaveAs_Click(sender, e);
                return;
            }

            CS.Save(OpenDocument);
            Changed = false;
        }

        private void bStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Any exception out of Start, such as an unreadable folder at the top of a walk,
                // ends the copy with one generic message.
                Start();
                // Folders that could not be made are skipped with all they hold, so they are listed.
                if(Errors.Count>0)
                    MessageBox.Show("Error creating directory:\n" + String.Join("\n", (string[])Errors.ToArray(typeof(string))));
            }catch
            {
                MessageBox.Show("Internal error. Check Settings.");
            }finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void bBrowse_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog FD = new FolderBrowserDialog();
            FD.SelectedPath = CS.TargetPath;
            FD.ShowNewFolderButton = true;
            if(FD.ShowDialog()!=DialogResult.OK)
                return;
            
            // The chosen folder goes to the rules and the text box together so both stay in step.
            CS.TargetPath = FD.SelectedPath;
            tbTargetPath.Text = CS.TargetPath;

            Changed = true;
        }

        private void tbTargetPath_Validated(object sender, System.EventArgs e)
        {
            // Validated fires on leaving the box, so the document is marked changed even when the
            // text is the same.
            CS.TargetPath = tbTargetPath.Text;
            Changed = true;
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Runs once the form exists, rebuilding the tree and expanding it to each rule loaded
            // from the command line.
            ShowCollectorSettings();
            tbTargetPath.Text = CS.TargetPath;
        }

        private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }
    }
}
