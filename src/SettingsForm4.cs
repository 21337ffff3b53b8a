/*
 * Runs a tabbed settings dialog that copies values from the AppSettings singleton into its
 * controls, lets the user edit them, and writes them back. The constructor builds the controls,
 * fills the choice lists, attaches the event handlers and only then loads settings, so change
 * handlers already run as loaded values arrive and keep dependent controls enabled or disabled to
 * match. Pressing OK validates the proxy panel, then calls SaveSettings, which converts control
 * values back (megabytes to bytes, rounding to thousands, flag sets) and persists them, and closes
 * with DialogResult.OK. Cancel closes without saving. Unless AppState reports a license, the three
 * thread-related limits are clamped to 2.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using cylelin.ui.Properties;

internal sealed class SettingsForm4 : MainForm6
{
    /// <summary>
    /// Serves both as the initial size handed to the base constructor and as the value reported
    /// through BaseMinimumSize.
    /// </summary>
    private static readonly Size DefaultFormSize = new Size(670, 740);
    /// <summary>
    /// Eight rows of eight tab images. ApplyDpiScaling passes this set to
    /// DpiScaling.PopulateImageList when AppSettings.Instance.UsesDarkTheme is false.
    /// </summary>
    private static readonly Image[][] NormalTabImages = new Image[][]
    {
        new Image[]{Resources.Picture104,Resources.Picture105,Resources.Picture106,Resources.Picture107,Resources.Picture108,Resources.Picture109,Resources.Picture110,Resources.Picture111},
        new Image[]{Resources.Picture152,Resources.Picture153,Resources.Picture154,Resources.Picture155,Resources.Picture156,Resources.Picture157,Resources.Picture158,Resources.Picture159},
        new Image[]{Resources.Picture072,Resources.Picture073,Resources.Picture074,Resources.Picture075,Resources.Picture076,Resources.Picture077,Resources.Picture078,Resources.Picture079},
        new Image[]{Resources.Picture088,Resources.Picture089,Resources.Picture090,Resources.Picture091,Resources.Picture092,Resources.Picture093,Resources.Picture094,Resources.Picture095},
        new Image[]{Resources.Picture168,Resources.Picture169,Resources.Picture170,Resources.Picture171,Resources.Picture172,Resources.Picture173,Resources.Picture174,Resources.Picture175},
        new Image[]{Resources.Picture120,Resources.Picture121,Resources.Picture122,Resources.Picture123,Resources.Picture124,Resources.Picture125,Resources.Picture126,Resources.Picture127},
        new Image[]{Resources.Picture136,Resources.Picture137,Resources.Picture138,Resources.Picture139,Resources.Picture140,Resources.Picture141,Resources.Picture142,Resources.Picture143},
        new Image[]{Resources.Picture056,Resources.Picture057,Resources.Picture058,Resources.Picture059,Resources.Picture060,Resources.Picture061,Resources.Picture062,Resources.Picture063}
    };
    /// <summary>
    /// Same shape as NormalTabImages. It is chosen instead of that set when
    /// AppSettings.Instance.UsesDarkTheme is true.
    /// </summary>
    private static readonly Image[][] CompactTabImages = new Image[][]
    {
        new Image[]{Resources.Picture112,Resources.Picture113,Resources.Picture114,Resources.Picture115,Resources.Picture116,Resources.Picture117,Resources.Picture118,Resources.Picture119},
        new Image[]{Resources.Picture160,Resources.Picture161,Resources.Picture162,Resources.Picture163,Resources.Picture164,Resources.Picture165,Resources.Picture166,Resources.Picture167},
        new Image[]{Resources.Picture080,Resources.Picture081,Resources.Picture082,Resources.Picture083,Resources.Picture084,Resources.Picture085,Resources.Picture086,Resources.Picture087},
        new Image[]{Resources.Picture096,Resources.Picture097,Resources.Picture098,Resources.Picture099,Resources.Picture100,Resources.Picture101,Resources.Picture102,Resources.Picture103},
        new Image[]{Resources.Picture176,Resources.Picture177,Resources.Picture178,Resources.Picture179,Resources.Picture180,Resources.Picture181,Resources.Picture182,Resources.Picture183},
        new Image[]{Resources.Picture128,Resources.Picture129,Resources.Picture130,Resources.Picture131,Resources.Picture132,Resources.Picture133,Resources.Picture134,Resources.Picture135},
        new Image[]{Resources.Picture144,Resources.Picture145,Resources.Picture146,Resources.Picture147,Resources.Picture148,Resources.Picture149,Resources.Picture150,Resources.Picture151},
        new Image[]{Resources.Picture064,Resources.Picture065,Resources.Picture066,Resources.Picture067,Resources.Picture068,Resources.Picture069,Resources.Picture070,Resources.Picture071}
    };

    /// <summary>
    /// Owns tabImageList, which InitializeComponent creates with this container, and is disposed in
    /// Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private ImageList tabImageList;
    private ActionButton okButton;
    private ActionButton cancelButton;
    private TabPage storageTabPage;
    private TabPage filterTabPage;
    private TabPage startupTabPage;
    private TitledGroupBox startupGroupBox;
    private HintLabel startMinimizedHint;
    private HintLabel autoStartHint;
    private CheckBox autoStartCheckBox;
    private CheckBox startMinimizedCheckBox;
    private TabPage threadsTabPage;
    private TabPage modeTabPage;
    private TabPage proxyTabPage;
    private TabPage generalTabPage;
    private NumericUpDown maxFileSizeUpDown;
    private HintLabel maxFileSizeHint;
    private CheckBox verifyChecksumsCheckBox;
    private NumericUpDown maxCacheSizeUpDown;
    private HintLabel logLevelHint;
    private ChoiceBox logLevelComboBox;
    private TextLabel logLevelLabel;
    private HintLabel maxCacheSizeHint;
    private CheckBox useCompressionCheckBox;
    private OwnerDrawTabControl tabControl;
    private TitledGroupBox proxyGroupBox;
    private TabPage cacheTabPage;
    private TitledGroupBox cacheGroupBox;
    private HintLabel bufferSizeHint;
    private NumericUpDown bufferSizeUpDown;
    private CheckBox enableCacheCheckBox;
    private TitledGroupBox jobsGroupBox;
    private NumericUpDown parallelJobsUpDown;
    private TextLabel parallelJobsLabel;
    private NumericUpDown retryLimitUpDown;
    private TextLabel retryLimitLabel;
    private HintLabel showHeaderHint;
    private CheckBox showHeaderCheckBox;
    private TitledGroupBox filterGroupBox;
    private HelpLinkLabel openLogsLink;
    private TitledGroupBox processingGroupBox;
    private NumericUpDown batchSizeUpDown;
    private NumericUpDown historySizeUpDown;
    private HintLabel historySizeHint;
    private CheckBox sendStatisticsCheckBox;
    private NumericUpDown timeoutUpDown;
    private HintLabel timeoutHint;
    private CheckBox verboseCheckBox;
    private HintLabel batchSizeHint;
    private CheckBox compactViewCheckBox;
    private TitledGroupBox modeGroupBox;
    private HelpLinkLabel backupHelpLink;
    private TextLabel modeLabel;
    private RadioButton secondModeRadioButton;
    private RadioButton firstModeRadioButton;
    private HintLabel readOnlyHint;
    private CheckBox readOnlyCheckBox;
    private CheckBox confirmOverwriteCheckBox;
    private TextLabel filterModeLabel;
    private TitledGroupBox sortOrderGroupBox;
    private HintLabel primarySortHint;
    private HintLabel secondarySortHint;
    private CheckBox primarySortCheckBox;
    private CheckBox secondarySortCheckBox;
    private HintLabel confirmOverwriteHint;
    private TitledGroupBox layoutGroupBox;
    private ChoiceBox layoutComboBox;
    private HintLabel layoutHint;
    private HintLabel filterModeHint;
    private ChoiceBox filterModeComboBox;
    private NumericUpDown pageSizeUpDown;
    private HintLabel pageSizeHint;
    private CheckBox showFooterCheckBox;
    private HintLabel retryLimitHint;
    private HintLabel parallelJobsHint;
    private TitledGroupBox notificationsGroupBox;
    private HintLabel showNotificationsHint;
    private CheckBox showNotificationsCheckBox;
    private TitledGroupBox compressionGroupBox;
    private TitledGroupBox visibilityGroupBox;
    private HintLabel showSystemHint;
    private CheckBox showSystemCheckBox;
    private HintLabel showHiddenHint;
    private CheckBox showHiddenCheckBox;
    private TitledGroupBox storagePathGroupBox;
    private HintLabel indexingHint;
    private CheckBox indexingCheckBox;
    private HintLabel storagePathHint;
    private PathTextBox storagePathTextBox;
    private TextLabel storagePathLabel;
    private HintLabel resumeTransfersHint;
    private CheckBox resumeTransfersCheckBox;
    private TitledGroupBox encryptionGroupBox;
    private HintLabel encryptionHint;
    private ProxySettingsPanel proxyPanel;
    private CheckBox encryptedCheckBox;
    private TitledGroupBox threadsGroupBox;
    private HintLabel transferCountHint;
    private NumericUpDown transferCountUpDown;
    private TextLabel transferCountLabel;
    private HintLabel connectionCountHint;
    private NumericUpDown connectionCountUpDown;
    private TextLabel connectionCountLabel;
    private HintLabel threadCountHint;
    private NumericUpDown threadCountUpDown;
    private TextLabel threadCountLabel;
    private HintLabel priorityHint;
    private ChoiceBox priorityComboBox;
    private TextLabel priorityLabel;

    /// <summary>
    /// The order matters. Combo items must exist before LoadSettings assigns combo Text, and
    /// handlers must be attached before LoadSettings so its checkbox assignments raise
    /// CheckedChanged and set the dependent Enabled states.
    /// </summary>
    public SettingsForm4()
        : base(DefaultFormSize)
    {
        this.InitializeComponent();
        this.PopulateChoices();
        this.AttachEventHandlers();
        this.LoadSettings();
    }

    private void PopulateChoices()
    {
        // The title assigned in InitializeComponent acts as a composite format string, and the
        // fetched resource string fills its placeholder.
        this.Text = string.Format(this.Text, ResourceStrings.GetString(79186));
        // These combos use DropDownList style, so their lists are filled here, ahead of
        // LoadSettings setting Text to one of these entries.
        this.logLevelComboBox.Items.AddRange(StatusMessages.Instance.Values);
        this.filterModeComboBox.Items.AddRange(SeverityNames.Instance.Values);
        this.priorityComboBox.Items.AddRange(AlgorithmNames.Instance.Names);
        // Raises the upper bound of the three thread limits to 128, since the designer leaves them
        // at the NumericUpDown default of 100. Without a license, OnThreadLimitValueChanged still
        // pulls them back to 2.
        this.threadCountUpDown.Maximum = new decimal(128);
        this.connectionCountUpDown.Maximum = new decimal(128);
        this.transferCountUpDown.Maximum = new decimal(128);
    }

    private void AttachEventHandlers()
    {
        // All three limit boxes share one handler, so a change to any of them re-checks all three
        // together.
        this.threadCountUpDown.ValueChanged += new EventHandler(this.OnThreadLimitValueChanged);
        this.connectionCountUpDown.ValueChanged += new EventHandler(this.OnThreadLimitValueChanged);
        this.transferCountUpDown.ValueChanged += new EventHandler(this.OnThreadLimitValueChanged);
        this.enableCacheCheckBox.CheckedChanged += new EventHandler(this.OnEnableCacheCheckedChanged);
        this.useCompressionCheckBox.CheckedChanged += new EventHandler(this.OnUseCompressionCheckedChanged);
        this.verifyChecksumsCheckBox.CheckedChanged += new EventHandler(this.OnVerifyChecksumsCheckedChanged);
        // The link has no handler method of its own; the lambda hands a click straight to
        // Logger.OpenLogDirectory.
        this.openLogsLink.Click += (sender, e) => Logger.OpenLogDirectory();
        this.showFooterCheckBox.CheckedChanged += new EventHandler(this.OnShowFooterCheckedChanged);
        this.readOnlyCheckBox.CheckedChanged += new EventHandler(this.OnReadOnlyCheckedChanged);
        this.backupHelpLink.Click += new EventHandler(this.OnBackupHelpLinkClick);
        this.okButton.Click += new EventHandler(this.OnOkButtonClick);
        this.cancelButton.Click += new EventHandler(this.OnCancelButtonClick);
        this.compactViewCheckBox.CheckedChanged += new EventHandler(this.OnCompactViewCheckedChanged);
        this.verboseCheckBox.CheckedChanged += new EventHandler(this.OnVerboseCheckedChanged);
        this.sendStatisticsCheckBox.CheckedChanged += new EventHandler(this.OnSendStatisticsCheckedChanged);
    }

    protected override Size BaseMinimumSize
    {
        get { return DefaultFormSize; }
    }

    protected override void ApplyDpiScaling(int dpi)
    {
        // The base scaling runs first; the tab strip metrics below are then recomputed from
        // unscaled base values (96×36 items, 6 padding) for the given dpi.
        base.ApplyDpiScaling(dpi);
        this.tabControl.ItemSize = new Size(DpiScaling.ScaleValue(96, dpi), DpiScaling.ScaleValue(36, dpi));
        int padding = DpiScaling.ScaleValue(6, dpi);
        this.tabControl.Padding = new Point(padding, padding);
        // Detaching the list while DpiScaling.PopulateImageList rebuilds it, then assigning it
        // again, makes the tab control pick up the freshly sized images.
        this.tabControl.ImageList = null;
        DpiScaling.PopulateImageList(this.tabImageList, 24, dpi, AppSettings.Instance.UsesDarkTheme ? CompactTabImages : NormalTabImages);
        this.tabControl.ImageList = this.tabImageList;
        // Keeps the log link placed just right of the header hint at every dpi, 6 scaled units
        // past the hint's right edge.
        this.openLogsLink.Left = this.showHeaderHint.Right + DpiScaling.ScaleValue(6, dpi);
    }

    protected override Button DefaultButton
    {
        get { return this.okButton; }
    }

    /// <summary>
    /// Copies every stored setting into its control. NumericUpDown.Value throws
    /// ArgumentOutOfRangeException outside the designer's Minimum and Maximum. For example, a
    /// MaxCacheBytes below 5 MiB gives a value under the minimum of 5.
    /// </summary>
    private void LoadSettings()
    {
        AppSettings settings = AppSettings.Instance;
        this.showNotificationsCheckBox.Checked = settings.ShowNotifications.Value;
        this.showHiddenCheckBox.Checked = settings.ShowHidden.Value;
        // Flipping the box first makes the next assignment a real change, so CheckedChanged fires
        // and enables or disables maxCacheSizeUpDown even when the stored value equals the box's
        // current state. The same pair of lines recurs for every checkbox whose handler drives an
        // up-down.
        this.useCompressionCheckBox.Checked = !this.useCompressionCheckBox.Checked;
        this.useCompressionCheckBox.Checked = settings.UseCompression.Value;
        // Converts bytes to whole megabytes by truncating integer division, so both 7340032 and
        // 7340033 bytes show as 7.
        this.maxCacheSizeUpDown.Value = (decimal)(settings.MaxCacheBytes.Value / 1024L / 1024L);
        this.verifyChecksumsCheckBox.Checked = !this.verifyChecksumsCheckBox.Checked;
        this.verifyChecksumsCheckBox.Checked = settings.VerifyChecksums.Value;
        this.maxFileSizeUpDown.Value = (decimal)(settings.MaxFileBytes.Value / 1024L / 1024L);
        // Shows the display string for the stored value. SaveSettings maps the text back through
        // the same StatusMessages indexer.
        this.logLevelComboBox.Text = StatusMessages.Instance[settings.LogLevel];
        this.showSystemCheckBox.Checked = settings.ShowSystem.Value;
        // The proxy panel is loaded from PrimaryRootLocation and, on save, written back to the
        // same property.
        this.proxyPanel.Config = settings.PrimaryRootLocation;
        this.enableCacheCheckBox.Checked = !this.enableCacheCheckBox.Checked;
        this.enableCacheCheckBox.Checked = settings.EnableCache.Value;
        this.bufferSizeUpDown.Value = (decimal)settings.BufferSize.Value;
        this.confirmOverwriteCheckBox.Checked = settings.ConfirmOverwrite.Value;
        this.priorityComboBox.Text = AlgorithmNames.Instance[settings.Priority];
        // This box holds VerifyDownloads. Its state enables or disables the two mode radio buttons
        // through UpdateModeEnabled.
        this.readOnlyCheckBox.Checked = settings.VerifyDownloads.Value;

        // Only 0 and 1 map to a radio button. Any other stored mode logs a warning and leaves both
        // buttons in their designer state, which is unchecked.
        int mode = settings.Mode;
        if (mode == 0)
        {
            this.firstModeRadioButton.Checked = true;
            this.secondModeRadioButton.Checked = false;
        }
        else if (mode == 1)
        {
            this.firstModeRadioButton.Checked = false;
            this.secondModeRadioButton.Checked = true;
        }
        else
        {
            Logger.LogWarning(ResourceStrings.GetString(78982));
        }
        // Called directly because the assignment at 224 skips the flip-then-set pair and may not
        // raise CheckedChanged.
        this.UpdateModeEnabled();

        // Each assignment raises OnThreadLimitValueChanged. Without a license, a stored value
        // above 2 shows the warning dialog during loading and resets all three boxes to 2.
        this.threadCountUpDown.Value = (decimal)settings.ThreadCount;
        this.connectionCountUpDown.Value = (decimal)settings.ConnectionCount;
        this.transferCountUpDown.Value = (decimal)settings.TransferCount;
        this.resumeTransfersCheckBox.Checked = settings.ResumeTransfers.Value;
        this.autoStartCheckBox.Checked = settings.AutoStart.Value;
        this.startMinimizedCheckBox.Checked = settings.StartMinimized.Value;
        this.compactViewCheckBox.Checked = !this.compactViewCheckBox.Checked;
        this.compactViewCheckBox.Checked = settings.CompactView.Value;
        this.batchSizeUpDown.Value = (decimal)settings.BatchSize.Value;
        this.verboseCheckBox.Checked = !this.verboseCheckBox.Checked;
        this.verboseCheckBox.Checked = settings.Verbose.Value;
        this.timeoutUpDown.Value = (decimal)settings.TimeoutMs.Value;
        this.sendStatisticsCheckBox.Checked = !this.sendStatisticsCheckBox.Checked;
        this.sendStatisticsCheckBox.Checked = settings.SendStatistics.Value;
        this.historySizeUpDown.Value = (decimal)settings.HistorySize.Value;
        // The setter assigns showFooterCheckBox without the flip-then-set pair. The call that
        // follows syncs the page-size controls directly.
        this.FilterOptionsValue = settings.SecondaryRootLocation;
        this.UpdatePageSizeEnabled();
        this.retryLimitUpDown.Value = (decimal)settings.RetryLimit.Value;
        this.parallelJobsUpDown.Value = (decimal)settings.ParallelJobs.Value;
        this.storagePathTextBox.Text = settings.StoragePath;
        this.indexingCheckBox.Checked = settings.Indexing.Value;
        this.encryptedCheckBox.Checked = settings.Encrypted.Value;
        // Replaces the hint text set in InitializeComponent with a different resource string.
        this.encryptionHint.Text = ResourceStrings.GetString(79098);
        // Each sort checkbox shows one bit of the SortOrder flags. SaveSettings rebuilds the flags
        // from the boxes.
        this.primarySortCheckBox.Checked = settings.SortOrder.HasFlag(OptionFlags.Primary);
        this.secondarySortCheckBox.Checked = settings.SortOrder.HasFlag(OptionFlags.Secondary);
        // The layout list is filled here rather than in PopulateChoices. This still puts the items
        // in place before the Text assignment on the next line.
        this.layoutComboBox.Items.AddRange(MessageCatalog.Instance.Values);
        this.layoutComboBox.Text = MessageCatalog.Instance[settings.Layout];
    }

    /// <summary>
    /// Copies every control back into AppSettings.Instance and then persists it. OnOkButtonClick
    /// calls this only after the proxy panel validates.
    /// </summary>
    private void SaveSettings()
    {
        AppSettings settings = AppSettings.Instance;
        settings.ShowNotifications.Value = this.showNotificationsCheckBox.Checked;
        settings.ShowHidden.Value = this.showHiddenCheckBox.Checked;
        settings.ShowSystem.Value = this.showSystemCheckBox.Checked;
        settings.RetryLimit.Value = (int)this.retryLimitUpDown.Value;
        settings.ParallelJobs.Value = (int)this.parallelJobsUpDown.Value;
        settings.AutoStart.Value = this.autoStartCheckBox.Checked;
        settings.StartMinimized.Value = this.startMinimizedCheckBox.Checked;
        settings.SecondaryRootLocation = this.FilterOptionsValue;
        settings.ThreadCount = (int)this.threadCountUpDown.Value;
        settings.ConnectionCount = (int)this.connectionCountUpDown.Value;
        settings.TransferCount = (int)this.transferCountUpDown.Value;
        settings.ResumeTransfers.Value = this.resumeTransfersCheckBox.Checked;
        settings.EnableCache.Value = this.enableCacheCheckBox.Checked;
        settings.BufferSize.Value = (int)this.bufferSizeUpDown.Value;
        settings.PrimaryRootLocation = this.proxyPanel.Config;
        settings.CompactView.Value = this.compactViewCheckBox.Checked;
        // Rounds the value to the nearest thousand: 2400 / 1000 = 2.4 rounds to 2, giving 2000.
        // Math.Round on decimal rounds halves to even, so 2500 gives 2000 and 3500 gives 4000. A
        // non-positive value stores 1000.
        settings.BatchSize.Value = (int)this.batchSizeUpDown.Value > 0
            ? (int)(Math.Round(this.batchSizeUpDown.Value / 1000m) * 1000m)
            : 1000;
        settings.Verbose.Value = this.verboseCheckBox.Checked;
        // Same rounding to thousands as the batch size, stored as a long. A value of zero or below
        // becomes 1000.
        settings.TimeoutMs.Value = this.timeoutUpDown.Value > decimal.Zero
            ? (long)(Math.Round(this.timeoutUpDown.Value / 1000m) * 1000m)
            : 1000L;
        settings.SendStatistics.Value = this.sendStatisticsCheckBox.Checked;
        settings.HistorySize.Value = (int)this.historySizeUpDown.Value;
        settings.UseCompression.Value = this.useCompressionCheckBox.Checked;
        // Casting to long before multiplying keeps the byte count exact. The maximum of 5120 MB
        // gives 5368709120 bytes, which exceeds int.MaxValue. For example, 5 becomes 5242880.
        settings.MaxCacheBytes.Value = (long)this.maxCacheSizeUpDown.Value * 1024L * 1024L;
        settings.VerifyChecksums.Value = this.verifyChecksumsCheckBox.Checked;
        settings.MaxFileBytes.Value = (long)this.maxFileSizeUpDown.Value * 1024L * 1024L;
        // Reverse lookup from the selected display text to the stored value, mirroring the indexer
        // used in LoadSettings.
        settings.LogLevel = StatusMessages.Instance[this.logLevelComboBox.Text];
        settings.ConfirmOverwrite.Value = this.confirmOverwriteCheckBox.Checked;
        settings.Priority = AlgorithmNames.Instance[this.priorityComboBox.Text];
        settings.VerifyDownloads.Value = this.readOnlyCheckBox.Checked;

        // If neither radio is checked, a warning is logged and settings.Mode keeps its previous
        // value.
        if (this.firstModeRadioButton.Checked)
        {
            settings.Mode = 0;
        }
        else if (this.secondModeRadioButton.Checked)
        {
            settings.Mode = 1;
        }
        else
        {
            Logger.LogWarning(ResourceStrings.GetString(80800));
        }

        settings.StoragePath = this.storagePathTextBox.Text;
        settings.Indexing.Value = this.indexingCheckBox.Checked;
        settings.Encrypted.Value = this.encryptedCheckBox.Checked;
        // Cleared first so an unchecked box removes its flag. The checked boxes are then OR-ed
        // back in one by one.
        settings.SortOrder = OptionFlags.None;
        if (this.primarySortCheckBox.Checked)
        {
            settings.SortOrder |= OptionFlags.Primary;
        }
        if (this.secondarySortCheckBox.Checked)
        {
            settings.SortOrder |= OptionFlags.Secondary;
        }
        settings.Layout = MessageCatalog.Instance[this.layoutComboBox.Text];
        // Runs after every field is assigned, so the persisted state includes all edits from this
        // dialog.
        settings.WriteToDisk();
    }

    /// <summary>
    /// Maps the four filter controls to a FilterOptions value. The getter builds a new
    /// FilterOptions on every read. The setter dereferences value, so passing null throws
    /// NullReferenceException.
    /// </summary>
    private FilterOptions FilterOptionsValue
    {
        get
        {
            return new FilterOptions
            {
                Mode = SeverityNames.Instance[this.filterModeComboBox.Text],
                ShowHeader = this.showHeaderCheckBox.Checked,
                ShowFooter = this.showFooterCheckBox.Checked,
                PageSize = (int)this.pageSizeUpDown.Value
            };
        }
        set
        {
            this.filterModeComboBox.Text = SeverityNames.Instance[value.Mode];
            this.showHeaderCheckBox.Checked = value.ShowHeader;
            this.showFooterCheckBox.Checked = value.ShowFooter;
            this.pageSizeUpDown.Value = (decimal)value.PageSize;
        }
    }

    /// <summary>
    /// The page-size box and its hint are usable only while the footer checkbox is checked.
    /// </summary>
    private void UpdatePageSizeEnabled()
    {
        this.pageSizeUpDown.Enabled = this.showFooterCheckBox.Checked;
        this.pageSizeHint.Enabled = this.showFooterCheckBox.Checked;
    }

    /// <summary>
    /// The mode label and both radio buttons follow the readOnlyCheckBox state. Their checked state
    /// is kept, so SaveSettings still reads them when they are disabled.
    /// </summary>
    private void UpdateModeEnabled()
    {
        bool enabled = this.readOnlyCheckBox.Checked;
        this.modeLabel.Enabled = enabled;
        this.firstModeRadioButton.Enabled = enabled;
        this.secondModeRadioButton.Enabled = enabled;
    }

    /// <summary>
    /// With a license, any value up to the 128 maximum is kept. Without one, nothing happens while
    /// all three values are 2 or less. Otherwise a dialog is shown and all three are reset to 2,
    /// even the ones that did not exceed the limit.
    /// </summary>
    private void OnThreadLimitValueChanged(object sender, EventArgs e)
    {
        if (AppState.IsLicensed)
        {
            return;
        }
        if (this.threadCountUpDown.Value <= new decimal(2)
            && this.connectionCountUpDown.Value <= new decimal(2)
            && this.transferCountUpDown.Value <= new decimal(2))
        {
            return;
        }
        MessageDialog.Show(ResourceStrings.GetString(80431), ResourceStrings.GetString(80136));
        this.threadCountUpDown.Value = new decimal(2);
        this.connectionCountUpDown.Value = new decimal(2);
        this.transferCountUpDown.Value = new decimal(2);
    }

    /// <summary>
    /// Disposing the container also releases tabImageList. The base class then disposes the
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the control tree. Eight tab pages are added in the order general, proxy, cache, mode,
    /// threads, startup, filter, storage, with ImageIndex 0 to 7. The designer also sets each
    /// NumericUpDown range and step that LoadSettings must respect, for example batch size and
    /// timeout 1000–500000 in steps of 1000, and page size 1–365.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.tabImageList = new ImageList(this.components);
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.storageTabPage = new TabPage();
        this.encryptionGroupBox = new TitledGroupBox();
        this.encryptionHint = new HintLabel();
        this.encryptedCheckBox = new CheckBox();
        this.storagePathGroupBox = new TitledGroupBox();
        this.resumeTransfersHint = new HintLabel();
        this.resumeTransfersCheckBox = new CheckBox();
        this.indexingHint = new HintLabel();
        this.indexingCheckBox = new CheckBox();
        this.storagePathHint = new HintLabel();
        this.storagePathTextBox = new PathTextBox();
        this.storagePathLabel = new TextLabel();
        this.sortOrderGroupBox = new TitledGroupBox();
        this.primarySortHint = new HintLabel();
        this.secondarySortHint = new HintLabel();
        this.primarySortCheckBox = new CheckBox();
        this.secondarySortCheckBox = new CheckBox();
        this.filterTabPage = new TabPage();
        this.jobsGroupBox = new TitledGroupBox();
        this.parallelJobsHint = new HintLabel();
        this.retryLimitHint = new HintLabel();
        this.parallelJobsUpDown = new NumericUpDown();
        this.parallelJobsLabel = new TextLabel();
        this.retryLimitUpDown = new NumericUpDown();
        this.retryLimitLabel = new TextLabel();
        this.filterGroupBox = new TitledGroupBox();
        this.pageSizeUpDown = new NumericUpDown();
        this.pageSizeHint = new HintLabel();
        this.showFooterCheckBox = new CheckBox();
        this.filterModeHint = new HintLabel();
        this.filterModeComboBox = new ChoiceBox();
        this.openLogsLink = new HelpLinkLabel();
        this.filterModeLabel = new TextLabel();
        this.showHeaderHint = new HintLabel();
        this.showHeaderCheckBox = new CheckBox();
        this.startupTabPage = new TabPage();
        this.layoutGroupBox = new TitledGroupBox();
        this.layoutHint = new HintLabel();
        this.layoutComboBox = new ChoiceBox();
        this.processingGroupBox = new TitledGroupBox();
        this.batchSizeUpDown = new NumericUpDown();
        this.historySizeUpDown = new NumericUpDown();
        this.historySizeHint = new HintLabel();
        this.sendStatisticsCheckBox = new CheckBox();
        this.timeoutUpDown = new NumericUpDown();
        this.timeoutHint = new HintLabel();
        this.verboseCheckBox = new CheckBox();
        this.batchSizeHint = new HintLabel();
        this.compactViewCheckBox = new CheckBox();
        this.startupGroupBox = new TitledGroupBox();
        this.startMinimizedHint = new HintLabel();
        this.autoStartHint = new HintLabel();
        this.autoStartCheckBox = new CheckBox();
        this.startMinimizedCheckBox = new CheckBox();
        this.threadsTabPage = new TabPage();
        this.threadsGroupBox = new TitledGroupBox();
        this.transferCountHint = new HintLabel();
        this.transferCountUpDown = new NumericUpDown();
        this.transferCountLabel = new TextLabel();
        this.connectionCountHint = new HintLabel();
        this.connectionCountUpDown = new NumericUpDown();
        this.connectionCountLabel = new TextLabel();
        this.threadCountHint = new HintLabel();
        this.threadCountUpDown = new NumericUpDown();
        this.threadCountLabel = new TextLabel();
        this.modeTabPage = new TabPage();
        this.modeGroupBox = new TitledGroupBox();
        this.confirmOverwriteHint = new HintLabel();
        this.backupHelpLink = new HelpLinkLabel();
        this.modeLabel = new TextLabel();
        this.secondModeRadioButton = new RadioButton();
        this.firstModeRadioButton = new RadioButton();
        this.readOnlyHint = new HintLabel();
        this.readOnlyCheckBox = new CheckBox();
        this.confirmOverwriteCheckBox = new CheckBox();
        this.proxyTabPage = new TabPage();
        this.proxyGroupBox = new TitledGroupBox();
        this.proxyPanel = new ProxySettingsPanel();
        this.generalTabPage = new TabPage();
        this.visibilityGroupBox = new TitledGroupBox();
        this.showSystemHint = new HintLabel();
        this.showSystemCheckBox = new CheckBox();
        this.showHiddenHint = new HintLabel();
        this.showHiddenCheckBox = new CheckBox();
        this.compressionGroupBox = new TitledGroupBox();
        this.useCompressionCheckBox = new CheckBox();
        this.maxCacheSizeHint = new HintLabel();
        this.maxFileSizeHint = new HintLabel();
        this.maxFileSizeUpDown = new NumericUpDown();
        this.logLevelHint = new HintLabel();
        this.maxCacheSizeUpDown = new NumericUpDown();
        this.logLevelComboBox = new ChoiceBox();
        this.verifyChecksumsCheckBox = new CheckBox();
        this.logLevelLabel = new TextLabel();
        this.notificationsGroupBox = new TitledGroupBox();
        this.showNotificationsHint = new HintLabel();
        this.showNotificationsCheckBox = new CheckBox();
        this.tabControl = new OwnerDrawTabControl();
        this.cacheTabPage = new TabPage();
        this.cacheGroupBox = new TitledGroupBox();
        this.bufferSizeHint = new HintLabel();
        this.bufferSizeUpDown = new NumericUpDown();
        this.enableCacheCheckBox = new CheckBox();
        this.priorityHint = new HintLabel();
        this.priorityComboBox = new ChoiceBox();
        this.priorityLabel = new TextLabel();
        this.storageTabPage.SuspendLayout();
        this.encryptionGroupBox.SuspendLayout();
        this.storagePathGroupBox.SuspendLayout();
        this.sortOrderGroupBox.SuspendLayout();
        this.filterTabPage.SuspendLayout();
        this.jobsGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.parallelJobsUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.retryLimitUpDown)).BeginInit();
        this.filterGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pageSizeUpDown)).BeginInit();
        this.startupTabPage.SuspendLayout();
        this.layoutGroupBox.SuspendLayout();
        this.processingGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.batchSizeUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.historySizeUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeoutUpDown)).BeginInit();
        this.startupGroupBox.SuspendLayout();
        this.threadsTabPage.SuspendLayout();
        this.threadsGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.transferCountUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.connectionCountUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.threadCountUpDown)).BeginInit();
        this.modeTabPage.SuspendLayout();
        this.modeGroupBox.SuspendLayout();
        this.proxyTabPage.SuspendLayout();
        this.proxyGroupBox.SuspendLayout();
        this.generalTabPage.SuspendLayout();
        this.visibilityGroupBox.SuspendLayout();
        this.compressionGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.maxFileSizeUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.maxCacheSizeUpDown)).BeginInit();
        this.notificationsGroupBox.SuspendLayout();
        this.tabControl.SuspendLayout();
        this.cacheTabPage.SuspendLayout();
        this.cacheGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.bufferSizeUpDown)).BeginInit();
        this.SuspendLayout();
        //
        // tabImageList
        //
        this.tabImageList.ColorDepth = ColorDepth.Depth32Bit;
        this.tabImageList.ImageSize = new Size(24, 24);
        this.tabImageList.TransparentColor = Color.Transparent;
        //
        // okButton
        //
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.IconIndex = 1;
        this.okButton.ImageAlign = ContentAlignment.MiddleRight;
        this.okButton.Location = new Point(378, 652);
        this.okButton.Margin = new Padding(4);
        this.okButton.Name = ResourceStrings.GetString(147273);
        this.okButton.Size = new Size(155, 36);
        this.okButton.TabIndex = 100;
        this.okButton.Text = ResourceStrings.GetString(147125);
        this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        //
        // cancelButton
        //
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.ImageAlign = ContentAlignment.MiddleRight;
        this.cancelButton.Location = new Point(541, 652);
        this.cancelButton.Margin = new Padding(4);
        this.cancelButton.Name = ResourceStrings.GetString(147143);
        this.cancelButton.Size = new Size(100, 36);
        this.cancelButton.TabIndex = 101;
        this.cancelButton.Text = ResourceStrings.GetString(140912);
        this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        //
        // storageTabPage
        //
        this.storageTabPage.Controls.Add(this.encryptionGroupBox);
        this.storageTabPage.Controls.Add(this.storagePathGroupBox);
        this.storageTabPage.Controls.Add(this.sortOrderGroupBox);
        this.storageTabPage.ImageIndex = 7;
        this.storageTabPage.Location = new Point(4, 76);
        this.storageTabPage.Name = ResourceStrings.GetString(140767);
        this.storageTabPage.Size = new Size(622, 550);
        this.storageTabPage.TabIndex = 6;
        this.storageTabPage.Text = ResourceStrings.GetString(140799);
        this.storageTabPage.UseVisualStyleBackColor = true;
        //
        // encryptionGroupBox
        //
        this.encryptionGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.encryptionGroupBox.Controls.Add(this.encryptionHint);
        this.encryptionGroupBox.Controls.Add(this.encryptedCheckBox);
        this.encryptionGroupBox.Location = new Point(5, 238);
        this.encryptionGroupBox.Name = ResourceStrings.GetString(140547);
        this.encryptionGroupBox.Size = new Size(613, 86);
        this.encryptionGroupBox.TabIndex = 54;
        this.encryptionGroupBox.TabStop = false;
        this.encryptionGroupBox.Text = ResourceStrings.GetString(140439);
        //
        // encryptionHint
        //
        this.encryptionHint.AutoSize = false;
        this.encryptionHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.encryptionHint.BackColor = Color.Transparent;
        this.encryptionHint.ForeColor = SystemColors.ControlDarkDark;
        this.encryptionHint.Location = new Point(14, 50);
        this.encryptionHint.Name = ResourceStrings.GetString(99936);
        this.encryptionHint.Size = new Size(584, 33);
        this.encryptionHint.TabIndex = 54;
        this.encryptionHint.Text = ResourceStrings.GetString(99764);
        //
        // encryptedCheckBox
        //
        this.encryptedCheckBox.AutoSize = true;
        this.encryptedCheckBox.BackColor = Color.Transparent;
        this.encryptedCheckBox.Location = new Point(17, 27);
        this.encryptedCheckBox.Margin = new Padding(0);
        this.encryptedCheckBox.Name = ResourceStrings.GetString(160638);
        this.encryptedCheckBox.Size = new Size(345, 20);
        this.encryptedCheckBox.TabIndex = 53;
        this.encryptedCheckBox.Text = ResourceStrings.GetString(160501);
        this.encryptedCheckBox.UseVisualStyleBackColor = true;
        //
        // storagePathGroupBox
        //
        this.storagePathGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.storagePathGroupBox.Controls.Add(this.resumeTransfersHint);
        this.storagePathGroupBox.Controls.Add(this.resumeTransfersCheckBox);
        this.storagePathGroupBox.Controls.Add(this.indexingHint);
        this.storagePathGroupBox.Controls.Add(this.indexingCheckBox);
        this.storagePathGroupBox.Controls.Add(this.storagePathHint);
        this.storagePathGroupBox.Controls.Add(this.storagePathTextBox);
        this.storagePathGroupBox.Controls.Add(this.storagePathLabel);
        this.storagePathGroupBox.Location = new Point(6, 6);
        this.storagePathGroupBox.Name = ResourceStrings.GetString(160332);
        this.storagePathGroupBox.Size = new Size(613, 226);
        this.storagePathGroupBox.TabIndex = 53;
        this.storagePathGroupBox.TabStop = false;
        this.storagePathGroupBox.Text = ResourceStrings.GetString(160367);
        //
        // resumeTransfersHint
        //
        this.resumeTransfersHint.AutoSize = true;
        this.resumeTransfersHint.BackColor = Color.Transparent;
        this.resumeTransfersHint.ForeColor = SystemColors.ControlDarkDark;
        this.resumeTransfersHint.Location = new Point(14, 190);
        this.resumeTransfersHint.Name = ResourceStrings.GetString(160185);
        this.resumeTransfersHint.Size = new Size(499, 16);
        this.resumeTransfersHint.TabIndex = 98;
        this.resumeTransfersHint.Text = ResourceStrings.GetString(158905);
        //
        // resumeTransfersCheckBox
        //
        this.resumeTransfersCheckBox.AutoSize = true;
        this.resumeTransfersCheckBox.BackColor = Color.Transparent;
        this.resumeTransfersCheckBox.Location = new Point(17, 167);
        this.resumeTransfersCheckBox.Margin = new Padding(0);
        this.resumeTransfersCheckBox.Name = ResourceStrings.GetString(158741);
        this.resumeTransfersCheckBox.Size = new Size(340, 20);
        this.resumeTransfersCheckBox.TabIndex = 97;
        this.resumeTransfersCheckBox.Text = ResourceStrings.GetString(158775);
        this.resumeTransfersCheckBox.UseVisualStyleBackColor = true;
        //
        // indexingHint
        //
        this.indexingHint.AutoSize = true;
        this.indexingHint.BackColor = Color.Transparent;
        this.indexingHint.ForeColor = SystemColors.ControlDarkDark;
        this.indexingHint.Location = new Point(14, 135);
        this.indexingHint.Name = ResourceStrings.GetString(129141);
        this.indexingHint.Size = new Size(420, 16);
        this.indexingHint.TabIndex = 55;
        this.indexingHint.Text = ResourceStrings.GetString(130252);
        //
        // indexingCheckBox
        //
        this.indexingCheckBox.AutoSize = true;
        this.indexingCheckBox.BackColor = Color.Transparent;
        this.indexingCheckBox.Location = new Point(17, 112);
        this.indexingCheckBox.Margin = new Padding(0);
        this.indexingCheckBox.Name = ResourceStrings.GetString(123839);
        this.indexingCheckBox.Size = new Size(335, 20);
        this.indexingCheckBox.TabIndex = 52;
        this.indexingCheckBox.Text = ResourceStrings.GetString(123845);
        this.indexingCheckBox.UseVisualStyleBackColor = true;
        //
        // storagePathHint
        //
        this.storagePathHint.AutoSize = true;
        this.storagePathHint.BackColor = Color.Transparent;
        this.storagePathHint.ForeColor = SystemColors.ControlDarkDark;
        this.storagePathHint.Location = new Point(14, 75);
        this.storagePathHint.Name = ResourceStrings.GetString(123648);
        this.storagePathHint.Size = new Size(452, 16);
        this.storagePathHint.TabIndex = 54;
        this.storagePathHint.Text = ResourceStrings.GetString(123728);
        //
        // storagePathTextBox
        //
        this.storagePathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.storagePathTextBox.Location = new Point(17, 48);
        this.storagePathTextBox.Name = ResourceStrings.GetString(123555);
        this.storagePathTextBox.Size = new Size(590, 22);
        this.storagePathTextBox.TabIndex = 51;
        //
        // storagePathLabel
        //
        this.storagePathLabel.AutoSize = true;
        this.storagePathLabel.BackColor = Color.Transparent;
        this.storagePathLabel.Location = new Point(14, 27);
        this.storagePathLabel.Name = ResourceStrings.GetString(124628);
        this.storagePathLabel.Size = new Size(158, 16);
        this.storagePathLabel.TabIndex = 53;
        this.storagePathLabel.Text = ResourceStrings.GetString(124644);
        //
        // sortOrderGroupBox
        //
        this.sortOrderGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.sortOrderGroupBox.Controls.Add(this.primarySortHint);
        this.sortOrderGroupBox.Controls.Add(this.secondarySortHint);
        this.sortOrderGroupBox.Controls.Add(this.primarySortCheckBox);
        this.sortOrderGroupBox.Controls.Add(this.secondarySortCheckBox);
        this.sortOrderGroupBox.Location = new Point(6, 330);
        this.sortOrderGroupBox.Name = ResourceStrings.GetString(124481);
        this.sortOrderGroupBox.Size = new Size(613, 142);
        this.sortOrderGroupBox.TabIndex = 13;
        this.sortOrderGroupBox.TabStop = false;
        this.sortOrderGroupBox.Text = ResourceStrings.GetString(124304);
        //
        // primarySortHint
        //
        this.primarySortHint.AutoSize = true;
        this.primarySortHint.BackColor = Color.Transparent;
        this.primarySortHint.ForeColor = SystemColors.ControlDarkDark;
        this.primarySortHint.Location = new Point(14, 50);
        this.primarySortHint.Name = ResourceStrings.GetString(73916);
        this.primarySortHint.Size = new Size(364, 16);
        this.primarySortHint.TabIndex = 29;
        this.primarySortHint.Text = ResourceStrings.GetString(73942);
        //
        // secondarySortHint
        //
        this.secondarySortHint.AutoSize = true;
        this.secondarySortHint.BackColor = Color.Transparent;
        this.secondarySortHint.ForeColor = SystemColors.ControlDarkDark;
        this.secondarySortHint.Location = new Point(14, 106);
        this.secondarySortHint.Name = ResourceStrings.GetString(73960);
        this.secondarySortHint.Size = new Size(281, 16);
        this.secondarySortHint.TabIndex = 28;
        this.secondarySortHint.Text = ResourceStrings.GetString(73741);
        //
        // primarySortCheckBox
        //
        this.primarySortCheckBox.AutoSize = true;
        this.primarySortCheckBox.BackColor = Color.Transparent;
        this.primarySortCheckBox.Location = new Point(17, 27);
        this.primarySortCheckBox.Margin = new Padding(0);
        this.primarySortCheckBox.Name = ResourceStrings.GetString(73819);
        this.primarySortCheckBox.Size = new Size(332, 20);
        this.primarySortCheckBox.TabIndex = 3;
        this.primarySortCheckBox.Text = ResourceStrings.GetString(76625);
        this.primarySortCheckBox.UseVisualStyleBackColor = true;
        //
        // secondarySortCheckBox
        //
        this.secondarySortCheckBox.AutoSize = true;
        this.secondarySortCheckBox.BackColor = Color.Transparent;
        this.secondarySortCheckBox.Location = new Point(17, 83);
        this.secondarySortCheckBox.Margin = new Padding(0);
        this.secondarySortCheckBox.Name = ResourceStrings.GetString(76450);
        this.secondarySortCheckBox.Size = new Size(300, 20);
        this.secondarySortCheckBox.TabIndex = 4;
        this.secondarySortCheckBox.Text = ResourceStrings.GetString(73741);
        this.secondarySortCheckBox.UseVisualStyleBackColor = true;
        //
        // filterTabPage
        //
        this.filterTabPage.Controls.Add(this.jobsGroupBox);
        this.filterTabPage.Controls.Add(this.filterGroupBox);
        this.filterTabPage.ImageIndex = 6;
        this.filterTabPage.Location = new Point(4, 76);
        this.filterTabPage.Name = ResourceStrings.GetString(76516);
        this.filterTabPage.Padding = new Padding(3);
        this.filterTabPage.Size = new Size(622, 550);
        this.filterTabPage.TabIndex = 4;
        this.filterTabPage.Text = ResourceStrings.GetString(76375);
        this.filterTabPage.UseVisualStyleBackColor = true;
        //
        // jobsGroupBox
        //
        this.jobsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.jobsGroupBox.Controls.Add(this.parallelJobsHint);
        this.jobsGroupBox.Controls.Add(this.retryLimitHint);
        this.jobsGroupBox.Controls.Add(this.parallelJobsUpDown);
        this.jobsGroupBox.Controls.Add(this.parallelJobsLabel);
        this.jobsGroupBox.Controls.Add(this.retryLimitUpDown);
        this.jobsGroupBox.Controls.Add(this.retryLimitLabel);
        this.jobsGroupBox.Location = new Point(6, 267);
        this.jobsGroupBox.Name = ResourceStrings.GetString(155338);
        this.jobsGroupBox.Size = new Size(613, 193);
        this.jobsGroupBox.TabIndex = 47;
        this.jobsGroupBox.TabStop = false;
        this.jobsGroupBox.Text = ResourceStrings.GetString(155141);
        //
        // parallelJobsHint
        //
        this.parallelJobsHint.AutoSize = true;
        this.parallelJobsHint.BackColor = Color.Transparent;
        this.parallelJobsHint.ForeColor = SystemColors.ControlDarkDark;
        this.parallelJobsHint.Location = new Point(14, 157);
        this.parallelJobsHint.Name = ResourceStrings.GetString(155219);
        this.parallelJobsHint.Size = new Size(362, 16);
        this.parallelJobsHint.TabIndex = 53;
        this.parallelJobsHint.Text = ResourceStrings.GetString(149074);
        //
        // retryLimitHint
        //
        this.retryLimitHint.AutoSize = true;
        this.retryLimitHint.BackColor = Color.Transparent;
        this.retryLimitHint.ForeColor = SystemColors.ControlDarkDark;
        this.retryLimitHint.Location = new Point(14, 76);
        this.retryLimitHint.Name = ResourceStrings.GetString(148743);
        this.retryLimitHint.Size = new Size(384, 16);
        this.retryLimitHint.TabIndex = 52;
        this.retryLimitHint.Text = ResourceStrings.GetString(151084);
        //
        // parallelJobsUpDown
        //
        this.parallelJobsUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.parallelJobsUpDown.Location = new Point(17, 130);
        this.parallelJobsUpDown.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
        this.parallelJobsUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.parallelJobsUpDown.Name = ResourceStrings.GetString(145624);
        this.parallelJobsUpDown.Size = new Size(590, 22);
        this.parallelJobsUpDown.TabIndex = 40;
        this.parallelJobsUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        //
        // parallelJobsLabel
        //
        this.parallelJobsLabel.AutoSize = true;
        this.parallelJobsLabel.BackColor = Color.Transparent;
        this.parallelJobsLabel.Location = new Point(14, 108);
        this.parallelJobsLabel.Name = ResourceStrings.GetString(145435);
        this.parallelJobsLabel.Size = new Size(259, 16);
        this.parallelJobsLabel.TabIndex = 4;
        this.parallelJobsLabel.Text = ResourceStrings.GetString(147221);
        //
        // retryLimitUpDown
        //
        this.retryLimitUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.retryLimitUpDown.Location = new Point(17, 49);
        this.retryLimitUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.retryLimitUpDown.Name = ResourceStrings.GetString(147237);
        this.retryLimitUpDown.Size = new Size(590, 22);
        this.retryLimitUpDown.TabIndex = 30;
        this.retryLimitUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        //
        // retryLimitLabel
        //
        this.retryLimitLabel.AutoSize = true;
        this.retryLimitLabel.BackColor = Color.Transparent;
        this.retryLimitLabel.Location = new Point(14, 27);
        this.retryLimitLabel.Name = ResourceStrings.GetString(81905);
        this.retryLimitLabel.Size = new Size(239, 16);
        this.retryLimitLabel.TabIndex = 2;
        this.retryLimitLabel.Text = ResourceStrings.GetString(81763);
        //
        // filterGroupBox
        //
        this.filterGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.filterGroupBox.Controls.Add(this.pageSizeUpDown);
        this.filterGroupBox.Controls.Add(this.pageSizeHint);
        this.filterGroupBox.Controls.Add(this.showFooterCheckBox);
        this.filterGroupBox.Controls.Add(this.filterModeHint);
        this.filterGroupBox.Controls.Add(this.filterModeComboBox);
        this.filterGroupBox.Controls.Add(this.openLogsLink);
        this.filterGroupBox.Controls.Add(this.filterModeLabel);
        this.filterGroupBox.Controls.Add(this.showHeaderHint);
        this.filterGroupBox.Controls.Add(this.showHeaderCheckBox);
        this.filterGroupBox.Location = new Point(6, 6);
        this.filterGroupBox.Name = ResourceStrings.GetString(81580);
        this.filterGroupBox.Size = new Size(613, 255);
        this.filterGroupBox.TabIndex = 45;
        this.filterGroupBox.TabStop = false;
        this.filterGroupBox.Text = ResourceStrings.GetString(81429);
        //
        // pageSizeUpDown
        //
        this.pageSizeUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.pageSizeUpDown.Location = new Point(17, 109);
        this.pageSizeUpDown.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
        this.pageSizeUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.pageSizeUpDown.Name = ResourceStrings.GetString(81436);
        this.pageSizeUpDown.Size = new Size(590, 22);
        this.pageSizeUpDown.TabIndex = 11;
        this.pageSizeUpDown.Value = new decimal(new int[] { 30, 0, 0, 0 });
        //
        // pageSizeHint
        //
        this.pageSizeHint.AutoSize = true;
        this.pageSizeHint.BackColor = Color.Transparent;
        this.pageSizeHint.ForeColor = SystemColors.ControlDarkDark;
        this.pageSizeHint.Location = new Point(14, 136);
        this.pageSizeHint.Name = ResourceStrings.GetString(81452);
        this.pageSizeHint.Size = new Size(376, 16);
        this.pageSizeHint.TabIndex = 51;
        this.pageSizeHint.Text = ResourceStrings.GetString(81478);
        //
        // showFooterCheckBox
        //
        this.showFooterCheckBox.AutoSize = true;
        this.showFooterCheckBox.BackColor = Color.Transparent;
        this.showFooterCheckBox.Location = new Point(17, 83);
        this.showFooterCheckBox.Margin = new Padding(0);
        this.showFooterCheckBox.Name = ResourceStrings.GetString(81285);
        this.showFooterCheckBox.Size = new Size(233, 20);
        this.showFooterCheckBox.TabIndex = 10;
        this.showFooterCheckBox.Text = ResourceStrings.GetString(81331);
        this.showFooterCheckBox.UseVisualStyleBackColor = true;
        //
        // filterModeHint
        //
        this.filterModeHint.AutoSize = true;
        this.filterModeHint.BackColor = Color.Transparent;
        this.filterModeHint.ForeColor = SystemColors.ControlDarkDark;
        this.filterModeHint.Location = new Point(14, 219);
        this.filterModeHint.Name = ResourceStrings.GetString(124346);
        this.filterModeHint.Size = new Size(563, 16);
        this.filterModeHint.TabIndex = 48;
        this.filterModeHint.Text = ResourceStrings.GetString(124084);
        //
        // filterModeComboBox
        //
        this.filterModeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.filterModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.filterModeComboBox.FormattingEnabled = true;
        this.filterModeComboBox.Location = new Point(17, 190);
        this.filterModeComboBox.Name = ResourceStrings.GetString(123965);
        this.filterModeComboBox.Size = new Size(590, 24);
        this.filterModeComboBox.TabIndex = 20;
        //
        // openLogsLink
        //
        this.openLogsLink.AutoSize = true;
        this.openLogsLink.BackColor = Color.Transparent;
        this.openLogsLink.Location = new Point(353, 51);
        this.openLogsLink.Margin = new Padding(0);
        this.openLogsLink.Name = ResourceStrings.GetString(125280);
        this.openLogsLink.Size = new Size(89, 16);
        this.openLogsLink.TabIndex = 1;
        this.openLogsLink.TabStop = true;
        this.openLogsLink.Text = ResourceStrings.GetString(124931);
        //
        // filterModeLabel
        //
        this.filterModeLabel.AutoSize = true;
        this.filterModeLabel.BackColor = Color.Transparent;
        this.filterModeLabel.Location = new Point(14, 168);
        this.filterModeLabel.Name = ResourceStrings.GetString(124978);
        this.filterModeLabel.Size = new Size(96, 16);
        this.filterModeLabel.TabIndex = 3;
        this.filterModeLabel.Text = ResourceStrings.GetString(125000);
        //
        // showHeaderHint
        //
        this.showHeaderHint.AutoSize = true;
        this.showHeaderHint.BackColor = Color.Transparent;
        this.showHeaderHint.ForeColor = SystemColors.ControlDarkDark;
        this.showHeaderHint.Location = new Point(14, 50);
        this.showHeaderHint.Margin = new Padding(0);
        this.showHeaderHint.Name = ResourceStrings.GetString(126714);
        this.showHeaderHint.Size = new Size(338, 16);
        this.showHeaderHint.TabIndex = 46;
        this.showHeaderHint.Text = ResourceStrings.GetString(126512);
        //
        // showHeaderCheckBox
        //
        this.showHeaderCheckBox.AutoSize = true;
        this.showHeaderCheckBox.BackColor = Color.Transparent;
        this.showHeaderCheckBox.Location = new Point(17, 27);
        this.showHeaderCheckBox.Margin = new Padding(0);
        this.showHeaderCheckBox.Name = ResourceStrings.GetString(121540);
        this.showHeaderCheckBox.Size = new Size(150, 20);
        this.showHeaderCheckBox.TabIndex = 0;
        this.showHeaderCheckBox.Text = ResourceStrings.GetString(121585);
        this.showHeaderCheckBox.UseVisualStyleBackColor = true;
        //
        // startupTabPage
        //
        this.startupTabPage.Controls.Add(this.layoutGroupBox);
        this.startupTabPage.Controls.Add(this.processingGroupBox);
        this.startupTabPage.Controls.Add(this.startupGroupBox);
        this.startupTabPage.ImageIndex = 5;
        this.startupTabPage.Location = new Point(4, 76);
        this.startupTabPage.Name = ResourceStrings.GetString(121387);
        this.startupTabPage.Padding = new Padding(3);
        this.startupTabPage.Size = new Size(622, 550);
        this.startupTabPage.TabIndex = 2;
        this.startupTabPage.Text = ResourceStrings.GetString(121417);
        this.startupTabPage.UseVisualStyleBackColor = true;
        //
        // layoutGroupBox
        //
        this.layoutGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.layoutGroupBox.Controls.Add(this.layoutHint);
        this.layoutGroupBox.Controls.Add(this.layoutComboBox);
        this.layoutGroupBox.Location = new Point(6, 448);
        this.layoutGroupBox.Name = ResourceStrings.GetString(121453);
        this.layoutGroupBox.Size = new Size(613, 95);
        this.layoutGroupBox.TabIndex = 50;
        this.layoutGroupBox.TabStop = false;
        this.layoutGroupBox.Text = ResourceStrings.GetString(121269);
        //
        // layoutHint
        //
        this.layoutHint.AutoSize = true;
        this.layoutHint.BackColor = Color.Transparent;
        this.layoutHint.ForeColor = SystemColors.ControlDarkDark;
        this.layoutHint.Location = new Point(14, 59);
        this.layoutHint.Name = ResourceStrings.GetString(121258);
        this.layoutHint.Size = new Size(385, 16);
        this.layoutHint.TabIndex = 43;
        this.layoutHint.Text = ResourceStrings.GetString(121332);
        //
        // layoutComboBox
        //
        this.layoutComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.layoutComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.layoutComboBox.FormattingEnabled = true;
        this.layoutComboBox.Location = new Point(17, 30);
        this.layoutComboBox.Name = ResourceStrings.GetString(121134);
        this.layoutComboBox.Size = new Size(590, 24);
        this.layoutComboBox.TabIndex = 0;
        //
        // processingGroupBox
        //
        this.processingGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.processingGroupBox.Controls.Add(this.batchSizeUpDown);
        this.processingGroupBox.Controls.Add(this.historySizeUpDown);
        this.processingGroupBox.Controls.Add(this.historySizeHint);
        this.processingGroupBox.Controls.Add(this.sendStatisticsCheckBox);
        this.processingGroupBox.Controls.Add(this.timeoutUpDown);
        this.processingGroupBox.Controls.Add(this.timeoutHint);
        this.processingGroupBox.Controls.Add(this.verboseCheckBox);
        this.processingGroupBox.Controls.Add(this.batchSizeHint);
        this.processingGroupBox.Controls.Add(this.compactViewCheckBox);
        this.processingGroupBox.Location = new Point(6, 154);
        this.processingGroupBox.Name = ResourceStrings.GetString(121179);
        this.processingGroupBox.Size = new Size(613, 288);
        this.processingGroupBox.TabIndex = 36;
        this.processingGroupBox.TabStop = false;
        this.processingGroupBox.Text = ResourceStrings.GetString(76078);
        //
        // batchSizeUpDown
        //
        this.batchSizeUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.batchSizeUpDown.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
        this.batchSizeUpDown.Location = new Point(17, 53);
        this.batchSizeUpDown.Maximum = new decimal(new int[] { 500000, 0, 0, 0 });
        this.batchSizeUpDown.Minimum = new decimal(new int[] { 1000, 0, 0, 0 });
        this.batchSizeUpDown.Name = ResourceStrings.GetString(70159);
        this.batchSizeUpDown.Size = new Size(590, 22);
        this.batchSizeUpDown.TabIndex = 3;
        this.batchSizeUpDown.Value = new decimal(new int[] { 1000, 0, 0, 0 });
        //
        // historySizeUpDown
        //
        this.historySizeUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.historySizeUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
        this.historySizeUpDown.Location = new Point(17, 225);
        this.historySizeUpDown.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
        this.historySizeUpDown.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
        this.historySizeUpDown.Name = ResourceStrings.GetString(76396);
        this.historySizeUpDown.Size = new Size(590, 22);
        this.historySizeUpDown.TabIndex = 7;
        this.historySizeUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
        //
        // historySizeHint
        //
        this.historySizeHint.AutoSize = true;
        this.historySizeHint.BackColor = Color.Transparent;
        this.historySizeHint.ForeColor = SystemColors.ControlDarkDark;
        this.historySizeHint.Location = new Point(14, 252);
        this.historySizeHint.Name = ResourceStrings.GetString(75931);
        this.historySizeHint.Size = new Size(364, 16);
        this.historySizeHint.TabIndex = 42;
        this.historySizeHint.Text = ResourceStrings.GetString(70049);
        //
        // sendStatisticsCheckBox
        //
        this.sendStatisticsCheckBox.AutoSize = true;
        this.sendStatisticsCheckBox.BackColor = Color.Transparent;
        this.sendStatisticsCheckBox.Location = new Point(17, 199);
        this.sendStatisticsCheckBox.Margin = new Padding(0);
        this.sendStatisticsCheckBox.Name = ResourceStrings.GetString(70234);
        this.sendStatisticsCheckBox.Size = new Size(249, 20);
        this.sendStatisticsCheckBox.TabIndex = 6;
        this.sendStatisticsCheckBox.Text = ResourceStrings.GetString(70250);
        this.sendStatisticsCheckBox.UseVisualStyleBackColor = true;
        //
        // timeoutUpDown
        //
        this.timeoutUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.timeoutUpDown.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
        this.timeoutUpDown.Location = new Point(17, 139);
        this.timeoutUpDown.Maximum = new decimal(new int[] { 500000, 0, 0, 0 });
        this.timeoutUpDown.Minimum = new decimal(new int[] { 1000, 0, 0, 0 });
        this.timeoutUpDown.Name = ResourceStrings.GetString(76210);
        this.timeoutUpDown.Size = new Size(590, 22);
        this.timeoutUpDown.TabIndex = 5;
        this.timeoutUpDown.Value = new decimal(new int[] { 10000, 0, 0, 0 });
        //
        // timeoutHint
        //
        this.timeoutHint.AutoSize = true;
        this.timeoutHint.BackColor = Color.Transparent;
        this.timeoutHint.ForeColor = SystemColors.ControlDarkDark;
        this.timeoutHint.Location = new Point(14, 166);
        this.timeoutHint.Name = ResourceStrings.GetString(81375);
        this.timeoutHint.Size = new Size(432, 16);
        this.timeoutHint.TabIndex = 39;
        this.timeoutHint.Text = ResourceStrings.GetString(81389);
        //
        // verboseCheckBox
        //
        this.verboseCheckBox.AutoSize = true;
        this.verboseCheckBox.BackColor = Color.Transparent;
        this.verboseCheckBox.Location = new Point(17, 113);
        this.verboseCheckBox.Margin = new Padding(0);
        this.verboseCheckBox.Name = ResourceStrings.GetString(81247);
        this.verboseCheckBox.Size = new Size(209, 20);
        this.verboseCheckBox.TabIndex = 4;
        this.verboseCheckBox.Text = ResourceStrings.GetString(81269);
        this.verboseCheckBox.UseVisualStyleBackColor = true;
        //
        // batchSizeHint
        //
        this.batchSizeHint.AutoSize = true;
        this.batchSizeHint.BackColor = Color.Transparent;
        this.batchSizeHint.ForeColor = SystemColors.ControlDarkDark;
        this.batchSizeHint.Location = new Point(14, 80);
        this.batchSizeHint.Name = ResourceStrings.GetString(81041);
        this.batchSizeHint.Size = new Size(440, 16);
        this.batchSizeHint.TabIndex = 37;
        this.batchSizeHint.Text = ResourceStrings.GetString(81073);
        //
        // compactViewCheckBox
        //
        this.compactViewCheckBox.AutoSize = true;
        this.compactViewCheckBox.BackColor = Color.Transparent;
        this.compactViewCheckBox.Location = new Point(17, 27);
        this.compactViewCheckBox.Margin = new Padding(0);
        this.compactViewCheckBox.Name = ResourceStrings.GetString(81127);
        this.compactViewCheckBox.Size = new Size(268, 20);
        this.compactViewCheckBox.TabIndex = 2;
        this.compactViewCheckBox.Text = ResourceStrings.GetString(80923);
        this.compactViewCheckBox.UseVisualStyleBackColor = true;
        //
        // startupGroupBox
        //
        this.startupGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.startupGroupBox.Controls.Add(this.startMinimizedHint);
        this.startupGroupBox.Controls.Add(this.autoStartHint);
        this.startupGroupBox.Controls.Add(this.autoStartCheckBox);
        this.startupGroupBox.Controls.Add(this.startMinimizedCheckBox);
        this.startupGroupBox.Location = new Point(6, 6);
        this.startupGroupBox.Name = ResourceStrings.GetString(81023);
        this.startupGroupBox.Size = new Size(613, 142);
        this.startupGroupBox.TabIndex = 13;
        this.startupGroupBox.TabStop = false;
        this.startupGroupBox.Text = ResourceStrings.GetString(80992);
        //
        // startMinimizedHint
        //
        this.startMinimizedHint.AutoSize = true;
        this.startMinimizedHint.BackColor = Color.Transparent;
        this.startMinimizedHint.ForeColor = SystemColors.ControlDarkDark;
        this.startMinimizedHint.Location = new Point(14, 106);
        this.startMinimizedHint.Name = ResourceStrings.GetString(74644);
        this.startMinimizedHint.Size = new Size(289, 16);
        this.startMinimizedHint.TabIndex = 29;
        this.startMinimizedHint.Text = ResourceStrings.GetString(121215);
        //
        // autoStartHint
        //
        this.autoStartHint.AutoSize = true;
        this.autoStartHint.BackColor = Color.Transparent;
        this.autoStartHint.ForeColor = SystemColors.ControlDarkDark;
        this.autoStartHint.Location = new Point(14, 50);
        this.autoStartHint.Name = ResourceStrings.GetString(120961);
        this.autoStartHint.Size = new Size(395, 16);
        this.autoStartHint.TabIndex = 28;
        this.autoStartHint.Text = ResourceStrings.GetString(121026);
        //
        // autoStartCheckBox
        //
        this.autoStartCheckBox.AutoSize = true;
        this.autoStartCheckBox.BackColor = Color.Transparent;
        this.autoStartCheckBox.Location = new Point(17, 27);
        this.autoStartCheckBox.Margin = new Padding(0);
        this.autoStartCheckBox.Name = ResourceStrings.GetString(120905);
        this.autoStartCheckBox.Size = new Size(286, 20);
        this.autoStartCheckBox.TabIndex = 0;
        this.autoStartCheckBox.Text = ResourceStrings.GetString(122759);
        this.autoStartCheckBox.UseVisualStyleBackColor = true;
        //
        // startMinimizedCheckBox
        //
        this.startMinimizedCheckBox.AutoSize = true;
        this.startMinimizedCheckBox.BackColor = Color.Transparent;
        this.startMinimizedCheckBox.Location = new Point(17, 83);
        this.startMinimizedCheckBox.Margin = new Padding(0);
        this.startMinimizedCheckBox.Name = ResourceStrings.GetString(117641);
        this.startMinimizedCheckBox.Size = new Size(163, 20);
        this.startMinimizedCheckBox.TabIndex = 1;
        this.startMinimizedCheckBox.Text = ResourceStrings.GetString(117673);
        this.startMinimizedCheckBox.UseVisualStyleBackColor = true;
        //
        // threadsTabPage
        //
        this.threadsTabPage.Controls.Add(this.threadsGroupBox);
        this.threadsTabPage.ImageIndex = 4;
        this.threadsTabPage.Location = new Point(4, 76);
        this.threadsTabPage.Name = ResourceStrings.GetString(117754);
        this.threadsTabPage.Padding = new Padding(3);
        this.threadsTabPage.Size = new Size(622, 550);
        this.threadsTabPage.TabIndex = 3;
        this.threadsTabPage.Text = ResourceStrings.GetString(117547);
        this.threadsTabPage.UseVisualStyleBackColor = true;
        //
        // threadsGroupBox
        //
        this.threadsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.threadsGroupBox.Controls.Add(this.transferCountHint);
        this.threadsGroupBox.Controls.Add(this.transferCountUpDown);
        this.threadsGroupBox.Controls.Add(this.transferCountLabel);
        this.threadsGroupBox.Controls.Add(this.connectionCountHint);
        this.threadsGroupBox.Controls.Add(this.connectionCountUpDown);
        this.threadsGroupBox.Controls.Add(this.connectionCountLabel);
        this.threadsGroupBox.Controls.Add(this.threadCountHint);
        this.threadsGroupBox.Controls.Add(this.threadCountUpDown);
        this.threadsGroupBox.Controls.Add(this.threadCountLabel);
        this.threadsGroupBox.Location = new Point(6, 6);
        this.threadsGroupBox.Name = ResourceStrings.GetString(98305);
        this.threadsGroupBox.Size = new Size(613, 272);
        this.threadsGroupBox.TabIndex = 21;
        this.threadsGroupBox.TabStop = false;
        this.threadsGroupBox.Text = ResourceStrings.GetString(117547);
        //
        // transferCountHint
        //
        this.transferCountHint.AutoSize = true;
        this.transferCountHint.BackColor = Color.Transparent;
        this.transferCountHint.ForeColor = SystemColors.ControlDarkDark;
        this.transferCountHint.Location = new Point(14, 236);
        this.transferCountHint.Name = ResourceStrings.GetString(98356);
        this.transferCountHint.Size = new Size(469, 16);
        this.transferCountHint.TabIndex = 29;
        this.transferCountHint.Text = ResourceStrings.GetString(98344);
        //
        // transferCountUpDown
        //
        this.transferCountUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.transferCountUpDown.Location = new Point(17, 209);
        this.transferCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.transferCountUpDown.Name = ResourceStrings.GetString(100304);
        this.transferCountUpDown.Size = new Size(583, 22);
        this.transferCountUpDown.TabIndex = 23;
        this.transferCountUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        //
        // transferCountLabel
        //
        this.transferCountLabel.AutoSize = true;
        this.transferCountLabel.BackColor = Color.Transparent;
        this.transferCountLabel.Location = new Point(14, 188);
        this.transferCountLabel.Name = ResourceStrings.GetString(100332);
        this.transferCountLabel.Size = new Size(262, 16);
        this.transferCountLabel.TabIndex = 28;
        this.transferCountLabel.Text = ResourceStrings.GetString(100101);
        //
        // connectionCountHint
        //
        this.connectionCountHint.AutoSize = true;
        this.connectionCountHint.BackColor = Color.Transparent;
        this.connectionCountHint.ForeColor = SystemColors.ControlDarkDark;
        this.connectionCountHint.Location = new Point(14, 156);
        this.connectionCountHint.Name = ResourceStrings.GetString(100139);
        this.connectionCountHint.Size = new Size(450, 16);
        this.connectionCountHint.TabIndex = 27;
        this.connectionCountHint.Text = ResourceStrings.GetString(100212);
        //
        // connectionCountUpDown
        //
        this.connectionCountUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.connectionCountUpDown.Location = new Point(17, 129);
        this.connectionCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.connectionCountUpDown.Name = ResourceStrings.GetString(100015);
        this.connectionCountUpDown.Size = new Size(590, 22);
        this.connectionCountUpDown.TabIndex = 22;
        this.connectionCountUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        //
        // connectionCountLabel
        //
        this.connectionCountLabel.AutoSize = true;
        this.connectionCountLabel.BackColor = Color.Transparent;
        this.connectionCountLabel.Location = new Point(14, 108);
        this.connectionCountLabel.Name = ResourceStrings.GetString(99906);
        this.connectionCountLabel.Size = new Size(263, 16);
        this.connectionCountLabel.TabIndex = 26;
        this.connectionCountLabel.Text = ResourceStrings.GetString(151888);
        //
        // threadCountHint
        //
        this.threadCountHint.AutoSize = true;
        this.threadCountHint.BackColor = Color.Transparent;
        this.threadCountHint.ForeColor = SystemColors.ControlDarkDark;
        this.threadCountHint.Location = new Point(14, 75);
        this.threadCountHint.Name = ResourceStrings.GetString(151915);
        this.threadCountHint.Size = new Size(433, 16);
        this.threadCountHint.TabIndex = 25;
        this.threadCountHint.Text = ResourceStrings.GetString(151687);
        //
        // threadCountUpDown
        //
        this.threadCountUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.threadCountUpDown.Location = new Point(17, 48);
        this.threadCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.threadCountUpDown.Name = ResourceStrings.GetString(151757);
        this.threadCountUpDown.Size = new Size(590, 22);
        this.threadCountUpDown.TabIndex = 21;
        this.threadCountUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        //
        // threadCountLabel
        //
        this.threadCountLabel.AutoSize = true;
        this.threadCountLabel.BackColor = Color.Transparent;
        this.threadCountLabel.Location = new Point(14, 27);
        this.threadCountLabel.Name = ResourceStrings.GetString(151790);
        this.threadCountLabel.Size = new Size(246, 16);
        this.threadCountLabel.TabIndex = 24;
        this.threadCountLabel.Text = ResourceStrings.GetString(151554);
        //
        // modeTabPage
        //
        this.modeTabPage.Controls.Add(this.modeGroupBox);
        this.modeTabPage.ImageIndex = 3;
        this.modeTabPage.Location = new Point(4, 76);
        this.modeTabPage.Name = ResourceStrings.GetString(153474);
        this.modeTabPage.Padding = new Padding(3);
        this.modeTabPage.Size = new Size(622, 550);
        this.modeTabPage.TabIndex = 5;
        this.modeTabPage.Text = ResourceStrings.GetString(74633);
        this.modeTabPage.UseVisualStyleBackColor = true;
        //
        // modeGroupBox
        //
        this.modeGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.modeGroupBox.Controls.Add(this.priorityHint);
        this.modeGroupBox.Controls.Add(this.priorityComboBox);
        this.modeGroupBox.Controls.Add(this.priorityLabel);
        this.modeGroupBox.Controls.Add(this.confirmOverwriteHint);
        this.modeGroupBox.Controls.Add(this.backupHelpLink);
        this.modeGroupBox.Controls.Add(this.modeLabel);
        this.modeGroupBox.Controls.Add(this.secondModeRadioButton);
        this.modeGroupBox.Controls.Add(this.firstModeRadioButton);
        this.modeGroupBox.Controls.Add(this.readOnlyHint);
        this.modeGroupBox.Controls.Add(this.readOnlyCheckBox);
        this.modeGroupBox.Controls.Add(this.confirmOverwriteCheckBox);
        this.modeGroupBox.Location = new Point(6, 6);
        this.modeGroupBox.Name = ResourceStrings.GetString(155282);
        this.modeGroupBox.Size = new Size(613, 538);
        this.modeGroupBox.TabIndex = 31;
        this.modeGroupBox.TabStop = false;
        this.modeGroupBox.Text = ResourceStrings.GetString(74633);
        //
        // confirmOverwriteHint
        //
        this.confirmOverwriteHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.confirmOverwriteHint.BackColor = Color.Transparent;
        this.confirmOverwriteHint.BorderStyle = BorderStyle.None;
        this.confirmOverwriteHint.ForeColor = SystemColors.ControlDarkDark;
        this.confirmOverwriteHint.Location = new Point(17, 50);
        this.confirmOverwriteHint.Name = ResourceStrings.GetString(74712);
        this.confirmOverwriteHint.Size = new Size(590, 32);
        this.confirmOverwriteHint.TabIndex = 40;
        this.confirmOverwriteHint.Text = ResourceStrings.GetString(74522);
        //
        // backupHelpLink
        //
        this.backupHelpLink.AutoSize = true;
        this.backupHelpLink.BackColor = Color.Transparent;
        this.backupHelpLink.Location = new Point(14, 323);
        this.backupHelpLink.Name = ResourceStrings.GetString(74438);
        this.backupHelpLink.Size = new Size(293, 16);
        this.backupHelpLink.TabIndex = 39;
        this.backupHelpLink.TabStop = true;
        this.backupHelpLink.Text = ResourceStrings.GetString(74259);
        //
        // modeLabel
        //
        this.modeLabel.AutoSize = true;
        this.modeLabel.BackColor = Color.Transparent;
        this.modeLabel.Location = new Point(14, 236);
        this.modeLabel.Name = ResourceStrings.GetString(74281);
        this.modeLabel.Size = new Size(288, 16);
        this.modeLabel.TabIndex = 38;
        this.modeLabel.Text = ResourceStrings.GetString(74142);
        //
        // secondModeRadioButton
        //
        this.secondModeRadioButton.AutoSize = true;
        this.secondModeRadioButton.Location = new Point(30, 287);
        this.secondModeRadioButton.Name = ResourceStrings.GetString(74158);
        this.secondModeRadioButton.Size = new Size(398, 20);
        this.secondModeRadioButton.TabIndex = 37;
        this.secondModeRadioButton.TabStop = true;
        this.secondModeRadioButton.Text = ResourceStrings.GetString(74189);
        this.secondModeRadioButton.UseVisualStyleBackColor = true;
        //
        // firstModeRadioButton
        //
        this.firstModeRadioButton.AutoSize = true;
        this.firstModeRadioButton.Location = new Point(30, 260);
        this.firstModeRadioButton.Name = ResourceStrings.GetString(73993);
        this.firstModeRadioButton.Size = new Size(388, 20);
        this.firstModeRadioButton.TabIndex = 36;
        this.firstModeRadioButton.TabStop = true;
        this.firstModeRadioButton.Text = ResourceStrings.GetString(74070);
        this.firstModeRadioButton.UseVisualStyleBackColor = true;
        //
        // readOnlyHint
        //
        this.readOnlyHint.AutoSize = true;
        this.readOnlyHint.BackColor = Color.Transparent;
        this.readOnlyHint.ForeColor = SystemColors.ControlDarkDark;
        this.readOnlyHint.Location = new Point(14, 204);
        this.readOnlyHint.Name = ResourceStrings.GetString(73876);
        this.readOnlyHint.Size = new Size(543, 16);
        this.readOnlyHint.TabIndex = 35;
        this.readOnlyHint.Text = ResourceStrings.GetString(142194);
        //
        // readOnlyCheckBox
        //
        this.readOnlyCheckBox.AutoSize = true;
        this.readOnlyCheckBox.BackColor = Color.Transparent;
        this.readOnlyCheckBox.Location = new Point(17, 181);
        this.readOnlyCheckBox.Margin = new Padding(0);
        this.readOnlyCheckBox.Name = ResourceStrings.GetString(141837);
        this.readOnlyCheckBox.Size = new Size(265, 20);
        this.readOnlyCheckBox.TabIndex = 34;
        this.readOnlyCheckBox.Text = ResourceStrings.GetString(141865);
        this.readOnlyCheckBox.UseVisualStyleBackColor = true;
        //
        // confirmOverwriteCheckBox
        //
        this.confirmOverwriteCheckBox.AutoSize = true;
        this.confirmOverwriteCheckBox.BackColor = Color.Transparent;
        this.confirmOverwriteCheckBox.Location = new Point(17, 27);
        this.confirmOverwriteCheckBox.Margin = new Padding(0);
        this.confirmOverwriteCheckBox.Name = ResourceStrings.GetString(141718);
        this.confirmOverwriteCheckBox.Size = new Size(248, 20);
        this.confirmOverwriteCheckBox.TabIndex = 31;
        this.confirmOverwriteCheckBox.Text = ResourceStrings.GetString(141757);
        this.confirmOverwriteCheckBox.UseVisualStyleBackColor = true;
        //
        // proxyTabPage
        //
        this.proxyTabPage.Controls.Add(this.proxyGroupBox);
        this.proxyTabPage.ImageIndex = 1;
        this.proxyTabPage.Location = new Point(4, 76);
        this.proxyTabPage.Name = ResourceStrings.GetString(141812);
        this.proxyTabPage.Padding = new Padding(3);
        this.proxyTabPage.RightToLeft = RightToLeft.No;
        this.proxyTabPage.Size = new Size(622, 550);
        this.proxyTabPage.TabIndex = 1;
        this.proxyTabPage.Text = ResourceStrings.GetString(141597);
        this.proxyTabPage.UseVisualStyleBackColor = true;
        //
        // proxyGroupBox
        //
        this.proxyGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.proxyGroupBox.Location = new Point(6, 6);
        this.proxyGroupBox.Name = ResourceStrings.GetString(141580);
        this.proxyGroupBox.Padding = new Padding(14, 11, 6, 6);
        this.proxyGroupBox.Size = new Size(613, 454);
        this.proxyGroupBox.Controls.Add(this.proxyPanel);
        this.proxyPanel.Name = ResourceStrings.GetString(141493);
        this.proxyPanel.Dock = DockStyle.Fill;
        this.proxyPanel.TabIndex = 0;
        this.proxyGroupBox.TabIndex = 49;
        this.proxyGroupBox.TabStop = false;
        this.proxyGroupBox.Text = ResourceStrings.GetString(141597);
        //
        // generalTabPage
        //
        this.generalTabPage.Controls.Add(this.visibilityGroupBox);
        this.generalTabPage.Controls.Add(this.compressionGroupBox);
        this.generalTabPage.Controls.Add(this.notificationsGroupBox);
        this.generalTabPage.ImageIndex = 0;
        this.generalTabPage.Location = new Point(4, 76);
        this.generalTabPage.Name = ResourceStrings.GetString(117572);
        this.generalTabPage.Padding = new Padding(3);
        this.generalTabPage.Size = new Size(622, 550);
        this.generalTabPage.TabIndex = 0;
        this.generalTabPage.Text = ResourceStrings.GetString(118738);
        this.generalTabPage.UseVisualStyleBackColor = true;
        //
        // visibilityGroupBox
        //
        this.visibilityGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.visibilityGroupBox.Controls.Add(this.showSystemHint);
        this.visibilityGroupBox.Controls.Add(this.showSystemCheckBox);
        this.visibilityGroupBox.Controls.Add(this.showHiddenHint);
        this.visibilityGroupBox.Controls.Add(this.showHiddenCheckBox);
        this.visibilityGroupBox.Location = new Point(6, 390);
        this.visibilityGroupBox.Name = ResourceStrings.GetString(118746);
        this.visibilityGroupBox.Size = new Size(613, 143);
        this.visibilityGroupBox.TabIndex = 76;
        this.visibilityGroupBox.TabStop = false;
        this.visibilityGroupBox.Text = ResourceStrings.GetString(118532);
        //
        // showSystemHint
        //
        this.showSystemHint.AutoSize = true;
        this.showSystemHint.BackColor = Color.Transparent;
        this.showSystemHint.ForeColor = SystemColors.ControlDarkDark;
        this.showSystemHint.Location = new Point(14, 107);
        this.showSystemHint.Name = ResourceStrings.GetString(109835);
        this.showSystemHint.Size = new Size(481, 16);
        this.showSystemHint.TabIndex = 73;
        this.showSystemHint.Text = ResourceStrings.GetString(109916);
        //
        // showSystemCheckBox
        //
        this.showSystemCheckBox.AutoSize = true;
        this.showSystemCheckBox.BackColor = Color.Transparent;
        this.showSystemCheckBox.Location = new Point(17, 84);
        this.showSystemCheckBox.Margin = new Padding(0);
        this.showSystemCheckBox.Name = ResourceStrings.GetString(109753);
        this.showSystemCheckBox.Size = new Size(333, 20);
        this.showSystemCheckBox.TabIndex = 50;
        this.showSystemCheckBox.Text = ResourceStrings.GetString(109776);
        this.showSystemCheckBox.UseVisualStyleBackColor = true;
        //
        // showHiddenHint
        //
        this.showHiddenHint.AutoSize = true;
        this.showHiddenHint.BackColor = Color.Transparent;
        this.showHiddenHint.ForeColor = SystemColors.ControlDarkDark;
        this.showHiddenHint.Location = new Point(14, 50);
        this.showHiddenHint.Name = ResourceStrings.GetString(106191);
        this.showHiddenHint.Size = new Size(411, 16);
        this.showHiddenHint.TabIndex = 72;
        this.showHiddenHint.Text = ResourceStrings.GetString(98443);
        //
        // showHiddenCheckBox
        //
        this.showHiddenCheckBox.AutoSize = true;
        this.showHiddenCheckBox.BackColor = Color.Transparent;
        this.showHiddenCheckBox.Location = new Point(17, 27);
        this.showHiddenCheckBox.Margin = new Padding(0);
        this.showHiddenCheckBox.Name = ResourceStrings.GetString(98539);
        this.showHiddenCheckBox.Size = new Size(250, 20);
        this.showHiddenCheckBox.TabIndex = 40;
        this.showHiddenCheckBox.Text = ResourceStrings.GetString(152469);
        this.showHiddenCheckBox.UseVisualStyleBackColor = true;
        //
        // compressionGroupBox
        //
        this.compressionGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.compressionGroupBox.Controls.Add(this.useCompressionCheckBox);
        this.compressionGroupBox.Controls.Add(this.maxCacheSizeHint);
        this.compressionGroupBox.Controls.Add(this.maxFileSizeHint);
        this.compressionGroupBox.Controls.Add(this.maxFileSizeUpDown);
        this.compressionGroupBox.Controls.Add(this.logLevelHint);
        this.compressionGroupBox.Controls.Add(this.maxCacheSizeUpDown);
        this.compressionGroupBox.Controls.Add(this.logLevelComboBox);
        this.compressionGroupBox.Controls.Add(this.verifyChecksumsCheckBox);
        this.compressionGroupBox.Controls.Add(this.logLevelLabel);
        this.compressionGroupBox.Location = new Point(6, 98);
        this.compressionGroupBox.Name = ResourceStrings.GetString(152493);
        this.compressionGroupBox.Size = new Size(613, 286);
        this.compressionGroupBox.TabIndex = 75;
        this.compressionGroupBox.TabStop = false;
        this.compressionGroupBox.Text = ResourceStrings.GetString(152325);
        //
        // useCompressionCheckBox
        //
        this.useCompressionCheckBox.AutoSize = true;
        this.useCompressionCheckBox.BackColor = Color.Transparent;
        this.useCompressionCheckBox.Location = new Point(17, 27);
        this.useCompressionCheckBox.Margin = new Padding(0);
        this.useCompressionCheckBox.Name = ResourceStrings.GetString(152439);
        this.useCompressionCheckBox.Size = new Size(347, 20);
        this.useCompressionCheckBox.TabIndex = 10;
        this.useCompressionCheckBox.Text = ResourceStrings.GetString(152229);
        this.useCompressionCheckBox.UseVisualStyleBackColor = true;
        //
        // maxCacheSizeHint
        //
        this.maxCacheSizeHint.AutoSize = true;
        this.maxCacheSizeHint.BackColor = Color.Transparent;
        this.maxCacheSizeHint.ForeColor = SystemColors.ControlDarkDark;
        this.maxCacheSizeHint.Location = new Point(14, 80);
        this.maxCacheSizeHint.Name = ResourceStrings.GetString(152313);
        this.maxCacheSizeHint.Size = new Size(547, 16);
        this.maxCacheSizeHint.TabIndex = 28;
        this.maxCacheSizeHint.Text = ResourceStrings.GetString(152089);
        //
        // maxFileSizeHint
        //
        this.maxFileSizeHint.AutoSize = true;
        this.maxFileSizeHint.BackColor = Color.Transparent;
        this.maxFileSizeHint.ForeColor = SystemColors.ControlDarkDark;
        this.maxFileSizeHint.Location = new Point(14, 166);
        this.maxFileSizeHint.Name = ResourceStrings.GetString(152166);
        this.maxFileSizeHint.Size = new Size(564, 16);
        this.maxFileSizeHint.TabIndex = 73;
        this.maxFileSizeHint.Text = ResourceStrings.GetString(152003);
        //
        // maxFileSizeUpDown
        //
        this.maxFileSizeUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.maxFileSizeUpDown.Location = new Point(17, 139);
        this.maxFileSizeUpDown.Maximum = new decimal(new int[] { 5120, 0, 0, 0 });
        this.maxFileSizeUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.maxFileSizeUpDown.Name = ResourceStrings.GetString(128417);
        this.maxFileSizeUpDown.Size = new Size(590, 22);
        this.maxFileSizeUpDown.TabIndex = 21;
        this.maxFileSizeUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        //
        // logLevelHint
        //
        this.logLevelHint.AutoSize = true;
        this.logLevelHint.BackColor = Color.Transparent;
        this.logLevelHint.ForeColor = SystemColors.ControlDarkDark;
        this.logLevelHint.Location = new Point(14, 250);
        this.logLevelHint.Name = ResourceStrings.GetString(128501);
        this.logLevelHint.Size = new Size(524, 16);
        this.logLevelHint.TabIndex = 31;
        this.logLevelHint.Text = ResourceStrings.GetString(128287);
        //
        // maxCacheSizeUpDown
        //
        this.maxCacheSizeUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.maxCacheSizeUpDown.Location = new Point(17, 53);
        this.maxCacheSizeUpDown.Maximum = new decimal(new int[] { 5120, 0, 0, 0 });
        this.maxCacheSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
        this.maxCacheSizeUpDown.Name = ResourceStrings.GetString(128378);
        this.maxCacheSizeUpDown.Size = new Size(590, 22);
        this.maxCacheSizeUpDown.TabIndex = 11;
        this.maxCacheSizeUpDown.Value = new decimal(new int[] { 5, 0, 0, 0 });
        //
        // logLevelComboBox
        //
        this.logLevelComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.logLevelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.logLevelComboBox.FormattingEnabled = true;
        this.logLevelComboBox.Location = new Point(17, 221);
        this.logLevelComboBox.Name = ResourceStrings.GetString(128209);
        this.logLevelComboBox.Size = new Size(590, 24);
        this.logLevelComboBox.TabIndex = 30;
        //
        // verifyChecksumsCheckBox
        //
        this.verifyChecksumsCheckBox.AutoSize = true;
        this.verifyChecksumsCheckBox.BackColor = Color.Transparent;
        this.verifyChecksumsCheckBox.Location = new Point(17, 113);
        this.verifyChecksumsCheckBox.Margin = new Padding(0);
        this.verifyChecksumsCheckBox.Name = ResourceStrings.GetString(129542);
        this.verifyChecksumsCheckBox.Size = new Size(364, 20);
        this.verifyChecksumsCheckBox.TabIndex = 20;
        this.verifyChecksumsCheckBox.Text = ResourceStrings.GetString(129604);
        this.verifyChecksumsCheckBox.UseVisualStyleBackColor = true;
        //
        // logLevelLabel
        //
        this.logLevelLabel.AutoSize = true;
        this.logLevelLabel.BackColor = Color.Transparent;
        this.logLevelLabel.Location = new Point(14, 199);
        this.logLevelLabel.Name = ResourceStrings.GetString(129478);
        this.logLevelLabel.Size = new Size(206, 16);
        this.logLevelLabel.TabIndex = 29;
        this.logLevelLabel.Text = ResourceStrings.GetString(129276);
        //
        // notificationsGroupBox
        //
        this.notificationsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.notificationsGroupBox.Controls.Add(this.showNotificationsHint);
        this.notificationsGroupBox.Controls.Add(this.showNotificationsCheckBox);
        this.notificationsGroupBox.Location = new Point(6, 6);
        this.notificationsGroupBox.Name = ResourceStrings.GetString(129089);
        this.notificationsGroupBox.Size = new Size(613, 86);
        this.notificationsGroupBox.TabIndex = 74;
        this.notificationsGroupBox.TabStop = false;
        this.notificationsGroupBox.Text = ResourceStrings.GetString(118738);
        //
        // showNotificationsHint
        //
        this.showNotificationsHint.AutoSize = true;
        this.showNotificationsHint.BackColor = Color.Transparent;
        this.showNotificationsHint.ForeColor = SystemColors.ControlDarkDark;
        this.showNotificationsHint.Location = new Point(14, 50);
        this.showNotificationsHint.Name = ResourceStrings.GetString(140528);
        this.showNotificationsHint.Size = new Size(251, 16);
        this.showNotificationsHint.TabIndex = 73;
        this.showNotificationsHint.Text = ResourceStrings.GetString(140336);
        //
        // showNotificationsCheckBox
        //
        this.showNotificationsCheckBox.AutoSize = true;
        this.showNotificationsCheckBox.BackColor = Color.Transparent;
        this.showNotificationsCheckBox.Location = new Point(17, 27);
        this.showNotificationsCheckBox.Margin = new Padding(0);
        this.showNotificationsCheckBox.Name = ResourceStrings.GetString(142228);
        this.showNotificationsCheckBox.Size = new Size(268, 20);
        this.showNotificationsCheckBox.TabIndex = 0;
        this.showNotificationsCheckBox.Text = ResourceStrings.GetString(142283);
        this.showNotificationsCheckBox.UseVisualStyleBackColor = true;
        //
        // tabControl
        //
        this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.tabControl.Controls.Add(this.generalTabPage);
        this.tabControl.Controls.Add(this.proxyTabPage);
        this.tabControl.Controls.Add(this.cacheTabPage);
        this.tabControl.Controls.Add(this.modeTabPage);
        this.tabControl.Controls.Add(this.threadsTabPage);
        this.tabControl.Controls.Add(this.startupTabPage);
        this.tabControl.Controls.Add(this.filterTabPage);
        this.tabControl.Controls.Add(this.storageTabPage);
        this.tabControl.ImageList = this.tabImageList;
        this.tabControl.ImeMode = ImeMode.Disable;
        this.tabControl.ItemSize = new Size(96, 36);
        this.tabControl.Location = new Point(12, 12);
        this.tabControl.Multiline = true;
        this.tabControl.Name = ResourceStrings.GetString(142098);
        this.tabControl.Padding = new Point(6, 6);
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new Size(630, 630);
        this.tabControl.SizeMode = TabSizeMode.FillToRight;
        this.tabControl.TabIndex = 0;
        //
        // cacheTabPage
        //
        this.cacheTabPage.Controls.Add(this.cacheGroupBox);
        this.cacheTabPage.ImageIndex = 2;
        this.cacheTabPage.Location = new Point(4, 76);
        this.cacheTabPage.Name = ResourceStrings.GetString(142086);
        this.cacheTabPage.Size = new Size(622, 550);
        this.cacheTabPage.TabIndex = 7;
        this.cacheTabPage.Text = ResourceStrings.GetString(142151);
        this.cacheTabPage.UseVisualStyleBackColor = true;
        //
        // cacheGroupBox
        //
        this.cacheGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.cacheGroupBox.Controls.Add(this.bufferSizeHint);
        this.cacheGroupBox.Controls.Add(this.bufferSizeUpDown);
        this.cacheGroupBox.Controls.Add(this.enableCacheCheckBox);
        this.cacheGroupBox.Location = new Point(6, 6);
        this.cacheGroupBox.Name = ResourceStrings.GetString(68715);
        this.cacheGroupBox.Size = new Size(613, 116);
        this.cacheGroupBox.TabIndex = 14;
        this.cacheGroupBox.TabStop = false;
        this.cacheGroupBox.Text = ResourceStrings.GetString(128798);
        //
        // bufferSizeHint
        //
        this.bufferSizeHint.AutoSize = true;
        this.bufferSizeHint.BackColor = Color.Transparent;
        this.bufferSizeHint.ForeColor = SystemColors.ControlDarkDark;
        this.bufferSizeHint.Location = new Point(14, 80);
        this.bufferSizeHint.Name = ResourceStrings.GetString(128855);
        this.bufferSizeHint.Size = new Size(391, 16);
        this.bufferSizeHint.TabIndex = 11;
        this.bufferSizeHint.Text = ResourceStrings.GetString(128869);
        //
        // bufferSizeUpDown
        //
        this.bufferSizeUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.bufferSizeUpDown.Increment = new decimal(new int[] { 4, 0, 0, 0 });
        this.bufferSizeUpDown.Location = new Point(17, 53);
        this.bufferSizeUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
        this.bufferSizeUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.bufferSizeUpDown.Name = ResourceStrings.GetString(128684);
        this.bufferSizeUpDown.Size = new Size(590, 22);
        this.bufferSizeUpDown.TabIndex = 1;
        this.bufferSizeUpDown.Value = new decimal(new int[] { 512, 0, 0, 0 });
        //
        // enableCacheCheckBox
        //
        this.enableCacheCheckBox.AutoSize = true;
        this.enableCacheCheckBox.BackColor = Color.Transparent;
        this.enableCacheCheckBox.Location = new Point(17, 27);
        this.enableCacheCheckBox.Margin = new Padding(0);
        this.enableCacheCheckBox.Name = ResourceStrings.GetString(128713);
        this.enableCacheCheckBox.Size = new Size(417, 20);
        this.enableCacheCheckBox.TabIndex = 0;
        this.enableCacheCheckBox.Text = ResourceStrings.GetString(128540);
        this.enableCacheCheckBox.UseVisualStyleBackColor = true;
        //
        // priorityHint
        //
        this.priorityHint.AutoSize = true;
        this.priorityHint.BackColor = Color.Transparent;
        this.priorityHint.ForeColor = SystemColors.ControlDarkDark;
        this.priorityHint.Location = new Point(14, 149);
        this.priorityHint.Name = ResourceStrings.GetString(128582);
        this.priorityHint.Size = new Size(391, 16);
        this.priorityHint.TabIndex = 51;
        this.priorityHint.Text = ResourceStrings.GetString(128635);
        //
        // priorityComboBox
        //
        this.priorityComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.priorityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.priorityComboBox.FormattingEnabled = true;
        this.priorityComboBox.Location = new Point(17, 120);
        this.priorityComboBox.Name = ResourceStrings.GetString(69940);
        this.priorityComboBox.Size = new Size(590, 24);
        this.priorityComboBox.TabIndex = 50;
        //
        // priorityLabel
        //
        this.priorityLabel.AutoSize = true;
        this.priorityLabel.BackColor = Color.Transparent;
        this.priorityLabel.Location = new Point(14, 98);
        this.priorityLabel.Name = ResourceStrings.GetString(66153);
        this.priorityLabel.Size = new Size(131, 16);
        this.priorityLabel.TabIndex = 49;
        this.priorityLabel.Text = ResourceStrings.GetString(68838);
        //
        // SettingsForm4
        //
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(654, 701);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.tabControl);
        this.Font = new Font(ResourceStrings.GetString(68626), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
        this.Name = ResourceStrings.GetString(68647);
        this.StartPosition = FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(68675);
        this.storageTabPage.ResumeLayout(false);
        this.encryptionGroupBox.ResumeLayout(false);
        this.encryptionGroupBox.PerformLayout();
        this.storagePathGroupBox.ResumeLayout(false);
        this.storagePathGroupBox.PerformLayout();
        this.sortOrderGroupBox.ResumeLayout(false);
        this.sortOrderGroupBox.PerformLayout();
        this.filterTabPage.ResumeLayout(false);
        this.jobsGroupBox.ResumeLayout(false);
        this.jobsGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.parallelJobsUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.retryLimitUpDown)).EndInit();
        this.filterGroupBox.ResumeLayout(false);
        this.filterGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pageSizeUpDown)).EndInit();
        this.startupTabPage.ResumeLayout(false);
        this.layoutGroupBox.ResumeLayout(false);
        this.layoutGroupBox.PerformLayout();
        this.processingGroupBox.ResumeLayout(false);
        this.processingGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.batchSizeUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.historySizeUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeoutUpDown)).EndInit();
        this.startupGroupBox.ResumeLayout(false);
        this.startupGroupBox.PerformLayout();
        this.threadsTabPage.ResumeLayout(false);
        this.threadsGroupBox.ResumeLayout(false);
        this.threadsGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.transferCountUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.connectionCountUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.threadCountUpDown)).EndInit();
        this.modeTabPage.ResumeLayout(false);
        this.modeGroupBox.ResumeLayout(false);
        this.modeGroupBox.PerformLayout();
        this.proxyTabPage.ResumeLayout(false);
        this.proxyGroupBox.ResumeLayout(false);
        this.proxyGroupBox.PerformLayout();
        this.generalTabPage.ResumeLayout(false);
        this.visibilityGroupBox.ResumeLayout(false);
        this.visibilityGroupBox.PerformLayout();
        this.compressionGroupBox.ResumeLayout(false);
        this.compressionGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.maxFileSizeUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.maxCacheSizeUpDown)).EndInit();
        this.notificationsGroupBox.ResumeLayout(false);
        this.notificationsGroupBox.PerformLayout();
        this.tabControl.ResumeLayout(false);
        this.cacheTabPage.ResumeLayout(false);
        this.cacheGroupBox.ResumeLayout(false);
        this.cacheGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.bufferSizeUpDown)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Each checkbox handler below casts sender to CheckBox. Each one is attached only to its own
    /// box, and the flip-then-set pairs in LoadSettings make sure it runs at load time.
    /// </summary>
    private void OnEnableCacheCheckedChanged(object sender, EventArgs e)
    {
        this.bufferSizeUpDown.Enabled = ((CheckBox)sender).Checked;
    }

    private void OnUseCompressionCheckedChanged(object sender, EventArgs e)
    {
        this.maxCacheSizeUpDown.Enabled = ((CheckBox)sender).Checked;
    }

    private void OnVerifyChecksumsCheckedChanged(object sender, EventArgs e)
    {
        this.maxFileSizeUpDown.Enabled = ((CheckBox)sender).Checked;
    }

    /// <summary>
    /// Delegates to UpdatePageSizeEnabled so that loading and user toggles share one rule.
    /// </summary>
    private void OnShowFooterCheckedChanged(object sender, EventArgs e)
    {
        this.UpdatePageSizeEnabled();
    }

    /// <summary>
    /// Delegates to UpdateModeEnabled, which LoadSettings also calls directly.
    /// </summary>
    private void OnReadOnlyCheckedChanged(object sender, EventArgs e)
    {
        this.UpdateModeEnabled();
    }

    /// <summary>
    /// Opens the backup help topic through the base class's ShowHelpTopic.
    /// </summary>
    private void OnBackupHelpLinkClick(object sender, EventArgs e)
    {
        this.ShowHelpTopic(Endpoints.BackupUrl);
    }

    /// <summary>
    /// Validation comes first. On failure the proxy tab is brought forward and the dialog stays
    /// open with nothing saved. Only a valid panel leads to SaveSettings and an OK result.
    /// </summary>
    private void OnOkButtonClick(object sender, EventArgs e)
    {
        if (!this.proxyPanel.Validate())
        {
            this.tabControl.SelectedTab = this.proxyTabPage;
            return;
        }
        this.SaveSettings();
        this.CloseWithResult(DialogResult.OK);
    }

    private void OnCancelButtonClick(object sender, EventArgs e)
    {
        // Nothing is written back; edits made in the controls are discarded with the dialog.
        this.CloseWithResult(DialogResult.Cancel);
    }

    private void OnCompactViewCheckedChanged(object sender, EventArgs e)
    {
        this.batchSizeUpDown.Enabled = ((CheckBox)sender).Checked;
    }

    private void OnVerboseCheckedChanged(object sender, EventArgs e)
    {
        this.timeoutUpDown.Enabled = ((CheckBox)sender).Checked;
    }

    private void OnSendStatisticsCheckedChanged(object sender, EventArgs e)
    {
        this.historySizeUpDown.Enabled = ((CheckBox)sender).Checked;
    }
}
