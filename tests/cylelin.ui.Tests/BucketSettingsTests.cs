using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The bucket settings dialogs of the main window, opened through its handlers (account current, bucket chosen) against
// the S3 stand-in: what a dialog saves is what S3 holds (read with plain HTTP), and the dialog reads it back.
public class BucketSettingsTests
{
    static BucketSettingsTests() { TestHost.Init(); }

    // The account of the tests made current, a new bucket in it chosen in the tree.
    private static string Bucket(string bucket)
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver(bucket, null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        SessionState.Path = bucket;
        return bucket;
    }

    // GET (or PUT with a body) of a bucket sub-resource on the stand-in; the body, or null when S3 answers an error.
    private static string S3(string bucket, string subresource, string put = null)
    {
        var request = (HttpWebRequest)WebRequest.Create(TestHost.S3Endpoint + "/" + bucket + "?" + subresource);
        request.Method = put == null ? "GET" : "PUT";
        request.Headers["x-amz-content-sha256"] = "UNSIGNED-PAYLOAD";   // s3rver answers as the API, not as a bucket's website
        if (put != null)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(put);
            using (Stream stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
        }
        try
        {
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
        catch (WebException e) when (e.Response != null)
        {
            e.Response.Close();
            return null;
        }
    }

    // The text of a message box open over the dialog, closed; null while none is open.
    private static string TakeMessageBox()
    {
        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
        if (box == null) return null;
        // Mono's message box draws its text: it is read from the box's own string fields
        var fields = box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box));
        string text = string.Join("\n", fields.Concat(Descendants(box).Select(c => c.Text)).Concat(new[] { box.Text }));
        box.Close();
        return text;
    }

    [Fact]
    public void ObjectLockDialogTurnsVersioningOnWritesTheDefaultRetentionAndReadsItBack()
    {
        string bucket = Bucket("settings-lock");

        // Tools > Object Lock: versioning is off, so OK first enables it (object lock needs it), then writes the rule.
        Drive<ProfileDialog>(Handler("OnShowProfileDialog"), dialog => ObjectLockSteps(dialog));
        Assert.Contains("<Status>Enabled</Status>", S3(bucket, "versioning"));
        string held = S3(bucket, "object-lock");
        Assert.Contains("<ObjectLockEnabled>Enabled</ObjectLockEnabled>", held);
        Assert.Contains("<Mode>COMPLIANCE</Mode>", held);
        Assert.Contains("<Days>5</Days>", held);

        // reopened: the rule is read back, and object lock can no longer be turned off
        Drive<ProfileDialog>(Handler("OnShowProfileDialog"), dialog => ReadBackSteps(dialog));
    }

    private static IEnumerable<string> ObjectLockSteps(ProfileDialog dialog)
    {
        var enabled = Field<CheckBox>(dialog, "chkEnabled");
        while (!enabled.AutoCheck) yield return "the object lock state to load";
        enabled.Checked = true;
        Field<SelectorPanel>(dialog, "unitSelector").SelectedKey = 2;
        Field<DurationPickerControl>(dialog, "limitPicker").FirstOptionAmount = 5;
        Field<Button>(dialog, "btnOk").PerformClick();
    }

    private static IEnumerable<string> ReadBackSteps(ProfileDialog dialog)
    {
        var enabled = Field<CheckBox>(dialog, "chkEnabled");
        while (!enabled.Checked) yield return "the object lock rule to load";
        Assert.False(enabled.AutoCheck);
        Assert.Equal(2, Field<SelectorPanel>(dialog, "unitSelector").SelectedKey);
        var picker = Field<DurationPickerControl>(dialog, "limitPicker");
        Assert.True(picker.FirstOptionSelected);
        Assert.Equal(5, picker.Amount);
        Field<Button>(dialog, "btnCancel").PerformClick();
    }

    [Fact]
    public void OwnershipControlsDialogReadsTheRuleChangesItAndRemovesIt()
    {
        string bucket = Bucket("settings-ownership");
        S3(bucket, "ownershipControls", "<OwnershipControls xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\"><Rule>"
            + "<ObjectOwnership>ObjectWriter</ObjectOwnership></Rule></OwnershipControls>");

        // Ownership Controls: ObjectWriter is shown, BucketOwnerEnforced chosen and saved
        Drive<OptionsForm>(Handler("OnShowOptionsForm"), dialog => OwnershipSteps(dialog, "va_Prefix3", "va_Prefix1", true));
        Assert.Contains("<ObjectOwnership>BucketOwnerEnforced</ObjectOwnership>", S3(bucket, "ownershipControls"));

        // reopened: BucketOwnerEnforced is read back; clearing the option removes the rule
        Drive<OptionsForm>(Handler("OnShowOptionsForm"), dialog => OwnershipSteps(dialog, "va_Prefix1", null, false));
        Assert.Null(S3(bucket, "ownershipControls"));
    }

    private static IEnumerable<string> OwnershipSteps(OptionsForm dialog, string shown, string choose, bool keep)
    {
        while (!Field<RadioButton>(dialog, shown).Checked) yield return "the ownership rule to load (" + shown + ")";
        var enabled = Field<CheckBox>(dialog, "va_RetainFBDR");
        Assert.True(enabled.Checked);
        if (choose != null) Field<RadioButton>(dialog, choose).Checked = true;
        enabled.Checked = keep;
        Field<Button>(dialog, "cb_Download").PerformClick();
    }

    [Fact]
    public void CorsDialogSavesTheConfigurationShowsS3sRefusalAndRemovesIt()
    {
        string bucket = Bucket("settings-cors");
        const string cors = "<CORSConfiguration><CORSRule><AllowedOrigin>https://one.example</AllowedOrigin>"
            + "<AllowedMethod>GET</AllowedMethod></CORSRule></CORSConfiguration>";
        S3(bucket, "cors", cors);

        // CORS Configuration: the rule in S3 is shown; a text S3 refuses gives its error and the dialog stays open;
        // a new rule is saved
        string refusal = null;
        Drive<SettingsForm3>(Handler("OnShowSettingsForm"), dialog => CorsSteps(dialog, "one.example", r => refusal = r));
        Assert.Contains("MalformedXML", refusal);
        string held = S3(bucket, "cors");
        Assert.Contains("https://two.example", held);
        Assert.DoesNotContain("one.example", held);

        // reopened: the new rule is read back; an emptied text removes the configuration
        Drive<SettingsForm3>(Handler("OnShowSettingsForm"), dialog => CorsSteps(dialog, "two.example", null));
        Assert.Null(S3(bucket, "cors"));
    }

    private static IEnumerable<string> CorsSteps(SettingsForm3 dialog, string shown, Action<string> refused)
    {
        var text = Field<TextBox>(dialog, "templateTextBox");
        var save = Field<Button>(dialog, "createButton");
        while (text.Text == null || !text.Text.Contains(shown)) yield return "the CORS rule to load (" + shown + ")";
        if (refused != null)
        {
            text.Text = "no rules";
            save.PerformClick();
            string message = null;
            while ((message = TakeMessageBox()) == null) yield return "S3's refusal";
            refused(message + "\n" + Field<ToolStripStatusLabel>(dialog, "statusStripLabel").Text);
            Assert.True(dialog.Visible);
            text.Text = "<CORSConfiguration><CORSRule><AllowedOrigin>https://two.example</AllowedOrigin>"
                + "<AllowedMethod>PUT</AllowedMethod></CORSRule></CORSConfiguration>";
        }
        else
        {
            text.Text = "";
        }
        while (!save.Enabled) yield return "the save button";
        save.PerformClick();
    }

    [Fact]
    public void BucketPolicyDialogSavesThePolicyReadsItBackAndRemovesIt()
    {
        string bucket = Bucket("settings-policy");
        S3(bucket, "policy", "{\"Version\":\"2012-10-17\",\"Statement\":[]}");
        string policy = "{\"Version\":\"2012-10-17\",\"Statement\":[{\"Effect\":\"Allow\",\"Principal\":\"*\","
            + "\"Action\":\"s3:GetObject\",\"Resource\":\"arn:aws:s3:::" + bucket + "/*\"}]}";

        // Edit Bucket Policy (a modeless window): the policy in S3 is shown, a new one saved as typed
        Drive<BrowserForm3>(Handler("OnShowBrowserForm"), dialog => PolicySteps(dialog, "2012-10-17", policy));
        Assert.Equal(policy, S3(bucket, "policy"));
        Assert.Contains("<IsPublic>true</IsPublic>", S3(bucket, "policyStatus"));

        // reopened: the saved policy is read back; an emptied text removes it
        Drive<BrowserForm3>(Handler("OnShowBrowserForm"), dialog => PolicySteps(dialog, "s3:GetObject", ""));
        Assert.Null(S3(bucket, "policy"));
    }

    private static IEnumerable<string> PolicySteps(BrowserForm3 dialog, string shown, string policy)
    {
        var text = Field<TextBox>(dialog, "tb_Content");
        var save = Field<Button>(dialog, "bt_Save");
        while (!text.Text.Contains(shown)) yield return "the policy to load (" + shown + ")";
        text.Text = policy;
        while (!save.Enabled) yield return "the save button";
        save.PerformClick();
    }

    [Fact]
    public void PublicAccessBlockDialogSavesTheFlagsReadsThemBackAndRemovesThem()
    {
        string bucket = Bucket("settings-public");
        S3(bucket, "publicAccessBlock", "<PublicAccessBlockConfiguration xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\">"
            + "<BlockPublicAcls>true</BlockPublicAcls><IgnorePublicAcls>false</IgnorePublicAcls>"
            + "<BlockPublicPolicy>false</BlockPublicPolicy><RestrictPublicBuckets>false</RestrictPublicBuckets>"
            + "</PublicAccessBlockConfiguration>");

        // the settings read from S3 are shown; BlockPublicPolicy turned on and saved
        Drive<SettingsDialog3>(Handler("OnShowSettingsDialog"), dialog => PublicAccessSteps(dialog, false, true));
        string held = S3(bucket, "publicAccessBlock");
        Assert.Matches("<BlockPublicAcls>(?i:true)</BlockPublicAcls>", held);
        Assert.Matches("<IgnorePublicAcls>(?i:false)</IgnorePublicAcls>", held);
        Assert.Matches("<BlockPublicPolicy>(?i:true)</BlockPublicPolicy>", held);
        Assert.Matches("<RestrictPublicBuckets>(?i:false)</RestrictPublicBuckets>", held);

        // reopened: read back; cleared, the block is removed
        Drive<SettingsDialog3>(Handler("OnShowSettingsDialog"), dialog => PublicAccessSteps(dialog, true, false));
        Assert.Null(S3(bucket, "publicAccessBlock"));
    }

    private static IEnumerable<string> PublicAccessSteps(SettingsDialog3 dialog, bool policyBlocked, bool keep)
    {
        var acls = Field<CheckBox>(dialog, "chkView");
        var ignore = Field<CheckBox>(dialog, "chkDownload");
        var policy = Field<CheckBox>(dialog, "chkOverview");
        var restrict = Field<CheckBox>(dialog, "chkTimeout");
        while (ignore.Checked || restrict.Checked || policy.Checked != policyBlocked) yield return "the flags to load";
        Assert.True(Field<CheckBox>(dialog, "chkEnc").Checked);
        Assert.True(acls.Checked);
        policy.Checked = true;
        Field<CheckBox>(dialog, "chkEnc").Checked = keep;
        var ok = Field<Button>(dialog, "btnOK");
        while (!ok.Enabled) yield return "the OK button";
        ok.PerformClick();
    }
    [Fact]
    public void IntelligentTieringAndInventoryDialogsSaveAConfigurationListItAndDeleteIt()
    {
        string bucket = Bucket("settings-keyed");
        MainForm2 window = OpenBucket(bucket);
        try
        {
            foreach (var (item, name, root) in new[] { ("&Intelligent-Tiering...", "intelligent-tiering", "IntelligentTieringConfiguration"),
                ("&Inventory...", "inventory", "InventoryConfiguration") })
            {
                // none yet: the bucket's empty list is shown; a configuration with the id "weekly" saved
                string configuration = "<" + root + " xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\"><Id>weekly</Id></" + root + ">";
                Drive<BucketConfigForm>(MenuItem(window, "&Buckets", item), dialog => KeyedSteps(dialog, "<IsTruncated>false</IsTruncated>", configuration));
                Assert.Contains("<Id>weekly</Id>", S3(bucket, name + "&id=weekly"));

                // reopened: listed; Delete removes it
                Drive<BucketConfigForm>(MenuItem(window, "&Buckets", item), dialog => KeyedSteps(dialog, "<Id>weekly</Id>", null));
                Assert.Null(S3(bucket, name + "&id=weekly"));
                Assert.DoesNotContain("weekly", S3(bucket, name));
            }
        }
        finally
        {
            Close(window);
        }
    }

    private static IEnumerable<string> KeyedSteps(BucketConfigForm dialog, string shown, string configuration)
    {
        var text = Field<XmlTextBox>(dialog, "documentTextBox");
        while (!text.Enabled || !text.Text.Contains(shown)) yield return "the configurations to load (" + shown + ")";
        if (configuration == null)
        {
            Field<ActionButton>(dialog, "deleteButton").PerformClick();
            yield break;
        }
        text.Text = configuration;
        var save = Field<ActionButton>(dialog, "saveButton");
        while (!save.Enabled) yield return "the save button";
        save.PerformClick();
    }

    [Fact]
    public void AccessLinkWizardRefusesAnInvalidBucketNameWithItsMessage()
    {
        Bucket("settings-wizard");
        DialogResult result = DialogResult.None;
        string refusal = null;

        // Run Now (MainForm2.ConfirmAndRun -> DialogLauncher): the first page checks the bucket name before going on;
        // the wizard is cancelled on page two (CloudFrontWizardTests runs it to Finish).
        Drive<PagedSettingsForm>((s, e) => result = DialogLauncher.ShowSettingsDialog(), wizard => WizardSteps(wizard, r => refusal = r));
        Assert.Contains("Bucket name can consist only of lowercase letters", refusal);
        Assert.Equal(DialogResult.Cancel, result);
    }

    private static IEnumerable<string> WizardSteps(PagedSettingsForm wizard, Action<string> refused)
    {
        var first = (EndpointSourcePanel)Field<PageBase[]>(wizard, "pages")[0];
        var name = Field<Control>(first, "existingSelector");
        var next = Field<Button>(wizard, "btnNext");
        name.Text = "Settings_Wizard";
        while (!next.Enabled) yield return "the Next button";
        wizard.BeginInvoke((Action)next.PerformClick);
        string message;
        while ((message = TakeMessageBox()) == null) yield return "the bucket name's refusal";
        refused(message);
        Assert.Equal(0, Field<int>(wizard, "current"));
        name.Text = "settings-wizard";
        next.PerformClick();
        Assert.Equal(1, Field<int>(wizard, "current"));
        Field<Button>(wizard, "btnCancel").PerformClick();
    }

    [Fact]
    public void WebsiteAndReplicationDialogsOpenEmptyOnABucketWithoutOneSaveItAndReadItBack()
    {
        string bucket = Bucket("settings-none");
        MainForm2 window = OpenBucket(bucket);
        try
        {
            foreach (var (item, name, root, kept) in new[] {
                ("&Website Configuration...", "website", "WebsiteConfiguration", "<IndexDocument><Suffix>kept.html</Suffix></IndexDocument>"),
                ("&Replication...", "replication", "ReplicationConfiguration", "<Role>kept</Role>") })
            {
                // none yet (S3's 404): the editor opens empty, with no error box; a configuration is saved
                string configuration = "<" + root + " xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\">" + kept + "</" + root + ">";
                Drive<BucketConfigForm>(MenuItem(window, "&Buckets", item), dialog => NoneSteps(dialog, configuration));
                Assert.Contains("kept", S3(bucket, name));

                // reopened: read back; Delete removes it
                Drive<BucketConfigForm>(MenuItem(window, "&Buckets", item), dialog => KeyedSteps(dialog, "kept", null));
                Assert.Null(S3(bucket, name));
            }
        }
        finally
        {
            Close(window);
        }
    }

    private static IEnumerable<string> NoneSteps(BucketConfigForm dialog, string configuration)
    {
        var text = Field<XmlTextBox>(dialog, "documentTextBox");
        string box = null;
        while (!text.Enabled && (box = TakeMessageBox()) == null) yield return "the configuration to load";
        yield return "an error box, if any, to close";
        Assert.Null(box);
        Assert.Equal("", text.Text);
        foreach (string step in KeyedSteps(dialog, "", configuration)) yield return step;
    }
}
