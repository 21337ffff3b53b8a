using System;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();

        try
        {
            _ = AppSettings.Instance;
        }
        catch (Exception ex)
        {
            EventLogger.LogException(ex);
            MessageBox.Show("Error initializing: " + ex.Message, "Initialize Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.ExitCode = 31;
            return;
        }

        try
        {
            CrashReporter.ReportCreated += CrashReporter_ReportCreated;
            CrashReporter.RegisterUnhandled();
            Application.ThreadException += (sender, e) => CrashReporter.Report(e.Exception);

            if (!SingleInstance.TryAcquire())
            {
                NameValueEntry argument = GetArgsBrowserArgument(args);
                SingleInstance.SignalFirstInstance(argument?.FullText);
                return;
            }

            FileLockHelper.Initialize();
            ConfigBootstrap.Initialize();
            UpdateInstaller.RestorePending();
            RefreshScheduler.Start(AppSettings.Instance.SortOrder);
            RunArgumentLogin(GetArgsBrowserArgument(args));
            SingleInstance.Release();
        }
        catch (Exception ex)
        {
            CrashReporter.Report(ex);
        }
    }

    private static void RunArgumentLogin(NameValueEntry argument)
    {
        object[] paramz = new object[] { argument };
        DynamicInvoker.Invoke(3622175, null, null, paramz);
    }

    private static NameValueEntry GetArgsBrowserArgument(string[] args)
    {
        if (args != null && args.Length > 0)
        {
            if (args[0].StartsWith("s3:"))
                return new NameValueEntry(TextNormalizer.Normalize(args[0]));
        }
        return null;
    }

    private static void CrashReporter_ReportCreated(object sender, ReportEventArgs e)
    {
        DialogResult res;
        try
        {
            res = new TextDialog(e.Text).ShowDialog();
        }
        catch
        {
            ClipboardHelper.CopyText(e.Text);
            res = MessageBox.Show("Cannot load LicenseForm. \r\n\r\nPlease contact support.", "Load error", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }

        if (DialogResult.OK == res)
            new PostBodyTask(e.Text).Execute();
    }
}
