using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using static TestUi;

// Buckets > Default Encryption (ProgressDialog) on a bucket of the S3 stand-in, opened from the main window's menu:
// what it saves is the bucket's ?encryption (read with plain HTTP), the KMS keys it offers come from the stand-in's
// KMS part (stubs/s3rver/kms.js, keys in kms.json of its data directory).
public class EncryptionDialogTests
{
    static EncryptionDialogTests() { TestHost.Init(); }

    [Fact]
    public void DefaultEncryptionDialogSetsTheAwsManagedKeyThenAListedKeyThenSseS3AndRemovesIt()
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver("default-encryption", null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        // the account's keys: one an S3 bucket can take; a disabled one and an RSA one the dialog must not offer
        string kmsFile = Path.Combine(TestHost.SettingsFolder, "s3data", "kms.json");
        string usable = Arn("1111"), disabled = Arn("2222"), rsa = Arn("3333");
        File.WriteAllText(kmsFile, "[" + string.Join(",", new[] { usable, disabled, rsa }.Select(KeyJson)) + "]");
        MainForm2 window = OpenBucket("default-encryption");
        try
        {
            // Buckets > Default Encryption, no configuration yet ("None" shown): SSE-KMS with the AWS managed key, which
            // the panel shows (KMS makes aws/s3 when asked for it) and sends by its id
            string awsKey = null;
            Drive(window, dialog => ChooseAwsKey(dialog, id => awsKey = id));
            Assert.Equal(awsKey, (string)JArray.Parse(File.ReadAllText(kmsFile)).Single(k => (string)k["KeyManager"] == "AWS")["KeyId"]);
            string held = S3Encryption();
            Assert.Contains("<SSEAlgorithm>aws:kms</SSEAlgorithm>", held);
            Assert.Contains("<KMSMasterKeyID>" + awsKey + "</KMSMasterKeyID>", held);

            // reopened: the AWS managed key is read back; a key from the list, which holds only the usable key
            Drive(window, dialog => ChooseKmsKey(dialog, awsKey, usable, disabled, rsa));
            Assert.Contains("<KMSMasterKeyID>" + usable + "</KMSMasterKeyID>", S3Encryption());

            // reopened: the chosen key is read back; SSE-S3 chosen
            Drive(window, dialog => ChosenKeyThenSseS3(dialog, usable));
            Assert.Contains("<SSEAlgorithm>AES256</SSEAlgorithm>", S3Encryption());

            // reopened: SSE-S3 is read back; "None" removes the configuration
            Drive(window, dialog => Choose(dialog, 0, 3));
            Assert.Null(S3Encryption());
        }
        finally
        {
            Close(window);
        }
    }

    private static string Arn(string id) => "arn:aws:kms:us-east-1:123456789000:key/" + id;

    // A customer key as KMS describes it: 2222 disabled, 3333 an RSA key
    private static string KeyJson(string arn)
    {
        string id = arn.Substring(arn.LastIndexOf('/') + 1);
        bool rsa = id == "3333";
        return new JObject
        {
            ["KeyId"] = id, ["Arn"] = arn, ["KeyManager"] = "CUSTOMER", ["KeyState"] = id == "2222" ? "Disabled" : "Enabled",
            ["Enabled"] = id != "2222", ["KeySpec"] = rsa ? "RSA_2048" : "SYMMETRIC_DEFAULT",
            ["KeyUsage"] = "ENCRYPT_DECRYPT",
            ["EncryptionAlgorithms"] = new JArray(rsa ? new object[] { "RSAES_OAEP_SHA_1", "RSAES_OAEP_SHA_256" } : new object[] { "SYMMETRIC_DEFAULT" }),
        }.ToString();
    }

    // Waits for the configuration read from S3 (shown as the kind `shown`), chooses the kind `choose` and clicks OK.
    private static IEnumerable<string> Choose(ProgressDialog dialog, int shown, int choose)
    {
        foreach (string step in WaitShown(dialog, shown)) yield return step;
        Kind(dialog).Text = StatusTexts.Instance[choose];
        foreach (string step in Ok(dialog)) yield return step;
    }

    private static IEnumerable<string> ChooseAwsKey(ProgressDialog dialog, Action<string> shown)
    {
        foreach (string step in WaitShown(dialog, 3)) yield return step;
        Kind(dialog).Text = StatusTexts.Instance[1];
        var status = Field<TextBox>(Panel(dialog), "StatusText");
        while (!Field<ChoiceBox>(Panel(dialog), "KindBox").Enabled || !status.Visible || status.Text == "") yield return "the AWS managed key aws/s3";
        Assert.Equal(KeyModes.Instance[0], Field<ChoiceBox>(Panel(dialog), "KindBox").Text);
        shown(status.Text);
        foreach (string step in Ok(dialog)) yield return step;
    }

    // The AWS managed key read back; the user's keys chosen in the panel, then the usable one.
    private static IEnumerable<string> ChooseKmsKey(ProgressDialog dialog, string awsKey, string usable, params string[] refused)
    {
        foreach (string step in WaitShown(dialog, 1)) yield return step;
        var kind = Field<ChoiceBox>(Panel(dialog), "KindBox");
        var status = Field<TextBox>(Panel(dialog), "StatusText");
        while (!kind.Enabled || status.Text != awsKey) yield return "the AWS managed key read back";
        Assert.Equal(KeyModes.Instance[0], kind.Text);
        kind.Text = KeyModes.Instance[1];
        var keys = Field<ChoiceBox>(Panel(dialog), "ItemBox");
        while (!keys.Visible || !keys.Enabled || !keys.Items.Contains(usable)) yield return "the account's KMS keys";
        Assert.Empty(keys.Items.Cast<string>().Intersect(refused));
        keys.SelectedItem = usable;
        foreach (string step in Ok(dialog)) yield return step;
    }

    private static IEnumerable<string> ChosenKeyThenSseS3(ProgressDialog dialog, string usable)
    {
        foreach (string step in WaitShown(dialog, 1)) yield return step;
        var keys = Field<ChoiceBox>(Panel(dialog), "ItemBox");
        while (!keys.Visible || !keys.Enabled || keys.Text != usable) yield return "the chosen key read back";
        Assert.Equal(KeyModes.Instance[1], Field<ChoiceBox>(Panel(dialog), "KindBox").Text);
        Kind(dialog).Text = StatusTexts.Instance[0];
        foreach (string step in Ok(dialog)) yield return step;
    }

    private static IEnumerable<string> WaitShown(ProgressDialog dialog, int kind)
    {
        while (Field<ConditionBase>(dialog, "currentCondition") == null) yield return "the configuration to load";
        Assert.Equal(StatusTexts.Instance[kind], Kind(dialog).Text);
    }

    private static IEnumerable<string> Ok(ProgressDialog dialog)
    {
        var ok = Field<ActionButton>(dialog, "okButton");
        while (!ok.Enabled) yield return "the OK button";
        ok.PerformClick();
    }

    private static ComboBox Kind(ProgressDialog dialog) => Field<ChoiceBox>(Field<SettingsSelector>(dialog, "hd"), "kindComboBox");

    private static OptionsPanel Panel(ProgressDialog dialog) => Field<SettingsSelector>(dialog, "hd").ItemList.OfType<OptionsPanel>().Single();

    // The bucket's ?encryption on the stand-in, or null when S3 answers an error.
    private static string S3Encryption()
    {
        try
        {
            using (var client = new WebClient()) return client.DownloadString(TestHost.S3Endpoint + "/default-encryption?encryption");
        }
        catch (WebException e) when (e.Response != null)
        {
            e.Response.Close();
            return null;
        }
    }

    // The dialog as the main window's Buckets > Default Encryption opens it, driven by the script (TestUi.Drive).
    private static void Drive(MainForm2 window, Func<ProgressDialog, IEnumerable<string>> script)
    {
        Drive<ProgressDialog>(MenuItem(window, "&Buckets", "Default &Encryption..."), script);
    }
}
