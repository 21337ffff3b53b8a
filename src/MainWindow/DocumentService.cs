// DocumentService: the main window's file list (objects and folders of the open folder), its filter and message bar.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class DocumentService : UserControl
{
    private readonly ScaledListView listView;
    private readonly Label messageLabel;

    // The filter shown in the list.
    public ResourceFilter fs_ = new ResourceFilter(new RuleSet3(), false);

    // All objects and folders loaded for the open folder (filtered or not).
    public Cookie[] ft_ = new Cookie[0];

    public EventHandler SelectionChanged;
    public EventHandler ItemActivated;
    public Action<string> FolderOpened;

    public DocumentService()
    {
        this.listView = new ScaledListView();
        this.messageLabel = new Label();
        this.SuspendLayout();
        this.listView.Dock = DockStyle.Fill;
        this.listView.View = View.Details;
        this.listView.FullRowSelect = true;
        this.listView.HideSelection = false;
        this.listView.MultiSelect = true;
        this.listView.AllowDrop = true;
        this.listView.ColumnHeaders = new ColumnHeader[]
        {
            new ColumnHeader { Text = ResourceStrings.GetString(41558), Width = 360 },
            new ColumnHeader { Text = ResourceStrings.GetString(39246), Width = 100, TextAlign = HorizontalAlignment.Right },
            new ColumnHeader { Text = ResourceStrings.GetString(46489), Width = 120 }
        };
        this.listView.SelectedIndexChanged += new EventHandler(this.OnListSelectionChanged);
        this.listView.ItemActivate += new EventHandler(this.OnListItemActivate);
        this.messageLabel.Dock = DockStyle.Top;
        this.messageLabel.AutoSize = false;
        this.messageLabel.Height = 22;
        this.messageLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.messageLabel.Visible = false;
        this.Controls.Add(this.listView);
        this.Controls.Add(this.messageLabel);
        this.ResumeLayout(false);
    }

    // The list itself, for the drag and drop of its objects (ListDragDropHandler).
    public ListView ListView => this.listView;

    public override ContextMenuStrip ContextMenuStrip
    {
        get { return this.listView.ContextMenuStrip; }
        set { this.listView.ContextMenuStrip = value; }
    }

    // Sets the filter and shows the loaded items through it.
    public void f(ResourceFilter filter)
    {
        this.fs_ = filter ?? new ResourceFilter(new RuleSet3(), false);
        this.Render(this.ft_);
    }

    // kind: 1 = error, other values = information.
    public void ShowMessage(string text, int kind)
    {
        this.messageLabel.Text = text;
        this.messageLabel.ForeColor = kind == 1 ? Color.DarkRed : SystemColors.ControlText;
        this.messageLabel.Visible = !string.IsNullOrEmpty(text);
    }

    // The running request's name while it loads, null when done.
    public void SetStatus(string text)
    {
        this.ShowMessage(text, 0);
    }

    public void Clear()
    {
        this.ft_ = new Cookie[0];
        this.listView.Items.Clear();
        this.ShowMessage(null, 0);
        this.UpdateSelection();
    }

    // Adds one page of a folder listing.
    public void AppendPage(PackageInfo page, bool done, bool includeAll)
    {
        Cookie[] items = page.Items.Where(item => includeAll || item.Name != SessionState.Title).ToArray();
        this.ft_ = this.ft_.Concat(items).ToArray();
        this.listView.BeginUpdate();
        try
        {
            this.listView.Items.AddRange(items.Where(this.IsShown).Select(this.CreateItem).ToArray());
        }
        finally
        {
            this.listView.EndUpdate();
        }
    }

    // Opens the selected folder, or shows the selected object.
    public void RefreshAll()
    {
        Cookie first = SessionState.First;
        if (first == null)
        {
            return;
        }
        if (first.IsFolder)
        {
            this.FolderOpened?.Invoke(first.Name);
            return;
        }
        this.ItemActivated?.Invoke(this, EventArgs.Empty);
    }

    public void SelectAll()
    {
        this.listView.SelectAll();
        this.listView.Focus();
    }

    public void InvertSelection()
    {
        this.listView.InvertSelection();
        this.listView.Focus();
    }

    private bool IsShown(Cookie item)
    {
        if (item.IsFolder)
        {
            return !this.fs_.d || !this.fs_.c.HasRules || this.fs_.c.Matches(item, SessionState.Title);
        }
        return !this.fs_.c.HasRules || this.fs_.c.Matches(item, SessionState.Title);
    }

    private ListViewItem CreateItem(Cookie item)
    {
        string name = item.WithoutPrefix(SessionState.Title);
        ListViewItem row = new ListViewItem(string.IsNullOrEmpty(name) ? item.Name : name);
        row.SubItems.Add(item.IsFolder ? string.Empty : ByteSizeFormatter.FormatBytes(item.Size));
        row.SubItems.Add(item.IsFolder ? string.Empty : item.SameSite.Text);
        row.Tag = item;
        return row;
    }

    private void Render(Cookie[] items)
    {
        this.listView.BeginUpdate();
        try
        {
            this.listView.Items.Clear();
            this.listView.Items.AddRange(items.Where(this.IsShown).Select(this.CreateItem).ToArray());
        }
        finally
        {
            this.listView.EndUpdate();
        }
        this.UpdateSelection();
    }

    private void UpdateSelection()
    {
        SessionState.SetItems(this.listView.SelectedItems.Cast<ListViewItem>().Select(row => (Cookie)row.Tag).ToArray());
        this.SelectionChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnListSelectionChanged(object sender, EventArgs e)
    {
        this.UpdateSelection();
    }

    private void OnListItemActivate(object sender, EventArgs e)
    {
        this.RefreshAll();
    }
}

// The file list's filter: its rules and whether they apply to folders too.
internal sealed class ResourceFilter
{
    public RuleSet3 c;
    public bool d;

    public ResourceFilter(RuleSet3 rules, bool foldersToo)
    {
        this.c = rules ?? new RuleSet3();
        this.d = foldersToo;
    }
}

// Paging state of the open folder's listing.
internal sealed class LoadStateTracker
{
    private readonly Stack<string> tokens = new Stack<string>();

    public bool IsFinished;
    public string LastToken;

    public void Reset()
    {
        this.tokens.Clear();
        this.IsFinished = false;
        this.LastToken = null;
    }

    public void PushToken(string token)
    {
        this.tokens.Push(token);
        this.LastToken = token;
    }
}
