/*
 * Drives the DlgQuery window and DlgDiagnose on the per-test database by calling their private
 * handlers and reading their private fields through reflection, without clicking. Window logs in
 * and shows the dialog, Open drops ConsoleTests' PQL file onto it, and Choose selects a statement.
 * The statement tests follow that order before filling parameters and executing. Dialogs from
 * tests.Services catches the modal dialogs, records their titles and answers them through its
 * callback. The exit-by-Escape test needs a real message loop, which ProgramThread provides.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.query.core;
using com.mivenia.query.dialogs;
using tests.Services;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Query
{
    /// <summary>lorneRa's window (DlgQuery) on the sample database, driven through its own handlers.</summary>
    public class WindowTests : Picdb.PicdbTest
    {
        /// <summary>
        /// Reads a private instance field by its exact name. A wrong name makes GetField return
        /// null, and the call then throws.
        /// </summary>
        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Given a Type, this calls a static method with a null target, and otherwise an instance
        /// method of the object. The overload is chosen from the arguments' runtime types, so a
        /// null argument would throw in GetType.
        /// </summary>
        private static object Call(object o, string name, params object[] args) =>
            (o as Type ?? o.GetType()).GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(o is Type ? null : o, args);

        /// <summary>The window as Program starts it with user and password.</summary>
        private static DlgQuery Window(string user = "admin")
        {
            var dlg = new DlgQuery();
            // The tests use logins whose password equals the user name.
            dlg.Authenticate(user, user);
            dlg.Show();
            return dlg;
        }

        private static void Open(DlgQuery dlg)
        {
            // A FileDrop data object holding one path, passed to the drag-drop handler with the
            // Copy effect, as a dropped file would be.
            var data = new DataObject(DataFormats.FileDrop, new[] { ConsoleTests.Pql });
            Call(dlg, "DlgQueryDragDrop", dlg, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// Setting SelectedItem raises the combo box's change event, just as a user's choice would.
        /// </summary>
        private static void Choose(DlgQuery dlg, string statement) => Field<ComboBox>(dlg, "_cbStatements").SelectedItem = statement;

        [Fact]
        public void WithoutArguments_TheLoginDialogLogsIn()
        {
            // With empty credentials a message comes first, then the login form. The callback
            // fills the form's two text boxes, presses its accept button, and answers OK to
            // everything else.
            using (var dlg = new DlgQuery())
            using (var dialogs = new Dialogs(f =>
            {
                if (f is DlgAuthentication)
                {
                    var boxes = f.Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = boxes[1].Text = "admin";
                    ((Button)f.AcceptButton).PerformClick();
                }
                return DialogResult.OK;
            }))
            {
                dlg.Authenticate("", "");
                dlg.Show();
                Assert.Equal(2, dialogs.Titles.Count); // "Kennung und Passwort ... benötigt", then the login dialog
                Assert.True(Field<bool>(dlg, "_bAuthenticated"));
            }
        }

        [Fact]
        public void WithAWrongPassword_NoLogin()
        {
            using (var dlg = new DlgQuery())
            using (var dialogs = new Dialogs())
            {
                dlg.Authenticate("admin", "falsch");
                // A wrong password brings up a single message and leaves the window
                // unauthenticated.
                Assert.Equal(new[] { "mivenia Anmeldung" }, dialogs.Titles);
                Assert.False(Field<bool>(dlg, "_bAuthenticated"));
            }
        }

        [Fact]
        public void WithUserAndPassword_TheWindowShowsTheTermTreesAndTheMarkedCount()
        {
            using (var dlg = Window())
            {
                Assert.Equal("Markierte Bilder: 2", Field<ToolStripStatusLabel>(dlg, "_tsMarkiert").Text);
                // Each tree hangs under one root node. Tiere is its third child.
                Assert.Equal("Tiere", Field<TreeView>(dlg, "_tvWorte").Nodes[0].Nodes[2].Text);
                Assert.Equal("Familie", Field<TreeView>(dlg, "_tvKategorien").Nodes[0].Nodes[0].Text);
                // Three persons at the top level of the person tree.
                Assert.Equal(3, Field<TreeView>(dlg, "_tvPersonen").Nodes[0].Nodes.Count);
            }
        }

        [Fact]
        public void FindBoxAndDoubleClick_PutTheTermIntoTheParameterLastUsed()
        {
            using (var dlg = Window())
            {
                // Typing part of a name selects a matching place and shows its full path in the
                // label.
                Field<TextBox>(dlg, "txtFindOrt").Text = "Mün";
                Assert.Equal("Orte - Deutschland - Bayern - München", Field<Label>(dlg, "_lbPath").Text);

                // Focusing parameter 2 makes it the box that the next tree double-click fills.
                Call(dlg, "TxtParam2GotFocus", dlg, EventArgs.Empty);
                TreeNode node = Field<TreeView>(dlg, "_tvOrte").SelectedNode;
                Call(dlg, "TvOrteNodeMouseDoubleClick", dlg, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                Assert.Equal("München", Field<TextBox>(dlg, "txtParam2").Text);
            }
        }

        [Fact]
        public void OpenedStatementWithParameters_MarksThePictures()
        {
            using (var dlg = Window())
            {
                Open(dlg);
                // Dropping the file reads all four statements.
                Assert.Equal("Es wurden 4 Abfragen gelesen", Field<ToolStripStatusLabel>(dlg, "_statusLabel").Text);
                Choose(dlg, "Schlagwort");
                // The parameter label comes from the <Schlagwort> hint after $1. GenerateSql
                // returns false here but true for the report statement below.
                Assert.False((bool)Call(dlg, "GenerateSql"));
                Assert.Equal("Schlagwort", Field<Label>(dlg, "lblParam1").Text);

                Field<TextBox>(dlg, "txtParam1").Text = "Dackel";
                // The parameter is inserted into the SQL first, and only then is the statement
                // run.
                Call(dlg, "BtnParameterEinsetzenClick", dlg, EventArgs.Empty);
                Call(dlg, "BtnExecuteClick", dlg, EventArgs.Empty);

                Assert.Contains("Es wurden 2 Bilder  markiert.", Field<TextBox>(dlg, "_txtResult").Text);
                Assert.Equal("Markierte Bilder: 2", Field<ToolStripStatusLabel>(dlg, "_tsMarkiert").Text);
            }
        }

        [Fact]
        public void StatementWithoutBildID_RunsAsReport()
        {
            using (var dlg = Window())
            {
                Open(dlg);
                Choose(dlg, "Je Kategorie");
                Assert.True((bool)Call(dlg, "GenerateSql"));
                Call(dlg, "BtnExecuteClick", dlg, EventArgs.Empty);
                Assert.Equal("Es wurden 3 Sätze gefunden.", Field<ToolStripStatusLabel>(dlg, "_statusLabel").Text);
                Assert.Contains("Fernreisen;1", Field<TextBox>(dlg, "_txtResult").Text);
                Assert.Equal(2L, Mivenia32.AnzahlMakiert); // a report marks nothing
            }
        }

        [Fact]
        public void EditedStatement_IsSaved_AndCleared()
        {
            string file = Path.GetTempFileName();
            using (var dlg = Window())
            using (new Dialogs())
            {
                Open(dlg);
                // Pointing CurrentFileName at a temp file sends the save there instead of into the
                // shared PQL file.
                dlg.CurrentFileName = file;
                Choose(dlg, "Schlagwort");
                Field<TextBox>(dlg, "_txtBeschreibung").Text = "Neu beschrieben";
                Call(dlg, "BtnSaveQueryClick", dlg, EventArgs.Empty);
                string saved = File.ReadAllLines(file).Single(l => l.StartsWith("Schlagwort;"));
                // The saved line has its SQL keywords in capitals and the new description. The
                // file keeps four lines in all.
                Assert.Equal("Schlagwort;SELECT BildID FROM SCHLAGWORT WHERE BildID = SCHLAGWORT.bild AND SCHLAGWORT.name = '$1<Schlagwort>';~Neu beschrieben", saved);
                Assert.Equal(4, File.ReadAllLines(file).Length);

                // Clearing removes the chosen statement from the list.
                Call(dlg, "BtnClearSqlClick", dlg, EventArgs.Empty);
                Assert.DoesNotContain("Schlagwort", Field<ComboBox>(dlg, "_cbStatements").Items.Cast<string>());
            }
            File.Delete(file);
        }

        [Fact]
        public void ConvertSql_WritesKeywordsLarge_AndBlocksChanges()
        {
            // ConvertSql is static. Keywords become capitals, runs of spaces and tabs collapse to
            // one space, and a parenthesis gets a space on each side.
            Assert.Equal("SELECT BildID FROM BILD WHERE id IN ( 1,2 ) AND text IS NULL ORDER BY id",
                Call(typeof(DlgQuery), "ConvertSql", "select  BildID from BILD\twhere id in(1,2) and text is null order by id"));
            // The DELETE keyword is replaced by ??? and the rest is kept.
            Assert.Equal("??? FROM MARKIERUNG", Call(typeof(DlgQuery), "ConvertSql", "delete from MARKIERUNG"));
        }

        [Fact]
        public void ClearMarks_EmptiesTheMarkedCount()
        {
            using (var dlg = Window())
            {
                Call(dlg, "BtnClearMarksClick", dlg, EventArgs.Empty);
                Assert.Equal("Markierte Bilder: 0", Field<ToolStripStatusLabel>(dlg, "_tsMarkiert").Text);
                // With no marks left, the clear button is disabled.
                Assert.False(Field<Button>(dlg, "_btnClearMarks").Enabled);
            }
        }

        [Fact]
        public void ExportResult_WritesLorneRaTxtIntoTheChosenFolder()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            using (var dlg = Window())
            using (var dialogs = new Dialogs())
            {
                Field<TextBox>(dlg, "_txtResult").Text = "Ergebnis";
                // The preset SelectedPath decides the folder the export writes to.
                Field<FolderBrowserDialog>(dlg, "folderBrowserDialog").SelectedPath = folder;
                Call(dlg, "BtnExportResultClick", dlg, EventArgs.Empty);
                // The trim allows for a byte-order mark and a trailing line break in the written
                // file.
                Assert.Equal("Ergebnis", File.ReadAllText(Path.Combine(folder, "lorneRa.txt")).Trim('\uFEFF', '\r', '\n'));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AboutButton_ShowsTheAboutBox()
        {
            using (var dlg = Window())
            {
                Form shown = null;
                // The callback only remembers which form the handler shows.
                using (new Dialogs(f => { shown = f; return DialogResult.OK; }))
                    Call(dlg, "BtnAboutClick", dlg, EventArgs.Empty);
                Assert.IsType<com.mivenia.video.dialogs.DlgAbout>(shown);
            }
        }

        [Fact]
        public void Diagnose_ShowsTheLogs_SetsLevelsAndTracing()
        {
            // Tracing is a global LogManager flag, so it is saved here and restored after the
            // dialog closes.
            bool tracing = LogManager.IsTraceEnabled;
            using (var dlg = new DlgDiagnose())
            {
                dlg.Show();
                Field<TextBox>(dlg, "txtFehler").Text = "eins Fehler zwei";
                Field<TextBox>(dlg, "_txtFindInError").Text = "Fehler";
                Call(dlg, "BtnFindInErrorClick", dlg, EventArgs.Empty);
                // The search selects the first hit: Fehler starts at index 5 of "eins Fehler
                // zwei".
                Assert.Equal(5, Field<TextBox>(dlg, "txtFehler").SelectionStart);

                TreeView tree = Field<TreeView>(dlg, "treeView1");
                // The nodes follow the logger name in parts. The path mivenia then query below the
                // first node stands for com.mivenia.query.
                TreeNode query = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "mivenia").Nodes.Cast<TreeNode>().Single(n => n.Text == "query");
                tree.SelectedNode = query;
                Field<ComboBox>(dlg, "_cbLevels").SelectedItem = "WARN";
                // Choosing a level configures that logger at once and switches the node to the
                // warning icon.
                Assert.Equal("WARN", LogManager.GetLoggerLevel("com.mivenia.query"));
                Assert.Equal((int)DiagnoseIcon.WarningIcon, query.ImageIndex);
                // An empty level resets the logger so that later tests are not affected.
                LogManager.ConfigureLogger("com.mivenia.query", "");

                // The check box sets the global flag to the opposite of its starting value.
                Field<CheckBox>(dlg, "_chkTracing").Checked = !tracing;
                Assert.Equal(!tracing, LogManager.IsTraceEnabled);
            }
            LogManager.IsTraceEnabled = tracing;
        }

        [Fact]
        public void EscapeWithYes_AsksOnceAndEndsTheProgram()
        {
            Dialogs dialogs = null;
            // ProgramThread runs the window in its own message loop. The assertion fails if the
            // program has not ended within 30000 ms.
            Assert.True(tests.Services.ProgramThread.Run(() =>
            {
                var dlg = Window();
                // BeginInvoke posts the Escape press, so it runs only after Application.Run has
                // started the loop.
                dlg.BeginInvoke((MethodInvoker)(() => Call(dlg, "DlgQueryKeyDown", dlg, new KeyEventArgs(Keys.Escape))));
                using (dialogs = new Dialogs(f => DialogResult.Yes))
                    Application.Run(dlg);
            }, 30000), "lorneRa endet nicht");
            Assert.Single(dialogs.Titles, "mivenia Query beenden"); // the reorganisation may follow, as other tests left the trees
        }

        [Fact]
        public void Exit_OffersTheReorganisation_OnlyToAUserWithTheRight()
        {
            // Clears the marks, then marks each picture that has a TREFFER row of type 3 named
            // Deutschland, and returns the count the query reports.
            Func<long> deutschland = () =>
            {
                long count = 0;
                Mivenia32.MarkierungenEntfernen();
                Mivenia32.Query("INSERT INTO MARKIERUNG SELECT DISTINCT xuser.id, xbild.id from USER xuser, BILD xbild, TREFFER " +
                    "WHERE xuser.login=user AND xbild.id = TREFFER.bild AND TREFFER.typ = 3 AND TREFFER.name = 'Deutschland'", ref count);
                return count;
            };
            using (var dlg = Window())
            {
                long before = deutschland();
                // Moving Rom below Deutschland changes the place tree.
                Assert.True(Mivenia32.KnotenVerschieben(Mivenia32.DbFunktion.Orte, "Rom", "Deutschland"));
                // This user lacks the right, so on exit only the quit question appears.
                Mivenia32.ConnectToDb("anna", "anna");
                using (var dialogs = new Dialogs(f => DialogResult.Yes))
                {
                    Assert.True((bool)Call(dlg, "ExitApplicationWithQuestion"));
                    Assert.Equal(new[] { "mivenia Query beenden" }, dialogs.Titles);
                }
                Mivenia32.ConnectToDb("admin", "admin");
                using (var dialogs = new Dialogs(f => DialogResult.Yes))
                {
                    Assert.True((bool)Call(dlg, "ExitApplicationWithQuestion"));
                    // Answering Yes for the admin brings the reorganisation question, and the
                    // second Yes rebuilds the place hits.
                    Assert.Equal(new[] { "mivenia Query beenden", "Baumstruktur Reorganisation" }, dialogs.Titles);
                }
                Assert.Equal(before + 2, deutschland()); // Rom's pictures 3 and 4 now count for Deutschland
            }
        }
    }
}
