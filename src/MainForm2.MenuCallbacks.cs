using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using cylelin.ui;

internal sealed partial class MainForm2 : MainForm6
{
    private void OnContextMenuOpening(object a, CancelEventArgs b)
    {
        this.SetViewEnabled(SessionState.Items.Length != 0);
        this.enabledItem.Enabled = ExportCommands.HasCurrentTarget;
        this.ScheduleMenuItem.Text = CurrentTitle;
        this.LocalMenuItem.Visible = Control.ModifierKeys.HasFlag(Keys.Shift);
        this.DiagnosticsMenuItem.Visible = Control.ModifierKeys.HasFlag(Keys.Shift);
        this.RefreshMenuItem.Visible = Control.ModifierKeys.HasFlag(Keys.Shift);
        this.helpMenu.Visible = Control.ModifierKeys.HasFlag(Keys.Shift);
        this.UpdateStatusVisibility();
        this.firstSeparator.Visible = Control.ModifierKeys.HasFlag(Keys.Shift);
    }

    private void OnFormShown(object a, EventArgs b)
    {
        ExportCommands.ConfigureItem(this.Handle, true);
    }

    private void OnFormHidden(object a, EventArgs b)
    {
        ExportCommands.RestoreItem(this.Handle, true);
    }

    private void OnParentLayout(object a, LayoutEventArgs b)
    {
        this.UpdatePanelHeights();
    }

    private void OnChildLayout(object a, LayoutEventArgs b)
    {
        this.UpdatePanelHeights();
    }

    private void OnMenuItemSelected(object a, ItemEventArgs b)
    {
        this.SelectNode(b.Item);
    }

    private void OnRefreshTray(object a, EventArgs b)
    {
        this.footerPanel.f();
    }

    private void OnResizeMinimize(object a, EventArgs b)
    {
        if (AppSettings.Instance.StartMinimized.Enabled && FormWindowState.Minimized == this.WindowState)
        {
            TrayIcon.Visible = true;
            this.Hide();
        }
        this.generalTab.Paused = !(FormWindowState.Minimized == this.WindowState);
    }

    private void OnRunDefaultAction(object a, EventArgs b)
    {
        this.ShowHelpTopic(Endpoints.SearchLinks.Query);
    }

    private sealed class MenuStateTracker
    {
        private readonly MainForm2.MenuItemState[] items;

        public MenuStateTracker(ToolStripItemCollection a) => items = a.Cast<ToolStripItem>().Select(SelectorProjector.SelectorCache ??= new Func<ToolStripItem, MainForm2.MenuItemState>(SelectorProjector.Instance.CreateState)).ToArray();

        public void RefreshStates(ToolStripItemCollection a)
        {
            for (int i = 0, count = Math.Min(items.Length, a.Count); i < count; i++)
                items[i].ApplyTo(a[i]);
        }

        [Serializable]
        internal sealed class SelectorProjector
        {
            public static Func<ToolStripItem, MainForm2.MenuItemState> SelectorCache;
            public static readonly MainForm2.MenuStateTracker.SelectorProjector Instance = new MainForm2.MenuStateTracker.SelectorProjector();

            public SelectorProjector()
            { }

            internal MainForm2.MenuItemState CreateState(ToolStripItem a) => new MainForm2.MenuItemState(a);
        }
    }

    private sealed class MenuItemState
    {
        private readonly Type itemType;
        private readonly bool available;
        private readonly bool enabled;
        private readonly CheckState? checkState;
        private readonly MainForm2.MenuStateTracker submenu;

        public MenuItemState(ToolStripItem a)
        {
            itemType = a.GetType();

            if (a is ToolStripMenuItem menuItem)
            {
                if (menuItem != null)
                    checkState = menuItem.CheckState;
            }

            if (a is ToolStripDropDownItem dropDownItem)
            {
                if (dropDownItem != null && dropDownItem.HasDropDownItems)
                    submenu = new MainForm2.MenuStateTracker(dropDownItem.DropDownItems);
            }

            enabled = a.Enabled;
            available = a.Available;
        }

        public void ApplyTo(ToolStripItem a)
        {
            if (itemType != a.GetType()) return;
            a.Available = this.available;

            if (a is ToolStripMenuItem menuItem)
            {
                if (menuItem != null && checkState.HasValue)
                    menuItem.CheckState = checkState.Value;
            }

            a.Enabled = this.enabled;

            if (a is ToolStripDropDownItem dropDownItem)
            {
                if (dropDownItem != null && submenu != null)
                    submenu.RefreshStates(dropDownItem.DropDownItems);
            }
        }
    }

    [Serializable]
    private sealed class PredicateCache
    {
        public static readonly MainForm2.PredicateCache Instance = new MainForm2.PredicateCache();

        public PredicateCache()
        { }

        internal bool IsNamed(CatalogEntry a) => !string.IsNullOrWhiteSpace(a.Name);
        internal CompositeKey ToConfigEntry(CatalogEntry a) => new CompositeKey()
        {
            Label = a.Name,
            Key = a.Name,
        };
        internal bool IsNamedEntry(CompositeKey a) => !string.IsNullOrWhiteSpace(a.Label);
        internal string GetEntryName(CompositeKey a) => a.Label;
        internal CompositeKey FirstEntry(IGrouping<string, CompositeKey> a) => a.First();
        internal string GetEntryValue(CompositeKey a) => a.Key;
        internal SelectionOption ToHistoryItem(CompositeKey a) => new SelectionOption(a.Label, a.Key);
        internal string GetKey(CatalogEntry a) => a.Note;
        internal string GetDisplayName(CatalogEntry a) => a.Name;
        internal NameValueEntry ToInfo(CatalogEntry a) => new NameValueEntry(a.Note);
        internal bool IsNotBlank(string a) => !string.IsNullOrWhiteSpace(a);
        internal PasswordPromptForm CreateEmpty() => new PasswordPromptForm();
        internal void OnClearCache(object a, EventArgs b) => SettingCache.Clear();
        internal bool IsVisibleModeless(Form a) => a.Visible && a.Modal && !a.InvokeRequired;
        internal void OnShowAboutDialog(object a, EventArgs b) => new ConnectionForm().ShowDialog();
        internal void OnSaveSettings(object a, EventArgs b) => ExportCommands.TrySaveSettings(true);
        internal void OnApplyToAllDisabled(object a, EventArgs b) => ExportCommands.ApplyToAll(false);
        internal void OnApplyToAllEnabled(object a, EventArgs b) => ExportCommands.ApplyToAll(true);
        internal void OnShowNamedView(object a, EventArgs b) => ExportCommands.ShowNamedView(SessionState.Path);
        internal void OnShowBrowserForm(object a, EventArgs b) => new BrowserForm3(SessionState.Path).ShowExistingForm();
        internal void OnShowFirstPathDialog(object a, EventArgs b) => new kv(SessionState.Path).ShowDialog();
        internal void OnShowSecondPathDialog(object a, EventArgs b) => new kp(SessionState.Path).ShowDialog();
        internal void OnShowThirdPathDialog(object a, EventArgs b) => new fy(SessionState.Path).ShowDialog();
        internal void OnShowProgressDialog(object a, EventArgs b) => new ProgressDialog(SessionState.Path).ShowDialog();
        internal void OnShowSettingsDialog(object a, EventArgs b) => new SettingsDialog3(SessionState.Path).ShowDialog();
        internal void OnShowOptionsForm(object a, EventArgs b) => new OptionsForm(SessionState.Path).ShowDialog();
        internal void OnShowFourthPathDialog(object a, EventArgs b) => new fu(SessionState.Path).ShowDialog();
        internal void OnShowFifthPathDialog(object a, EventArgs b) => new fw(SessionState.Path).ShowDialog();
        internal void OnShowMainForm3(object a, EventArgs b) => new MainForm3(SessionState.Path).ShowDialog();
        internal void OnShowSettingsForm(object a, EventArgs b) => new SettingsForm3(SessionState.Path).ShowDialog();
        internal void OnShowItemListForm(object a, EventArgs b) => new ItemListForm2(SessionState.Path).ShowDialog();
        internal void OnShowUrlBatchForAll(object a, EventArgs b) => ((MainForm6)new UrlBatchForm(SessionState.Path, null)).ShowExistingForm();
        internal void OnRunOptionDisabled(object a, EventArgs b) => ExportCommands.t(false);
        internal void OnStartRecording(object a, EventArgs b) => ExportCommands.StartRecording();
        internal void OnStopRecording(object a, EventArgs b) => ExportCommands.StopRecording();
        internal void OnCompareSnapshot(object a, EventArgs b) => ExportCommands.CompareSnapshot();
        internal void OnCopyTitles(object a, EventArgs b) => ClipboardHelper.CopyText(string.Join(Environment.NewLine, SessionState.Items.Select(ToTitle)));
        internal string ToTitle(Cookie a) => a.WithoutPrefix(SessionState.Title);
        internal void OnCopyNames(object a, EventArgs b) => ClipboardHelper.CopyText(string.Join(Environment.NewLine, SessionState.Items.Select(ToName)));
        internal string ToName(Cookie a) => a.Name;
        internal void OnCopyPaths(object a, EventArgs b) => ClipboardHelper.CopyText(string.Join(Environment.NewLine, SessionState.Items.Select(ToFullPath)));
        internal string ToFullPath(Cookie a) => UrlHelper.EnsureTrailingSlash(SessionState.Path) + a.Name;
        internal void OnApplyToSelectionDisabled(object a, EventArgs b) => ExportCommands.ApplyToSelection(false);
        internal void OnApplyToSelectionEnabled(object a, EventArgs b) => ExportCommands.ApplyToSelection(true);
        internal void OnEditFirstItem(object a, EventArgs b) => ExportCommands.EditItem(SessionState.First);
        internal void OnRemoveItems(object a, EventArgs b) => ExportCommands.ConfirmRemoveItems();
        internal void OnShowProfileSettings(object a, EventArgs b) => ExportCommands.ShowProfileSettings();
        internal void OnRefresh(object a, EventArgs b) => Refresher.Refresh();
        internal void OnEditBatch(object a, EventArgs b) => ExportCommands.EditBatch(SessionState.Items);
        internal void OnShowUrlBatchForItems(object a, EventArgs b) => ((MainForm6)new UrlBatchForm(SessionState.Path, SessionState.Items)).ShowExistingForm();
        internal void OnShowItemEditor(object a, EventArgs b) => ((MainForm6)new KeyValuePairForm()).ShowExistingForm();
        internal void OnShowItemPicker(object a, EventArgs b) => ((MainForm6)new ItemPicker()).ShowExistingForm();
        internal void OnShowColumnListEditor(object a, EventArgs b) => ((MainForm6)new ColumnListEditor()).ShowExistingForm();
        internal void OnShowListForm(object a, EventArgs b) => ((MainForm6)new gp()).ShowExistingForm();
        internal void OnShowListItemPicker(object a, EventArgs b) => ((MainForm6)new ListItemPicker()).ShowExistingForm();
        internal void OnShowItemListView(object a, EventArgs b) => ((MainForm6)new ItemListView()).ShowExistingForm();
        internal void OnShowImageListEditor(object a, EventArgs b) => ((MainForm6)new ImageListEditor()).ShowExistingForm();
        internal void OnShowPreferences(object a, EventArgs b) => ExportCommands.ShowPreferences();
        internal void OnShowNamedViewForPath(object a, EventArgs b) => ExportCommands.ShowNamedView(SessionState.Path);
        internal void OnShowTabbedBrowser(object a, EventArgs b) => ((MainForm6)new TabbedBrowserForm()).ShowExistingForm();
        internal void OnShowAuxiliaryForm(object a, EventArgs b) => ((MainForm6)new PageListForm(null)).ShowExistingForm();
        internal void OnShowServerBrowser(object a, EventArgs b) => new ServerBrowserForm().ShowExistingForm();
        internal void OnShowMainForm4(object a, EventArgs b) => ((MainForm6)new MainForm4()).ShowExistingForm();
        internal bool IsFolderItem(Cookie a) => a.IsFolder;
        internal void StartPlugin(string a, Cookie[] b, Category c)
        {
            if (!AppState.IsLicensed)
                UpgradePrompt.Show(ResourceStrings.GetString(60309), ResourceStrings.GetString(60166));
            else
                PluginHost.Start(a, c);
        }
        internal void LoadPages(string a, Cookie[] b, ConditionBase c)
        {
            if (!AppState.IsLicensed)
                UpgradePrompt.Show(ResourceStrings.GetString(60174), ResourceStrings.GetString(60238));
            else
                PageLoader.Enqueue(a, c);
        }
        internal void OnShowProfileDialog(object a, EventArgs b) => new ProfileDialog(SessionState.Path, true).ShowDialog();
        internal void OnExportAll(object a, EventArgs b) => new ExportDialog(SessionState.Path, null, true).ShowDialog();
        internal void OnScheduleAllFirst(object a, EventArgs b) => OperationScheduler.ScheduleAll(SessionState.Path, null, 0);
        internal void OnScheduleAllSecond(object a, EventArgs b) => OperationScheduler.ScheduleAll(SessionState.Path, null, 1);
        internal void OnExportItems(object a, EventArgs b) => new ExportDialog(SessionState.Path, SessionState.Items, true).ShowDialog();
        internal void OnScheduleItemsFirst(object a, EventArgs b) => OperationScheduler.ScheduleAll(SessionState.Path, SessionState.Items, 0);
        internal void OnScheduleItemsSecond(object a, EventArgs b) => OperationScheduler.ScheduleAll(SessionState.Path, SessionState.Items, 1);
        internal bool HasGov(ConfigItem3 a) => !string.IsNullOrEmpty(a.Notes);
        internal bool LacksGov(ConfigItem3 a) => string.IsNullOrEmpty(a.Notes);
        internal void OnAddProfile(object a, EventArgs b)
        {
            int i = EntryStore.Entries.Length;
            if (DialogResult.OK == ExportCommands.ShowProfileDialog())
                if (i == 0)
                    ExportCommands.TrySaveSettings(false);
        }
        internal void OnShowConnectionForm(object a, EventArgs b) => new ConnectionForm().ShowDialog();
        internal void OnSaveSettingsAlt(object a, EventArgs b) => ExportCommands.TrySaveSettings(true);
        internal void OnApplyToAllDisabledAlt(object a, EventArgs b) => ExportCommands.ApplyToAll(false);
        internal void OnApplyToAllEnabledAlt(object a, EventArgs b) => ExportCommands.ApplyToAll(true);
        internal void OnShowNamedViewAlt(object a, EventArgs b) => ExportCommands.ShowNamedView(SessionState.Path);
        internal void OnShowBrowserFormAlt(object a, EventArgs b) => new BrowserForm3(SessionState.Path).ShowExistingForm();
        internal void OnShowFirstPathDialogAlt(object a, EventArgs b) => new kv(SessionState.Path).ShowDialog();
        internal void OnShowSecondPathDialogAlt(object a, EventArgs b) => new kp(SessionState.Path).ShowDialog();
        internal void OnShowThirdPathDialogAlt(object a, EventArgs b) => new fy(SessionState.Path).ShowDialog();
        internal void OnShowProgressDialogAlt(object a, EventArgs b) => new ProgressDialog(SessionState.Path).ShowDialog();
        internal void OnShowSettingsDialogAlt(object a, EventArgs b) => new SettingsDialog3(SessionState.Path).ShowDialog();
        internal void OnShowOptionsFormAlt(object a, EventArgs b) => new OptionsForm(SessionState.Path).ShowDialog();
        internal void OnShowFourthPathDialogAlt(object a, EventArgs b) => new fu(SessionState.Path).ShowDialog();
        internal void OnShowFifthPathDialogAlt(object a, EventArgs b) => new fw(SessionState.Path).ShowDialog();
        internal void OnShowMainForm3Alt(object a, EventArgs b) => new MainForm3(SessionState.Path).ShowDialog();
        internal void OnShowSettingsFormAlt(object a, EventArgs b) => new SettingsForm3(SessionState.Path).ShowDialog();
        internal void OnShowItemListFormAlt(object a, EventArgs b) => new ItemListForm2(SessionState.Path).ShowDialog();
        internal void OnShowUrlBatchForAllAlt(object a, EventArgs b) => ((MainForm6)new UrlBatchForm(SessionState.Path, null)).ShowExistingForm();
        internal void OnRunOptionDisabledAlt(object a, EventArgs b) => ExportCommands.t(false);
        internal void OnStartRecordingAlt(object a, EventArgs b) => ExportCommands.StartRecording();
        internal void OnStopRecordingAlt(object a, EventArgs b) => ExportCommands.StopRecording();
        internal void OnCompareSnapshotAlt(object a, EventArgs b) => ExportCommands.CompareSnapshot();
        internal void OnCopyTitlesAlt(object a, EventArgs b) => ClipboardHelper.CopyText(string.Join(Environment.NewLine, SessionState.Items.Select(ToTitleAlt)));
        internal string ToTitleAlt(Cookie a) => a.WithoutPrefix(SessionState.Title);
        internal void OnCopyNamesAlt(object a, EventArgs b) => ClipboardHelper.CopyText(string.Join(Environment.NewLine, SessionState.Items.Select(ToNameAlt)));
        internal string ToNameAlt(Cookie a) => a.Name;
        internal void OnCopyPathsAlt(object a, EventArgs b) => ClipboardHelper.CopyText(string.Join(Environment.NewLine, SessionState.Items.Select(ToFullPathAlt)));
        internal string ToFullPathAlt(Cookie a) => UrlHelper.EnsureTrailingSlash(SessionState.Path) + a.Name;
        internal void OnApplyToSelectionDisabledAlt(object a, EventArgs b) => ExportCommands.ApplyToSelection(false);
        internal void OnApplyToSelectionEnabledAlt(object a, EventArgs b) => ExportCommands.ApplyToSelection(true);
        internal void OnEditFirstItemAlt(object a, EventArgs b) => ExportCommands.EditItem(SessionState.First);
        internal void OnRemoveItemsAlt(object a, EventArgs b) => ExportCommands.ConfirmRemoveItems();
        internal void OnShowProfileSettingsAlt(object a, EventArgs b) => ExportCommands.ShowProfileSettings();
        internal void OnRefreshAlt(object a, EventArgs b) => Refresher.Refresh();
        internal void OnEditBatchAlt(object a, EventArgs b) => ExportCommands.EditBatch(SessionState.Items);
        internal void OnShowUrlBatchForItemsAlt(object a, EventArgs b) => ((MainForm6)new UrlBatchForm(SessionState.Path, SessionState.Items)).ShowExistingForm();
        internal void OnRunOptionEnabled(object a, EventArgs b) => ExportCommands.t(true);
        internal bool HasHlh(CatalogEntry a) => a != null && !string.IsNullOrEmpty(a.Note);
        internal NameValueEntry ToInfoRecord(CatalogEntry a) => new NameValueEntry(a.Note);
        internal bool IsSelectable(Cookie a) => a.IsFolder || ChannelKindCatalog.IsKnown(a.SameSite) || Category.Strict == a.SameSite;
    }

    private sealed partial class DropDownBuilder
    {
        public MainForm2.OpenClickHandler handlers;
        public Func<Category, AppMenuItem> projectToMenu;

        public DropDownBuilder()
        { }

        internal void OnDropDownOpening(object a, EventArgs b)
        {
            var e = (AppMenuItem)a;
            e.SubItems = ChannelKindCatalog.Current.AllowedKinds.Select(projectToMenu ??= new Func<Category, AppMenuItem>(BuildMenuItem)).ToArray();
            DpiScaling.ScaleToolStripItems(e.DropDown, 16, ControlDpi.Of(e.DropDown));
        }
    }
}
