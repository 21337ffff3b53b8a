// kx: the list of the Versions tab: object versions and delete markers grouped by key, filtered by group, optionally with a header row per key.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class kx : ScaledListView
{
    // The version rows of each key, newest first, in the order the keys were listed.
    private readonly List<List<ListViewItem>> groups = new List<List<ListViewItem>>();
    private readonly Dictionary<string, List<ListViewItem>> groupsByKey = new Dictionary<string, List<ListViewItem>>(StringComparer.Ordinal);
    private int loadedCount;
    private Font headerFont;

    /// <summary>Number of version rows loaded (shown or filtered out).</summary>
    public int if_
    {
        get { return this.loadedCount; }
    }

    /// <summary>The shown version rows (header rows left out).</summary>
    public IEnumerable<ListViewItem> ig_
    {
        get { return Items.Cast<ListViewItem>().Where(item => item.Tag is FeedEntry); }
    }

    /// <summary>The shown version rows, by key.</summary>
    public IEnumerable<ListViewItem[]> ih_
    {
        get
        {
            return this.groups
                .Select(group => group.Where(item => item.ListView == this).ToArray())
                .Where(group => group.Length > 0);
        }
    }

    /// <summary>The selected versions and delete markers; a selected header row stands for all versions of its key.</summary>
    public FeedEntry[] ij_
    {
        get
        {
            return SelectedItemArray
                .SelectMany(item => item.Tag is ListViewItem[] rows ? rows : new[] { item })
                .Select(item => item.Tag as FeedEntry)
                .Where(entry => entry != null)
                .Distinct()
                .ToArray();
        }
    }

    /// <summary>The selected versions, delete markers left out.</summary>
    public IEnumerable<FeedEntry> ik_
    {
        get { return ij_.Where(entry => !entry.IsDeleted); }
    }

    /// <summary>The selected versions as items (key and version id).</summary>
    public Cookie[] h
    {
        get { return ik_.Select(entry => new Cookie(entry)).ToArray(); }
    }

    /// <summary>The first selected version, or null.</summary>
    public Cookie g
    {
        get { return h.FirstOrDefault(); }
    }

    /// <summary>Prepares the list once it was placed on the tab.</summary>
    public void a()
    {
        Font oldFont = this.headerFont;
        this.headerFont = new Font(Font, FontStyle.Bold);
        foreach (ListViewItem item in Items)
        {
            if (item.Tag is ListViewItem[])
            {
                item.Font = this.headerFont;
            }
        }
        oldFont?.Dispose();
        ShowGroups = false;
    }

    /// <summary>Adds the versions of one key (merging with those already listed) up to room rows; returns the number added.</summary>
    public int b(List<FeedEntry> versions, int room)
    {
        if (versions == null || room <= 0)
        {
            return 0;
        }
        int added = 0;
        HashSet<List<ListViewItem>> touched = new HashSet<List<ListViewItem>>();
        foreach (FeedEntry entry in versions)
        {
            if (added >= room)
            {
                break;
            }
            List<ListViewItem> group;
            if (!this.groupsByKey.TryGetValue(entry.Identifier ?? string.Empty, out group))
            {
                group = new List<ListViewItem>();
                this.groupsByKey.Add(entry.Identifier ?? string.Empty, group);
                this.groups.Add(group);
            }
            group.Add(CreateRow(entry));
            touched.Add(group);
            added++;
        }
        foreach (List<ListViewItem> group in touched)
        {
            group.Sort((x, y) => ((FeedEntry)y.Tag).Modified.CompareTo(((FeedEntry)x.Tag).Modified));
        }
        this.loadedCount += added;
        return added;
    }

    /// <summary>Shows the keys whose versions pass the filter; grouped puts a header row before the versions of each key.</summary>
    public void c(bool grouped, Func<FeedEntry[], bool> filter)
    {
        BeginUpdate();
        try
        {
            Items.Clear();
            List<ListViewItem> rows = new List<ListViewItem>();
            foreach (List<ListViewItem> group in this.groups)
            {
                FeedEntry[] entries = group.Select(item => (FeedEntry)item.Tag).ToArray();
                if (entries.Length == 0 || (filter != null && !filter(entries)))
                {
                    continue;
                }
                if (grouped)
                {
                    rows.Add(CreateHeaderRow(entries[0].Identifier, group.ToArray()));
                }
                rows.AddRange(group);
            }
            Items.AddRange(rows.ToArray());
        }
        finally
        {
            EndUpdate();
        }
    }

    /// <summary>Removes all rows and versions.</summary>
    public void d()
    {
        Items.Clear();
        this.groups.Clear();
        this.groupsByKey.Clear();
        this.loadedCount = 0;
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        if (this.headerFont != null)
        {
            a();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.headerFont?.Dispose();
            this.headerFont = null;
        }
        base.Dispose(disposing);
    }

    // Columns: key, last modified, version id, storage class, size, latest, ETag.
    private static ListViewItem CreateRow(FeedEntry entry)
    {
        ListViewItem item = new ListViewItem(entry.Identifier)
        {
            Tag = entry,
            ImageIndex = IconCache.GetIconIndex(entry.Identifier),
            ToolTipText = entry.Identifier
        };
        item.SubItems.Add(entry.Modified.ToString("yyyy-MM-dd HH:mm:ss"));
        item.SubItems.Add(string.IsNullOrEmpty(entry.Title) ? "null" : entry.Title);
        item.SubItems.Add(entry.IsDeleted ? "Delete marker" : ChannelKindCatalog.Current[entry.Kind]);
        item.SubItems.Add(entry.IsDeleted ? string.Empty : ByteSizeFormatter.FormatBytes(entry.Size));
        item.SubItems.Add(entry.IsHidden ? "Latest" : string.Empty);
        item.SubItems.Add(entry.Url ?? string.Empty);
        if (entry.IsDeleted)
        {
            item.ForeColor = SystemColors.GrayText;
        }
        return item;
    }

    private ListViewItem CreateHeaderRow(string key, ListViewItem[] rows)
    {
        ListViewItem item = new ListViewItem(key)
        {
            Tag = rows,
            ImageIndex = IconCache.GetIconIndex(key),
            ToolTipText = key
        };
        if (this.headerFont != null)
        {
            item.Font = this.headerFont;
        }
        item.SubItems.Add(string.Empty);
        item.SubItems.Add(string.Format(rows.Length == 1 ? "{0} version" : "{0} versions", rows.Length));
        return item;
    }
}
