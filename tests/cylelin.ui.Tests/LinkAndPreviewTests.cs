using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using ParquetSharp;
using Encoding = System.Text.Encoding;
using Xunit;

// The web-link dialog (presigned and shortened links) and the preview tab, against s3rver and the
// shortener stand-in, driven through the dialog's and the tab's own controls as the menu handlers open them.
public class LinkAndPreviewTests
{
    static LinkAndPreviewTests() { TestHost.Init(); }

    private const string Body = "hello presigned world";

    // The s3rver account (path-style addressing, signature version as set in the account editor) and, if named, a
    // bucket made as the create-bucket dialog makes it (in the account's region) and opened as the current path.
    private static void Account(string bucket, int signatureVersion = 4)
    {
        ClientSession account = ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER");
        account.MinCount = 0;
        account.MaxCount = signatureVersion;
        EntryStore.AddEntry(account);
        if (bucket == null)
            return;
        var create = new ItemSaver(bucket, account.PrimaryEntry.Key, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        SessionState.Path = bucket;
    }

    // The link dialog as MainForm2.MenuCallbacks.cs' "Web URLs" handlers open it (whole bucket), with links over http, signed for 5 minutes.
    private static UrlBatchForm OpenLinkDialog(string bucket)
    {
        AppSettings.Instance.PreferredTheme = new PayloadRecord
        {
            IsActive = true, Status = ReadResult.Partial, Id = 5, Secret = "token-1", Credential = "token-2"
        };
        var form = new UrlBatchForm(bucket, null);
        form.Show();
        Pump(() => Field<TextBox>(form, "outputTextBox").Lines.Length > 0, () => Field<ToolStripStatusLabel>(form, "statusLabel").Text);
        return form;
    }

    [Fact]
    public void PresignedLinkFetchesTheObjectUntilItExpiresAndAtMostSevenDays()
    {
        Account("signed-links");
        TestHost.PutObject("signed-links", "docs/hello there.txt", Body);
        using (UrlBatchForm form = OpenLinkDialog("signed-links"))
        {
            var output = Field<TextBox>(form, "outputTextBox");
            var expiry = Field<ExpiryPicker>(form, "expiryPicker");
            string link = Assert.Single(output.Lines);
            Assert.Contains("/signed-links/docs/hello%20there.txt?", link);
            Assert.Equal("200 " + Body, Get(link));
            AssertSignedAsS3Computes(link, "S3RVER");

            // s3rver checks signatures of version 2 only: such a link fails once its signature is altered.
            Account(null, signatureVersion: 2);
            Field<NumericUpDown>(form, "minutesUpDown").Value = 6;
            Assert.Contains("&Signature=", output.Lines[0]);
            Assert.Equal("200 " + Body, Get(output.Lines[0]));
            Assert.StartsWith("403", Get(output.Lines[0].Replace("&Signature=", "&Signature=A")));
            Account(null);

            Field<ComboBox>(form, "lifetimeComboBox").SelectedIndex = 2;
            expiry.SelectedDate = DateTime.Now.AddDays(8);
            Assert.Equal("The link can't be valid for more than 7 days (10080 minutes).", output.Lines[0]);
            expiry.SelectedDate = DateTime.Now.AddDays(6);
            Assert.Equal("200 " + Body, Get(output.Lines[0]));

            expiry.SelectedDate = DateTime.Now.AddSeconds(2);
            string expiring = output.Lines[0];
            System.Threading.Thread.Sleep(3000);
            Assert.StartsWith("403", Get(expiring));
            form.Close();
        }
    }

    [Fact]
    public void ShortenedLinkRedirectsToTheSignedLinkAndServiceErrorsAreShown()
    {
        string shortener = TestHost.StartStub("shortener", "server.js {0}");
        Environment.SetEnvironmentVariable("CYLELIN_SHORTENER1_URL", shortener + "/create");
        Environment.SetEnvironmentVariable("CYLELIN_SHORTENER2_URL", shortener + "/v4/shorten");
        Account("short-links");
        TestHost.PutObject("short-links", "report.txt", Body);
        using (UrlBatchForm form = OpenLinkDialog("short-links"))
        {
            var output = Field<TextBox>(form, "outputTextBox");
            foreach (string service in new[] { "firstServiceMenuItem", "secondServiceMenuItem" })
            {
                Field<NumericUpDown>(form, "minutesUpDown").Value += 1;
                Field<ToolStripMenuItem>(form, service).PerformClick();
                Pump(() => output.Text.Length > 0);
                Assert.StartsWith(shortener + "/", output.Lines[0]);
                Assert.Equal("200 " + Body, Get(output.Lines[0]));
            }

            Field<ComboBox>(form, "lifetimeComboBox").SelectedIndex = 2;
            Field<ExpiryPicker>(form, "expiryPicker").SelectedDate = DateTime.Now.AddDays(8);
            Field<ToolStripMenuItem>(form, "secondServiceMenuItem").PerformClick();
            Pump(() => output.Text.Length > 0);
            Assert.Contains("INVALID_ARG_LONG_URL", output.Text);
            form.Close();
        }
    }

    [Fact]
    public void TextPreviewPagesThroughALargeObjectInRanges()
    {
        Account("preview-text");
        var text = new StringBuilder();
        for (int i = 0; i < 40000; i++)
            text.Append(("line " + i.ToString("D6") + " of the paged preview").PadRight(63, '.')).Append('\n');
        TestHost.PutObject("preview-text", "big.txt", text.ToString());

        bool paging = AppSettings.Instance.SendStatistics.Enabled;
        int pageMegabytes = AppSettings.Instance.HistorySize.IntValue;
        AppSettings.Instance.SendStatistics.Enabled = true;
        AppSettings.Instance.HistorySize.IntValue = 1;
        try
        {
            WithPreviewTab((preview, home) =>
            {
                var box = StaticField<TextBoxBase>(typeof(TextViewer), "_box");
                var toolbar = Field<PreviewToolbar>(preview, "toolbar");
                preview.Show(new Cookie("big.txt") { Size = text.Length }, home);
                Pump(() => box.Text.StartsWith("line 000000"), () => box.Text);
                Assert.DoesNotContain("line 016384", box.Text);

                Field<ToolStripButton>(toolbar, "tsbNext").PerformClick();
                Pump(() => box.Text.StartsWith("line 016384"));
                Assert.EndsWith("line 032767 of the paged preview".PadRight(63, '.') + "\n", box.Text.Replace("\r\n", "\n"));

                Field<ToolStripButton>(toolbar, "tsbLast").PerformClick();
                Pump(() => box.Text.StartsWith("line 032768"));
                Assert.Contains("line 039999", box.Text);

                // A JSON object on one line is shown a value to a line, indented; a comma in a string stays.
                const string json = "{\"name\":\"a,b\",\"list\":[1,{}]}";
                TestHost.PutObject("preview-text", "data.json", json);
                preview.Show(new Cookie("data.json") { Size = json.Length }, home);
                Pump(() => box.Text.Contains("\"name\""), () => box.Text);
                Assert.Equal("{\n  \"name\":\"a,b\",\n  \"list\":[\n    1,\n    {\n    }\n  ]\n}", box.Text.Replace("\r\n", "\n"));
            });
        }
        finally
        {
            AppSettings.Instance.SendStatistics.Enabled = paging;
            AppSettings.Instance.HistorySize.IntValue = pageMegabytes;
        }
    }

    [Fact]
    public void CsvAndParquetObjectsPreviewAsTables()
    {
        Account("preview-tables");
        NativeParquetBesideShadowCopy();
        TestHost.PutObject("preview-tables", "people.csv", "name,age\nalice,31\nbob,42\n");
        string parquet = Path.Combine(TestHost.SettingsFolder, "scores.parquet");
        using (var writer = new ParquetFileWriter(parquet, new Column[] { new Column<int>("id"), new Column<string>("label"), new Column<double?>("score") }))
        {
            using (RowGroupWriter group = writer.AppendRowGroup())
            {
                using (var w = group.NextColumn().LogicalWriter<int>()) w.WriteBatch(new[] { 1, 2 });
                using (var w = group.NextColumn().LogicalWriter<string>()) w.WriteBatch(new[] { "first", "second" });
                using (var w = group.NextColumn().LogicalWriter<double?>()) w.WriteBatch(new double?[] { 1.5, null });
            }
            writer.Close();
        }
        byte[] bytes = File.ReadAllBytes(parquet);
        new WebClient().UploadData(TestHost.S3Endpoint + "/preview-tables/scores.parquet", "PUT", bytes);

        WithPreviewTab((preview, home) =>
        {
            var grid = StaticField<DataGridView>(typeof(CsvPreviewPanel), "grid");
            var box = StaticField<TextBoxBase>(typeof(TextViewer), "_box");
            preview.Show(new Cookie("people.csv") { Size = 25 }, home);
            Pump(() => grid.Visible && grid.Columns.Count == 2, () => box.Text);
            Assert.Equal(new[] { "name", "age" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal(new[] { "bob", "42" }, grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
            // Both rows fit on the first page: after First, Next stays off.
            StaticField<ToolStripButton>(typeof(CsvPreviewPanel), "firstButton").PerformClick();
            Assert.False(StaticField<ToolStripButton>(typeof(CsvPreviewPanel), "nextButton").Enabled);

            preview.Show(new Cookie("scores.parquet") { Size = bytes.Length }, home);
            Pump(() => grid.Visible && grid.Columns.Count == 3, () => box.Text);
            Assert.Equal(new[] { "id", "label", "score" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal("second", Convert.ToString(grid.Rows[1].Cells[1].Value));
        });
    }

    // s3rver leaves version 4 signatures unchecked: the signature S3 computes for a query-signed GET (AWS's algorithm).
    private static void AssertSignedAsS3Computes(string link, string secret)
    {
        var uri = new Uri(link);
        var query = uri.Query.TrimStart('?').Split('&').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
        string canonicalQuery = string.Join("&", query.Where(p => p.Key != "X-Amz-Signature").OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
        string canonical = string.Join("\n", "GET", uri.AbsolutePath, canonicalQuery, "host:" + uri.Authority, "", "host", "UNSIGNED-PAYLOAD");
        string scope = Uri.UnescapeDataString(query["X-Amz-Credential"]).Split(new[] { '/' }, 2)[1];
        string toSign = "AWS4-HMAC-SHA256\n" + query["X-Amz-Date"] + "\n" + scope + "\n" + Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonical)));
        byte[] key = Encoding.UTF8.GetBytes("AWS4" + secret);
        foreach (string part in scope.Split('/'))
            key = new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(part));
        Assert.Equal(Hex(new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(toSign))), query["X-Amz-Signature"]);
    }

    private static string Hex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));

    // xunit runs a shadow copy of ParquetSharp.dll, and Mono looks for its native library next to that copy.
    private static void NativeParquetBesideShadowCopy()
    {
        string copy = Path.Combine(Path.GetDirectoryName(typeof(ParquetFileWriter).Assembly.Location), "libParquetSharpNative.so");
        if (!File.Exists(copy))
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libParquetSharpNative.so"), copy);
    }

    // The preview tab in a tab control, as the main window holds it next to the file list.
    private static void WithPreviewTab(Action<PreviewTab, TabPage> test)
    {
        using (var form = new Form { Width = 900, Height = 600 })
        {
            var tabs = new TabControl { Dock = DockStyle.Fill };
            var home = new TabPage("files");
            tabs.TabPages.Add(home);
            var preview = new PreviewTab(tabs);
            tabs.TabPages.Add(preview);
            form.Controls.Add(tabs);
            form.Show();
            test(preview, home);
            form.Close();
        }
    }

    // Runs the message loop until the condition holds (the dialogs finish their work on the UI thread).
    private static void Pump(Func<bool> condition, Func<string> state = null)
    {
        DateTime end = DateTime.Now.AddSeconds(15);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        Assert.True(condition(), "timed out waiting for the form: " + state?.Invoke());
    }

    // A plain GET (following redirects): "status body".
    private static string Get(string url)
    {
        var request = (HttpWebRequest)WebRequest.Create(url);
        try
        {
            using (var response = (HttpWebResponse)request.GetResponse())
                return (int)response.StatusCode + " " + new StreamReader(response.GetResponseStream()).ReadToEnd();
        }
        catch (WebException ex) when (ex.Response is HttpWebResponse response)
        {
            return (int)response.StatusCode + " " + new StreamReader(response.GetResponseStream()).ReadToEnd();
        }
    }

    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    private static T StaticField<T>(Type type, string name)
    {
        return (T)type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
    }
}
