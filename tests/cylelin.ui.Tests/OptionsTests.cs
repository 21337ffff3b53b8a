using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The options dialog, the proxy it sets, the daily update check and the licence key dialog, each reached from the
// main window's menu as the program reaches it (the modal dialogs are answered by timers on the same thread).
public class OptionsTests
{
    static OptionsTests() { TestHost.Init(); }

    [Fact]
    public void OptionsPagesAreSavedForTheNextStartAndRefusedValuesAreSetBack()
    {
        AppSettings settings = AppSettings.Instance;
        settings.WriteToDisk();
        string before = File.ReadAllText(settings.FilePath);
        string storage = Path.Combine(TestHost.SettingsFolder, "storage");
        var refusals = new List<string>();
        bool stayedOpenOnProxyTab = false, savedBeforeOk = false;
        decimal[] threadsAfterRefusal = null;
        responderErrors.Clear();
        var window = new MainForm2(null);
        try
        {
            Respond(form =>
            {
                if (!(form is SettingsForm4)) return false;
                // Threads page: more than 2 threads is refused in the free version with its message and set back.
                Respond(box => ReadMessageBox(box, refusals));
                Field<NumericUpDown>(form, "threadCountUpDown").Value = 8;
                threadsAfterRefusal = new[] { "threadCountUpDown", "connectionCountUpDown", "transferCountUpDown" }
                    .Select(n => Field<NumericUpDown>(form, n).Value).ToArray();
                Field<NumericUpDown>(form, "threadCountUpDown").Value = 1;
                // Interface, Logging, Startup, Verification, Files, Cache pages.
                Field<NumericUpDown>(form, "maxFileSizeUpDown").Value = 7;
                Field<NumericUpDown>(form, "retryLimitUpDown").Value = 5;
                Field<NumericUpDown>(form, "pageSizeUpDown").Value = 30;
                Field<NumericUpDown>(form, "timeoutUpDown").Value = 20400;
                Field<CheckBox>(form, "startMinimizedCheckBox").Checked = true;
                Field<CheckBox>(form, "readOnlyCheckBox").Checked = true;
                Field<RadioButton>(form, "secondModeRadioButton").Checked = true;
                Field<PathTextBox>(form, "storagePathTextBox").Text = storage;
                Field<NumericUpDown>(form, "bufferSizeUpDown").Value = 512;
                // Proxy page: a manual proxy without an address is refused on OK, the dialog stays on the proxy page.
                var proxy = Field<ProxySettingsPanel>(form, "proxyPanel");
                Field<ComboBox>(proxy, "proxyTypeBox").SelectedIndex = 2;
                Field<TextBox>(proxy, "hostBox").Text = "";
                Respond(box => ReadMessageBox(box, refusals));
                Field<Button>(form, "okButton").PerformClick();
                stayedOpenOnProxyTab = form.Visible && Field<TabControl>(form, "tabControl").SelectedTab == Field<TabPage>(form, "proxyTabPage");
                savedBeforeOk = settings.RetryLimit.IntValue == 5;
                Field<TextBox>(proxy, "hostBox").Text = "proxy.example.test";
                Field<NumericUpDown>(proxy, "portBox").Value = 3128;
                Field<Button>(form, "okButton").PerformClick();
                return true;
            });
            Click(Field<ToolStripItem>(window, "redoItem"));

            Assert.Equal(new[] { ResourceStrings.GetString(80431), ResourceStrings.GetString(27003) }, refusals);
            Assert.Equal(new decimal[] { 2, 2, 2 }, threadsAfterRefusal);
            Assert.True(stayedOpenOnProxyTab);
            Assert.False(savedBeforeOk);

            var restarted = (AppSettings)Activator.CreateInstance(typeof(AppSettings), true);
            Assert.Equal(1, restarted.ThreadCount);
            Assert.Equal(7L * 1024 * 1024, restarted.MaxFileBytes.Value);
            Assert.Equal(5, restarted.RetryLimit.IntValue);
            Assert.Equal(30, restarted.SecondaryRootLocation.PageSize);
            Assert.Equal(20000L, restarted.TimeoutMs.Value);
            Assert.True(restarted.StartMinimized.Value);
            Assert.True(restarted.VerifyDownloads.Value);
            Assert.Equal(1, restarted.Mode);
            Assert.Equal(Path.Combine(storage, "S3BrowserCache"), restarted.StoragePath);
            Assert.Equal(512, restarted.BufferSize.IntValue);
            Assert.Equal("proxy.example.test:3128", restarted.PrimaryRootLocation.Host + ":" + restarted.PrimaryRootLocation.Port);
            Assert.Equal(CopyResult.Replaced, restarted.PrimaryRootLocation.Protocol);
        }
        finally
        {
            window.Dispose();
            DetachStaticHandlers(window);
            File.WriteAllText(settings.FilePath, before);
            settings.ReadFromDisk();
        }
    }

    [Fact]
    public void ProxySetInOptionsCarriesTheS3RequestsWithItsCredentials()
    {
        AppSettings settings = AppSettings.Instance;
        ServerSettings2 previous = settings.PrimaryRootLocation;
        Put("/proxied-bucket");
        var s3 = new Uri(TestHost.S3Endpoint);
        responderErrors.Clear();
        var window = new MainForm2(null);
        using (var proxy = new Forwarder(s3.Port, "tester:secret"))
        {
            try
            {
                Respond(form =>
                {
                    if (!(form is SettingsForm4)) return false;
                    var panel = Field<ProxySettingsPanel>(form, "proxyPanel");
                    Field<ComboBox>(panel, "proxyTypeBox").SelectedIndex = 2;
                    Field<TextBox>(panel, "hostBox").Text = "http://127.0.0.1";
                    Field<NumericUpDown>(panel, "portBox").Value = proxy.Port;
                    Field<CheckBox>(panel, "credentialsCheckBox").Checked = true;
                    Field<TextBox>(panel, "userBox").Text = "tester";
                    Field<TextBox>(panel, "passwordBox").Text = "secret";
                    Field<Button>(form, "okButton").PerformClick();
                    return true;
                });
                Click(Field<ToolStripItem>(window, "redoItem"));
                // The settings keep the password protected, not as typed.
                Assert.DoesNotContain("secret", Encoding.UTF8.GetString(Convert.FromBase64String(settings.PrimaryRootSetting.Text)));

                // 127.0.0.1 itself never goes through a proxy (WebProxy bypasses loopback): the account names this
                // machine, which s3rver takes as path-style; only the proxy connects, to s3rver on 127.0.0.1.
                var account = ClientSession.FromEndpoint("proxied", "http://" + Dns.GetHostName() + ":" + s3.Port, "S3RVER", "S3RVER");
                var list = new DataLoadJob { session = account };
                Assert.True(WorkerPool.TryExecute(list), list.ErrorSummary);
                Assert.Contains(list.Data.Entries, e => e.Note == "proxied-bucket");
                Assert.True(proxy.Challenged >= 1, "the proxy never asked for credentials");
                Assert.True(proxy.Forwarded >= 1, "no request went through the proxy");
            }
            finally
            {
                window.Dispose();
                DetachStaticHandlers(window);
                settings.PrimaryRootLocation = previous;
            }
        }
    }

    [Fact]
    public void MainWindowChecksForUpdatesOncePerDay()
    {
        AppSettings settings = AppSettings.Instance;
        string releases = Path.Combine(TestHost.SettingsFolder, "daily-releases.json");
        File.WriteAllText(releases, "[{\"version\": \"99.0.0.0\"}]");
        var stub = new Uri(TestHost.StartStub("update", "server.js {0} \"" + releases + "\""));
        string previousUrl = Environment.GetEnvironmentVariable("CYLELIN_UPDATE_URL");
        int today = DateTime.Now.Day;
        settings.ShowNotifications.Value = true;
        settings.RetryCount.IntValue = today % 28 + 1;   // last checked on another day
        int stamp = settings.TimeoutSeconds.IntValue;
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        responderErrors.Clear();
        var first = new MainForm2(null);
        var second = new MainForm2(null);
        using (var counter = new Forwarder(stub.Port, null))
        {
            try
            {
                Environment.SetEnvironmentVariable("CYLELIN_UPDATE_URL", counter.Url + "/api/update-check");
                first.Show();   // OnShown -> ExportCommands.SubscribeDayChange -> UpdateCheckTask on HookFour
                Assert.True(PumpUntil(() => Field<ToolStripItem>(first, "ExitMenuItem") != null && settings.RetryCount.IntValue == today),
                    "no update notice after the check; requests: " + counter.Forwarded);
                Assert.Equal(1, counter.Forwarded);
                Assert.Contains(Field<ToolStripItem>(first, "ExitMenuItem"), first.MainMenuStrip.Items.Cast<ToolStripItem>());

                var restarted = (AppSettings)Activator.CreateInstance(typeof(AppSettings), true);
                Assert.Equal(today, restarted.RetryCount.IntValue);
                second.Show();   // the same day again: no second check
                PumpUntil(() => counter.Forwarded > 1, 2);
                Assert.Equal(1, counter.Forwarded);
                // an unlicensed copy has no key to re-check daily
                Assert.Equal(stamp, settings.TimeoutSeconds.IntValue);

                settings.RetryCount.IntValue = today % 28 + 1;   // the next day
                ExportCommands.SubscribeDayChange();
                Assert.True(PumpUntil(() => counter.Forwarded == 2 && settings.RetryCount.IntValue == today));
            }
            finally
            {
                Environment.SetEnvironmentVariable("CYLELIN_UPDATE_URL", previousUrl);
                foreach (MainForm2 window in new[] { first, second })
                {
                    window.Dispose();
                    DetachStaticHandlers(window);
                }
            }
        }
    }

    [Fact]
    public void LicenceKeyDialogShowsTheRefusalAndNothingUnlocks()
    {
        Environment.SetEnvironmentVariable("CYLELIN_LICENSE_URL", TestHost.StartStub("licence", "server.js {0}") + "/api/license");
        var shown = new List<string>();
        bool wrongPrefixAccepted = true, goodKeyAccepted = false;
        string status = null, unregistered = null;
        bool submitted = false;
        responderErrors.Clear();
        var window = new MainForm2(null);
        try
        {
            Respond(form =>
            {
                var dialog = form as MainForm5;
                if (dialog == null) return false;
                var save = Field<Button>(dialog, "saveButton");
                var statusLabel = Field<ToolStripStatusLabel>(dialog, "statusLabel");
                if (!submitted)
                {
                    unregistered = statusLabel.Text;
                    var key = Field<TextBox>(dialog, "keyTextBox");
                    key.Text = "XYZ" + new string('A', 21);
                    wrongPrefixAccepted = save.Enabled;
                    key.Text = "S3B" + new string('A', 21);
                    goodKeyAccepted = save.Enabled;
                    Respond(box => ReadMessageBox(box, shown));
                    save.PerformClick();   // SubmitKey -> LicenseKeyTask on the dialog's pool -> OnKeyChecked
                    submitted = true;
                    return false;
                }
                if (shown.Count == 0 || statusLabel.Text == unregistered) return false;
                status = statusLabel.Text;
                Field<Button>(dialog, "cancelButton").PerformClick();
                return true;
            });
            Click(Field<ToolStripItem>(window, "WebSiteMenuItem"));
        }
        finally
        {
            window.Dispose();
            DetachStaticHandlers(window);
        }

        Assert.Equal(ResourceText.LoadText(0), unregistered);
        Assert.False(wrongPrefixAccepted);
        Assert.True(goodKeyAccepted);
        Assert.Contains("The licence key is not valid.", Assert.Single(shown));
        Assert.Contains("The licence key is not valid.", status);
        Assert.False(AppState.IsLicensed);
    }

    private static bool ReadMessageBox(Form form, List<string> texts)
    {
        if (!form.GetType().Name.Contains("MessageBox")) return false;
        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
        texts.Add(text == null ? form.Text : (string)text.GetValue(form));
        form.Close();
        return true;
    }

    // A small HTTP forwarder on 127.0.0.1 that counts the requests it passes to 127.0.0.1:<target>. Takes proxy
    // requests (absolute URI) as well as plain ones; with credentials set it answers 407 until they come as Basic.
    private sealed class Forwarder : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly int target;
        private readonly string expected;
        public int Forwarded;
        public int Challenged;

        public Forwarder(int target, string credentials)
        {
            this.target = target;
            this.expected = credentials == null ? null : "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));
            this.listener.Start();
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)this.listener.LocalEndpoint).Port;

        public string Url => "http://127.0.0.1:" + this.Port;

        public void Dispose() => this.listener.Stop();

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = this.listener.AcceptTcpClient();
                    new Thread(() => this.Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    string[] head = ReadHead(stream);
                    if (head == null) return;
                    Func<string, string> header = name => head.Skip(1)
                        .Where(l => l.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))
                        .Select(l => l.Substring(name.Length + 1).Trim()).FirstOrDefault();
                    if (string.Equals(header("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                    byte[] body = new byte[int.Parse(header("Content-Length") ?? "0")];
                    for (int read = 0; read < body.Length;)
                        read += stream.Read(body, read, body.Length - read);
                    if (this.expected != null && header("Proxy-Authorization") != this.expected)
                    {
                        Interlocked.Increment(ref this.Challenged);
                        Write(stream, "HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"test\"\r\n"
                            + "Content-Length: 0\r\nConnection: close\r\n\r\n");
                        return;
                    }
                    string[] line = head[0].Split(' ');
                    Uri absolute;
                    if (Uri.TryCreate(line[1], UriKind.Absolute, out absolute)) line[1] = absolute.PathAndQuery;
                    var request = new StringBuilder(string.Join(" ", line) + "\r\n");
                    foreach (string field in head.Skip(1).Where(l => !l.StartsWith("Proxy-", StringComparison.OrdinalIgnoreCase)
                        && !l.StartsWith("Connection:", StringComparison.OrdinalIgnoreCase) && !l.StartsWith("Keep-Alive:", StringComparison.OrdinalIgnoreCase)
                        && !l.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase)))
                        request.Append(field).Append("\r\n");
                    request.Append("Connection: close\r\n\r\n");
                    Interlocked.Increment(ref this.Forwarded);
                    using (var upstream = new TcpClient("127.0.0.1", this.target))
                    using (NetworkStream up = upstream.GetStream())
                    {
                        Write(up, request.ToString());
                        up.Write(body, 0, body.Length);
                        up.CopyTo(stream);
                    }
                }
            }
            catch (Exception) { }
        }

        private static string[] ReadHead(Stream stream)
        {
            var bytes = new List<byte>();
            while (bytes.Count < 4 || bytes[bytes.Count - 4] != '\r' || bytes[bytes.Count - 3] != '\n' || bytes[bytes.Count - 2] != '\r' || bytes[bytes.Count - 1] != '\n')
            {
                int b = stream.ReadByte();
                if (b < 0) return null;
                bytes.Add((byte)b);
            }
            return Encoding.ASCII.GetString(bytes.ToArray()).TrimEnd('\r', '\n').Split(new[] { "\r\n" }, StringSplitOptions.None);
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
