using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The compare/sync tab (Tools menu), in each direction it offers: the two folders picked in the tab's fields, Compare,
// Synchronize, then both sides equal on disk and on s3rver, nothing written elsewhere, and a new Compare finds nothing.
public class SyncTabTests
{
    static SyncTabTests() { TestHost.Init(); }

    // The source folder: a file only there, a changed one, an equal one, a folder with a file; the target folder
    // (written after the source, so that its equal file is not older) holds a file only there.
    private static readonly string[] Source = { "changed.txt=changed in the source", "new.txt=only in the source", "same.txt=same", "sub/=", "sub/inner.txt=inner" };
    private static readonly string[] Target = { "changed.txt=old", "extra.txt=only in the target", "same.txt=same" };

    [Fact]
    public void SyncFromALocalFolderToABucketMakesBothSidesEqual()
    {
        Synchronize(Path.Combine(TestHost.SettingsFolder, "sync-up"), "s3:sync-up/copy/");
    }

    [Fact]
    public void SyncFromABucketToALocalFolderMakesBothSidesEqual()
    {
        Synchronize("s3:sync-down/dir/", Path.Combine(TestHost.SettingsFolder, "sync-down"));
    }

    [Fact]
    public void SyncFromABucketToAnotherMakesBothSidesEqual()
    {
        Synchronize("s3:sync-from/dir/", "s3:sync-to/copy/");
    }

    // Tools > the compare/sync window; in its tab: the folders picked, Options > delete what is only in the target, Compare,
    // the differences shown, Synchronize; then both sides read back and Compare again.
    private static void Synchronize(string source, string target)
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        Write(source, Source);
        Write(target, Target);
        responderErrors.Clear();
        Handler("OnShowTabbedBrowser")(null, EventArgs.Empty);
        TabbedBrowserForm form = Application.OpenForms.OfType<TabbedBrowserForm>().Single();
        try
        {
            var page = (BrowserTabPage)Field<TabControl>(form, "tabSessions").SelectedTab;
            Pick(Field<PathPickerControl>(page, "leftBox"), source);
            Pick(Field<PathPickerControl>(page, "rightBox"), target);
            Respond(f =>
            {
                if (!(f is OptionsForm3)) return false;
                Field<CheckBox>(f, "chkEnableOpenedAccounts").Checked = true;
                Field<Button>(f, "btnOk").PerformClick();
                return true;
            });
            Click(Field<ToolStripItem>(page, "exportMenu"));

            Assert.Equal(new[] { "+sub", "+new.txt", "~changed.txt", "-extra.txt" }, Compare(form, page));
            Click(Field<ToolStripItem>(page, "backButton"));
            Assert.True(PumpUntil(() => Groups(page).All(g => !g.Text.Contains("(")), 30), "the groups still show: " + string.Join(", ", Groups(page).Select(g => g.Text)));

            Assert.Equal(Source, Read(target));
            Assert.Equal(Source, Read(source));
            Assert.Empty(Compare(form, page));
        }
        finally
        {
            form.Dispose();
        }
    }

    // A path field's button clicked; "Folder on this computer" (the folder dialog) or "Folder in a bucket" (BrowserForm2)
    // chosen, the folder picked there.
    private static void Pick(PathPickerControl box, string path)
    {
        string[] bucket = path.StartsWith("s3:") ? path.Substring(3).TrimEnd('/').Split('/') : null;
        Respond(f =>
        {
            if (!(f is PathPickerForm)) return false;
            Field<Button>(f, bucket == null ? "localButton" : "remoteButton").PerformClick();
            return true;
        });
        Respond(f => bucket == null ? PickFolder(f, path) : PickBucketFolder(f, bucket[0], bucket[1]));
        Call(box.Controls.OfType<PictureBox>().Single(), "OnClick", EventArgs.Empty);
        Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
    }

    // The tab's group buttons: only in the source, changed, only in the target.
    private static ToolStripItem[] Groups(BrowserTabPage page)
    {
        return new[] { "allFilterButton", "copyButton", "moveButton" }.Select(name => Field<ToolStripItem>(page, name)).ToArray();
    }

    // Compare, until the status bar tells the differences found; then the rows each group button shows in the grid.
    private static List<string> Compare(TabbedBrowserForm form, BrowserTabPage page)
    {
        Click(Field<ToolStripItem>(page, "openButton"));
        Assert.True(PumpUntil(() => Regex.IsMatch(Field<ToolStripItem>(form, "lblStatus").Text, "^Comparing folders: .*: [0-9]+$")
            && Field<ToolStripItem>(page, "openButton").Enabled, 30), Field<ToolStripItem>(form, "lblStatus").Text);
        var shown = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            Click(Groups(page)[i]);
            shown.AddRange(Field<GridView>(page, "fileList").Nodes.Cast<RowItem>().Select(row => "+~-"[i] + row.Item.Name));
        }
        return shown;
    }

    // Puts name=content items (a name ending in / is a folder) into a local folder or a bucket folder (s3:bucket/folder/).
    private static void Write(string side, string[] items)
    {
        string[] bucket = side.StartsWith("s3:") ? side.Substring(3).Split(new[] { '/' }, 2) : null;
        if (bucket != null)
            Put("/" + bucket[0]);
        foreach (string[] item in items.Select(i => i.Split('=')))
        {
            if (bucket != null)
                TestHost.PutObject(bucket[0], bucket[1] + item[0], item[1]);
            else if (item[0].EndsWith("/"))
                Directory.CreateDirectory(Path.Combine(side, item[0]));
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(side, item[0])));
                File.WriteAllText(Path.Combine(side, item[0]), item[1]);
            }
        }
    }

    // What a side holds as name=content, sorted; of a bucket every key, those outside the folder with a leading /.
    private static string[] Read(string side)
    {
        if (!side.StartsWith("s3:"))
            return Directory.GetFileSystemEntries(side, "*", SearchOption.AllDirectories)
                .Select(p => p.Substring(side.Length + 1).Replace('\\', '/') + (Directory.Exists(p) ? "/=" : "=" + File.ReadAllText(p)))
                .OrderBy(p => p, StringComparer.Ordinal).ToArray();
        string[] bucket = side.Substring(3).Split(new[] { '/' }, 2);
        var client = new WebClient();
        return TestHost.Keys(bucket[0]).Select(k => (k.StartsWith(bucket[1]) ? k.Substring(bucket[1].Length) : "/" + k)
            + "=" + client.DownloadString(TestHost.S3Endpoint + "/" + bucket[0] + "/" + k)).ToArray();
    }
}
