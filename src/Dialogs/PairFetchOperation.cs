// Lists for BrowserForm the keys of the objects under one entry of a bucket: a folder's files at any depth, or the file itself.
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PairFetchOperation : BaseRequest
{
    private readonly string entry;

    /// <summary>The keys found, in listing order.</summary>
    public string[] Keys { get; private set; } = new string[0];

    public PairFetchOperation(string bucket, string entry)
    {
        Identifier = bucket;
        this.entry = entry ?? string.Empty;
    }

    protected override string BuildName()
    {
        return "Listing " + Identifier + ResourceStrings.GetString(157675) + entry;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();
        List<string> keys = new List<string>();
        PageWalker walker = new PageWalker(Identifier, entry) { session = session };
        walker.PageFetched = delegate (object sender, PairEventArgs e)
        {
            keys.AddRange(e.Second.Items.Where(item => !item.IsFolder || item.Name != entry).Select(item => item.Name));
        };
        if (!WorkerPool.TryExecute(walker))
        {
            throw new Exception(walker.ErrorSummary);
        }
        Keys = keys.ToArray();
        LogAndSetInfo(string.Format("{0} object(s) under {1}", Keys.Length, Identifier + ResourceStrings.GetString(157675) + entry));
    }
}
