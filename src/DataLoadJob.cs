using System.Collections.Generic;
using System.IO;

internal sealed class DataLoadJob : BaseRequest
{
    public Catalog Data { get; private set; } = new Catalog();

    protected override string BuildName()
    {
        return ResourceStrings.GetString(155963);
    }

    public override void Execute()
    {
        if (base.IsReady)
            return;
        this.LogDisplay();
        Data = UseAggregate ? this.LoadAll() : this.LoadPages(null);
        if (base.IsReady)
            return;
        this.LogAndSetInfo(string.Format(ResourceStrings.GetString(155988), Data.Entries.Length));
    }

    private bool UseAggregate
    {
        get
        {
            ClientSession clientSession = this.session as ClientSession;
            if (clientSession != null && this.session.HasMultipleEntries && clientSession.Settings.CombineEntries)
                return this.session.Enabled;
            return false;
        }
    }

    private Catalog LoadAll()
    {
        List<CatalogEntry> entries = new List<CatalogEntry>();
        Scope header = new Scope();
        CompositeKey[] keys = this.session.Entries;
        for (int index = 0; index < keys.Length; index++)
        {
            CompositeKey key = keys[index];
            if (base.IsReady)
                return new Catalog();
            this.LogInfo(string.Concat(ResourceStrings.GetString(156026), key.Key, ResourceStrings.GetString(155811), key.Label, ResourceStrings.GetString(155808)));
            Catalog part = this.LoadPages(key.Label);
            entries.AddRange(part.Entries);
            header = part.Header;
        }
        return new Catalog { Header = header, Entries = entries.ToArray() };
    }

    private Catalog LoadPages(string label = null)
    {
        this.RemoveHeader(ResourceStrings.GetString(155671));
        this.RemoveHeader(ResourceStrings.GetString(155650));
        if (!(this.session is ClientSession))
            this.SetHeader(ResourceStrings.GetString(155650), ResourceStrings.GetString(155699));
        List<CatalogEntry> entries = new List<CatalogEntry>();
        HashSet<string> seenMarkers = new HashSet<string>(System.StringComparer.Ordinal);
        Scope header = new Scope();
        while (true)
        {
            if (base.IsReady)
                return new Catalog();
            Catalog page = Catalog.Parse(this.FetchWithKey(null, label));
            entries.AddRange(page.Entries);
            header = page.Header;
            if (string.IsNullOrEmpty(page.Description))
                break;
            if (!seenMarkers.Add(page.Description))
                throw new InvalidDataException(ResourceStrings.GetString(155735));
            this.SetHeader(ResourceStrings.GetString(155671), page.Description);
        }
        return new Catalog { Header = header, Entries = entries.ToArray() };
    }
}
