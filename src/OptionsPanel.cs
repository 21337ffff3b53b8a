/*
 * Edits a text condition whose mode picks one of three inputs: a read-only box filled by a
 * background request, a drop-down of keys gathered from the current entries, or free text.
 * Choosing a mode in the kind box hides every input but the one mapped to it and starts any load
 * it needs on a shared worker pool. Callbacks hop back to the UI thread, and the busy state lifts
 * only once the pool is idle. Fetched keys are stored in the handler registry, and a title that
 * already has registered handlers is shown straight from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class OptionsPanel : PanelBase
{
    private IContainer _components;

    private ChoiceBox KindBox;
    private TextLabel TitleLabel;
    private ChoiceBox ItemBox;
    private HintLabel HintLabel;
    private CheckBox NegateCheck;
    private TextBox StatusText;
    private TextBox CustomText;
    private TextBox LoadingText;

    /// <summary>
    /// Maps mode numbers to inputs: 0 the read-only status box, 1 the key drop-down, 2 free text.
    /// ActiveInput and SetBusy read it, so Start must fill it before either runs.
    /// </summary>
    private Dictionary<int, Control> _inputControls;
    /// <summary>
    /// All three loads share this pool, and its IsIdle state decides when the busy state ends.
    /// </summary>
    private readonly WorkerPool _pool;
    /// <summary>
    /// Set once the status request is dispatched, so mode 0 never requests twice.
    /// </summary>
    private bool _statusLoaded;
    /// <summary>
    /// ShowItems appends this to the drop-down when the fetched keys lack it, so a saved value
    /// stays selectable; left empty, an empty entry is added.
    /// </summary>
    private string _initialText;
    private readonly string _statusCaption;

    public override event EventHandler Changed;
    public override event EventHandler Committed;

    public override int Index => 1;

    public override ConditionBase Owner
    {
        // Reads the condition back from whichever input the current mode shows.
        get => new TextCondition
        {
            Mode = SelectedKind, Text = ActiveInput.Text, Negated = NegateCheck.Checked
        };
        set
        {
            // The value must be a TextCondition; otherwise the as-cast yields null and the next
            // line throws.
            var condition = value as TextCondition;
            SelectedKind = condition.Mode;
            // Mode 0's box is read-only and filled by the status request, so its text is not
            // restored.
            if (condition.Mode != 0)
            {
                ActiveInput.Text = condition.Text;
            }

            NegateCheck.Checked = condition.Negated;

            _initialText = condition.Text;
        }
    }

    /// <summary>The region of the bucket the key is for: a bucket takes only KMS keys of its own region (empty: all regions).</summary>
    public string BucketRegion { get; set; }

    /// <summary>
    /// In mode 0 this stays false until the status reply fills the box.
    /// </summary>
    public override bool CanEdit => !string.IsNullOrEmpty(ActiveInput.Text);

    public override Size MinimumSize => new Size(530, 150);

    public OptionsPanel()
    {
        _pool = new WorkerPool(AppSettings.Instance.TransferCount);
        _initialText = string.Empty;
        _statusCaption = ResourceStrings.GetString(13637);

        InitializeComponent();

        // Start fills the kind box and the input map before Stop attaches the change handlers, so
        // its own SelectedIndex assignment runs no handler; Stop also iterates the map Start
        // builds.
        Start();
        Stop();
    }

    private int SelectedKind
    {
        // Converts between kind box text and mode number through KeyModes in both directions.
        get => KeyModes.Instance[KindBox.Text];
        set => KindBox.Text = KeyModes.Instance[value];
    }

    private Control ActiveInput => _inputControls[SelectedKind];

    private void LoadStatus()
    {
        if (_statusLoaded)
        {
            return;
        }

        if (!IsHandleCreated)
        {
            // BeginInvoke needs a window handle, so the load waits for one; each queued call
            // rechecks _statusLoaded, so only one request goes out.
            HandleCreated += (sender, e) => BeginInvoke(new Action(LoadStatus));
            return;
        }

        SetBusy(true);
        _pool.DispatchWithCallback(new aem(), OnStatusLoaded);
        _statusLoaded = true;
    }

    private void OnStatusLoaded(object sender, EventArgs e)
    {
        // Re-queues on the UI thread while the pool still lists the sender as running, so the
        // IsIdle check below sees this request as finished.
        if (InvokeRequired || _pool.GetRunningItems().Contains(sender))
        {
            BeginInvoke(new Action(() => OnStatusLoaded(sender, e)));
            return;
        }

        if (_pool.IsIdle)
        {
            SetBusy(false);
        }

        var request = (aem)sender;
        // A failed request shows a resource message instead of the key id.
        string detail = request.IsFailed ? ResourceStrings.GetString(13465) : request.Record.KeyId;
        StatusText.Text = detail;
    }

    private void LoadItems()
    {
        if (HandlerRegistry.IsRegistered(EntryStore.Current.Title))
        {
            ShowItems(EntryStore.Current.Title);
            return;
        }

        SetBusy(true);
        // One paged listing per entry, each finishing in OnItemsLoaded.
        BaseRequest[] requests = EntryStore.Current.Entries.Select(key => new PagedListFetcher(key.Key)).ToArray();
        _pool.DispatchRangeWithCallback(requests, OnItemsLoaded);
    }

    private void OnItemsLoaded(object sender, EventArgs e)
    {
        if (InvokeRequired || _pool.GetRunningItems().Contains(sender))
        {
            BeginInvoke(new Action(() => OnItemsLoaded(sender, e)));
            return;
        }

        var fetcher = (PagedListFetcher)sender;
        if (fetcher.IsSucceeded)
        {
            // Second stage: one profile fetch per listed summary, using the listing's region.
            BaseRequest[] requests = fetcher.Region
                .Select(summary => new ProfileFetcher(summary.Label, ((SignedRequestBase)fetcher).Region))
                .ToArray();
            _pool.DispatchRangeWithCallback(requests, OnDetailsLoaded);
        }

        // If the listing failed and nothing else is running, this shows whatever the registry
        // already holds.
        if (_pool.IsIdle)
        {
            SetBusy(false);
            ShowItems(fetcher.SessionId);
        }
    }

    private void OnDetailsLoaded(object sender, EventArgs e)
    {
        if (InvokeRequired || _pool.GetRunningItems().Contains(sender))
        {
            BeginInvoke(new Action(() => OnDetailsLoaded(sender, e)));
            return;
        }

        var fetcher = (ProfileFetcher)sender;
        // Stores the profile so ShowItems can read it back by session id.
        HandlerRegistry.Register(fetcher.SessionId, fetcher.Region);
        if (_pool.IsIdle)
        {
            SetBusy(false);
            ShowItems(fetcher.SessionId);
        }
    }

    public override void Start()
    {
        ComboBox.ObjectCollection items = KindBox.Items;
        var values = KeyModes.Instance.Values;
        items.AddRange(values);

        KindBox.SelectedIndex = 0;

        _inputControls = new Dictionary<int, Control>
        {
            [0] = StatusText,
            [1] = ItemBox,
            [2] = CustomText,
        };

        ShowSelectedKind();
    }

    public override void Stop()
    {
        // Enter in any input raises Committed; any text change raises Changed.
        CommonExtensions.ForEach(_inputControls.Values, HandlePressEnter);
        CommonExtensions.ForEach(_inputControls.Values, HandleTextChange);
        KindBox.SelectedIndexChanged += OnKindSelectedIndexChanged;
        ItemBox.SelectedIndexChanged += OnItemSelectedIndexChanged;
    }

    public override bool Validate()
    {
        return true;
    }

    private void SetBusy(bool busy)
    {
        // Disables every child, the kind box included, so the mode cannot change mid-load.
        CommonExtensions.ForEach(Controls.Cast<Control>(), control => control.Enabled = !busy);

        LoadingText.Visible = busy;

        if (busy)
        {
            // LoadingText sits where the inputs sit, so they are hidden to leave it alone.
            CommonExtensions.ForEach(_inputControls.Values, control => control.Hide());
            return;
        }

        ActiveInput.Show();
    }

    private void ShowItems(string sessionId)
    {
        ItemBox.Items.Clear();
        var records = HandlerRegistry.GetHandlers(sessionId);
        if (records.Any())
            ItemBox.Items.AddRange(records.Where(MatchesFilter).Where(IsInBucketRegion).Select(record => record.externalId).ToArray());
        // Example: a saved "key-a" missing from the filtered keys is still appended and selected.
        if (!ItemBox.Items.Contains(_initialText))
        {
            ItemBox.Items.Add(_initialText);
        }

        ItemBox.Text = _initialText;
    }

    private static bool MatchesFilter(ProfileRecord record)
    {
        // Keeps only enabled keys tagged SymmetricDefault, with sort order 0 and mode Customer.
        return record.Status == StatusKind.Enabled
               && record.Tags.Contains(TagKind.SymmetricDefault)
               && (int)record.SortOrder == 0
               && record.Mode == ModeKind.Customer;
    }

    private bool IsInBucketRegion(ProfileRecord record)
    {
        // With BucketRegion "eu-west-1", an id containing ":kms:eu-west-1:" passes and
        // ":kms:us-east-1:" does not; the trailing colon stops a longer region with the same start
        // from matching.
        return string.IsNullOrEmpty(BucketRegion) || record.externalId.Contains(":kms:" + BucketRegion + ":");
    }

    private void ShowSelectedKind()
    {
        CommonExtensions.ForEach(_inputControls.Values, control => control.Hide());

        ActiveInput.Show();

        int kind = SelectedKind;
        // Mode 2 is free text and needs no load.
        if (kind == 0)
        {
            LoadStatus();
        }
        else if (kind == 1)
        {
            LoadItems();
        }

        if (Changed == null)
        {
            return;
        }

        Changed(this, EventArgs.Empty);
    }

    protected override void Dispose(bool flag)
    {
        int num;
        // The components container is disposed only when disposing is true; the base runs either
        // way.
        if (flag)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }

        if (num == 0)
        {
            int num2;
            if (_components != null)
            {
                num2 = 0;
            }
            else
            {
                num2 = 1;
            }

            if (num2 == 0)
            {
                _components.Dispose();
            }
        }

        base.Dispose(flag);
    }

    /// <summary>
    /// The status, drop-down, custom and loading boxes are stacked at the same spot, and only the
    /// status box starts visible; AutoScaleMode None keeps these pixel positions fixed.
    /// </summary>
    private void InitializeComponent()
    {
        KindBox = new ChoiceBox();
        TitleLabel = new TextLabel();
        ItemBox = new ChoiceBox();
        HintLabel = new HintLabel();
        NegateCheck = new CheckBox();
        StatusText = new TextBox();
        CustomText = new TextBox();
        LoadingText = new TextBox();
        SuspendLayout();

        KindBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        KindBox.DropDownStyle = ComboBoxStyle.DropDownList;
        KindBox.FormattingEnabled = true;
        KindBox.Location = new Point(20, 26);
        KindBox.Name = ResourceStrings.GetString(8651);
        KindBox.Size = new Size(510, 24);
        KindBox.TabIndex = 0;

        TitleLabel.AutoSize = true;
        TitleLabel.Location = new Point(0, 0);
        TitleLabel.Margin = new Padding(5, 0, 5, 0);
        TitleLabel.Name = ResourceStrings.GetString(10167);
        TitleLabel.Size = new Size(93, 16);
        TitleLabel.TabIndex = 106;
        TitleLabel.Text = ResourceStrings.GetString(64122);

        ItemBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        ItemBox.DropDownStyle = ComboBoxStyle.DropDownList;
        ItemBox.Location = new Point(20, 56);
        ItemBox.Name = ResourceStrings.GetString(11667);
        ItemBox.Size = new Size(510, 24);
        ItemBox.TabIndex = 1;
        ItemBox.Visible = false;

        HintLabel.AutoSize = true;
        HintLabel.ForeColor = SystemColors.ControlDarkDark;
        HintLabel.Location = new Point(0, 120);
        HintLabel.Name = ResourceStrings.GetString(64252);
        HintLabel.Size = new Size(524, 16);
        HintLabel.TabIndex = 112;
        HintLabel.Text = ResourceStrings.GetString(64019);

        NegateCheck.AutoSize = true;
        NegateCheck.Checked = true;
        NegateCheck.CheckState = CheckState.Checked;
        NegateCheck.Location = new Point(0, 95);
        NegateCheck.Margin = new Padding(0);
        NegateCheck.Name = ResourceStrings.GetString(11275);
        NegateCheck.Size = new Size(140, 20);
        NegateCheck.TabIndex = 2;
        NegateCheck.Text = ResourceStrings.GetString(10151);
        NegateCheck.BackColor = Color.Transparent;
        NegateCheck.UseVisualStyleBackColor = true;

        StatusText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        StatusText.Location = new Point(20, 56);
        StatusText.Name = ResourceStrings.GetString(8582);
        StatusText.ReadOnly = true;
        StatusText.Size = new Size(510, 22);
        StatusText.TabIndex = 1;

        CustomText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        CustomText.Location = new Point(20, 56);
        CustomText.Name = ResourceStrings.GetString(64078);
        CustomText.Size = new Size(510, 22);
        CustomText.TabIndex = 1;
        CustomText.Visible = false;

        LoadingText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        LoadingText.Location = new Point(20, 56);
        LoadingText.Name = ResourceStrings.GetString(10191);
        LoadingText.Size = new Size(510, 22);
        LoadingText.TabIndex = 1;
        LoadingText.Text = ResourceStrings.GetString(11702);
        LoadingText.Visible = false;

        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.None;
        Controls.Add(LoadingText);
        Controls.Add(CustomText);
        Controls.Add(StatusText);
        Controls.Add(HintLabel);
        Controls.Add(NegateCheck);
        Controls.Add(ItemBox);
        Controls.Add(KindBox);
        Controls.Add(TitleLabel);
        Font = new Font(ResourceStrings.GetString(11344), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        Margin = new Padding(4);
        Name = ResourceStrings.GetString(4994);
        Size = new Size(530, 150);
        ResumeLayout(false);
        PerformLayout();
    }

    private void HandlePressEnter(Control a)
    {
        a.KeyPress += OnKeyPressOnText;
    }

    private void OnKeyPressOnText(object a, KeyPressEventArgs b)
    {
        // Only a carriage return, the Enter key, commits.
        if ('\r' != b.KeyChar)
        {
          return;
        }

        if (Committed == null)
        {
          return;
        }

        Committed(this, EventArgs.Empty);
    }

    private void HandleTextChange(Control a)
    {
        a.TextChanged += OnTextChanged;
    }

    private void OnTextChanged(object a, EventArgs b)
    {
        if (Changed == null)
        {
          return;
        }

        Changed(this, EventArgs.Empty);
    }

    private void OnKindSelectedIndexChanged(object a, EventArgs b)
    {
      ShowSelectedKind();
    }

    private void OnItemSelectedIndexChanged(object a, EventArgs b)
    {
        // A new drop-down selection counts as an edit.
        if (Changed == null)
        {
          return;
        }

        Changed(this, EventArgs.Empty);
    }
}
