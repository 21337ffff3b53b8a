// The single requests of the delete and sync jobs: delete an object, a bucket or all objects of a bucket; delete or create a local folder; and the lists a manifest is built into.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>Asks whether an item may be removed; false stops the removal.</summary>
internal delegate bool CacheStore(object sender, ItemEventArgs e);

/// <summary>Deletes one object (or one version of it) of a bucket.</summary>
internal sealed class ItemTask : BaseRequest
{
    /// <summary>Sends x-amz-bypass-governance-retention, so objects under governance retention are deleted too.</summary>
    public bool Enabled;

    /// <summary>Does not log the deletion.</summary>
    public bool Quiet;

    public ItemTask(string bucket, Cookie item)
    {
        Identifier = bucket;
        Host = item?.Name;
        Token = item?.Value;
    }

    protected override string BuildName()
    {
        return "Deleting " + Identifier + ResourceStrings.GetString(157675) + Host;
    }

    public override void Execute()
    {
        if (Enabled)
        {
            SetHeader(ResourceStrings.GetString(228303), ResourceStrings.GetString(228331));
        }
        loggingEnabled = !Quiet;
        if (IsReady)
        {
            return;
        }
        LogDisplay();
        SendDelete();
        LogAndSetInfo("Deleted " + Identifier + ResourceStrings.GetString(157675) + Host);
    }
}

/// <summary>Deletes a bucket (or the folder object the entry names); fails while the bucket still holds objects.</summary>
internal sealed class SyncTask : BaseRequest
{
    public SyncTask(NameValueEntry entry)
    {
        Identifier = entry.Key;
        Host = entry.RawValue;
    }

    protected override string BuildName()
    {
        return "Deleting " + (string.IsNullOrEmpty(Host) ? Identifier : Identifier + ResourceStrings.GetString(157675) + Host);
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();
        SendDelete();
        LogAndSetInfo("Deleted " + (string.IsNullOrEmpty(Host) ? Identifier : Identifier + ResourceStrings.GetString(157675) + Host));
    }
}

/// <summary>Deletes all objects of a bucket, page by page, then the bucket.</summary>
internal sealed class ItemsTask : BaseRequest
{
    public ItemsTask(string bucket)
    {
        Identifier = bucket;
    }

    protected override string BuildName()
    {
        return "Emptying and deleting " + Identifier;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();
        while (!IsTerminal)
        {
            List<Cookie> items = new List<Cookie>();
            PageWalker walker = new PageWalker(Identifier, string.Empty) { session = session, MaxPages = 1 };
            walker.PageFetched = delegate (object sender, PairEventArgs e) { items.AddRange(e.Second.Items); };
            if (!WorkerPool.TryExecute(walker))
            {
                throw new Exception(walker.ErrorSummary);
            }
            if (items.Count == 0)
            {
                break;
            }
            foreach (IEnumerable<Cookie> batch in CommonExtensions.Batch(items, 1000))
            {
                StringCatalog catalog = new StringCatalog(Identifier, batch.ToArray()) { session = session };
                if (!WorkerPool.TryExecute(catalog))
                {
                    throw new Exception(catalog.ErrorSummary);
                }
                LogAndSetInfo(catalog.DisplayName);
            }
        }
        if (IsTerminal)
        {
            return;
        }
        SendDelete();
        LogAndSetInfo("Deleted " + Identifier);
    }
}

/// <summary>Deletes a local file or folder (with its content).</summary>
internal sealed class CreateDirectoryTask : BaseRequest
{
    public CreateDirectoryTask(string path)
    {
        requiresSession = false;
        Secret = path;
    }

    protected override string BuildName()
    {
        return "Deleting " + Secret;
    }

    public override void Execute()
    {
        LogDisplay();
        if (Directory.Exists(Secret))
        {
            Directory.Delete(Secret, true);
        }
        else if (File.Exists(Secret))
        {
            File.SetAttributes(Secret, FileAttributes.Normal);
            File.Delete(Secret);
        }
        LogAndSetInfo("Deleted " + Secret);
    }
}

/// <summary>Creates a local folder (and the folders above it).</summary>
internal sealed class DeleteDirectoryTask : BaseRequest
{
    public DeleteDirectoryTask(string path)
    {
        requiresSession = false;
        Secret = path;
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(141533) + Secret;
    }

    public override void Execute()
    {
        LogDisplay();
        Directory.CreateDirectory(Secret);
        LogAndSetInfo(ResourceStrings.GetString(141533) + Secret);
    }
}

/// <summary>A list of compared nodes, without duplicates.</summary>
internal sealed class FlagSet : List<TreeNode2>
{
    public new void Add(TreeNode2 node)
    {
        if (!Contains(node))
        {
            base.Add(node);
        }
    }
}

/// <summary>The nodes of a comparison, sorted by what the sync does with them.</summary>
internal sealed class EntryTree
{
    /// <summary>All nodes of the source tree.</summary>
    public FlagSet AllEntries = new FlagSet();

    /// <summary>Only in the source: copied to the target.</summary>
    public FlagSet AddedEntries = new FlagSet();

    /// <summary>Changed in the source: copied over the target.</summary>
    public FlagSet ChangedEntries = new FlagSet();

    /// <summary>Orphaned nodes of the baseline.</summary>
    public FlagSet FlaggedEntries = new FlagSet();

    /// <summary>Only in the target: deleted from the target.</summary>
    public FlagSet MarkedEntries = new FlagSet();

    /// <summary>Each listed difference once by path.</summary>
    public FlagSet UniqueEntries = new FlagSet();
}
