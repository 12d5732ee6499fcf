/*
 * Runs the query tool's window, its upload dialog and two programs' diagnose dialogs against a
 * MiveniaServices instance. That server listens on a free loopback port and serves a temporary
 * copy of its query files. Helpers reach private fields and event handlers by reflection and point
 * the SOAP clients' Url, and the download host, at that server. Modal windows are answered by a
 * Windows Forms timer that records their titles. Background downloads are finished on the test
 * thread by pumping a queue-based SynchronizationContext. Each test creates and disposes its own
 * server and folders; DownloadHost's target is static and is shared by all tests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.query.dialogs;
using com.mivenia.query.lorneRaService;
using com.mivenia.stubs.services;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Services
{
    /// <summary>The stand-in server on a free loopback port, over a copy of its query files.</summary>
    public sealed class StandIn : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no hyphens) gives each instance its own folder,
        /// so tests that delete or add query files never see each other's changes.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "miveniaServices-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly MiveniaServices _server;

        public StandIn()
        {
            Directory.CreateDirectory(Folder);
            // The files come from a "queryfiles" folder beside the MiveniaServices assembly and
            // are copied, so a test can delete or publish files without touching that source.
            // File.Copy throws on an existing target, which cannot happen in the freshly created
            // folder.
            var source = Path.Combine(Path.GetDirectoryName(typeof(MiveniaServices).Assembly.Location), "queryfiles");
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            // The trailing "/" lets callers append relative service paths such as
            // "lorneRa/LorneRa.asmx" directly.
            Url = "http://127.0.0.1:" + FreePort() + "/";
            _server = new MiveniaServices(Folder, Url);
            _server.Start();
        }

        /// <summary>A loopback address where nothing listens (the server is down).</summary>
        public static string DownUrl => "http://127.0.0.1:" + FreePort() + "/";

        /// <summary>
        /// Binding to port 0 makes the OS pick an unused port; the listener is stopped again so the
        /// server can bind that port next.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            // The server is disposed before the recursive delete so it no longer works on files in
            // the folder.
            _server.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>Answers the modal windows the code opens (message boxes, folder choice) and notes their titles.</summary>
    public sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// Titles are recorded in the order the timer first finds the windows; tests compare this
        /// list to the titles they expect.
        /// </summary>
        public readonly List<string> Titles = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks through the message loop of its thread, including the loop a
        /// modal dialog runs. That is what lets it close message boxes the code under test shows on
        /// the test thread.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Dialogs(Func<Form, DialogResult> answer = null)
        {
            _timer.Tick += (s, e) =>
            {
                // ToArray takes a snapshot because setting DialogResult closes a modal form, which
                // changes Application.OpenForms during the loop.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    Titles.Add(form.Text);
                    // Without an answer every modal window gets OK. An answer can also fill the
                    // window's fields before returning, as the search and filter tests do.
                    form.DialogResult = answer == null ? DialogResult.OK : answer(form);
                }
            };
            _timer.Start();
        }

        public void Dispose() => _timer.Dispose();
    }

    /// <summary>Runs a program's window on a thread of its own with its own message loop, as its Program does (Mono's
    /// Application.Exit posts a quit that would end a later test's message box on the test thread).</summary>
    public static class ProgramThread
    {
        /// <summary>
        /// Returns false if the thread has not ended within timeout milliseconds; the thread is
        /// then left running. STA is the apartment a WinForms message loop needs.
        /// </summary>
        public static bool Run(ThreadStart program, int timeout)
        {
            var ui = new Thread(program);
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            return ui.Join(timeout);
        }
    }

    /// <summary>Sends what the code asks of RemoteDownloadPath's host to the stand-in (a hosts entry, in-process).</summary>
    public sealed class DownloadHost : IWebRequestCreate
    {
        /// <summary>
        /// A single static target serves every request, and the last PointAt call wins, also across
        /// tests.
        /// </summary>
        private static string _target;

        /// <summary>
        /// The static constructor runs on first use of the type, normally the first PointAt. From
        /// then on, WebRequest.Create calls Create here for every URL starting with this prefix.
        /// </summary>
        static DownloadHost() => WebRequest.RegisterPrefix("http://www.mivenia.example/", new DownloadHost());

        public static void PointAt(string url) => _target = url;

        public WebRequest Create(Uri uri) => WebRequest.CreateDefault(new Uri(new Uri(_target), uri.PathAndQuery));
    }

    public class OnlineJobsTests
    {
        /// <summary>
        /// Finds public or private instance fields; a wrong name makes GetField return null, and
        /// the call then fails with a NullReferenceException.
        /// </summary>
        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Overloads are chosen by the runtime types of args, so no argument may be null. Only
        /// non-public instance methods are searched.
        /// </summary>
        private static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null)
                .Invoke(o, args);

        /// <summary>Points a SOAP client the code holds in a field at the stand-in server.</summary>
        private static void PointAt(object o, string field, string url)
        {
            var client = Field<object>(o, field);
            // Setting Url through reflection works for any generated SOAP client type that has a
            // Url property.
            client.GetType().GetProperty("Url").SetValue(client, url);
        }

        /// <summary>A diagnose dialog (010's or 012's) pointed at the server, online or offline, contact not wanted.</summary>
        private static T Diagnose<T>(T dlg, string serverUrl, bool online = true) where T : Form
        {
            PointAt(dlg, "_webService", serverUrl + "debugservice/MiveniaDebugService.asmx");
            // Forcing IsOnline makes the dialog take its online or offline branch whatever the
            // real network state is.
            Field<NetworkConnectionAvailability>(dlg, "_networkConnectionAvailability").IsOnline = online;
            Field<CheckBox>(dlg, "chkContactAllowed").Checked = false;
            // The namespace in the text lets a test check which program's dialog wrote the
            // diagnose.log that reaches the server.
            Field<TextBox>(dlg, "txtDiagnosedaten").Text = "Diagnosedaten von " + typeof(T).Namespace;
            return dlg;
        }

        private static com.mivenia.video.dialogs.DlgDiagnose VideoDiagnose(string serverUrl) =>
            Diagnose(new com.mivenia.video.dialogs.DlgDiagnose(), serverUrl);

        /// <summary>lorneRa's window, online, its query service on the stand-in (the splash closes as after Load).</summary>
        private static DlgQuery Query(string serverUrl)
        {
            var dlg = new DlgQuery();
            // Closing the splash here avoids running Load, which is why ShowRemoteList calls the
            // handler itself.
            Field<Form>(dlg, "_splashDialog").Close();
            PointAt(dlg, "_webservice", serverUrl + "lorneRa/LorneRa.asmx");
            Field<NetworkConnectionAvailability>(dlg, "_networkConnectionAvailability").IsOnline = true;
            return dlg;
        }

        /// <summary>
        /// Returns file names in grid row order, so assertions check order as well as content.
        /// </summary>
        private static string[] Listed(DlgQuery dlg) => Field<DataGridView>(dlg, "dataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => ((StructureQueryFileInfo)r.DataBoundItem).DateiName).ToArray();

        /// <summary>"Daten vom Server laden" (its handler is wired in Load, after the sign-in).</summary>
        private static void ShowRemoteList(DlgQuery dlg)
        {
            Field<RadioButton>(dlg, "radioButtonUseRemoteFile").Checked = true;
            // The handler is not wired without Load, so it is called directly after setting the
            // radio button, as a user's click would.
            Call(dlg, "RadioButtonUseRemoteFileCheckedChanged", dlg, EventArgs.Empty);
        }

        /// <summary>Picks a row of the remote list, as a click on it does.</summary>
        private static void Select(DlgQuery dlg, int row)
        {
            var grid = Field<DataGridView>(dlg, "dataGridView1");
            // Setting CurrentCell moves the current row, which the download handler reads as the
            // chosen file.
            grid.CurrentCell = grid.Rows[row].Cells[0];
        }

        /// <summary>Starts the window's background work (download, unzip) and lets it finish on this thread, as the
        /// program's message loop does. Under Mono every WinForms context posts to the thread that made the first
        /// control of the process, here perhaps another test's; so the workers report to a queue this loop empties.</summary>
        private static void Pump(Action start, Func<bool> done)
        {
            var previous = SynchronizationContext.Current;
            var posts = new ConcurrentQueue<Action>();
            // With AutoInstall off, creating controls does not replace the queue context with a
            // WindowsFormsSynchronizationContext.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new QueueContext(posts));
            try
            {
                start();
                // At most 200 rounds with a 50 ms sleep each, so about 10 s plus the work done.
                // The loop ends early once done() holds and does not fail on timeout; the test's
                // assertions do.
                for (var i = 0; i < 200 && !done(); i++)
                {
                    // DoEvents handles window messages, then every posted callback runs here on
                    // the test thread.
                    Application.DoEvents();
                    while (posts.TryDequeue(out var post)) post();
                    Thread.Sleep(50);
                }
            }
            finally
            {
                // The previous context and AutoInstall are restored in finally, so later tests
                // keep the usual WinForms behaviour even if start throws.
                SynchronizationContext.SetSynchronizationContext(previous);
                WindowsFormsSynchronizationContext.AutoInstall = true;
            }
        }

        /// <summary>
        /// Only Post is queued; Send is not overridden, so the base class runs it at once on the
        /// calling thread.
        /// </summary>
        private sealed class QueueContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<Action> _posts;

            public QueueContext(ConcurrentQueue<Action> posts) => _posts = posts;

            public override void Post(SendOrPostCallback d, object state) => _posts.Enqueue(() => d(state));

            /// <summary>
            /// Returning this makes every copy share one queue, so posts reach Pump's loop whatever
            /// copy a worker holds.
            /// </summary>
            public override SynchronizationContext CreateCopy() => this;
        }

        [Fact]
        public void RemoteListShowsTheApprovedServerFiles()
        {
            using (var server = new StandIn())
            using (var dlg = Query(server.Url))
            {
                ShowRemoteList(dlg);

                // Expects the server's list order: Schlagworte.pql first, Personen.pql second.
                Assert.Equal(new[] { "Schlagworte.pql", "Personen.pql" }, Listed(dlg));
                var first = (StructureQueryFileInfo)Field<DataGridView>(dlg, "dataGridView1").Rows[0].DataBoundItem;
                // All four properties are compared as one array, so a failure shows every value at
                // once.
                Assert.Equal(new object[] { "mivenia Team", "Schlagwort Ort", 2, new DateTime(2011, 3, 14, 10, 20, 0) },
                    new object[] { first.Author, first.Attributes, first.CountQueries, first.DatePublished });
            }
        }

        [Fact]
        public void KeywordSearchListsTheMatchingFiles()
        {
            using (var server = new StandIn())
            using (var dlg = Query(server.Url))
            using (new Dialogs(f => { Field<TextBox>(f, "_txtSuchbegriff").Text = "Person"; return DialogResult.OK; }))
            {
                Call(dlg, "BtnSucheBegriffClick", dlg, EventArgs.Empty);

                Assert.Equal(new[] { "Personen.pql" }, Listed(dlg));
            }
        }

        [Fact]
        public void FilterByAuthorNarrowsTheList()
        {
            using (var server = new StandIn())
            using (var dlg = Query(server.Url))
            using (new Dialogs(f => { Field<TextBox>(f, "_txtAutor").Text = "Hanna"; return DialogResult.OK; }))
            {
                ShowRemoteList(dlg);

                Call(dlg, "BtnFilterClick", dlg, EventArgs.Empty);

                Assert.Equal(new[] { "Personen.pql" }, Listed(dlg));
            }
        }

        [Fact]
        public void DownloadOpensTheQueryFileAndIsCounted()
        {
            using (var server = new StandIn())
            using (var dlg = Query(server.Url))
            {
                // Must come before the download, because the request to the download host is sent
                // to the current target.
                DownloadHost.PointAt(server.Url);
                ShowRemoteList(dlg);
                // Row 1 is Personen.pql, given the list order checked above.
                Select(dlg, 1);
                var statements = Field<ComboBox>(dlg, "_cbStatements");

                // Finishes when the combo box has entries, that is when the downloaded file has
                // been read.
                Pump(() => Call(dlg, "BtnAbfrageEinlesenClick", dlg, EventArgs.Empty), () => statements.Items.Count > 0);

                Assert.Equal(new object[] { "Bilder einer Person", "Bilder einer Person mit Schlagwort" }, statements.Items.Cast<object>());
                // The server keeps download counts in queryfiles.xml; the test expects this entry
                // to read 4 after the download.
                Assert.Contains("<Downloads>4</Downloads>", File.ReadAllText(Path.Combine(server.Folder, "queryfiles.xml")));
            }
        }

        [Fact]
        public void DownloadOfAFileNotThereIsCancelled()
        {
            using (var server = new StandIn())
            using (var dlg = Query(server.Url))
            using (var dialogs = new Dialogs())
            {
                DownloadHost.PointAt(server.Url);
                ShowRemoteList(dlg);
                // Deleted after the list is shown, so the entry stays listed while the file itself
                // is gone when the download starts.
                File.Delete(Path.Combine(server.Folder, "Personen.pql"));
                Select(dlg, 1);

                // Stops pumping once the first modal window has been seen.
                Pump(() => Call(dlg, "BtnAbfrageEinlesenClick", dlg, EventArgs.Empty), () => dialogs.Titles.Count > 0);

                Assert.Equal(new[] { "" }, dialogs.Titles); // "Download abgebrochen."
                Assert.Empty(Field<ComboBox>(dlg, "_cbStatements").Items);
            }
        }

        [Fact]
        public void ListWithServerDownFallsBackToLocalFiles()
        {
            // No server is started, so the list request fails.
            using (var dlg = Query(StandIn.DownUrl))
            using (var dialogs = new Dialogs())
            {
                ShowRemoteList(dlg);

                // Exactly one message box is expected, after which the window switches to local
                // files.
                Assert.Equal(new[] { "mivenia Query-Server" }, dialogs.Titles);
                Assert.True(Field<RadioButton>(dlg, "radioButtonUseLocalFile").Checked);
            }
        }

        [Fact]
        public void PublishedQueryFileAppearsInTheNextList()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var file = Path.Combine(folder, "Veroeffentlicht.pql");
            // Each line holds three semicolon-separated fields; the second line's last field
            // begins with "~", and the test checks that it is kept on the server.
            File.WriteAllText(file, "Bilder mit Schlagwort;select BildID from SCHLAGWORT where BildID = SCHLAGWORT.bild;Alle Bilder mit Schlagwort\n" +
                                    "Dackel;select BildID from SCHLAGWORT where BildID = SCHLAGWORT.bild and SCHLAGWORT.name = 'Dackel';~Bilder mit Dackel\n");
            using (var server = new StandIn())
            using (var dlg = Query(server.Url))
            using (var dialogs = new Dialogs())
            {
                // ReadFile loads the query lines and CurrentFileName names the file, both of which
                // the upload dialog takes from the window.
                Call(dlg, "ReadFile", file);
                dlg.CurrentFileName = file;
                // The upload dialog gets the window's own client, already pointed at the server.
                var upload = new DlgUpload(dlg, Field<LorneRa>(dlg, "_webservice"));

                Call(upload, "BtnUploadClick", upload, EventArgs.Empty);
                ShowRemoteList(dlg);

                // The upload and the following list together show exactly one message box.
                Assert.Equal(new[] { "mivenia Query-Server" }, dialogs.Titles);
                Assert.Contains("Veroeffentlicht.pql", Listed(dlg));
                var published = File.ReadAllText(Path.Combine(server.Folder, "Veroeffentlicht.pql"));
                Assert.StartsWith("Bilder mit Schlagwort;", published);
                Assert.Contains(";~Bilder mit Dackel", published);
            }
            // Deleted after the using block so nothing from the test still refers to the folder.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void QueryDiagnoseSendsZipAndDebugInfoToServer()
        {
            using (var server = new StandIn())
            using (var dlg = Diagnose(new com.mivenia.query.dialogs.DlgDiagnose(), server.Url))
            using (var dialogs = new Dialogs())
            {
                Call(dlg, "BtnSendDataClick", dlg, EventArgs.Empty);

                Assert.Equal(new[] { "Diagnosedaten Senden" }, dialogs.Titles);
                // Expects the server to store the debug record as debug/1.xml under its folder,
                // naming the sending module.
                Assert.Contains("<ModuleName>lorneRa</ModuleName>", File.ReadAllText(Path.Combine(server.Folder, "debug", "1.xml")));
            }
        }

        [Fact]
        public void QueryDiagnoseOfflineSavesTheZip()
        {
            var target = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // Offline makes the dialog save instead of send; DownUrl means no server would answer
            // anyway.
            using (var dlg = Diagnose(new com.mivenia.query.dialogs.DlgDiagnose(), StandIn.DownUrl, online: false))
            using (new Dialogs())
            {
                // The preset path is where the zip is saved.
                Field<FolderBrowserDialog>(dlg, "_folderBrowserDialog").SelectedPath = target;

                Call(dlg, "BtnSendDataClick", dlg, EventArgs.Empty);

                Assert.True(File.Exists(Path.Combine(target, "miveniaDiagnose.zip")));
            }
            Directory.Delete(target, true);
        }

        [Fact]
        public void VideoDiagnoseSendsZipAndDebugInfoToServer()
        {
            using (var server = new StandIn())
            using (var dlg = VideoDiagnose(server.Url))
            using (var dialogs = new Dialogs())
            {
                Call(dlg, "BtnSendDataClick", dlg, EventArgs.Empty);

                Assert.Equal(new[] { "Diagnosedaten Senden" }, dialogs.Titles);
                Assert.Contains("<ModuleName>elbeLio</ModuleName>", File.ReadAllText(Path.Combine(server.Folder, "debug", "1.xml")));
                // Reads diagnose.log from the zip the server stored beside the record.
                using (var zip = new ZipFile(Path.Combine(server.Folder, "debug", "1.zip")))
                using (var log = new StreamReader(zip.GetInputStream(zip.GetEntry("diagnose.log"))))
                    Assert.StartsWith("Diagnosedaten von com.mivenia.video.dialogs", log.ReadToEnd());
            }
        }

        [Fact]
        public void VideoDiagnoseWithServerDownSavesTheZip()
        {
            var target = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // Online by default, but nothing listens, so the send fails before the zip is saved.
            using (var dlg = VideoDiagnose(StandIn.DownUrl))
            using (var dialogs = new Dialogs())
            {
                Field<FolderBrowserDialog>(dlg, "_folderBrowserDialog").SelectedPath = target;

                Call(dlg, "BtnSendDataClick", dlg, EventArgs.Empty);

                // The first window is the server error; no success box may follow.
                Assert.Equal("mivenia Server", dialogs.Titles.First());
                Assert.DoesNotContain("Diagnosedaten Senden", dialogs.Titles);
                // Single requires exactly one saved file in the target folder.
                using (var saved = new ZipFile(Directory.GetFiles(target).Single()))
                    Assert.NotNull(saved.GetEntry("diagnose.log"));
            }
            Directory.Delete(target, true);
        }
    }
}
