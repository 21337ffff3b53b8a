using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class ChannelKindCatalog : CaseInsensitiveMap<Category>
{
    public static readonly CaseInsensitiveMap<Category> Serializer = new ChannelKindSerializer();

    private static readonly Category[] _knownKinds = new Category[] { Category.Compact, Category.Narrow, Category.Slow };

    private static readonly Dictionary<string, ChannelKindCatalog> _catalogs = new Dictionary<string, ChannelKindCatalog>
    {
        { string.Empty, new ChannelKindCatalog(null) }
    };

    private readonly ConfigItem3 _entry;

    public static string ToSerialized(Category kind)
    {
        if (kind == Category.None || kind == Category.Loose || kind == Category.Relaxed)
            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(193103), ResourceStrings.GetString(193136));
        return Serializer[kind];
    }

    public static Category ParseKind(string text)
    {
        if (text == ResourceStrings.GetString(192941))
            return Category.Extended;
        if (text == ResourceStrings.GetString(193017))
            return Category.Loose;
        if (text == ResourceStrings.GetString(192772))
            return Category.Relaxed;
        return Serializer[text];
    }

    public static ChannelKindCatalog Current
    {
        get
        {
            lock (_catalogs)
            {
                if (!EntryStore.HasCurrent)
                    return _catalogs[string.Empty];

                ChannelKindCatalog catalog;
                if (!_catalogs.TryGetValue(EntryStore.Current.Title, out catalog) || !object.ReferenceEquals(catalog._entry, EntryStore.Current))
                    _catalogs[EntryStore.Current.Title] = new ChannelKindCatalog(EntryStore.Current);
                return _catalogs[EntryStore.Current.Title];
            }
        }
    }

    private Category[] GetAllKinds()
    {
        List<Category> kinds = new List<Category>
        {
            Category.Default, Category.Alternate, Category.Standard, Category.Compact,
            Category.Wide, Category.Narrow, Category.Strict
        };
        if (!(_entry is StandardRateSchedule))
            kinds.Add(Category.Extended);
        return kinds.ToArray();
    }

    private Category[] GetSelectableKinds()
    {
        List<Category> kinds = new List<Category>
        {
            Category.Alternate, Category.Standard, Category.Compact,
            Category.Wide, Category.Narrow, Category.Strict
        };
        if (!(_entry is StandardRateSchedule))
            kinds.Add(Category.Extended);
        return kinds.ToArray();
    }

    public override string GetValue(Category kind)
    {
        if (kind.Index < 0)
            return kind.Text;
        if (Category.Extended != kind)
            return base.GetValue(kind);
        if (!(_entry is StandardRateSchedule))
            return base.GetValue(kind);
        return base.GetValue(kind) + ResourceStrings.GetString(192725);
    }

    public override Category GetKey(string text)
    {
        return Values.Contains(text, StringComparer.OrdinalIgnoreCase) ? base.GetKey(text) : ParseKind(text);
    }

    public static bool IsKnown(Category kind)
    {
        return _knownKinds.Contains(kind);
    }

    private Category[] FilterForSession(Category[] kinds)
    {
        ClientSession session = _entry as ClientSession;
        if (session == null)
            return kinds;
        return session.FilterKinds(kinds);
    }

    public Category[] VisibleKinds
    {
        get { return FilterForSession(GetSelectableKinds()); }
    }

    public Category[] AllowedKinds
    {
        get { return FilterForSession(GetAllKinds()); }
    }

    public string[] AllowedNames
    {
        get { return AllowedKinds.Select(kind => Current[kind]).ToArray(); }
    }

    private partial class ChannelKindSerializer : CaseInsensitiveMap<Category>
    {
        public override string GetValue(Category kind)
        {
            return kind.Text;
        }

        public override Category GetKey(string text)
        {
            return Category.Parse(text);
        }
    }
}
