/*
 * Loads four feature flags for the caption the dialog was built with, lets the user edit them
 * behind a master check box, and saves or removes them on Save. Once the form is shown, a fetch
 * job runs and its callback fills the boxes through FeatureSettings on the UI thread. The master
 * box chkEnc decides both whether flags exist and whether the option boxes are enabled.
 * DialogLauncher separately opens a paged form over one shared PackageItem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SettingsDialog3 : StatusDialog
{
    private static readonly Size InitialSize = new Size(666, 706);

    private IContainer components = null;
    private PictureBox picSmall;
    private TextLabel lblHeading;
    private TextLabel lblName;
    private CheckBox chkEnc;
    private ActionButton btnOK;
    private ActionButton btnCancel;
    private PictureBox picWorking;
    private StatusStrip statStrip;
    private ToolStripStatusLabel statName;
    private HelpLinkLabel lnkHelp;
    private SeparatorLine lblHorizLine;
    private HintLabel txtDescription;
    private HintLabel lblUrl;
    private CheckBox chkView;
    private HintLabel txtNote2;
    private CheckBox chkDownload;
    private HintLabel txtNote3;
    private CheckBox chkOverview;
    private HintLabel txtNote1;
    private CheckBox chkTimeout;

    /// <summary>
    /// An unchecked master box reads as null. The pairing does not follow screen order: chkOverview
    /// feeds IsTertiary and chkDownload feeds IsSecondary.
    /// </summary>
    private FeatureFlags FeatureSettings
    {
        get
        {
            bool cund = chkEnc.Checked;
            return !cund ? null : new FeatureFlags
            {
                IsPrimary = chkView.Checked,
                IsTertiary = chkOverview.Checked,
                IsSecondary = chkDownload.Checked,
                IsDefault = chkTimeout.Checked
            };
        }
        // A null value only unchecks chkEnc and leaves the four boxes as they were. A change to
        // chkEnc raises CheckedChanged, which re-applies the enabled state.
        set
        {
            chkEnc.Checked = value != null;

            if (value != null)
            {
                chkView.Checked = value.IsPrimary;
                chkOverview.Checked = value.IsTertiary;
                chkDownload.Checked = value.IsSecondary;
                chkTimeout.Checked = value.IsDefault;
            }
        }
    }

    /// <summary>
    /// OnStop wires the handlers before OnStart overwrites chkEnc's text with the caption. Loading
    /// waits for Shown, when the window handle that BeginInvoke needs exists.
    /// </summary>
    public SettingsDialog3(string caption) : base(InitialSize, caption)
    {
        this.InitializeComponent();
        base.Shown += this.OnDialogShown;
        this.OnStop();
        this.OnStart();
    }

    private void LoadSettings()
    {
        this.EventBindings.DispatchWithCallback(new FeatureFetchJob(base.Caption), this.OnSettingsLoaded);
    }

    /// <summary>
    /// The callback may arrive off the UI thread, so BeginInvoke re-enters this method there before
    /// any control is touched. On failure the error goes to the status label and the boxes keep
    /// their designer defaults.
    /// </summary>
    private void OnSettingsLoaded(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            this.BeginInvoke(new Action(
                () => {
                    this.OnSettingsLoaded(a, b);
                }
            ));
            return;
        }

        FeatureFetchJob k = (FeatureFetchJob) a;
        bool cund = k.IsFailed;
        if (cund)
            ErrorReporter.ShowErrorWithStatus(k, this.statName);
        else
            FeatureSettings = k.Features;
    }

    private void SaveSettings()
    {
        this.BindResult(new FeatureUpdateJob(base.Caption, FeatureSettings));
    }

    private void RemoveSettings()
    {
        this.BindResult(new FeatureRemoveJob(base.Caption));
    }

    protected override void OnStart()
    {
        this.chkEnc.Text = "" + base.Caption;
    }

    protected override void OnStop()
    {
        this.lnkHelp.Click += this.OnHelpClick;
        this.btnOK.Click += this.OnSaveClick;
        this.chkEnc.CheckedChanged += this.OnEncryptCheckedChanged;
        this.btnCancel.Click += this.OnCancelClick;
    }

    protected override PictureBox LogoBox { get { return this.picSmall; } }
    protected override Image[] ButtonImages { get { return ImageCatalog.ImageSet25; } }
    protected override PictureBox FooterLogo { get { return this.picWorking; } }
    protected override Size BaseMinimumSize { get { return InitialSize; } }
    protected override ToolStripStatusLabel StatusLabel { get { return this.statName; } }
    protected override Button DefaultButton { get { return this.btnOK; } }

    /// <summary>
    /// When busy, the spinner shows and the master box, Save and all options are disabled. When
    /// idle, options return only if chkEnc is checked.
    /// </summary>
    protected override void SetBusy(bool a)
    {
        this.picWorking.Visible = a;
        this.UpdateOptionsEnabled(!a);
        this.chkEnc.Enabled = !a;
        this.btnOK.Enabled = !a;
    }

    /// <summary>
    /// Folding in chkEnc turns a caller's true into false when the master box is off. For example,
    /// when idle with chkEnc unchecked, all four boxes and five hint labels are disabled.
    /// </summary>
    private void UpdateOptionsEnabled(bool a)
    {
        a &= this.chkEnc.Checked;
        this.chkView.Enabled = a;
        this.chkTimeout.Enabled = a;
        this.chkOverview.Enabled = a;
        this.chkDownload.Enabled = a;
        this.txtNote2.Enabled = a;
        this.lblUrl.Enabled = a;
        this.txtNote3.Enabled = a;
        this.txtNote1.Enabled = a;
        this.txtDescription.Enabled = a;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void OnDialogShown(object a, EventArgs b)
    {
        this.LoadSettings();
    }

    /// <summary>
    /// The four option boxes start checked and Save starts disabled. The chkEnc text set here is
    /// replaced by OnStart.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog3));
        this.picSmall = new System.Windows.Forms.PictureBox();
        this.lblHeading = new TextLabel();
        this.lblName = new TextLabel();
        this.chkEnc = new System.Windows.Forms.CheckBox();
        this.btnOK = new ActionButton();
        this.btnCancel = new ActionButton();
        this.picWorking = new System.Windows.Forms.PictureBox();
        this.statStrip = new System.Windows.Forms.StatusStrip();
        this.statName = new System.Windows.Forms.ToolStripStatusLabel();
        this.lnkHelp = new HelpLinkLabel();
        this.lblHorizLine = new SeparatorLine();
        this.txtDescription = new HintLabel();
        this.lblUrl = new HintLabel();
        this.chkView = new System.Windows.Forms.CheckBox();
        this.txtNote2 = new HintLabel();
        this.chkDownload = new System.Windows.Forms.CheckBox();
        this.txtNote3 = new HintLabel();
        this.chkOverview = new System.Windows.Forms.CheckBox();
        this.txtNote1 = new HintLabel();
        this.chkTimeout = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.picSmall)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.picWorking)).BeginInit();
        this.statStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // picSmall
        // 
        this.picSmall.Image = global::cylelin.ui.Properties.Resources.Image1643;
        this.picSmall.Location = new System.Drawing.Point(16, 15);
        this.picSmall.Margin = new System.Windows.Forms.Padding(4);
        this.picSmall.Name = "picSmall";
        this.picSmall.Size = new System.Drawing.Size(48, 48);
        this.picSmall.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.picSmall.TabIndex = 0;
        this.picSmall.TabStop = false;
        // 
        // lblHeading
        // 
        this.lblHeading.AutoSize = true;
        this.lblHeading.Location = new System.Drawing.Point(79, 47);
        this.lblHeading.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblHeading.Name = "lblHeading";
        this.lblHeading.Size = new System.Drawing.Size(332, 16);
        this.lblHeading.TabIndex = 4;
        this.lblHeading.Text = "Save the current Folder (or Bucket) as an access link";
        // 
        // lblName
        // 
        this.lblName.AutoSize = true;
        this.lblName.Font = new System.Drawing.Font("Segoe UI", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.lblName.Location = new System.Drawing.Point(79, 15);
        this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblName.Name = "lblName";
        this.lblName.Size = new System.Drawing.Size(244, 16);
        this.lblName.TabIndex = 14;
        this.lblName.Text = "Create Browser Access Link";
        // 
        // chkEnc
        // 
        this.chkEnc.AutoSize = true;
        this.chkEnc.Location = new System.Drawing.Point(16, 97);
        this.chkEnc.Margin = new System.Windows.Forms.Padding(0);
        this.chkEnc.Name = "chkEnc";
        this.chkEnc.Size = new System.Drawing.Size(513, 20);
        this.chkEnc.TabIndex = 0;
        this.chkEnc.Text = "Encrypt the link with this passphrase:";
        this.chkEnc.BackColor = System.Drawing.Color.Transparent;
        this.chkEnc.UseVisualStyleBackColor = true;
        // 
        // btnOK
        // 
        this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOK.Enabled = false;
        this.btnOK.IconIndex = 1;
        this.btnOK.Location = new System.Drawing.Point(431, 605);
        this.btnOK.Margin = new System.Windows.Forms.Padding(4);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(100, 36);
        this.btnOK.TabIndex = 3;
        this.btnOK.Text = "Save";
        this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnOK.UseVisualStyleBackColor = true;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.IconIndex = 2;
        this.btnCancel.Location = new System.Drawing.Point(539, 605);
        this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(100, 36);
        this.btnCancel.TabIndex = 4;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // picWorking
        // 
        this.picWorking.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.picWorking.Location = new System.Drawing.Point(399, 611);
        this.picWorking.Name = "picWorking";
        this.picWorking.Size = new System.Drawing.Size(25, 25);
        this.picWorking.TabIndex = 38;
        this.picWorking.TabStop = false;
        this.picWorking.Visible = false;
        // 
        // statStrip
        // 
        this.statStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statName});
        this.statStrip.Location = new System.Drawing.Point(0, 645);
        this.statStrip.Name = "statStrip";
        this.statStrip.Size = new System.Drawing.Size(650, 22);
        this.statStrip.TabIndex = 41;
        this.statStrip.Text = "statStrip";
        // 
        // statName
        // 
        this.statName.Name = "statName";
        this.statName.Size = new System.Drawing.Size(635, 17);
        this.statName.Spring = true;
        this.statName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // statProgress
        // 
        this.lnkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lnkHelp.AutoSize = true;
        this.lnkHelp.Location = new System.Drawing.Point(566, 9);
        this.lnkHelp.Name = "statProgress";
        this.lnkHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.lnkHelp.Size = new System.Drawing.Size(73, 16);
        this.lnkHelp.TabIndex = 5;
        this.lnkHelp.TabStop = true;
        this.lnkHelp.Text = "Connecting";
        // 
        // lblHorizLine
        // 
        this.lblHorizLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lblHorizLine.Location = new System.Drawing.Point(16, 81);
        this.lblHorizLine.Name = "lblHorizLine";
        this.lblHorizLine.Size = new System.Drawing.Size(623, 2);
        this.lblHorizLine.TabIndex = 44;
        this.lblHorizLine.TabStop = false;
        // 
        // txtDescription
        // 
        this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.txtDescription.BackColor = System.Drawing.SystemColors.Control;
        this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.txtDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.txtDescription.Location = new System.Drawing.Point(33, 179);
        this.txtDescription.Name = "txtDescription";
        this.txtDescription.Size = new System.Drawing.Size(606, 93);
        this.txtDescription.TabIndex = 50;
        this.txtDescription.TabStop = false;
        this.txtDescription.Text = resources.GetString("txtDescription.Text");
        // 
        // lblUrl
        // 
        this.lblUrl.AutoSize = true;
        this.lblUrl.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.lblUrl.Location = new System.Drawing.Point(30, 121);
        this.lblUrl.Name = "lblUrl";
        this.lblUrl.Size = new System.Drawing.Size(520, 16);
        this.lblUrl.TabIndex = 18;
        this.lblUrl.Text = "https://...";
        // 
        // chkView
        // 
        this.chkView.AutoSize = true;
        this.chkView.Checked = true;
        this.chkView.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkView.Location = new System.Drawing.Point(16, 155);
        this.chkView.Margin = new System.Windows.Forms.Padding(0);
        this.chkView.Name = "chkView";
        this.chkView.Size = new System.Drawing.Size(128, 20);
        this.chkView.TabIndex = 1;
        this.chkView.Text = "View/Read-only";
        this.chkView.BackColor = System.Drawing.Color.Transparent;
        this.chkView.UseVisualStyleBackColor = true;
        // 
        // txtNote2
        // 
        this.txtNote2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.txtNote2.BackColor = System.Drawing.SystemColors.Control;
        this.txtNote2.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.txtNote2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.txtNote2.Location = new System.Drawing.Point(33, 312);
        this.txtNote2.Name = "txtNote2";
        this.txtNote2.Size = new System.Drawing.Size(606, 50);
        this.txtNote2.TabIndex = 52;
        this.txtNote2.TabStop = false;
        this.txtNote2.Text = resources.GetString("txtNote2.Text");
        // 
        // chkDownload
        // 
        this.chkDownload.AutoSize = true;
        this.chkDownload.Checked = true;
        this.chkDownload.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkDownload.Location = new System.Drawing.Point(16, 288);
        this.chkDownload.Margin = new System.Windows.Forms.Padding(0);
        this.chkDownload.Name = "chkDownload";
        this.chkDownload.Size = new System.Drawing.Size(139, 20);
        this.chkDownload.TabIndex = 51;
        this.chkDownload.Text = "Download/Copy";
        this.chkDownload.BackColor = System.Drawing.Color.Transparent;
        this.chkDownload.UseVisualStyleBackColor = true;
        // 
        // txtNote3
        // 
        this.txtNote3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.txtNote3.BackColor = System.Drawing.SystemColors.Control;
        this.txtNote3.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.txtNote3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.txtNote3.Location = new System.Drawing.Point(33, 402);
        this.txtNote3.Name = "txtNote3";
        this.txtNote3.Size = new System.Drawing.Size(606, 64);
        this.txtNote3.TabIndex = 54;
        this.txtNote3.TabStop = false;
        this.txtNote3.Text = resources.GetString("txtNote3.Text");
        // 
        // chkOverview
        // 
        this.chkOverview.AutoSize = true;
        this.chkOverview.Checked = true;
        this.chkOverview.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkOverview.Location = new System.Drawing.Point(16, 378);
        this.chkOverview.Margin = new System.Windows.Forms.Padding(0);
        this.chkOverview.Name = "chkOverview";
        this.chkOverview.Size = new System.Drawing.Size(139, 20);
        this.chkOverview.TabIndex = 53;
        this.chkOverview.Text = "Overview";
        this.chkOverview.BackColor = System.Drawing.Color.Transparent;
        this.chkOverview.UseVisualStyleBackColor = true;
        // 
        // txtNote1
        // 
        this.txtNote1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.txtNote1.BackColor = System.Drawing.SystemColors.Control;
        this.txtNote1.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.txtNote1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.txtNote1.Location = new System.Drawing.Point(33, 506);
        this.txtNote1.Name = "txtNote1";
        this.txtNote1.Size = new System.Drawing.Size(606, 79);
        this.txtNote1.TabIndex = 56;
        this.txtNote1.TabStop = false;
        this.txtNote1.Text = resources.GetString("txtNote1.Text");
        // 
        // chkTimeout
        // 
        this.chkTimeout.AutoSize = true;
        this.chkTimeout.Checked = true;
        this.chkTimeout.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkTimeout.Location = new System.Drawing.Point(16, 482);
        this.chkTimeout.Margin = new System.Windows.Forms.Padding(0);
        this.chkTimeout.Name = "chkTimeout";
        this.chkTimeout.Size = new System.Drawing.Size(161, 20);
        this.chkTimeout.TabIndex = 55;
        this.chkTimeout.Text = "Browser/App Timeout";
        this.chkTimeout.BackColor = System.Drawing.Color.Transparent;
        this.chkTimeout.UseVisualStyleBackColor = true;
        // 
        // BrowserDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(650, 667);
        this.Controls.Add(this.txtNote1);
        this.Controls.Add(this.chkTimeout);
        this.Controls.Add(this.txtNote3);
        this.Controls.Add(this.chkOverview);
        this.Controls.Add(this.txtNote2);
        this.Controls.Add(this.chkDownload);
        this.Controls.Add(this.txtDescription);
        this.Controls.Add(this.chkView);
        this.Controls.Add(this.lblHorizLine);
        this.Controls.Add(this.lnkHelp);
        this.Controls.Add(this.statStrip);
        this.Controls.Add(this.picWorking);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.lblUrl);
        this.Controls.Add(this.chkEnc);
        this.Controls.Add(this.lblName);
        this.Controls.Add(this.lblHeading);
        this.Controls.Add(this.picSmall);
        this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "BrowserDialog";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Create Browser Access Link";
        ((System.ComponentModel.ISupportInitialize)(this.picSmall)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.picWorking)).EndInit();
        this.statStrip.ResumeLayout(false);
        this.statStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void OnHelpClick(object a, EventArgs b)
    {
        this.ShowHelpTopic(Endpoints.UserLinks.ChangePassword);
    }

    private void OnEncryptCheckedChanged(object a, EventArgs b)
    {
        this.UpdateOptionsEnabled(true);
    }

    /// <summary>
    /// With the master box checked, the current flags go out in an update job; otherwise a remove
    /// job is sent for the caption.
    /// </summary>
    private void OnSaveClick(object a, EventArgs b)
    {
        if (this.chkEnc.Checked)
            this.SaveSettings();
        else
            this.RemoveSettings();
    }

    private void OnCancelClick(object a, EventArgs b)
    {
        this.CloseWithResult(DialogResult.Cancel);
    }
}

public static class DialogLauncher
{
    /// <summary>
    /// All four pages receive the same PackageItem instance. The form is shown modally and its
    /// result is returned.
    /// </summary>
    public static DialogResult ShowSettingsDialog()
    {
        PagedSettingsForm form = null;
        PackageItem item = new PackageItem();

        PageBase[] pages = new PageBase[] {
            new EndpointSourcePanel(item), new ProxySettingsPage(item), new DurationSettingsPage(item), new DetailsForm(item)
        };
        form = new PagedSettingsForm()
        {
            HelpTopic = Endpoints.OAuthLinks.Sessions.Expired,
            HeaderImages = ImageSetCatalog.ImageSetTwo,
            Text = "Create Access Links",
            Pages = pages
        };
        return form.ShowDialog();
    }
}
