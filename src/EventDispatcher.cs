/*
 * Turns selected items into queued transfer jobs, walking folders page by page and making one job
 * per file. Each public entry point builds one RuleChecker, and ProcessItem retains it once per
 * job. Its Released handler refreshes the item list and Refresher, then raises ChangedHandler.
 * Files found in walked pages go through the same ProcessItem path, so they share the checker of
 * the call that started the walk.
 */
using System;
using System.Windows.Forms;

static class EventDispatcher
{
    /// <summary>
    /// This handler is raised with a fresh object as sender, so subscribers cannot use the sender.
    /// </summary>
    public static EventHandler ChangedHandler;

    static RuleChecker CreateChecker()
    {
        var info = new RuleChecker() { Persistent = true };

        var eh = new EventHandler<EntryEventArgs>(delegate (object o, EntryEventArgs e)
        {
            ItemListController.Refresh(); Refresher.Refresh();

            // Copying to a local first keeps an unsubscribe between the check and the call from
            // invoking null.
            EventHandler handler = ChangedHandler;
            if (handler != null)
            {
                handler(new object(), EventArgs.Empty);
            }
        });
        info.Released = eh;

        return info;
    }

    public static void DispatchItems(Cookie[] items, PathMapping mapping, ConfigItem3 config = null)
    {
        var info = CreateChecker();

        for (int d = 0; d < items.Length; d++)
        {
            Cookie item = items[d];
            if (item.IsFolder)
            {
                QueueWalk(item.Name, info, mapping, config);
            }
            else
            {
                ProcessItem(item, mapping, config, info);
            }
        }

        ItemListController.Refresh();
    }

    public static void QueueRequest(string name, NameValueEntry target, bool recursive)
    {
        QueueWalk(null, CreateChecker(), new PathMapping(name, null, target.Key, target.Value, recursive));
    }

    public static void DispatchItemPairs(Cookie[] items, NameValueEntry source, NameValueEntry target, bool recursive)
    {
        var f = CreateChecker();

        for (int e = 0; e < items.Length; e++)
        {
            Cookie item = items[e];
            if (item.IsFolder)
            {
                // Appends item.WithoutPrefix(source.Value) to target.Value so that the folder
                // keeps its relative place under the target.
                QueueWalk(item.Name, f, new PathMapping(source.Key, item.Name, target.Key, target.Value + item.WithoutPrefix(source.Value), recursive));
            }
            else
            {
                ProcessItem(item, new PathMapping(source.Key, source.Value, target.Key, target.Value, recursive), null, f);
            }
        }
    }

    public static void DispatchItem(string name, Cookie item, string newKey)
    {
        var info = CreateChecker();
        // Source and target keys are both name, and recursive is true, so ProcessItem builds a
        // VerifiedTransferJob.
        var i = new PathMapping(name, item.Name, name, newKey, true);

        if (item.IsFolder)
        {
            QueueWalk(item.Name, info, i);
        }
        else
        {
            ProcessItem(item, i, null, info);
        }

        ItemListController.Refresh();
    }

    static void QueueWalk(string name, RefCounter counter, PathMapping mapping, ConfigItem3 config = null)
    {
        // The mapping, session and counter ride on the walker, and the page handler reads them
        // back from the sender, so each fetched item uses that walk's settings.
        var pw = new PageWalker(mapping.OriginalName, name) { session = config, Tag = mapping, Connection = counter };
        pw.PageFetched = delegate (object o, PairEventArgs e)
        {
            BaseRequest owner = (BaseRequest)o;
            CommonExtensions.ForEach(e.Second.Items, new Action<Cookie>(delegate (Cookie af)
            {
                ProcessItem(af, (PathMapping)owner.Tag, owner.session, (RuleChecker)owner.Connection);
            }));
        };

        pw.Completed = delegate (object o, EventArgs e)
        {
            ItemListController.Refresh();
        };

        HookRegistry.HookFour.Dispatch(pw);
    }

    public static void ProcessItem(Cookie item, PathMapping mapping, ConfigItem3 config = null, RuleChecker checker = null)
    {
        // Returning before Retain means an unchanged mapping adds nothing to the checker's count.
        if (mapping.IsUnchanged)
        {
            return;
        }

        if ((checker != null))
        {
            checker.Retain();
        }

        TransferJob job;
        // false gives a PlainTransferJob and true a VerifiedTransferJob, with the same arguments.
        if ((mapping.IsRecursive == false))
        {
            job = new PlainTransferJob(mapping.OriginalName, item, mapping.OldKey, mapping.ResolvePath(item)) { session = config, Connection = checker };
        }
        else
        {
            job = new VerifiedTransferJob(mapping.OriginalName, item, mapping.OldKey, mapping.ResolvePath(item)) { session = config, Connection = checker };
        }

        TransferJob g = job;

        // Failed jobs are handed to Refresher.b; successful ones need nothing here.
        g.Completed = delegate (object h, EventArgs i)
        {
            if (((BaseRequest)h).IsFailed)
            {
                Refresher.b((BaseRequest)h);
            }
        };
        HookRegistry.HookFour.Dispatch(g);
    }
}
