// HeaderPanelControl and FooterPanelControl: the tool bars above the folder tree and above the file list.
using System;
using System.Windows.Forms;

internal sealed class HeaderPanelControl : UserControl
{
    private readonly ToolStrip toolStrip;
    private readonly ToolStripDropDownButton filterButton;
    private readonly ToolStripButton addButton;
    private readonly ToolStripLabel countLabel;

    public EventHandler PresetsOpening;
    public EventHandler EditFilterClick;
    public EventHandler AddBucketClick;

    public HeaderPanelControl()
    {
        this.toolStrip = new DpiAwareToolStrip();
        this.filterButton = new ToolStripDropDownButton();
        this.addButton = new ToolStripButton();
        this.countLabel = new ToolStripLabel();
        this.SuspendLayout();
        this.addButton.Text = ResourceStrings.GetString(47634).Replace("&", string.Empty);
        this.addButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.addButton.Click += new EventHandler(this.OnAddClick);
        this.filterButton.Text = ResourceStrings.GetString(88089);
        this.filterButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.filterButton.DropDownOpening += new EventHandler(this.OnFilterOpening);
        this.filterButton.DoubleClickEnabled = true;
        this.filterButton.DoubleClick += new EventHandler(this.OnEditFilter);
        this.countLabel.Alignment = ToolStripItemAlignment.Right;
        this.toolStrip.Dock = DockStyle.Fill;
        this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
        this.toolStrip.Items.AddRange(new ToolStripItem[] { this.addButton, this.filterButton, this.countLabel });
        this.Controls.Add(this.toolStrip);
        this.Height = this.toolStrip.PreferredSize.Height;
        this.ResumeLayout(false);
    }

    // The filter presets menu (filled by the main window when it opens).
    public ToolStripItemCollection ew_
    {
        get { return this.filterButton.DropDownItems; }
    }

    public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
    {
        return new System.Drawing.Size(proposedSize.Width, this.toolStrip.PreferredSize.Height);
    }

    // filtered: a filter is active; shown of total buckets/folders in the tree.
    public void d(bool filtered, int shown, int total)
    {
        this.filterButton.Font = new System.Drawing.Font(this.Font, filtered ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
        this.countLabel.Text = filtered ? shown + " / " + total : total.ToString();
    }

    private void OnFilterOpening(object sender, EventArgs e)
    {
        this.PresetsOpening?.Invoke(this, e);
    }

    private void OnEditFilter(object sender, EventArgs e)
    {
        this.EditFilterClick?.Invoke(this, e);
    }

    private void OnAddClick(object sender, EventArgs e)
    {
        this.AddBucketClick?.Invoke(this, e);
    }
}

internal sealed class FooterPanelControl : UserControl
{
    private readonly ToolStrip toolStrip;
    private readonly ToolStripButton upButton;
    private readonly ToolStripButton refreshButton;
    private readonly ToolStripButton stopButton;
    private readonly ToolStripButton uploadButton;
    private readonly ToolStripButton filterButton;
    private readonly ToolStripButton bookmarkButton;
    private readonly ToolStripButton includeAllButton;
    private readonly ToolStripLabel summaryLabel;

    public Action<string> FolderOpened;
    public EventHandler RefreshClick;
    public EventHandler StopClick;
    public EventHandler UploadClick;
    public Action FilterClick;
    public EventHandler IncludeAllChanged;

    public FooterPanelControl()
    {
        this.toolStrip = new DpiAwareToolStrip();
        this.upButton = new ToolStripButton();
        this.refreshButton = new ToolStripButton();
        this.stopButton = new ToolStripButton();
        this.uploadButton = new ToolStripButton();
        this.filterButton = new ToolStripButton();
        this.bookmarkButton = new ToolStripButton();
        this.includeAllButton = new ToolStripButton();
        this.summaryLabel = new ToolStripLabel();
        this.SuspendLayout();
        this.upButton.Text = "..";
        this.upButton.Click += new EventHandler(this.OnUpClick);
        this.refreshButton.Text = ResourceStrings.GetString(47689).Replace("&", string.Empty);
        this.refreshButton.Click += new EventHandler(this.OnRefreshClick);
        this.stopButton.Text = ResourceStrings.GetString(25);
        this.stopButton.Click += new EventHandler(this.OnStopClick);
        this.uploadButton.Text = ResourceStrings.GetString(49059).Replace("&", string.Empty);
        this.uploadButton.Click += new EventHandler(this.OnUploadClick);
        this.filterButton.Text = ResourceStrings.GetString(94634);
        this.filterButton.Click += new EventHandler(this.OnFilterClick);
        this.bookmarkButton.Text = ResourceStrings.GetString(93461).Replace("&", string.Empty);
        this.bookmarkButton.ToolTipText = ResourceStrings.GetString(32413).Replace("&", string.Empty);
        this.bookmarkButton.CheckOnClick = false;
        this.bookmarkButton.Click += new EventHandler(this.OnBookmarkClick);
        this.includeAllButton.Text = ResourceStrings.GetString(39032);
        this.includeAllButton.CheckOnClick = true;
        this.includeAllButton.CheckedChanged += new EventHandler(this.OnIncludeAllChanged);
        this.summaryLabel.Alignment = ToolStripItemAlignment.Right;
        foreach (ToolStripButton button in new[] { this.upButton, this.refreshButton, this.stopButton, this.uploadButton, this.filterButton, this.bookmarkButton, this.includeAllButton })
        {
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
        }
        this.toolStrip.Dock = DockStyle.Fill;
        this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
        this.toolStrip.Items.AddRange(new ToolStripItem[]
        {
            this.upButton, this.refreshButton, this.stopButton, new ToolStripSeparator(), this.uploadButton,
            this.filterButton, this.includeAllButton, this.bookmarkButton, this.summaryLabel
        });
        this.Controls.Add(this.toolStrip);
        this.Height = this.toolStrip.PreferredSize.Height;
        this.ResumeLayout(false);
    }

    // List all objects below the open folder, not only its direct children.
    public bool IncludeAll
    {
        get { return this.includeAllButton.Checked; }
    }

    public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
    {
        return new System.Drawing.Size(proposedSize.Width, this.toolStrip.PreferredSize.Height);
    }

    // Shows whether the file list is filtered.
    public void d(ResourceFilter filter)
    {
        this.filterButton.Checked = filter != null && filter.c.HasRules;
    }

    // Sets the summary text (objects and size).
    public void e(string text)
    {
        this.summaryLabel.Text = text;
    }

    // Shows whether the open folder is bookmarked.
    public void f()
    {
        string folder = SessionState.Info.FullText;
        this.bookmarkButton.Checked = !string.IsNullOrEmpty(SessionState.Path) && Recents.Contains(folder);
    }

    private void OnUpClick(object sender, EventArgs e)
    {
        string prefix = SessionState.Title;
        if (string.IsNullOrEmpty(prefix))
        {
            return;
        }
        string trimmed = prefix.TrimEnd('/');
        int slash = trimmed.LastIndexOf('/');
        this.FolderOpened?.Invoke(slash < 0 ? string.Empty : trimmed.Substring(0, slash + 1));
    }

    private void OnRefreshClick(object sender, EventArgs e)
    {
        this.RefreshClick?.Invoke(this, e);
    }

    private void OnStopClick(object sender, EventArgs e)
    {
        this.StopClick?.Invoke(this, e);
    }

    private void OnUploadClick(object sender, EventArgs e)
    {
        this.UploadClick?.Invoke(this, e);
    }

    private void OnFilterClick(object sender, EventArgs e)
    {
        this.FilterClick?.Invoke();
    }

    private void OnBookmarkClick(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(SessionState.Path))
        {
            return;
        }
        string folder = SessionState.Info.FullText;
        if (Recents.Contains(folder))
        {
            Recents.Forget(folder);
        }
        else
        {
            Recents.Remember(folder);
        }
    }

    private void OnIncludeAllChanged(object sender, EventArgs e)
    {
        this.IncludeAllChanged?.Invoke(this, e);
    }
}

// The main window's menu strip, with its items set as a property.
internal sealed class MainMenuStrip2 : MenuStrip
{
    public ToolStripItem[] MenuItems
    {
        get
        {
            ToolStripItem[] items = new ToolStripItem[this.Items.Count];
            this.Items.CopyTo(items, 0);
            return items;
        }
        set
        {
            this.Items.Clear();
            if (value != null)
            {
                this.Items.AddRange(value);
            }
        }
    }
}
