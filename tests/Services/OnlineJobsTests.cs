using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.stubs.services;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Services
{
    /// <summary>The stand-in server on a free loopback port, over a copy of its query files.</summary>
    public sealed class StandIn : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "miveniaServices-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly MiveniaServices _server;

        public StandIn()
        {
            Directory.CreateDirectory(Folder);
            var source = Path.Combine(Path.GetDirectoryName(typeof(MiveniaServices).Assembly.Location), "queryfiles");
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            Url = "http://127.0.0.1:" + FreePort() + "/";
            _server = new MiveniaServices(Folder, Url);
            _server.Start();
        }

        /// <summary>A loopback address where nothing listens (the server is down).</summary>
        public static string DownUrl => "http://127.0.0.1:" + FreePort() + "/";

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
            _server.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>Answers the modal windows the code opens (message boxes, folder choice) and notes their titles.</summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Titles = new List<string>();
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Dialogs(Func<Form, DialogResult> answer = null)
        {
            _timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    Titles.Add(form.Text);
                    form.DialogResult = answer == null ? DialogResult.OK : answer(form);
                }
            };
            _timer.Start();
        }

        public void Dispose() => _timer.Dispose();
    }

    public class OnlineJobsTests
    {
        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        private static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null)
                .Invoke(o, args);

        /// <summary>Points a SOAP client the code holds in a field at the stand-in server.</summary>
        private static void PointAt(object o, string field, string url)
        {
            var client = Field<object>(o, field);
            client.GetType().GetProperty("Url").SetValue(client, url);
        }

        private static com.mivenia.video.dialogs.DlgDiagnose VideoDiagnose(string serverUrl)
        {
            var dlg = new com.mivenia.video.dialogs.DlgDiagnose();
            PointAt(dlg, "_webService", serverUrl + "debugservice/MiveniaDebugService.asmx");
            Field<NetworkConnectionAvailability>(dlg, "_networkConnectionAvailability").IsOnline = true;
            Field<CheckBox>(dlg, "chkContactAllowed").Checked = false;
            Field<TextBox>(dlg, "txtDiagnosedaten").Text = "Diagnosedaten des Videotools";
            return dlg;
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
                using (var zip = new ZipFile(Path.Combine(server.Folder, "debug", "1.zip")))
                using (var log = new StreamReader(zip.GetInputStream(zip.GetEntry("diagnose.log"))))
                    Assert.StartsWith("Diagnosedaten des Videotools", log.ReadToEnd());
            }
        }

        [Fact]
        public void VideoDiagnoseWithServerDownSavesTheZip()
        {
            var target = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            using (var dlg = VideoDiagnose(StandIn.DownUrl))
            using (var dialogs = new Dialogs())
            {
                Field<FolderBrowserDialog>(dlg, "_folderBrowserDialog").SelectedPath = target;

                Call(dlg, "BtnSendDataClick", dlg, EventArgs.Empty);

                Assert.Equal("mivenia Server", dialogs.Titles.First());
                using (var saved = new ZipFile(Directory.GetFiles(target).Single()))
                    Assert.NotNull(saved.GetEntry("diagnose.log"));
            }
            Directory.Delete(target, true);
        }
    }
}
