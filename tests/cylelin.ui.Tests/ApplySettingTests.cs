using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// Apply a setting to selected or all items: the file list's Status > Enable / Disable (PageLoader.LoadPages,
// the Server-Side Encryption dialog, one PackageTransferJob per object copying it onto itself), as a user drives it.
// Results are read from s3rver (HEAD answers the kept x-amz-server-side-encryption) and the program's log.
public class ApplySettingTests
{
    static ApplySettingTests() { TestHost.Init(); }

    [Fact]
    public void StatusEnableAndDisableSetAndRemoveEncryptionOfSelectedObjectsAndFolders()
    {
        Bucket("sse-apply");
        TestHost.PutObject("sse-apply", "enc/a.txt", "a body");
        TestHost.PutObject("sse-apply", "enc/b.txt", "b body");
        TestHost.PutObject("sse-apply", "enc/sub/c.txt", "c body");
        TestHost.PutObject("sse-apply", "enc/sub/deeper/d.txt", "d body");
        string[] chosen = { "enc/a.txt", "enc/sub/c.txt", "enc/sub/deeper/d.txt" };
        MainForm2 window = OpenFolder("sse-apply", "enc/");
        try
        {
            // Status > Enable on an object and a folder, answered in the dialog with its first choice (SSE-S3): each
            // object is copied onto itself with AES256, its body and content kept; the object not selected is left.
            Select(window, "enc/a.txt", "enc/sub/");
            ToolStripItemCollection status = Field<AppMenuItem>(window, "UnsubscribeMenuItem").DropDownItems;
            int dialogs = 0;
            Respond(f => AnswerEncryptionDialog(f, ref dialogs));
            Click(status[0]);
            Assert.Equal(1, dialogs);
            Assert.True(PumpUntil(() => chosen.All(k => Encryption(k) == "AES256")),
                "encryption: " + string.Join(", ", chosen.Select(Encryption)));
            Assert.Null(Encryption("enc/b.txt"));
            Assert.Equal(new[] { "a body", "c body", "d body", "b body" }, chosen.Concat(new[] { "enc/b.txt" }).Select(Get));
            // Each job tells the user in the log what it did, to which object.
            Assert.True(PumpUntil(() => chosen.All(k => Logged("Encryption changed: sse-apply/" + k))),
                "log: " + string.Join("\n", Logger.RecentEntries.Select(e => e.Message)));

            // Status > Disable (no dialog): copied onto themselves without the header, they are stored unencrypted.
            Select(window, "enc/a.txt", "enc/sub/");
            Click(status[1]);
            Assert.True(PumpUntil(() => chosen.All(k => Encryption(k) == null)),
                "encryption: " + string.Join(", ", chosen.Select(Encryption)));
            Assert.Equal(new[] { "a body", "c body", "d body" }, chosen.Select(Get));
        }
        finally
        {
            Close(window);
        }
    }

    // The dialog opened by Enable: its default choice, applied.
    private static bool AnswerEncryptionDialog(Form form, ref int count)
    {
        if (!(form is OptionsDialog)) return false;
        count++;
        Field<ActionButton>(form, "okButton").PerformClick();
        return true;
    }

    private static bool Logged(string text)
    {
        return Logger.RecentEntries.Any(e => e.Kind == 0 && e.Message.StartsWith(text + " "));
    }

    // The x-amz-server-side-encryption s3rver answers for an object, or null ("busy" while a copy rewrites it).
    private static string Encryption(string key) => TestHost.Header("sse-apply", key, "x-amz-server-side-encryption");

    private static string Get(string key)
    {
        using (var response = WebRequest.Create(TestHost.S3Endpoint + "/sse-apply/" + key).GetResponse())
        using (var reader = new StreamReader(response.GetResponseStream()))
            return reader.ReadToEnd();
    }

    // The s3rver account made current (path-style addressing) and a new bucket.
    private static void Bucket(string bucket)
    {
        ClientSession account = ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER");
        account.MinCount = 0;
        EntryStore.AddEntry(account);
        var create = new ItemSaver(bucket, account.PrimaryEntry.Key, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
    }
}
