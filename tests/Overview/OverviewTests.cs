/*
 * Drives the graph overview window of the query dialog on a sample database, calling its private
 * members through reflection. F fetches a field of the window, Click fires a tool strip item, and
 * Press and Raise call protected mouse handlers. Start signs a user in and creates the query
 * dialog and the overview window. The constructor first resets the overview settings in the
 * registry and installs a Dialogs hook that answers each dialog the window opens, using _term,
 * _file, _fileType and _answer as set by the test beforehand. Tests check the nodes and links on
 * the flow canvas, the tree paths, and settings read back after a new Start.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lassalle.Flow;
using Microsoft.Win32;
using Xunit;
using com.mivenia.query.core;
using com.mivenia.query.dialogs;
using tests.Services;
using Assert = Xunit.Assert;

namespace tests.Overview
{
    /// <summary>lorneRa's graphic analysis (DlgOverview) as the window shows it, on a fresh sample database; the settings
    /// lie where mivenia keeps its own (the key exists wherever mivenia is installed).</summary>
    public class OverviewTests : Picdb.PicdbTest, IDisposable
    {
        /// <summary>
        /// The registry key, under the current user, where the overview settings with the
        /// 'Uebersicht' prefix are kept.
        /// </summary>
        private const string Key = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private DlgQuery _query;
        private DlgOverview _dlg;
        private readonly Dialogs _dialogs;
        private string _term, _file;
        /// <summary>
        /// The index to choose in the file dialog's type list; -1 leaves the dialog's own choice.
        /// </summary>
        private int _fileType = -1;
        /// <summary>
        /// The type names of all dialogs the hook has seen, in order, so a test can check that one
        /// was shown.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _shown = new System.Collections.Generic.List<string>();
        /// <summary>
        /// The result returned for any dialog that is neither a term dialog nor a file dialog.
        /// </summary>
        private DialogResult _answer = DialogResult.Yes;

        public OverviewTests()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Key))
            {
                // Removing all overview values means each test starts from the window's defaults,
                // except UebersichtStufe1, which is set to 1.
                foreach (var name in key.GetValueNames().Where(n => n.StartsWith("Uebersicht"))) key.DeleteValue(name);
                key.SetValue("UebersichtStufe1", "1");
            }
            Start("admin");
            // a term dialog (DlgNew) gets _term, a file dialog _file, every other window (message, preview) _answer
            _dialogs = new Dialogs(f =>
            {
                _shown.Add(f.GetType().Name);
                // A file dialog is recognized by its type name and a title starting with 'Als '.
                // The hook fills it in and presses its accept button itself, then answers OK.
                bool file = f.GetType().Name == "DialogForm" && f.Text.StartsWith("Als ");
                if (f is DlgNew) Find<ComboBox>(f).Text = _term;
                // The type list is the drop-down-only combo box; the file name box is the editable
                // one.
                if (file && _fileType >= 0) ((ComboBox)Find<Control>(f, c => c is ComboBox cb && cb.DropDownStyle == ComboBoxStyle.DropDownList)).SelectedIndex = _fileType;
                if (file) Find<Control>(f, c => c is ComboBox cb && cb.DropDownStyle == ComboBoxStyle.DropDown).Text = _file;
                if (file) ((IButtonControl)f.AcceptButton).PerformClick();
                return f is DlgNew || file ? DialogResult.OK : _answer;
            });
        }

        /// <summary>
        /// Disposes the hook, the window and the query dialog, then calls the base class's Dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            _dialogs.Dispose();
            _dlg.Dispose();
            _query.Dispose();
            Dispose();
        }

        /// <summary>Signs in and opens the window as lorneRa does; the graph then covers all years.</summary>
        private void Start(string user)
        {
            // Start may be called again within a test to reopen the window, which then reads the
            // stored settings anew, so the previous window and dialog are disposed first.
            _dlg?.Dispose();
            _query?.Dispose();
            Mivenia32.ConnectToDb(user, user);
            _query = new DlgQuery();
            _dlg = new DlgOverview(_query);
            _dlg.Show();
            // InitTrees fills the term trees that the tree tests and Path read.
            _dlg.InitTrees();
            F<RadioButton>("_radioDatumOhneBegrenzung").Checked = true;
        }

        private T F<T>(string name) => (T)typeof(DlgOverview).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_dlg);
        private void Click(string item) => F<ToolStripItem>(item).PerformClick();
        private AddFlow Canvas => F<AddFlow>("_canvas");
        /// <summary>
        /// The root is the one node with no incoming link; Single throws if there is none or more
        /// than one.
        /// </summary>
        private Node Root => Canvas.Nodes.Single(n => n.InLinks.Count == 0);
        private Node N(string text) => Canvas.Nodes.Single(n => n.Text == text);
        /// <summary>
        /// The node texts are sorted, so tests compare the graph's content regardless of drawing
        /// order.
        /// </summary>
        private string[] Texts => Canvas.Nodes.Select(n => n.Text).OrderBy(t => t).ToArray();
        /// <summary>
        /// The centre of a node in canvas coordinates, before zoom and scrolling.
        /// </summary>
        private static PointF C(Node n) => new PointF(n.Location.X + n.Size.Width / 2, n.Location.Y + n.Size.Height / 2);

        /// <summary>Shows the graph of a top term of the given list ("Schlagworte", "Orte", ...).</summary>
        private void Show(string list, string term)
        {
            // The menu item name is the list name in lower case, then 'ToolStripMenuItem', then
            // the list name again, as in orteToolStripMenuItemOrte for 'Orte'.
            Click(list.ToLower() + "ToolStripMenuItem" + list);
            var combo = F<ToolStripComboBox>("toolStripComboBoxFavoriten");
            // Items read 'term | count', so the prefix match picks the term, and selecting it
            // draws its graph.
            combo.SelectedIndex = combo.Items.Cast<string>().ToList().FindIndex(i => i.StartsWith(term + " |"));
        }

        /// <summary>A mouse click (down and up) on a node of the graph.</summary>
        private void Press(Node node, MouseButtons button)
        {
            var p = C(node);
            // Canvas coordinates are scaled by the zoom and shifted by AutoScrollPosition, which
            // is zero or negative, to give the client point the handlers expect.
            var e = new MouseEventArgs(button, 1, (int)(p.X * Canvas.Zoom.X) + Canvas.AutoScrollPosition.X, (int)(p.Y * Canvas.Zoom.Y) + Canvas.AutoScrollPosition.Y, 0);
            foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(AddFlow).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Canvas, new object[] { e });
        }

        private static T Find<T>(Control c) where T : Control => (T)Find<Control>(c, x => x is T);

        /// <summary>
        /// Searches the direct children first and only then descends into each child in turn;
        /// returns null when nothing matches.
        /// </summary>
        private static Control Find<T>(Control c, Func<Control, bool> match) =>
            c.Controls.Cast<Control>().FirstOrDefault(match) ?? c.Controls.Cast<Control>().Select(x => Find<T>(x, match)).FirstOrDefault(x => x != null);

        /// <summary>
        /// Looks up the protected handler by name and by the exact type of the event argument, so
        /// overloads that take MouseEventArgs and EventArgs are told apart.
        /// </summary>
        private void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        /// <summary>A right click on a term in one of the trees (its context menu opens).</summary>
        private void RightClick(string tree, string term)
        {
            // Tab 1 holds the trees. EnsureVisible and DoEvents let the node get its real bounds
            // before the click point is taken from them.
            F<TabControl>("tabControl1").SelectedIndex = 1;
            var tv = F<TreeView>(tree);
            var node = Find(tv.Nodes, term);
            node.EnsureVisible();
            Application.DoEvents();
            Raise(tv, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
            // The menu that the click opened is hidden again; its items are then fired with Click.
            F<ContextMenuStrip>("contextMenuStripTree").Hide();
        }

        /// <summary>
        /// Searches depth first in tree order; the first node with that text wins.
        /// </summary>
        private static TreeNode Find(TreeNodeCollection nodes, string text) =>
            nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : Find(n.Nodes, text)).FirstOrDefault(n => n != null);

        private string Path(string tree, string term)
        {
            var n = Find(F<TreeView>(tree).Nodes, term);
            // FullPath joins the node texts from the tree's top node, such as Orte, with
            // backslashes.
            return n == null ? null : n.FullPath;
        }

        [Fact]
        public void TopList_ListsTermsByCount_AndDrawsTheFirstWithNoNodeInError()
        {
            Click("orteToolStripMenuItemOrte");
            var items = F<ToolStripComboBox>("toolStripComboBoxFavoriten").Items.Cast<string>().ToArray();
            // The first item is empty, and the terms follow by picture count: 5, 4, 3.
            Assert.Equal(new[] { "", "Deutschland | 5", "Bayern | 4", "München | 3" }, items.Take(4));
            Assert.Equal("Deutschland", Root.Text);
            // A red fill would mark a node in error.
            Assert.DoesNotContain(Canvas.Nodes.Cast<Node>(), n => n.FillColor == Color.Red);
        }

        [Fact]
        public void TopBegriffe_OffersTheFourLists_AndDrawsFromTheChosenOne()
        {
            var button = F<ToolStripDropDownButton>("toolStripDropDownButtonBegriffe");
            button.ShowDropDown();
            var items = button.DropDownItems.Cast<ToolStripItem>().ToList();
            Assert.Equal(new[] { "Schlagworte", "Orte", "Kategorien", "Personen" }, items.Select(i => i.Text));
            items[1].PerformClick();
            Assert.Equal("Deutschland", Root.Text);
        }

        [Fact]
        public void Graph_ShowsTheRelatedTermsOfTheChosenTerm()
        {
            Show("Orte", "Rom");
            // Rom's graph holds seven nodes, and related terms keep their tree structure:
            // Fernreisen hangs under Reisen, Strand under Urlaub.
            Assert.Equal(new[] { "Anna Schmidt", "Fernreisen", "Lisa Weber", "Reisen", "Rom", "Strand", "Urlaub" }, Texts);
            Assert.Equal("Rom", Root.Text);
            Assert.Equal(N("Reisen"), N("Fernreisen").InLinks.Cast<Link>().Single().Org);
            Assert.Equal(N("Urlaub"), N("Strand").InLinks.Cast<Link>().Single().Org);
            // The labels count the graph's terms per list; 2 + 1 + 2 + 2 gives the seven nodes.
            Assert.Equal(new[] { "2", "1", "2", "2" }, new[] { "_lblCountSchlagworte", "_lblCountOrte", "_lblCountKategorien", "_lblCountPersonen" }.Select(l => F<Label>(l).Text));
        }

        [Fact]
        public void Graph_LeavesOutTermsBelowTheMinimumOfPictures()
        {
            Show("Orte", "Rom");
            F<TrackBar>("_trackStufe1").Value = 2;
            // Setting Value alone redraws nothing; the mouse-leave handler applies the new
            // minimum, and with 2 pictures three terms drop out.
            Raise(F<TrackBar>("_trackStufe1"), "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(new[] { "Lisa Weber", "Reisen", "Rom", "Urlaub" }, Texts);
        }

        [Fact]
        public void Layouts_PutTheRootOnTheChosenSide()
        {
            Show("Orte", "Rom");
            var others = Canvas.Nodes.Where(n => n != Root).ToList();
            // East puts the root on the left and West on the right. The radial layout puts it
            // strictly inside the box spanned by the other nodes.
            foreach (var (button, side) in new[] { ("North", "top"), ("South", "bottom"), ("East", "left"), ("West", "right"), ("Radial", "middle") })
            {
                Click("toolStripButtonTree" + button);
                var r = C(Root);
                var xs = others.Select(n => C(n).X).ToList();
                var ys = others.Select(n => C(n).Y).ToList();
                // The checks run in order, so a root that is both above and left of the others
                // counts as 'top'.
                var found = r.Y < ys.Min() ? "top" : r.Y > ys.Max() ? "bottom" : r.X < xs.Min() ? "left" : r.X > xs.Max() ? "right"
                          : xs.Min() < r.X && r.X < xs.Max() && ys.Min() < r.Y && r.Y < ys.Max() ? "middle" : "?";
                Assert.Equal(side, found);
            }
        }

        [Fact]
        public void Zoom_InOutWheelOriginalAndAll()
        {
            Show("Orte", "Rom");
            // Each zoom-in multiplies by 1.3, and each zoom-out and each wheel notch down by 0.7:
            // from 1 the zoom goes to 1.3, then 0.91, then 0.637 after the wheel delta of -120.
            Click("toolStripButtonZoomOrig");
            Click("toolStripButtonZoomIn");
            Assert.Equal(1.3f, Canvas.Zoom.X, 3);
            Click("toolStripButtonZoomOut");
            Assert.Equal(0.91f, Canvas.Zoom.X, 3);
            typeof(AddFlow).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Canvas, new object[] { new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120) });
            Assert.Equal(0.637f, Canvas.Zoom.X, 3);
            Click("toolStripButtonZoomAll");
            var size = Canvas.Extent;
            // Zoom all fits the graph: the zoom becomes the smaller of the two ratios of client
            // size to graph extent.
            Assert.Equal(Math.Min(Canvas.ClientSize.Width / size.Width, Canvas.ClientSize.Height / size.Height), Canvas.Zoom.X, 3);
        }

        [Fact]
        public void Refresh_DropsTheExpansion_ClearEmptiesTheGraph()
        {
            // With level 1 set to 2 before the restart, the graph starts with four nodes.
            // Expanding Urlaub brings back all seven.
            Registry.SetValue(@"HKEY_CURRENT_USER\" + Key, "UebersichtStufe1", "2");
            Start("admin");
            Show("Orte", "Rom");
            Press(N("Urlaub"), MouseButtons.Right);
            F<ContextMenuStrip>("contextMenuNode").Hide();
            Click("erweiternToolStripMenuItem");
            Assert.Equal(new[] { "Anna Schmidt", "Fernreisen", "Lisa Weber", "Reisen", "Rom", "Strand", "Urlaub" }, Texts);
            Assert.Equal(N("Urlaub"), N("Strand").InLinks.Cast<Link>().Single().Org);
            // Refresh redraws from the settings, so the expansion is lost. Clear removes all nodes
            // and the chosen term.
            Click("toolStripButtonRefresh");
            Assert.Equal(new[] { "Lisa Weber", "Reisen", "Rom", "Urlaub" }, Texts);
            Click("toolStripButtonClear");
            Assert.Equal(0, Canvas.Nodes.Count);
            Assert.Equal("", F<ToolStripComboBox>("toolStripComboBoxFavoriten").Text);
        }

        [Fact]
        public void Grid_IsSwitchedOnAndOff()
        {
            Click("toolStripButtonShowGrid");
            // The button toggles the canvas grid and the page grid together.
            Assert.True(Canvas.Grid.Draw && Canvas.PageGrid.Draw);
            Click("toolStripButtonShowGrid");
            Assert.False(Canvas.Grid.Draw || Canvas.PageGrid.Draw);
        }

        [Fact]
        public void Settings_AreStoredAndReadBackAtTheNextStart()
        {
            Click("toolStripButtonEinstellungen");
            // The first click on the settings button collapses the settings panel.
            Assert.True(F<SplitContainer>("splitContainer9").Panel2Collapsed);
            Show("Orte", "Rom");
            F<CheckBox>("_chkPersonen").Checked = false;
            Assert.DoesNotContain("Lisa Weber", Texts);
            F<NumericUpDown>("_txtAnzahlTopBegriffe").Value = 20;
            F<TrackBar>("_trackBarStufeN").Value = 3;
            // The scroll handler updates the label beside the track bar. The restart then shows
            // all four settings read back.
            Raise(F<TrackBar>("_trackBarStufeN"), "OnScroll", EventArgs.Empty);
            Start("admin");
            Assert.Equal(new object[] { false, 20m, 3, "3" }, new object[] { F<CheckBox>("_chkPersonen").Checked,
                F<NumericUpDown>("_txtAnzahlTopBegriffe").Value, F<TrackBar>("_trackBarStufeN").Value, F<Label>("_lblStufeN").Text });
        }

        [Fact]
        public void Export_WritesTheImageAndTheSvgWithNodesAndLinks()
        {
            Show("Orte", "Rom");
            var image = System.IO.Path.GetTempFileName() + ".bmp";
            var svg = image + ".svg";
            _file = image;
            Click("toolStripButtonExportImage");
            _file = svg;
            // after saving, the SVG is handed to the desktop's viewer; a machine without one reports that
            var e = Record.Exception(() => Click("toolStripButtonExportVektor"));
            Assert.True(e == null || e is System.ComponentModel.Win32Exception, e?.ToString());
            // A bitmap file starts with the characters 'BM'.
            Assert.Equal("BM", new string(System.IO.File.ReadAllText(image).Take(2).ToArray()));
            var doc = new System.Xml.XmlDocument();
            doc.Load(svg);
            // Seven nodes become seven paths, and the six links of this tree become six lines; the
            // texts must match the node texts.
            Assert.Equal(7, doc.GetElementsByTagName("path").Count);
            Assert.Equal(6, doc.GetElementsByTagName("line").Count);
            Assert.Equal(Texts, doc.GetElementsByTagName("text").Cast<System.Xml.XmlNode>().Select(t => t.InnerText).OrderBy(t => t));
            // a format with no encoder (here EMF) is not written as PNG under its name
            _fileType = 1;
            _file = image + ".emf";
            Click("toolStripButtonExportImage");
            Assert.False(System.IO.File.Exists(_file));
        }

        [Fact]
        public void PrintPreview_ShowsThePages()
        {
            // needs a printer (CUPS with cups-pdf, see README)
            if (!new System.Drawing.Printing.PrinterSettings().IsValid) return;
            Show("Orte", "Rom");
            Click("toolStripButtonPrintPreview");
            // The preview dialog passes through the hook, which records its type name.
            Assert.Contains("PrintPreviewDialog", _shown);
        }

        [Fact]
        public void NodeMenu_SearchMarksThePictures_ShowsInTree_Moves_NoResearchOffline()
        {
            Show("Orte", "Rom");
            // A left click selects the node for the menu item clicked next; the search then marks
            // the three pictures of that person.
            Press(N("Lisa Weber"), MouseButtons.Left);
            Click("suchenToolStripMenuItem");
            Assert.Equal(3, Mivenia32.AnzahlMakiert);
            Press(N("Strand"), MouseButtons.Left);
            Click("imBaumAnzeigenToolStripMenuItem");
            Assert.Equal(1, F<TabControl>("tabControl1").SelectedIndex);
            Assert.Equal("Strand", F<TreeView>("_tvWorte").SelectedNode.Text);
            Show("Orte", "Deutschland");
            Press(N("München"), MouseButtons.Left);
            // The move asks for the new parent in a term dialog, which the hook fills with
            // Hamburg. München then hangs under Hamburg both in the graph and in the place tree.
            _term = "Hamburg";
            Click("verschiebenToolStripMenuItem1");
            Assert.Equal(N("Hamburg"), N("München").InLinks.Cast<Link>().Single().Org);
            Assert.Equal(@"Orte\Deutschland\Hamburg\München", Path("_tvOrte", "München"));
            // Going offline must disable the research item.
            F<com.mivenia.framework.common.NetworkConnectionAvailability>("_networkConnectionAvailability").IsOnline = false;
            Assert.False(F<ToolStripMenuItem>("recherchierenToolStripMenuItem").Enabled);
        }

        [Fact]
        public void TreeMenu_DeletesRenamesAndMovesTerms()
        {
            // Four tree edits: delete a keyword, rename one through the term dialog, move one a
            // level up, and move a place under another. A new Start then reads them back from the
            // database.
            RightClick("_tvWorte", "Katze");
            Click("löschenToolStripMenuItem");
            RightClick("_tvWorte", "Strand");
            _term = "Sandstrand";
            Click("umbenennenToolStripMenuItem");
            RightClick("_tvWorte", "Dackel");
            Click("eineEbeneHöherToolStripMenuItem");
            RightClick("_tvOrte", "Rom");
            _term = "Deutschland";
            Click("anAndereStelleToolStripMenuItem");
            Start("admin");
            Assert.Equal(new[] { null, @"Schlagworte\Urlaub\Sandstrand", @"Schlagworte\Tiere\Dackel", @"Orte\Deutschland\Rom" },
                new[] { Path("_tvWorte", "Katze"), Path("_tvWorte", "Sandstrand"), Path("_tvWorte", "Dackel"), Path("_tvOrte", "Rom") });
        }

        [Fact]
        public void TreeMenu_OnlyForUsersWithTheRightToChangeThatTree()
        {
            // This user may change keywords but not places, so the place tree's delete and move
            // items are disabled.
            Start("anna");
            RightClick("_tvWorte", "Katze");
            Assert.True(F<ToolStripMenuItem>("löschenToolStripMenuItem").Enabled);
            RightClick("_tvOrte", "Rom");
            Assert.False(F<ToolStripMenuItem>("löschenToolStripMenuItem").Enabled || F<ToolStripMenuItem>("anAndereStelleToolStripMenuItem").Enabled);
        }

        [Fact]
        public void EmptyTopList_ShowsNothing()
        {
            // Deleting every top place leaves the places list with only its empty item and the
            // graph empty.
            foreach (var ort in Mivenia32.GetTopBegriffe(BegriffsTyp.Ort)) Mivenia32.KnotenLoeschen(Mivenia32.DbFunktion.Orte, ort.Begriff);
            Click("orteToolStripMenuItemOrte");
            Assert.Equal(new[] { "" }, F<ToolStripComboBox>("toolStripComboBoxFavoriten").Items.Cast<string>());
            Assert.Equal(0, Canvas.Nodes.Count);
        }
    }
}
