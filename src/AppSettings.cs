/*
 * Holds the application's persisted options as one shared instance, created on first access, whose
 * fields each pair a looked-up key with a default value. Typed properties sit on top of the raw
 * fields. Some turn objects into text and back, some cap counts by license state, and the storage
 * path is resolved and its folder created on every read and write. Callers go through Instance,
 * because the private constructor is the only place an object is built.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class AppSettings : SettingsFile
{
    /// <summary>
    /// Lazy defers construction until Instance is first read and then returns the same object every
    /// time.
    /// </summary>
    private static readonly Lazy<AppSettings> lazyInstance = new Lazy<AppSettings>(() => new AppSettings());

    public static AppSettings Instance { get { return lazyInstance.Value; } }

    /// <summary>
    /// Each ConfigItem2 takes a looked-up key and a default whose type (bool, int or null string)
    /// matches how the item is later read through Text or IntValue.
    /// </summary>
    public ConfigItem2 EnableCache = new ConfigItem2(ResourceStrings.GetString(182537), false);

    public ConfigItem2 BufferSize = new ConfigItem2(ResourceStrings.GetString(182599), 256);

    public ConfigItem2 UseCompression = new ConfigItem2(ResourceStrings.GetString(182320), true);

    public ConfigItem2 MaxCacheBytes = new ConfigItem2(ResourceStrings.GetString(183298), 104857600);

    public ConfigItem2 VerifyChecksums = new ConfigItem2(ResourceStrings.GetString(183352), true);

    public ConfigItem2 MaxFileBytes = new ConfigItem2(ResourceStrings.GetString(183391), 104857600);

    public ConfigItem2 PrimaryRootSetting = new ConfigItem2(ResourceStrings.GetString(177335), (string)null);

    public ConfigItem2 SecondaryRootSetting = new ConfigItem2(ResourceStrings.GetString(177340), (string)null);

    public ConfigItem2 ShowNotifications = new ConfigItem2(ResourceStrings.GetString(177355), true);

    public ConfigItem2 RetryCount = new ConfigItem2(ResourceStrings.GetString(177379), 0);

    public ConfigItem2 TimeoutSeconds = new ConfigItem2(ResourceStrings.GetString(177180), 0);

    public ConfigItem2 DelayMs = new ConfigItem2(ResourceStrings.GetString(177190), 0);

    public ConfigItem2 AutoStart = new ConfigItem2(ResourceStrings.GetString(179142), true);

    public ConfigItem2 StartMinimized = new ConfigItem2(ResourceStrings.GetString(179168), false);

    public ConfigItem2 UserName = new ConfigItem2(ResourceStrings.GetString(178878), (string)null);

    /// <summary>
    /// -1 is a sentinel here: ThreadCount, ConnectionCount and TransferCount read it as the
    /// license-dependent default rather than as a count.
    /// </summary>
    public ConfigItem2 ThreadCountSetting = new ConfigItem2(ResourceStrings.GetString(178854), -1);

    public ConfigItem2 ConnectionCountSetting = new ConfigItem2(ResourceStrings.GetString(172787), -1);

    public ConfigItem2 TransferCountSetting = new ConfigItem2(ResourceStrings.GetString(172561), -1);

    public ConfigItem2 ResumeTransfers = new ConfigItem2(ResourceStrings.GetString(172603), true);

    public ConfigItem2 RetryLimit = new ConfigItem2(ResourceStrings.GetString(172612), 3);

    public ConfigItem2 ParallelJobs = new ConfigItem2(ResourceStrings.GetString(172671), 1);

    public ConfigItem2 ProxyHost = new ConfigItem2(ResourceStrings.GetString(172648), (string)null);

    public ConfigItem2 ProxyUser = new ConfigItem2(ResourceStrings.GetString(172421), (string)null);

    public ConfigItem2 ProxyPassword = new ConfigItem2(ResourceStrings.GetString(172466), (string)null);

    public ConfigItem2 UseProxy = new ConfigItem2(ResourceStrings.GetString(172448), true);

    public ConfigItem2 PreferredThemeSetting = new ConfigItem2(ResourceStrings.GetString(172487), (string)null);

    public ConfigItem2 Locale = new ConfigItem2(ResourceStrings.GetString(172535), (string)null);

    public ConfigItem2 ShowHidden = new ConfigItem2(ResourceStrings.GetString(174196), false);

    public ConfigItem2 ShowSystem = new ConfigItem2(ResourceStrings.GetString(174177), false);

    public ConfigItem2 CompactView = new ConfigItem2(ResourceStrings.GetString(176029), false);

    public ConfigItem2 BatchSize = new ConfigItem2(ResourceStrings.GetString(176053), 1000);

    public ConfigItem2 Verbose = new ConfigItem2(ResourceStrings.GetString(169214), false);

    public ConfigItem2 TimeoutMs = new ConfigItem2(ResourceStrings.GetString(169193), 10000);

    public ConfigItem2 CheckUpdates = new ConfigItem2(ResourceStrings.GetString(168967), true);

    public ConfigItem2 SendStatistics = new ConfigItem2(ResourceStrings.GetString(169012), true);

    public ConfigItem2 HistorySize = new ConfigItem2(ResourceStrings.GetString(169037), 100);

    public ConfigItem2 LogLevelSetting = new ConfigItem2(ResourceStrings.GetString(169080), 1);

    public ConfigItem2 EnableTracing = new ConfigItem2(ResourceStrings.GetString(170897), false);

    public ConfigItem2 ConfirmDelete = new ConfigItem2(ResourceStrings.GetString(170892), false);

    public ConfigItem2 ConfirmOverwrite = new ConfigItem2(ResourceStrings.GetString(170919), true);

    public ConfigItem2 VerifyDownloads = new ConfigItem2(ResourceStrings.GetString(170970), false);

    public ConfigItem2 PrioritySetting = new ConfigItem2(ResourceStrings.GetString(171001), 4);

    public ConfigItem2 ModeSetting = new ConfigItem2(ResourceStrings.GetString(170768), 0);

    public ConfigItem2 StoragePathSetting = new ConfigItem2(ResourceStrings.GetString(170813), (string)null);

    public ConfigItem2 Indexing = new ConfigItem2(ResourceStrings.GetString(170794), true);

    public ConfigItem2 Encrypted = new ConfigItem2(ResourceStrings.GetString(170819), false);

    public ConfigItem2 ExcludedPatternsSetting = new ConfigItem2(ResourceStrings.GetString(170700), (string)null);

    public ConfigItem2 IncludedPatternsSetting = new ConfigItem2(ResourceStrings.GetString(170612), (string)null);

    public ConfigItem2 ShowThumbnails = new ConfigItem2(ResourceStrings.GetString(170430), false);

    public ConfigItem2 AutoMount = new ConfigItem2(ResourceStrings.GetString(170411), false);

    public ConfigItem2 WindowX = new ConfigItem2(ResourceStrings.GetString(170436), 0);

    public ConfigItem2 WindowY = new ConfigItem2(ResourceStrings.GetString(170479), 0);

    public ConfigItem2 LayoutSetting = new ConfigItem2(ResourceStrings.GetString(170251), 0);

    public ConfigItem2 SortOrderSetting = new ConfigItem2(ResourceStrings.GetString(170293), 0);

    private AppSettings() : base(StorageScope.a, ResourceStrings.GetString(170296))
    { }

    /// <summary>
    /// Kept as Base64 text in PrimaryRootSetting and decoded on each read; SecondaryRootLocation
    /// does the same with FilterOptions.
    /// </summary>
    public ServerSettings2 PrimaryRootLocation
    {
        get { return ServerSettings2.FromBase64(this.PrimaryRootSetting.Text); }
        set { this.PrimaryRootSetting.Text = value.ToBase64(); }
    }

    public FilterOptions SecondaryRootLocation
    {
        get { return FilterOptions.FromBase64(this.SecondaryRootSetting.Text); }
        set { this.SecondaryRootSetting.Text = value.ToBase64(); }
    }

    /// <summary>
    /// The stored value stays raw and is read as follows: -1 gives the default, anything up to the
    /// maximum is returned unchanged, and larger values are capped. Licensed, -1 gives 16, 50 gives
    /// 50 and 500 gives 128; unlicensed, all three give 2. Other values below the maximum, such as
    /// 0, pass through as stored. The license is checked on every read, so the result follows
    /// AppState.IsLicensed without the setting being rewritten.
    /// </summary>
    public int ThreadCount
    {
        get
        {
            int value = this.ThreadCountSetting.IntValue;

            int defaultValue = AppState.IsLicensed ? 16 : 2;

            int maximum = AppState.IsLicensed ? 128 : 2;

            if (-1 == value)
            { return defaultValue; }
            else if (value <= maximum)
            { return value; }
            else
            { return maximum; }
        }

        set { this.ThreadCountSetting.IntValue = value; }
    }

    /// <summary>
    /// Same rules, default and cap as ThreadCount.
    /// </summary>
    public int ConnectionCount
    {
        get
        {
            int value = this.ConnectionCountSetting.IntValue;

            int defaultValue = AppState.IsLicensed ? 16 : 2;

            int maximum = AppState.IsLicensed ? 128 : 2;

            if (-1 == value)
            { return defaultValue; }
            else if (value <= maximum)
            { return value; }
            else
            { return maximum; }
        }

        set { this.ConnectionCountSetting.IntValue = value; }
    }

    /// <summary>
    /// Same rules as ThreadCount, except that the licensed default is 32: -1 gives 32 when licensed
    /// and 2 otherwise.
    /// </summary>
    public int TransferCount
    {
        get
        {
            int value = this.TransferCountSetting.IntValue;

            int defaultValue = AppState.IsLicensed ? 32 : 2;

            int maximum = AppState.IsLicensed ? 128 : 2;

            if (-1 == value)
            { return defaultValue; }
            else if (value <= maximum)
            { return value; }
            else
            { return maximum; }
        }

        set { this.TransferCountSetting.IntValue = value; }
    }

    public PayloadRecord PreferredTheme
    {
        get { return PayloadRecord.FromEncodedString(this.PreferredThemeSetting.Text); }
        set { this.PreferredThemeSetting.Text = value.ToEncodedString(); }
    }

    public int LogLevel
    {
        get { return this.LogLevelSetting.IntValue; }
        set { this.LogLevelSetting.IntValue = value; }
    }

    public int Priority
    {
        get { return this.PrioritySetting.IntValue; }
        set { this.PrioritySetting.IntValue = value; }
    }

    public int Mode
    {
        get { return this.ModeSetting.IntValue; }
        set { this.ModeSetting.IntValue = value; }
    }

    /// <summary>
    /// Both getter and setter run ResolveStoragePath, so any access can log warnings and create a
    /// directory, and the setter stores the resolved path rather than the raw input.
    /// </summary>
    public string StoragePath
    {
        get { return this.ResolveStoragePath(this.StoragePathSetting.Text); }
        set { this.StoragePathSetting.Text = this.ResolveStoragePath(value); }
    }

    /// <summary>
    /// Reads the environment variable from the user scope only and falls back to the system temp
    /// directory when it is unset, then appends a looked-up folder name. The value is recomputed on
    /// each access.
    /// </summary>
    private string DefaultStoragePath => Path.Combine(Environment.GetEnvironmentVariable(ResourceStrings.GetString(170116), EnvironmentVariableTarget.User) ?? Path.GetTempPath(), ResourceStrings.GetString(170145));

    /// <summary>
    /// Trims separators from both ends so that a trailing separator does not block the match. The
    /// culture-sensitive string.EndsWith overload is used, and path must not be null.
    /// </summary>
    private static bool EndsWithStorageFolder(string path)
    {
        var trimmed = path.Trim(Path.DirectorySeparatorChar);

        return trimmed.EndsWith(ResourceStrings.GetString(171936)) || trimmed.EndsWith(ResourceStrings.GetString(172020));
    }

    /// <summary>
    /// Empty or null input gives the default location. A path that already ends in a storage folder
    /// name is kept. Any other path gets a looked-up subfolder appended.
    /// </summary>
    private string ResolveStoragePath(string path)
    {
        // This stays the result if building the path below throws, because the exception is only
        // logged.
        string result = ResourceStrings.GetString(172025);

        try
        {
            if (string.IsNullOrEmpty(path))
            {
                result = this.DefaultStoragePath;
            }
            else if (EndsWithStorageFolder(path))
            {
                result = path;
            }
            else
            {
                result = Path.Combine(path, ResourceStrings.GetString(171838));
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ResourceStrings.GetString(167441) + ex.Message);
        }

        // Existence is checked whatever branch produced result. If creation fails, the default
        // location is returned instead, without confirming that it exists.
        if (!Directory.Exists(result))
        {
            try
            {
                Directory.CreateDirectory(result);
            }
            catch (Exception createError)
            {
                Logger.LogWarning(string.Format(ResourceStrings.GetString(167485), result, createError.Message));
                Logger.LogInfo(ResourceStrings.GetString(225564) + this.DefaultStoragePath + ResourceStrings.GetString(225652));

                try
                {
                    // An error from this call is only logged, and the default is returned either
                    // way.
                    LongPathFile.CanCreateDirectory(this.DefaultStoragePath);
                }
                catch (Exception defaultError)
                {
                    Logger.LogWarning(string.Format(ResourceStrings.GetString(225414), this.DefaultStoragePath, defaultError.Message));
                }
                return this.DefaultStoragePath;
            }
        }

        return result;
    }

    /// <summary>
    /// An empty or null setting reads as an empty array, never null. Writing an array that
    /// CommonExtensions.IsNullOrEmpty accepts stores string.Empty.
    /// </summary>
    public string[] ExcludedPatterns
    {
        get { return (!string.IsNullOrEmpty(this.ExcludedPatternsSetting.Text)) ? StringExtensions.SplitByString(this.ExcludedPatternsSetting.Text, ResourceStrings.GetString(225392)) : new string[] { }; }
        set { this.ExcludedPatternsSetting.Text = CommonExtensions.IsNullOrEmpty(value) ? string.Empty : string.Join(ResourceStrings.GetString(227137), value); }
    }

    /// <summary>
    /// Stores the enum as its integer. Any stored integer is cast back, even one with no named
    /// member.
    /// </summary>
    public OperationOutcome Layout
    {
        get { return (OperationOutcome)this.LayoutSetting.IntValue; }
        set { this.LayoutSetting.IntValue = (int)value; }
    }

    public bool UsesDarkTheme
    {
        // && binds tighter than ||, so this is true for Found on any OS and for Changed only when
        // IsModernWindows holds. Any other value gives false.
        get { return OperationOutcome.Found == this.Layout || OperationOutcome.Changed == this.Layout && WindowsVersionCheck.IsModernWindows; }
    }

    /// <summary>
    /// The cast goes through uint so that flags with the top bit set survive signed storage:
    /// 0x80000000 is stored as int.MinValue and read back unchanged.
    /// </summary>
    public OptionFlags SortOrder
    {
        get { return (OptionFlags)(uint)this.SortOrderSetting.IntValue; }
        set { this.SortOrderSetting.IntValue = (int)(uint)value; }
    }
}
