using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class StorageReportForm : StatusDialog
{
    private static readonly Size prefSize_ = new Size (690, 670);
    private readonly List<Tuple<Cookie, Category>> Buckets_ = new List<Tuple<Cookie, Category>> ();

    private static int LabelTop0_ = 167;
    private static int ComboTop0_ = 194;

    private static int LabelTop1_ = 237;
    private static int ComboTop1_ = 264;

    private static int ListLabelTop_ = 307;
    private static int ListTop_ = 331;

    private System.ComponentModel.IContainer components;

    private PictureBox PcbLogo;
    private TextLabel lblSubtitle;
    private TextLabel lblTitle;
    private TextLabel lblPrice;
    private ActionButton RdsBtn;
    private ActionButton ClsBtn;
    private PictureBox PcbAnim;
    private StatusStrip ssMain;
    private ToolStripStatusLabel statusLb_;
    private SeparatorLine separator_;
    private HelpLinkLabel lnkHelp;
    private NumericUpDown bucketSize_;
    private TextLabel bucketsLb_;
    private ScaledListView bucketsLst_;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader3;
    private ColumnHeader columnHeader2;
    private HintLabel hintLb_;
    private HelpLinkLabel lnkPricing;
    private TextLabel objsLb_;
    private ChoiceBox bknLbl0_;
    private ChoiceBox bknLbl1_;
    private TextLabel versionsLb_;

    public StorageReportForm (string a, Cookie[] b) : base (prefSize_, a)
    {
        initializeComponent_ ();
        OnStart ();
        OnStop ();
        Load += (sender, e) => loadBuckets_ (b ?? new Cookie[0]);
    }

    public int EntryCount { get { lock (Buckets_) return Buckets_.Count; } }

    private Cookie[] buckets_ (Category a)
    {
        lock (Buckets_) return Buckets_.Where (b => a == b.Item2).Select (c => c.Item1).ToArray ();
    }

    private Cookie[] Objs_ { get { return buckets_ (Category.Compact); } }
    private Cookie[] Versions_ { get { return buckets_ (Category.Narrow); } }
    private long ObjsSize_ { get { return Objs_.Sum (a => a.Size); } }
    private long VersionsSize_ { get { return Versions_.Sum (a => a.Size); } }
    public long TotalSize { get { return ObjsSize_ + VersionsSize_; } }

    private Cookie[] buckets_ (Category a, Category b) { lock (Buckets_) return Buckets_.Where (c => c.Item1.SameSite == a && c.Item2 == b).Select (d => d.Item1).ToArray (); }

    private int ObjsClass_
    {
        get { return KindNames.Map[bknLbl0_.Text.Split (new char[] { ' ' })[0]]; }
    }

    private int VersionsClass_
    {
        get { return KindNames.Map[bknLbl1_.Text.Split (new char[] { ' ' })[0]]; }
    }

    private static bool excludesStrict_ (int a)
    {
        return 1 == a || 2 == a;
    }

    private int bucketCount_ (Category a, int b)
    {
        var bkts = buckets_ (a);

        if (!excludesStrict_ (b)) return bkts.Length;

        return bkts.Length - buckets_ (Category.Strict, a).Length;
    }

    private long billableSize_ (Category a, int b)
    {
        var ret = buckets_ (a).Sum (c => c.Size);

        if (!excludesStrict_ (b)) return ret;

        return ret - buckets_ (Category.Strict, a).Sum (d => d.Size);
    }

    private bool hasBillable_ (Category a, int b)
    {
        return !buckets_ (a).Any () || bucketCount_ (a, b) > 0;
    }

    private static string price_ (float a)
    {
        if (!(a > 0f)) return ResourceStrings.GetString (51087);

        return a.ToString (ResourceStrings.GetString (51082));
    }

    private void loadBuckets_ (Cookie[] a)
    {
        lock (Buckets_) Buckets_.Clear ();

        bucketsLst_.Items.Clear ();
        addBuckets_ (a.Where (b => !b.IsFolder).ToArray ());

        var marked = a.Where (b => b.IsFolder);
        var counter = new PersistentRefCounter { RefCount = marked.Count (), Released = onBucketsLoaded_ };

        BaseRequest[] workers = marked.Select (b => new PageWalker (Caption, b.Name)
        {
            Connection = counter,
            PageFetched = (sender, e) => addBuckets_ (e.Second.Items),
            Completed = onWalkerCompleted_
        }).ToArray ();

        EventBindings.DispatchRange (workers, true);
    }

    private void onWalkerCompleted_ (object a, EventArgs b)
    {
        if (((BaseRequest)a).IsFailed) ((BaseRequest)a).Connection.Retired = true;
    }

    private void onBucketsLoaded_ (object a, EntryEventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke (new Action (() => onBucketsLoaded_ (a, b)));
            return;
        }

        SetBusy (false);

        if (b.Entry.Retired)
        {
            MessageBox.Show (ResourceStrings.GetString (51129), Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        refreshList_ ();
    }

    private void addBuckets_ (Cookie[] a)
    {
        lock (Buckets_)
        {
            Buckets_.AddRange (a.Where (b => ChannelKindCatalog.IsKnown (b.SameSite) && b.Size > 0L).Select (c => new Tuple<Cookie, Category> (c, c.SameSite)));
        }

        var strict = a.Where (b => Category.Strict == b.SameSite);
        var checker = new RuleChecker { Persistent = true, RefCount = strict.Count (), Released = onFetchesDone_ };

        BaseRequest[] workers = strict.Select (b => new RetryingFetch (Caption, b, null)
        {
            Connection = checker,
            Completed = onFetchCompleted_,
            Tag = b
        }).ToArray ();

        EventBindings.DispatchRange (workers, true);
    }

    private void onFetchCompleted_ (object a, EventArgs b)
    {
        Logger.LogTrace (Name + ResourceStrings.GetString (51007));

        var fetch = a as RetryingFetch;

        if (!fetch.IsSucceeded)
        {
            fetch.Connection.Retired = true;
            return;
        }

        if (!DictionaryHelper.HasKey (fetch.Response.Headers, ResourceStrings.GetString (53207))) return;

        var bucket = fetch.Tag as Cookie;
        string value = DictionaryHelper.GetValue (fetch.Response.Headers, ResourceStrings.GetString (53207));

        lock (Buckets_)
        {
            int kind = ErrorNames.Instance[value];

            if (kind == 0) Buckets_.Add (new Tuple<Cookie, Category> (bucket, Category.Compact));
            else if (kind == 1) Buckets_.Add (new Tuple<Cookie, Category> (bucket, Category.Narrow));
            else Logger.LogWarning (ResourceStrings.GetString (52410) + value);
        }
    }

    private void onFetchesDone_ (object a, EntryEventArgs b)
    {
        Logger.LogTrace (Name + ResourceStrings.GetString (45960));

        if (InvokeRequired)
        {
            BeginInvoke (new Action (() => onFetchesDone_ (a, b)));
            return;
        }

        SetBusy (false);

        if (b.Entry.Retired)
        {
            MessageBox.Show (ResourceStrings.GetString (46021), Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        refreshList_ ();
        OnStart ();
    }

    private void applyChanges_ ()
    {
        CommonExtensions.ForEach (Objs_, queueObjs_);
        CommonExtensions.ForEach (Versions_, queueVersions_);
        CloseWithResult (DialogResult.OK);
    }

    protected override void OnStart ()
    {
        string region = StringStore.Instance.GetOrAdd (EntryStore.Current, Caption);

        var objsNames = new Dictionary<int, string> { { 0, ResourceStrings.GetString (45749) }, { 1, ResourceStrings.GetString (45786) }, { 2, ResourceStrings.GetString (45760) } };
        var versionsNames = new Dictionary<int, string> { { 1, ResourceStrings.GetString (45719) }, { 2, ResourceStrings.GetString (45710) } };

        bknLbl0_.Items.Clear ();

        int[] classes = KindNames.Map.Keys;

        for (int i = 0; i < classes.Length; i++)
        {
            int cls = classes[i];
            bool billable = hasBillable_ (Category.Compact, cls);
            float storagePrice = billable ? EntryStore.Current.GetStoragePrice (Category.Compact, cls, region) : 0f;
            float requestPrice = billable ? EntryStore.Current.GetRequestPrice (Category.Compact, cls, region) : 0f;

            bknLbl0_.Items.Add (string.Format (ResourceStrings.GetString (45813), KindNames.Map[cls], objsNames[cls], price_ (storagePrice), price_ (requestPrice)));
        }

        bknLbl0_.SelectedIndex = 1;

        bknLbl1_.Items.Clear ();

        foreach (int cls in KindNames.Map.Keys.Skip (1))
        {
            bool billable = hasBillable_ (Category.Narrow, cls);
            float storagePrice = billable ? EntryStore.Current.GetStoragePrice (Category.Narrow, cls, region) : 0f;
            float requestPrice = billable ? EntryStore.Current.GetRequestPrice (Category.Narrow, cls, region) : 0f;

            bknLbl1_.Items.Add (string.Format (ResourceStrings.GetString (45624), KindNames.Map[cls], versionsNames[cls], price_ (storagePrice), price_ (requestPrice)));
        }

        bknLbl1_.SelectedIndex = 0;
    }

    protected override void OnStop ()
    {
        lnkHelp.Click += lnkHelp_Click;
        lnkPricing.Click += lnkPricing_Click;
        bknLbl0_.SelectedIndexChanged += bknLbl0_SelectedIndexChanged;
        bknLbl1_.SelectedIndexChanged += bknLbl1_SelectedIndexChanged;
        RdsBtn.Click += RdsBtn_Click;
        ClsBtn.Click += ClsBtn_Click;
    }

    protected override PictureBox LogoBox { get { return PcbLogo; } }
    protected override Image[] ButtonImages { get { return AltImageSets.SecondaryIcons; } }
    protected override PictureBox FooterLogo { get { return PcbAnim; } }
    protected override Size BaseMinimumSize { get { return prefSize_; } }
    protected override ToolStripStatusLabel StatusLabel { get { return statusLb_; } }

    protected override void SetBusy (bool a)
    {
        PcbAnim.Visible = a;
        lblPrice.Enabled = !a;
        bucketSize_.Enabled = !a;
        bucketsLb_.Enabled = !a;
        bucketsLst_.Enabled = !a;
        RdsBtn.Enabled = !a && EntryCount > 0;

        updateLayout_ ();
    }

    private float MonthlyCost_
    {
        get
        {
            string region = StringStore.Instance.GetOrAdd (EntryStore.Current, Caption);

            float ret = cost_ (Category.Compact, ObjsClass_, region) + cost_ (Category.Narrow, VersionsClass_, region);

            if (ret > 0.01f) return ret;

            return 0.01f;
        }
    }

    private float cost_ (Category a, int b, string c)
    {
        long size = billableSize_ (a, b);
        int count = bucketCount_ (a, b);

        if (size == 0L && count == 0) return 0f;

        float storagePrice = EntryStore.Current.GetStoragePrice (a, b, c);
        float gbprice = size / 1073741824f * storagePrice;
        float requestPrice = EntryStore.Current.GetRequestPrice (a, b, c);
        float requestsPrice = count / 1000f * requestPrice;

        return gbprice + requestsPrice;
    }

    private void refreshList_ ()
    {
        bucketsLst_.BeginUpdate ();
        bucketsLst_.Items.Clear ();
        bucketsLst_.Items.AddRange (listItems_ ().ToArray ());
        bucketsLst_.EndUpdate ();

        updateLayout_ ();
    }

    private IEnumerable<ListViewItem> listItems_ ()
    {
        lock (Buckets_)
        {
            foreach (var a in Buckets_)
            {
                // Name.
                string name = a.Item1.Name + (!string.IsNullOrEmpty (a.Item1.Value) ? ResourceStrings.GetString (49330) + a.Item1.Value + ResourceStrings.GetString (49315) : null);

                // Type.
                string type = a.Item1.SameSite == a.Item2 ? ChannelKindCatalog.Current[a.Item2] : ChannelKindCatalog.Current[a.Item1.SameSite] + ResourceStrings.GetString (49365) + ChannelKindCatalog.Current[a.Item2] + ResourceStrings.GetString (49315);

                yield return new ListViewItem (new string[] { name, type, ByteSizeFormatter.FormatBytes (a.Item1.Size) });
            }
        }

        if (EntryCount <= 0) yield break;

        yield return new ListViewItem ();

        yield return new ListViewItem (new string[] { string.Format (ResourceStrings.GetString (49362), EntryCount, MonthlyCost_), string.Empty, ByteSizeFormatter.FormatBytes (TotalSize) });
    }

    private void updateLayout_ ()
    {
        objsLb_.Visible = Objs_.Any ();
        bknLbl0_.Visible = Objs_.Any ();
        versionsLb_.Visible = Versions_.Any ();
        bknLbl1_.Visible = Versions_.Any ();

        if (Objs_.Any () && Versions_.Any ())
        {
            bucketsLb_.Top = DpiScaling.ScaleValue (ListLabelTop_, ControlDpi.Of(this));
            bucketsLst_.Top = DpiScaling.ScaleValue (ListTop_, ControlDpi.Of(this));
            versionsLb_.Top = DpiScaling.ScaleValue (LabelTop1_, ControlDpi.Of(this));
            bknLbl1_.Top = DpiScaling.ScaleValue (ComboTop1_, ControlDpi.Of(this));
        }

        if (!Objs_.Any () && !Versions_.Any ())
        {
            bucketsLb_.Top = DpiScaling.ScaleValue (LabelTop0_, ControlDpi.Of(this));
            bucketsLst_.Top = DpiScaling.ScaleValue (ComboTop0_, ControlDpi.Of(this));
        }

        if (Objs_.Any () && !Versions_.Any ())
        {
            bucketsLb_.Top = DpiScaling.ScaleValue (LabelTop1_, ControlDpi.Of(this));
            bucketsLst_.Top = DpiScaling.ScaleValue (ComboTop1_, ControlDpi.Of(this));
        }

        if (!Objs_.Any () && Versions_.Any ())
        {
            bucketsLb_.Top = DpiScaling.ScaleValue (LabelTop1_, ControlDpi.Of(this));
            bucketsLst_.Top = DpiScaling.ScaleValue (ComboTop1_, ControlDpi.Of(this));
            versionsLb_.Top = DpiScaling.ScaleValue (LabelTop0_, ControlDpi.Of(this));
            bknLbl1_.Top = DpiScaling.ScaleValue (ComboTop0_, ControlDpi.Of(this));
        }

        bucketsLst_.Height = hintLb_.Top - bucketsLst_.Top - DpiScaling.ScaleValue (15, ControlDpi.Of(this));
    }

    protected override void Dispose (bool a)
    {
        if (a && components != null) components.Dispose ();

        base.Dispose (a);
    }

    private void initializeComponent_ ()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StorageReportForm));
        PcbLogo = new PictureBox();
        lblSubtitle = new TextLabel();
        lblTitle = new TextLabel();
        lblPrice = new TextLabel();
        RdsBtn = new ActionButton();
        ClsBtn = new ActionButton();
        PcbAnim = new PictureBox();
        ssMain = new StatusStrip();
        statusLb_ = new ToolStripStatusLabel();
        separator_ = new SeparatorLine();
        lnkHelp = new HelpLinkLabel();
        bucketSize_ = new NumericUpDown();
        bucketsLb_ = new TextLabel();
        bucketsLst_ = new ScaledListView();
        columnHeader1 = new ColumnHeader();
        columnHeader2 = new ColumnHeader();
        columnHeader3 = new ColumnHeader();
        hintLb_ = new HintLabel();
        lnkPricing = new HelpLinkLabel();
        objsLb_ = new TextLabel();
        bknLbl0_ = new ChoiceBox();
        bknLbl1_ = new ChoiceBox();
        versionsLb_ = new TextLabel();
        ((System.ComponentModel.ISupportInitialize)(PcbLogo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(PcbAnim)).BeginInit();
        ssMain.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(bucketSize_)).BeginInit();
        SuspendLayout();

        PcbLogo.Location = new Point(16, 15);
        PcbLogo.Margin = new Padding(4);
        PcbLogo.Name = ResourceStrings.GetString(48353);
        PcbLogo.Size = new Size(48, 48);
        PcbLogo.SizeMode = PictureBoxSizeMode.AutoSize;
        PcbLogo.TabIndex = 0;
        PcbLogo.TabStop = false;

        lblSubtitle.AutoSize = true;
        lblSubtitle.Location = new Point(79, 47);
        lblSubtitle.Margin = new Padding(4, 0, 4, 0);
        lblSubtitle.Name = ResourceStrings.GetString(44343);
        lblSubtitle.Size = new Size(584, 16);
        lblSubtitle.TabIndex = 4;
        lblSubtitle.Text = ResourceStrings.GetString(48101);

        lblTitle.AutoSize = true;
        lblTitle.Font = new Font(ResourceStrings.GetString(47985), 10.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
        lblTitle.Location = new Point(79, 15);
        lblTitle.Margin = new Padding(4, 0, 4, 0);
        lblTitle.Name = ResourceStrings.GetString(47853);
        lblTitle.Size = new Size(248, 16);
        lblTitle.TabIndex = 14;
        lblTitle.Text = ResourceStrings.GetString(47630);

        lblPrice.AutoSize = true;
        lblPrice.Location = new Point(13, 97);
        lblPrice.Name = ResourceStrings.GetString(46109);
        lblPrice.Size = new Size(637, 16);
        lblPrice.TabIndex = 20;
        lblPrice.Text = ResourceStrings.GetString(46083);

        RdsBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        RdsBtn.IconIndex = 1;
        RdsBtn.ImageAlign = ContentAlignment.MiddleRight;
        RdsBtn.Location = new Point(608, 619);
        RdsBtn.Margin = new Padding(4);
        RdsBtn.Name = ResourceStrings.GetString(47257);
        RdsBtn.Size = new Size(100, 36);
        RdsBtn.TabIndex = 2;
        RdsBtn.Text = ResourceStrings.GetString(48962);
        RdsBtn.TextAlign = ContentAlignment.MiddleLeft;
        RdsBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
        RdsBtn.UseVisualStyleBackColor = true;

        ClsBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        ClsBtn.DialogResult = DialogResult.Cancel;
        ClsBtn.IconIndex = 2;
        ClsBtn.Location = new Point(716, 619);
        ClsBtn.Margin = new Padding(4);
        ClsBtn.Name = ResourceStrings.GetString(48021);
        ClsBtn.Size = new Size(100, 36);
        ClsBtn.TabIndex = 3;
        ClsBtn.Text = ResourceStrings.GetString(48025);
        ClsBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
        ClsBtn.UseVisualStyleBackColor = true;

        PcbAnim.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        PcbAnim.Location = new Point(576, 624);
        PcbAnim.Name = ResourceStrings.GetString(44327);
        PcbAnim.Size = new Size(25, 25);
        PcbAnim.TabIndex = 38;
        PcbAnim.TabStop = false;
        PcbAnim.Visible = false;

        ssMain.ImageScalingSize = new Size(20, 20);
        ssMain.Items.AddRange(new ToolStripItem[] {
        statusLb_});
        ssMain.Location = new Point(0, 662);
        ssMain.Name = ResourceStrings.GetString(48696);
        ssMain.Size = new Size(827, 22);
        ssMain.TabIndex = 41;
        ssMain.Text = ResourceStrings.GetString(48696);

        statusLb_.Name = ResourceStrings.GetString(48722);
        statusLb_.Size = new Size(812, 17);
        statusLb_.Spring = true;
        statusLb_.TextAlign = ContentAlignment.MiddleLeft;

        separator_.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        separator_.Location = new Point(16, 81);
        separator_.Name = ResourceStrings.GetString(48716);
        separator_.Size = new Size(800, 2);
        separator_.TabIndex = 42;
        separator_.TabStop = false;

        lnkHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        lnkHelp.AutoSize = true;
        lnkHelp.Location = new Point(743, 9);
        lnkHelp.Name = ResourceStrings.GetString(46317);
        lnkHelp.RightToLeft = RightToLeft.No;
        lnkHelp.Size = new Size(73, 16);
        lnkHelp.TabIndex = 43;
        lnkHelp.TabStop = true;
        lnkHelp.Text = ResourceStrings.GetString(48002);

        bucketSize_.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        bucketSize_.Location = new Point(16, 124);
        bucketSize_.Maximum = new decimal(new int[] {
        999,
        0,
        0,
        0});
        bucketSize_.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        bucketSize_.Name = ResourceStrings.GetString(48059);
        bucketSize_.Size = new Size(800, 22);
        bucketSize_.TabIndex = 44;
        bucketSize_.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});

        bucketsLb_.AutoSize = true;
        bucketsLb_.Location = new Point(13, 307);
        bucketsLb_.Name = ResourceStrings.GetString(47701);
        bucketsLb_.Size = new Size(99, 16);
        bucketsLb_.TabIndex = 45;
        bucketsLb_.Text = ResourceStrings.GetString(47605);

        bucketsLst_.AllowDrop = true;
        bucketsLst_.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        bucketsLst_.Columns.AddRange(new ColumnHeader[] {
        columnHeader1,
        columnHeader2,
        columnHeader3});
        bucketsLst_.ColumnHeaders = new ColumnHeader[] {
        columnHeader1,
        columnHeader2,
        columnHeader3};
        bucketsLst_.FullRowSelect = true;
        bucketsLst_.GridLines = true;
        bucketsLst_.HideSelection = false;
        bucketsLst_.Location = new Point(16, 331);
        bucketsLst_.Margin = new Padding(4);
        bucketsLst_.Name = ResourceStrings.GetString(46522);
        bucketsLst_.ShowItemToolTips = true;
        bucketsLst_.Size = new Size(800, 206);
        bucketsLst_.TabIndex = 46;
        bucketsLst_.UseCompatibleStateImageBehavior = false;
        bucketsLst_.View = View.Details;

        columnHeader1.Name = ResourceStrings.GetString(46846);
        columnHeader1.Text = ResourceStrings.GetString(46609);
        columnHeader1.Width = 314;

        columnHeader2.Name = ResourceStrings.GetString(46679);
        columnHeader2.Text = ResourceStrings.GetString(46489);
        columnHeader2.Width = 116;

        columnHeader3.Name = ResourceStrings.GetString(46475);
        columnHeader3.Text = ResourceStrings.GetString(46527);
        columnHeader3.Width = 103;

        hintLb_.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        hintLb_.BackColor = SystemColors.Control;
        hintLb_.BorderStyle = BorderStyle.None;
        hintLb_.ForeColor = SystemColors.ControlDarkDark;
        hintLb_.Location = new Point(16, 544);
        hintLb_.Name = ResourceStrings.GetString(46511);
        hintLb_.Size = new Size(800, 68);
        hintLb_.TabIndex = 94;
        hintLb_.Text = resources.GetString(ResourceStrings.GetString(46560));

        lnkPricing.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        lnkPricing.AutoSize = true;
        lnkPricing.Location = new Point(12, 635);
        lnkPricing.Name = ResourceStrings.GetString(47587);
        lnkPricing.RightToLeft = RightToLeft.No;
        lnkPricing.Size = new Size(219, 16);
        lnkPricing.TabIndex = 95;
        lnkPricing.TabStop = true;
        lnkPricing.Text = ResourceStrings.GetString(47365);

        objsLb_.AutoSize = true;
        objsLb_.Location = new Point(13, 167);
        objsLb_.Name = ResourceStrings.GetString(48528);
        objsLb_.Size = new Size(466, 16);
        objsLb_.TabIndex = 97;
        objsLb_.Text = ResourceStrings.GetString(48459);

        bknLbl0_.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        bknLbl0_.DropDownStyle = ComboBoxStyle.DropDownList;
        bknLbl0_.FormattingEnabled = true;
        bknLbl0_.Location = new Point(16, 194);
        bknLbl0_.Name = ResourceStrings.GetString(48338);
        bknLbl0_.Size = new Size(800, 24);
        bknLbl0_.TabIndex = 98;

        bknLbl1_.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        bknLbl1_.DropDownStyle = ComboBoxStyle.DropDownList;
        bknLbl1_.FormattingEnabled = true;
        bknLbl1_.Location = new Point(15, 264);
        bknLbl1_.Name = ResourceStrings.GetString(48071);
        bknLbl1_.Size = new Size(800, 24);
        bknLbl1_.TabIndex = 100;

        versionsLb_.AutoSize = true;
        versionsLb_.Location = new Point(12, 237);
        versionsLb_.Name = ResourceStrings.GetString(46393);
        versionsLb_.Size = new Size(512, 16);
        versionsLb_.TabIndex = 99;
        versionsLb_.Text = ResourceStrings.GetString(46449);

        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        ClientSize = new Size(827, 684);
        Controls.Add(bknLbl1_);
        Controls.Add(versionsLb_);
        Controls.Add(bknLbl0_);
        Controls.Add(objsLb_);
        Controls.Add(lnkPricing);
        Controls.Add(hintLb_);
        Controls.Add(bucketsLst_);
        Controls.Add(bucketsLb_);
        Controls.Add(bucketSize_);
        Controls.Add(lnkHelp);
        Controls.Add(separator_);
        Controls.Add(ssMain);
        Controls.Add(PcbAnim);
        Controls.Add(RdsBtn);
        Controls.Add(ClsBtn);
        Controls.Add(lblPrice);
        Controls.Add(lblTitle);
        Controls.Add(lblSubtitle);
        Controls.Add(PcbLogo);
        Font = new Font(ResourceStrings.GetString(47985), 9.75f);
        Margin = new Padding(4);
        Name = ResourceStrings.GetString(49021);
        StartPosition = FormStartPosition.Manual;
        Text = ResourceStrings.GetString(47630);
        ((System.ComponentModel.ISupportInitialize)(PcbLogo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(PcbAnim)).EndInit();
        ssMain.ResumeLayout(false);
        ssMain.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(bucketSize_)).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    private void queueObjs_ (Cookie a)
    {
        HookRegistry.HookFour.Dispatch (new ChangeNotice (Caption, a, (int)bucketSize_.Value, ObjsClass_));
    }

    private void queueVersions_ (Cookie a)
    {
        HookRegistry.HookFour.Dispatch (new ChangeNotice (Caption, a, (int)bucketSize_.Value, VersionsClass_));
    }

    private void lnkHelp_Click (object a, EventArgs b)
    {
        ShowHelpTopic (Endpoints.ShareLinks.ShareAuth.TokenUrl);
    }

    private void lnkPricing_Click (object a, EventArgs b)
    {
        ShowHelpTopic (Endpoints.ShareLinks.ShareAuth.Scope);
    }

    private void bknLbl0_SelectedIndexChanged (object a, EventArgs b)
    {
        refreshList_ ();
    }

    private void bknLbl1_SelectedIndexChanged (object a, EventArgs b)
    {
        refreshList_ ();
    }

    private void RdsBtn_Click (object a, EventArgs b)
    {
        applyChanges_ ();
    }

    private void ClsBtn_Click (object a, EventArgs b)
    {
        CloseWithResult (DialogResult.Cancel);
    }
}
