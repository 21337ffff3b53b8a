using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class OptionsForm
    : StatusDialog
{
    private static readonly Size DefaultFormSize = new Size(740, 500);

    public OptionsForm(string caption)
        : base(DefaultFormSize, caption)
    {
        this.InitializeComponent();
        this.OnStart();
        this.OnStop();
        Shown += new System.EventHandler(this.OnFormShown);
    }

    private int RestoreMode
    {
        get
        {
            if (!this.va_RetainFBDR.Checked) return 3;
            if (this.va_Prefix1.Checked) return 0;
            if (this.va_Prefix2.Checked) return 1;
            if (this.va_Prefix3.Checked) return 2;
            return 3;
        }
        set
        {
            if (value == 0) this.va_Prefix1.Checked = true;
            if (value == 1) this.va_Prefix2.Checked = true;
            if (value == 2) this.va_Prefix3.Checked = true;
            this.va_RetainFBDR.Checked = value != 3;
        }
    }

    private void FetchStatus()
    {
        BackgroundRunner.RunAsync(new StatusFetchJob(base.Caption), new System.EventHandler(this.OnStatusFetched));
    }

    private void OnStatusFetched(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnStatusFetched(sender, e)));
            return;
        }
        var job = (StatusFetchJob)sender;
        if (job.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(job, this.cg_Status);
            return;
        }
        RestoreMode = job.Status;
    }

    private void UpdateStatus()
    {
        this.BindResult(new StatusUpdateJob(base.Caption, RestoreMode));
    }

    private void RemoveStatus()
    {
        this.BindResult(new StatusRemoveJob(base.Caption));
    }

    protected override void OnStart()
    {
        this.va_RetainFBDR.Text = "Enabled for: " + base.Caption;
    }

    protected override void OnStop()
    {
        this.cl_Help.Click += new System.EventHandler(this.Cl_HelpClick);
        this.va_RetainFBDR.CheckedChanged += new System.EventHandler(this.Li_retainFBDRCheckedChanged);
        this.va_Prefix1.CheckedChanged += new System.EventHandler(this.Va_Prefix1CheckedChanged);
        this.va_Prefix2.CheckedChanged += new System.EventHandler(this.Va_Prefix2CheckedChanged);
        this.va_Prefix3.CheckedChanged += new System.EventHandler(this.Va_Prefix3CheckedChanged);
        this.cb_Download.Click += new System.EventHandler(this.Cb_RepairClick);
        this.cb_Close.Click += new System.EventHandler(this.Cb_CloseClick);
    }

    protected override PictureBox LogoBox
    {
        get { return this.cl_Header; }
    }

    protected override Image[] ButtonImages
    {
        get { return ImageCatalog.ImageSet22; }
    }

    protected override PictureBox FooterLogo
    {
        get { return this.cl_Progress; }
    }

    protected override Size BaseMinimumSize
    {
        get { return DefaultFormSize; }
    }

    protected override ToolStripStatusLabel StatusLabel
    {
        get { return this.cg_Status; }
    }

    protected override System.Windows.Forms.Button DefaultButton
    {
        get { return this.cb_Download; }
    }

    protected override void OnInputChanged()
    {
        this.cb_Download.Enabled = !this.va_RetainFBDR.Checked || RestoreMode != 3;
    }

    protected override void SetBusy(bool busy)
    {
        this.cl_Progress.Visible = busy;
        this.va_RetainFBDR.Enabled = !busy;
        this.SetOptionsEnabled(!busy);
        if (busy)
        {
            this.cb_Download.Enabled = false;
            return;
        }
        this.OnInputChanged();
    }

    private void SetOptionsEnabled(bool enabled)
    {
        enabled &= this.va_RetainFBDR.Checked;
        this.cl_RetainTip.Enabled = enabled;
        this.va_Prefix1.Enabled = enabled;
        this.cl_FirstTime.Enabled = enabled;
        this.va_Prefix3.Enabled = enabled;
        this.cl_Prefix3.Enabled = enabled;
        this.va_Prefix2.Enabled = enabled;
        this.cl_Prefix2.Enabled = enabled;
    }

    private void OnFormShown(object sender, EventArgs e)
    {
        this.FetchStatus();
    }

    private void Cl_HelpClick(object sender, EventArgs e)
    {
        this.ShowHelpTopic(Endpoints.UserLinks.Preferences);
    }

    private void Li_retainFBDRCheckedChanged(object sender, EventArgs e)
    {
        this.SetOptionsEnabled(true);
        this.OnInputChanged();
    }

    private void Va_Prefix1CheckedChanged(object sender, EventArgs e)
    {
        this.OnInputChanged();
    }

    private void Va_Prefix2CheckedChanged(object sender, EventArgs e)
    {
        this.OnInputChanged();
    }

    private void Va_Prefix3CheckedChanged(object sender, EventArgs e)
    {
        this.OnInputChanged();
    }

    private void Cb_RepairClick(object sender, EventArgs e)
    {
        if (this.va_RetainFBDR.Checked)
        {
            this.UpdateStatus();
            return;
        }
        this.RemoveStatus();
    }

    private void Cb_CloseClick(object sender, EventArgs e)
    {
        this.CloseWithResult(System.Windows.Forms.DialogResult.Cancel);
    }

    private System.ComponentModel.IContainer components = null;
    protected override void Dispose(bool disposing)
    {
        if(disposing) if(components != null) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
        this.cl_Header = new System.Windows.Forms.PictureBox();
        this.cl_Summary = new TextLabel();
        this.cl_Title = new TextLabel();
        this.cb_Download = new ActionButton();
        this.cb_Close = new ActionButton();
        this.cl_Progress = new System.Windows.Forms.PictureBox();
        this.cf_Status = new StatusStrip();
        this.cg_Status = new System.Windows.Forms.ToolStripStatusLabel();
        this.cl_Help = new HelpLinkLabel();
        this.cl_Separator = new SeparatorLine();
        this.cl_FirstTime = new HintLabel();
        this.va_Prefix1 = new System.Windows.Forms.RadioButton();
        this.cl_Prefix2 = new HintLabel();
        this.va_Prefix2 = new System.Windows.Forms.RadioButton();
        this.cl_Prefix3 = new HintLabel();
        this.va_Prefix3 = new System.Windows.Forms.RadioButton();
        this.cl_RetainTip = new HintLabel();
        this.va_RetainFBDR = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.cl_Header)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cl_Progress)).BeginInit();
        this.cf_Status.SuspendLayout();
        this.SuspendLayout();
        // 
        // cl_Header
        // 
        this.cl_Header.Image = global::cylelin.ui.Properties.Resources.Picture027;
        this.cl_Header.Location = new System.Drawing.Point(16, 15);
        this.cl_Header.Margin = new System.Windows.Forms.Padding(4);
        this.cl_Header.Name = "cl_Header";
        this.cl_Header.Size = new System.Drawing.Size(48, 48);
        this.cl_Header.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.cl_Header.TabIndex = 0;
        this.cl_Header.TabStop = false;
        // 
        // cl_Summary
        // 
        this.cl_Summary.AutoSize = true;
        this.cl_Summary.Location = new System.Drawing.Point(79, 47);
        this.cl_Summary.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.cl_Summary.Name = "cl_Summary";
        this.cl_Summary.Size = new System.Drawing.Size(271, 16);
        this.cl_Summary.TabIndex = 4;
        this.cl_Summary.Text = "Restore files to earlier version at point in time.";
        // 
        // cl_Title
        // 
        this.cl_Title.AutoSize = true;
        this.cl_Title.Font = new System.Drawing.Font("Segoe UI", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.cl_Title.Location = new System.Drawing.Point(79, 15);
        this.cl_Title.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.cl_Title.Name = "cl_Title";
        this.cl_Title.Size = new System.Drawing.Size(224, 16);
        this.cl_Title.TabIndex = 14;
        this.cl_Title.Text = "Restore point in time";
        // 
        // cb_Download
        // 
        this.cb_Download.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cb_Download.Enabled = false;
        this.cb_Download.IconIndex = ((byte)(1));
        this.cb_Download.Location = new System.Drawing.Point(505, 399);
        this.cb_Download.Margin = new System.Windows.Forms.Padding(4);
        this.cb_Download.Name = "cb_Download";
        this.cb_Download.Size = new System.Drawing.Size(100, 36);
        this.cb_Download.TabIndex = 3;
        this.cb_Download.Text = "Restore";
        this.cb_Download.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.cb_Download.UseVisualStyleBackColor = true;
        // 
        // cb_Close
        // 
        this.cb_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cb_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cb_Close.IconIndex = ((byte)(2));
        this.cb_Close.Location = new System.Drawing.Point(613, 399);
        this.cb_Close.Margin = new System.Windows.Forms.Padding(4);
        this.cb_Close.Name = "cb_Close";
        this.cb_Close.Size = new System.Drawing.Size(100, 36);
        this.cb_Close.TabIndex = 4;
        this.cb_Close.Text = "Close";
        this.cb_Close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.cb_Close.UseVisualStyleBackColor = true;
        // 
        // cl_Progress
        // 
        this.cl_Progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cl_Progress.Location = new System.Drawing.Point(473, 405);
        this.cl_Progress.Name = "cl_Progress";
        this.cl_Progress.Size = new System.Drawing.Size(25, 25);
        this.cl_Progress.TabIndex = 38;
        this.cl_Progress.TabStop = false;
        this.cl_Progress.Visible = false;
        // 
        // cf_Status
        // 
        this.cf_Status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.cg_Status});
        this.cf_Status.Location = new System.Drawing.Point(0, 439);
        this.cf_Status.Name = "cf_Status";
        this.cf_Status.Size = new System.Drawing.Size(724, 22);
        this.cf_Status.TabIndex = 41;
        this.cf_Status.Text = "cf_Status";
        // 
        // cg_Status
        // 
        this.cg_Status.Name = "cg_Status";
        this.cg_Status.Size = new System.Drawing.Size(709, 17);
        this.cg_Status.Spring = true;
        this.cg_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // cl_Help
        // 
        this.cl_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cl_Help.AutoSize = true;
        this.cl_Help.Location = new System.Drawing.Point(640, 9);
        this.cl_Help.Name = "cl_Help";
        this.cl_Help.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.cl_Help.Size = new System.Drawing.Size(73, 16);
        this.cl_Help.TabIndex = 5;
        this.cl_Help.TabStop = true;
        this.cl_Help.Text = "Help";
        // 
        // cl_Separator
        // 
        this.cl_Separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.cl_Separator.Location = new System.Drawing.Point(16, 81);
        this.cl_Separator.Name = "cl_Separator";
        this.cl_Separator.Size = new System.Drawing.Size(697, 2);
        this.cl_Separator.TabIndex = 44;
        this.cl_Separator.TabStop = false;
        // 
        // cl_FirstTime
        // 
        this.cl_FirstTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.cl_FirstTime.BackColor = System.Drawing.SystemColors.Control;
        this.cl_FirstTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.cl_FirstTime.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.cl_FirstTime.Location = new System.Drawing.Point(33, 177);
        this.cl_FirstTime.Name = "cl_FirstTime";
        this.cl_FirstTime.Size = new System.Drawing.Size(680, 40);
        this.cl_FirstTime.TabIndex = 50;
        this.cl_FirstTime.TabStop = false;
        this.cl_FirstTime.Text = resources.GetString("cl_FirstTime.Text");
        // 
        // va_Prefix1
        // 
        this.va_Prefix1.AutoSize = true;
        this.va_Prefix1.Location = new System.Drawing.Point(16, 153);
        this.va_Prefix1.Name = "va_Prefix1";
        this.va_Prefix1.Size = new System.Drawing.Size(162, 20);
        this.va_Prefix1.TabIndex = 1;
        this.va_Prefix1.Text = "At the earliest time.";
        this.va_Prefix1.UseVisualStyleBackColor = true;
        // 
        // cl_Prefix2
        // 
        this.cl_Prefix2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.cl_Prefix2.BackColor = System.Drawing.SystemColors.Control;
        this.cl_Prefix2.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.cl_Prefix2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.cl_Prefix2.Location = new System.Drawing.Point(33, 257);
        this.cl_Prefix2.Name = "cl_Prefix2";
        this.cl_Prefix2.Size = new System.Drawing.Size(680, 40);
        this.cl_Prefix2.TabIndex = 52;
        this.cl_Prefix2.TabStop = false;
        this.cl_Prefix2.Text = "Restore files relative to the current time.";
        // 
        // va_Prefix2
        // 
        this.va_Prefix2.AutoSize = true;
        this.va_Prefix2.Location = new System.Drawing.Point(16, 233);
        this.va_Prefix2.Name = "va_Prefix2";
        this.va_Prefix2.Size = new System.Drawing.Size(164, 20);
        this.va_Prefix2.TabIndex = 51;
        this.va_Prefix2.Text = "At a relative time.";
        this.va_Prefix2.UseVisualStyleBackColor = true;
        // 
        // cl_Prefix3
        // 
        this.cl_Prefix3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.cl_Prefix3.BackColor = System.Drawing.SystemColors.Control;
        this.cl_Prefix3.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.cl_Prefix3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.cl_Prefix3.Location = new System.Drawing.Point(33, 337);
        this.cl_Prefix3.Name = "cl_Prefix3";
        this.cl_Prefix3.Size = new System.Drawing.Size(680, 40);
        this.cl_Prefix3.TabIndex = 54;
        this.cl_Prefix3.TabStop = false;
        this.cl_Prefix3.Text = "Items after this time are removed.";
        // 
        // va_Prefix3
        // 
        this.va_Prefix3.AutoSize = true;
        this.va_Prefix3.Location = new System.Drawing.Point(16, 313);
        this.va_Prefix3.Name = "va_Prefix3";
        this.va_Prefix3.Size = new System.Drawing.Size(99, 20);
        this.va_Prefix3.TabIndex = 53;
        this.va_Prefix3.Text = "At a point in time.";
        this.va_Prefix3.UseVisualStyleBackColor = true;
        // 
        // cl_RetainTip
        // 
        this.cl_RetainTip.AutoSize = true;
        this.cl_RetainTip.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.cl_RetainTip.Location = new System.Drawing.Point(30, 121);
        this.cl_RetainTip.Name = "cl_RetainTip";
        this.cl_RetainTip.Size = new System.Drawing.Size(502, 16);
        this.cl_RetainTip.TabIndex = 56;
        this.cl_RetainTip.Text = "v[1] > v[2] - (v[3]+v[4]). Clear this option to make room for items deleted after " +
"the restore point.";
        // 
        // va_RetainFBDR
        // 
        this.va_RetainFBDR.AutoSize = true;
        this.va_RetainFBDR.Location = new System.Drawing.Point(16, 97);
        this.va_RetainFBDR.Margin = new System.Windows.Forms.Padding(0);
        this.va_RetainFBDR.Name = "va_RetainFBDR";
        this.va_RetainFBDR.Size = new System.Drawing.Size(437, 20);
        this.va_RetainFBDR.TabIndex = 55;
        this.va_RetainFBDR.Text = "Retain deleted files such that recovery is not possible.";
        this.va_RetainFBDR.BackColor = System.Drawing.Color.Transparent;
        this.va_RetainFBDR.UseVisualStyleBackColor = true;
        // 
        // OptionsForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(724, 461);
        this.Controls.Add(this.cl_RetainTip);
        this.Controls.Add(this.va_RetainFBDR);
        this.Controls.Add(this.cl_Prefix3);
        this.Controls.Add(this.va_Prefix3);
        this.Controls.Add(this.cl_Prefix2);
        this.Controls.Add(this.va_Prefix2);
        this.Controls.Add(this.cl_FirstTime);
        this.Controls.Add(this.va_Prefix1);
        this.Controls.Add(this.cl_Separator);
        this.Controls.Add(this.cl_Help);
        this.Controls.Add(this.cf_Status);
        this.Controls.Add(this.cl_Progress);
        this.Controls.Add(this.cb_Download);
        this.Controls.Add(this.cb_Close);
        this.Controls.Add(this.cl_Title);
        this.Controls.Add(this.cl_Summary);
        this.Controls.Add(this.cl_Header);
        this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "F09_DirtyRead";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Restore point in time";
        ((System.ComponentModel.ISupportInitialize)(this.cl_Header)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cl_Progress)).EndInit();
        this.cf_Status.ResumeLayout(false);
        this.cf_Status.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private PictureBox cl_Header;
    private TextLabel cl_Summary;
    private TextLabel cl_Title;
    private ActionButton cb_Download;
    private ActionButton cb_Close;
    private PictureBox cl_Progress;
    private StatusStrip cf_Status;
    private ToolStripStatusLabel cg_Status;
    private HelpLinkLabel cl_Help;
    private SeparatorLine cl_Separator;
    private HintLabel cl_FirstTime;
    private System.Windows.Forms.RadioButton va_Prefix1;
    private HintLabel cl_Prefix2;
    private System.Windows.Forms.RadioButton va_Prefix2;
    private HintLabel cl_Prefix3;
    private System.Windows.Forms.RadioButton va_Prefix3;
    private HintLabel cl_RetainTip;
    private System.Windows.Forms.CheckBox va_RetainFBDR;
}
