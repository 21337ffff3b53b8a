// TreeNode2: a file or folder of one side of the compare/sync tab (local folder or S3 prefix), or a group of such nodes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal class TreeNode2
{
    /// <summary>The storage class or kind of the node, as shown in the grid.</summary>
    internal sealed class NodeDetails
    {
        public string DisplayName = string.Empty;
    }

    private readonly object syncRoot = new object();
    private readonly List<TreeNode2> children = new List<TreeNode2>();
    private int version;

    /// <summary>Full path of the node: a local path, or bucket/key of an S3 object (without the s3: prefix).</summary>
    public string FullPath;

    /// <summary>Path of the node relative to the root of its side, with '/' between the names; pairs the nodes of both sides.</summary>
    public string Key = string.Empty;

    /// <summary>Last name of the path.</summary>
    public string Name = string.Empty;

    /// <summary>Where the node lives: "\" for the local file system, "exact" for S3 (case-sensitive names), or a group title.</summary>
    public string o;

    /// <summary>Comparison result of the node.</summary>
    public NodeKind Kind;

    /// <summary>The node of the other side with the same Key (or a stand-in for it).</summary>
    public TreeNode2 Counterpart;

    /// <summary>The folder that holds the node in its own tree.</summary>
    public TreeNode2 Parent;

    /// <summary>File attributes; Directory for folders and groups.</summary>
    public FileAttributes hvn = FileAttributes.Normal;

    public long Size;

    public DateTime LastModified = DateTime.MinValue;

    /// <summary>ETag of an S3 object (MD5 of a single-part upload).</summary>
    public string ETag;

    public NodeDetails Details = new NodeDetails();

    /// <summary>A message about the node (an error of the comparison or of the sync).</summary>
    public string Note;

    /// <summary>The node was left out by the filters of the tab.</summary>
    public bool ag;

    public TreeNode2(string path, string origin)
    {
        path = path ?? string.Empty;
        if (path.Length > 1 && !path.EndsWith(":\\", StringComparison.Ordinal))
        {
            path = path.TrimEnd('/', '\\');
        }
        this.FullPath = path;
        this.o = origin;
        this.Name = GetLastName(this.FullPath);
    }

    /// <summary>A stand-in for the node on the other side: same name, key, size and date, no children.</summary>
    public TreeNode2(TreeNode2 source)
    {
        this.FullPath = source.FullPath;
        this.Key = source.Key;
        this.Name = source.Name;
        this.o = source.o;
        this.hvn = source.hvn;
        this.Size = source.Size;
        this.LastModified = source.LastModified;
        this.ETag = source.ETag;
        this.Details = source.Details;
        this.Counterpart = source;
    }

    /// <summary>The node is a local file or folder (names compare without case).</summary>
    public bool IsLocal
    {
        get { return o == ResourceStrings.GetString(167297); }
    }

    /// <summary>The separator of the node's paths: the system's for local nodes, '/' for S3.</summary>
    public char Separator
    {
        get { return IsLocal ? Path.DirectorySeparatorChar : '/'; }
    }

    public bool IsFolder
    {
        get { return (hvn & FileAttributes.Directory) != 0; }
    }

    public TreeNode2[] Children
    {
        get
        {
            lock (syncRoot)
            {
                return children.ToArray();
            }
        }
    }

    /// <summary>Counts the changes of the children (shown groups are rebuilt only when it changed).</summary>
    public int Version
    {
        get { return version; }
    }

    /// <summary>The node holds at least one child.</summary>
    public bool aj
    {
        get
        {
            lock (syncRoot)
            {
                return children.Count > 0;
            }
        }
    }

    /// <summary>Only in the target tree (or below such a folder): deleted from the target by the sync.</summary>
    public bool IsMarked
    {
        get { return Kind == NodeKind.Target || Kind == NodeKind.c; }
    }

    /// <summary>Only in the source tree.</summary>
    public bool IsAdded
    {
        get { return Kind == NodeKind.Source; }
    }

    /// <summary>In both trees, with a different size or date.</summary>
    public bool IsChanged
    {
        get { return Kind == NodeKind.e; }
    }

    /// <summary>The node could not be read or copied.</summary>
    public bool IsOrphaned
    {
        get { return Kind == NodeKind.d; }
    }

    /// <summary>The comparison listed the node as a difference.</summary>
    public bool IsTracked
    {
        get { return Kind != NodeKind.None; }
    }

    public bool HasChangedDescendants
    {
        get { return Children.Any(child => child.IsAdded || child.IsChanged || child.HasChangedDescendants); }
    }

    /// <summary>The node is listed as a problem (its paths are not below the compared roots).</summary>
    public bool HasFlag
    {
        get { return Kind == NodeKind.d; }
    }

    /// <summary>The node is from the target tree (only there).</summary>
    public bool HasType
    {
        get { return IsMarked; }
    }

    public bool IsExcluded
    {
        get { return ag; }
    }

    /// <summary>The node is still in its tree (roots and groups always are).</summary>
    public bool Exists
    {
        get { return Parent == null || Parent.Children.Contains(this); }
    }

    /// <summary>The root path of the node's tree.</summary>
    public string BasePath
    {
        get
        {
            TreeNode2 root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            return root.FullPath;
        }
    }

    /// <summary>Adds a node to the children (once); the node keeps its own parent, so groups can list nodes of the trees.</summary>
    public void AddChild(TreeNode2 child)
    {
        if (child == null)
        {
            return;
        }
        lock (syncRoot)
        {
            if (!children.Contains(child))
            {
                children.Add(child);
                version++;
            }
        }
    }

    /// <summary>Creates a child named name below this folder.</summary>
    public TreeNode2 CreateChild(string name, bool folder)
    {
        TreeNode2 child = NewNode(UrlHelper.EnsureSuffix(FullPath, Separator.ToString()) + name);
        child.Name = name;
        child.Key = string.IsNullOrEmpty(Key) ? name : Key + "/" + name;
        child.Parent = this;
        child.hvn = folder ? FileAttributes.Directory : FileAttributes.Normal;
        lock (syncRoot)
        {
            children.Add(child);
            version++;
        }
        return child;
    }

    /// <summary>A node of the same side as this one.</summary>
    protected virtual TreeNode2 NewNode(string path)
    {
        return new TreeNode2(path, o);
    }

    /// <summary>Removes the given children.</summary>
    public void c(IEnumerable<TreeNode2> nodes)
    {
        HashSet<TreeNode2> set = new HashSet<TreeNode2>(nodes);
        lock (syncRoot)
        {
            if (children.RemoveAll(set.Contains) > 0)
            {
                version++;
            }
        }
    }

    /// <summary>Removes all children and the comparison result.</summary>
    public void h()
    {
        lock (syncRoot)
        {
            children.Clear();
            version++;
        }
        Kind = NodeKind.None;
        Counterpart = null;
    }

    /// <summary>All descendants, depth first.</summary>
    public IEnumerable<TreeNode2> Descendants()
    {
        foreach (TreeNode2 child in Children)
        {
            yield return child;
            foreach (TreeNode2 descendant in child.Descendants())
            {
                yield return descendant;
            }
        }
    }

    private static string GetLastName(string path)
    {
        string trimmed = path.TrimEnd('/', '\\');
        int index = trimmed.LastIndexOfAny(new char[] { '/', '\\' });
        return index < 0 ? trimmed : trimmed.Substring(index + 1);
    }
}

/// <summary>A node of an S3 prefix (bucket/key); names compare with case.</summary>
internal sealed class DirectoryNode : TreeNode2
{
    public DirectoryNode(string path) : base(path, ResourceStrings.GetString(64977))
    {
    }

    protected override TreeNode2 NewNode(string path)
    {
        return new DirectoryNode(path);
    }
}

/// <summary>A node found or changed while comparing or syncing.</summary>
internal sealed class NodeEventArgs : EventArgs
{
    /// <summary>The node.</summary>
    public readonly TreeNode2 a;

    public NodeEventArgs(TreeNode2 node)
    {
        this.a = node;
    }
}

/// <summary>Names of the node kinds for the log.</summary>
internal static class KindNames2
{
    public static readonly Dictionary<NodeKind, string> Names = Enum.GetValues(typeof(NodeKind)).Cast<NodeKind>().ToDictionary(kind => kind, kind => kind == NodeKind.Source ? "Only in source" : kind == NodeKind.Target ? "Only in target" : kind == NodeKind.c ? "Only in target" : kind == NodeKind.e ? "Changed" : kind == NodeKind.d ? "Failed" : kind.ToString());
}
