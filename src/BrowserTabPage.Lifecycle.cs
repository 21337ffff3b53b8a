/*
 * Hosts one tab that loads two sides of a request into tree roots, runs background operations over
 * them in a fixed chain, and rescales its controls for the current DPI. ValidateAndLoad builds the
 * roots and two tasks from Request.StatusIndex. Start2 dispatches firstTask, and its completion
 * handler OnTargetDone dispatches secondTask. That task's completion handler, OnTargetError, calls
 * StartSync, which dispatches either an InitOperation or a SyncOperation. Completion handlers
 * repost themselves to the UI thread with BeginInvoke and return early once the page is disposed.
 * All of them share the task, root and session fields set during loading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class BrowserTabPage : TabPage
{
  private TextLabel titleLabel;
  public StatusHandler Context;
  private string path;
  private Counters selections;
  private EventHandler refreshed;
  private CallbackTimer refreshTimer;
  public EntryChangedHandler EntryChanged;
  public bool FilterActive;
  private int dpi;
  private Panel topPanel;
  private PathPickerControl leftBox;
  private PathPickerControl rightBox;
  private PictureBox iconBox;
  private GridView fileList;
  private ImagePreviewForm imageCache;
  private CallbackTimer hoverTimer;
  private string pendingPath;
  private Point dragOrigin;
  private ButtonBar buttonBar;
  private ToolButton openButton;
  private ToolButton backButton;
  private ToolButton stopButton;
  private ToolStripLabel exportMenu;
  private ToolStripLabel bookmarksMenu;
  private ToolButton allFilterButton;
  private ToolButton copyButton;
  private ToolButton moveButton;
  private ToolButton dateColumn;
  private ToolButton helpButton;
  private ToolButton cutButton;
  private TreeNode2 leftRoot;
  private TreeNode2 rightRoot;
  private ConfigItem3 activeProfile;
  private TreeNode2 PathRules;
  private TreeNode2 SizeRules;
  private TreeNode2 DateRules;
  private TreeNode2 TypeRules;
  private TreeNode2 FlagRules;
  private NodeDiffer differ;
  private RowItem currentNode;
  private ColumnItem progress;
  private int retryCount;
  private bool isBusy;
  private bool isCancelled;
  private CacheWorker activeJob;
  private CallbackTimer progressTimer;
  private System.Collections.Generic.IEnumerator<bool> stateMachine;
  private SourceOperation firstTask;
  private SourceOperation secondTask;
  private SyncOperation lastResult;
  private InitOperation initJob;
  private PendingOperation pendingJob;
  private ServerEntry request;
  private void BuildLayout()
  {
    titleLabel = new TextLabel();
    SuspendLayout();
    titleLabel.AutoEllipsis = true;
    titleLabel.Location = new Point(3, 3);
    titleLabel.Name = ResourceStrings.GetString(64925);
    titleLabel.Size = new Size(400, 20);
    titleLabel.TabIndex = 0;
    titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    Controls.Add(titleLabel);
    ResumeLayout(false);
  }
  public string Path
  {
    get
    {
      return path;
    }

    private set
    {
      path = value;
    }
  }
  public Counters Selections
  {
    get
    {
      return selections;
    }

    private set
    {
      selections = value;
    }
  }
  /// <summary>
  /// Adds and removes handlers without a lock: each loop reads refreshed, builds the combined or
  /// reduced delegate, and swaps it in only if the field still holds the value read; if another
  /// thread changed it meanwhile, CompareExchange returns the newer value and the loop retries with
  /// it.
  /// </summary>
  public event EventHandler Changed
  {
    add
    {
      EventHandler original;
      EventHandler current = refreshed;
      do
      {
        original = current;
        EventHandler combined = (EventHandler)Delegate.Combine(original, value);
        current = System.Threading.Interlocked.CompareExchange(ref refreshed, combined, original);
      }
      while (current != original);
    }
    remove
    {
      EventHandler original;
      EventHandler current = refreshed;
      do
      {
        original = current;
        EventHandler reduced = (EventHandler)Delegate.Remove(original, value);
        current = System.Threading.Interlocked.CompareExchange(ref refreshed, reduced, original);
      }
      while (current != original);
    }
  }
  public ServerEntry Request
  {
    get
    {
      return request;
    }

    private set
    {
      request = value;
    }
  }
  /// <summary>
  /// Request is assigned before Text because Text is read from entry.Title, so a null entry throws
  /// here. Field defaults are set before the layout builders run.
  /// </summary>
  public BrowserTabPage(ServerEntry entry)
  {
    path = string.Empty;
    selections = new Counters();
    dpi = 96;
    dragOrigin = Point.Empty;
    Request = entry;
    Text = entry.Title;
    BuildLayout();
    BuildLayout2();
    UpdateStatusText();
    SubscribeResize();
  }
  /// <summary>
  /// Each control block is null-checked, so this can run before every control exists; the new dpi
  /// is stored first and LayoutControls runs last, after all sizes change.
  /// </summary>
  public void ApplyScale(int newDpi)
  {
    dpi = newDpi;
    if (topPanel != null)
    {
      int margin = DpiScaling.ScaleValue(3, newDpi);
      topPanel.Left = margin;
      // The same margin is taken from both sides, so with a margin of 3 and a client width of 400
      // the panel sits at x=3 and is 394 wide.
      topPanel.Width = ClientSize.Width - (margin * 2);
    }

    if (iconBox != null)
    {
      System.Drawing.Size b = new Size(DpiScaling.ScaleValue(32, newDpi), DpiScaling.ScaleValue(16, newDpi));
      // The icon is chosen by the box height; the box is twice as wide as it is tall (32 by 16
      // before scaling).
      Image c = DpiScaling.FindClosestImage(Icons2.IconSet6, b.Height);
      iconBox.Size = b;
      // An image that exactly matches the box is drawn unscaled; any other size is zoomed to fit.
      iconBox.SizeMode = (c.Width == b.Width && c.Height == b.Height ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.Zoom);
      iconBox.Image = c;
    }

    if (fileList != null)
    {
      Size textSize = TextRenderer.MeasureText(ResourceStrings.GetString(65014), fileList.Font);
      // Rows and the header share a height of 1.5 times the measured text, so text 16 pixels high
      // gives 24-pixel rows.
      int rowHeight = (int)(textSize.Height * 1.5);
      fileList.RowOptions.Height = rowHeight;
      fileList.Metrics.HeaderHeight = rowHeight;
      fileList.Metrics.CellPadding = DpiScaling.ScaleValue(5, newDpi);
      fileList.TreeOptions.Indent = DpiScaling.ScaleValue(16, newDpi);
      // The image list is assigned only once, so later DPI changes keep the list built for the
      // first DPI.
      if (fileList.Images == null)
      {
        fileList.Images = IconCache.GetImageList(newDpi);
      }

      if (fileList.ContextMenuStrip != null)
      {
        DpiScaling.ScaleToolStripItems(fileList.ContextMenuStrip, 16, newDpi);
      }
    }

    if (buttonBar != null)
    {
            DpiScaling.ScaleToolStripIconSize(buttonBar, 16, newDpi);
            buttonBar.Padding = new System.Windows.Forms.Padding(0, DpiScaling.ScaleValue(2, newDpi), 0, 0);
            System.Windows.Forms.Padding padd = new System.Windows.Forms.Padding(DpiScaling.ScaleValue(5, newDpi));
            System.Windows.Forms.Padding padm = new System.Windows.Forms.Padding(DpiScaling.ScaleValue(2, newDpi), DpiScaling.ScaleValue(2, newDpi), DpiScaling.ScaleValue(3, newDpi), DpiScaling.ScaleValue(2, newDpi));
            foreach (ToolStripButton c in System.Linq.Enumerable.OfType<ToolStripButton>(buttonBar.Items))
            {
        c.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        c.Padding = padd;
        c.Margin = padm;
      }

      DpiScaling.ScaleToolStripItemImage(backButton, 16, newDpi, ImageArrayCatalog.ImageArray25);
      DpiScaling.ScaleToolStripItemImage(copyButton, 16, newDpi, ImageArrayCatalog.ImageArray09);
      DpiScaling.ScaleToolStripItemImage(moveButton, 16, newDpi, ImageArrayCatalog.ImageArray17);
      DpiScaling.ScaleToolStripItemImage(cutButton, 16, newDpi, Icons2.IconSet11);
      DpiScaling.ScaleToolStripItemImage(openButton, 16, newDpi, Icons2.IconSet5);
      DpiScaling.ScaleToolStripItemImage(allFilterButton, 16, newDpi, ImageArrayCatalog.ImageArray06);
      DpiScaling.ScaleToolStripItemImage(dateColumn, 16, newDpi, Icons2.IconSet12);
      DpiScaling.ScaleToolStripItemImage(stopButton, 16, newDpi, ImageArrayCatalog.ImageArray45);
      if (helpButton != null)
      {
        DpiScaling.ScaleToolStripItemImage(helpButton, 16, newDpi, ImageSets.FirstImages);
      }

      // Labels are offset by the button margin plus the button padding so their text lines up with
      // the content of the buttons.
      int labelTop = padm.Top + padd.Top;
      exportMenu.Margin = new System.Windows.Forms.Padding(DpiScaling.ScaleValue(10, newDpi), padm.Top, 0, padm.Bottom);
      bookmarksMenu.Margin = new System.Windows.Forms.Padding(DpiScaling.ScaleValue(5, newDpi), padm.Top, 0, padm.Bottom);
      // The filter delegate is created on first use and stored in DelegateCache.IsNotByLabel, so
      // later calls reuse it; only labels that pass it get the uniform margin.
      foreach (ToolStripLabel o in System.Linq.Enumerable.Where(System.Linq.Enumerable.OfType<ToolStripLabel>(buttonBar.Items), DelegateCache.IsNotByLabel ?? (DelegateCache.IsNotByLabel = DelegateCache.Instance.IsNotBy)))
      {
        o.Margin = new System.Windows.Forms.Padding(DpiScaling.ScaleValue(5, newDpi), labelTop, 0, 0);
      }
    }

    LayoutControls();
  }
  protected override void Dispose(bool disposing)
  {
    // Timers are stopped before they are disposed, running operations are paused, and most fields
    // are nulled so code that runs later finds nothing to act on.
    if (disposing)
    {
      refreshTimer?.Stop();
      refreshTimer?.Dispose();
      refreshTimer = null;
      lastResult?.Pause();
      lastResult = null;
      activeJob?.Pause();
      stateMachine?.Dispose();
      stateMachine = null;
      progressTimer?.Stop();
      progressTimer?.Dispose();
      progressTimer = null;
      activeJob = null;
      hoverTimer?.Stop();
      hoverTimer?.Dispose();
      imageCache?.Dispose();
    }

    base.Dispose(disposing);
  }
  /// <summary>
  /// Returns false with a message when no location is available or StatusIndex is not 0, 1 or 2.
  /// Otherwise it clears the list, copies both path boxes into Request, builds the roots and both
  /// tasks, and returns true. Any side built as a DirectoryNode drops the first three characters of
  /// its text, so "abcdef" becomes "def"; a shorter string makes Remove throw.
  /// </summary>
  private bool ValidateAndLoad()
  {
    activeProfile = Request.GetLocation();
    UpdateStatusText();
    if (activeProfile == null)
    {
      MessageBox.Show(ResourceStrings.GetString(64716), Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      return false;
    }

    fileList.Nodes.Clear();
    fileList.SelectedNodes.Clear();
    Request.Primary = leftBox.Text;
    Request.Secondary = rightBox.Text;
    // Index 1: the primary side is read as directories and the secondary as a FileLineList.
    // firstTask resolves the secondary side and secondTask transfers the primary.
    if (1 == Request.StatusIndex)
    {
      leftRoot = new DirectoryNode(Request.Primary.Remove(0, 3));
      SizeRules = new DirectoryNode(Request.Primary.Remove(0, 3));
      rightRoot = new FileLineList(Request.Secondary);
      firstTask = new ResolveOperation(rightRoot, Request.Options);
      PathRules = new DirectoryNode(Request.Primary.Remove(0, 3));
      secondTask = new TransferOperation(leftRoot, Request.Options, Request.MachineId, ResourceStrings.GetString(64548));
      TypeRules = new FileLineList(Request.Secondary);
    }
    else if (0 == Request.StatusIndex)
    {
      leftRoot = new FileLineList(Request.Primary);
      TypeRules = new DirectoryNode(Request.Secondary.Remove(0, 3));
      PathRules = new FileLineList(Request.Primary);
      rightRoot = new DirectoryNode(Request.Secondary.Remove(0, 3));
      firstTask = new ResolveOperation(leftRoot, Request.Options);
      SizeRules = new FileLineList(Request.Primary);
      secondTask = new TransferOperation(rightRoot, Request.Options, Request.MachineId, ResourceStrings.GetString(64577));
    }
    else if (2 == Request.StatusIndex)
    {
      leftRoot = new DirectoryNode(Request.Primary.Remove(0, 3));
      rightRoot = new DirectoryNode(Request.Secondary.Remove(0, 3));
      SizeRules = new DirectoryNode(Request.Primary.Remove(0, 3));
      TypeRules = new DirectoryNode(Request.Secondary.Remove(0, 3));
      PathRules = new DirectoryNode(Request.Primary.Remove(0, 3));
      secondTask = new TransferOperation(rightRoot, Request.Options, Request.MachineId, ResourceStrings.GetString(64577));
      firstTask = new TransferOperation(leftRoot, Request.Options, Request.MachineId, ResourceStrings.GetString(64548));
    }
    else
    {
      MessageBox.Show(ResourceStrings.GetString(58074), Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      Logger.LogWarning(ResourceStrings.GetString(58074));
      return false;
    }

    // Both tasks run under the same session that was fetched at the start of this method.
    firstTask.session = activeProfile;
    secondTask.session = activeProfile;
    // DateRules is recreated empty on every load; OnSourceProgress fills it as nodes arrive.
    DateRules = new DirectoryNode("") { Kind = NodeKind.d };
    FlagRules = new TreeNode2("", ResourceStrings.GetString(57886)) { Kind = NodeKind.e };
    SizeRules.hvn = System.IO.FileAttributes.Directory;
    PathRules.hvn = System.IO.FileAttributes.Directory;
    TypeRules.hvn = System.IO.FileAttributes.Directory;
    DateRules.hvn = System.IO.FileAttributes.Directory;
    FlagRules.hvn = System.IO.FileAttributes.Directory;
    leftRoot.hvn = System.IO.FileAttributes.Directory;
    rightRoot.hvn = System.IO.FileAttributes.Directory;
    // RebuildDiffer runs last, after every root it may read has been built.
    RebuildDiffer();
    return true;
  }
  /// <summary>
  /// Handlers are attached before dispatch so no event from firstTask is missed; its completion
  /// continues the chain in OnTargetDone.
  /// </summary>
  private void Start2()
  {
    if (false == ValidateAndLoad())
    {
      return;
    }

    firstTask.IsOffline += new EventHandler(OnSourceDone);
    firstTask.jx += new EventHandler<NodeEventArgs>(OnSourceProgress);
    firstTask.Completed += new EventHandler(OnTargetDone);
    HookRegistry.HookFour.Dispatch(firstTask);
    SetStatus(firstTask.DisplayName);
    SetControlsEnabled(true, false);
    sharedCache.ShowMessage(ResourceStrings.GetString(57955));
    sharedCache.Enabled = true;
  }
  /// <summary>
  /// Runs on the UI thread, reposting itself when called from another thread. It only updates the
  /// status text, and skips tasks that are waiting or paused.
  /// </summary>
  private void OnSourceDone(object sender, EventArgs e)
  {
    if (IsDisposed || Disposing)
    {
      return;
    }

    if (InvokeRequired)
    {
      BeginInvoke(new Action(() => OnSourceDone(sender, e)));
      return;
    }

    BaseRequest task = (BaseRequest)sender;
    if (task.IsWaiting || task.IsPaused)
    {
      return;
    }

    SetStatus(task.DisplayName);
  }
  /// <summary>
  /// Appends each node reported by a task under DateRules.
  /// </summary>
  private void OnSourceProgress(object sender, NodeEventArgs e)
  {
    DateRules.AddChild(e.a);
  }
  /// <summary>
  /// Handles completion of firstTask. Disposal is checked again after marshaling because the page
  /// can be disposed between the BeginInvoke post and its execution. A failure shows the error
  /// summary and disables controls; a waiting or paused task only sets status. A success attaches
  /// the same handlers to secondTask and dispatches it.
  /// </summary>
  private void OnTargetDone(object sender, EventArgs e)
  {
    if (IsDisposed || Disposing)
    {
      return;
    }

    if (InvokeRequired)
    {
      BeginInvoke(new Action(() => OnTargetDone(sender, e)));
      return;
    }

    if (IsDisposed || Disposing)
    {
      return;
    }

    BaseRequest task = (BaseRequest)sender;
    if (task.IsFailed)
    {
      string message = ResourceStrings.GetString(57821) + task.ErrorSummary;
      SetStatus(message);
      MessageBox.Show(message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      SetControlsEnabled(false, false);
      return;
    }

    if (task.IsWaiting || task.IsPaused)
    {
      SetStatus(ResourceStrings.GetString(57852));
      SetControlsEnabled(false, false);
      return;
    }

    SetStatus(task.DisplayName);
    secondTask.IsOffline += new EventHandler(OnSourceDone);
    secondTask.jx += new EventHandler<NodeEventArgs>(OnSourceProgress);
    secondTask.Completed += new EventHandler(OnTargetError);
    HookRegistry.HookFour.Dispatch(secondTask);
    SetStatus(secondTask.DisplayName);
    SetControlsEnabled(true, false);
  }
  /// <summary>
  /// Handles completion of secondTask with the same checks as OnTargetDone but with its own
  /// messages; on success it continues with StartSync.
  /// </summary>
  private void OnTargetError(object sender, EventArgs e)
  {
    if (IsDisposed || Disposing)
    {
      return;
    }

    if (InvokeRequired)
    {
      BeginInvoke(new Action(() => OnTargetError(sender, e)));
      return;
    }

    if (IsDisposed || Disposing)
    {
      return;
    }

    BaseRequest task = (BaseRequest)sender;
    if (task.IsFailed)
    {
      string message = ResourceStrings.GetString(57406) + task.ErrorSummary;
      SetStatus(message);
      MessageBox.Show(message, Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      SetControlsEnabled(false, false);
      return;
    }

    if (task.IsWaiting || task.IsPaused)
    {
      SetStatus(ResourceStrings.GetString(57458));
      SetControlsEnabled(false, false);
      return;
    }

    SetStatus(task.DisplayName);
    StartSync();
  }
  /// <summary>
  /// Builds an InitOperation over both roots with a RuleChecker holding one reference, whose
  /// Released event schedules the close timer. Node-click and expand callbacks are wired in so the
  /// operation can drive the list.
  /// </summary>
  private void StartInitialization()
  {
    initJob = new InitOperation(leftRoot, rightRoot, Request.Options)
    {
      session = activeProfile,
      Connection = new RuleChecker
      {
        Persistent = true,
        RefCount = 1L,
        Released = new EventHandler<EntryEventArgs>(ScheduleCloseTimer)
      },
      IsOffline = OnSourceDone,
      jx = OnSourceProgress,
      kl = HandleLeftNodeClicked,
      km = HandleRightNodeClicked,
      kn = ExpandNodes
    };
    HookRegistry.HookFour.Dispatch(initJob);
  }
  /// <summary>
  /// Falls back to StartInitialization when differ is null or its pq_ flag is not true, and
  /// Options.enableContextHelp is off. A null differ makes differ?.pq_ null, which is not equal to
  /// true, so that case enters the branch.
  /// </summary>
  private void StartSync()
  {
    if (differ?.pq_ != true)
    {
      if (!Request.Options.enableContextHelp)
      {
        StartInitialization();
        return;
      }
    }

    // The sync operation gets the current differ, and its completion is routed to
    // ApplyDeferredUpdate; the result is kept in lastResult so Dispose can pause it.
    lastResult = new SyncOperation(leftRoot, rightRoot, Request.Options, differ)
    {
      session = activeProfile,
      IsOffline = OnSourceDone,
      jx = OnSourceProgress,
      Completed = ApplyDeferredUpdate
    };
    SetStatus(lastResult.DisplayName);
    HookRegistry.HookFour.Dispatch(lastResult);
  }
}
