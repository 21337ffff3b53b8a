using System;
using System.Linq;

internal sealed class PageWalker : BaseRequest
{
    public EventHandler<PairEventArgs> PageFetched;
    private string nextToken;
    private string query;
    private string cursor;
    private bool isDone;

    /// <summary>
    /// Marker of the next page
    /// </summary>
    public string NextToken
    {
        get { return this.nextToken; }
        set { this.nextToken = value; }
    }

    /// <summary>
    /// Query sent with each page request
    /// </summary>
    public string Query
    {
        get { return this.query; }
        set { this.query = value; }
    }

    public string Cursor
    {
        get { return this.cursor; }
        private set { this.cursor = value; }
    }

    /// <summary>
    /// Number of items requested per page
    /// </summary>
    public int PageSize
    {
        set { this.pageSize = value > 0 ? value : 1000; }
    }

    /// <summary>
    /// Maximum number of pages to request
    /// </summary>
    public int MaxPages
    {
        set { this.maxPages = value > 0 ? value : int.MaxValue; }
    }

    public bool IsDone
    {
        get { return this.isDone; }
        private set { this.isDone = value; }
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(157646) + Identifier + ResourceStrings.GetString(157675) + this.Query;
    }

    private int pageSize = 1000;
    private int maxPages = int.MaxValue;

    public PageWalker(string identifier)
    {
        Identifier = identifier;
    }

    public PageWalker(string identifier, string query)
    {
        Identifier = identifier;
        this.Query = query;
    }

    public PageWalker(string identifier, string query, string cursor)
    {
        Identifier = identifier;
        this.Query = query;
        this.Cursor = cursor;
        if (!string.IsNullOrEmpty(this.Cursor))
        {
            this.Query = UrlHelper.EnsureTrailingSlash(this.Query);
        }
    }

    /// <summary>
    /// Execute Action
    /// </summary>
    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        int page = 0;
        PackageInfo info = new PackageInfo();
        do
        {
            this.LogAndSetInfo(string.Format(ResourceStrings.GetString(157673), Identifier, this.Query, ++page));
            this.SetHeader(ResourceStrings.GetString(153550), this.pageSize.ToString());
            this.SetHeader(ResourceStrings.GetString(157486), this.Query);
            if (string.IsNullOrEmpty(this.NextToken))
            {
                this.RemoveHeader(info.IsDeprecated ? ResourceStrings.GetString(153598) : ResourceStrings.GetString(153589));
            }
            else
            {
                this.SetHeader(info.IsDeprecated ? ResourceStrings.GetString(153598) : ResourceStrings.GetString(153589), this.NextToken);
            }
            if (!string.IsNullOrEmpty(this.Cursor))
            {
                this.SetHeader(ResourceStrings.GetString(153579), this.Cursor);
            }
            else
            {
                this.RemoveHeader(ResourceStrings.GetString(153579));
            }

            info = PackageInfo.Load(this.FetchWithKey(-1, null));

            this.NextToken = null;
            if (info.IsEnabled)
            {
                this.NextToken = info.Path;
                if (string.IsNullOrEmpty(this.NextToken) && info.Items.Any())
                {
                    this.NextToken = info.Items.Last().Name;
                }
            }
            this.IsDone = string.IsNullOrEmpty(this.NextToken);

            if (!IsTerminal)
            {
                EventHandler<PairEventArgs> handler = this.PageFetched;
                if (handler != null)
                {
                    handler(this, new PairEventArgs(this, info));
                }
            }

            if (!info.IsEnabled)
            {
                break;
            }
        }
        while (!IsTerminal && page < this.maxPages);
        this.LogAndSetInfo(ResourceStrings.GetString(153361) + Identifier + ResourceStrings.GetString(153406) + this.Query);
    }
}
