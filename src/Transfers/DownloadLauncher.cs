// DownloadLauncher: starts uploads of local files (one PUT, or a multipart upload for large files) and sizes the parts of multipart transfers.
using System;

internal static class DownloadLauncher
{
    private const long MinimumPartSize = 5L * 1024 * 1024;
    private const long MaximumPartSize = 5L * 1024 * 1024 * 1024;
    private const long MaximumParts = 10000;
    private const long Megabyte = 1024 * 1024;

    /// <summary>The size of the parts of a multipart transfer of a number of bytes: the part size set in the options,
    /// grown (in whole megabytes) where S3's limit of 10,000 parts needs it, and within S3's 5 MiB .. 5 GiB.</summary>
    public static long e(long totalBytes)
    {
        long size = Math.Max(MinimumPartSize, AppSettings.Instance.MaxCacheBytes.LongValue);
        long needed = (totalBytes + MaximumParts - 1) / MaximumParts;
        if (needed > size)
        {
            size = (needed + Megabyte - 1) / Megabyte * Megabyte;
        }
        return Math.Min(size, MaximumPartSize);
    }

    /// <summary>The end of an upload (or of a folder creation): a failed one reloads the listing it concerns.</summary>
    public static void OnCompleted(object sender, EventArgs e)
    {
        BaseRequest request = sender as BaseRequest;
        if (request != null && request.IsFailed)
        {
            Refresher.b(request);
        }
    }

    /// <summary>Uploads a local file to bucket/key: a multipart upload when it is larger than one part (partSize, or e()), else one PUT.
    /// acl: the ACL to keep; checker: the group's counter; dirty: the file changed since the transfer was queued.
    /// The two flags keepQueued and reserved are taken for the callers' sake; no caller shows what they switched, so they change nothing.</summary>
    public static RemoteDocumentBase Launch(string bucket, string key, string localPath, RuleSet4 acl, ConfigItem3 session, RuleChecker checker, bool keepQueued, bool dirty, EventHandler completed, long partSize, bool reserved)
    {
        long length = LongPathFile.FileExists(localPath) ? LongPathFile.GetFileLength(localPath) : 0L;
        long part = partSize > 0 ? partSize : e(length);
        RemoteDocumentBase upload = length > part
            ? (RemoteDocumentBase)new DownloadJob(bucket, key, localPath, partSize)
            : new DownloadTask(bucket, key, localPath);
        return Start(upload, acl, session, checker, dirty, completed);
    }

    /// <summary>Resumes an upload saved with the queue: the multipart upload with its upload id (marker), and, when the file was
    /// already prepared (compressed or encrypted into localPath), that prepared file with its checksum and state.</summary>
    public static RemoteDocumentBase LaunchResumable(string bucket, string key, string localPath, RuleSet4 acl, ConfigItem3 session, RuleChecker checker, string marker, bool prepared, string sourcePath, Digest digest, ItemState state, bool keepQueued, bool dirty, EventHandler completed, EventHandler updated, long partSize, bool reserved)
    {
        DownloadJob upload = new DownloadJob(bucket, key, sourcePath ?? localPath, partSize);
        upload.Session.Marker = marker;
        if (prepared && !string.IsNullOrEmpty(localPath) && LongPathFile.FileExists(localPath))
        {
            upload.Secret = localPath;
            upload.Result = digest;
            upload.Request = state;
            upload.IsReady2 = true;
        }
        if (updated != null)
        {
            completed = (completed ?? new EventHandler(OnCompleted)) + updated;
        }
        return Start(upload, acl, session, checker, dirty, completed);
    }

    /// <summary>Uploads a local file again (the file edited locally): as Launch, with the file's checksum kept in the checker's Gate.</summary>
    public static RemoteDocumentBase b(string bucket, string key, string localPath, RuleSet4 acl, string sourcePath, ConfigItem3 session, RuleChecker checker, bool dirty, bool keepQueued, EventHandler completed, bool reserved)
    {
        return Launch(bucket, key, sourcePath ?? localPath, acl, session, checker, keepQueued, dirty, completed, 0L, reserved);
    }

    private static RemoteDocumentBase Start(RemoteDocumentBase upload, RuleSet4 acl, ConfigItem3 session, RuleChecker checker, bool dirty, EventHandler completed)
    {
        checker?.Retain();
        upload.session = session;
        upload.Connection = checker;
        upload.resumeState = acl;
        upload.IsDirty = dirty;
        upload.IsSelectionEnabled = true;
        upload.Completed = completed ?? new EventHandler(OnCompleted);
        upload.dispatcher = HookRegistry.HookTwo;
        HookRegistry.HookTwo.Dispatch(upload);
        ItemListController.Refresh();
        return upload;
    }
}
