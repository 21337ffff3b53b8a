/*
 * Writes a snapshot of retryable requests from a fixed array to a temporary file, then swaps that
 * file into the base class's data path. Execute walks the tasks in order and maps each child to
 * its parent. It removes duplicates by session or by instance, and passes each remaining request
 * to FormatEntry, which builds one text entry per request from type-specific fields plus shared
 * trailing fields. The temporary file is forced to disk and is only moved or replaced into place
 * when the base class is not terminal. A finally block then deletes any leftover temporary file.
 * Between each request, Execute checks IsTerminal so a shutdown can abort the pass, leaving the
 * existing data file untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;

/// <summary>
/// Relies on LogPathsBase for DataFilePath, TempFilePath, IsReady, IsTerminal and LogError; holds
/// no state besides the task array.
/// </summary>
internal sealed class CatalogWriter : LogPathsBase
{
    /// <summary>
    /// Task array supplied at construction and read in index order on every Execute call; Execute
    /// reads its Length, so it must not be null.
    /// </summary>
    private readonly BaseRequest[] tasks;

    /// <summary>
    /// Created with the parameterless constructor, so the writer emits UTF-8 without a byte-order
    /// mark; shared by all instances since it holds no per-call state.
    /// </summary>
    private static readonly UTF8Encoding encoding = new UTF8Encoding();

    /// <summary>
    /// Keeps the caller's array reference as-is, so changes the caller makes to the array before
    /// Execute runs are seen by it.
    /// </summary>
    public CatalogWriter(BaseRequest[] tasks)
    {
        this.tasks = tasks;
    }

    /// <summary>
    /// Supplies the name used by the base class, taken from the resource table rather than built
    /// from instance data.
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(195605);
    }

    /// <summary>
    /// Performs one full write-and-swap pass; each call creates a fresh temporary file and dedup
    /// set, so nothing carries over between calls.
    /// </summary>
    public override void Execute()
    {
        int @do;
        // When IsReady is true the flag becomes 0 and the method returns at once; the write only
        // happens while IsReady is false.
        if (base.IsReady)
        {
            @do = 0;
        }
        else
        {
            @do = 1;
        }
        if (@do == 0)
        {
            return;
        }
        // Holds dedup keys for this pass; HashSet uses each key's own equality, so sessions or
        // requests that compare equal produce only one entry.
        HashSet<object> hashSet = new HashSet<object>();
        // The temporary name is the data path plus a fragment and a new GUID, so concurrent or
        // repeated passes do not collide on the same temporary file.
        string text = base.DataFilePath + ResourceStrings.GetString(195638) + Guid.NewGuid().ToString(ResourceStrings.GetString(189139)) + ResourceStrings.GetString(189137);
        try
        {
            // CreateNew throws if the file already exists, and FileShare.None keeps other readers
            // and writers out while the snapshot is being written; if this throws, the outer
            // finally still runs its delete.
            FileStream fileStream = File.Open(text, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            try
            {
                // leaveOpen keeps the FileStream alive after the writer is disposed, so it can
                // still be flushed to disk at step 86; the 64 KB buffer cuts down on small writes.
                StreamWriter streamWriter = new StreamWriter(fileStream, encoding, 65536, leaveOpen: true);
                try
                {
                    // Opening fragment of the whole document; the matching closing fragment is
                    // written only after every task has been visited.
                    streamWriter.Write(ResourceStrings.GetString(189148));
                    int i = 0;
                    while (true)
                    {
                        if (i < this.tasks.Length)
                        {
                            // Checked before each request, so a shutdown stops the pass mid-list.
                            // Returning here skips the disk flush and the swap, and the finally
                            // blocks dispose both streams and delete the partial temporary file.
                            if (base.IsTerminal)
                            {
                                return;
                            }
                            BaseRequest request = this.tasks[i];
                            // Only requests that have neither succeeded nor are waiting, and that
                            // have autoRetry set, are candidates; for example, a failed request
                            // with autoRetry false is skipped entirely.
                            if (!(request.IsSucceeded || request.IsWaiting) && request.autoRetry)
                            {
                                // A ChildTask is replaced by its Parent so retries are recorded at
                                // the parent level; if Parent is null, the ?? falls back to the
                                // child itself.
                                BaseRequest target = ((request as ChildTask != null) ? (request as ChildTask).Parent : null) ?? request;
                                // The target is rechecked because a child's parent can differ from
                                // the child: a parent that is already waiting, or has autoRetry
                                // off, produces no entry even if its child qualified.
                                if (!target.IsWaiting && target.autoRetry)
                                {
                                    // SegmentedDownload2 targets are keyed by their Session, so
                                    // several downloads sharing one session yield a single entry;
                                    // every other target is keyed by itself. For example, three
                                    // failed ChildTasks of one parent all map to the same key and
                                    // are written once.
                                    object key = (target as SegmentedDownload2 != null) ? (target as SegmentedDownload2).Session : (object)target;
                                    if (hashSet.Add(key))
                                    {
                                        // FormatEntry returns null for request types it does not
                                        // handle, and StreamWriter.Write writes nothing for a null
                                        // string, so such requests leave no trace in the file.
                                        streamWriter.Write(FormatEntry(target));
                                    }
                                }
                            }
                            i++;
                            continue;
                        }
                        streamWriter.Write(ResourceStrings.GetString(189144));
                        break;
                    }
                }
                finally
                {
                    if (streamWriter != null)
                    {
                        ((IDisposable)streamWriter).Dispose();
                    }
                }
                // Runs after the writer's Dispose has pushed its buffer into the FileStream.
                // flushToDisk asks the OS to persist the bytes before the file is moved over the
                // data path, so the swap never exposes a half-written file.
                fileStream.Flush(flushToDisk: true);
            }
            finally
            {
                if (fileStream != null)
                {
                    ((IDisposable)fileStream).Dispose();
                }
            }
            int num;
            // A terminal state reached after writing still cancels the swap; the complete
            // temporary file is then removed by the finally block.
            if (!base.IsTerminal)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            if (num == 0)
            {
                int num2;
                // File.Replace needs an existing destination, so a first run with no data file
                // uses File.Move instead.
                if (File.Exists(base.DataFilePath))
                {
                    num2 = 0;
                }
                else
                {
                    num2 = 1;
                }
                if (num2 != 0)
                {
                    File.Move(text, base.DataFilePath);
                }
                else
                {
                    // Atomically puts the new snapshot in place and keeps the previous data file
                    // at TempFilePath; after this, the temporary path no longer exists.
                    File.Replace(text, base.DataFilePath, base.TempFilePath);
                }
            }
        }
        finally
        {
            try
            {
                // Runs on every exit path: after a successful Move or Replace the file is gone,
                // and File.Delete does nothing for a missing file. After an early return or an
                // exception, it removes the leftover temporary file.
                File.Delete(text);
            }
            catch (IOException ex)
            {
                // Cleanup failures from I/O or permissions are only logged so they do not hide an
                // exception from the try block; any other exception type still propagates.
                LogError(ResourceStrings.GetString(189123) + ex.Message);
            }
            catch (UnauthorizedAccessException ex2)
            {
                LogError(ResourceStrings.GetString(189123) + ex2.Message);
            }
        }
    }

    /// <summary>
    /// Builds one entry by choosing exactly one type-specific branch and then appending fields
    /// shared by all requests. Branches are tested in order, so a type matching several checks gets
    /// the first branch that fits. Every free-text value goes through SecurityElement.Escape, which
    /// replaces XML special characters. Numbers, booleans and lookup results are appended directly.
    /// Returns null, with no shared fields, when no branch matches.
    /// </summary>
    private static string FormatEntry(BaseRequest request)
    {
        StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(188810));
        int num;
        // The document branch (num 0) is taken for RemoteDocumentBase types that are neither
        // TransferJob nor StepExecutor, and also for any DownloadJob. For example, a DownloadJob
        // that is also a TransferJob still gets the document branch.
        if ((!(request is RemoteDocumentBase) || request is TransferJob || request is StepExecutor) && !(request is DownloadJob))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        if (num == 0)
        {
            stringBuilder.Append(ResourceStrings.GetString(188858));
            RemoteDocumentBase document = (RemoteDocumentBase)request;
            // Each optional field is written only when it has data, so the entry carries no empty
            // elements for an absent resume state, marker or byte count.
            if (document.resumeState != null)
            {
                stringBuilder.Append(ResourceStrings.GetString(188869));
                stringBuilder.Append(SecurityElement.Escape(document.resumeState.BuildReport()));
                stringBuilder.Append(ResourceStrings.GetString(188865));
            }
            if (!string.IsNullOrEmpty(document.Session.Marker))
            {
                stringBuilder.Append(ResourceStrings.GetString(188695));
                stringBuilder.Append(SecurityElement.Escape(document.Session.Marker));
                stringBuilder.Append(ResourceStrings.GetString(188691));
            }
            // Zero bytes read is treated as no progress and omitted; the same fragment pair is
            // used for ResumableDownload's pendingBytes2.
            if (document.ReadBytes > 0)
            {
                stringBuilder.Append(ResourceStrings.GetString(188714));
                stringBuilder.Append(document.ReadBytes.ToString());
                stringBuilder.Append(ResourceStrings.GetString(188757));
            }
            int num2;
            // The source block is written for a DownloadJob, a document with IsReady2 set, or one
            // whose LoadInfo has an error or a message; a plain unloaded document skips
            // SourcePath, Result and the ready flag.
            if (request is DownloadJob || document.IsReady2 || (document.LoadInfo.IsError || document.LoadInfo.HasMessage))
            {
                num2 = 0;
            }
            else
            {
                num2 = 1;
            }
            if (num2 == 0)
            {
                stringBuilder.Append(ResourceStrings.GetString(188767));
                stringBuilder.Append(SecurityElement.Escape(document.SourcePath));
                stringBuilder.Append(ResourceStrings.GetString(188445));
                int num3;
                // The result digest is written only when Digest.IsNullOrInvalid rejects it as
                // neither null nor invalid, and is serialized through
                // SettingExtensions.ToXmlString before escaping.
                if (!Digest.IsNullOrInvalid(document.Result))
                {
                    num3 = 0;
                }
                else
                {
                    num3 = 1;
                }
                if (num3 == 0)
                {
                    stringBuilder.Append(ResourceStrings.GetString(188473));
                    stringBuilder.Append(SecurityElement.Escape(SettingExtensions.ToXmlString(document.Result)));
                    stringBuilder.Append(ResourceStrings.GetString(190443));
                }
                stringBuilder.Append(ResourceStrings.GetString(190113));
                // bool.ToString gives "True" or "False"; inside this block the value may still be
                // false when the block was entered through the DownloadJob or LoadInfo conditions.
                stringBuilder.Append(document.IsReady2.ToString());
                stringBuilder.Append(ResourceStrings.GetString(190124));
                int num4;
                // The request's serial string is written only when IsReady2 is true and Request is
                // non-null, so an unready document never records it.
                if (!document.IsReady2)
                {
                    num4 = 1;
                }
                else
                {
                    num4 = 0;
                }
                if (num4 == 0)
                {
                    int num5;
                    if (document.Request != null)
                    {
                        num5 = 0;
                    }
                    else
                    {
                        num5 = 1;
                    }
                    if (num5 == 0)
                    {
                        stringBuilder.Append(ResourceStrings.GetString(190172));
                        stringBuilder.Append(SecurityElement.Escape(document.Request.ToSerialString()));
                        stringBuilder.Append(ResourceStrings.GetString(191315));
                    }
                }
            }
            int num6;
            // IsDirty is written only when true, so its element always holds True when present.
            if (!document.IsDirty)
            {
                num6 = 1;
            }
            else
            {
                num6 = 0;
            }
            if (num6 == 0)
            {
                stringBuilder.Append(ResourceStrings.GetString(191325));
                stringBuilder.Append(document.IsDirty);
                stringBuilder.Append(ResourceStrings.GetString(191300));
            }
            int num7;
            // SegmentedDownload2 and DownloadJob get this flag with a fixed true value; other
            // documents omit it. ResumableDownload uses the same fragment pair with a computed
            // value.
            if (!(request is SegmentedDownload2) && !(request is DownloadJob))
            {
                num7 = 1;
            }
            else
            {
                num7 = 0;
            }
            if (num7 == 0)
            {
                stringBuilder.Append(ResourceStrings.GetString(191310));
                stringBuilder.Append(true);
                stringBuilder.Append(ResourceStrings.GetString(191347));
            }
        }
        else if (request is ResumableDownload)
        {
            ResumableDownload download = request as ResumableDownload;
            stringBuilder.Append(ResourceStrings.GetString(181306));
            stringBuilder.Append(ResourceStrings.GetString(183251));
            stringBuilder.Append(download.transferredBytes);
            stringBuilder.Append(ResourceStrings.GetString(183208));
            stringBuilder.Append(ResourceStrings.GetString(181292));
            stringBuilder.Append(SecurityElement.Escape(download.host.ToDisplayString()));
            stringBuilder.Append(ResourceStrings.GetString(181281));
            if (download.pendingBytes2 > 0)
            {
                stringBuilder.Append(ResourceStrings.GetString(188714));
                stringBuilder.Append(download.pendingBytes2.ToString());
                stringBuilder.Append(ResourceStrings.GetString(188757));
            }
            stringBuilder.Append(ResourceStrings.GetString(183263));
            stringBuilder.Append(SecurityElement.Escape(download.fileName));
            stringBuilder.Append(ResourceStrings.GetString(183258));
            stringBuilder.Append(ResourceStrings.GetString(191310));
            // The flag is true when the request is a SegmentedDownload or a ChildTask, and false
            // otherwise; unlike the document branch, it is always written here.
            stringBuilder.Append(request is SegmentedDownload || request is ChildTask);
            stringBuilder.Append(ResourceStrings.GetString(191347));
        }
        else
        {
            int num9;
            if (!(request is StepExecutor))
            {
                num9 = 1;
            }
            else
            {
                num9 = 0;
            }
            // StepExecutor is excluded from the document branch and handled here with a single
            // fixed fragment and no fields of its own.
            if (num9 == 0)
            {
                stringBuilder.Append(ResourceStrings.GetString(183059));
            }
            else
            {
                PlainTransferJob plainJob = request as PlainTransferJob;
                int num14;
                if (plainJob != null)
                {
                    num14 = 0;
                }
                else
                {
                    num14 = 1;
                }
                if (num14 == 0)
                {
                    // PlainTransferJob and VerifiedTransferJob share the marker fragments with the
                    // document branch and differ only in their leading fragment.
                    stringBuilder.Append(ResourceStrings.GetString(183046));
                    if (!string.IsNullOrEmpty(plainJob.Session.Marker))
                    {
                        stringBuilder.Append(ResourceStrings.GetString(188695));
                        stringBuilder.Append(SecurityElement.Escape(plainJob.Session.Marker));
                        stringBuilder.Append(ResourceStrings.GetString(188691));
                    }
                }
                else
                {
                    VerifiedTransferJob verifiedJob = request as VerifiedTransferJob;
                    int num13;
                    if (verifiedJob != null)
                    {
                        num13 = 0;
                    }
                    else
                    {
                        num13 = 1;
                    }
                    if (num13 == 0)
                    {
                        stringBuilder.Append(ResourceStrings.GetString(183049));
                        if (!string.IsNullOrEmpty(verifiedJob.Session.Marker))
                        {
                            stringBuilder.Append(ResourceStrings.GetString(188695));
                            stringBuilder.Append(SecurityElement.Escape(verifiedJob.Session.Marker));
                            stringBuilder.Append(ResourceStrings.GetString(188691));
                        }
                    }
                    else
                    {
                        ManifestTransferJob manifestJob = request as ManifestTransferJob;
                        int num12;
                        if (manifestJob != null)
                        {
                            num12 = 0;
                        }
                        else
                        {
                            num12 = 1;
                        }
                        if (num12 == 0)
                        {
                            stringBuilder.Append(ResourceStrings.GetString(183083));
                            stringBuilder.Append(ResourceStrings.GetString(183147));
                            // Release is called on the manifest job while formatting, and its
                            // returned string is escaped into the entry; SkipEntries is appended
                            // directly.
                            stringBuilder.Append(SecurityElement.Escape(manifestJob.Release()));
                            stringBuilder.Append(ResourceStrings.GetString(182931));
                            stringBuilder.Append(ResourceStrings.GetString(182942));
                            stringBuilder.Append(manifestJob.SkipEntries);
                            stringBuilder.Append(ResourceStrings.GetString(182937));
                        }
                        else
                        {
                            PackageTransferJob packageJob = request as PackageTransferJob;
                            int num11;
                            if (packageJob != null)
                            {
                                num11 = 0;
                            }
                            else
                            {
                                num11 = 1;
                            }
                            if (num11 == 0)
                            {
                                stringBuilder.Append(ResourceStrings.GetString(182915));
                                stringBuilder.Append(ResourceStrings.GetString(182877));
                                stringBuilder.Append(SecurityElement.Escape(packageJob.Package.ToText()));
                                stringBuilder.Append(ResourceStrings.GetString(182749));
                            }
                            else
                            {
                                KeyedTransferJob keyedJob = request as KeyedTransferJob;
                                int num16;
                                if (keyedJob != null)
                                {
                                    num16 = 0;
                                }
                                else
                                {
                                    num16 = 1;
                                }
                                if (num16 == 0)
                                {
                                    stringBuilder.Append(ResourceStrings.GetString(183972));
                                    stringBuilder.Append(ResourceStrings.GetString(174254));
                                    // Uses the same fragment pair as ChangeNotice's Source value
                                    // below.
                                    stringBuilder.Append(SecurityElement.Escape(keyedJob.Target));
                                    stringBuilder.Append(ResourceStrings.GetString(174297));
                                }
                                else
                                {
                                    ResultTask resultTask = request as ResultTask;
                                    int num15;
                                    if (resultTask != null)
                                    {
                                        num15 = 0;
                                    }
                                    else
                                    {
                                        num15 = 1;
                                    }
                                    if (num15 == 0)
                                    {
                                        stringBuilder.Append(ResourceStrings.GetString(174275));
                                        stringBuilder.Append(ResourceStrings.GetString(188869));
                                        // Uses the same fragment pair as the document branch's
                                        // resume-state report.
                                        stringBuilder.Append(SecurityElement.Escape(resultTask.Result.BuildReport()));
                                        stringBuilder.Append(ResourceStrings.GetString(188865));
                                    }
                                    else
                                    {
                                        int num17;
                                        if (!(request is ItemTask))
                                        {
                                            num17 = 1;
                                        }
                                        else
                                        {
                                            num17 = 0;
                                        }
                                        if (num17 == 0)
                                        {
                                            // ItemTask, like StepExecutor and SyncTask,
                                            // contributes only a fixed fragment.
                                            stringBuilder.Append(ResourceStrings.GetString(174329));
                                        }
                                        else
                                        {
                                            StringCatalog catalog = request as StringCatalog;
                                            int num19;
                                            if (catalog != null)
                                            {
                                                num19 = 0;
                                            }
                                            else
                                            {
                                                num19 = 1;
                                            }
                                            if (num19 == 0)
                                            {
                                                stringBuilder.Append(ResourceStrings.GetString(174146));
                                                stringBuilder.Append(ResourceStrings.GetString(174153));
                                                stringBuilder.Append(SecurityElement.Escape(catalog.ToXml()));
                                                stringBuilder.Append(ResourceStrings.GetString(175891));
                                            }
                                            else
                                            {
                                                int num18;
                                                if (!(request is SyncTask))
                                                {
                                                    num18 = 1;
                                                }
                                                else
                                                {
                                                    num18 = 0;
                                                }
                                                if (num18 == 0)
                                                {
                                                    stringBuilder.Append(ResourceStrings.GetString(175946));
                                                }
                                                else
                                                {
                                                    ApplyModeTask modeTask = request as ApplyModeTask;
                                                    int num22;
                                                    if (modeTask != null)
                                                    {
                                                        num22 = 0;
                                                    }
                                                    else
                                                    {
                                                        num22 = 1;
                                                    }
                                                    if (num22 == 0)
                                                    {
                                                        stringBuilder.Append(ResourceStrings.GetString(175354));
                                                        stringBuilder.Append(ResourceStrings.GetString(175339));
                                                        stringBuilder.Append(modeTask.Mode);
                                                        stringBuilder.Append(ResourceStrings.GetString(175126));
                                                    }
                                                    else
                                                    {
                                                        ApplyRateTask rateTask = request as ApplyRateTask;
                                                        int num21;
                                                        if (rateTask != null)
                                                        {
                                                            num21 = 0;
                                                        }
                                                        else
                                                        {
                                                            num21 = 1;
                                                        }
                                                        if (num21 == 0)
                                                        {
                                                            stringBuilder.Append(ResourceStrings.GetString(175144));
                                                            stringBuilder.Append(ResourceStrings.GetString(175219));
                                                            stringBuilder.Append(SecurityElement.Escape(rateTask.Payload.Describe()));
                                                            stringBuilder.Append(ResourceStrings.GetString(170032));
                                                        }
                                                        else
                                                        {
                                                            ChangeNotice notice = request as ChangeNotice;
                                                            int num20;
                                                            if (notice != null)
                                                            {
                                                                num20 = 0;
                                                            }
                                                            else
                                                            {
                                                                num20 = 1;
                                                            }
                                                            if (num20 == 0)
                                                            {
                                                                stringBuilder.Append(ResourceStrings.GetString(171962));
                                                                stringBuilder.Append(ResourceStrings.GetString(174254));
                                                                // The channel text comes from an indexer lookup
                                                                // keyed by notice.Source and is escaped, while the
                                                                // kind name at step 537 is looked up by KindIndex
                                                                // and appended without escaping.
                                                                stringBuilder.Append(SecurityElement.Escape(ChannelKindCatalog.Serializer[notice.Source]));
                                                                stringBuilder.Append(ResourceStrings.GetString(174297));
                                                                stringBuilder.Append(ResourceStrings.GetString(171323));
                                                                stringBuilder.Append(notice.Ordinal);
                                                                stringBuilder.Append(ResourceStrings.GetString(171984));
                                                                stringBuilder.Append(ResourceStrings.GetString(171498));
                                                                stringBuilder.Append(KindNames.Map[notice.KindIndex]);
                                                                stringBuilder.Append(ResourceStrings.GetString(171315));
                                                            }
                                                            else
                                                            {
                                                                // Unhandled request types end here, before the
                                                                // shared fields below, so the whole entry is
                                                                // dropped.
                                                                return null;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Shared trailing fields follow for every handled type; optional string fields are skipped
        // when null or empty.
        if (!string.IsNullOrEmpty(request.Token))
        {
            stringBuilder.Append(ResourceStrings.GetString(171302));
            stringBuilder.Append(SecurityElement.Escape(request.Token));
            stringBuilder.Append(ResourceStrings.GetString(171252));
        }
        // TransferJob instances that reached a type-specific branch above also get their second
        // source path and location here.
        TransferJob transferJob = request as TransferJob;
        if (transferJob != null)
        {
            stringBuilder.Append(ResourceStrings.GetString(171068));
            stringBuilder.Append(SecurityElement.Escape(transferJob.SourcePath2));
            stringBuilder.Append(ResourceStrings.GetString(171076));
            stringBuilder.Append(ResourceStrings.GetString(181292));
            stringBuilder.Append(SecurityElement.Escape(transferJob.Location.ToDisplayString()));
            stringBuilder.Append(ResourceStrings.GetString(181281));
        }
        stringBuilder.Append(ResourceStrings.GetString(164816));
        // Identifier is the only shared field written unconditionally, so every non-null entry
        // carries one.
        stringBuilder.Append(SecurityElement.Escape(request.Identifier));
        stringBuilder.Append(ResourceStrings.GetString(164857));
        if (!string.IsNullOrEmpty(request.Host))
        {
            stringBuilder.Append(ResourceStrings.GetString(165548));
            stringBuilder.Append(SecurityElement.Escape(request.Host));
            stringBuilder.Append(ResourceStrings.GetString(165598));
        }
        if (!string.IsNullOrEmpty(request.Secret))
        {
            stringBuilder.Append(ResourceStrings.GetString(165593));
            stringBuilder.Append(SecurityElement.Escape(request.Secret));
            stringBuilder.Append(ResourceStrings.GetString(165573));
        }
        // Unlike the other optional fields, SessionId is tested only for null, so an empty
        // SessionId still produces an empty element.
        if (request.SessionId != null)
        {
            stringBuilder.Append(ResourceStrings.GetString(165568));
            stringBuilder.Append(SecurityElement.Escape(request.SessionId));
            stringBuilder.Append(ResourceStrings.GetString(165394));
        }
        // Closing fragment of the entry, paired with the opening fragment used to construct the
        // builder.
        stringBuilder.Append(ResourceStrings.GetString(165404));
        return stringBuilder.ToString();
    }
}
