/*
 * Drives the Save As dialog through the same call the host makes, then checks what the host object
 * reports afterwards. Each test writes files into a fresh folder and hands Show a list of steps. A
 * Windows Forms timer runs one step per tick whenever the dialog is idle, and cancels the dialog
 * once the steps are used up or a minute has passed. Steps reach private controls and handlers
 * through Get and Call, so they act on the same fields the dialog's own events use. Tests that
 * expect message boxes wrap Show in MessageBoxAnswers, with one answer per box, and compare its
 * recorded Texts in order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using SaveAs;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>
    /// 022's Save As dialog opened as the host opens it (SaveAsInterface.ShowSaveDialog), driven through its controls.
    /// </summary>
    public class SaveAsTests
    {
        /// <summary>
        /// Three filters joined by '|' as name and pattern pairs, each pattern followed by a
        /// bracketed mark; the tests rely on the designs entry being the only ticked filter when
        /// the dialog opens, which is why only .pmu files are listed at first and a bare name gets
        /// .pmu.
        /// </summary>
        private const string Filter = "Designs (*.pmu)|*.pmu[1]|Pictures (*.jpg)|*.jpg[0]|All files (*.*)|*.*[0]";

        /// <summary>
        /// Reads a private instance field by name from the object's runtime type; a misspelt name
        /// makes GetField return null so the call throws NullReferenceException, and a wrong T
        /// throws InvalidCastException.
        /// </summary>
        internal static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Picks the overload by the runtime types of the arguments, so no argument may be null
        /// (a.GetType() would throw).
        /// </summary>
        internal static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(owner, args);
        }

        /// <summary>
        /// Idle needs all four: Save enabled, neither listing thread alive (one never started reads
        /// as null), the tree's own threads stopped, and no message box open; waiting out a box
        /// keeps the next step off a dialog still showing the previous step's box.
        /// </summary>
        private static bool IsIdle(SaveDialog dlg)
        {
            Thread[] threads = { Get<Thread>(dlg, "_FoldersListThread"), Get<Thread>(dlg, "_FilesListThread") };
            return Get<Button>(dlg, "btnSave").Enabled && threads.All(t => t == null || !t.IsAlive)
                && Get<FrmExplorerTreeView>(dlg, "explorerTreeView").IsAllThreadsStopped()
                && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>
        /// Opens the dialog through the host's interface and runs each step once the dialog is idle (folder tree
        /// and file list loaded); when the steps are done, or after 60 s, the dialog is cancelled.
        /// </summary>
        internal static bool Show(SaveAsInterface host, string filePath, params Action<SaveDialog>[] steps)
        {
            // Only grows, so each step runs at most once.
            int next = 0;
            // Started before the dialog opens, so the wait for the first listing counts toward the
            // one-minute limit.
            Stopwatch clock = Stopwatch.StartNew();
            Timer timer = new Timer { Interval = 100 };
            // Ticks arrive through this thread's message loop, so each step runs on the UI thread
            // while ShowSaveDialog has not yet returned.
            timer.Tick += (s, e) =>
            {
                SaveDialog dlg = Application.OpenForms.OfType<SaveDialog>().FirstOrDefault();
                // Null before the form opens and after it closes; such ticks do nothing. Past 60 s
                // a busy dialog is no longer waited for.
                if (dlg == null || (!IsIdle(dlg) && clock.Elapsed.TotalSeconds < 60))
                    return;
                // Stopped around the step because a step that raises a message box pumps messages
                // in a nested loop, where a running timer would start the next step on top of the
                // box.
                timer.Stop();
                // With steps [A, B] the ticks run A, then B, then click Cancel on each later idle
                // tick until the form is gone; a step that closes the dialog ends the run early.
                if (next < steps.Length && clock.Elapsed.TotalSeconds < 60)
                    steps[next++](dlg);
                else
                    Get<Button>(dlg, "btnCancel").PerformClick();
                // Restarted even after Cancel; later ticks find no dialog and return until the
                // finally block disposes the timer.
                timer.Start();
            };
            timer.Start();
            try
            {
                // True after a save and false after Cancel, as the tests assert.
                return host.ShowSaveDialog(filePath, Filter);
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// Types the name and clicks Save as a user would; what the dialog makes of the name is
        /// what the tests check.
        /// </summary>
        private static Action<SaveDialog> Save(string fileName)
        {
            return dlg =>
            {
                Get<TextBox>(dlg, "txtFileName").Text = fileName;
                Get<Button>(dlg, "btnSave").PerformClick();
            };
        }

        private static string SelectedFolder(SaveDialog dlg)
        {
            // The node's Name holds the folder's full path, which tests compare with paths built
            // by Path.Combine.
            return Get<FrmExplorerTreeView>(dlg, "explorerTreeView").SelectedNode.Name;
        }

        private static SaveAsInterface NewHost()
        {
            // Each host gets a settings file path in its own new folder.
            return new SaveAsInterface(Path.Combine(TestFiles.NewFolder(), "ServerSettings.xml"));
        }

        [Fact]
        public void SaveIntoTheStartFolderWithTheNameAndFilterRules()
        {
            string folder = TestFiles.NewFolder();
            // An existing design, so the listing has one entry and saving as a.pmu meets an
            // existing file.
            File.WriteAllBytes(Path.Combine(folder, "a.pmu"), new byte[16]);
            SaveAsInterface host = NewHost();
            List<string> fileNames = null;
            // One answer per expected box, in order: OK to each refusal, No to the first replace
            // question so the dialog stays open, Yes to the second.
            using (MessageBoxAnswers answers = new MessageBoxAnswers(DialogResult.OK, DialogResult.OK, DialogResult.No, DialogResult.Yes))
            {
                // The first step records the listing before any save; each later step runs only
                // once the previous box is closed and the dialog is idle again.
                Assert.True(Show(host, Path.Combine(folder, "design.pmu"),
                    dlg => fileNames = Get<ListView>(dlg, "lstFiles").Items.Cast<ListViewItem>().Select(i => i.Text).ToList(),
                    Save("a*b"),       // a reserved character
                    Save("b.txt"),     // an extension that no filter names
                    Save("a"),         // the checked filter's extension is added: a.pmu exists, not replaced
                    Save("a")));       // replaced
                // Both the third and fourth saves ask to replace, which shows the No answer left
                // a.pmu in place and the dialog open.
                Assert.Equal(new[] { "A file name cannot contain any of the following characters: \\ / : * ? \" < > |",
                    "The file extension is not one of the file types of the filter.",
                    "The file already exists. Do you want to replace it?",
                    "The file already exists. Do you want to replace it?" }, answers.Texts);
            }
            // design.pmu, the name passed in, does not exist, so only a.pmu is listed.
            Assert.Equal(new[] { "a.pmu" }, fileNames);
            Assert.Equal(folder, host.SaveFolderPath);
            Assert.Equal("a.pmu", host.SaveFileName);
            // Joined with a backslash, so the path must equal folder plus \a.pmu exactly.
            Assert.Equal(folder + "\\a.pmu", host.SaveFilePath);
            // No older format was chosen.
            Assert.True(host.IsSaveWithCurrentCommon());
        }

        [Fact]
        public void CancelClearsTheChoice()
        {
            string folder = TestFiles.NewFolder();
            SaveAsInterface host = NewHost();
            // The step clicks Cancel itself, so Show's own Cancel never fires.
            Assert.False(Show(host, Path.Combine(folder, "design.pmu"), dlg => Get<Button>(dlg, "btnCancel").PerformClick()));
            // Both paths end as empty strings, not null.
            Assert.Equal("", host.SaveFilePath);
            Assert.Equal("", host.SaveFolderPath);
        }

        [Fact]
        public void SaveInAnOlderVersionIntoATypedFolder()
        {
            string folder = TestFiles.NewFolder(), sub = Path.Combine(folder, "sub");
            Directory.CreateDirectory(sub);
            SaveAsInterface host = NewHost();
            // Two entries; index 1 in the combo box below picks the second, which maps to
            // CommonVersion.V6_2.
            host.CommonVerList = new List<string> { "Version 6.6", "Version 6.2" };
            string selected = null;
            object blank = null;
            Assert.True(Show(host, Path.Combine(folder, "design.pmu"),
                dlg =>
                {
                    // A typed folder that is no path (blanks): Go puts the tree's folder back.
                    Get<TextBox>(dlg, "txtCurrentFolder").Text = "   ";
                    // Record.Exception returns null when Go does not throw and ?? then keeps the
                    // box's text; if Go throws, blank holds the exception and the assert against
                    // folder fails showing it.
                    blank = Record.Exception(() => Get<Button>(dlg, "btnGoToFolder").PerformClick()) ?? (object)Get<TextBox>(dlg, "txtCurrentFolder").Text;
                    Get<TextBox>(dlg, "txtCurrentFolder").Text = sub;
                    // The next step waits for the listing this navigation starts, since Show runs
                    // steps only on an idle dialog.
                    Get<Button>(dlg, "btnGoToFolder").PerformClick();
                },
                dlg =>
                {
                    // Read before the check box changes anything, so it is the folder Go selected.
                    selected = SelectedFolder(dlg);
                    CheckBox chkOldVersion = Get<CheckBox>(dlg, "chkOldVersion");
                    chkOldVersion.Checked = true;
                    // Setting Checked raises no Click event, so the click handler is called
                    // directly with the check box as sender.
                    Call(dlg, "chkOldVersion_Click", chkOldVersion, EventArgs.Empty);
                    Get<ComboBox>(dlg, "cbxCommon").SelectedIndex = 1;
                },
                Save("new")));
            // The blank entry brought back the tree's folder, the start folder of design.pmu.
            Assert.Equal(folder, blank);
            Assert.Equal(sub, selected);
            // The name plus the ticked filter's .pmu, in the typed sub folder.
            Assert.Equal(sub + "\\new.pmu", host.SaveFilePath);
            Assert.Equal(SaveDialog.CommonVersion.V6_2, host.CommonVersSave);
            Assert.False(host.IsSaveWithCurrentCommon());
        }

        [Fact]
        public void NewRenameAndDeleteFolder()
        {
            string folder = TestFiles.NewFolder();
            // An existing 'New folder' makes the created one take the name New folder1.
            Directory.CreateDirectory(Path.Combine(folder, "New folder"));
            bool renamed = false;
            string created = null;
            Show(NewHost(), Path.Combine(folder, "design.pmu"),
                dlg => Get<ToolStripButton>(dlg, "tsbNewFolder").PerformClick(),
                dlg =>
                {
                    FrmExplorerTreeView tree = Get<FrmExplorerTreeView>(dlg, "explorerTreeView");
                    // Taken before the rename, so it holds the created path, not the renamed one.
                    created = tree.SelectedNode.Name;
                    // True cancels the label edit the button started, so RenameNode below is the
                    // only rename.
                    tree.SelectedNode.EndEdit(true);
                    // What the label edit of the new folder calls.
                    renamed = tree.RenameNode("Renamed");
                },
                dlg => Get<ToolStripButton>(dlg, "tsbDeleteFolder").PerformClick(),
                dlg => created = created + "|" + SelectedFolder(dlg));
            // The deleted folder was the renamed one; afterwards its parent, the start folder, is
            // selected.
            Assert.Equal(Path.Combine(folder, "New folder1") + "|" + folder, created);
            Assert.True(renamed);
            // Only the folder that existed before remains, so the delete reached the disk, not
            // only the tree.
            Assert.Equal(new[] { "New folder" }, Directory.GetDirectories(folder).Select(Path.GetFileName));
        }

        [Fact]
        public void ARenamedFolderReadsItsSubFoldersUnderTheNewName()
        {
            string folder = TestFiles.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "a", "b"));
            string child = null;
            // Expand reads b under a, RenameNode turns the selected a into c, and the second
            // Expand must list b under the path ending in c.
            Show(NewHost(), Path.Combine(folder, "a", "design.pmu"),
                dlg => Get<FrmExplorerTreeView>(dlg, "explorerTreeView").SelectedNode.Expand(),
                dlg => Get<FrmExplorerTreeView>(dlg, "explorerTreeView").RenameNode("c"),
                dlg => Get<FrmExplorerTreeView>(dlg, "explorerTreeView").SelectedNode.Expand(),
                dlg => child = Get<FrmExplorerTreeView>(dlg, "explorerTreeView").SelectedNode.Nodes[0].Name);
            Assert.Equal(Path.Combine(folder, "c", "b"), child);
        }

        [Fact]
        public void NewFolderInAnUnreadFolderAndATypedFolderShowEachSubFolderOnce()
        {
            // typed is two levels down with a child c; a2 gives the start folder a second child
            // whose name starts like a.
            string folder = TestFiles.NewFolder(), typed = Path.Combine(folder, "a", "b");
            Directory.CreateDirectory(Path.Combine(typed, "c"));
            Directory.CreateDirectory(Path.Combine(folder, "a2"));
            string afterNewFolder = null;
            List<string> twice = null;
            Show(NewHost(), Path.Combine(folder, "design.pmu"),
                // The start folder is selected, its node never expanded.
                dlg => Get<ToolStripButton>(dlg, "tsbNewFolder").PerformClick(),
                dlg =>
                {
                    FrmExplorerTreeView tree = Get<FrmExplorerTreeView>(dlg, "explorerTreeView");
                    tree.SelectedNode.EndEdit(true);
                    // Sorted ordinally, where upper case comes before lower, so 'New folder'
                    // leads; each name must appear once although the node was never read before
                    // the new folder was added.
                    afterNewFolder = string.Join(",", tree.SelectedNode.Parent.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n, StringComparer.Ordinal));
                    Get<TextBox>(dlg, "txtCurrentFolder").Text = typed;
                    Get<Button>(dlg, "btnGoToFolder").PerformClick();
                },
                dlg =>
                {
                    twice = new List<string>();
                    // Walks from the selected node up to the root, collecting any child name that
                    // occurs more than once under the same parent.
                    for (TreeNode node = Get<FrmExplorerTreeView>(dlg, "explorerTreeView").SelectedNode; node != null; node = node.Parent)
                        twice.AddRange(node.Nodes.Cast<TreeNode>().GroupBy(n => n.Name).Where(g => g.Count() > 1).Select(g => g.Key));
                    // The selected path goes first, so the expected list of just typed means Go
                    // selected the typed folder and no level repeats a child.
                    twice.Insert(0, SelectedFolder(dlg));
                });
            Assert.Equal("New folder,a,a2", afterNewFolder);
            Assert.Equal(new[] { typed }, twice);
        }

        [Fact]
        public void RenameAndDeleteFilesWithF2AndDel()
        {
            string folder = TestFiles.NewFolder();
            File.WriteAllBytes(Path.Combine(folder, "a.pmu"), new byte[16]);
            File.WriteAllBytes(Path.Combine(folder, "b.pmu"), new byte[16]);
            using (MessageBoxAnswers answers = new MessageBoxAnswers(DialogResult.OK))
            {
                Show(NewHost(), Path.Combine(folder, "design.pmu"),
                    dlg =>
                    {
                        ListView lstFiles = Get<ListView>(dlg, "lstFiles");
                        lstFiles.Items[0].Selected = true;
                        // The key handlers are called directly with built KeyEventArgs, since no
                        // real key press reaches the list.
                        Call(dlg, "lstFiles_KeyDown", lstFiles, new KeyEventArgs(Keys.F2));
                        // The edited label: another extension is refused, then the new name is taken.
                        LabelEditEventArgs refused = new LabelEditEventArgs(0, "c.jpg");
                        // The after-edit handler gets the arguments a finished edit would carry;
                        // turning .pmu into .jpg must set CancelEdit and raise one box, answered
                        // OK.
                        Call(dlg, "lstFiles_AfterLabelEdit", lstFiles, refused);
                        Assert.True(refused.CancelEdit);
                        // Same extension, so this rename is carried out.
                        Call(dlg, "lstFiles_AfterLabelEdit", lstFiles, new LabelEditEventArgs(0, "c.pmu"));
                        lstFiles.Items[1].Selected = true;
                        Call(dlg, "lstFiles_KeyDown", lstFiles, new KeyEventArgs(Keys.Delete));
                    });
                Assert.Equal(new[] { "The file extension cannot be changed." }, answers.Texts);
            }
            // The folder ends with the renamed file only.
            Assert.Equal(new[] { "c.pmu" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        }

        [Fact]
        public void PreviewOfTheSelectedDesign()
        {
            string folder = TestFiles.NewFolder();
            File.WriteAllBytes(Path.Combine(folder, "a.pmu"), new byte[16]);
            // Four times wider than high: scaled to a 160 px wide thumbnail it becomes 160 by 40.
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(320, 80))
                picture.Save(Path.Combine(folder, "b.png"), System.Drawing.Imaging.ImageFormat.Png);
            SaveAsInterface host = NewHost();
            host.EmbReq = EmbrRequestTests.NewRequest();
            System.Drawing.Size preview = System.Drawing.Size.Empty, picturePreview = System.Drawing.Size.Empty;
            string fileName = null;
            Show(host, Path.Combine(folder, "design.pmu"), dlg =>
            {
                Get<ListView>(dlg, "lstFiles").Items[0].Selected = true;
                // Read straight after selecting, so the selection handler fills the preview and
                // name box before returning.
                preview = Get<PictureBox>(dlg, "pctPreview").Image.Size;
                fileName = Get<TextBox>(dlg, "txtFileName").Text;
                // All files ticked as well: the picture is listed.
                ((ToolStripMenuItem)Get<ToolStripDropDownButton>(dlg, "tsddFilters").DropDownItems[2]).Checked = true;
            },
            dlg =>
            {
                // Listed only once All files is ticked; this step runs after the listing that
                // ticking starts has finished.
                Get<ListView>(dlg, "lstFiles").FindItemWithText("b.png").Selected = true;
                picturePreview = Get<PictureBox>(dlg, "pctPreview").Image.Size;
            });
            // The thumbnail, 20 px smaller than the picture box, drawn by the engine's stand-in.
            Assert.Equal(new System.Drawing.Size(160, 160), preview);
            // Selecting a design puts its name in the name box.
            Assert.Equal("a.pmu", fileName);
            // The picture's own thumbnail keeps its proportions.
            Assert.Equal(new System.Drawing.Size(160, 40), picturePreview);
        }

        [Fact]
        public void ViewModesAndFilters()
        {
            string folder = TestFiles.NewFolder();
            File.WriteAllBytes(Path.Combine(folder, "a.pmu"), new byte[16]);
            File.WriteAllBytes(Path.Combine(folder, "b.jpg"), new byte[16]);
            List<string> listed = new List<string>();
            View view = View.Details;
            Show(NewHost(), Path.Combine(folder, "design.pmu"),
                dlg =>
                {
                    // Sorted before joining so the check does not depend on list order.
                    listed.Add(string.Join(",", Get<ListView>(dlg, "lstFiles").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n)));
                    // The Pictures filter ticked as well.
                    ((ToolStripMenuItem)Get<ToolStripDropDownButton>(dlg, "tsddFilters").DropDownItems[1]).Checked = true;
                },
                dlg =>
                {
                    listed.Add(string.Join(",", Get<ListView>(dlg, "lstFiles").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n)));
                    Get<ToolStripMenuItem>(dlg, "tileToolStripMenuItem").PerformClick();
                    view = Get<ListView>(dlg, "lstFiles").View;
                });
            // At first only the designs filter is ticked; ticking Pictures adds b.jpg without
            // dropping a.pmu.
            Assert.Equal(new[] { "a.pmu", "a.pmu,b.jpg" }, listed);
            Assert.Equal(View.Tile, view);
        }

        [Fact]
        public void RemembersTheLastFolder()
        {
            string folder = TestFiles.NewFolder();
            SaveAsInterface host = NewHost();
            // An existing folder is accepted.
            Assert.True(host.SetSaveFolderPathForMillennium(folder));
            // A missing folder is refused and the stored value stays the first folder.
            Assert.False(host.SetSaveFolderPathForMillennium(folder + "-missing"));
            // A second host with its own settings file reads the folder back, so the value
            // outlives the host that stored it.
            Assert.Equal(folder, NewHost().GetSaveFolderPathForMillennium());
        }
    }
}
