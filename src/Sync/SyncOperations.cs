// The operations of the compare/sync tab: list a local folder or an S3 prefix into a tree, compare both trees, and copy/delete the differences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>Base of the compare/sync operations: reports its progress and the nodes it found or failed on.</summary>
internal abstract class SourceOperation : BaseRequest
{
    /// <summary>Raised when the operation's status text changed.</summary>
    public new EventHandler IsOffline;

    /// <summary>Raised for a node the operation could not read or copy (its Note holds the error).</summary>
    public EventHandler<NodeEventArgs> jx;

    protected readonly FormOptions options;

    protected SourceOperation(FormOptions options)
    {
        this.options = options;
        this.autoRetry = false;
    }

    /// <summary>Sets the status text and tells the tab.</summary>
    internal void ReportProgress(string message)
    {
        LogAndSetInfo(message);
        IsOffline?.Invoke(this, EventArgs.Empty);
    }

    protected void ReportFailed(TreeNode2 node, string message)
    {
        node.Note = message;
        LogError(node.FullPath + ": " + message);
        jx?.Invoke(this, new NodeEventArgs(node));
    }

    /// <summary>The sync direction of two roots: 0 local to S3, 1 S3 to local, 2 S3 to S3.</summary>
    public static int GetMode(TreeNode2 source, TreeNode2 target)
    {
        bool sourceS3 = source is DirectoryNode;
        bool targetS3 = target is DirectoryNode;
        if (sourceS3 && targetS3)
        {
            return 2;
        }
        return sourceS3 ? 1 : 0;
    }
}

/// <summary>Reads a local folder with all its subfolders into a tree.</summary>
internal sealed class ResolveOperation : SourceOperation
{
    private readonly TreeNode2 root;
    private int count;

    public ResolveOperation(TreeNode2 root, FormOptions options) : base(options)
    {
        this.root = root;
        requiresSession = false;
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(59246) + root.FullPath;
    }

    public override void Execute()
    {
        root.h();
        if (!Directory.Exists(root.FullPath))
        {
            throw new DirectoryNotFoundException(root.FullPath);
        }
        ReadFolder(root);
        ReportProgress(BuildName() + " (" + count + ")");
    }

    private void ReadFolder(TreeNode2 folder)
    {
        if (IsTerminal)
        {
            return;
        }
        DirectoryInfo info = new DirectoryInfo(folder.FullPath);
        FileSystemInfo[] entries;
        try
        {
            entries = info.GetFileSystemInfos();
        }
        catch (Exception error)
        {
            ReportFailed(folder, error.Message);
            return;
        }
        foreach (FileSystemInfo entry in entries.OrderBy(item => item.Name, StringComparer.OrdinalIgnoreCase))
        {
            if (IsTerminal)
            {
                return;
            }
            DirectoryInfo directory = entry as DirectoryInfo;
            TreeNode2 child = folder.CreateChild(entry.Name, directory != null);
            child.LastModified = entry.LastWriteTime;
            if (directory == null)
            {
                child.Size = ((FileInfo)entry).Length;
            }
            if (++count % 500 == 0)
            {
                ReportProgress(BuildName() + " (" + count + ")");
            }
            if (directory != null && (entry.Attributes & FileAttributes.ReparsePoint) == 0)
            {
                ReadFolder(child);
            }
        }
    }
}

/// <summary>Lists an S3 prefix (bucket/folder) with all objects below it into a tree.</summary>
internal sealed class TransferOperation : SourceOperation
{
    private readonly TreeNode2 root;
    private readonly string machineId;
    private readonly string title;
    private readonly Dictionary<string, TreeNode2> nodesByKey = new Dictionary<string, TreeNode2>(StringComparer.Ordinal);
    private int count;

    public TransferOperation(TreeNode2 root, FormOptions options, string machineId, string title) : base(options)
    {
        this.root = root;
        this.machineId = machineId;
        this.title = title;
    }

    protected override string BuildName()
    {
        return title + ": " + root.FullPath;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        root.h();
        nodesByKey.Clear();
        NameValueEntry location = new NameValueEntry(root.FullPath);
        Identifier = location.Key;
        string prefix = string.IsNullOrEmpty(location.RawValue) ? string.Empty : location.Value;
        PageWalker walker = new PageWalker(location.Key, prefix) { session = session };
        walker.PageFetched = delegate (object sender, PairEventArgs e)
        {
            foreach (Cookie item in e.Second.Items)
            {
                AddObject(item, prefix);
            }
            ReportProgress(BuildName() + " (" + count + ")");
            if (IsTerminal)
            {
                walker.Pause();
            }
        };
        if (!WorkerPool.TryExecute(walker) && !IsTerminal)
        {
            throw new Exception(walker.ErrorSummary);
        }
    }

    private void AddObject(Cookie item, string prefix)
    {
        if (string.IsNullOrEmpty(item.Name) || !item.Name.StartsWith(prefix, StringComparison.Ordinal))
        {
            return;
        }
        string relative = item.Name.Substring(prefix.Length);
        if (relative.Length == 0)
        {
            return;
        }
        bool isFolder = relative.EndsWith("/", StringComparison.Ordinal);
        string[] names = relative.TrimEnd('/').Split('/');
        TreeNode2 folder = root;
        for (int i = 0; i < names.Length; i++)
        {
            bool last = i == names.Length - 1;
            string key = string.IsNullOrEmpty(folder.Key) ? names[i] : folder.Key + "/" + names[i];
            TreeNode2 child;
            if (!nodesByKey.TryGetValue(key, out child))
            {
                child = folder.CreateChild(names[i], !last || isFolder);
                nodesByKey[key] = child;
                count++;
            }
            folder = child;
        }
        if (!isFolder)
        {
            folder.Size = item.Size;
            folder.LastModified = item.Expires;
            folder.ETag = item.Path;
            folder.Details.DisplayName = ChannelKindCatalog.Serializer[item.SameSite];
        }
    }
}

/// <summary>Compares the source and target trees by relative path: marks each node with its kind and reports the differences (new nodes only when the options copy them, target-only nodes only when the options delete them).</summary>
internal class InitOperation : SourceOperation
{
    protected readonly TreeNode2 source;
    protected readonly TreeNode2 target;

    /// <summary>A node (file or folder) only in the source tree.</summary>
    public EventHandler<NodeEventArgs> kl;

    /// <summary>A file in both trees whose source is bigger, smaller or newer.</summary>
    public EventHandler<NodeEventArgs> km;

    /// <summary>A node only in the target tree.</summary>
    public EventHandler<NodeEventArgs> kn;

    protected int differences;

    public InitOperation(TreeNode2 source, TreeNode2 target, FormOptions options) : base(options)
    {
        this.source = source;
        this.target = target;
        requiresSession = false;
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(59246) + source.FullPath;
    }

    public override void Execute()
    {
        differences = 0;
        Compare(source, target);
        ReportProgress(BuildName() + ": " + differences);
    }

    protected void Compare(TreeNode2 sourceFolder, TreeNode2 targetFolder)
    {
        Dictionary<string, TreeNode2> targets = new Dictionary<string, TreeNode2>(sourceFolder.IsLocal && targetFolder.IsLocal ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
        foreach (TreeNode2 node in targetFolder.Children.Where(item => !item.ag))
        {
            node.Kind = NodeKind.None;
            targets[node.Name] = node;
        }
        foreach (TreeNode2 node in sourceFolder.Children)
        {
            if (IsTerminal)
            {
                return;
            }
            if (node.ag)
            {
                node.Kind = NodeKind.None;
                continue;
            }
            TreeNode2 other;
            if (!targets.TryGetValue(node.Name, out other) && !sourceFolder.IsLocal && targetFolder.IsLocal)
            {
                other = targets.Values.FirstOrDefault(item => StringComparer.OrdinalIgnoreCase.Equals(item.Name, node.Name));
            }
            if (other == null || other.IsFolder != node.IsFolder)
            {
                node.Counterpart = null;
                bool copied = options == null || 0 == options.SourceMode || 2 == options.SourceMode;
                Mark(node, copied ? NodeKind.Source : NodeKind.None);
                if (copied)
                {
                    differences++;
                    kl?.Invoke(this, new NodeEventArgs(node));
                }
                continue;
            }
            targets.Remove(other.Name);
            node.Counterpart = other;
            other.Counterpart = node;
            node.Kind = NodeKind.None;
            other.Kind = NodeKind.None;
            if (node.IsFolder)
            {
                Compare(node, other);
            }
            else if (IsChanged(node, other))
            {
                node.Kind = NodeKind.e;
                other.Kind = NodeKind.e;
                differences++;
                km?.Invoke(this, new NodeEventArgs(node));
            }
        }
        bool deleted = options == null || options.TargetEnabled;
        foreach (TreeNode2 node in targets.Values)
        {
            node.Counterpart = null;
            node.Kind = deleted ? NodeKind.Target : NodeKind.None;
            foreach (TreeNode2 descendant in node.Descendants().Where(item => !item.ag))
            {
                descendant.Kind = deleted ? NodeKind.c : NodeKind.None;
            }
            if (deleted)
            {
                differences++;
                kn?.Invoke(this, new NodeEventArgs(node));
            }
        }
    }

    private static void Mark(TreeNode2 node, NodeKind kind)
    {
        node.Kind = kind;
        foreach (TreeNode2 descendant in node.Descendants())
        {
            descendant.Kind = descendant.ag ? NodeKind.None : kind;
        }
    }

    /// <summary>Sizes differ, or the source is newer than the target (2 seconds of tolerance for file systems that store coarse times).</summary>
    protected static bool IsChanged(TreeNode2 node, TreeNode2 other)
    {
        if (node.Size != other.Size)
        {
            return true;
        }
        return node.LastModified > other.LastModified.AddSeconds(2);
    }
}

/// <summary>Prepares both trees for the comparison: marks the nodes the filters of the tab leave out, so they are neither compared nor synced.</summary>
internal sealed class SyncOperation : SourceOperation
{
    private readonly TreeNode2 source;
    private readonly TreeNode2 target;
    private readonly NodeDiffer differ;

    public SyncOperation(TreeNode2 source, TreeNode2 target, FormOptions options, NodeDiffer differ) : base(options)
    {
        this.source = source;
        this.target = target;
        this.differ = differ;
        requiresSession = false;
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(58856) + source.FullPath;
    }

    public override void Execute()
    {
        int excluded = ApplyFilters(source) + ApplyFilters(target);
        ReportProgress(BuildName() + ": " + excluded);
    }

    private int ApplyFilters(TreeNode2 root)
    {
        int count = 0;
        foreach (TreeNode2 node in root.Descendants())
        {
            if (IsTerminal)
            {
                break;
            }
            node.ag = differ != null && differ.f(node, root);
            if (node.ag)
            {
                count++;
            }
        }
        return count;
    }
}

/// <summary>Copies the differences found by the last comparison from the source to the target, and deletes the nodes marked only in the target.</summary>
internal sealed class PendingOperation : SourceOperation
{
    private readonly TreeNode2 source;
    private readonly TreeNode2 target;
    private readonly ServerEntry entry;
    private readonly int mode;

    public PendingOperation(TreeNode2 source, TreeNode2 target, ServerEntry entry, int mode) : base(entry.Options)
    {
        this.source = source;
        this.target = target;
        this.entry = entry;
        this.mode = mode;
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(58856) + entry.Title;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        List<BaseRequest> requests = new List<BaseRequest>();
        ManifestBuilder.CollectEntries(source, target, source.FullPath, mode, ref requests);
        ManifestBuilder.AddGroupedEntries(target, mode, requests, session);
        Run(this, requests, session);
    }

    /// <summary>Runs the requests one after the other; stops when the operation is paused; fails when a request failed.</summary>
    internal static void Run(SourceOperation owner, List<BaseRequest> requests, ConfigItem3 session)
    {
        int done = 0;
        List<string> failures = new List<string>();
        RefCounter counter = new DelegatingResolver();
        foreach (BaseRequest request in requests)
        {
            if (owner.IsTerminal)
            {
                return;
            }
            if (request.session == null)
            {
                request.session = session;
            }
            if (request.Connection == null)
            {
                request.Connection = counter;
            }
            owner.ReportProgress(string.Format(ResourceStrings.GetString(41096), ++done, requests.Count, request.DisplayName));
            if (!WorkerPool.TryExecute(request))
            {
                failures.Add(request.DisplayName + ": " + request.ErrorSummary);
            }
        }
        if (failures.Count > 0)
        {
            throw new Exception(string.Join(Environment.NewLine, failures));
        }
    }
}

/// <summary>Applies the filters of the tab to the compared nodes.</summary>
internal sealed class NodeDiffer
{
    private readonly EditorState[] filters;
    private readonly TreeNode2 flagRules;
    private readonly TreeNode2 targetRoot;

    public NodeDiffer(EditorState[] filters, TreeNode2 flagRules, TreeNode2 targetRoot)
    {
        this.filters = filters ?? new EditorState[0];
        this.flagRules = flagRules;
        this.targetRoot = targetRoot;
    }

    /// <summary>Filters are set: the comparison must run with them (SyncOperation applies them).</summary>
    public bool pq_
    {
        get { return filters.Any(filter => filter != null && filter.Enabled); }
    }

    /// <summary>The node is left out by the filters (or is a root itself).</summary>
    public bool f(TreeNode2 node, TreeNode2 root)
    {
        if (node == null || node == root)
        {
            return true;
        }
        string path = l(node, root);
        return filters.Any(filter => filter != null && Matches(filter, node, path));
    }

    /// <summary>The path of node below root, with '/' between the names.</summary>
    public static string l(TreeNode2 node, TreeNode2 root)
    {
        if (node == null)
        {
            return null;
        }
        string path = node.FullPath.Replace('\\', '/');
        string basePath = root == null ? string.Empty : root.FullPath.Replace('\\', '/').TrimEnd('/');
        if (!string.IsNullOrEmpty(basePath) && path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
        {
            path = path.Substring(basePath.Length).TrimStart('/');
        }
        return path;
    }

    private static bool Matches(EditorState filter, TreeNode2 node, string path)
    {
        return filter.IsMatch(path, node.IsFolder, node.Size, node.LastModified);
    }
}
