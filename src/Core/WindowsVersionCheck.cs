// Tells whether the program runs on Windows 10 or later.
using System;

internal static class WindowsVersionCheck
{
    public static bool IsModernWindows
    {
        get
        {
            OperatingSystem os = Environment.OSVersion;
            return PlatformID.Win32NT == os.Platform && os.Version.Major >= 10;
        }
    }
}
