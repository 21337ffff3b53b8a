using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TestUi;

// The outside services, each reached through its Endpoints setting at a stand-in of stubs/.
public class ServiceTests
{
    static ServiceTests() { TestHost.Init(); }

    [Fact]
    public void UpdateCheckReportsANewerReleaseOnlyWhenOneIsListed()
    {
        string releases = Path.Combine(TestHost.SettingsFolder, "releases.json");
        File.WriteAllText(releases, "[{\"version\": \"13.6.9.0\"}]");
        Environment.SetEnvironmentVariable("CYLELIN_UPDATE_URL", TestHost.StartStub("update", "server.js {0} \"" + releases + "\"") + "/api/update-check");

        var current = new UpdateCheckTask();
        Assert.True(WorkerPool.TryExecute(current), current.ErrorSummary);
        Assert.False(current.IsUpdateAvailable);

        File.WriteAllText(releases, "[{\"version\": \"13.6.9.0\"}, {\"version\": \"99.0.0.0\"}]");
        var newer = new UpdateCheckTask();
        Assert.True(WorkerPool.TryExecute(newer), newer.ErrorSummary);
        Assert.True(newer.IsUpdateAvailable);
    }

    [Fact]
    public void CrashReportShownWhileTheLogTabFillsIsSentUnchangedBySendReport()
    {
        string folder = Path.Combine(TestHost.SettingsFolder, "reports");
        Environment.SetEnvironmentVariable("CYLELIN_CRASH_URL", TestHost.StartStub("reports", "server.js {0} \"" + folder + "\"") + "/api/crash-report");
        EntryStore.AddEntry(ClientSession.FromEndpoint("s3rver", TestHost.S3Endpoint, "S3RVER", "S3RVER"));
        var window = new MainForm2(null);
        // what Program.Main hooks: the report goes to its Error Report dialog
        var show = (EventHandler<ReportEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ReportEventArgs>),
            typeof(MainForm2).Assembly.GetType("Program").GetMethod("CrashReporter_ReportCreated", BindingFlags.NonPublic | BindingFlags.Static));
        CrashReporter.ReportCreated += show;
        try
        {
            window.Show();
            var tabs = Field<TabControl>(window, "MainTabs");
            tabs.SelectedTab = Field<LogTab>(window, "aboutTab");
            var log = Field<ListView>(tabs.SelectedTab, "listView");
            string shown = null;
            Drive<TextDialog>((s, e) => CrashReporter.Report(new InvalidOperationException("broken on purpose")), dialog => Script(dialog, log, t => shown = t));

            Assert.Contains("broken on purpose", shown);
            Assert.Contains(Directory.GetFiles(CrashReporter.ReportDirectory), f => File.ReadAllText(f).Contains("broken on purpose"));
            Assert.Equal(shown, File.ReadAllText(Assert.Single(Directory.GetFiles(folder))));
        }
        finally
        {
            CrashReporter.ReportCreated -= show;
            Close(window);
        }
    }

    // The Log tab takes the report's log line and more while the dialog is open, then Send Report.
    private static IEnumerable<string> Script(TextDialog dialog, ListView log, Action<string> shown)
    {
        shown(Field<TextBox>(dialog, "textBox").Text);
        for (int i = 0; i < 3; i++)
        {
            int count = log.Items.Count;
            Logger.LogInfo("meanwhile " + i);
            while (log.Items.Count == count) yield return "the Log tab to show line " + i;
        }
        Field<ActionButton>(dialog, "okButton").PerformClick();
    }

    [Fact]
    public void LicenceKeyIsRefusedAndTheCopyStaysUnregistered()
    {
        Environment.SetEnvironmentVariable("CYLELIN_LICENSE_URL", TestHost.StartStub("licence", "server.js {0}") + "/api/license");

        var check = new LicenseKeyTask("Tester", "S3B" + new string('A', 21));

        Assert.False(WorkerPool.TryExecute(check));
        Assert.Contains("not valid", check.ErrorSummary);
        Assert.False(AppState.IsLicensed);
        AppSettings.Instance.ThreadCount = 8;
        Assert.Equal(2, AppSettings.Instance.ThreadCount);
    }
}
