using System;
using System.IO;
using Xunit;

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
    public void CrashReportIsWrittenShownAndSentUnchanged()
    {
        string folder = Path.Combine(TestHost.SettingsFolder, "reports");
        Environment.SetEnvironmentVariable("CYLELIN_CRASH_URL", TestHost.StartStub("reports", "server.js {0} \"" + folder + "\"") + "/api/crash-report");
        string shown = null;
        EventHandler<ReportEventArgs> show = (s, e) => shown = e.Text;
        CrashReporter.ReportCreated += show;
        try { CrashReporter.Report(new InvalidOperationException("broken on purpose")); }
        finally { CrashReporter.ReportCreated -= show; }

        Assert.Contains("broken on purpose", shown);
        Assert.Contains(Directory.GetFiles(CrashReporter.ReportDirectory), f => File.ReadAllText(f).Contains("broken on purpose"));

        new PostBodyTask(shown).Execute();

        Assert.Equal(shown, File.ReadAllText(Assert.Single(Directory.GetFiles(folder))));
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
