using System.Collections.Generic;

sealed class ItemListRequest : ServiceRequest
{
    public ItemRecord[] Items
    {
        get { return this.items; }
        private set { this.items = value; }
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(146159);
    }

    public ItemListRequest() : base(ResourceStrings.GetString(145921))
    {
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;

        LogDisplay();

        List<ItemRecord> bucketsList = new List<ItemRecord>();
        ItemPage container = new ItemPage();

        do
        {
            if (!string.IsNullOrEmpty(container.ContinuationToken))
                SetHeader(ResourceStrings.GetString(146004), container.ContinuationToken);
            else
                RemoveHeader(ResourceStrings.GetString(146004));

            container = ItemPage.Parse(FetchWithKey(-1, null));

            bucketsList.AddRange(container.Items);

            if (!container.HasMore)
                break;
        } while (!this.IsTerminal);

        this.Items = bucketsList.ToArray();

        this.LogAndSetInfo(string.Format(ResourceStrings.GetString(146013), this.Items.Length));
    }

    private ItemRecord[] items = new ItemRecord[0];
}
