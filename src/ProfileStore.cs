/*
 * A single shared RecordStore whose file lives in the application settings folder. The first
 * access to Instance creates it and so loads that file.
 */
using System;
using System.IO;

internal sealed class ProfileStore : RecordStore
{
    private ProfileStore() : base(Path.Combine(AppSettings.Instance.FolderPath, ResourceStrings.GetString(195297)))
    {

    }
    public static ProfileStore Instance => Subject.Value;
    private static readonly Lazy<ProfileStore> Subject = new Lazy<ProfileStore>(() => new ProfileStore());
}
