using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

internal sealed class DetailsForm : PageBase
{
  private IContainer components;
  private TextLabel descriptionLabel;
  private HintLabel statusLabel;
  private ScaledListView propertiesListView;
  private ColumnHeader nameColumn;
  private ColumnHeader valueColumn;
  private PictureBox busyIcon;

  public DetailsForm(object owner) : base(owner)
  {
    this.InitializeComponent();
    this.LoadSettings();
    this.SubscribeEvents();
  }

  protected override void LoadSettings()
  {
    this.BackEnabled = true;
    this.FinishEnabled = true;
    this.PageTitle = ResourceStrings.GetString(52595);
    this.PageDescription = ResourceStrings.GetString(52590);
    this.CreateContextMenu();
  }

  protected override void SubscribeEvents()
  {
    this.propertiesListView.SizeChanged += new EventHandler(this.OnListSizeChanged);
    this.propertiesListView.KeyUp += new KeyEventHandler(this.OnListKeyUp);
  }

  protected override void ScaleForDpi(int dpi)
  {
    DpiScaling.ResizePictureBoxFixed(this.busyIcon, 16, dpi);
    if (this.propertiesListView.ContextMenuStrip != null)
      DpiScaling.ScaleToolStripItems(this.propertiesListView.ContextMenuStrip, 16, dpi);
    this.ResizeColumns();
  }

  protected override void OnVisibleChanged(EventArgs e)
  {
    base.OnVisibleChanged(e);
    PackageItem item = this.Data as PackageItem;
    if (!this.Visible)
      return;
    this.propertiesListView.Items.Clear();
    this.AddRow(ResourceStrings.GetString(52458), ResourceStrings.GetString(52250));
    this.AddRow(ResourceStrings.GetString(52225), item.Resource is TextResource textResource ? ResourceStrings.GetString(52234) + textResource.BaseName + ResourceStrings.GetString(52273) : item.Resource.FileName);
    if (item.Resource is SizedResource sizedResource)
    {
      this.AddRow(ResourceStrings.GetString(52259), sizedResource.Mode == 0 ? ResourceStrings.GetString(45954) : ResourceStrings.GetString(52316));
      this.AddRow(ResourceStrings.GetString(46038), sizedResource.Width.ToString());
      this.AddRow(ResourceStrings.GetString(45936), sizedResource.Height.ToString());
    }
    this.AddRow(ResourceStrings.GetString(45934), item.Tags.Any<string>() ? string.Join(ResourceStrings.GetString(47325), item.Tags) : ResourceStrings.GetString(47290));
    this.AddRow(ResourceStrings.GetString(47323), item.Format == null ? ResourceStrings.GetString(47290) : string.Format(ResourceStrings.GetString(47299), item.Format.Data.FullText));
    this.AddRow(ResourceStrings.GetString(47352), ResourceStrings.GetString(47124));
    this.AddRow(ResourceStrings.GetString(47120), string.IsNullOrEmpty(item.Alias) ? ResourceStrings.GetString(47290) : item.Alias);
    this.AddRow(ResourceStrings.GetString(47128), item.IsReadOnly ? ResourceStrings.GetString(47141) : ResourceStrings.GetString(47156));
    this.AddRow(ResourceStrings.GetString(47146), string.IsNullOrEmpty(item.Owner) ? ResourceStrings.GetString(47290) : item.Owner);
    this.AddRow(ResourceStrings.GetString(47174), item.Comment.ToString() + ResourceStrings.GetString(47217));
  }

  public override void ReloadSource()
  {
    base.ReloadSource();
    this.StartRequest(this.Data as PackageItem);
  }

  private void StartRequest(PackageItem item)
  {
    PostBytesOperation operation = new PostBytesOperation(item);
    this.SetBusy(true);
    this.SetStatus(operation.DisplayName);
    new WorkerPool(1).DispatchWithCallback(operation, new EventHandler(this.OnRequestCompleted));
  }

  private void OnRequestCompleted(object sender, EventArgs e)
  {
    if (this.InvokeRequired)
    {
      this.BeginInvoke(new Action(() => this.OnRequestCompleted(sender, e)));
      return;
    }
    BaseRequest request = sender as BaseRequest;
    this.SetBusy(false);
    this.SetStatus(request.DisplayName);
    if (request.IsFailed)
    {
      ErrorReporter.ShowError(request);
      return;
    }
    this.c(DialogResult.OK);
  }

  private void SetBusy(bool busy)
  {
    this.busyIcon.Visible = busy;
    this.descriptionLabel.Enabled = !busy;
    this.propertiesListView.Enabled = !busy;
    this.SetNextEnabled(!busy);
    this.b(!busy);
  }

  private void SetStatus(string text) => this.statusLabel.Text = text;

  private void CreateContextMenu()
  {
    AppMenuItem copyItem = new AppMenuItem()
    {
      Text = ResourceStrings.GetString(48788),
      ShortcutKeyDisplayString = ResourceStrings.GetString(48703),
      ImagesProvider = () => ImageArrayCatalog.ImageArray01,
      Enabled = true
    };
    copyItem.ClickHandler += new EventHandler(this.OnCopyClicked);
    this.propertiesListView.ContextMenuStrip = new ContextMenu()
    {
      MenuItems = new AppMenuItem[] { copyItem }
    };
  }

  private void CopyAllToClipboard()
  {
    StringBuilder stringBuilder = new StringBuilder();
    foreach (ListViewItem current in this.propertiesListView.Items)
      stringBuilder.AppendLine(string.Format(ResourceStrings.GetString(48683), current.SubItems[0].Text, current.SubItems[1].Text));
    ClipboardHelper.CopyText(stringBuilder.ToString());
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.descriptionLabel = new TextLabel();
    this.statusLabel = new HintLabel();
    this.propertiesListView = new ScaledListView();
    this.nameColumn = new ColumnHeader();
    this.valueColumn = new ColumnHeader();
    this.busyIcon = new PictureBox();
    ((ISupportInitialize)this.busyIcon).BeginInit();
    this.SuspendLayout();
    this.descriptionLabel.AutoSize = true;
    this.descriptionLabel.Location = new Point(25, 16);
    this.descriptionLabel.Margin = new Padding(4, 0, 4, 0);
    this.descriptionLabel.Name = ResourceStrings.GetString(43944);
    this.descriptionLabel.Size = new Size(245, 16);
    this.descriptionLabel.TabIndex = 74;
    this.descriptionLabel.Text = ResourceStrings.GetString(48128);
    this.statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    this.statusLabel.AutoSize = true;
    this.statusLabel.ForeColor = SystemColors.ControlDark;
    this.statusLabel.Location = new Point(25, 383);
    this.statusLabel.Name = ResourceStrings.GetString(48765);
    this.statusLabel.Size = new Size(223, 16);
    this.statusLabel.TabIndex = 81;
    this.statusLabel.Text = ResourceStrings.GetString(43976);
    this.propertiesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.propertiesListView.Columns.AddRange(new ColumnHeader[2]
    {
      this.nameColumn,
      this.valueColumn
    });
    this.propertiesListView.FullRowSelect = true;
    this.propertiesListView.GridLines = true;
    this.propertiesListView.HeaderStyle = ColumnHeaderStyle.None;
    this.propertiesListView.HideSelection = false;
    this.propertiesListView.Location = new Point(28, 45);
    this.propertiesListView.Name = ResourceStrings.GetString(42048);
    this.propertiesListView.Size = new Size(756, 335);
    this.propertiesListView.TabIndex = 82;
    this.propertiesListView.UseCompatibleStateImageBehavior = false;
    this.propertiesListView.View = View.Details;
    this.nameColumn.Text = "";
    this.valueColumn.Text = "";
    this.busyIcon.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    this.busyIcon.Location = new Point(3, 383);
    this.busyIcon.Name = ResourceStrings.GetString(43959);
    this.busyIcon.Size = new Size(16, 16);
    this.busyIcon.SizeMode = PictureBoxSizeMode.AutoSize;
    this.busyIcon.TabIndex = 83;
    this.busyIcon.TabStop = false;
    this.busyIcon.Visible = false;
    this.AutoScaleDimensions = new SizeF(96f, 96f);
    this.AutoScaleMode = AutoScaleMode.None;
    this.Controls.Add(this.busyIcon);
    this.Controls.Add(this.propertiesListView);
    this.Controls.Add(this.statusLabel);
    this.Controls.Add(this.descriptionLabel);
    this.Font = new Font(ResourceStrings.GetString(43965), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204);
    this.Margin = new Padding(4);
    this.Name = ResourceStrings.GetString(43922);
    this.Size = new Size(800, 415);
    ((ISupportInitialize)this.busyIcon).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  private void OnListSizeChanged(object sender, EventArgs e) => this.ResizeColumns();

  private void OnListKeyUp(object sender, KeyEventArgs e)
  {
    if (!e.Control || Keys.C != e.KeyCode)
      return;
    this.CopyAllToClipboard();
  }

  private void OnCopyClicked(object sender, EventArgs e) => this.CopyAllToClipboard();

  private void AddRow(string name, string value) => this.propertiesListView.Items.Add(new ListViewItem(new string[2]
  {
    name,
    value
  }));

  private void ResizeColumns()
  {
    int num = DpiScaling.ScaleValue(10, ControlDpi.Of(this));
    this.nameColumn.Width = (int) (this.propertiesListView.Width * 0.3) - num;
    this.valueColumn.Width = (int) (this.propertiesListView.Width * 0.7) - num;
  }
}
