using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The account's IAM access keys (Tools > Export Settings...: PageListForm, DetailsDialog) against the S3 stand-in,
// which answers IAM's Query API on "/" for an S3 compatible account: what the dialog does is what the stand-in holds.
public class AccessKeyTests
{
    static AccessKeyTests() { TestHost.Init(); }

    // An unsigned IAM call to the stand-in for the account's own user; the XML it answers (also for an error).
    private static string Iam(string action, string parameters = "")
    {
        var request = (HttpWebRequest)WebRequest.Create(TestHost.S3Endpoint + "/");
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        byte[] body = Encoding.UTF8.GetBytes("Action=" + action + "&Version=2010-05-08" + parameters);
        using (Stream stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
        try
        {
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
        catch (WebException e) when (e.Response != null)
        {
            using (var reader = new StreamReader(e.Response.GetResponseStream()))
                return reader.ReadToEnd();
        }
    }

    // The keys the stand-in holds: id -> status.
    private static Dictionary<string, string> HeldKeys() =>
        Regex.Matches(Iam("ListAccessKeys"), "<AccessKeyId>(.*?)</AccessKeyId><Status>(.*?)</Status>").Cast<Match>()
            .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);

    private static string Created() => Regex.Match(Iam("CreateAccessKey"), "<AccessKeyId>(.*?)</AccessKeyId>").Groups[1].Value;

    // The text of a message box (Mono's draws its text: read from its string fields).
    private static string Text(Form box) =>
        string.Join("\n", box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box))
            .Concat(Descendants(box).Select(c => c.Text)).Concat(new[] { box.Text }));

    [Fact]
    public void AccessKeysDialogListsCreatesDeactivatesAndDeletesTheStandInsKeysAndShowsTheLimitError()
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        foreach (string id in HeldKeys().Keys) Iam("DeleteAccessKey", "&AccessKeyId=" + id);
        string first = Created();

        // the modal dialogs the form opens are answered as they come: the new key's details read and closed with OK,
        // message boxes (the delete confirmation, errors) read and answered Yes
        var boxes = new List<string>();
        string[] details = null;
        Form[] before = Application.OpenForms.Cast<Form>().ToArray();
        var watcher = new Timer { Interval = 100 };
        watcher.Tick += (s, e) =>
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
            {
                if (open is DetailsDialog)
                {
                    details = new[] { Field<TextBox>(open, "firstTextBox").Text, Field<TextBox>(open, "secondTextBox").Text };
                    Field<Button>(open, "okButton").PerformClick();
                }
                else if (open.GetType().Name.Contains("MessageBox"))
                {
                    boxes.Add(Text(open));
                    open.DialogResult = DialogResult.Yes;
                    open.Close();
                }
            }
        };
        watcher.Start();
        Type cache = typeof(MainForm2).GetNestedType("PredicateCache", System.Reflection.BindingFlags.NonPublic);
        var handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), cache.GetField("Instance").GetValue(null), "OnShowAuxiliaryForm");
        try
        {
            handler(null, EventArgs.Empty);
            PageListForm form = Application.OpenForms.OfType<PageListForm>().Single();
            var list = Field<ScaledListView>(form, "listViewBuckets");
            var status = Field<ToolStripStatusLabel>(form, "statusLabel");
            Func<string, ListViewItem> row = id => list.Items.Cast<ListViewItem>().SingleOrDefault(i => i.Text == id);
            Func<string> state = () => status.Text + "\n" + string.Join("\n", boxes);

            // the key the stand-in holds is listed, as active
            Assert.True(PumpUntil(() => row(first) != null), state());
            Assert.Equal("Active", row(first).SubItems[1].Text);
            Assert.Single(list.Items);

            // Create: the new key's id and secret are shown, and the stand-in holds that key with that secret
            Field<ToolStripButton>(form, "toolStripDownload").PerformClick();
            Assert.True(PumpUntil(() => details != null && list.Items.Count == 2), state());
            string second = details[0];
            Assert.Equal("Active", HeldKeys()[second]);
            string held = File.ReadAllText(Path.Combine(TestHost.SettingsFolder, "s3data", "iam.json"));
            Assert.Matches("\"AccessKeyId\": \"" + second + "\",[^}]*\"SecretAccessKey\": \"" + Regex.Escape(details[1]) + "\"", held);

            // the new key chosen: its toggle deactivates it in the stand-in, and the list shows it inactive
            row(second).Selected = true;
            Pump();
            Field<ToolStripButton>(form, "toolStripEdit").PerformClick();
            Assert.True(PumpUntil(() => HeldKeys()[second] == "Inactive" && row(second)?.SubItems[1].Text == "Inactive"), state());

            // the first key chosen alone: Delete, confirmed, removes it from the stand-in and the list
            row(second).Selected = false;
            row(first).Selected = true;
            Pump();
            Field<ToolStripButton>(form, "toolStripDeleteBucket").PerformClick();
            Assert.True(PumpUntil(() => !HeldKeys().ContainsKey(first) && row(first) == null), state());
            Assert.Contains("Delete the selected items?", boxes.Single());

            // a key made elsewhere fills the user's two: Create shows IAM's refusal in a message box and the status bar
            string third = Created();
            Field<ToolStripButton>(form, "toolStripButtonRefresh").PerformClick();   // Refresh lists it, the window stays
            Assert.True(PumpUntil(() => row(third) != null && form.Visible), state());
            boxes.Clear();
            Field<ToolStripButton>(form, "toolStripDownload").PerformClick();
            Assert.True(PumpUntil(() => boxes.Count == 1), state());
            Assert.Contains("Cannot exceed quota for AccessKeysPerUser: 2", boxes[0]);
            Assert.StartsWith("LimitExceeded", status.Text);
            Assert.Equal(new Dictionary<string, string> { [second] = "Inactive", [third] = "Active" }, HeldKeys());
        }
        finally
        {
            watcher.Stop();
            watcher.Dispose();
            foreach (Form open in Application.OpenForms.Cast<Form>().Except(before).ToArray()) open.Close();
            Pump();
        }
    }
}
