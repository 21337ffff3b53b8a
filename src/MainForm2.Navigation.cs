/*
 * Handles the main window's navigation and thread marshalling: panel sizing, event wiring, exit
 * confirmation, splitter grip painting, opening pages and running paged loads. A selection flows
 * from SelectNode to OpenPage, which records the path in EntryStore and SessionState, then to
 * StartLoad, which builds a PageWalker and dispatches it through HookRegistry.HookFive. Each
 * fetched page returns through OnLoadCompleted, which ignores pages from any walker other than
 * activeRequest and appends the rest to documentService and pendingItems. Handlers that may run
 * off the window's thread re-post themselves with BeginInvoke or Invoke before touching controls,
 * and the ref-argument dialogs marshal through AskOnWindow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using cylelin.ui;

internal sealed partial class MainForm2 : MainForm6
{
    /// <summary>
    /// Gives both panels the taller of their two preferred heights at their current widths so they
    /// match; for example, a header preferring 30 and a footer preferring 24 both become 30.
    /// </summary>
    private void UpdatePanelHeights()
    {
        Size size = this.headerPanel.GetPreferredSize(new Size(this.headerPanel.Width, 0));
        int headerHeight = size.Height;
        size = this.footerPanel.GetPreferredSize(new Size(this.footerPanel.Width, 0));
        int height = Math.Max(headerHeight, size.Height);
        this.headerPanel.Height = height;
        this.footerPanel.Height = height;
    }

    private void WireEvents()
    {
        this.headerPanel.Layout += new LayoutEventHandler(this.OnParentLayout);
        this.footerPanel.Layout += new LayoutEventHandler(this.OnChildLayout);
        Recents.ItemRequested += new EventHandler<ItemEventArgs>(this.OnMenuItemSelected);
        Recents.GlobalClick += new EventHandler(this.OnRefreshTray);
        this.Resize += new EventHandler(this.OnResizeMinimize);
        FormClosing += new FormClosingEventHandler(this.ConfirmExit);
        // Both bars share one painter, which casts the sender to SplitContainer, so bottomBar must
        // be a SplitContainer as well.
        this.bottomBar.Paint += new PaintEventHandler(this.DrawSplitterGrip);
        this.mainSplitter.Paint += new PaintEventHandler(this.DrawSplitterGrip);
        // Sets matching heights once at wiring time instead of waiting for the first layout pass.
        this.UpdatePanelHeights();
    }

    /// <summary>
    /// If any hook is registered, a first dialog must return Yes or Retry, or the close is
    /// cancelled. The Retry choice and the close reason go to SyncProgressForm, and the window
    /// closes only when that form returns OK.
    /// </summary>
    private void ConfirmExit(object sender, FormClosingEventArgs e)
    {
        bool retry = false;
        if (HookRegistry.HasAnyHook)
        {
            using (InputDialog dialog = new InputDialog())
            {
                DialogResult result = dialog.ShowDialog();
                if (result != DialogResult.Yes && result != DialogResult.Retry)
                {
                    e.Cancel = true;
                    return;
                }
                retry = result == DialogResult.Retry;
            }
        }
        using (SyncProgressForm progress = new SyncProgressForm(e.CloseReason, retry))
        {
            e.Cancel = progress.ShowDialog() != DialogResult.OK;
        }
    }

    /// <summary>
    /// Toggles between states. From Normal it hides the window first when StartMinimized is on,
    /// then minimizes it. Any other state, Maximized included, takes the restore path.
    /// </summary>
    private void RestoreOrMinimize()
    {
        if (WindowState == FormWindowState.Normal)
        {
            if (AppSettings.Instance.StartMinimized.Enabled)
            {
                this.Hide();
            }
            WindowState = FormWindowState.Minimized;
            return;
        }
        base.Show();
        NativeMethods.ActivateWindow(this.Handle);
        WindowState = FormWindowState.Normal;
        // The tray icon stays visible when AutoStart is on.
        if (TrayIcon.Visible && !AppSettings.Instance.AutoStart.Enabled)
        {
            TrayIcon.Visible = false;
        }
    }

    /// <summary>
    /// Paints three dots across the middle of the splitter bar, spaced along the bar by a
    /// DPI-scaled 10. Each dot is a dark circle with a light circle one scaled unit down and right,
    /// giving a raised look.
    /// </summary>
    private void DrawSplitterGrip(object sender, PaintEventArgs e)
    {
        SplitContainer splitter = sender as SplitContainer;
        Point[] points = new Point[3];
        int width = splitter.Width;
        int height = splitter.Height;
        int distance = splitter.SplitterDistance;
        int splitterWidth = splitter.SplitterWidth;
        int spacing = DpiScaling.ScaleValue(10, ControlDpi.Of(this));
        int offset = DpiScaling.ScaleValue(2, ControlDpi.Of(this));
        int shift = DpiScaling.ScaleValue(1, ControlDpi.Of(this));
        int dotSize = DpiScaling.ScaleValue(3, ControlDpi.Of(this));
        if (splitter.Orientation == Orientation.Horizontal)
        {
            // In Horizontal orientation the bar runs across, so SplitterDistance is a Y value. For
            // width 400, distance 200 and bar width 6, the unscaled dots sit at (190,203),
            // (200,203) and (210,203).
            points[0] = new Point(width / 2, distance + splitterWidth / 2);
            points[1] = new Point(points[0].X - spacing, points[0].Y);
            points[2] = new Point(points[0].X + spacing, points[0].Y);
        }
        else
        {
            points[0] = new Point(distance + splitterWidth / 2, height / 2);
            points[1] = new Point(points[0].X, points[0].Y - spacing);
            points[2] = new Point(points[0].X, points[0].Y + spacing);
        }
        foreach (Point point in points)
        {
            Point dot = point;
            // Moves the circle's corner up and left by offset so the 3-unit circle lies about the
            // point rather than below and right of it.
            dot.Offset(-offset, -offset);
            e.Graphics.FillEllipse(SystemBrushes.ControlDark, new Rectangle(dot, new Size(dotSize, dotSize)));
            dot.Offset(shift, shift);
            e.Graphics.FillEllipse(SystemBrushes.ControlLight, new Rectangle(dot, new Size(dotSize, dotSize)));
        }
    }

    /// <summary>
    /// Persists LastPath only when it differs, which avoids a save on every revisit. A failed save
    /// is logged as a warning, and SessionState.Path is still set.
    /// </summary>
    private void OpenPage(string key)
    {
        this.UpdateTitle(new NameValueEntry(key));
        if (EntryStore.HasCurrent && EntryStore.Current.LastPath != key)
        {
            EntryStore.Current.LastPath = key;
            try
            {
                EntryStore.Save();
            }
            catch (Exception ex)
            {
                Logger.LogWarning(string.Format(ResourceStrings.GetString(125110), (object)ex));
            }
        }
        SessionState.Path = key;
    }

    private void SelectNode(NameValueEntry node)
    {
        // When the current entry has rules and the tree lacks this key, that entry's rule set is
        // replaced with a fresh RuleSet3(0) and the nodes are reloaded, so the key can exist
        // before it is selected.
        if (EntryStore.HasCurrent && CurrentEntry.HasRules && !this.fileSettings.Nodes.ContainsKey(node.Key))
        {
            this.ItemsByKey[EntryStore.Current.Title] = new RuleSet3(0);
            this.ReloadNodes(node.Key, false, false);
        }
        // The page is recorded and titled first, then highlighted in the tree, then loaded.
        this.OpenPage(node.Key);
        this.fileSettings.SelectNodeByKey(node.Key);
        this.StartLoad(node.Key, node.Value, null);
    }

    private void ApplyStatusOnUi(object sender, Refresher.SettingChange e)
    {
        if (this.InvokeRequired)
        {
            // BeginInvoke queues the call and returns at once, so the raising thread is not
            // blocked while the title updates.
            this.BeginInvoke(new Action(() => this.ApplyStatusOnUi(sender, e)));
            return;
        }
        this.UpdateTitle();
        this.ResetSession(e.ClearSession);
    }

    private void ApplyProgressOnUi(object sender, Refresher.PageLoadRequest e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.ApplyProgressOnUi(sender, e)));
            return;
        }
        // Continues the current session's path and title from the request's token.
        this.StartLoad(SessionState.Path, SessionState.Title, e.Token);
    }

    private void MarkRefreshPending(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.MarkRefreshPending(sender, e)));
            return;
        }
        this.menuBuilt = true;
        this.AddHelpMenuItem();
    }

    private void AddHelpMenuItem()
    {
        // Repeated calls add no second item while the existing one is still on the strip. If it
        // was removed, a new one is created and added.
        if (this.ExitMenuItem != null && MainMenuStrip.Items.Contains(this.ExitMenuItem))
        {
            return;
        }
        this.ExitMenuItem = new AppMenuItem
        {
            Text = ResourceStrings.GetString(125022),
            Alignment = ToolStripItemAlignment.Right,
            ClickHandler = new EventHandler(this.OnRunDefaultAction)
        };
        MainMenuStrip.Items.Add(this.ExitMenuItem);
    }

    private void ShowFileCountMessage(int count, long size)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.ShowFileCountMessage(count, size)));
            return;
        }
        // Count 1 picks the singular resource string, while 0 and anything larger pick the plural
        // one.
        this.documentService.ShowMessage(string.Concat(
            string.Format(ResourceStrings.GetString(126887), (object)count, (object)(count == 1 ? ResourceStrings.GetString(126781) : ResourceStrings.GetString(126746))),
            ResourceStrings.GetString(126843),
            ByteSizeFormatter.FormatBytesWithCount(size),
            ResourceStrings.GetString(126580)), 7);
    }

    private int ShowPrompt(string text, out bool confirmed)
    {
        if (this.InvokeRequired)
        {
            // Asked from a transfer's thread: the dialog is shown on the window's (Mono's X11 driver hangs on a dialog of another thread).
            bool toAll = false;
            // Lambdas cannot capture out parameters, so the answer goes through the local toAll
            // and is copied out after the synchronous Invoke returns.
            int selection = (int)this.Invoke(new Func<int>(() => this.ShowPrompt(text, out toAll)));
            confirmed = toAll;
            return selection;
        }
        using (SelectionForm form = new SelectionForm(text))
        {
            form.ShowDialog();
            confirmed = form.IsConfirmed;
            // Returns the form's Selection however the dialog was closed.
            return form.Selection;
        }
    }

    // A password prompt asked from a transfer's thread is shown on the window's, as ShowPrompt does; false on the window's thread.
    private bool AskOnWindow(PasswordPrompt prompt, string text, ref SortField field, ref bool keepOpen, ref string input)
    {
        // On the window's thread it returns false so the caller shows its own dialog.
        if (!this.InvokeRequired)
        {
            return false;
        }
        // The ref arguments are copied to locals because a lambda cannot capture ref parameters.
        // Invoke blocks until the prompt returns, so the copies back below see its answers.
        SortField answer = field;
        bool remember = keepOpen;
        string password = input;
        this.Invoke(new Action(() => prompt(text, ref answer, ref remember, ref password)));
        field = answer;
        keepOpen = remember;
        input = password;
        return true;
    }

    private void ShowEditDialog(string text, ref SortField field, ref bool keepOpen, ref string input)
    {
        // Passes itself as the prompt, so the marshalled call re-enters on the window's thread,
        // where AskOnWindow returns false.
        if (this.AskOnWindow(this.ShowEditDialog, text, ref field, ref keepOpen, ref input))
        {
            return;
        }
        using (MainForm form = new MainForm(text) { InputText = input })
        {
            form.ShowDialog();
            field = form.selection;
            keepOpen = form.KeepOpen;
            input = form.InputText;
        }
    }

    private void ShowFilterDialog(string text, ref SortField field, ref bool keepOpen, ref string input)
    {
        if (this.AskOnWindow(this.ShowFilterDialog, text, ref field, ref keepOpen, ref input))
        {
            return;
        }
        using (FilterDialog form = new FilterDialog(text) { InputText = input })
        {
            form.ShowDialog();
            field = form.Selection;
            keepOpen = form.KeepOpen;
            input = form.InputText;
        }
    }

    private void ShowOptionsDialog(object sender, BaseRequest.MessageEventArgs e)
    {
        using (FolderPickerForm form = new FolderPickerForm(e.Message))
        {
            // e.Result is set only on OK and is otherwise left as the caller had it.
            if (DialogResult.OK == form.ShowDialog())
            {
                e.Result = form.InputText;
            }
        }
    }

    private void StartLoad(string path, string title, string token)
    {
        // Nothing is started while SessionState.Ready is true.
        if (SessionState.Ready)
        {
            return;
        }
        this.documentService.Clear();
        // Pauses the previous walker before a new one replaces activeRequest.
        this.CancelLoad();
        this.loadState.IsFinished = false;
        this.loadState.LastToken = null;
        // A null or empty token means a fresh load, so loadState is fully reset. A token continues
        // an earlier load and keeps the rest of its state.
        if (string.IsNullOrEmpty(token))
        {
            this.loadState.Reset();
        }
        string filter = this.footerPanel.IncludeAll ? null : ResourceStrings.GetString(126347);
        this.activeRequest = new PageWalker(path, title, filter)
        {
            MaxPages = AppSettings.Instance.CompactView.Enabled ? AppSettings.Instance.BatchSize.Value / 1000 : 0,
            NextToken = token,
            PageFetched = new EventHandler<PairEventArgs>(this.OnLoadCompleted),
            Completed = new EventHandler(this.OnSessionChanged)
        };
        // Cleared before dispatch so the new walker's items are not mixed with the old ones.
        this.pendingItems.Clear();
        HookRegistry.HookFive.Dispatch(this.activeRequest);
        this.documentService.SetStatus(this.activeRequest.DisplayName);
    }

    private void CancelLoad()
    {
        // Only a request that has not succeeded is paused.
        if (this.activeRequest != null && !this.activeRequest.IsSucceeded)
        {
            this.activeRequest.Pause();
        }
    }

    private void OnLoadCompleted(object sender, PairEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnLoadCompleted(sender, e)));
            return;
        }
        PageWalker walker = (PageWalker)sender;
        // Pages from a walker that a later StartLoad has replaced are dropped here.
        if ((object)walker != (object)this.activeRequest)
        {
            return;
        }
        SessionState.Title = e.Second.Prefix;
        if (AppSettings.Instance.CompactView.Enabled)
        {
            // In compact view each page's continuation token is kept in loadState.
            this.loadState.PushToken(walker.NextToken);
        }
        this.documentService.AppendPage(e.Second, walker.IsDone, this.footerPanel.IncludeAll);
        this.documentService.SetStatus(walker.DisplayName);
        this.pendingItems.AddRange(e.Second.Items);
    }
}
