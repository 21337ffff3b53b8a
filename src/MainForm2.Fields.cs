/*
 * Keeps a filter for each profile in ItemsByKey, keyed by the current entry's title, and rebuilds
 * the item tree to match it. A filter is chosen from the recent-filter menu (BuildRecentMenu) or
 * from the filter dialog (EditSettings), and both paths end in ReloadNodes. ReloadNodes refills
 * the tree from Pages and the profile's children. When nothing is visible it clears all loaded
 * state, and otherwise it re-raises the tree's selection handlers. Handlers for events that can
 * arrive off the UI thread check disposal and marshal with Invoke or BeginInvoke, while
 * isConfigured and isPromptOpen record the applied theme and guard against re-entry.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class MainForm2 : MainForm6
{
    /// <summary>
    /// Filter for each profile, keyed by the current entry's title; read through CurrentEntry and
    /// written by StoreEntry and EditSettings.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, RuleSet3> ItemsByKey;
    private DataLoadJob pendingTask;
    private CatalogEntry[] Pages;
    /// <summary>
    /// True only while ReloadNodes repopulates the tree; it is reset in a finally block.
    /// </summary>
    private bool isUpdating;
    /// <summary>
    /// Dark-theme state last applied, compared against the setting in OnHandleCreated and
    /// UpdateTheme.
    /// </summary>
    private bool isConfigured;
    private System.Windows.Forms.TabControl MainTabs;
    private TransferTab generalTab;
    private ListTabPage backupCommand;
    private FilesPage copyCommand;
    private ProfilePage deleteCommand;
    private TransferMonitorTab moveCommand;
    private PreviewTab pluginTab;
    private SearchResultsForm activePage;
    private LogTab aboutTab;
    private DocumentService documentService;
    private FooterPanelControl footerPanel;
    private LoadStateTracker loadState;
    private IconTreeView fileSettings;
    private HeaderPanelControl headerPanel;
    private System.Windows.Forms.NotifyIcon trayIcon;
    /// <summary>
    /// Password prompt, created the first time Window is read.
    /// </summary>
    private readonly System.Lazy<PasswordPromptForm> lazyWindow;
    /// <summary>
    /// Set while the prompt is shown modally, so a second request activates the open prompt instead
    /// of reopening it.
    /// </summary>
    private bool isPromptOpen;
    private NameValueEntry selectedSource;
    private FolderNameDialog2 aboutDialog;
    private readonly AppMenuItem rootMenu;
    private AppMenuItem fileMenuEntry;
    private AppMenuItem ExportMenuItem;
    private AppMenuItem RenameMenuItem;
    private AppMenuItem ReloadMenuItem;
    private AppMenuItem CopyMenuItem;
    private AppMenuItem PasteMenuItem;
    private AppMenuItem DeleteMenuItem;
    private AppMenuItem FindMenuItem;
    private AppMenuItem PrintMenuItem;
    private AppMenuItem ZoomInMenuItem;
    private AppMenuItem ZoomOutMenuItem;
    private AppMenuItem ZoomResetMenuItem;
    private AppMenuItem FitWidthMenuItem;
    private AppMenuItem FitPageMenuItem;
    private AppMenuItem RotateLeftMenuItem;
    private AppMenuItem RotateRightMenuItem;
    private AppMenuItem FlipMenuItem;
    private AppMenuItem BookmarkAddMenuItem;
    private AppMenuItem BookmarkRemoveMenuItem;
    private AppMenuItem BookmarkListMenuItem;
    private AppMenuItem PreviousPageMenuItem;
    private AppMenuItem NextPageMenuItem;
    private AppMenuItem FirstPageMenuItem;
    private AppMenuItem LastPageMenuItem;
    private AppMenuItem GoToPageMenuItem;
    private AppMenuItem SearchNextMenuItem;
    private AppMenuItem SearchPrevMenuItem;
    private AppMenuItem SearchAllMenuItem;
    private AppMenuItem ConfirmMenuItem;
    private AppMenuItem HighlightMenuItem;
    private AppMenuItem menuEnableItem;
    private AppMenuItem OpenFirstItemMenuItem;
    private AppMenuItem SelectAllMenuItem;
    private AppMenuItem ClearSelectionMenuItem;
    private AppMenuItem UndoMenuItem;
    private AppMenuItem ArchiveMenuItem;
    private AppMenuItem MergeMenuItem;
    private AppMenuItem SplitMenuItem;
    private AppMenuItem SortMenuItem;
    private AppMenuItem FilterMenuItem;
    private AppMenuItem GroupMenuItem;
    private AppMenuItem TagMenuItem;
    private AppMenuItem CommentMenuItem;
    private AppMenuItem LabelMenuItem;
    private AppMenuItem menuRefreshItem;
    private System.Windows.Forms.ToolStripSeparator separatorShift;
    private AppMenuItem menuShiftItem;
    private AppMenuItem ShareMenuItem;
    private AppMenuItem EmailMenuItem;
    private AppMenuItem ProtectMenuItem;
    private AppMenuItem LockMenuItem;
    private AppMenuItem UnlockMenuItem;
    private AppMenuItem VersionMenuItem;
    private AppMenuItem separatorLower;
    private readonly System.Windows.Forms.ToolStripSeparator separatorMiddle;
    private AppMenuItem HistoryMenuItem;
    private AppMenuItem RevertMenuItem;
    private AppMenuItem CompareMenuItem;
    private AppMenuItem AnnotateMenuItem;
    private AppMenuItem SummarizeMenuItem;
    private AppMenuItem ExportPdfMenuItem;
    private AppMenuItem ExportHtmlMenuItem;
    private AppMenuItem ExportTextMenuItem;
    private AppMenuItem ExportImageMenuItem;
    private readonly System.Windows.Forms.ToolStripSeparator ExportDataMenuItem;
    private AppMenuItem PrintPreviewMenuItem;
    private readonly System.Windows.Forms.ToolStripSeparator separatorTop;
    private AppMenuItem SettingsMenuItem;
    private AppMenuItem HelpMenuItem;
    private AppMenuItem saveItem;
    private AppMenuItem AboutMenuItem;
    private AppMenuItem UpdateMenuItem;
    private AppMenuItem CheckUpdateMenuItem;
    private AppMenuItem ToolsThirdItem;
    private AppMenuItem ToolsFourthItem;
    private AppMenuItem ToolsFifthItem;
    private AppMenuItem ToolsSixthItem;
    private AppMenuItem ToolsSeventhItem;
    private AppMenuItem ToolsEighthItem;
    private AppMenuItem PropertiesMenuItem;
    private AppMenuItem ToolsOpenFirstItem;
    private AppMenuItem ToolsTenthItem;
    private AppMenuItem ToolsEleventhItem;
    private AppMenuItem ToolsTwelfthItem;
    private AppMenuItem undoItem;
    private AppMenuItem redoItem;
    private AppMenuItem HelpTopicMenuItem;
    private AppMenuItem HelpIndexMenuItem;
    private AppMenuItem HelpSearchMenuItem;
    private AppMenuItem HelpOnlineMenuItem;
    private AppMenuItem WebSiteMenuItem;
    private AppMenuItem AboutDialogMenuItem;
    private AppMenuItem HelpTopMenu;
    private AppMenuItem settingsMenuItem;
    private AppMenuItem ExitMenuItem;
    private bool menuBuilt;
    private AppMenuItem OptionsMenuItem;
    private AppMenuItem TitleField;
    private AppMenuItem ShowBarsMenuItem;
    private AppMenuItem ToolbarMenuItem;
    private AppMenuItem StatusBarMenuItem;
    private AppMenuItem SideBarMenuItem;
    private AppMenuItem RulerMenuItem;
    private AppMenuItem GridMenuItem;
    private AppMenuItem ThumbnailMenuItem;
    private AppMenuItem OutlineMenuItem;
    private AppMenuItem ScrollMenuItem;
    private AppMenuItem LayoutMenuItem;
    private AppMenuItem ThemeMenuItem;
    private AppMenuItem LanguageMenuItem;
    private AppMenuItem FontMenuItem;
    private AppMenuItem ColorMenuItem;
    private AppMenuItem SizeMenuItem;
    private AppMenuItem RecentMenuItem;
    private AppMenuItem FavoritesMenuItem;
    private AppMenuItem PinnedMenuItem;
    private AppMenuItem WindowMenuItem;
    private AppMenuItem TabMenuItem;
    private AppMenuItem NewWindowMenuItem;
    private AppMenuItem CloseWindowMenuItem;
    private AppMenuItem CloseAllMenuItem;
    private AppMenuItem NotesMenuItem;
    private AppMenuItem WatermarkMenuItem;
    private AppMenuItem ReviewMenuItem;
    private AppMenuItem logItem;
    private AppMenuItem consoleItem;
    private AppMenuItem AccountMenuItem;
    private AppMenuItem SyncMenuItem;
    private AppMenuItem CloudMenuItem;
    private AppMenuItem LocalMenuItem;
    private AppMenuItem ImportMenuItem;
    private AppMenuItem DiagnosticsMenuItem;
    private AppMenuItem LogMenuItem;
    private AppMenuItem RefreshMenuItem;
    private AppMenuItem ServerMenuItem;
    private AppMenuItem ConnectMenuItem;
    private AppMenuItem enabledItem;
    private System.Windows.Forms.ToolStripSeparator firstSeparator;
    private AppMenuItem helpMenu;
    private AppMenuItem DisconnectMenuItem;
    private AppMenuItem ResumeMenuItem;
    private AppMenuItem PauseMenuItem;
    private AppMenuItem CancelMenuItem;
    private AppMenuItem RetryMenuItem;
    private AppMenuItem StopMenuItem;
    private AppMenuItem aboutItem;
    private readonly System.Windows.Forms.ToolStripSeparator secondSeparator;
    private AppMenuItem StartMenuItem;
    private AppMenuItem RestartMenuItem;
    private AppMenuItem QueueMenuItem;
    private AppMenuItem ScheduleMenuItem;
    private AppMenuItem UploadMenuItem;
    private AppMenuItem DownloadMenuItem;
    private AppMenuItem SubscribeMenuItem;
    private AppMenuItem UnsubscribeMenuItem;
    private AppMenuItem FollowMenuItem;
    private readonly System.Windows.Forms.ToolStripSeparator thirdSeparator;
    private AppMenuItem MuteMenuItem;
    private readonly System.Windows.Forms.ToolStripSeparator fourthSeparator;
    private AppMenuItem ApproveMenuItem;
    private AppMenuItem RejectMenuItem;
    private PageWalker activeRequest;
    private readonly System.Collections.Generic.List<Cookie> pendingItems;
    private System.ComponentModel.IContainer components;
    private DpiAwareSplitContainer mainSplitter;
    private DpiAwareSplitContainer bottomBar;

    /// <summary>
    /// Falls back to a new empty RuleSet3 when there is no current entry or no stored filter. That
    /// instance is never added to ItemsByKey, so changes made to it are not kept.
    /// </summary>
    private RuleSet3 CurrentEntry => EntryStore.HasCurrent && ItemsByKey.TryGetValue(EntryStore.Current.Title, out var entry) ? entry : new RuleSet3();

    private void BuildRecentMenu()
    {
        // The loop can end only because disposing an item takes it out of this collection; index 0
        // is always the next remaining item.
        var layoutMenu = headerPanel.ew_;
        while (layoutMenu.Count > 0)
        {
            layoutMenu[0].Dispose();
        }

        // With no current entry the menu is left empty.
        if (!EntryStore.HasCurrent)
        {
            return;
        }

        // The title is captured so that a later click only applies if the same profile is still
        // current (StoreEntry checks this).
        var profile = EntryStore.Current.Title;

        var fontLayout = CurrentEntry;

        // Presets are matched to the active filter by comparing serialized JSON text, so the menu
        // ticks the preset whose JSON equals this one.
        var presetName = fontLayout.ToJson();

        FilterHistory.LevelZero.Reload();

        // History is reloaded first so the seven recent presets requested reflect its latest
        // stored state.
        var presets = FilterHistory.LevelZero.GetRecent(7);

        for (var i = 0; i < presets.Length; i++)
        {
            var preset = presets[i];

            // Each handler captures the preset declared inside this iteration, so every item
            // stores its own preset.
            layoutMenu.Add(new AppMenuItem()
            {
                Text = preset.ToString(),
                Checked = preset.ToJson() == presetName,
                ClickHandler = (sender, args) => StoreEntry(preset, profile)
            });
        }

        // A disabled placeholder appears when history returned no presets.
        if (layoutMenu.Count == 0)
        {
            layoutMenu.Add(new System.Windows.Forms.ToolStripMenuItem(ResourceStrings.GetString(59373)) { Enabled = false });
        }

        // Adds a clear item, enabled only when the active filter has rules, which stores an empty
        // RuleSet3, plus an item that opens the full filter dialog.
        layoutMenu.AddRange(new System.Windows.Forms.ToolStripItem[]
        {
            new System.Windows.Forms.ToolStripSeparator(),
            new AppMenuItem()
            {
                Text = ResourceStrings.GetString(59207),
                Enabled = fontLayout.HasRules,
                ClickHandler = (sender, args) => StoreEntry(new RuleSet3(), profile)
            },
            new AppMenuItem()
            {
                Text = ResourceStrings.GetString(53151),
                ClickHandler = (sender, args) => EditSettings()
            }
        });
    }

    /// <summary>
    /// A click from a menu built for another profile is ignored. Otherwise the filter is recorded
    /// in history, stored for the title, and the tree is rebuilt keeping the selected item without
    /// forcing events.
    /// </summary>
    private void StoreEntry(RuleSet3 entry, string title)
    {
        if (!EntryStore.HasCurrent || title != EntryStore.Current.Title)
        {
            return;
        }

        FilterHistory.LevelZero.Add(entry);

        ItemsByKey[title] = entry;

        ReloadNodes(fileSettings.SelectedItem.FullText, false);
    }
    private void EditSettings()
    {
        if (!EntryStore.HasCurrent)
        {
            return;
        }

        var profile = EntryStore.Current.Title;

        // Combines the profile's entries with the named Pages and keeps named entries only. It
        // groups by name ignoring case, keeping the first of each group, so "Alpha" and "alpha"
        // give one option, then sorts by name ignoring case.
        var headers = EntryStore.Current.Entries.Concat(Pages.Where(PredicateCache.Instance.IsNamed).Select(PredicateCache.Instance.ToConfigEntry)).ToArray().Where(PredicateCache.Instance.IsNamedEntry).GroupBy(PredicateCache.Instance.GetEntryName, StringComparer.OrdinalIgnoreCase).Select(PredicateCache.Instance.FirstEntry).OrderBy(PredicateCache.Instance.GetEntryName, StringComparer.OrdinalIgnoreCase).Select(PredicateCache.Instance.ToHistoryItem);

        // A blank option (empty text, null value) is placed before the names.
        using (var fontDialog = new EntryFilterDialog(CurrentEntry, 
            
            new[] { new SelectionOption(string.Empty, null) }.Concat(headers).ToArray()))
        {
            if (System.Windows.Forms.DialogResult.OK != fontDialog.ShowDialog())
            {
                return;
            }

            // The modal dialog can outlast a profile switch, so a result for a profile that is no
            // longer current is dropped.
            if (!EntryStore.HasCurrent || profile != EntryStore.Current.Title)
            {
                return;
            }

            ItemsByKey[profile] = fontDialog.Result;
        }

        // Reached only after OK with the same profile still current.
        ReloadNodes(fileSettings.SelectedItem.FullText, false);
    }
    /// <summary>
    /// key is the node to select after the rebuild. force raises the selection handlers even when
    /// the selection is unchanged, and notify false stops after the title update.
    /// </summary>
    private void ReloadNodes(string key, bool force, bool notify = true)
    {
        if (!EntryStore.HasCurrent)
        {
            return;
        }

        var profile = EntryStore.Current;

        var currentFilter = CurrentEntry;

        // Captured before the tree is cleared so the old selection can be compared with the new
        // one below.
        var currentPrefix = fileSettings.SelectedItem.FullText;

        // A null child list is treated as empty.
        var bookmarks = profile.Children ?? new NameValueEntry[] { };
        // AllVisible keeps the pages that pass HasHlh and are accepted by the current filter.
        // AllVisibleBookmarks drops children flagged HasNoName.
        var bookmarkPrefixes = new
        {
            ByProfile = Pages.ToLookup(PredicateCache.Instance.GetKey, PredicateCache.Instance.GetDisplayName),
            AllVisible = Pages.Where(PredicateCache.Instance.HasHlh).Where(z => currentFilter.Evaluate(z.Note, z.Created, z.Name, 0L, z.Note)).Select(PredicateCache.Instance.ToInfo).ToArray(),
            AllVisibleBookmarks = bookmarks.Where(z => !z.HasNoName).ToArray()
        };

        // BeginUpdate/EndUpdate wrap the rebuild, and the finally block ends the update and clears
        // isUpdating even if populating throws.
        fileSettings.BeginUpdate();

        isUpdating = true;

        try
        {
            fileSettings.ClearItems();

            fileSettings.AddRootItems(bookmarkPrefixes.AllVisible);

            fileSettings.AddChildItems(bookmarkPrefixes.AllVisibleBookmarks);

            fileSettings.UpdateImageIndexes(profile);

            fileSettings.SelectNodeByKey(key);
        }
        finally
        {
            isUpdating = false;

            fileSettings.EndUpdate();
        }

        // Receives whether a filter is active, the top-level node count now shown and the
        // unfiltered total of pages plus children, for example 3 shown out of 4 pages and 6
        // children.
        headerPanel.d(currentFilter.HasRules, fileSettings.Nodes.Count, Pages.Length + bookmarks.Length);

        // Tools stay enabled even when the filter hides everything, so the filter can still be
        // changed.
        SetToolsEnabled(true);

        SetNavigationEnabled(fileSettings.HasItems);

        // An empty tree cancels any load and resets the path, document, pending items, footer text
        // and load state. It also disables editing and viewing and unloads every ToolStripTabPage,
        // then returns without raising selection events.
        if (!fileSettings.HasItems)
        {
            CancelLoad();

            activeRequest = null;

            SessionState.Path = string.Empty;

            documentService.Clear();

            pendingItems.Clear();

            footerPanel.e(string.Empty);

            loadState.Reset();

            loadState.IsFinished = false;

            loadState.LastToken = null;

            SetEditingEnabled(false);

            SetViewEnabled(false);

            foreach (var tab in MainTabs.TabPages.OfType<ToolStripTabPage>())
            {
                tab.Unload();
            }

            return;
        }

        // The selection after SelectNodeByKey, which may differ from key if that node was filtered
        // out.
        var path = fileSettings.SelectedItem.FullText;

        UpdateTitle(new NameValueEntry(path));

        if (!notify)
        {
            return;
        }

        // For example, if "A" was selected before and is selected again after the rebuild, no
        // events fire unless force is true.
        if (!force && currentPrefix == path)
        {
            return;
        }

        // ItemSelectedHandler is invoked before SelectionChangedHandler, each only if set.
        fileSettings.ItemSelectedHandler?.Invoke(fileSettings, new NameEventArgs { Name = path });

        fileSettings.SelectionChangedHandler?.Invoke(fileSettings, System.EventArgs.Empty);
    }


    /// <summary>
    /// Built on first access only, so the click and FormClosing handlers are attached once.
    /// </summary>
    private System.Windows.Forms.NotifyIcon TrayIcon
    {
        get
        {
            if (trayIcon == null)
            {
                trayIcon = new System.Windows.Forms.NotifyIcon
                {
                    Icon = Icon,
                    Text = ResourceStrings.GetString(45899),
                    ContextMenuStrip = BuildTrayMenu(),
                };

                trayIcon.MouseClick += HandleTrayMouseUp;

                FormClosing += OnFormClosingDisposeTray;
            }

            return trayIcon;
        }
    }

    public PasswordPromptForm Window => lazyWindow.Value;

    protected override Size BaseMinimumSize => new(640, 480);

    /// <summary>
    /// isConfigured starts false, so if the dark theme is on when the handle is first created, the
    /// display is refreshed. isConfigured itself is not updated here.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);

        if (isConfigured != AppSettings.Instance.UsesDarkTheme)
        {
            base.RefreshDisplay();
        }
    }

    /// <summary>
    /// Acts only when the layout setting reports Changed and the form still has a live handle.
    /// </summary>
    private void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
    {
        if (OperationOutcome.Changed != AppSettings.Instance.Layout || IsDisposed || Disposing || !IsHandleCreated)
        {
            return;
        }

        if (InvokeRequired)
        {
            try
            {
                // BeginInvoke queues the update without blocking the raising thread. The handle
                // can be destroyed between the check above and this call, and that
                // InvalidOperationException is ignored.
                BeginInvoke(new System.Action(UpdateTheme));
            }
            catch (System.InvalidOperationException)
            {
            }

            return;
        }

        UpdateTheme();
    }

    /// <summary>
    /// Does nothing unless the theme differs from the last applied one. The new state is recorded
    /// before every form is refreshed.
    /// </summary>
    private void UpdateTheme()
    {
        var isDarkMode = AppSettings.Instance.UsesDarkTheme;

        if (isConfigured == isDarkMode)
        {
            return;
        }

        isConfigured = isDarkMode;

        MainForm6.RefreshAllForms();
    }

    /// <summary>
    /// The three export calls run before base.OnShown, so they happen before any Shown event
    /// subscriber runs.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        ExportCommands.TrySaveSettings(false);

        ExportCommands.SubscribeDayChange();

        ExportCommands.CheckDateStamp();

        base.OnShown(e);
    }

    /// <summary>
    /// Connects static events to this form's handlers. The static events keep references to the
    /// form while subscribed.
    /// </summary>
    private void SubscribeGlobalEvents()
    {
        Refresher.hox += ApplyStatusOnUi;
        Refresher.hoz += ApplyProgressOnUi;
        ExportCommands.StateChanged += MarkRefreshPending;
        ExportCommands.ItemsChanged += ShowFileCountMessage;
        RuleChecker.Resolver += ShowPrompt;
        DelegatingResolver.Resolver += ShowEditDialog;
        DelegatingResolver.FallbackResolve += ShowFilterDialog;
        BaseRequest.MessageFilter += ShowOptionsDialog;
    }

    private void SubscribeAppEvents()
    {
        ConfigItem3.Validating += OnEditRequested;
        ConfigItem3.Changed += OnSettingsChanged;
        EntryStore.Resolving += OpenSettingsDialog;
        EntryStore.EntryAdded += RefreshPages;
        EntryStore.CurrentChanged += ResetMenus;
        EntryStore.Activated += OnEntryActivated;
        EntryStore.ErrorRaised += ShowError;
        EntryStore.Saved += OnEntriesSaved;
        EntryDetails.a += OnEntryDetailsReloaded;
        EntryDetails.b += OnEntryDetailsChanged;
    }

    /// <summary>
    /// IsFlagged is set first so that any early exit leaves the request flagged. It is cleared only
    /// when the prompt closes with OK.
    /// </summary>
    private void OnEditRequested(object sender, FlaggedTextEventArgs e)
    {
        e.IsFlagged = true;

        try
        {
            if (IsDisposed || Disposing || !IsHandleCreated)
            {
                return;
            }

            if (InvokeRequired)
            {
                // Invoke is synchronous, so the raising thread waits for the dialog and reads the
                // outcome from e afterwards.
                Invoke(new System.Action(() => OnEditRequested(sender, e)));

                return;
            }

            if (!isPromptOpen && !Window.Visible)
            {
                try
                {
                    isPromptOpen = true;

                    Window.StatusText = (sender as ConfigItem3)?.Label;

                    Window.DialogResult = System.Windows.Forms.DialogResult.None;

                    // The owner is the active form, else the last open form with a handle, else
                    // this form.
                    var owner = System.Windows.Forms.Form.ActiveForm ?? System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(z => z.IsHandleCreated) ?? this;

                    e.IsFlagged = !(System.Windows.Forms.DialogResult.OK == Window.ShowDialog(owner));

                    e.Value = Window.Password;

                    // Extras are hidden after each prompt. OnSettingsChanged shows them again.
                    Window.SetExtrasVisible(false);
                }
                finally
                {
                    isPromptOpen = false;
                }
            }
            else
            {
                // A prompt already open is brought to the front, and this request stays flagged.
                Window.Activate();
            }
        }
        catch (System.InvalidOperationException ex)
        {
            // A failure while marshalling or showing the prompt is logged and the request is
            // flagged.
            Logger.LogWarning(string.Format(ResourceStrings.GetString(45753), ex));

            e.IsFlagged = true;
        }
    }

    /// <summary>
    /// Runs on the UI thread via synchronous Invoke and shows the prompt's extras. Reading Window
    /// creates the prompt if it does not exist yet.
    /// </summary>
    private void OnSettingsChanged(object sender, System.EventArgs e)
    {
        try
        {
            if (IsDisposed || Disposing || !IsHandleCreated)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new System.Action(() => OnSettingsChanged(sender, e)));

                return;
            }

            Window.SetExtrasVisible(true);
        }
        catch (System.InvalidOperationException ex)
        {
            Logger.LogWarning(string.Format(ResourceStrings.GetString(45088), ex));
        }
    }

    /// <summary>
    /// Tray menu with two commands split by a separator: the first runs OnTrayDoubleClick and the
    /// second runs OnCloseClick.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip BuildTrayMenu() => new ContextMenu
    {
        MenuItems = new System.Windows.Forms.ToolStripItem[]
        {
            new AppMenuItem { Text = ResourceStrings.GetString(47049), Images = ImageArrayCatalog.ImageArray07, ClickHandler = OnTrayDoubleClick, },
            new System.Windows.Forms.ToolStripSeparator(),
            new AppMenuItem { Text = ResourceStrings.GetString(46801), Images = ImageSets4.SixthSet, ClickHandler = OnCloseClick },
        }
    };
}
