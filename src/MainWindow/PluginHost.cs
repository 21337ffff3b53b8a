// PluginHost and PageLoader: change the storage class of, or apply a setting to, the selected objects or all objects below a folder.
using System;

internal static class PluginHost
{
    // All objects of the bucket/folder (Pro version: the caller checks the licence).
    public static void Start(string path, Category kind)
    {
        BatchWalker.Walk(path, null, item => new KeyedTransferJob(path, item, kind));
    }

    // The selected objects; a selected folder stands for all objects below it.
    public static void Run(string path, Cookie[] items, Category kind)
    {
        BatchWalker.Apply(path, items, item => new KeyedTransferJob(path, item, kind));
    }
}

internal static class PageLoader
{
    // setting: the setting to apply, or a NullValue to remove it.
    public static void Enqueue(string path, ConditionBase setting)
    {
        BatchWalker.Walk(path, null, item => new PackageTransferJob(path, item, setting));
    }

    public static void LoadPages(string path, Cookie[] items, ConditionBase setting)
    {
        BatchWalker.Apply(path, items, item => new PackageTransferJob(path, item, setting));
    }
}

// Queues one job per object: directly for objects, through a recursive listing for folders.
internal static class BatchWalker
{
    public static void Apply(string path, Cookie[] items, Func<Cookie, BaseRequest> createJob)
    {
        foreach (Cookie item in items ?? new Cookie[0])
        {
            if (item.IsFolder)
            {
                Walk(path, item.Name, createJob);
            }
            else
            {
                HookRegistry.HookFour.Dispatch(createJob(item));
            }
        }
    }

    // prefix: the folder below the bucket, or null for the whole bucket.
    public static void Walk(string path, string prefix, Func<Cookie, BaseRequest> createJob)
    {
        PageWalker walker = new PageWalker(path, prefix ?? string.Empty)
        {
            session = EntryStore.Current,
            PageFetched = (sender, args) =>
            {
                foreach (Cookie item in args.Second.Items)
                {
                    if (!item.IsFolder)
                    {
                        HookRegistry.HookFour.Dispatch(createJob(item));
                    }
                }
            }
        };
        walker.Completed = (sender, args) => ItemListController.Refresh();
        HookRegistry.HookFour.Dispatch(walker);
    }
}
