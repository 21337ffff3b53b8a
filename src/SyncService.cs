/*
 * Starts sync work by dispatching tasks through HookRegistry.HookFour, with a reference counter
 * tracking them. Folders are walked page by page. Each page, and each group of direct files, goes
 * through ProcessBatch, which splits items between one StringCatalog and individual ItemTasks. A
 * failed SyncTask is followed by an ItemsTask reusing its identifier, session and counter.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

internal static class SyncService
{
    public static void StartSync(string path, Cookie[] items, PersistentRefCounter counter = null, bool enabled = false, bool quiet = false)
    {
        // Without a counter from the caller, a new one refreshes the item list and Refresher when
        // released.
        PersistentRefCounter settings = counter;
        if (settings == null)
        {
            settings = new PersistentRefCounter();
            settings.Released = delegate (object s, EntryEventArgs r)
            {
                ItemListController.Refresh();
                Refresher.Refresh();
            };
        }

        foreach (Cookie i in from j in items where j.IsFolder select j)
        {
            HookRegistry.HookFour.Dispatch(new PageWalker(path, i.Name) { PageFetched = delegate (object n, PairEventArgs o) { SyncService.ProcessBatch(path, o.Second.Items, o.First.session, settings, enabled, quiet); }, Completed = delegate (object p, EventArgs q) { ItemListController.Refresh(); } });
        }

        // Files go in groups of 1000 with EntryStore.Current as session, whereas walked pages use
        // the session from their event args.
        foreach (var l in CommonExtensions.Batch(from m in items where m.IsFolder == false select m, 1000))
        {
            ProcessBatch(path, l.ToArray(), EntryStore.Current, settings, enabled, quiet);
        }

        ItemListController.Refresh();
    }

    private static void ProcessBatch(string path, Cookie[] items, ConfigItem3 config, RefCounter counter, bool enabled, bool quiet)
    {
        Cookie[] batched, single;

        SplitItems(items, out batched, out single);

        // The counter is raised for every task before any is dispatched: one per single item plus
        // one for the whole batch. For example, five items, two of whose names fail the check,
        // give 3 batched and 2 single, so RetainBy(3).
        counter.RetainBy(single.Count() + (batched.Any() ? 1 : 0));

        HookRegistry.HookFour.DispatchRange(single.Select(new Func<Cookie, ItemTask>(delegate (Cookie h)
        {
            ItemTask j;

            j = new ItemTask(path, h) { session = config, Connection = counter, Enabled = enabled, Quiet = quiet };
            j.Completed = OnItemCompleted;
            return j;
        })).ToArray(), true);

        StringCatalog k;

        if (batched.Any())
        {
            k = new StringCatalog(path, batched) { session = config, Connection = counter, Enabled = enabled, Quiet = quiet };
            k.Completed = OnItemCompleted;
            HookRegistry.HookFour.Dispatch(k);
        }
    }

    private static void SplitItems(Cookie[] items, out Cookie[] batched, out Cookie[] single)
    {
        batched = new Cookie[0];
        single = items;

        // A lone item, or a store whose isNullable is false, skips batching, and all items go to
        // single.
        if (1 == items.Length || !EntryStore.Current.isNullable)
        {
            return;
        }

        // Items whose names pass ContainsInvalidChars as false share one StringCatalog; the rest
        // become one ItemTask each.
        batched = items.Where(new Func<Cookie, bool>(delegate (Cookie h)
        {
            return !XmlStringExtensions.ContainsInvalidChars(h.Name);
        })).ToArray();

        single = items.Where(new Func<Cookie, bool>(delegate (Cookie h)
        {
            return XmlStringExtensions.ContainsInvalidChars(h.Name);
        })).ToArray();
    }

    private static void OnItemCompleted(object sender, EventArgs e)
    {
        if (((BaseRequest)sender).IsFailed)
        {
            Refresher.b((BaseRequest)sender);
        }
    }

    public static bool TryBeginTransfer(NameValueEntry entry, CacheStore store, PersistentRefCounter counter = null)
    {
        if (entry == null || entry.HasNoName)
        {
            Logger.LogWarning(ResourceStrings.GetString(182886));
            return false;
        }

        // The store delegate is called with a null sender. A false result aborts before any
        // counter change or dispatch.
        if (!store(null, new ItemEventArgs() { Item = entry }))
        {
            return false;
        }

        PersistentRefCounter refCounter = counter;
        if (refCounter == null)
        {
            refCounter = new PersistentRefCounter();
            refCounter.Released = delegate (object s, EntryEventArgs r)
            {
                Refresher.RequestRefresh(true);
                ItemListController.Refresh();
            };
        }

        refCounter.Retain();
        HookRegistry.HookFour.DispatchWithCallback(new SyncTask(entry) { Connection = refCounter }, OnTransferEnded);
        ItemListController.Refresh();
        return true;
    }

    public static void OnTransferEnded(object c, EventArgs d)
    {
        BaseRequest a = c as BaseRequest;

        if ((a == null))
        {
            return;
        }

        // Only a failed SyncTask continues; successes, other request types and senders that are
        // not a BaseRequest are ignored.
        if (!a.IsFailed)
        {
            return;
        }

        if (!(a is SyncTask))
        {
            return;
        }

        a.Pause();

        var e = a.Connection;

        if ((e != null))
        {
            // Retains again because the ItemsTask dispatched next shares this Connection counter.
            e.Retain();
        }

        HookRegistry.HookFour.Dispatch(new ItemsTask(a.Identifier) { session = a.session, Connection = a.Connection });
        ItemListController.Refresh();
    }
}
