// The program's name and version as shown in captions, crash reports and the User-Agent header.
using System.Reflection;

internal static class Messages
{
    public const string ProductName = "S3 Browser";

    // Caption of the program's message boxes and main window.
    public static string ServiceUrl => ProductName;

    // Name and version, as the crash report names the program.
    public static string PlatformName => ProductName + " " + Version;

    // User-Agent of the program's HTTP requests.
    public static string DefaultText => "S3Browser/" + Version + " (cylelin.ui; " + System.Environment.OSVersion.VersionString + ")";

    // The release version, as the update check sends it (string 131776); else the assembly's version.
    public static string Version
    {
        get
        {
            string version = ResourceStrings.GetString(131776);
            return string.IsNullOrEmpty(version) ? Assembly.GetExecutingAssembly().GetName().Version.ToString() : version;
        }
    }
}
