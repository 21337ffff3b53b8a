/*
 * Builds and drives a bottom-docked preview toolbar whose visible groups switch with a numeric
 * display mode: paging controls for modes 1 and 2, caller-supplied extra items for mode 3, and
 * zoom/image controls for mode 4. The host pushes state in through UpdateDocumentInfo and
 * UpdateViewState, and the toolbar raises events back when items are clicked. A checked drop-down
 * item tracks the FitMode, which also decides whether the drop-down caption follows the display
 * mode. Each bulk update wraps its changes in SuspendLayout/ResumeLayout so the strip relays out
 * once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

sealed class PreviewToolbar : DpiAwareToolStrip
{
  ToolStripItem[] rightItems;
  ToolStripDropDownButton rbMode;
  ToolStripMenuItem miObjects;
  ToolStripMenuItem miFile;
  ToolStripMenuItem miObject;
  ToolStripSeparator tsb00;
  ToolStripButton tsbFirst;
  ToolStripButton tsbPrevious;
  ToolStripLabel tslPage;
  NumericUpDownHost tbPage;
  ToolStripButton tsbGo;
  ToolStripButton tsbNext;
  ToolStripButton tsbLast;
  ToolStripLabel tslCount;
  ToolStripLabel tslCompiled;
  ToolStripButton tsbFit;
  ToolStripButton tsbZoom;
  ToolStripButton tsbZoomOut;
  ToolStripButton tsbZoomIn;
  ToolStripLabel tslImageInfo;
  ToolStripButton tsbClose;

  public event EventHandler ModeChanged;
  public event EventHandler ActionRequested;
  public event Action<int> PageSelected;
  public event Action<long> ZoomChanged;
  public event EventHandler SaveRequested;
  public event EventHandler PrintRequested;
  public event EventHandler ExportRequested;
  public event EventHandler ShareRequested;

  public int FitMode
  {
    // Returns 1 when miFile is checked, 2 when only miObject is checked, and otherwise 0, so
    // miObjects being checked reads as 0.
    get => miFile.Checked || miObject.Checked ? miFile.Checked ? 1 : 2 : 0;
    set
    {
      // Skipping an unchanged value keeps ModeChanged from firing on repeated clicks of the
      // already checked item.
      if (FitMode == value)
        return;
      miFile.Checked = miObject.Checked = miObjects.Checked = false;
      // Any value other than 1 or 2 checks miObjects, so setting 5 afterwards reads back as 0.
      var menu = value == 1 ? miFile : value == 2 ? miObject : miObjects;
      menu.Checked = true;
      rbMode.Text = menu.Text;
      ModeChanged?.Invoke(this, EventArgs.Empty);
    }
  }

  #region Init & Dispose

  public PreviewToolbar()
  {
    // Assigned before setup because SetDisplayMode below iterates rightItems and would fail on
    // null.
    rightItems = Array.Empty<ToolStripItem>();

    InitializeComponent();

    // Mode 0 hides both the paging and zoom groups, and the null info disables the navigation
    // buttons until a document is shown.
    SetDisplayMode(0);
    UpdateDocumentInfo(null, false, false);
    ApplyDpiScaling(ControlDpi.Of(this));
    // Handlers are attached only after the initial state is applied.
    miObjects.Click += miObjects_Click;
    miFile.Click += miFile_Click;
    miObject.Click += miObject_Click;
    tsbClose.Click += tsbClose_Click;
    tsbFirst.Click += tsbFirst_Click;
    tsbPrevious.Click += tsbPrevious_Click;
    tsbNext.Click += tsbNext_Click;
    tsbLast.Click += tsbLast_Click;
    tsbGo.Click += tsbGo_Click;
    tbPage.KeyPressCallback += tbPage_KeyPress;
    tsbFit.Click += tsbFit_Click;
    tsbZoom.Click += tsbZoom_Click;
    tsbZoomIn.Click += tsbZoomIn_Click;
    tsbZoomOut.Click += tsbZoomOut_Click;
  }

  void InitializeComponent()
  {
    rbMode = new ToolStripDropDownButton();
    miObjects = new ToolStripMenuItem();
    miFile = new ToolStripMenuItem();
    miObject = new ToolStripMenuItem();
    tsb00 = new ToolStripSeparator();
    tsbFirst = new ToolStripButton();
    tsbPrevious = new ToolStripButton();
    tslPage = new ToolStripLabel();
    tbPage = new NumericUpDownHost();
    tsbGo = new ToolStripButton();
    tsbNext = new ToolStripButton();
    tsbLast = new ToolStripButton();
    tslCount = new ToolStripLabel();
    tslCompiled = new ToolStripLabel();
    tsbFit = new ToolStripButton();
    tsbZoom = new ToolStripButton();
    tsbZoomOut = new ToolStripButton();
    tsbZoomIn = new ToolStripButton();
    tslImageInfo = new ToolStripLabel();
    tsbClose = new ToolStripButton();
    SuspendLayout();

    rbMode.Name = ResourceStrings.GetString(20834);
    rbMode.Text = ResourceStrings.GetString(28063);
    rbMode.DisplayStyle = ToolStripItemDisplayStyle.Text;
    rbMode.Padding = new Padding(4);
    rbMode.Margin = new Padding(0, 1, 3, 0);
    rbMode.Overflow = ToolStripItemOverflow.Never;
    rbMode.DropDownItems.AddRange(new ToolStripItem[] { miObjects, miFile, miObject });

    miObjects.Name = ResourceStrings.GetString(28263);
    miObjects.Text = ResourceStrings.GetString(28063);
    miObjects.Checked = true;

    miFile.Name = ResourceStrings.GetString(28473);
    miFile.Text = ResourceStrings.GetString(28448);

    miObject.Name = ResourceStrings.GetString(28459);
    miObject.Text = ResourceStrings.GetString(28499);

    tsb00.Name = ResourceStrings.GetString(28511);

    tsbFirst.Name = ResourceStrings.GetString(28349);
    tsbFirst.Text = ResourceStrings.GetString(28216);
    tsbFirst.ToolTipText = ResourceStrings.GetString(28194);
    tsbFirst.Padding = new Padding(4);
    tsbFirst.Margin = new Padding(1, 1, 3, 0);

    tsbPrevious.Name = ResourceStrings.GetString(27677);
    tsbPrevious.Text = ResourceStrings.GetString(20853);
    tsbPrevious.ToolTipText = ResourceStrings.GetString(20848);
    tsbPrevious.Padding = new Padding(4);
    tsbPrevious.Margin = new Padding(1, 1, 3, 0);

    tslPage.Name = ResourceStrings.GetString(28111);
    tslPage.Text = ResourceStrings.GetString(28149);
    tslPage.Margin = new Padding(0, 2, 0, 2);

    tbPage.Name = ResourceStrings.GetString(28144);
    tbPage.Minimum = decimal.One;
    tbPage.Maximum = decimal.One;
    tbPage.Value = decimal.One;
    tbPage.Padding = new Padding(2);
    tbPage.Margin = new Padding(0, 1, 0, 0);
    tbPage.Spinner.MinimumSize = new Size(70, 0);
    tbPage.ToolTipText = ResourceStrings.GetString(28519);

    tsbGo.Name = ResourceStrings.GetString(28294);
    tsbGo.ToolTipText = ResourceStrings.GetString(28296);
    tsbGo.DisplayStyle = ToolStripItemDisplayStyle.Image;
    tsbGo.Padding = new Padding(4);
    tsbGo.Margin = new Padding(1, 1, 3, 0);

    tsbNext.Name = ResourceStrings.GetString(28418);
    tsbNext.Text = ResourceStrings.GetString(28424);
    tsbNext.ToolTipText = ResourceStrings.GetString(28467);
    tsbNext.Padding = new Padding(4);
    tsbNext.Margin = new Padding(1, 1, 3, 0);

    tsbLast.Name = ResourceStrings.GetString(26672);
    tsbLast.Text = ResourceStrings.GetString(28647);
    tsbLast.ToolTipText = ResourceStrings.GetString(28642);
    tsbLast.Padding = new Padding(4);
    tsbLast.Margin = new Padding(1, 1, 3, 0);

    tslCount.Name = ResourceStrings.GetString(28247);
    tslCount.Font = new Font(ResourceStrings.GetString(28482), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
    tslCount.ForeColor = SystemColors.ControlDarkDark;

    tslCompiled.Name = ResourceStrings.GetString(28249);
    tslCompiled.Font = new Font(ResourceStrings.GetString(28482), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
    tslCompiled.ForeColor = SystemColors.ControlDarkDark;

    tsbFit.Name = ResourceStrings.GetString(28137);
    tsbFit.Text = ResourceStrings.GetString(27958);
    tsbFit.ToolTipText = ResourceStrings.GetString(27900);
    tsbFit.Padding = new Padding(4);
    tsbFit.Margin = new Padding(1, 1, 3, 0);

    tsbZoom.Name = ResourceStrings.GetString(25889);
    tsbZoom.Text = ResourceStrings.GetString(27523);
    tsbZoom.ToolTipText = ResourceStrings.GetString(26641);
    tsbZoom.Padding = new Padding(4);
    tsbZoom.Margin = new Padding(1, 1, 3, 0);

    tsbZoomOut.Name = ResourceStrings.GetString(28648);
    tsbZoomOut.ToolTipText = ResourceStrings.GetString(28443);
    tsbZoomOut.DisplayStyle = ToolStripItemDisplayStyle.Image;
    tsbZoomOut.Padding = new Padding(4);
    tsbZoomOut.Margin = new Padding(1, 1, 3, 0);

    tsbZoomIn.Name = ResourceStrings.GetString(28491);
    tsbZoomIn.ToolTipText = ResourceStrings.GetString(28543);
    tsbZoomIn.DisplayStyle = ToolStripItemDisplayStyle.Image;
    tsbZoomIn.Padding = new Padding(4);
    tsbZoomIn.Margin = new Padding(1, 1, 3, 0);

    tslImageInfo.Name = ResourceStrings.GetString(20670);
    tslImageInfo.Font = new Font(ResourceStrings.GetString(28482), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
    tslImageInfo.ForeColor = SystemColors.ControlDarkDark;

    tsbClose.Name = ResourceStrings.GetString(20500);
    tsbClose.Text = ResourceStrings.GetString(20520);
    tsbClose.ToolTipText = ResourceStrings.GetString(20570);
    tsbClose.Alignment = ToolStripItemAlignment.Right;
    tsbClose.Padding = new Padding(4);
    tsbClose.Margin = new Padding(1, 1, 0, 0);
    tsbClose.Overflow = ToolStripItemOverflow.Never;

    Dock = DockStyle.Bottom;
    Font = new Font(ResourceStrings.GetString(28482), 9.75f);
    GripStyle = ToolStripGripStyle.Hidden;
    Renderer = new BorderlessToolStripRenderer { RoundedEdges = false };
    ImageScalingSize = new Size(16, 16);
    Name = ResourceStrings.GetString(20643);
    Padding = new Padding(0, 2, 0, 2);
    Items.AddRange(new ToolStripItem[]
    {
      rbMode, tsb00, tsbFirst, tsbPrevious, tslPage, tbPage, tsbGo, tsbNext, tsbLast,
      tslCount, tslCompiled, tsbFit, tsbZoom, tsbZoomOut, tsbZoomIn, tslImageInfo, tsbClose
    });

    ResumeLayout(false);
    PerformLayout();
  }

  #endregion

  /// <summary>
  /// Each item is inserted just before tsbClose, looking up its index again every pass, so extras
  /// keep their array order and stay left of the close button; they start hidden until mode 3.
  /// </summary>
  public void SetExtraItems(ToolStripItem[] value)
  {
    rightItems = value;
    for (int i = 0; i < rightItems.Length; i++)
    {
      var item = rightItems[i];
      item.Visible = false;
      Items.Insert(Items.IndexOf(tsbClose), item);
    }
  }

  public void SetDisplayMode(int value)
  {
    SuspendLayout();
    try
    {
      // The caption follows the display mode only while miObjects is checked; a chosen fit item
      // keeps its own text.
      if (FitMode == 0)
      {
        string text =
          value == 1 ? miFile.Text :
          value == 2 ? miObject.Text :
          value == 3 ? ResourceStrings.GetString(24577) :
          value == 4 ? ResourceStrings.GetString(24634) :
          null;
        // An unknown mode such as 0 falls back to the miObjects caption.
        rbMode.Text = text ?? miObjects.Text;
      }

      foreach (var item in new ToolStripItem[] { tsbFirst, tsbPrevious, tslPage, tbPage, tsbGo, tsbNext, tsbLast, tslCount, tslCompiled })
        item.Visible = value == 1 || value == 2;

      foreach (var item in new ToolStripItem[] { tsbFit, tsbZoom, tsbZoomOut, tsbZoomIn, tslImageInfo })
        item.Visible = value == 4;

      foreach (var item in rightItems)
        item.Visible = value == 3;
    }
    finally
    {
      ResumeLayout();
      Invalidate(true);
    }
  }

  /// <summary>
  /// Showing extras switches fully to mode 3, which also hides the paging and zoom groups, while
  /// hiding them touches only the extras.
  /// </summary>
  public void SetExtrasVisible(bool value)
  {
    if (value)
    {
      SetDisplayMode(3);
      return;
    }

    SuspendLayout();
    try
    {
      foreach (var item in rightItems)
        item.Visible = false;
    }
    finally
    {
      ResumeLayout();
      Invalidate(true);
    }
  }

  public void UpdateDocumentInfo(PageInfo info, bool editing, bool search, long? page = null)
  {
    SuspendLayout();
    try
    {
      // Mode selection and closing are blocked while editing and stay off unless search is true.
      rbMode.Enabled = !editing && search;
      tsbClose.Enabled = !editing && search;
      tsbFirst.Enabled = tsbPrevious.Enabled = !editing && (info?.HasPrevious ?? false);
      tsbNext.Enabled = tsbLast.Enabled = !editing && (info?.HasNext ?? false);

      tbPage.Enabled = tsbGo.Enabled = !editing && info != null;

      // The maximum is set before the value so the clamp below uses the new page count; with no
      // info it is 1.
      tbPage.Maximum = info?.PageCount ?? 1;
      // An explicit page wins over info.PageNumber and is clamped to the range 1 to Maximum, e.g.
      // Maximum 5 and page 9 gives 5, page 0 gives 1.
      tbPage.Value = Math.Min(tbPage.Maximum, Math.Max(1, page ?? info?.PageNumber ?? 1));

      tslCount.Text = info == null ? string.Empty : ResourceStrings.GetString(26573) + ByteSizeFormatter.FormatBytes(info.PageSize) + ResourceStrings.GetString(26607);
      tslCount.ToolTipText = ResourceStrings.GetString(26461);

      // The end position is Offset + ChunkLength - 1, floored at 0: Offset 100 with ChunkLength 50
      // shows 149, and an empty chunk at offset 0 shows 0.
      tslCompiled.Text = info == null ? string.Empty
        : string.Format(ResourceStrings.GetString(26472), info.Offset, Math.Max(0, info.Offset + info.ChunkLength - 1))
        + string.Format(ResourceStrings.GetString(26243), info.TotalLength);
    }
    finally
    {
      ResumeLayout();
      Invalidate(true);
    }
  }

  public void UpdateViewState(ImageViewer viewer, LoadedImage image)
  {
    // Returns early once the toolbar is being torn down, so late view updates set no item state.
    if (IsDisposed || Disposing)
      return;

    tsbFit.Enabled = tsbZoom.Enabled = viewer.HasImage;

    // Zoom is a factor, so 1.5 is formatted as 150.
    tsbZoom.Text = string.Format(ResourceStrings.GetString(26012), viewer.Zoom * 100d);

    tsbZoomIn.Enabled = viewer.CanZoomIn;
    tsbZoomOut.Enabled = viewer.CanZoomOut;

    // An image's ObjectPrefix takes priority; without one the label falls back to the pixel width
    // and height.
    tslImageInfo.Text = viewer.HasImage
      ? image?.ObjectPrefix ?? string.Format(ResourceStrings.GetString(25999), viewer.ImageSize.Width, viewer.ImageSize.Height)
      : string.Empty;
    tslImageInfo.ToolTipText = viewer.HasImage ? image?.ObjectPath : string.Empty;
  }

  public void ApplyDpiScaling(int value)
  {
    // Icons are designed at 16 pixels and scaled to the given DPI value.
    DpiScaling.ScaleToolStripIconSize(this, 16, value);

    DpiScaling.ScaleToolStripItemImage(tsbClose, 16, value, ImageArrayCatalog.ImageArray25);
    DpiScaling.ScaleToolStripItemImage(tsbFirst, 16, value, IconSets2.PrimaryIcons);
    DpiScaling.ScaleToolStripItemImage(tsbPrevious, 16, value, IconSets2.SecondaryIcons);
    DpiScaling.ScaleToolStripItemImage(tsbGo, 16, value, IconSets2.TertiaryIcons);
    DpiScaling.ScaleToolStripItemImage(tsbNext, 16, value, IconSets2.QuaternaryIcons);
    DpiScaling.ScaleToolStripItemImage(tsbLast, 16, value, IconSets2.QuinaryIcons);

    DpiScaling.ScaleToolStripItemImage(tsbFit, 16, value, IconSets.FirstIconSet);
    DpiScaling.ScaleToolStripItemImage(tsbZoom, 16, value, IconSets.SecondIconSet);
    DpiScaling.ScaleToolStripItemImage(tsbZoomIn, 16, value, IconSets.ThirdIconSet);
    DpiScaling.ScaleToolStripItemImage(tsbZoomOut, 16, value, IconSets.FourthIconSet);
  }

  #region Event Handling

  void miObjects_Click(object sender, EventArgs e) => FitMode = 0;
  void miFile_Click(object sender, EventArgs e) => FitMode = 1;
  void miObject_Click(object sender, EventArgs e) => FitMode = 2;
  void tsbClose_Click(object sender, EventArgs e) => ActionRequested?.Invoke(this, e);

  /// <summary>
  /// The argument is a direction code: 0 first, 1 previous, 2 next, 3 last.
  /// </summary>
  void tsbFirst_Click(object sender, EventArgs e) => PageSelected?.Invoke(0);
  void tsbPrevious_Click(object sender, EventArgs e) => PageSelected?.Invoke(1);
  void tsbNext_Click(object sender, EventArgs e) => PageSelected?.Invoke(2);
  void tsbLast_Click(object sender, EventArgs e) => PageSelected?.Invoke(3);
  void tsbGo_Click(object sender, EventArgs e) => ZoomChanged?.Invoke((long)tbPage.Value);
  void tbPage_KeyPress(object sender, KeyPressEventArgs e)
  {
    // Only Enter is acted on; it reuses the Go button's click path, and marking it handled keeps
    // the key from further default processing.
    if (e.KeyChar != '\r')
      return;

    tsbGo.PerformClick();
    e.Handled = true;
  }

  void tsbFit_Click(object sender, EventArgs e) => SaveRequested?.Invoke(this, e);
  void tsbZoom_Click(object sender, EventArgs e) => PrintRequested?.Invoke(this, e);
  void tsbZoomIn_Click(object sender, EventArgs e) => ExportRequested?.Invoke(this, e);
  void tsbZoomOut_Click(object sender, EventArgs e) => ShareRequested?.Invoke(this, e);

  #endregion
}
