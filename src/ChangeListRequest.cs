using System.Collections.Generic;

sealed class ChangeListRequest : ServiceRequest
{
    private readonly string bucketName;
    public ChangeEntry[] Entries
    {
        get
        {
            return this.entries;
        }
        private set
        {
            this.entries = value;
        }
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(140503) + this.bucketName;
    }

    private ChangeEntry[] entries = new ChangeEntry[0];

    public ChangeListRequest(string bucketName) : base(ResourceStrings.GetString(140364))
    {
        this.bucketName = bucketName;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;

        LogDisplay();

        this.SetHeader(ResourceStrings.GetString(140388), this.bucketName);

        List<ChangeEntry> bucketsList = new List<ChangeEntry>();
        ChangeSet container = new ChangeSet();

        do
        {
            if (!string.IsNullOrEmpty(container.NextCursor))
                this.SetHeader(ResourceStrings.GetString(140395), container.NextCursor);
            else
                this.RemoveHeader(ResourceStrings.GetString(140395));

            container = ChangeSet.Parse(this.FetchWithKey(-1, null));

            bucketsList.AddRange(container.Entries);

            if (!container.HasMore)
                break;
        } while (!this.IsTerminal);

        this.Entries = bucketsList.ToArray();

        this.LogAndSetInfo(string.Format(ResourceStrings.GetString(142263), this.Entries.Length, this.bucketName));
    }
}
