/*
 * Provides a wizard page where a check box turns on CSV output and a path selector holds the
 * output path. The Next button is enabled only while the box is unchecked or the path is
 * non-empty; both event handlers re-check this. Each time the page is shown, the path is refilled
 * from the item's resource name plus a resource suffix. When the page hides, the item's Format is
 * set from the choice.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

sealed class ProxySettingsPage : PageBase {
    private System.ComponentModel.IContainer components;
    private CheckBox chkOutputCsv;
    private TextLabel lblSaveAsOutputCsv;
    private HintLabel lblOutputCsvFilePath;
    private PathSelector txtOutputCsvFilePath;

    public ProxySettingsPage(object context): base(context)
    {
        InitializeComponent();
        LoadSettings();
        // Subscribing after InitializeComponent ensures the controls exist before handlers attach.
        SubscribeEvents();
    }

    protected override void LoadSettings()
    {
        BackEnabled = true;
        FinishEnabled = true;
        PageTitle = ResourceStrings.GetString(48561);
        PageDescription = ResourceStrings.GetString(47103);
    }

    protected override void SubscribeEvents()
    {
        chkOutputCsv.CheckedChanged += chkOutputCsv_CheckedChanged;
        txtOutputCsvFilePath.TextChanged += txtOutputCsvFilePath_TextChanged;
    }

    void UpdateState()
    {
        // Example: checked with an empty path gives false; unchecked gives true whatever the path
        // holds.
        bool canProceed = (!chkOutputCsv.Checked || !string.IsNullOrEmpty(txtOutputCsvFilePath.Text));
        SetNextEnabled(canProceed);
    }

    protected override void OnVisibleChanged( EventArgs e )
    {
        base.OnVisibleChanged( e );

        PackageItem item = Data as PackageItem;
        if(Visible)
        {
            TextResource resource = item.Resource as TextResource;
            // A TextResource contributes its BaseName and any other resource its FileName. Any
            // path typed before the page was last hidden is overwritten here.
            txtOutputCsvFilePath.Text = ((resource != null) ? resource.BaseName : item.Resource.FileName) + ResourceStrings.GetString(48149);
        } else 
        {
            // Null clears any earlier format when the box is unchecked.
            item.Format = chkOutputCsv.Checked ? new ConfigDocument(new NameValueEntry(txtOutputCsvFilePath.Text)) : null;
        }
    }

    void chkOutputCsv_CheckedChanged( object sender, System.EventArgs e )
    {
        // Both controls start disabled in InitializeComponent and follow the box from then on.
        lblSaveAsOutputCsv.Enabled = chkOutputCsv.Checked;
        txtOutputCsvFilePath.Enabled = chkOutputCsv.Checked;
        UpdateState();
    }

    private void txtOutputCsvFilePath_TextChanged(object sender, System.EventArgs e)
    {
        UpdateState();
    }

    protected override void Dispose( bool disposing )
    {
        try {

            if (disposing && components != null ) {
                components.Dispose();
            }

        } finally {
            base.Dispose( disposing );
        }
    }

    void InitializeComponent()
    {
        this.chkOutputCsv = new System.Windows.Forms.CheckBox();
        this.lblSaveAsOutputCsv = new TextLabel();
        this.lblOutputCsvFilePath = new HintLabel();
        this.txtOutputCsvFilePath = new PathSelector();
        this.SuspendLayout();
        this.chkOutputCsv.AutoSize = true;
        this.chkOutputCsv.Location = new System.Drawing.Point(25, 18);
        this.chkOutputCsv.Margin = new System.Windows.Forms.Padding(0);
        this.chkOutputCsv.Name = ResourceStrings.GetString(41358);
        this.chkOutputCsv.Size = new System.Drawing.Size(117, 20);
        this.chkOutputCsv.TabIndex = 54;
        this.chkOutputCsv.Text = ResourceStrings.GetString(45001);
        this.chkOutputCsv.BackColor = System.Drawing.Color.Transparent;
        this.chkOutputCsv.UseVisualStyleBackColor = true;
        this.lblSaveAsOutputCsv.AutoSize = true;
        this.lblSaveAsOutputCsv.Enabled = false;
        this.lblSaveAsOutputCsv.Location = new System.Drawing.Point(24, 58);
        this.lblSaveAsOutputCsv.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblSaveAsOutputCsv.Name = ResourceStrings.GetString(45050);
        this.lblSaveAsOutputCsv.Size = new System.Drawing.Size(90, 16);
        this.lblSaveAsOutputCsv.TabIndex = 74;
        this.lblSaveAsOutputCsv.Text = ResourceStrings.GetString(41573);
        this.lblOutputCsvFilePath.AutoSize = true;
        this.lblOutputCsvFilePath.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.lblOutputCsvFilePath.Location = new System.Drawing.Point(42, 117);
        this.lblOutputCsvFilePath.Name = ResourceStrings.GetString(41364);
        this.lblOutputCsvFilePath.Size = new System.Drawing.Size(411, 16);
        this.lblOutputCsvFilePath.TabIndex = 78;
        this.lblOutputCsvFilePath.Text = ResourceStrings.GetString(44942);
        this.txtOutputCsvFilePath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.txtOutputCsvFilePath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.txtOutputCsvFilePath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
        this.txtOutputCsvFilePath.Enabled = false;
        this.txtOutputCsvFilePath.Location = new System.Drawing.Point(45, 88);
        this.txtOutputCsvFilePath.Name = ResourceStrings.GetString(44856);
        this.txtOutputCsvFilePath.Size = new System.Drawing.Size(739, 22);
        this.txtOutputCsvFilePath.TabIndex = 79;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.txtOutputCsvFilePath);
        this.Controls.Add(this.lblOutputCsvFilePath);
        this.Controls.Add(this.lblSaveAsOutputCsv);
        this.Controls.Add(this.chkOutputCsv);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(45032), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(44803);
        this.Size = new System.Drawing.Size(800, 415);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
