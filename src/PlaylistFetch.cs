/*
 * Request classes built on BaseRequest that fetch, send or delete playlist, status, detail and
 * entry-list data for one identifier, plus the table that maps status codes to labels. Each
 * constructor stores the identifier and resets the header with its own resource string. Execute
 * returns at once when IsReady is true; otherwise it logs, performs its call or calls through
 * FetchWithKey, FetchPut or SendDelete, and records an info message. Fetch results start as
 * default objects, so callers still read a value when PlaylistFetch or DetailFetch tolerate a web
 * error. The status requests also save the code in IntStore, keyed by session and identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

internal sealed class PlaylistFetch : BaseRequest
{
    public Playlist Playlist
    {
        get
        {
            return this.playlist;
        }

        private set
        {
            this.playlist = value;
        }
    }
    private Playlist playlist = new Playlist();

    public PlaylistFetch(string identifier)
    {
        this.Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(153616));
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(153847) + this.Identifier;
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        try
        {
            // After HandleWebException, the exception is rethrown unless statusText equals one
            // resource value. In that case Playlist keeps its empty default and the info message
            // below is still logged.
            this.Playlist = Playlist.Parse(this.FetchWithKey(null, null));
        }
        catch (System.Net.WebException ex)
        {
            this.HandleWebException(ex);

            if (ResourceStrings.GetString(153604) != this.statusText)
            {
                throw;
            }
        }

        this.LogAndSetInfo(ResourceStrings.GetString(153646) + this.Identifier);
    }
}

internal sealed class PlaylistPost : BaseRequest
{
    private readonly Playlist playlist;

    public PlaylistPost(string identifier, Playlist playlist)
    {
        this.Identifier = identifier;
        this.playlist = playlist;
        this.ResetHeader(ResourceStrings.GetString(155521));
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(153721) + this.Identifier;
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        // The supplied playlist's XML, with tags, origin and location, is sent as the request
        // body.
        this.FetchPut(this.playlist.ToXml(), null);

        this.LogAndSetInfo(ResourceStrings.GetString(148477) + this.Identifier);
    }
}

internal sealed class PlaylistRemove : BaseRequest
{
    public PlaylistRemove(string identifier)
    {
        this.Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(148333));
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(148273) + this.Identifier;
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        this.SendDelete(null);
        this.LogAndSetInfo(ResourceStrings.GetString(148011) + this.Identifier);
    }
}

/// <summary>
/// Maps codes 0, 1 and 2 to label strings. This file uses the indexer both ways: label text to code
/// in StatusResult.Parse, and code to label in ToXml and the log messages. Instance builds a new
/// map on every access.
/// </summary>
internal sealed class StatusLabels2 : CaseInsensitiveMap<int>
{
    public static StatusLabels2 Instance
    {
        get
        {
            return new StatusLabels2();
        }
    }

    private StatusLabels2()
        : base(new Dictionary<int, string>()
        {
            { 0, ResourceStrings.GetString(148079) },
            { 1, ResourceStrings.GetString(147897) },
            { 2, ResourceStrings.GetString(147887) }
        }, 2, null)
    {
    }
}

internal sealed class StatusResult
{
    public bool IsSuccess
    {
        get
        {
            // Only code 0 counts as success. A new StatusResult starts at 2, so it reports failure
            // until a code is set.
            return this.StatusCode == 0;
        }
    }

    public int StatusCode = 2;

    public StatusResult()
    {
    }

    public StatusResult(int statusCode)
    {
        this.StatusCode = statusCode;
    }

    public static StatusResult Parse(string xml)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(xml).Root;
        StatusResult result = new StatusResult();
        XmlElement node = root[ResourceStrings.GetString(147915)];
        // When the element is missing, null is passed to the map lookup, and the resulting code
        // depends on CaseInsensitiveMap.
        result.StatusCode = StatusLabels2.Instance[node == null ? null : node.InnerText];
        return result;
    }

    public string ToXml()
    {
        StringBuilder u = new StringBuilder();
        u.Append(ResourceStrings.GetString(147733));
        u.Append(ResourceStrings.GetString(139456) + StatusLabels2.Instance[this.StatusCode] + ResourceStrings.GetString(139511));
        u.Append(ResourceStrings.GetString(139517));
        return u.ToString();
    }
}

internal sealed class StatusFetch : BaseRequest
{
    public StatusResult Status
    {
        get
        {
            return this.status;
        }

        private set
        {
            this.status = value;
        }
    }
    private StatusResult status = new StatusResult();

    public StatusFetch(string identifier)
    {
        this.Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(139365));
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(139276) + this.Identifier;
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        this.Status = StatusResult.Parse(this.FetchWithKey(null, null));
        // The code is stored only after the fetch and parse finish, since nothing is caught here
        // and an exception skips the store.
        IntStore.Instance.Store(this.session, this.Identifier, this.Status.StatusCode);
        this.LogAndSetInfo(ResourceStrings.GetString(140838) + this.Identifier + ResourceStrings.GetString(136847) + StatusLabels2.Instance[this.Status.StatusCode] + ResourceStrings.GetString(136844));
    }
}

internal sealed class StatusUpdate : BaseRequest
{
    private readonly StatusResult status;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(136881) + this.Identifier + ResourceStrings.GetString(136704) + StatusLabels2.Instance[this.status.StatusCode] + ResourceStrings.GetString(136717);
    }

    public StatusUpdate(string identifier, int statusCode)
    {
        this.Identifier = identifier;
        this.status = new StatusResult(statusCode);
        this.ResetHeader(ResourceStrings.GetString(136715));
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        this.FetchPut(this.status.ToXml(), null);
        // IntStore is updated only after FetchPut returns without throwing, so a failed update
        // leaves the stored code unchanged.
        IntStore.Instance.Store(this.session, this.Identifier, this.status.StatusCode);
        this.LogAndSetInfo(ResourceStrings.GetString(136765) + this.Identifier + ResourceStrings.GetString(136822) + StatusLabels2.Instance[this.status.StatusCode] + ResourceStrings.GetString(136819));
    }
}

internal sealed class DetailFetch : BaseRequest
{
    public ConditionBase Details
    {
        get
        {
            return this.details;
        }

        private set
        {
            this.details = value;
        }
    }
    /// <summary>
    /// NullValue is the default so the final log line can call KindIndex and Describe even when a
    /// tolerated web error kept the fetch from setting Details.
    /// </summary>
    private ConditionBase details = new NullValue();

    protected override string BuildName()
    {
        return ResourceStrings.GetString(136806) + this.Identifier;
    }

    public DetailFetch(string identifier)
    {
        this.Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(136584));
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        try
        {
            this.Details = ValueSerializer.Deserialize(this.FetchWithKey(null, null));
        }
        catch (System.Net.WebException ex)
        {
            this.HandleWebException(ex);

            // Same rule as in PlaylistFetch: only the one statusText value is swallowed, and any
            // other web error propagates after HandleWebException has run.
            if (ResourceStrings.GetString(136641) != this.statusText)
            {
                throw;
            }
        }

        this.LogAndSetInfo(ResourceStrings.GetString(136466) + this.Identifier + ResourceStrings.GetString(136534) + StatusTexts.Instance.GetText(this.Details.KindIndex) + ResourceStrings.GetString(136537) + this.Details.Describe() + ResourceStrings.GetString(136525));
    }
}

internal sealed class DetailPost : BaseRequest
{
    private readonly ConditionBase details;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(148871) + this.Identifier;
    }

    public DetailPost(string identifier, ConditionBase details)
    {
        this.Identifier = identifier;
        this.details = details;
        this.ResetHeader(ResourceStrings.GetString(148771));
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        this.FetchPut(ValueSerializer.Serialize(this.details), null);
        this.LogAndSetInfo(ResourceStrings.GetString(148776) + this.Identifier + ResourceStrings.GetString(148845) + StatusTexts.Instance.GetText(this.details.KindIndex) + ResourceStrings.GetString(148624) + this.details.Describe() + ResourceStrings.GetString(148637));
    }
}

internal sealed class PlaylistShuffle : BaseRequest
{
    protected override string BuildName()
    {
        return ResourceStrings.GetString(148621) + this.Identifier;
    }

    public PlaylistShuffle(string identifier)
    {
        this.Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(148497));
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        // Sends a delete just as PlaylistRemove does, differing only in the header and name
        // strings.
        this.SendDelete(null);

        this.LogAndSetInfo(ResourceStrings.GetString(148569) + this.Identifier + ResourceStrings.GetString(150415));
    }
}

internal sealed class EntryListFetch : BaseRequest
{
    public ConfigItem[] Entries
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
    private ConfigItem[] entries = new ConfigItem[0];

    protected override string BuildName()
    {
        return ResourceStrings.GetString(148696) + this.Identifier;
    }

    public EntryListFetch(string identifier)
    {
        this.Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(149570));
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }

        this.LogDisplay();

        Profile page = new Profile();

        List<ConfigItem> collected = new List<ConfigItem>();

        // Each pass fetches one page and appends its entries. Whenever the current page has a
        // non-empty Description, it is sent as a header before the next fetch. The loop stops when
        // a page reports IsActive false or when IsTerminal becomes true, and the entries of that
        // last page are kept either way.
        do
        {
            if (!string.IsNullOrEmpty(page.Description))
            {
                this.SetHeader(ResourceStrings.GetString(149630), page.Description);
            }

            page = Profile.Parse(this.FetchWithKey(-1, null));
            collected.AddRange(page.Entries);

            if (!page.IsActive)
            {
                break;
            }
        }
        while (!this.IsTerminal);

        // Entries is replaced only after the loop completes. An exception during paging leaves the
        // empty default array.
        this.Entries = collected.ToArray();

        // The logged count covers every page collected, not just the last one.
        this.LogAndSetInfo(string.Format(ResourceStrings.GetString(149611), this.Entries.Count()) + ResourceStrings.GetString(151424) + this.Identifier);
    }
}
