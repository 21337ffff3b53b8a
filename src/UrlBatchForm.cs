using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class UrlBatchForm : StatusDialog {
    private readonly List<Cookie> items;
    private readonly Object itemsLock;
    private readonly StringFileList hostHistory;
    private PromptDialog firstServiceDialog;
    private PromptDialog secondServiceDialog;

    public UrlBatchForm(string bucket, Cookie[] selection) : base(baseMinimumSize, bucket) {
        items = new List<Cookie>();
        itemsLock = new Object();
        hostHistory = new StringFileList();
        InitializeComponent();
        OnStart();
        OnStop();
        Load += delegate {
            LoadDistributions();
            AddItems(selection);
        };
    }

    private LevelKind2 HostKind => KindLabelCatalog.Instance[this.hostKindComboBox.Text];
    private string Host => (LevelKind2.CustomHost == HostKind) ? hostTextBox.Text : (LevelKind2.BucketHost == HostKind) ? Caption : ((LevelKind2.Distribution == HostKind) ? distributionComboBox.Text : null);
    private ReadResult Lifetime => StatusLabelCatalog.Instance[this.lifetimeComboBox.Text];
    private DateTime Expires => (ReadResult.Partial == Lifetime) ? DateTime.Now.AddMinutes((Int32)((Decimal)minutesUpDown.Value)) : ((ReadResult.Pending == Lifetime) ? expiryPicker.SelectedDate : DateTime.MinValue);

    private void AddItems(Cookie[] selection) {
        if (CommonExtensions.IsNullOrEmpty(selection)) {
            ScanPrefixes(new string[1]);
            return;
        }
        lock (itemsLock) {
            items.AddRange(selection.Where(item => item.IsFolder == false));
        }

        ScanPrefixes(selection.Where(item => item.IsFolder).Select(item => item.Name).ToArray());
        RefreshLinks();
    }

    private void ScanPrefixes(string[] prefixes) {
        PersistentRefCounter counter = new PersistentRefCounter {
            RefCount = prefixes.Length,
            Released = new EventHandler<EntryEventArgs>(this.OnScanFinished)
        };
        EventBindings.DispatchRange(prefixes.Select(prefix => new PageWalker(Caption, prefix) {
            Connection = counter,
            PageFetched = new EventHandler<PairEventArgs>(this.OnPageFetched)
        }).ToArray(), true);
    }

    private void OnPageFetched(object sender, PairEventArgs e) {
        PackageInfo page = e.Second;
        AppendItems((page == null || page.Items == null) ? null : page.Items.Where(item => !item.IsFolder));
    }

    private void AppendItems(IEnumerable<Cookie> newItems) {
        if (null == newItems) {
            return;
        }
        lock (itemsLock) {
            items.AddRange(newItems);
        }
    }

    private void OnScanFinished(Object sender, EventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action(delegate {
                OnScanFinished(sender, e);
            }));
            return;
        }

        RefreshLinks();
    }

    private void LoadDistributions() {
        if (EntryStore.Current.SupportsDistributions && EntryStore.Current.HasDistributionAccess) {
            EventBindings.DispatchWithCallback(new PageListOperation(), new EventHandler(this.OnDistributionsLoaded));
            return;
        }
        RemoveDistributionKind();
    }

    private void OnDistributionsLoaded(Object sender, EventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action(delegate {
                OnDistributionsLoaded(sender, e);
            }));
            return;
        }

        PageListOperation operation = (PageListOperation)sender;
        if (operation.IsFailed) {
            ErrorReporter.ShowErrorWithStatus(operation, this.statusLabel);
            return;
        }

        distributionComboBox.Items.AddRange(operation.Pages.Where(entry => {
            TextResource resource = entry.Resource as TextResource;
            return resource != null && Caption == resource.BaseName;
        }).Select(entry => entry.Hint).ToArray());

        if (distributionComboBox.Items.Count > 0) {
            distributionComboBox.SelectedIndex = 0;
        } else {
            this.RemoveDistributionKind();
        }
    }

    private void RemoveDistributionKind() {
        string text = this.hostKindComboBox.Text;

        this.hostKindComboBox.Items.Remove(KindLabelCatalog.Instance[LevelKind2.Distribution]);
        this.hostKindComboBox.Text = text;
    }

    private void ShortenLinks(int service) {
        PromptDialog dialog = GetServiceDialog(service);
        if (dialog != null && String.IsNullOrEmpty(dialog.InputText) && DialogResult.OK != dialog.ShowDialog()) {
            return;
        }

        SaveSettings();
        EventBindings.DispatchRangeWithCallback(this.outputTextBox.Lines.Select(line => ServiceRequestBase.CreateService(service, line, protocolCheckBox.Checked)).ToArray(), new EventHandler(this.OnLinkShortened));
        this.outputTextBox.Clear();
    }

    private PromptDialog GetServiceDialog(int service) {
        if (0 == service) {
            return firstServiceDialog;
        }
        if (1 == service) {
            return secondServiceDialog;
        }
        return null;
    }

    private void OnLinkShortened(Object sender, EventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action(delegate {
                OnLinkShortened(sender, e);
            }));
            return;
        }
        ServiceRequestBase request = (ServiceRequestBase)sender;
        string text = request.IsSucceeded ? request.Result : request.ErrorSummary;
        outputTextBox.Text += text + Environment.NewLine;
    }

    private void LoadSettings() {
        PayloadRecord settings = AppSettings.Instance.PreferredTheme;
        protocolCheckBox.Checked = settings.IsActive;
        lifetimeComboBox.Text = StatusLabelCatalog.Instance[settings.Status];
        minutesUpDown.Value = ((Decimal)settings.Id >= minutesUpDown.Minimum && (Decimal)settings.Id <= minutesUpDown.Maximum) ? (Decimal)settings.Id : minutesUpDown.Minimum;
        expiryPicker.SelectedDate = (settings.CreatedAt >= DateTime.Now && settings.CreatedAt <= expiryPicker.MaximumDate) ? settings.CreatedAt : DateTime.Now;
        hostTextBox.Text = settings.Label;
        hostKindComboBox.Text = KindLabelCatalog.Instance[settings.Kind];
        firstServiceDialog.InputText = settings.Secret;
        secondServiceDialog.InputText = settings.Credential;
    }

    private void SaveSettings() {
        AppSettings.Instance.PreferredTheme = new PayloadRecord {
            IsActive = protocolCheckBox.Checked,
            Status = StatusLabelCatalog.Instance[lifetimeComboBox.Text],
            Id = (int)minutesUpDown.Value,
            CreatedAt = expiryPicker.SelectedDate,
            Label = hostTextBox.Text,
            Kind = KindLabelCatalog.Instance[hostKindComboBox.Text],
            Secret = firstServiceDialog.InputText,
            Credential = secondServiceDialog.InputText
        };
        AppSettings.Instance.WriteToDisk();
    }

    private void RefreshLinks() {
        if (!CanBuildLinks()) {
            updateRequiredLabel.Visible = true;
            outputTextBox.Lines = new string[0];
            return;
        }
        updateRequiredLabel.Visible = false;

        Cookie[] snapshot;
        lock (itemsLock) {
            snapshot = items.ToArray();
        }

        outputTextBox.Lines = snapshot.Select(new System.Func<Cookie, string>(this.GetLink)).ToArray();
    }

    private Boolean CanBuildLinks() {
        string host = Host;
        if (string.IsNullOrEmpty(host)) {
            return LevelKind2.Default == HostKind || LevelKind2.CustomHost == HostKind;
        }
        return IsValidHostName(host);
    }

    private static Boolean IsValidHostName(string host) {
        if (!string.IsNullOrWhiteSpace(host)) {
            if (host.Trim() != host) {
                return false;
            }
            if (host.IndexOfAny(new char[5]
            {
                    '/',
                    '\\',
                    '?',
                    '#',
                    '@'
            }) >= 0) {
                return false;
            }
            Uri uri = default(Uri);
            if (Uri.TryCreate(Uri.UriSchemeHttp + "://" + host + "/", UriKind.Absolute, out uri)) {
                if (!string.IsNullOrEmpty(uri.Host)) {
                    return Uri.CheckHostName(uri.Host) != UriHostNameType.Unknown;
                }
            }
        }

        return false;
    }

    private static String BuildLink(Boolean useHttps, String host, String bucket, Cookie item, DateTime expires) {
        string path = UrlHelper.UrlEncode(((object)item != null) ? item.Name : null);
        string url = (!string.IsNullOrEmpty(host)) ? (useHttps ? Uri.UriSchemeHttps : Uri.UriSchemeHttp) + "://" + host + "/" + path : UrlHelper.BuildUrl(useHttps, bucket, item);
        if (DateTime.MinValue == expires) {
            return url;
        }

        string region = StringStore.Instance.GetOrAdd(EntryStore.Current, bucket);
        int version = ((object)EntryStore.Current is ClientProfile) ? 4 : EntryStore.Current.GetSignatureVersion(region);
        if (2 == version) {
            return url + RequestSigner.Sign(bucket, path, expires);
        }
        TimeSpan remaining = expires - DateTime.Now;
        if (remaining.TotalSeconds > 604800d) {
            return string.Format(CultureInfo.InvariantCulture, "The link can't be valid for more than {0} days ({1} minutes).", 7, 10080);
        }
        return url + RequestSigner.BuildSignedUrl(region, bucket, path, (int)remaining.TotalSeconds, new Uri(url).Host);
    }

    private void UpdateCustomHostLinks() {
        RefreshLinks();
    }

    protected override void ApplyDpiScaling(int dpi) {
        base.ApplyDpiScaling(dpi);
        DpiScaling.ScaleToolStripIconSize(this.toolbar, 16, dpi);
        DpiScaling.ScaleToolStripItemSize(this.busyLabel, 16, dpi);
        DpiScaling.ScaleToolStripItemImage(closeButton, 16, dpi, ImageArrayCatalog.ImageArray44);
        DpiScaling.ScaleToolStripItemImage(this.copyButton, 16, dpi, ImageArrayCatalog.ImageArray01);
        DpiScaling.ScaleToolStripItemImage(this.shortenButton, 16, dpi, IconSets5.FrameSet04);
        DpiScaling.ScaleToolStripItemImage(this.settingsButton, 16, dpi, IconSets4.IconSetThree);
        DpiScaling.ScaleToolStripIconSize(this.shortenButton.DropDown, 24, dpi);
        DpiScaling.ScaleToolStripItemImage(this.firstServiceMenuItem, 24, dpi, ToolbarImages.FirstService);
        DpiScaling.ScaleToolStripItemImage(this.secondServiceMenuItem, 24, dpi, ToolbarImages.SecondService);
        DpiScaling.ScaleToolStripIconSize(this.settingsButton.DropDown, 24, dpi);
        DpiScaling.ScaleToolStripItemImage(this.firstServiceSettingsMenuItem, 24, dpi, ToolbarImages.FirstServiceSettings);
        DpiScaling.ScaleToolStripItemImage(this.secondServiceSettingsMenuItem, 24, dpi, ToolbarImages.SecondServiceSettings);
    }

    protected override PictureBox LogoBox {
        get {
            return logoPictureBox;
        }
    }

    protected override Image[] ButtonImages {
        get {
            return ToolbarImages.Link;
        }
    }

    protected override Size BaseMinimumSize {
        get {
            return baseMinimumSize;
        }
    }

    protected override void OnStart() {

        ReplaceDropDown(shortenButton);
        ReplaceDropDown(settingsButton);
        LoadHistory();
        expiryPicker.MinimumDate = DateTime.Now;
        lifetimeComboBox.Items.AddRange(StatusLabelCatalog.Instance.Values.ToArray());
        hostKindComboBox.Items.AddRange(KindLabelCatalog.Instance.Values.ToArray());
        firstServiceDialog = new PromptDialog(new DialogContent {
            Images = ToolbarImages.FirstService,
            Message = "Object Creation API's",
            Caption = "Object Creation API's settings",
            Detail = "API key:",
            Header = "The key is required to use this service.",
            ActionTarget = Endpoints.AccountLinks.Details,
            Title = "Object Creation API's"
        });
        secondServiceDialog = new PromptDialog(new DialogContent {
            Images = ToolbarImages.SecondService,
            Message = "Misc Utility API's",
            Caption = "Misc Utility API's settings",
            Detail = "API key:",
            Header = "The key is required to use this service.",
            ActionTarget = Endpoints.AccountLinks.Summary,
            Title = "Misc Utility API's"
        });

        hostTextBox.SetButtons(new ImageSet[]
        {
                new ImageSet() {
                    NormalImagesGetter = () => global::MediaIcons.Start,
                    HoverImagesGetter = () => global::MediaIcons.Stop,
                    ImagesChanged = new EventHandler(this.OnClearHostClick),
                    ImageName = "Clear"
                },
                new ImageSet() {
                    NormalImagesGetter = () => global::MediaIcons.Pause,
                    HoverImagesGetter = () => global::MediaIcons.Resume,
                    ImagesChanged = new EventHandler(this.OnEditHistoryClick),
                    ImageName = "Edit list"
                }
        });
        LoadSettings();
        UpdateControls();
    }

    private static void ReplaceDropDown(ToolStripDropDownItem item) {
        var dropDownItems = item.DropDownItems.Cast<ToolStripItem>().ToArray();
        var menu = new ToolStripDropDownMenu();
        menu.Items.AddRange(dropDownItems);
        item.DropDown = menu;
    }

    protected override void OnStop() {

        helpLinkLabel.Click += this.OnHelpLinkClick;
        base.FormClosed += this.OnFormClosed;
        this.protocolCheckBox.CheckedChanged += this.OnProtocolChanged;
        this.lifetimeComboBox.SelectedIndexChanged += this.OnLifetimeKindChanged;
        this.expiryPicker.ValueChanged += this.OnExpiryChanged;
        this.minutesUpDown.ValueChanged += this.OnMinutesChanged;
        this.hostKindComboBox.SelectedIndexChanged += this.OnHostKindChanged;
        this.hostTextBox.TextChanged += this.OnHostTextChanged;
        this.hostTextBox.LostFocus += this.OnHostLostFocus;
        this.distributionComboBox.SelectedIndexChanged += this.OnDistributionChanged;
        this.outputTextBox.TextChanged += this.OnOutputChanged;
        this.firstServiceMenuItem.Click += this.OnFirstServiceClick;
        this.secondServiceMenuItem.Click += this.OnSecondServiceClick;
        this.firstServiceSettingsMenuItem.Click += this.OnFirstServiceSettingsClick;
        this.secondServiceSettingsMenuItem.Click += this.OnSecondServiceSettingsClick;
        this.copyButton.Click += this.OnCopyClick;
        closeButton.Click += this.OnCloseClick;
    }

    private void UpdateControls() {
        this.minutesUpDown.Visible = ReadResult.Partial == Lifetime;
        this.settingsPanel.Visible = Lifetime == ReadResult.Success;
        this.expiryPicker.Visible = ReadResult.Pending == Lifetime;
        this.urlTextBox.Visible = LevelKind2.BucketHost == HostKind || HostKind == LevelKind2.Default;
        this.hostTextBox.Visible = LevelKind2.CustomHost == HostKind;
        this.distributionComboBox.Visible = LevelKind2.Distribution == HostKind;
        if (LevelKind2.Default == HostKind) {
            this.urlTextBox.Text = BuildLink(!this.protocolCheckBox.Checked, null, Caption, null, DateTime.MinValue);
        }

        if (LevelKind2.BucketHost == HostKind) {
            this.urlTextBox.Text = (IsValidHostName(Caption) ? BuildLink(!this.protocolCheckBox.Checked, Caption, Caption, null, DateTime.MinValue) : string.Empty);
        }

        if (LevelKind2.Distribution == HostKind && -1 == this.distributionComboBox.SelectedIndex && this.distributionComboBox.Items.Count > 0) {
            this.distributionComboBox.SelectedIndex = 0;
        }

        if (LevelKind2.CustomHost == HostKind) {
            this.UpdateCustomHostLinks();
        } else {
            this.RefreshLinks();
        }
    }

    protected override ToolStripStatusLabel StatusLabel {
        get {
            return this.statusLabel;
        }
    }

    protected override void SetBusy(Boolean busy) {
        this.busyLabel.Visible = busy;
        this.outputTextBox.Enabled = !busy;
        this.lifetimeGroupBox.Enabled = !busy;
        this.hintLabel.Enabled = !busy;
        this.locationGroupBox.Enabled = !busy;
        this.protocolCheckBox.Enabled = !busy;
        copyButton.Enabled = !busy && !string.IsNullOrEmpty(outputTextBox.Text);
        this.shortenButton.Enabled = !busy && !string.IsNullOrEmpty(outputTextBox.Text);
    }

    private void OnHistoryChanged(Object sender, EventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action(delegate {
                OnHistoryChanged(sender, e);
            }));
            return;
        }

        LoadHistory();
    }

    private void LoadHistory() {
        this.hostTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        this.hostTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
        this.hostTextBox.AutoCompleteCustomSource.Clear();
        this.hostTextBox.AutoCompleteCustomSource.AddRange(hostHistory.GetItems());
    }

    private void AddToHistory(string host) {
        if (!this.hostTextBox.AutoCompleteCustomSource.Contains(host)) {
            this.hostTextBox.AutoCompleteCustomSource.Add(host);
            hostHistory.Add(host);
        }
    }

    private string GetLink(Cookie item) {
        return BuildLink(!this.protocolCheckBox.Checked, Host, Caption, item, Expires);
    }

    private void OnClearHostClick(Object sender, EventArgs e) {
        this.hostTextBox.Text = string.Empty;
    }

    private void OnEditHistoryClick(Object sender, EventArgs e) {
        Process.Start(new ProcessStartInfo(hostHistory.FilePath)
        { UseShellExecute = true });
    }

    private void OnHelpLinkClick(Object sender, EventArgs e) {
        this.ShowHelpTopic(Endpoints.AccountLinks.Base);
    }

    private void OnFormClosed(object sender, FormClosedEventArgs e) {
        SaveSettings();
    }

    private void OnProtocolChanged(object sender, EventArgs e) {
        UpdateControls();
    }

    private void OnLifetimeKindChanged(object sender, EventArgs e) {
        UpdateControls();
    }

    private void OnMinutesChanged(object sender, EventArgs e) {
        RefreshLinks();
    }

    private void OnExpiryChanged(object sender, EventArgs e) {
        RefreshLinks();
    }

    private void OnHostKindChanged(object sender, EventArgs e) {
        UpdateControls();
    }

    private void OnHostTextChanged(object sender, EventArgs e) {
        UpdateCustomHostLinks();
    }

    private void OnHostLostFocus(object sender, EventArgs e) {
        this.AddToHistory(this.hostTextBox.Text);
    }

    private void OnDistributionChanged(object sender, EventArgs e) {
        RefreshLinks();
    }

    private void OnOutputChanged(object sender, EventArgs e) {
        shortenButton.Enabled = copyButton.Enabled = !string.IsNullOrEmpty(outputTextBox.Text);
    }

    private void OnFirstServiceClick(object sender, EventArgs e) {
        this.ShortenLinks(0);
    }

    private void OnSecondServiceClick(object sender, EventArgs e) {
        this.ShortenLinks(1);
    }

    private void OnFirstServiceSettingsClick(object sender, EventArgs e) {
        firstServiceDialog.ShowDialog();
    }

    private void OnSecondServiceSettingsClick(object sender, EventArgs e) {
        secondServiceDialog.ShowDialog();
    }

    private void OnCopyClick(object sender, EventArgs e) {
        ClipboardHelper.CopyText(string.Join("\r\n", this.outputTextBox.Lines));
    }

    private void OnCloseClick(object sender, EventArgs e) {
        base.CloseWithResult(DialogResult.OK);
    }
}
