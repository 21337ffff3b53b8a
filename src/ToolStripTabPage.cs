/*
 * An abstract tab page that shows either a whole path from SessionState or one item under it,
 * handing the actual loading to subclass hooks. Refresh loads the path, Show loads one item,
 * Reload chooses between them from SessionState, and Unload clears everything. Each load updates
 * the toolbar, clears content, shuts down the loader and only then calls the hook. Loader events
 * switch the page between enabled and disabled on the UI thread. Every page listens to the same
 * tab control, but only the selected page acts.
 */
using System;
using System.Linq;
using System.Windows.Forms;

internal abstract class ToolStripTabPage : TabPage
{
    private PageToolbar toolbar;
    protected ToolStrip toolStrip;
    /// <summary>
    /// Created during the base constructor, because AttachEvents subscribes to its events, so a
    /// CreateLoader override runs before the derived constructor body.
    /// </summary>
    private readonly Lazy<WorkerPool> loader;
    private readonly TabControl tabControl;
    private TabPage returnTab;
    /// <summary>
    /// Nulling this and currentItem forces the next Refresh or Reload to load instead of returning
    /// early.
    /// </summary>
    private string currentPath;
    private Cookie currentItem;
    /// <summary>
    /// Starts true, so the first UpdateEnabledState(false) really disables the controls.
    /// </summary>
    protected bool contentEnabled = true;

    protected abstract void LoadContent(string path);
    protected abstract void LoadItem(string path, Cookie item);
    protected abstract void InitializeContent();
    protected abstract void ConfigureControls();
    protected abstract void ClearContent();
    protected abstract void SetEnabledState(bool enabled);

    protected WorkerPool Loader
    {
        get { return loader.Value; }
    }

    protected virtual WorkerPool CreateLoader()
    {
        return new WorkerPool(1);
    }

    protected bool IsSelectionEmpty
    {
        get { return string.IsNullOrEmpty(currentItem?.Name); }
    }

    /// <summary>
    /// Returns all session items only while a named item is selected; with a null item or an empty
    /// name it returns an empty array.
    /// </summary>
    protected Cookie[] AvailableItems
    {
        get
        {
            if (!IsSelectionEmpty)
            {
                return SessionState.Items;
            }
            return new Cookie[0];
        }
    }

    protected Cookie SelectedItem
    {
        get { return currentItem; }
    }

    /// <summary>
    /// ConfigureControls and HookControls run after InitializeLayout, so they see the content and
    /// toolbar; only controls present at this point get the key and mouse hooks.
    /// </summary>
    public ToolStripTabPage(TabControl tabControl, string text)
    {
        loader = new Lazy<WorkerPool>(CreateLoader);
        this.tabControl = tabControl;
        InitializeLayout(text);
        AttachEvents();
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        ApplyDpiScaling(ControlDpi.Of(this));
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        ApplyDpiScaling(ControlDpi.Of(this));
    }

    protected virtual void ApplyDpiScaling(int dpi)
    {
        if (toolStrip != null)
        {
            DpiScaling.ScaleToolStripItems(toolStrip, 16, dpi);
        }
    }

    /// <summary>
    /// Resets path and item, so a later Refresh or Reload on the selected tab always reloads.
    /// </summary>
    public void Unload()
    {
        Loader.Shutdown();
        currentPath = null;
        currentItem = null;
        toolbar.c(null, new Cookie[0]);
        ClearContent();
        UpdateEnabledState(false);
    }

    /// <summary>
    /// SelectTab can raise SelectedIndexChanged and so Reload; Refresh then runs as well.
    /// </summary>
    public void Activate()
    {
        currentPath = null;
        currentItem = null;
        tabControl.SelectTab(this);
        Refresh();
    }

    /// <summary>
    /// Returns early when the same path is already shown with no item; for example, if path A shows
    /// an item, calling Refresh reloads A as a whole.
    /// </summary>
    public new virtual void Refresh()
    {
        if (this != tabControl.SelectedTab)
        {
            return;
        }
        if (!EntryStore.HasCurrent || string.IsNullOrEmpty(SessionState.Path))
        {
            Unload();
            return;
        }
        if (SessionState.Path == currentPath && currentItem == null)
        {
            return;
        }
        currentPath = SessionState.Path;
        currentItem = null;
        toolbar.b(currentPath, null);
        ClearContent();
        Loader.Shutdown();
        LoadContent(currentPath);
    }

    /// <summary>
    /// Clears state, makes this tab the selected one and runs Reload.
    /// </summary>
    public void Deactivate()
    {
        currentPath = null;
        currentItem = null;
        tabControl.SelectedTab = this;
        Reload();
    }

    public void Reload()
    {
        if (this != tabControl.SelectedTab)
        {
            return;
        }
        if (!EntryStore.HasCurrent || string.IsNullOrEmpty(SessionState.Path))
        {
            Unload();
            return;
        }
        // Order of checks: no first item loads the path; several items select the first and call
        // LoadItems; an unchanged path and item do nothing; otherwise the first item is shown.
        OnBeforeRefresh();
        if (!SessionState.HasFirst)
        {
            Refresh();
            return;
        }
        if (HasChildItems)
        {
            // Setting the first item makes IsSelectionEmpty false, so AvailableItems returns the
            // whole list.
            currentItem = SessionState.Items.FirstOrDefault();
            LoadItems();
            return;
        }
        if (SessionState.Path == currentPath && SessionState.First == currentItem)
        {
            return;
        }
        Show(SessionState.First, null);
    }

    /// <summary>
    /// If this tab was not selected, SelectTab fires Reload before the rest of Show runs, and Show
    /// then overwrites that state with the given item.
    /// </summary>
    public void Show(Cookie item, TabPage returnTab = null)
    {
        tabControl.SelectTab(this);
        if (!EntryStore.HasCurrent || string.IsNullOrEmpty(SessionState.Path))
        {
            Unload();
            return;
        }
        currentPath = SessionState.Path;
        currentItem = item;
        // Kept for NavigateBack; Reload passes null, leaving no way back.
        this.returnTab = returnTab;
        toolbar.b(currentPath, currentItem);
        ClearContent();
        Loader.Shutdown();
        LoadItem(currentPath, currentItem);
    }

    private void InitializeLayout(string text)
    {
        Text = text;
        Padding = new Padding(3, 3, 3, 2);
        AutoScroll = true;
        InitializeContent();
        Controls.Add(toolbar = new PageToolbar());
        ClearContent();
    }

    private void AttachEvents()
    {
        ConfigureControls();
        tabControl.SelectedIndexChanged += OnTabSelectedIndexChanged;
        Loader.ItemStarting += new ContentChangedHandler(OnLoaderItemStarting);
        Loader.Idle += OnLoaderIdle;
        HookControls(Controls);
    }

    private void HookControls(Control.ControlCollection controls)
    {
        CommonExtensions.ForEach(controls.Cast<Control>(), HookControl);
    }

    private void NavigateBack()
    {
        if (returnTab != null)
        {
            tabControl.SelectedTab = returnTab;
        }
    }

    /// <summary>
    /// When raised off the UI thread, re-runs itself through a blocking Invoke before touching
    /// controls.
    /// </summary>
    private void OnLoaderItemStarting(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            Invoke(new Action(() => OnLoaderItemStarting(sender, e)));
            return;
        }
        UpdateEnabledState(false);
    }

    private void OnLoaderIdle(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            Invoke(new Action(() => OnLoaderIdle(sender, e)));
            return;
        }
        // Re-enables only if an entry and a path still exist.
        UpdateEnabledState(EntryStore.HasCurrent && !string.IsNullOrEmpty(SessionState.Path));
    }

    /// <summary>
    /// Does nothing when the state is unchanged; the flag is written last, after the subclass hook.
    /// </summary>
    private void UpdateEnabledState(bool enabled)
    {
        if (contentEnabled == enabled)
        {
            return;
        }
        toolbar.Enabled = enabled;
        if (toolStrip != null)
        {
            CommonExtensions.ForEach(toolStrip.Controls.Cast<Control>(), control => control.Enabled = enabled);
            CommonExtensions.ForEach(toolStrip.Items.Cast<ToolStripItem>(), item => item.Enabled = enabled);
        }
        SetEnabledState(enabled);
        contentEnabled = enabled;
    }

    protected void NotifyPathSelected()
    {
        toolbar.b(SessionState.Path, null);
    }

    protected virtual void OnBeforeRefresh()
    {
    }

    protected virtual bool HasChildItems
    {
        get { return SessionState.HasMultiple; }
    }

    /// <summary>
    /// The base version only updates the toolbar and stops the loader; it loads no content.
    /// </summary>
    protected virtual void LoadItems()
    {
        toolbar.c(SessionState.Path, SessionState.Items);
        ClearContent();
        Loader.Shutdown();
    }

    /// <summary>
    /// Fires for every tab change; Reload returns at once unless this page is selected.
    /// </summary>
    private void OnTabSelectedIndexChanged(object sender, EventArgs e)
    {
        Reload();
    }

    /// <summary>
    /// Recurses into children, so nested controls also get the Backspace and back-button hooks.
    /// </summary>
    private void HookControl(Control control)
    {
        control.KeyUp += OnControlKeyUp;
        control.MouseClick += OnControlMouseClick;
        HookControls(control.Controls);
    }

    private void OnControlKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Back)
        {
            NavigateBack();
        }
    }

    private void OnControlMouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.XButton1)
        {
            NavigateBack();
        }
    }
}
