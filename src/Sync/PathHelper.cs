// PathHelper: path helpers of the compare/sync tab's "Filter by" menus.
internal static class PathHelper
{
    /// <summary>A node's path as the filters see it.</summary>
    internal sealed class ResolvedPath
    {
        /// <summary>The name of the node (the part of its path after basePath's folders).</summary>
        public string FullPath;
    }

    /// <summary>The path of item below basePath (its name when the item lies in a subfolder, the filters match names).</summary>
    public static ResolvedPath Resolve(TreeNode2 item, string basePath)
    {
        string path = Normalize(item.FullPath);
        string root = string.IsNullOrEmpty(basePath) ? null : Normalize(basePath);
        if (root != null && path.StartsWith(root + "/", System.StringComparison.OrdinalIgnoreCase))
        {
            path = path.Substring(root.Length + 1);
        }
        int index = path.LastIndexOf('/');
        return new ResolvedPath { FullPath = index < 0 ? path : path.Substring(index + 1) };
    }

    /// <summary>The path with '/' between the names and no '/' at the end.</summary>
    public static string Normalize(string path)
    {
        return (path ?? string.Empty).Replace('\\', '/').TrimEnd('/');
    }
}
