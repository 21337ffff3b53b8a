/*
 * Gathers every object under Path by requesting pages until one is not truncated or the task is
 * cancelled, then stores them as one array.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

sealed class ListFetchTask : ProcessTask
{
    public PageItem[] Items { get; private set; }

    protected override string InitStatus()
    {
        return "List objects: Name[" + Path;
    }

    public override void Do()
    {
        if (IsSkipped)
            return;

        Report();
        Report(ResourceStrings.GetString(136941), Path);
        var keys = new List<PageItem>();
        var batch = new PageBatch();

        do
        {
            // The continuation shown is the one carried over from the previous page.
            if (string.IsNullOrEmpty(batch.Continuation))
                Report(ResourceStrings.GetString(136948));
            else
                Report(ResourceStrings.GetString(136948), batch.Continuation);

            batch = PageBatch.Parse(Execute(-1, null));
            keys.AddRange(batch.Items);

            // Cancellation is checked only after a truncated page, and items gathered so far are
            // kept. For example, pages of 1000, 1000 and 200 items give Items.Length 2200.
            if (!batch.IsTruncated)
                break;
        } while (!Cancelled);

        Items = keys.ToArray();
        ReportResult(string.Format("List objects: Successfully found {0} objects in [{1}]", Items.Length, Path));
    }
}
