// MainForm2's members that its parts call and no part holds: menu state, title, bucket list loading, account events, nested helpers.
using System;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class MainForm2 : MainForm6
{
    // Opens a folder's objects with a plugin/viewer kind (the "Open With" submenu).
    private delegate void OpenClickHandler(string path, Cookie[] items, Category kind);

    // Applies a setting (or removes it when null) to a folder's objects (the "Enable/Disable" submenu).
    private delegate void PageSaver(string path, Cookie[] items, ConditionBase setting);

    // Window title: product name (with edition), account and open folder.
    private void UpdateTitle()
    {
        this.UpdateTitle(SessionState.Info);
    }

    private void UpdateTitle(NameValueEntry folder)
    {
        string title = Messages.ProductName + (AppState.IsLicensed ? " Pro" : null);
        if (EntryStore.HasCurrent)
        {
            title = title + " - " + EntryStore.Current.Label;
            if (folder != null && !string.IsNullOrEmpty(folder.Key))
            {
                title = title + " - " + folder.FullText;
            }
        }
        this.Text = title;
        this.TrayIcon.Text = title.Length > 63 ? title.Substring(0, 63) : title;
    }

    // The menus that need an account: accounts work, buckets, files, bookmarks.
    private void SetMenuState(bool enabled)
    {
        if (this.fileMenuEntry == null)
        {
            return;
        }
        this.fileMenuEntry.Enabled = enabled;
        this.UndoMenuItem.Enabled = enabled;
        this.saveItem.Enabled = enabled;
        this.fileSettings.Enabled = enabled;
        this.documentService.Enabled = enabled;
    }

    // Items that need only an account (bucket list loaded): create bucket, refresh, paste.
    private void SetToolsEnabled(bool enabled)
    {
        this.ExportMenuItem.Enabled = enabled;
        this.OptionsMenuItem.Enabled = enabled;
        this.headerPanel.Enabled = enabled;
    }

    // Items that act on the selected bucket (tree selection).
    private void SetNavigationEnabled(bool enabled)
    {
        foreach (ToolStripItem item in new ToolStripItem[]
        {
            this.RenameMenuItem, this.CopyMenuItem, this.PasteMenuItem, this.DeleteMenuItem, this.FindMenuItem,
            this.PrintMenuItem, this.ZoomInMenuItem, this.ZoomOutMenuItem, this.ZoomResetMenuItem, this.FitWidthMenuItem,
            this.FitPageMenuItem, this.RotateLeftMenuItem, this.RotateRightMenuItem, this.FlipMenuItem, this.BookmarkAddMenuItem,
            this.BookmarkRemoveMenuItem, this.BookmarkListMenuItem, this.PreviousPageMenuItem, this.NextPageMenuItem,
            this.FirstPageMenuItem, this.LastPageMenuItem, this.GoToPageMenuItem, this.SearchNextMenuItem, this.SearchPrevMenuItem,
            this.SearchAllMenuItem, this.SelectAllMenuItem, this.ClearSelectionMenuItem, this.PropertiesMenuItem,
            this.TitleField, this.ToolbarMenuItem, this.StatusBarMenuItem, this.SideBarMenuItem, this.RulerMenuItem,
            this.GridMenuItem, this.ThumbnailMenuItem, this.OutlineMenuItem, this.ScrollMenuItem, this.LayoutMenuItem,
            this.ThemeMenuItem, this.LanguageMenuItem, this.FontMenuItem, this.ColorMenuItem, this.SizeMenuItem,
            this.RecentMenuItem, this.FavoritesMenuItem, this.PinnedMenuItem, this.WindowMenuItem, this.TabMenuItem,
            this.NewWindowMenuItem, this.CloseWindowMenuItem, this.CloseAllMenuItem, this.NotesMenuItem, this.WatermarkMenuItem,
            this.ReviewMenuItem, this.AccountMenuItem
        })
        {
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }
    }

    // Items that act on the open folder: upload, paste, new folder, refresh, select.
    private void SetEditingEnabled(bool enabled)
    {
        foreach (ToolStripItem item in new ToolStripItem[]
        {
            this.SortMenuItem, this.GroupMenuItem, this.FilterMenuItem, this.TagMenuItem, this.menuRefreshItem, this.UnlockMenuItem,
            this.VersionMenuItem, this.SummarizeMenuItem, this.ExportPdfMenuItem, this.SettingsMenuItem,
            this.ImportMenuItem, this.DiagnosticsMenuItem, this.LogMenuItem, this.RefreshMenuItem, this.enabledItem, this.RetryMenuItem,
            this.StopMenuItem, this.UploadMenuItem, this.DownloadMenuItem, this.ApproveMenuItem
        })
        {
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }
        this.footerPanel.Enabled = enabled;
    }

    // Items that act on the selected objects.
    private void SetViewEnabled(bool enabled)
    {
        foreach (ToolStripItem item in new ToolStripItem[]
        {
            this.ArchiveMenuItem, this.MergeMenuItem, this.SplitMenuItem, this.CommentMenuItem,
            this.LabelMenuItem, this.ShareMenuItem, this.EmailMenuItem, this.ProtectMenuItem, this.LockMenuItem,
            this.HistoryMenuItem, this.RevertMenuItem, this.CompareMenuItem, this.AnnotateMenuItem, this.ExportHtmlMenuItem,
            this.ExportTextMenuItem, this.ExportImageMenuItem, this.PrintPreviewMenuItem, this.HelpMenuItem,
            this.SyncMenuItem, this.CloudMenuItem, this.LocalMenuItem, this.ServerMenuItem,
            this.ConnectMenuItem, this.DisconnectMenuItem, this.ResumeMenuItem, this.PauseMenuItem, this.CancelMenuItem,
            this.StartMenuItem, this.RestartMenuItem, this.QueueMenuItem, this.ScheduleMenuItem, this.SubscribeMenuItem,
            this.UnsubscribeMenuItem, this.FollowMenuItem, this.MuteMenuItem, this.RejectMenuItem
        })
        {
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }
        this.SetSeparatorsVisible(enabled);
        this.SetEditingEnabled(!string.IsNullOrEmpty(SessionState.Path));
    }

    // Status line: count and size of the selected objects, or of the whole folder when nothing is selected.
    private void RefreshSummary(bool all)
    {
        Cookie[] items = all || SessionState.Items.Length == 0 ? this.pendingItems.ToArray() : SessionState.Items;
        long size = items.Sum(item => item.Size);
        this.footerPanel.e(string.Concat(
            string.Format(ResourceStrings.GetString(126887), items.Length, items.Length == 1 ? ResourceStrings.GetString(126781) : ResourceStrings.GetString(126746)),
            ResourceStrings.GetString(126843),
            ByteSizeFormatter.FormatBytesWithCount(size),
            ResourceStrings.GetString(126580)));
    }

    // Upload files into the open folder (the same command as the Files menu's Upload).
    private void ImportFile()
    {
        ExportCommands.t(false);
    }

    // "Delete Bucket": deletes the selected bucket after a confirmation.
    private void SaveCurrentItem()
    {
        NameValueEntry bucket = this.fileSettings.SelectedItem;
        if (bucket == null || string.IsNullOrEmpty(bucket.Key))
        {
            return;
        }
        if (DialogResult.Yes != MessageBox.Show(ResourceStrings.GetString(47706).Replace("&", string.Empty) + ": " + bucket.Key + "?", Messages.ServiceUrl, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
        {
            return;
        }
        HookRegistry.HookFive.DispatchWithCallback(new BucketDeleteRequest(bucket.Key), new EventHandler(this.RefreshPages));
    }

    // "Bucket Information": the selected bucket's details.
    private void ShowAbout()
    {
        NameValueEntry bucket = this.fileSettings.SelectedItem;
        EntryDefinition entry = TrackLookup.FindByName(bucket == null ? SessionState.Path : bucket.Key).FirstOrDefault();
        new EntryInfoForm(entry == null ? null : entry.Key).ShowExistingForm();
    }

    // The account whose bucket list the window shows (a switch to another one loads that one's).
    private string listedTitle;

    // Loads the current account's bucket list; ReloadNodes fills the folder tree when it arrives.
    private void ResetSession(bool clearSession)
    {
        this.CancelLoad();
        this.listedTitle = EntryStore.HasCurrent ? EntryStore.Current.Title : null;
        if (clearSession)
        {
            SessionState.Path = string.Empty;
            this.documentService.Clear();
            this.pendingItems.Clear();
        }
        if (!EntryStore.HasCurrent)
        {
            this.Pages = new CatalogEntry[0];
            this.ReloadNodes(string.Empty, true);
            return;
        }
        this.pendingTask = new DataLoadJob();
        this.pendingTask.Completed = new EventHandler(this.RefreshPages);
        this.documentService.SetStatus(this.pendingTask.DisplayName);
        HookRegistry.HookFive.Dispatch(this.pendingTask);
    }

    // Bucket list loaded (or an account was added): fill the folder tree and open the start folder.
    private void RefreshPages(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.RefreshPages(sender, e)));
            return;
        }
        DataLoadJob job = sender as DataLoadJob;
        if (job == null)
        {
            if (sender is BucketDeleteRequest request && request.IsFailed)
            {
                ErrorReporter.ShowError(request);
            }
            this.ResetSession(false);
            return;
        }
        if ((object)job != (object)this.pendingTask)
        {
            return;
        }
        this.pendingTask = null;
        if (job.IsFailed)
        {
            this.documentService.ShowMessage(job.ErrorSummary, 1);
            return;
        }
        this.documentService.SetStatus(null);
        this.Pages = job.Data.Entries;
        string start = EntryStore.HasCurrent ? EntryStore.Current.LastPath : null;
        if (this.selectedSource != null && !string.IsNullOrEmpty(this.selectedSource.Key))
        {
            start = this.selectedSource.Key;
        }
        this.ReloadNodes(start ?? string.Empty, true);
        if (this.selectedSource != null && !string.IsNullOrEmpty(this.selectedSource.Key))
        {
            NameValueEntry source = this.selectedSource;
            this.selectedSource = null;
            this.SelectNode(source);
        }
    }

    // Account switched or the accounts changed: rebuild the accounts menu.
    private void ResetMenus(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.ResetMenus(sender, e)));
            return;
        }
        this.PopulateMenu();
        this.UpdateTitle();
        if (EntryStore.HasCurrent && EntryStore.Current.Title != this.listedTitle)
        {
            ExportCommands.TrySaveSettings(true);
        }
    }

    // The current account was unlocked: the account menu may now be used.
    private void OnEntryActivated(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnEntryActivated(sender, e)));
            return;
        }
        this.SetMenuState(true);
    }

    // Accounts saved: the tree's icons show the account's bookmarks.
    private void OnEntriesSaved(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnEntriesSaved(sender, e)));
            return;
        }
        if (EntryStore.HasCurrent)
        {
            this.fileSettings.UpdateImageIndexes(EntryStore.Current);
        }
    }

    private void OnEntryDetailsChanged(object sender, EventArgs e)
    {
        this.ResetMenus(sender, e);
    }

    private void OnEntryDetailsReloaded(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnEntryDetailsReloaded(sender, e)));
            return;
        }
        this.ResetSession(false);
    }

    // No account yet: ask for one.
    private void OpenSettingsDialog(object sender, FlaggedNodeEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new Action(() => this.OpenSettingsDialog(sender, e)));
            return;
        }
        using (EntryEditorForm editor = new EntryEditorForm(null, false))
        {
            e.IsFlagged = DialogResult.OK != editor.ShowDialog(this);
            if (!e.IsFlagged)
            {
                e.Node = editor.CurrentEntry;
            }
        }
    }

    // The current account could not be used (wrong password, bad data).
    private void ShowError(object sender, TextEventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.ShowError(sender, e)));
            return;
        }
        this.documentService.ShowMessage(e.Text, 1);
    }

    private void OnSessionChanged(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnSessionChanged(sender, e)));
            return;
        }
        PageWalker walker = (PageWalker)sender;
        if ((object)walker != (object)this.activeRequest)
        {
            return;
        }
        this.loadState.IsFinished = walker.IsDone;
        this.loadState.LastToken = walker.NextToken;
        if (walker.IsFailed)
        {
            this.documentService.ShowMessage(walker.ErrorSummary, 1);
        }
        else
        {
            this.documentService.SetStatus(null);
        }
        this.RefreshSummary(true);
    }

    // A second start posts ActivationMessage after writing its "s3:" argument to the state file: show the window and open the folder.
    protected override void WndProc(ref Message m)
    {
        if (m.Msg == SingleInstance.ActivationMessage)
        {
            this.OnSecondInstance();
            return;
        }
        base.WndProc(ref m);
    }

    private void OnSecondInstance()
    {
        if (this.WindowState == FormWindowState.Minimized || !this.Visible)
        {
            this.RestoreOrMinimize();
        }
        this.Activate();
        string folder = SingleInstance.ReadStateFile();
        if (string.IsNullOrEmpty(folder))
        {
            return;
        }
        if (this.pendingTask != null)
        {
            this.selectedSource = new NameValueEntry(folder);
            return;
        }
        this.SelectNode(new NameValueEntry(folder));
    }

    // Calls OnWorkCompleted on the UI thread.
    private sealed class InvokeState
    {
        public MainForm2 Owner;
        public EventArgs Args;
        public object Target;

        public void Run()
        {
            this.Owner.OnWorkCompleted(this.Target, this.Args);
        }
    }

    // Reloads the accounts menu when the account manager closes.
    private sealed class FormClosedHandler
    {
        public BookmarkBrowser Dialog;
        public MainForm2 Owner;

        public void OnDialogClosed(object sender, FormClosedEventArgs e)
        {
            this.Owner.PopulateMenu();
            this.Owner.UpdateTitle();
        }
    }

    // The "Enable" and "Disable" items of the status submenu.
    private sealed class EnableToggleHandler
    {
        public PageSaver Callback;

        public void OnEnable(object sender, EventArgs e)
        {
            MainForm2.InvokeOnUi(true, this.Callback);
        }

        public void OnDisable(object sender, EventArgs e)
        {
            MainForm2.InvokeOnUi(false, this.Callback);
        }
    }

    private sealed partial class DropDownBuilder
    {
        // One item of the "Open With" submenu: opens the selected objects with that kind.
        internal AppMenuItem BuildMenuItem(Category kind)
        {
            MenuKindHandler handler = new MenuKindHandler();
            handler.Kind = kind;
            handler.Handlers = this.handlers;
            return new AppMenuItem
            {
                Text = kind.Text,
                ClickHandler = new EventHandler(handler.OnClick)
            };
        }
    }

    private sealed class MenuKindHandler
    {
        public Category Kind;
        public OpenClickHandler Handlers;

        public void OnClick(object sender, EventArgs e)
        {
            this.Handlers(SessionState.Path, SessionState.Items, this.Kind);
        }
    }

}

// Deletes an (empty) bucket.
internal sealed class BucketDeleteRequest : BaseRequest
{
    public BucketDeleteRequest(string bucket)
    {
        Identifier = bucket;
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(47706).Replace("&", string.Empty) + " " + Identifier;
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        LogDisplay();
        SendDelete(null);
        LogAndSetInfo(ResourceStrings.GetString(47706).Replace("&", string.Empty) + " " + Identifier);
    }
}

// Raised by the folder tree when a folder is chosen.
internal delegate void ActionHandler(object sender, NameEventArgs e);
