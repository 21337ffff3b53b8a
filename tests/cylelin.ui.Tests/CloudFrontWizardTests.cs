using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static TestUi;

// The access-link (CloudFront) wizard run from the main window for a bucket of an S3-compatible account: its Finish
// creates a distribution on the account's endpoint (the stand-in's CloudFront part), which the window then lists,
// shows and invalidates objects in.
public class CloudFrontWizardTests
{
    static CloudFrontWizardTests() { TestHost.Init(); }

    private const string Api = "/2011-11-11/distribution";

    // A CloudFront document read from the stand-in with a plain GET.
    private static XmlElement CloudFront(string path)
    {
        using (var response = WebRequest.Create(TestHost.S3Endpoint + Api + path).GetResponse())
        using (var reader = new StreamReader(response.GetResponseStream()))
        {
            var document = new XmlDocument();
            document.LoadXml(reader.ReadToEnd());
            return document.DocumentElement;
        }
    }

    [Fact]
    public void WizardCreatesADistributionOfTheBucketThatTheWindowListsShowsAndInvalidates()
    {
        const string bucket = "cloudfront-wizard";
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var create = new ItemSaver(bucket, null, new ViewOptions { ShowHeader = true, ShowFooter = true });
        Assert.True(WorkerPool.TryExecute(create), create.ErrorSummary);
        MainForm2 window = OpenBucket(bucket);
        try
        {

            // Create Access Links (ConfirmAndRun): bucket, logging to a prefix with markup characters, a comment and a
            // minimum TTL, Finish; on OK the window lists the account's distributions
            DialogResult result = Drive<PagedSettingsForm>((s, e) => Call(window, "ConfirmAndRun"), wizard => WizardSteps(wizard, bucket)).DialogResult;
            Assert.Equal(DialogResult.OK, result);
            XmlElement summary = CloudFront("").ChildNodes.OfType<XmlElement>()
                .Single(e => e.Name == "DistributionSummary" && e["S3Origin"]?["DNSName"]?.InnerText == bucket + ".s3.amazonaws.com");
            string id = summary["Id"].InnerText, domain = summary["DomainName"].InnerText;
            XmlElement config = CloudFront("/" + id + "/config");
            Assert.Equal("wizard link", config["Comment"].InnerText);
            Assert.Equal("true", config["Enabled"].InnerText);
            Assert.Equal("120", config["CachingBehavior"]["MinTTL"].InnerText);
            Assert.Equal("logs & more/", config["Logging"]["Prefix"].InnerText);
            Assert.True(PumpUntil(() => TrackLookup.HasName(bucket), 30), "the distribution listed by the window");
            EntryDefinition listed = TrackLookup.FindByName(bucket).Single();
            Assert.Equal(id, listed.Key);
            Assert.Equal(domain, listed.Label);

            // Buckets > Bucket Information: the distribution of the bucket, what the stand-in holds (a details window
            // left open would be brought forward)
            foreach (EntryInfoForm stale in Application.OpenForms.OfType<EntryInfoForm>().ToArray()) stale.Close();
            MenuItem(window, "&Buckets", "Bucket &Information...")(null, EventArgs.Empty);
            EntryInfoForm info = Application.OpenForms.OfType<EntryInfoForm>().Single();
            try
            {
                var rows = Field<ScaledListView>(info, "listView").Items;
                Assert.True(PumpUntil(() => rows.Count >= 5, 30), "the distribution's details");
                var shown = rows.Cast<ListViewItem>().ToDictionary(r => r.Text, r => r.SubItems[1].Text);
                Assert.Equal(id, shown["Id"]);
                Assert.Equal(domain, shown["DomainName"]);
                Assert.Equal("InProgress", shown["Status"]);
                Assert.Equal("0", shown["InProgressInvalidationBatches"]);
            }
            finally
            {
                info.Close();
            }

            // Invalidate the selected object (confirmed): the distribution gets an invalidation of its path
            Respond(form =>
            {
                if (!form.GetType().Name.Contains("MessageBox")) return false;
                form.DialogResult = DialogResult.Yes;
                form.Close();
                return true;
            });
            Call(window, "DeleteItems", bucket, new[] { new Cookie("docs/page.html") });
            Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
            Assert.True(PumpUntil(() => CloudFront("/" + id + "/invalidation")["InvalidationSummary"] != null), "an invalidation made");
            string invalidation = CloudFront("/" + id + "/invalidation")["InvalidationSummary"]["Id"].InnerText;
            XmlElement batch = CloudFront("/" + id + "/invalidation/" + invalidation)["InvalidationBatch"];
            Assert.Equal(new[] { "/docs/page.html" }, batch.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Path").Select(e => e.InnerText));
        }
        finally
        {
            Close(window);
        }
    }

    private static IEnumerable<string> WizardSteps(PagedSettingsForm wizard, string bucket)
    {
        PageBase[] pages = Field<PageBase[]>(wizard, "pages");
        var next = Field<Button>(wizard, "btnNext");
        Field<Control>(pages[0], "existingSelector").Text = bucket;
        while (!next.Enabled) yield return "the Next button";
        next.PerformClick();
        Assert.Equal(1, Field<int>(wizard, "current"));
        Assert.False(Field<CheckBox>(pages[1], "chkOutputCsv").Checked);
        Field<CheckBox>(pages[1], "chkOutputCsv").Checked = true;
        Field<Control>(pages[1], "txtOutputCsvFilePath").Text = bucket + "/logs & more/";
        next.PerformClick();
        Field<TextBox>(pages[2], "txtAlias").Text = "wizard link";
        Field<NumericUpDown>(pages[2], "numDuration").Value = 2;
        Field<ChoiceBox>(pages[2], "cmbDurationUnit").SelectedIndex = 1;
        Field<Button>(wizard, "btnFinish").PerformClick();
        Assert.Equal(3, Field<int>(wizard, "current"));
    }
}
