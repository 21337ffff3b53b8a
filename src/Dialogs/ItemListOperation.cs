// Lists the top level of a bucket for BrowserForm: its folders and its files, each with its kind (folder, or the storage class of a file).
using System;
using System.Collections.Generic;

internal sealed class ItemListOperation : BaseRequest
{
    /// <summary>The folders and files at the top of the bucket.</summary>
    public ProfileInfo[] Items { get; private set; } = new ProfileInfo[0];

    public ItemListOperation(string bucket)
    {
        Identifier = bucket;
    }

    protected override string BuildName()
    {
        return "Listing " + Identifier;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();
        List<ProfileInfo> items = new List<ProfileInfo>();
        PageWalker walker = new PageWalker(Identifier, string.Empty, Constant.S3_FOLDER_SEPARATOR) { session = session };
        walker.PageFetched = delegate (object sender, PairEventArgs e)
        {
            foreach (Cookie item in e.Second.Items)
            {
                items.Add(new ProfileInfo
                {
                    Source = item.Name,
                    Kind = item.IsFolder ? ResourceStrings.GetString(133457) : ChannelKindCatalog.Current[item.SameSite]
                });
            }
        };
        if (!WorkerPool.TryExecute(walker))
        {
            throw new Exception(walker.ErrorSummary);
        }
        Items = items.ToArray();
        LogAndSetInfo(string.Format("{0} item(s) in {1}", Items.Length, Identifier));
    }
}
