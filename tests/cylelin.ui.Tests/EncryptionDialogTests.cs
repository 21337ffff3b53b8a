using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using static TestUi;

// Tools > Default Encryption (ProgressDialog) on a bucket of the S3 stand-in, opened through the main window's handler:
// what it saves is the bucket's ?encryption (read with plain HTTP), the KMS keys it offers come from the stand-in's
// KMS part (stubs/s3rver/kms.js, keys in kms.json of its data directory).
public class EncryptionDialogTests
{
    static EncryptionDialogTests() { TestHost.Init(); }

    [Fact]
    public void DefaultEncryptionDialogSetsSseS3ThenAListedKmsKeyAndRemovesIt()
    {
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver("default-encryption", null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        SessionState.Path = "default-encryption";
        // the account's keys: one an S3 bucket can take; a disabled one and an RSA one the dialog must not offer
        string kmsFile = Path.Combine(TestHost.SettingsFolder, "s3data", "kms.json");
        string usable = Arn("1111"), disabled = Arn("2222"), rsa = Arn("3333");
        File.WriteAllText(kmsFile, "[" + string.Join(",", new[] { usable, disabled, rsa }.Select(KeyJson)) + "]");

        // no configuration yet ("None" shown): SSE-S3 chosen and saved
        Drive(dialog => Choose(dialog, 3, 0));
        Assert.Contains("<SSEAlgorithm>AES256</SSEAlgorithm>", S3Encryption());

        // reopened: SSE-S3 is read back; SSE-KMS chosen (the AWS managed aws/s3 key shown first, made by KMS when asked
        // for), then a key from the list, which holds only the usable key
        Drive(dialog => ChooseKmsKey(dialog, kmsFile, usable, disabled, rsa));
        string held = S3Encryption();
        Assert.Contains("<SSEAlgorithm>aws:kms</SSEAlgorithm>", held);
        Assert.Contains("<KMSMasterKeyID>" + usable + "</KMSMasterKeyID>", held);

        // reopened: SSE-KMS is read back; "None" removes the configuration
        Drive(dialog => Choose(dialog, 1, 3));
        Assert.Null(S3Encryption());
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

    private static IEnumerable<string> ChooseKmsKey(ProgressDialog dialog, string kmsFile, string usable, params string[] refused)
    {
        foreach (string step in WaitShown(dialog, 0)) yield return step;
        Kind(dialog).Text = StatusTexts.Instance[1];
        var panel = Field<SettingsSelector>(dialog, "hd").ItemList.OfType<OptionsPanel>().Single();
        var status = Field<TextBox>(panel, "StatusText");
        string awsKey = null;
        while (awsKey == null || !status.Text.Contains(awsKey))
        {
            yield return "the AWS managed key aws/s3";
            awsKey = JArray.Parse(File.ReadAllText(kmsFile)).Select(k => (string)k["Arn"])
                .FirstOrDefault(a => !a.EndsWith("1111") && !a.EndsWith("2222") && !a.EndsWith("3333"));
        }
        Field<ChoiceBox>(panel, "KindBox").Text = KeyModes.Instance[1];
        var keys = Field<ChoiceBox>(panel, "ItemBox");
        while (!keys.Visible || !keys.Items.Contains(usable)) yield return "the account's KMS keys";
        Assert.Empty(keys.Items.Cast<string>().Intersect(refused.Concat(new[] { awsKey })));
        keys.SelectedItem = usable;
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

    // The dialog as the main window's "Default Encryption..." handler opens it, driven by the script (TestUi.Drive).
    private static void Drive(Func<ProgressDialog, IEnumerable<string>> script)
    {
        Drive<ProgressDialog>(Handler("OnShowProgressDialogAlt"), script);
    }
}
