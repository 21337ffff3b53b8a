/*
 * Downloads a remote item into a private work directory, opens it with the shell's default
 * handler, and uploads it again whenever its contents differ from a recorded digest. A JSON state
 * file written beside the local copy lets RestorePending resume this after a restart. Every
 * download, hash and upload goes through one static worker pool, and each step is started from the
 * previous step's completion callback. The local copy and the state file are deleted only once the
 * editor is treated as closed and the contents either match the digest or have been uploaded.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// ReSharper disable once CheckNamespace
[JsonConverter(typeof(UpdateInstaller.UpdateInstallerConverter))]
internal sealed class UpdateInstaller
{
    /// <summary>
    /// On write, it stores the entry title, bucket, item, bare file name and digest. On read, it
    /// looks the entry up through EntryStore and rebuilds the full path under WorkDirectory. Any
    /// property missing from the JSON leaves its field at the default value.
    /// </summary>
    private class UpdateInstallerConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            var m = (UpdateInstaller)value;
            writer.WriteStartObject();

            writer.WritePropertyName(ResourceStrings.GetString(25010));
            serializer.Serialize(writer, m.entry.Title);

            writer.WritePropertyName(ResourceStrings.GetString(25022));
            serializer.Serialize(writer, m.bucketName);

            writer.WritePropertyName(ResourceStrings.GetString(25156));
            serializer.Serialize(writer, m.item);

            writer.WritePropertyName(ResourceStrings.GetString(25013));
            // Only the file name is stored. On read it is combined with WorkDirectory again.
            serializer.Serialize(writer, LongPathFile.GetFileName(m.localPath));

            writer.WritePropertyName(ResourceStrings.GetString(25177));
            SettingExtensions.WriteJson(writer, serializer, m.digest);

            writer.WriteEndObject();
        }

        public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
        {
            JObject m = JObject.Load(reader);

            var n = new UpdateInstaller();

            if (m.TryGetValue(ResourceStrings.GetString(25006), out var entryToken))
            {
                n.entry = EntryStore.FindEntry((string)entryToken);
            }

            if (m.TryGetValue(ResourceStrings.GetString(25002), out var bucketToken))
            {
                n.bucketName = (string)bucketToken;
            }

            if (m.TryGetValue(ResourceStrings.GetString(25076), out var itemToken))
            {
                n.item = itemToken.ToObject<Cookie>();
            }

            if (m.TryGetValue(ResourceStrings.GetString(23073), out var pathToken))
            {
                n.localPath = LongPathFile.Combine(WorkDirectory, (string)pathToken);
            }

            if (m.TryGetValue(ResourceStrings.GetString(23086), out var digestToken))
            {
                n.digest = SettingExtensions.FromJson(digestToken);
            }

            return n;
        }

        public override Boolean CanConvert(Type objectType)
        {
            return typeof(UpdateInstaller).IsAssignableFrom(objectType);
        }
    }

    private ConfigItem3 entry;
    private string bucketName;
    private Cookie item;
    private string localPath;
    /// <summary>
    /// This is the baseline that local hashes are compared against. It is set after the download
    /// and replaced after each successful upload.
    /// </summary>
    private Digest digest;
    /// <summary>
    /// Guards Cleanup, so files are never deleted while the editor may still be open.
    /// </summary>
    private bool editorClosed;
    private FileChangeWatcher watcher;

    private string StateFilePath
    {
        get
        {
            // The state file has the same base name as the local copy plus a fixed suffix, in the
            // same directory.
            return LongPathFile.Combine(WorkDirectory, LongPathFile.GetFileNameWithoutExtension(localPath) + ResourceStrings.GetString(25133));
        }
    }

    /// <summary>
    /// Used only by the converter when it rebuilds an instance from JSON.
    /// </summary>
    private UpdateInstaller()
    {
    }

    public UpdateInstaller(
        ConfigItem3 a,
        string b,
        Cookie c
    )
    {
        entry = a;
        bucketName = b;
        item = c;
        if (!LongPathFile.DirectoryExists(WorkDirectory))
        {
            LongPathFile.CanCreateDirectory(WorkDirectory);
        }
        // A generated id is appended to the base name, so opening the same item twice gives
        // distinct copies. For example, notes.txt becomes notes, a separator, the id and then
        // .txt.
        localPath = BuildLocalPath(WorkDirectory, c.Name);
    }

    public void Begin()
    {
        StartDownload();
    }

    private static string BuildLocalPath(string a, string b)
    {
        return LongPathFile.Combine(a, LongPathFile.GetFileNameWithoutExtension(b) + ResourceStrings.GetString(25158) + IdGenerator.Instance.NextId() + LongPathFile.GetExtension(b));
    }

    /// <summary>
    /// Each state file found is treated as already closed and is checked once. An unchanged file is
    /// deleted, and a changed one is uploaded. The first exception ends the loop and leaves the
    /// remaining files untouched.
    /// </summary>
    public static void RestorePending()
    {
        try
        {
            if (!LongPathFile.DirectoryExists(WorkDirectory))
            {
                return;
            }

            string[] files = LongPathFile.GetEntries(WorkDirectory, ResourceStrings.GetString(25152));
            for (int i = 0; i < files.Length; i++)
            {
                UpdateInstaller pending = FromJson(LongPathFile.ReadAllText(files[i]));
                pending.editorClosed = true;
                pending.CheckForChanges();
            }
        }
        catch (Exception e)
        {
            Logger.LogWarning(string.Format(ResourceStrings.GetString(25201), e));
        }
    }

    private void StartDownload()
    {
        ResumableDownload request;
        // A segmented download is used only when checksum verification is on and the item is
        // larger than MaxFileBytes. The two request types report completion through different
        // callback properties.
        if (AppSettings.Instance.VerifyChecksums.Enabled && item.Size > AppSettings.Instance.MaxFileBytes.LongValue)
        {
            var segmented = new SegmentedDownload(bucketName, item, localPath, 0L, null);
            segmented.Completed2 = OnDownloaded;
            request = segmented;
        }
        else
        {
            request = new SessionTask(bucketName, item, localPath, null);
            request.Completed = OnDownloaded;
        }

        request.Connection = new DelegatingResolver();
        request.session = entry;
        request.isReadOnly = true;
        request.autoRetry = false;
        pool.Dispatch(request);
    }

    private void OnDownloaded(object a, EventArgs b)
    {
        var download = (ResumableDownload)a;

        // A failed download stops the whole chain: no state file is written and no editor is
        // started.
        if (!download.IsSucceeded)
        {
            return;
        }

        // Prefers the cached details and otherwise falls back to the resource's security digest.
        digest = download.resource?.Cache?.Details ?? download.resource.Security;

        // When that digest has a valid checksum, the downloaded file is rehashed with the
        // configured algorithm, and that hash becomes the baseline before the editor opens.
        if (digest.HasValidChecksum())
        {
            int algorithm = AppSettings.Instance.Priority;
            pool.Dispatch(new FileDigestCheck(localPath, algorithm) { Completed = OnRemoteDigestChecked });
            return;
        }

        OpenInEditor();
    }

    private void OnRemoteDigestChecked(object a, EventArgs b)
    {
        var check = (FileDigestCheck)a;

        if (!check.IsSucceeded)
        {
            return;
        }

        digest = check.Status;
        OpenInEditor();
    }

    private void OpenInEditor()
    {
        Process process = null;
        try
        {
            // Written before the launch, so an instance interrupted after this point can still be
            // picked up by RestorePending.
            LongPathFile.WriteAllText(StateFilePath, ToJson());

            watcher = new FileChangeWatcher(localPath);
            watcher.Changed += OnFileChanged;

            process = new Process
            {
                StartInfo = new ProcessStartInfo(localPath) { UseShellExecute = true },
                EnableRaisingEvents = true
            };
            process.Exited += OnEditorExited;
            process.Start();
        }
        catch (Exception e)
        {
            // If the launch fails, the instance acts as if the editor had already closed. The
            // immediate check then deletes an unchanged copy and its state file, or uploads a
            // changed one.
            process?.Dispose();
            editorClosed = true;
            watcher?.Dispose();
            watcher = null;

            CheckForChanges();
            Logger.LogWarning(string.Format(ResourceStrings.GetString(24842), bucketName, item.Name, localPath, e));
        }
    }

    private void CheckForChanges()
    {
        // Hashes with the baseline's own algorithm so the two digests can be compared.
        pool.Dispatch(new FileDigestCheck(localPath, digest.Algorithm) { Completed = OnLocalChecked });
    }

    private void OnLocalChecked(object a, EventArgs b)
    {
        var check = (FileDigestCheck)a;

        if (!check.IsSucceeded)
        {
            return;
        }

        if (check.Status.SameBytes(digest))
        {
            // While the editor is open this does nothing, so an unchanged save leaves the files in
            // place.
            Cleanup();
            return;
        }

        // The new hash is passed as the Gate, and OnUploaded later reads it back from the
        // transfer's connection.
        DownloadLauncher.b(bucketName, item.Name, localPath, null, null, entry, new RuleChecker { Gate = check.Status }, true, false, OnUploaded, false);
    }

    private void OnUploaded(object a, EventArgs b)
    {
        var transfer = (RemoteDocumentBase)a;

        if (!transfer.IsSucceeded)
        {
            return;
        }

        Cleanup();

        var uploaded = transfer?.Connection?.Gate as Digest;
        if (uploaded != null)
        {
            // Adopting the uploaded digest means later saves are compared against what was last
            // sent, not against the original download.
            digest = uploaded;
        }

        Refresher.Refresh();
    }

    private void Cleanup()
    {
        if (editorClosed)
        {
            FileLockHelper.TryDelete(localPath, 1000);
            FileLockHelper.TryDelete(StateFilePath, 1000);
        }
    }

    public string ToJson()
    {
        return JsonConvert.SerializeObject(this);
    }

    public static UpdateInstaller FromJson(string a)
    {
        return JsonConvert.DeserializeObject<UpdateInstaller>(a);
    }

    /// <summary>
    /// A single pool, sized by ConnectionCount, is shared by all instances. Each finished item is
    /// reported to HookRegistry.
    /// </summary>
    private static readonly WorkerPool pool = new WorkerPool(AppSettings.Instance.ConnectionCount)
    {
        ItemFinished = (s, e) => HookRegistry.NotifyChanged(e.Value)
    };

    private static readonly string WorkDirectory = LongPathFile.Combine(AppSettings.Instance.StoragePath, ResourceStrings.GetString(24940));

    private void OnFileChanged(object a, EventArgs b)
    {
        // Called from the watcher's debounced timer thread, so it can overlap with a check started
        // by OnEditorExited.
        CheckForChanges();
    }

    private void OnEditorExited(object a, EventArgs b)
    {
        // Marking the editor closed before the final check lets that check delete the files if
        // nothing changed.
        editorClosed = true;
        watcher?.Dispose();
        watcher = null;

        CheckForChanges();
        ((Process)a).Dispose();
    }
}
