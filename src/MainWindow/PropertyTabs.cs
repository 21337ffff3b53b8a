// The main window's tabs on the selected bucket/object: properties, permissions (ACL), HTTP headers and tags, each a name/value list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal abstract class PropertyListTab : ToolStripTabPage
{
    protected ScaledListView listView;
    private BaseRequest pending;

    protected PropertyListTab(TabControl tabControl, string text)
        : base(tabControl, text)
    {
    }

    // The request that reads the bucket's (item == null) or the object's values.
    protected abstract BaseRequest CreateRequest(string path, Cookie item);

    // The rows to show once the request finished.
    protected abstract IEnumerable<KeyValuePair<string, string>> ReadRows(BaseRequest request);

    protected override void InitializeContent()
    {
        this.listView = new ScaledListView
        {
            Dock = DockStyle.Fill,
            View = View.Details,
            FullRowSelect = true,
            HideSelection = false,
            ColumnHeaders = new ColumnHeader[]
            {
                new ColumnHeader { Text = ResourceStrings.GetString(41558), Width = 220 },
                new ColumnHeader { Text = ResourceStrings.GetString(77716), Width = 420 }
            }
        };
        this.Controls.Add(this.listView);
    }

    protected override void ConfigureControls()
    {
    }

    protected override void ClearContent()
    {
        if (this.listView != null)
        {
            this.listView.Items.Clear();
        }
    }

    protected override void SetEnabledState(bool enabled)
    {
        this.listView.Enabled = enabled;
    }

    protected override void LoadContent(string path)
    {
        this.Load(path, null);
    }

    protected override void LoadItem(string path, Cookie item)
    {
        this.Load(path, item);
    }

    protected void ShowRows(IEnumerable<KeyValuePair<string, string>> rows)
    {
        this.listView.BeginUpdate();
        try
        {
            this.listView.Items.Clear();
            foreach (KeyValuePair<string, string> row in rows)
            {
                this.listView.Items.Add(new ListViewItem(new[] { row.Key, row.Value ?? string.Empty }));
            }
        }
        finally
        {
            this.listView.EndUpdate();
        }
    }

    private void Load(string path, Cookie item)
    {
        BaseRequest request = this.CreateRequest(path, item);
        this.pending = request;
        if (request == null)
        {
            return;
        }
        request.session = EntryStore.Current;
        this.Loader.DispatchWithCallback(request, new EventHandler(this.OnLoaded));
    }

    private void OnLoaded(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnLoaded(sender, e)));
            return;
        }
        BaseRequest request = (BaseRequest)sender;
        if ((object)request != (object)this.pending)
        {
            return;
        }
        this.pending = null;
        if (request.IsFailed)
        {
            this.ShowRows(new[] { new KeyValuePair<string, string>(request.DisplayName, request.ErrorSummary) });
            return;
        }
        this.ShowRows(this.ReadRows(request));
    }
}

// Properties of the selected object (from the listing and a HEAD request) or of the open folder.
internal sealed class TransferMonitorTab : PropertyListTab
{
    public TransferMonitorTab(TabControl tabControl)
        : base(tabControl, ResourceStrings.GetString(92626).Replace("&", string.Empty))
    {
    }

    protected override BaseRequest CreateRequest(string path, Cookie item)
    {
        if (item == null || item.IsFolder)
        {
            this.ShowRows(new[]
            {
                new KeyValuePair<string, string>(ResourceStrings.GetString(41558), item == null ? path : UrlHelper.EnsureTrailingSlash(path) + item.Name)
            });
            return null;
        }
        return new RetryingFetch(path, item);
    }

    protected override IEnumerable<KeyValuePair<string, string>> ReadRows(BaseRequest request)
    {
        RetryingFetch fetch = (RetryingFetch)request;
        Cookie item = this.SelectedItem;
        List<KeyValuePair<string, string>> rows = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>(ResourceStrings.GetString(41558), UrlHelper.EnsureTrailingSlash(SessionState.Path) + item.Name),
            new KeyValuePair<string, string>(ResourceStrings.GetString(39246), ByteSizeFormatter.FormatBytesWithCount(item.Size)),
            new KeyValuePair<string, string>(ResourceStrings.GetString(46489), item.SameSite.Text),
            new KeyValuePair<string, string>(ResourceStrings.GetString(146646), fetch.Response.ETag),
            new KeyValuePair<string, string>(ResourceStrings.GetString(146680), fetch.Response.ContentType),
            new KeyValuePair<string, string>(ResourceStrings.GetString(146718), fetch.Response.LastModified == DateTime.MinValue ? string.Empty : fetch.Response.LastModified.ToString())
        };
        return rows;
    }
}

// Access control list of the selected bucket or object.
internal sealed class ListTabPage : PropertyListTab
{
    public ListTabPage(TabControl tabControl)
        : base(tabControl, ResourceStrings.GetString(189855))
    {
    }

    protected override BaseRequest CreateRequest(string path, Cookie item)
    {
        return item == null ? new DetailsLoader(path) : new DetailsLoader(path, item);
    }

    protected override IEnumerable<KeyValuePair<string, string>> ReadRows(BaseRequest request)
    {
        RuleSet4 acl = ((DetailsLoader)request).Result;
        return (acl == null ? new Rule2[0] : acl.Rules).Select(rule => new KeyValuePair<string, string>(
            rule.Scope.Level == 2 ? ResourceStrings.GetString(160405).TrimEnd(' ', ':') : rule.Scope.Level == 1 ? ResourceStrings.GetString(161200).TrimEnd(' ', ':') : rule.Scope.Name,
            RuleKindNames.Instance[rule.Kind]));
    }
}

// HTTP headers of the selected object (the first of several). Add..., Edit... and Delete below the list set a header on, or
// take it off, every selected object: CredentialsDialog, then a ManifestTransferJob that keeps each object's other headers and body.
internal sealed class FilesPage : PropertyListTab
{
    public FilesPage(TabControl tabControl)
        : base(tabControl, ResourceStrings.GetString(190059))
    {
    }

    protected override bool HasChildItems => false;

    protected override void ConfigureControls()
    {
        this.Controls.Add(this.toolStrip = new DpiAwareToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden });
        this.toolStrip.Items.AddRange(new ToolStripItem[]
        {
            new ToolStripButton(ResourceStrings.GetString(21202), null, (sender, e) => this.EditHeader(true)),
            new ToolStripButton(ResourceStrings.GetString(21187), null, (sender, e) => this.EditHeader(false)),
            new ToolStripButton(ResourceStrings.GetString(21246), null, (sender, e) => this.Save(this.SelectedHeader, null))
        });
    }

    private RequestHeader SelectedHeader => this.listView.SelectedItems.Cast<ListViewItem>().Select(row => new RequestHeader(row.Text, row.SubItems[1].Text)).FirstOrDefault();

    private void EditHeader(bool add)
    {
        RequestHeader old = add ? null : this.SelectedHeader;
        if (add || old != null)
        {
            using (CredentialsDialog dialog = new CredentialsDialog(old))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.Save(old, dialog.Config);
                }
            }
        }
    }

    // old: the header to take off (sent with an empty value), header: the one to set; the list shows the result at once.
    private void Save(RequestHeader old, RequestHeader header)
    {
        RequestHeader[] headers = new[] { old == null ? null : new RequestHeader(old.Name, string.Empty), header }.Where(h => h != null).ToArray();
        if (headers.Length == 0)
        {
            return;
        }
        string path = SessionState.Path;
        BatchWalker.Apply(path, this.AvailableItems, item => new ManifestTransferJob(path, item, headers, true));
        this.ShowRows(this.listView.Items.Cast<ListViewItem>().Select(row => new KeyValuePair<string, string>(row.Text, row.SubItems[1].Text))
            .Where(row => !headers.Any(h => string.Equals(h.Name, row.Key, StringComparison.OrdinalIgnoreCase)))
            .Concat(headers.Where(h => h.Value.Length > 0).Select(h => new KeyValuePair<string, string>(h.Name, h.Value))).ToArray());
    }

    protected override BaseRequest CreateRequest(string path, Cookie item)
    {
        return item == null || item.IsFolder ? null : new RetryingFetch(path, item);
    }

    protected override IEnumerable<KeyValuePair<string, string>> ReadRows(BaseRequest request)
    {
        return ((RetryingFetch)request).Response.Headers.OrderBy(header => header.Key, StringComparer.OrdinalIgnoreCase);
    }
}

// Tags of the selected bucket or object.
internal sealed class ProfilePage : PropertyListTab
{
    public ProfilePage(TabControl tabControl)
        : base(tabControl, ResourceStrings.GetString(189712))
    {
    }

    protected override BaseRequest CreateRequest(string path, Cookie item)
    {
        return item != null && item.IsFolder ? null : new ChunkDownloader(path, item);
    }

    protected override IEnumerable<KeyValuePair<string, string>> ReadRows(BaseRequest request)
    {
        return ((ChunkDownloader)request).Entries.Select(tag => new KeyValuePair<string, string>(tag.Name, tag.Value));
    }
}
