/*
 * Edits a Throttle setting in a WinForms dialog: a checkbox turns it on, a selector picks a unit
 * kind, and a picker holds request and burst amounts. In remote mode, showing the dialog starts a
 * background fetch whose result fills the controls. Pressing OK while enabled then either applies
 * the throttle directly or first queries status and may save settings, chaining background tasks.
 * Each callback re-posts itself to the UI thread before touching controls. If the checkbox is
 * unchecked, or outside remote mode, OK just closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ProfileDialog : StatusDialog
{
    private static readonly System.Drawing.Size InitialSize = new System.Drawing.Size(670, 565);

    private bool remoteMode;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pbLogo;
    private TextLabel lblDescription;
    private TextLabel lblTitle;
    private ActionButton btnOk;
    private ActionButton btnCancel;
    private System.Windows.Forms.PictureBox pbBusy;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    private HelpLinkLabel lnkHelp;
    private SeparatorLine separator;
    private System.Windows.Forms.CheckBox chkEnabled;
    private HintLabel lblHint;
    private SelectorPanel unitSelector;
    private DurationPickerControl limitPicker;

    /// <summary>
    /// InitializeComponent must run first because OnStart and OnStop both use the controls it
    /// creates. The Shown handler is attached only in remote mode, so the fetch starts only after
    /// the dialog is visible.
    /// </summary>
    public ProfileDialog(string caption, bool remoteMode = true) : base(InitialSize, caption)
    {
        this.remoteMode = remoteMode;
        this.InitializeComponent();
        this.OnStart();
        this.OnStop();
        if (this.remoteMode)
        {
            Shown += new EventHandler(this.OnDialogShown);
        }
    }

    public Throttle Options
    {
        get
        {
            // Builds a fresh Throttle from the current control state on every read, so callers get
            // a snapshot.
            return new Throttle
            {
                IsEnabled = this.chkEnabled.Checked,
                UnitKind = this.unitSelector.SelectedKey,
                RequestLimit = this.limitPicker.FirstOptionAmount,
                BurstLimit = this.limitPicker.SecondOptionAmount
            };
        }
        set
        {
            this.chkEnabled.Checked = value.IsEnabled;
            this.unitSelector.SelectedKey = value.UnitKind;
            // The picker shares one Amount between both options and only flags which apply. For
            // example, (0,0) selects only the first option with Amount 0, which becomes 30. (10,5)
            // selects both options with Amount 10. (0,20) selects only the second option with
            // Amount 20.
            this.limitPicker.FirstOptionSelected = value.RequestLimit > 0 || value.RequestLimit == value.BurstLimit;
            this.limitPicker.SecondOptionSelected = value.BurstLimit > 0;
            this.limitPicker.Amount = Math.Max(value.RequestLimit, value.BurstLimit);
            if (this.limitPicker.Amount < 1)
            {
                this.limitPicker.Amount = 30;
            }
        }
    }

    protected override System.Windows.Forms.ToolStripStatusLabel StatusLabel
    {
        get { return this.statusLabel; }
    }

    protected override System.Windows.Forms.PictureBox LogoBox
    {
        get { return this.pbLogo; }
    }

    protected override System.Drawing.Image[] ButtonImages
    {
        get { return ResourceImages.ToolbarIcons; }
    }

    protected override System.Windows.Forms.PictureBox FooterLogo
    {
        get { return this.pbBusy; }
    }

    protected override System.Drawing.Size BaseMinimumSize
    {
        get { return InitialSize; }
    }

    protected override System.Windows.Forms.Button DefaultButton
    {
        get { return this.btnOk; }
    }

    private void LoadThrottle()
    {
        BackgroundRunner.RunAsync(new FetchThrottleTask(base.Caption), new EventHandler(this.OnThrottleLoaded));
    }

    private void OnThrottleLoaded(object sender, EventArgs e)
    {
        // Background tasks may complete on a worker thread, so this re-enters through BeginInvoke
        // before any control is touched.
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnThrottleLoaded(sender, e)));
            return;
        }
        FetchThrottleTask task = (FetchThrottleTask)sender;
        if (task.IsFailed)
        {
            // On failure the controls keep their designer defaults and only the status label
            // reports the error.
            ErrorReporter.ShowErrorWithStatus(task, this.statusLabel);
            return;
        }
        // When the fetched throttle is already enabled, AutoCheck is switched off, so clicking the
        // checkbox no longer toggles it.
        this.chkEnabled.AutoCheck = !task.Result.IsEnabled;
        Options = task.Result;
    }

    private void ApplyThrottle()
    {
        this.BindResult(new ApplyThrottleTask(base.Caption, Options));
    }

    private void CheckStatus()
    {
        BackgroundRunner.RunAsync(new StatusTask(base.Caption), new EventHandler(this.OnStatusLoaded));
    }

    private void OnStatusLoaded(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnStatusLoaded(sender, e)));
            return;
        }
        StatusTask task = (StatusTask)sender;
        if (task.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(task, this.statusLabel);
            return;
        }
        // A default status goes straight to applying the throttle. Otherwise settings are saved
        // first, and OnSettingsSaved applies afterwards, so applying is always the last step on
        // success.
        if (task.Status.IsDefault)
        {
            this.ApplyThrottle();
            return;
        }
        this.SaveSettings(task.Status.Enabled);
    }

    private void SaveSettings(bool enabled)
    {
        BackgroundRunner.RunAsync(new SettingsTask(base.Caption, new ProcessState(0, enabled)), new EventHandler(this.OnSettingsSaved));
    }

    private void OnSettingsSaved(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnSettingsSaved(sender, e)));
            return;
        }
        // Only IsFailed is needed here, so the base request type is enough.
        BaseRequest request = (BaseRequest)sender;
        if (request.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(request, this.statusLabel);
            return;
        }
        this.ApplyThrottle();
    }

    protected override void OnStart()
    {
        // In remote mode the checkbox cannot be toggled by clicking until a successful fetch
        // reports a disabled throttle.
        this.chkEnabled.AutoCheck = !this.remoteMode;
        this.chkEnabled.Text = ResourceStrings.GetString(20614) + base.Caption;
        // Runs before OnStop wires any handlers, so the initial enable cascade is computed here
        // directly.
        this.UpdateControls(true);
    }

    protected override void OnStop()
    {
        this.lnkHelp.Click += new EventHandler(this.lnkHelp_Click);
        this.chkEnabled.Click += new EventHandler(this.chkEnabled_Click);
        this.chkEnabled.CheckedChanged += new EventHandler(this.chkEnabled_CheckedChanged);
        this.unitSelector.SelectionChanged += new EventHandler(this.unitSelector_SelectionChanged);
        this.btnOk.Click += new EventHandler(this.btnOk_Click);
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
    }

    protected override void SetBusy(bool busy)
    {
        this.pbBusy.Visible = busy;
        this.chkEnabled.Enabled = !busy;
        // Passing !busy lets the cascade re-derive the selector and picker states once work ends,
        // instead of enabling them blindly.
        this.UpdateControls(!busy);
        this.btnOk.Enabled = !busy;
    }

    private void UpdateControls(bool enabled)
    {
        // The enable flag narrows at each level. For example, with the checkbox checked and
        // SelectedKey 0, the selector is enabled but the picker is not. A false argument disables
        // both whatever the checkbox says.
        enabled &= this.chkEnabled.Checked;
        this.unitSelector.Enabled = enabled;
        enabled &= this.unitSelector.SelectedKey != 0;
        this.limitPicker.Enabled = enabled;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.pbLogo = new System.Windows.Forms.PictureBox();
        this.lblDescription = new TextLabel();
        this.lblTitle = new TextLabel();
        this.btnOk = new ActionButton();
        this.btnCancel = new ActionButton();
        this.pbBusy = new System.Windows.Forms.PictureBox();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.lnkHelp = new HelpLinkLabel();
        this.separator = new SeparatorLine();
        this.chkEnabled = new System.Windows.Forms.CheckBox();
        this.lblHint = new HintLabel();
        this.unitSelector = new SelectorPanel();
        this.limitPicker = new DurationPickerControl();
        ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbBusy)).BeginInit();
        this.statusStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // pbLogo
        // 
        this.pbLogo.Image = global::cylelin.ui.Properties.Resources.Image1772;
        this.pbLogo.Location = new System.Drawing.Point(16, 15);
        this.pbLogo.Margin = new System.Windows.Forms.Padding(4);
        this.pbLogo.Name = ResourceStrings.GetString(23642);
        this.pbLogo.Size = new System.Drawing.Size(48, 48);
        this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.pbLogo.TabIndex = 0;
        this.pbLogo.TabStop = false;
        // 
        // lblDescription
        // 
        this.lblDescription.AutoSize = true;
        this.lblDescription.Location = new System.Drawing.Point(79, 47);
        this.lblDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblDescription.Name = ResourceStrings.GetString(17163);
        this.lblDescription.Size = new System.Drawing.Size(316, 16);
        this.lblDescription.TabIndex = 4;
        this.lblDescription.Text = ResourceStrings.GetString(14178);
        // 
        // lblTitle
        // 
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new System.Drawing.Font(ResourceStrings.GetString(14010), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.lblTitle.Location = new System.Drawing.Point(79, 15);
        this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblTitle.Name = ResourceStrings.GetString(23656);
        this.lblTitle.Size = new System.Drawing.Size(185, 16);
        this.lblTitle.TabIndex = 14;
        this.lblTitle.Text = ResourceStrings.GetString(17381);
        // 
        // btnOk
        // 
        this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOk.IconIndex = 1;
        this.btnOk.Location = new System.Drawing.Point(435, 449);
        this.btnOk.Margin = new System.Windows.Forms.Padding(4);
        this.btnOk.Name = ResourceStrings.GetString(23630);
        this.btnOk.Size = new System.Drawing.Size(100, 36);
        this.btnOk.TabIndex = 3;
        this.btnOk.Text = ResourceStrings.GetString(23670);
        this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnOk.UseVisualStyleBackColor = true;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.IconIndex = 2;
        this.btnCancel.Location = new System.Drawing.Point(543, 449);
        this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
        this.btnCancel.Name = ResourceStrings.GetString(13716);
        this.btnCancel.Size = new System.Drawing.Size(100, 36);
        this.btnCancel.TabIndex = 4;
        this.btnCancel.Text = ResourceStrings.GetString(20561);
        this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // pbBusy
        // 
        this.pbBusy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.pbBusy.Location = new System.Drawing.Point(403, 455);
        this.pbBusy.Name = ResourceStrings.GetString(22319);
        this.pbBusy.Size = new System.Drawing.Size(25, 25);
        this.pbBusy.TabIndex = 38;
        this.pbBusy.TabStop = false;
        this.pbBusy.Visible = false;
        // 
        // statusStrip
        // 
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.statusLabel});
        this.statusStrip.Location = new System.Drawing.Point(0, 489);
        this.statusStrip.Name = ResourceStrings.GetString(22346);
        this.statusStrip.Size = new System.Drawing.Size(654, 22);
        this.statusStrip.TabIndex = 41;
        this.statusStrip.Text = ResourceStrings.GetString(22346);
        // 
        // statusLabel
        // 
        this.statusLabel.Name = ResourceStrings.GetString(23872);
        this.statusLabel.Size = new System.Drawing.Size(639, 17);
        this.statusLabel.Spring = true;
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lnkHelp
        // 
        this.lnkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lnkHelp.AutoSize = true;
        this.lnkHelp.Location = new System.Drawing.Point(570, 9);
        this.lnkHelp.Name = ResourceStrings.GetString(20490);
        this.lnkHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.lnkHelp.Size = new System.Drawing.Size(73, 16);
        this.lnkHelp.TabIndex = 5;
        this.lnkHelp.TabStop = true;
        this.lnkHelp.Text = ResourceStrings.GetString(23667);
        // 
        // separator
        // 
        this.separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.separator.Location = new System.Drawing.Point(16, 81);
        this.separator.Name = ResourceStrings.GetString(23655);
        this.separator.Size = new System.Drawing.Size(627, 2);
        this.separator.TabIndex = 44;
        this.separator.TabStop = false;
        // 
        // chkEnabled
        // 
        this.chkEnabled.AutoSize = true;
        this.chkEnabled.Location = new System.Drawing.Point(16, 97);
        this.chkEnabled.Margin = new System.Windows.Forms.Padding(0);
        this.chkEnabled.Name = ResourceStrings.GetString(13708);
        this.chkEnabled.Size = new System.Drawing.Size(270, 20);
        this.chkEnabled.TabIndex = 57;
        this.chkEnabled.Text = ResourceStrings.GetString(13804);
        this.chkEnabled.BackColor = System.Drawing.Color.Transparent;
        this.chkEnabled.UseVisualStyleBackColor = true;
        // 
        // lblHint
        // 
        this.lblHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lblHint.BackColor = System.Drawing.SystemColors.Control;
        this.lblHint.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.lblHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.lblHint.Location = new System.Drawing.Point(32, 123);
        this.lblHint.Name = ResourceStrings.GetString(23703);
        this.lblHint.Size = new System.Drawing.Size(604, 35);
        this.lblHint.TabIndex = 58;
        this.lblHint.TabStop = false;
        this.lblHint.Text = ResourceStrings.GetString(23723);
        // 
        // unitSelector
        // 
        this.unitSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.unitSelector.Font = new System.Drawing.Font(ResourceStrings.GetString(14010), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.unitSelector.Location = new System.Drawing.Point(16, 170);
        this.unitSelector.Margin = new System.Windows.Forms.Padding(4);
        this.unitSelector.SelectedKey = 1;
        this.unitSelector.Name = ResourceStrings.GetString(14037);
        this.unitSelector.Size = new System.Drawing.Size(626, 120);
        this.unitSelector.TabIndex = 59;
        // 
        // limitPicker
        // 
        this.limitPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.limitPicker.FirstOptionAmount = 1;
        this.limitPicker.FirstOptionSelected = true;
        this.limitPicker.Font = new System.Drawing.Font(ResourceStrings.GetString(14010), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.limitPicker.Location = new System.Drawing.Point(16, 306);
        this.limitPicker.Margin = new System.Windows.Forms.Padding(4);
        this.limitPicker.Name = ResourceStrings.GetString(13899);
        this.limitPicker.Amount = 1;
        this.limitPicker.Size = new System.Drawing.Size(626, 134);
        this.limitPicker.TabIndex = 67;
        this.limitPicker.SecondOptionAmount = 0;
        this.limitPicker.SecondOptionSelected = false;
        // 
        // ProfileDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(654, 511);
        this.Controls.Add(this.limitPicker);
        this.Controls.Add(this.unitSelector);
        this.Controls.Add(this.lblHint);
        this.Controls.Add(this.chkEnabled);
        this.Controls.Add(this.separator);
        this.Controls.Add(this.lnkHelp);
        this.Controls.Add(this.statusStrip);
        this.Controls.Add(this.pbBusy);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.pbLogo);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(14010), 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(13857);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(17381);
        ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbBusy)).EndInit();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void OnDialogShown(object sender, EventArgs e)
    {
        this.LoadThrottle();
    }

    private void lnkHelp_Click(object sender, EventArgs e)
    {
        this.ShowHelpTopic(Endpoints.UserLinks.Billing.Payments);
    }

    private void chkEnabled_Click(object sender, EventArgs e)
    {
        // A click that cannot toggle the locked checkbox in remote mode turns the hint OrangeRed.
        // In every other case the hint color stays as it was.
        this.lblHint.ForeColor = (this.remoteMode && !this.chkEnabled.AutoCheck)
            ? System.Drawing.Color.OrangeRed
            : this.lblHint.ForeColor;
    }

    private void chkEnabled_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateControls(true);
    }

    private void unitSelector_SelectionChanged(object sender, EventArgs e)
    {
        this.UpdateControls(true);
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        // Nothing remote needs changing when the throttle is off or the dialog is local.
        if (!this.chkEnabled.Checked || !this.remoteMode)
        {
            base.CloseWithResult(DialogResult.OK);
            return;
        }
        // AutoCheck is true here only when the fetch reported a disabled throttle, so status is
        // checked before applying.
        if (this.chkEnabled.AutoCheck)
        {
            this.CheckStatus();
            return;
        }
        this.ApplyThrottle();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        base.CloseWithResult(DialogResult.Cancel);
    }
}
