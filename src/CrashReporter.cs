using System;
using System.IO;
using System.Text;
using System.Linq;

public class CrashReporter
{
    public static event EventHandler<ReportEventArgs> ReportCreated;
    public static string ReportDirectory
    {
        get
        {
            // CreateDirectory also returns an existing folder, so reading this path always makes
            // sure the folder exists.
            return Directory.CreateDirectory(Path.Combine( Logger.LogDirectory.FullName, ResourceStrings.GetString(143061))).FullName;
        }
    }
    public static string ReportFilePath
    {
        get
        {
            return Path.Combine( ReportDirectory, string.Format(ResourceStrings.GetString(143066), DateTime.Now));
        }
    }
    public static void RegisterUnhandled()
    {
        AppDomain.CurrentDomain.UnhandledException += ( sender, e) => Report( (Exception)e.ExceptionObject);
    }
    public static void Report( Exception exception)
    {
        // Each later step has its own try, so a failure in one still lets the following steps run.
        string report = BuildReport( exception);
        try
        {
            // An identical report already on disk is not written again, so repeated crashes with
            // the same text leave one file.
            if (!Directory.GetFiles(ReportDirectory).Any(file => report == File.ReadAllText(file)))
            {
                File.WriteAllText(ReportFilePath, report);
            }
        }
        catch
        {
        }
        try
        {
             Logger.LogError(report);
        }
        catch (Exception e)
        {
            EventLogger.LogMessage(e.ToString());
        }
        try
        {
            // The brief report is appended only after the file and log writes, so those hold just
            // the exception details.
            report += ResourceStrings.GetString(142897) + ReportBuilder.GetBriefReport();
        }
        catch (Exception e)
        {
            report += string.Format(ResourceStrings.GetString(142905), e);
        }
        try
        {
            // The event is static, so handlers receive a null sender.
            ReportCreated?.Invoke(null, new ReportEventArgs() { Text = report });
        }
        catch
        {
        }
    }
    private static string BuildReport( Exception exception)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendLine(ResourceStrings.GetString(142971) + Messages.PlatformName + ResourceStrings.GetString(142741));
        builder.AppendLine();
        builder.AppendLine(string.Format(ResourceStrings.GetString(142739), exception.GetType()));
        builder.AppendLine(ResourceStrings.GetString(142601) + exception.Message);
        builder.AppendLine(ResourceStrings.GetString(142707) + exception.StackTrace);
        builder.AppendLine();
        builder.AppendLine(string.Format(ResourceStrings.GetString(142491), exception.InnerException));
        return builder.ToString();
    }
}
