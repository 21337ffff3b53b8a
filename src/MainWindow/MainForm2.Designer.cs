// MainForm2's constructor and layout: menu strip, folder tree with its header, file list with its footer, tabs, tray icon.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

internal sealed partial class MainForm2 : MainForm6
{
    // argument: the folder of the "s3:" start argument, or null.
    public MainForm2(NameValueEntry argument)
    {
        this.ItemsByKey = new Dictionary<string, RuleSet3>();
        this.pendingItems = new List<Cookie>();
        this.Pages = new CatalogEntry[0];
        this.lazyWindow = new Lazy<PasswordPromptForm>(PredicateCache.Instance.CreateEmpty);
        this.rootMenu = new AppMenuItem();
        this.separatorMiddle = new ToolStripSeparator();
        this.ExportDataMenuItem = new ToolStripSeparator();
        this.separatorTop = new ToolStripSeparator();
        this.secondSeparator = new ToolStripSeparator();
        this.thirdSeparator = new ToolStripSeparator();
        this.fourthSeparator = new ToolStripSeparator();
        this.selectedSource = argument;
        this.loadState = new LoadStateTracker();
        this.isConfigured = AppSettings.Instance.UsesDarkTheme;
        this.InitializeComponent();
        this.UpdateTitle();
        this.WireEvents();
        this.SubscribeGlobalEvents();
        this.SubscribeAppEvents();
        SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
        this.Disposed += new EventHandler(this.OnUserPreferenceUnsubscribe);
        if (AppSettings.Instance.AutoStart.Value)
        {
            this.TrayIcon.Visible = true;
        }
        this.SetMenuState(EntryStore.HasCurrent);
        this.SetToolsEnabled(false);
        this.SetNavigationEnabled(false);
        this.SetEditingEnabled(false);
        this.SetViewEnabled(false);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.InitializeLayout();
        this.SuspendLayout();
        this.bottomBar.Panel1.SuspendLayout();
        this.bottomBar.Panel2.SuspendLayout();
        this.mainSplitter.Panel2.SuspendLayout();

        // folder tree (buckets and bookmarked folders) with its header
        this.fileSettings = new IconTreeView();
        this.fileSettings.Dock = DockStyle.Fill;
        this.fileSettings.HideSelection = false;
        this.fileSettings.TabIndex = 1;
        this.fileSettings.ContextMenuStrip = this.CreateEditorMenu();
        this.fileSettings.ItemSelectedHandler = new ActionHandler(this.OnItemActivated);
        this.fileSettings.SelectionChangedHandler = new EventHandler(this.OnSaveAllClick);
        this.headerPanel = new HeaderPanelControl();
        this.headerPanel.Dock = DockStyle.Top;
        this.headerPanel.TabIndex = 0;
        this.headerPanel.PresetsOpening = new EventHandler(this.OnThirdActionClick);
        this.headerPanel.EditFilterClick = new EventHandler(this.OnSecondaryActionClick);
        this.headerPanel.AddBucketClick = new EventHandler(PredicateCache.Instance.OnShowAboutDialog);
        this.bottomBar.Panel1.Controls.Add(this.fileSettings);
        this.bottomBar.Panel1.Controls.Add(this.headerPanel);

        // file list of the open folder with its footer
        this.documentService = new DocumentService();
        this.documentService.Dock = DockStyle.Fill;
        this.documentService.TabIndex = 1;
        this.documentService.ContextMenuStrip = this.CreateTreeMenu();
        this.documentService.SelectionChanged = new EventHandler(this.OnSelectionChanged);
        this.documentService.ItemActivated = new EventHandler(this.OnNavigateClick);
        this.documentService.FolderOpened = new Action<string>(this.OpenPathFromMenu);
        this.footerPanel = new FooterPanelControl();
        this.footerPanel.Dock = DockStyle.Top;
        this.footerPanel.TabIndex = 0;
        this.footerPanel.FolderOpened = new Action<string>(this.OpenFileFromMenu);
        this.footerPanel.RefreshClick = new EventHandler(PredicateCache.Instance.OnRefresh);
        this.footerPanel.StopClick = new EventHandler(this.OnRefreshClick);
        this.footerPanel.FilterClick = new Action(this.ShowNewDocumentDialog);
        this.footerPanel.UploadClick = new EventHandler(this.OnPrimaryActionClick);
        this.footerPanel.IncludeAllChanged = new EventHandler(PredicateCache.Instance.OnRefresh);
        this.bottomBar.Panel2.Controls.Add(this.documentService);
        new ListDragDropHandler(this.documentService.ListView, this.fileSettings);
        this.bottomBar.Panel2.Controls.Add(this.footerPanel);

        // tabs: transfers, the views of the selected objects, log
        this.MainTabs = new TabControl();
        this.MainTabs.Dock = DockStyle.Fill;
        this.MainTabs.TabIndex = 0;
        this.generalTab = new TransferTab();
        this.moveCommand = new TransferMonitorTab(this.MainTabs);
        this.backupCommand = new ListTabPage(this.MainTabs);
        this.copyCommand = new FilesPage(this.MainTabs);
        this.deleteCommand = new ProfilePage(this.MainTabs);
        this.pluginTab = new PreviewTab(this.MainTabs);
        this.activePage = new SearchResultsForm(this.MainTabs, this.moveCommand, this.backupCommand, this.copyCommand, this.deleteCommand, this.pluginTab);
        this.aboutTab = new LogTab();
        this.MainTabs.TabPages.AddRange(new TabPage[]
        {
            this.generalTab,
            this.moveCommand,
            this.backupCommand,
            this.copyCommand,
            this.deleteCommand,
            this.pluginTab,
            this.activePage,
            this.aboutTab
        });
        this.mainSplitter.Panel2.Controls.Add(this.MainTabs);

        // main menu
        this.MainMenuStrip = this.BuildMenu();
        this.MainMenuStrip.Dock = DockStyle.Top;
        this.Controls.Add(this.MainMenuStrip);

        this.Text = Messages.ProductName;
        this.mainSplitter.Panel2.ResumeLayout(false);
        this.bottomBar.Panel2.ResumeLayout(false);
        this.bottomBar.Panel1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
