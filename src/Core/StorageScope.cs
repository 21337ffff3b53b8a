// Where a settings file lives: the scope handed to SettingsFile by AppSettings and ServerSettings.
internal enum StorageScope
{
    // the current user's settings folder (SettingsFile.RootFolder)
    a = 0
}
