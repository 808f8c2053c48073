/*
 * Drives the backup tool's main form as a user would: it ticks applications and tree nodes, picks
 * a folder, clicks save, reads the dialogs shown and then compares the files on disk.
 * Configuration files go under a per-test application-data folder set by WithConfigFolder, and a
 * per-test registry value points at an archive database, so a backup followed by a restore can be
 * checked as a round trip. DialogAnswers polls the open forms on a timer, so the modal message
 * boxes and folder dialogs opened by a click are answered while the click is still running. The
 * last two tests drive the tri-state tree directly: how a toggle spreads through the tree, and
 * that a click on a node's text ticks nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BackupTool;
using BackupTool.Bellario.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>
    /// The backup program's jobs through its main form. HKLM is config/registry (MONO_REGISTRY_PATH,
    /// set by .ci/test); the application-data folder is the test's own (XDG_CONFIG_HOME).
    /// </summary>
    public class BackupToolTests
    {
        /// <summary>Answers each dialog the form opens and keeps its caption and message.</summary>
        private sealed class DialogAnswers : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread's message loop, which keeps running
            /// inside a modal dialog, so the answers happen while the form's ShowDialog call is
            /// still waiting.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 50 };
            public readonly List<string> Seen = new List<string>();
            /// <summary>
            /// Yes by default; ChooseFolder replaces it to fill in the folder dialog.
            /// </summary>
            public Func<Form, DialogResult> Answer = f => DialogResult.Yes;

            public DialogAnswers(Form main)
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first, because closing a dialog changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Only visible forms other than the form under test are answered, that is,
                        // the dialogs shown above it.
                        if (f == main || !f.Visible) continue;
                        // The message is the dialog's first non-empty private string field that
                        // differs from its caption, so each entry in Seen reads "caption:
                        // message".
                        string message = f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                            .Where(fi => fi.FieldType == typeof(string)).Select(fi => (string)fi.GetValue(f))
                            .FirstOrDefault(v => !string.IsNullOrEmpty(v) && v != f.Text);
                        Seen.Add(f.Text + ": " + message);
                        // Setting DialogResult on a modal form closes it and hands that value back
                        // to ShowDialog.
                        f.DialogResult = Answer(f);
                    }
                };
                timer.Start();
            }

            /// <summary>
            /// Disposing the timer ends the polling, so this instance answers no later dialog.
            /// </summary>
            public void Dispose() => timer.Dispose();
        }

        /// <summary>
        /// First throws when no control matches, so a missing control fails the test at once.
        /// </summary>
        private static T Find<T>(Control parent, string name = null) where T : Control =>
            FindAll<T>(parent).First(c => name == null || c.Name == name);

        /// <summary>
        /// Depth first: each child comes before its own descendants, so Find returns the outermost
        /// match.
        /// </summary>
        internal static IEnumerable<T> FindAll<T>(Control parent) where T : Control =>
            parent.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(FindAll<T>(c)));

        /// <summary>Clicks a node's check box image, as the user does.</summary>
        private static void ClickStateImage(TreeView tree, TreeNode node)
        {
            // The middle of the node's row.
            int y = node.Bounds.Top + node.Bounds.Height / 2;
            // The check box image lies left of the node's bounds; the scan takes the first x the
            // tree reports as the state image, and throws if the node shows none.
            int x = Enumerable.Range(0, node.Bounds.Left).First(i => tree.HitTest(i, y).Location == TreeViewHitTestLocations.StateImage);
            // The tree toggles a node on mouse down over its state image, so raising OnMouseDown
            // stands in for the click.
            AlriRoTests.Raise(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        private static void ChooseFolder(frmMain form, string folder)
        {
            // FolderBrowserDialog1 is a non-public property of frmMain, read by reflection so the
            // answer can set the path.
            FolderBrowserDialog dialog = (FolderBrowserDialog)typeof(frmMain)
                .GetProperty("FolderBrowserDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            using (var answers = new DialogAnswers(form))
            {
                // The path is set while the dialog is open, so the form reads it when ShowDialog
                // returns OK.
                answers.Answer = f => { dialog.SelectedPath = folder; return DialogResult.OK; };
                Find<Button>(form, "cmdSelectFolder").PerformClick();
            }
        }

        private static void WithConfigFolder(Action<string> test)
        {
            string dir = TestFiles.NewFolder();
            // The config home is dir/appdata; the test gets dir itself, so it can put backup
            // folders beside it.
            TestFiles.WithConfigHome(Path.Combine(dir, "appdata"), () => test(dir));
        }

        /// <summary>
        /// Each file becomes "path below dir=contents", sorted: a Focus2000 backup holding
        /// Data/General.xml with "general" gives "/Data/General.xml=general". A missing folder
        /// gives an empty array.
        /// </summary>
        private static string[] Files(string dir) => Directory.Exists(dir)
            ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(f => f.Substring(dir.Length) + "=" + File.ReadAllText(f)).OrderBy(f => f).ToArray()
            : new string[0];

        [Fact]
        public void BackupThenRestore_CopiesTickedConfigurationAndArchiveBack()
        {
            WithConfigFolder(dir =>
            {
                // The tool reads configuration from SelriRa below the config home.
                string config = Path.Combine(dir, "appdata", "SelriRa");
                foreach (string file in new[] { "Millennium/Config/Data/A.ndl", "Millennium/Config/Data/B.aup", "Millennium/Config/Autofonts/Block/Block.daf",
                    "Millennium/Config/Sequin/Sequins.xml", "Focus2000/Config/Data/General.xml", "Focus2000/Config/Devices/Devices.xml" })
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(config, file)));
                    // Each file holds its own relative path, so a file copied to the wrong place
                    // shows up in the comparisons.
                    File.WriteAllText(Path.Combine(config, file), file);
                }
                string db = Path.Combine(dir, "db", "Designs.mdb");
                Directory.CreateDirectory(Path.GetDirectoryName(db));
                File.WriteAllText(db, "archive");
                string dbValue = "DbPath_" + Guid.NewGuid().ToString("N");
                // Noted so that finally removes the Archive key only when this test created it.
                bool hadArchiveKey = Registry.CurrentUser.OpenSubKey(@"Software\Bellario_UD\Archive") != null;
                RegistryKey dbKey = Registry.CurrentUser.CreateSubKey(@"Software\Bellario_UD\Archive\DbPathList");
                // A value name unique to this run points the tool at the database file.
                dbKey.SetValue(dbValue, db);
                string[] original = Files(config);
                string backup = Path.Combine(dir, "backup");
                Directory.CreateDirectory(backup);
                try
                {
                    using (var form = new frmMain())
                    {
                        form.Show();
                        var tree = Find<TriStateTreeViewNET>(form);
                        Assert.Equal(new[] { "MILLENNIUM III", "FOCUSCUT III" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Name));
                        ChooseFolder(form, backup);
                        Assert.Equal(backup, Find<Label>(form, "lblPath").Text);
                        // Expanding loads the children; from a checked or mixed start the first
                        // click clears every box below and the second ticks them all.
                        foreach (TreeNode root in tree.Nodes) { root.Expand(); ClickStateImage(tree, root); ClickStateImage(tree, root); }
                        using (var answers = new DialogAnswers(form))
                        {
                            // Save runs a backup or a restore, depending on the radio button; the
                            // last dialog reports the result.
                            Find<Button>(form, "cmdSave").PerformClick();
                            Assert.EndsWith("Backup completed.", answers.Seen.Last());
                        }
                        // The backup drops the Config level: Millennium's Config contents go
                        // straight into backup/Millennium and Focus2000's into backup/Focus2000.
                        // The prefixes add it back so the lists compare; the Archive folder holds
                        // the database copy and is left out.
                        Assert.Equal(original, Files(Path.Combine(backup, "Millennium")).Where(f => !f.Contains("Archive"))
                            .Select(f => "/Millennium/Config" + f).Concat(Files(Path.Combine(backup, "Focus2000")).Select(f => "/Focus2000/Config" + f)).OrderBy(f => f));
                        // The database is copied as Archive_01.mdb, and Archive.txt holds its
                        // original path, one line per database.
                        Assert.Equal("archive", File.ReadAllText(Path.Combine(backup, "Millennium", "Archive", "Archive_01.mdb")));
                        Assert.Equal(db, File.ReadAllLines(Path.Combine(backup, "Millennium", "Archive", "Archive.txt")).Single());

                        // The originals are deleted, so the restore must recreate every one of
                        // them.
                        Directory.Delete(config, true);
                        File.Delete(db);
                        Find<RadioButton>(form, "rbtRescue").Checked = true;
                        // Rescue mode is chosen first, so the chosen folder is read as a backup to
                        // restore from.
                        ChooseFolder(form, backup);
                        // Ticking an application box reads the tree again, now from the backup folder.
                        CheckBox millennium = Find<CheckBox>(form, "chkMillennium");
                        // Unticking and ticking again rebuilds the tree, as the comment above
                        // says.
                        millennium.Checked = false;
                        millennium.Checked = true;
                        // The rebuilt roots start unticked, so one click ticks each root and
                        // everything below it.
                        foreach (TreeNode root in tree.Nodes) { ClickStateImage(tree, root); }
                        using (var answers = new DialogAnswers(form))
                        {
                            Find<Button>(form, "cmdSave").PerformClick();
                            Assert.EndsWith("Restore completed.", answers.Seen.Last());
                        }
                    }
                    // Checked after the form is disposed: the restored files match the originals
                    // byte for byte.
                    Assert.Equal(original, Files(config));
                    Assert.Equal("archive", File.ReadAllText(db));
                }
                finally
                {
                    dbKey.DeleteValue(dbValue);
                    dbKey.Close();
                    // DeleteSubKeyTree runs only when the test created the Archive key, so an
                    // existing key survives.
                    if (!hadArchiveKey) Registry.CurrentUser.DeleteSubKeyTree(@"Software\Bellario_UD\Archive");
                }
            });
        }

        [Fact]
        public void BackupOfFocusCutAlone_CopiesItsFiles()
        {
            WithConfigFolder(dir =>
            {
                string data = Path.Combine(dir, "appdata", "SelriRa", "Focus2000", "Config", "Data");
                Directory.CreateDirectory(data);
                File.WriteAllText(Path.Combine(data, "General.xml"), "general");
                string backup = Path.Combine(dir, "backup");
                Directory.CreateDirectory(backup);
                using (var form = new frmMain())
                {
                    form.Show();
                    var tree = Find<TriStateTreeViewNET>(form);
                    // Both applications are unticked first, so the tree is empty before FocusCut
                    // is ticked again.
                    Find<CheckBox>(form, "chkMillennium").Checked = false;
                    Find<CheckBox>(form, "chkFocusCut").Checked = false;
                    Find<CheckBox>(form, "chkFocusCut").Checked = true;     // FocusCut's root goes into the empty tree
                    TreeNode root = Assert.Single(tree.Nodes.Cast<TreeNode>());
                    ChooseFolder(form, backup);
                    root.Expand(); ClickStateImage(tree, root); ClickStateImage(tree, root);
                    using (var answers = new DialogAnswers(form))
                    {
                        Find<Button>(form, "cmdSave").PerformClick();
                        Assert.EndsWith("Backup completed.", answers.Seen.Last());
                    }
                }
                // Only Focus2000 files are in the backup, since Millennium stayed unticked.
                Assert.Equal(new[] { "/Data/General.xml=general" }, Files(Path.Combine(backup, "Focus2000")));
            });
        }

        [Fact]
        public void BackupWithOneFileGone_CopiesTheOthersAndSaysItFailed()
        {
            WithConfigFolder(dir =>
            {
                string data = Path.Combine(dir, "appdata", "SelriRa", "Millennium", "Config", "Data");
                Directory.CreateDirectory(data);
                File.WriteAllText(Path.Combine(data, "A.ndl"), "a");
                File.WriteAllText(Path.Combine(data, "C.ndl"), "c");
                string backup = Path.Combine(dir, "backup");
                Directory.CreateDirectory(backup);
                using (var form = new frmMain())
                {
                    form.Show();
                    var tree = Find<TriStateTreeViewNET>(form);
                    ChooseFolder(form, backup);
                    TreeNode root = tree.Nodes[0];
                    root.Expand(); ClickStateImage(tree, root); ClickStateImage(tree, root);
                    // The file is deleted after the tree has listed it, so its copy fails during
                    // the save.
                    File.Delete(Path.Combine(data, "A.ndl"));
                    using (var answers = new DialogAnswers(form))
                    {
                        Find<Button>(form, "cmdSave").PerformClick();
                        // The failure is reported in a dialog captioned Error.
                        Assert.StartsWith("Error: ", answers.Seen.Last());
                    }
                }
                // C.ndl is still copied: the backup carries on past a failed file.
                Assert.Equal(new[] { "/Data/C.ndl=c" }, Files(Path.Combine(backup, "Millennium")).Where(f => !f.Contains("Archive")));
            });
        }

        [Fact]
        public void RestoreFromAChosenFolder_ListsItsFilesAndCopiesThemBack()
        {
            WithConfigFolder(dir =>
            {
                string backup = Path.Combine(dir, "backup");
                // The layout a backup writes: application folder, then Data, with no Config level.
                Directory.CreateDirectory(Path.Combine(backup, "Millennium", "Data"));
                File.WriteAllText(Path.Combine(backup, "Millennium", "Data", "A.ndl"), "a");
                using (var form = new frmMain())
                {
                    form.Show();
                    var tree = Find<TriStateTreeViewNET>(form);
                    Find<RadioButton>(form, "rbtRescue").Checked = true;
                    ChooseFolder(form, backup);
                    // A tree read from a backup folder starts unticked, so one click selects the
                    // whole root.
                    ClickStateImage(tree, tree.Nodes[0]);
                    using (var answers = new DialogAnswers(form))
                    {
                        Find<Button>(form, "cmdSave").PerformClick();
                        Assert.EndsWith("Restore completed.", answers.Seen.Last());
                    }
                }
                // The file comes back under Millennium/Config in the config home.
                Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "appdata", "SelriRa", "Millennium", "Config", "Data", "A.ndl")));
            });
        }

        [Fact]
        public void RestoreFromMissingFolder_SaysSoAndCopiesNothing_ThenAppBoxAndExit()
        {
            WithConfigFolder(dir =>
            {
                using (var form = new frmMain())
                {
                    form.Show();
                    Find<RadioButton>(form, "rbtRescue").Checked = true;
                    // The folder does not exist, so the tree has nothing to list from it.
                    ChooseFolder(form, Path.Combine(dir, "none"));
                    var tree = Find<TriStateTreeViewNET>(form);
                    // The application roots' children are present but have no children of their
                    // own.
                    Assert.All(tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()), n => Assert.Empty(n.Nodes));
                    using (var answers = new DialogAnswers(form))
                    {
                        Find<Button>(form, "cmdSave").PerformClick();
                        // Exactly one dialog: the save stops at the folder check and copies
                        // nothing.
                        Assert.Equal(new[] { "Error: The backup folder does not exist: choose one." }, answers.Seen);
                    }
                    // Unticking FocusCut removes its root from the tree.
                    Find<CheckBox>(form, "chkFocusCut").Checked = false;
                    Assert.Equal(new[] { "MILLENNIUM III" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Name));
                    // No DialogAnswers is running, so exit must close and dispose the form without
                    // showing a dialog.
                    Find<Button>(form, "cmdExit").PerformClick();
                    Assert.True(form.IsDisposed);
                }
                // The config home was never created, so neither the restore nor exit wrote
                // anything.
                Assert.False(Directory.Exists(Path.Combine(dir, "appdata")));
            });
        }

        [Fact]
        public void Toggling_PushesStateToChildrenAndSumsItUpInParents()
        {
            // No form or handle is needed: the state changes go through UpdateState and
            // ToggleTreeNodeState.
            var tree = new TriStateTreeViewNET();
            var root = new TriStateTreeNode("root", "root", true);
            tree.Nodes.Add(root);
            TriStateTreeNode leaf = root.AddSubNode("leaf", 0);
            TriStateTreeNode folder = root.AddSubNode("folder", 0);
            TriStateTreeNode file1 = folder.AddSubNode("file1", 1), file2 = folder.AddSubNode("file2", 1);
            // The false argument gives a node without a check box; its StateImageIndex stays -1.
            TriStateTreeNode noBox = root.AddSubNode("nobox", 0, false);
            var toggled = new List<string>();
            // AfterToggle gets the name of the clicked node only; the nodes the change spreads to
            // do not raise it.
            tree.AfterToggle += name => toggled.Add(name);

            // A click flips the node, then the tree pushes its state down and sums it up above.
            void Click(TriStateTreeNode node) { node.UpdateState(null); tree.ToggleTreeNodeState(node); }
            Click(file1);
            // One file of two is ticked, so folder and root are both mixed.
            Assert.Equal(CheckState.Indeterminate, folder.CheckState);
            Assert.Equal(CheckState.Indeterminate, root.CheckState);
            Click(file2);
            // With both files ticked, folder is fully checked.
            Assert.Equal(CheckState.Checked, folder.CheckState);
            // A child without a check box counts as unchecked.
            Click(leaf);
            // Under root, leaf and folder are ticked and nobox counts as unticked, so root stays
            // mixed.
            Assert.Equal(CheckState.Indeterminate, root.CheckState);

            // Mixed goes to unchecked in one click, and so does all below it that has a check box.
            Click(root);
            Assert.True(new[] { root, leaf, folder, file1, file2 }.All(n => n.CheckState == CheckState.Unchecked));
            Click(root);
            Assert.True(new[] { root, leaf, folder, file1, file2 }.All(n => n.StateImageIndex == (int)TriStateTreeNode.IMG_CHECK_STATE.CHECKED));
            Assert.Equal(-1, noBox.StateImageIndex);
            // Only the five clicks are recorded, in order; the spreading raised no events.
            Assert.Equal(new[] { "file1", "file2", "leaf", "root", "root" }, toggled);
        }

        [Fact]
        public void ClickOnANodesText_ChangesNoTick()
        {
            using (var form = new Form())
            {
                // Docked in a shown form, so the nodes have bounds for hit testing.
                var tree = new TriStateTreeViewNET { Dock = DockStyle.Fill };
                form.Controls.Add(tree);
                var root = new TriStateTreeNode("root", "root", true);
                tree.Nodes.Add(root);
                TriStateTreeNode folder = root.AddSubNode("folder", 0, true, CheckState.Checked);
                folder.AddSubNode("file", 1, true, CheckState.Checked);
                root.AddSubNode("other", 0).AddSubNode("file2", 1);
                // Set by hand, since the children are mixed: folder is ticked and other is not.
                root.CheckState = CheckState.Indeterminate;
                root.ExpandAll();
                form.Show();
                var toggled = new List<string>();
                tree.AfterToggle += name => toggled.Add(name);

                // The middle of the root's text, right of its state image.
                Rectangle text = root.Bounds;
                AlriRoTests.Raise(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, text.X + text.Width / 2, text.Y + text.Height / 2, 0));
                // Folder keeps its tick and no toggle is raised, so a click on the text changes
                // nothing.
                Assert.Equal(CheckState.Checked, folder.CheckState);
                Assert.Empty(toggled);
            }
        }
    }
}
