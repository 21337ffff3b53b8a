/*
 * A dialog that loads details for its Caption once shown, hands them to a SettingsSelector (hd),
 * and enables OK only while the selection differs from the loaded condition. The constructor
 * builds the designer controls, then OnStart creates hd, then OnStop subscribes to hd's events.
 * The load callback may arrive off the UI thread and is re-posted through InvokeState. OK sends
 * either a reset or the chosen condition through BindResult. UpdateLayout sizes the form around
 * hd's DPI-scaled minimum size.
 */
#nullable disable

internal sealed class ProgressDialog : StatusDialog
{
    public ProgressDialog(string a)
        : base(InitialSize, a)
    {
        this.InitializeComponent();
        // OnStart must precede OnStop: OnStop subscribes to events on hd, which only OnStart
        // creates, so swapping them would dereference a null hd.
        this.OnStart();
        this.OnStop();
        // Loading waits for Shown, so the form exists on screen before the callback can marshal
        // back to it with BeginInvoke.
        Shown += new System.EventHandler(this.OnShown);
    }

    private void LoadDetails()
    {
        EventBindings.DispatchWithCallback(new DetailFetch(Caption), new System.EventHandler(this.OnDetailsLoaded));
    }

    private void OnDetailsLoaded(object sender, System.EventArgs e)
    {
        // Packs the callback arguments so the same call can be replayed later on the UI thread.
        InvokeState state = new InvokeState();
        state.Owner = this;
        state.Sender = sender;
        state.Args = e;
        // Off the UI thread, InvokeState.Invoke re-enters this method through BeginInvoke, where
        // InvokeRequired is false and the code below runs.
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new System.Action(state.Invoke));
            return;
        }
        DetailFetch fetch = state.Sender as DetailFetch;
        // On failure, only the status label reports it; hd and currentCondition keep their
        // previous values.
        if (fetch.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(fetch, this.statusLabel);
            return;
        }
        // Both receive the same object, so OnInputChanged leaves OK disabled until the user
        // changes hd.Owner.
        this.hd.Owner = fetch.Details;
        this.currentCondition = fetch.Details;
        this.OnInputChanged();
    }

    private void ApplyReset()
    {
        this.BindResult(new PlaylistShuffle(Caption));
    }

    private void ApplyCondition(ConditionBase a)
    {
        this.BindResult(new DetailPost(Caption, a));
    }

    protected override void OnStart()
    {
        System.Windows.Forms.Control.ControlCollection controls = this.Controls;
        ProgressDialog dialog = this;
        SettingsSelector selector = new SettingsSelector();
        selector.Location = new System.Drawing.Point(13, 97);
        selector.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        // The options panel's BucketRegion comes from StringStore, keyed by the current entry and
        // this dialog's Caption.
        selector.ItemList = new PanelBase[] { new StubPanel(), new InfoPanel(), new OptionsPanel() { BucketRegion = StringStore.Instance.GetOrAdd(EntryStore.Current, this.Caption) } };
        dialog.hd = selector;
        controls.Add(selector);
        this.logoPictureBox.Image = IconSets3.ListIconSet[0];
    }

    protected override void OnStop()
    {
        this.helpLinkLabel.Click += new System.EventHandler(this.OnHelpLinkClicked);
        this.HookKeyDown(this.hd);
        this.hd.Committed += new System.EventHandler(this.OnSelectorCommitted);
        this.hd.Changed += new System.EventHandler(this.OnSelectorChanged);
        this.hd.Applied += new System.EventHandler(this.OnSelectorApplied);
        this.okButton.Click += new System.EventHandler(this.OnOkClicked);
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
    }

    protected override void ApplyDpiScaling(int a)
    {
        base.ApplyDpiScaling(a);
        // DPI changes can arrive before OnStart has created hd, or before hd reports a minimum
        // size; both cases skip the relayout.
        if (this.hd == null) return;
        if (this.hd.MinimumSize.IsEmpty) return;
        this.UpdateLayout(false, a);
    }

    /// <summary>
    /// a resizes the form to its new minimum and b is the DPI. If scaling leaves values unchanged,
    /// a 400x200 minimum for hd gives a form minimum of 452 wide and 200+22+190=412 high, using the
    /// designer's 22-pixel status strip.
    /// </summary>
    private void UpdateLayout(bool a, int b)
    {
        System.Drawing.Size minimumSize = this.hd.MinimumSize;
        int num = DpiScaling.ScaleValue(minimumSize.Width, b);
        minimumSize = this.hd.MinimumSize;
        System.Drawing.Size size = new System.Drawing.Size(num, DpiScaling.ScaleValue(minimumSize.Height, b));
        this.MinimumSize = new System.Drawing.Size()
        {
            Width = size.Width + DpiScaling.ScaleValue(52, b),
            Height = size.Height + this.statusStrip.Height + DpiScaling.ScaleValue(190, b),
        };
        // Only OnSelectorApplied passes true; DPI changes keep whatever size the user has set.
        if (a) this.Size = this.MinimumSize;
        this.hd.Location = new System.Drawing.Point(DpiScaling.ScaleValue(13, b), DpiScaling.ScaleValue(97, b));
        SettingsSelector selector = this.hd;
        minimumSize = this.ClientSize;
        // hd fills the client width, less a 13-pixel margin on each side, and keeps its scaled
        // minimum height.
        int width = minimumSize.Width - DpiScaling.ScaleValue(26, b);
        System.Drawing.Size size1 = size;
        selector.Size = new System.Drawing.Size(width, size1.Height);
    }

    protected override System.Windows.Forms.ToolStripStatusLabel StatusLabel => this.statusLabel;

    protected override System.Windows.Forms.PictureBox LogoBox => this.logoPictureBox;

    protected override System.Drawing.Image[] ButtonImages => IconSets3.ListIconSet;

    protected override System.Windows.Forms.PictureBox FooterLogo => this.footerPictureBox;

    protected override System.Windows.Forms.Button DefaultButton => this.okButton;

    protected override void OnInputChanged()
    {
        // OK needs hd to allow editing and a selection that differs from the loaded condition,
        // with both compared as StorageEntry.
        this.okButton.Enabled = this.hd.CanEdit && (StorageEntry)this.currentCondition != (StorageEntry)this.hd.Owner;
    }

    protected override void SetBusy(bool a)
    {
        // While busy, the footer picture shows and hd is locked. When busy ends, OK is
        // re-evaluated rather than simply re-enabled.
        this.footerPictureBox.Visible = a;
        this.hd.Enabled = !a;
        if (!a) this.OnInputChanged();
        else this.DefaultButton.Enabled = false;
    }

    protected override void Dispose(bool a)
    {
        if (a)
        {
            if (this.components != null)
                this.components.Dispose();
        }
        base.Dispose(a);
    }

    private void InitializeComponent()
    {
        this.logoPictureBox = new System.Windows.Forms.PictureBox();
        this.descriptionLabel = new TextLabel();
        this.titleLabel = new TextLabel();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.footerPictureBox = new System.Windows.Forms.PictureBox();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.helpLinkLabel = new HelpLinkLabel();
        this.separatorLine = new SeparatorLine();
        ((System.ComponentModel.ISupportInitialize)this.logoPictureBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.footerPictureBox).BeginInit();
        this.statusStrip.SuspendLayout();
        this.SuspendLayout();
        this.logoPictureBox.Location = new System.Drawing.Point(16, 15);
        this.logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
        this.logoPictureBox.Name = ResourceStrings.GetString(15388);
        this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
        this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.logoPictureBox.TabIndex = 0;
        this.logoPictureBox.TabStop = false;
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.Location = new System.Drawing.Point(79, 47);
        this.descriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.descriptionLabel.Name = ResourceStrings.GetString(15362);
        this.descriptionLabel.Size = new System.Drawing.Size(309, 16);
        this.descriptionLabel.TabIndex = 4;
        this.descriptionLabel.Text = ResourceStrings.GetString(15152);
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(15272), 10.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)204);
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = ResourceStrings.GetString(15571);
        this.titleLabel.Size = new System.Drawing.Size(185, 16);
        this.titleLabel.TabIndex = 14;
        this.titleLabel.Text = ResourceStrings.GetString(15562);
        this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.okButton.Enabled = false;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(394, 333);
        this.okButton.Margin = new System.Windows.Forms.Padding(4);
        this.okButton.Name = ResourceStrings.GetString(13484);
        this.okButton.Size = new System.Drawing.Size(100, 36);
        this.okButton.TabIndex = 2;
        this.okButton.Text = ResourceStrings.GetString(13324);
        this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new System.Drawing.Point(502, 333);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
        this.cancelButton.Name = ResourceStrings.GetString(13734);
        this.cancelButton.Size = new System.Drawing.Size(100, 36);
        this.cancelButton.TabIndex = 3;
        this.cancelButton.Text = ResourceStrings.GetString(13795);
        this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        this.footerPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.footerPictureBox.Location = new System.Drawing.Point(362, 339);
        this.footerPictureBox.Name = ResourceStrings.GetString(15382);
        this.footerPictureBox.Size = new System.Drawing.Size(25, 25);
        this.footerPictureBox.TabIndex = 38;
        this.footerPictureBox.TabStop = false;
        this.footerPictureBox.Visible = false;
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.statusLabel });
        this.statusStrip.Location = new System.Drawing.Point(0, 373);
        this.statusStrip.Name = ResourceStrings.GetString(15111);
        this.statusStrip.Size = new System.Drawing.Size(613, 22);
        this.statusStrip.TabIndex = 41;
        this.statusStrip.Text = ResourceStrings.GetString(15111);
        this.statusLabel.Name = ResourceStrings.GetString(15329);
        this.statusLabel.Size = new System.Drawing.Size(598, 17);
        this.statusLabel.Spring = true;
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.helpLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.helpLinkLabel.AutoSize = true;
        this.helpLinkLabel.Location = new System.Drawing.Point(529, 9);
        this.helpLinkLabel.Name = ResourceStrings.GetString(15288);
        this.helpLinkLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.helpLinkLabel.Size = new System.Drawing.Size(73, 16);
        this.helpLinkLabel.TabIndex = 4;
        this.helpLinkLabel.TabStop = true;
        this.helpLinkLabel.Text = ResourceStrings.GetString(13720);
        this.separatorLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.separatorLine.Location = new System.Drawing.Point(16, 81);
        this.separatorLine.Name = ResourceStrings.GetString(15204);
        this.separatorLine.Size = new System.Drawing.Size(586, 2);
        this.separatorLine.TabIndex = 44;
        this.separatorLine.TabStop = false;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(613, 395);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.helpLinkLabel);
        this.Controls.Add(this.statusStrip);
        this.Controls.Add(this.footerPictureBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.logoPictureBox);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(15272), 9.75f);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(15299);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(15259);
        ((System.ComponentModel.ISupportInitialize)this.logoPictureBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.footerPictureBox).EndInit();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private static readonly System.Drawing.Size InitialSize = new System.Drawing.Size(600, 400);

    private ConditionBase currentCondition;

    private SettingsSelector hd;

    private System.Windows.Forms.PictureBox logoPictureBox;

    private TextLabel descriptionLabel;

    private TextLabel titleLabel;

    private ActionButton okButton;

    private ActionButton cancelButton;

    private System.Windows.Forms.PictureBox footerPictureBox;

    private System.Windows.Forms.StatusStrip statusStrip;

    private System.Windows.Forms.ToolStripStatusLabel statusLabel;

    private HelpLinkLabel helpLinkLabel;

    private SeparatorLine separatorLine;

    private void OnShown(object a, System.EventArgs b)
    {
        this.LoadDetails();
    }

    private void OnHelpLinkClicked(object a, System.EventArgs b)
    {
        this.ShowHelpTopic(Endpoints.MailLinks.Inbox);
    }

    private void OnSelectorCommitted(object a, System.EventArgs b)
    {
        // A commit from hd acts like pressing OK.
        this.DefaultButton.PerformClick();
    }

    private void OnSelectorChanged(object a, System.EventArgs b)
    {
        this.OnInputChanged();
    }

    private void OnSelectorApplied(object a, System.EventArgs b)
    {
        this.UpdateLayout(true, ControlDpi.Of(this));
    }

    private void OnOkClicked(object a, System.EventArgs b)
    {
        // A KindIndex of 3 sends a reset instead of posting the selected condition.
        if (3 == this.hd.Owner.KindIndex)
            this.ApplyReset();
        else
            this.ApplyCondition(this.hd.Owner);
    }

    private void OnCancelClicked(object a, System.EventArgs b)
    {
        this.CloseWithResult(System.Windows.Forms.DialogResult.Cancel);
    }

    /// <summary>
    /// Carries one callback's owner, sender and args across the BeginInvoke hop back to the UI
    /// thread.
    /// </summary>
    private sealed class InvokeState
    {
        public ProgressDialog Owner;

        public object Sender;

        public System.EventArgs Args;

        public InvokeState()
        {
        }

        internal void Invoke()
        {
            Owner.OnDetailsLoaded(Sender, Args);
        }
    }

    private System.ComponentModel.IContainer components;
}
