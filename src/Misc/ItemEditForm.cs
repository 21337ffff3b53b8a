// ItemEditForm: adds or edits an object lock rule (SavedState) for uploads: bucket and key masks, retention mode, retention (until a date, or days/years) and legal hold.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemEditForm : MainForm6
{
    private static readonly Size MinimumFormSize = new Size(680, 600);

    private System.ComponentModel.IContainer components = null;
    private TextLabel titleLabel;
    private HintLabel descriptionLabel;
    private SeparatorLine separatorLine;
    private TextLabel bucketLabel;
    private AutoCompletePathSelector bucketBox;
    private TextLabel keyLabel;
    private AutoCompletePathSelector keyBox;
    private TitledGroupBox modeGroup;
    private SelectorPanel modeSelector;
    private RadioButton rbUntilDate;
    private ExpiryPicker datePicker;
    private RadioButton rbPeriod;
    private DurationPickerControl periodPicker;
    private CheckBox legalHoldBox;
    private CheckBox enabledBox;
    private ActionButton okButton;
    private ActionButton cancelButton;

    public ItemEditForm(SavedState state) : base(MinimumFormSize)
    {
        this.InitializeComponent();
        this.bucketBox.PathBox = this.bucketBox;
        this.bucketBox.NameBox = this.keyBox;
        this.keyBox.PathBox = this.bucketBox;
        this.keyBox.NameBox = this.keyBox;
        this.datePicker.MinimumDate = DateTime.Now.Date;
        if (state == null)
        {
            this.Text = "New Object Lock Rule";
            this.titleLabel.Text = "New object lock rule";
            this.okButton.Text = "&Add";
            state = new SavedState
            {
                Primary = new WildcardPattern { Pattern = "*" },
                Secondary = new WildcardPattern { Pattern = "*" },
                Code = 1,
                Retries = 30
            };
        }
        else
        {
            this.Text = "Edit Object Lock Rule";
            this.titleLabel.Text = "Edit object lock rule";
            this.okButton.Text = "&Save";
        }
        this.ci_ = state;
        this.bucketBox.TextChanged += (sender, e) => this.UpdateControls();
        this.keyBox.TextChanged += (sender, e) => this.UpdateControls();
        this.modeSelector.SelectionChanged += (sender, e) => this.UpdateControls();
        this.rbUntilDate.CheckedChanged += (sender, e) => this.UpdateControls();
        this.legalHoldBox.CheckedChanged += (sender, e) => this.UpdateControls();
        this.okButton.Click += (sender, e) => this.CloseWithResult(DialogResult.OK);
        this.cancelButton.Click += (sender, e) => this.CloseWithResult(DialogResult.Cancel);
        this.UpdateControls();
    }

    /// <summary>The rule as entered: Code is the mode (0 none), Expiry the retain-until date, or Retries days / Limit years of retention; Enabled is the legal hold.</summary>
    public SavedState ci_
    {
        get
        {
            int mode = this.modeSelector.SelectedKey;
            bool byDate = mode != 0 && this.rbUntilDate.Checked;
            bool byPeriod = mode != 0 && !this.rbUntilDate.Checked;
            return new SavedState
            {
                Primary = new WildcardPattern { Pattern = this.bucketBox.Text.Trim() },
                Secondary = new WildcardPattern { Pattern = this.keyBox.Text.Trim() },
                IsEnabled = this.enabledBox.Checked,
                Code = mode,
                Expiry = byDate ? this.datePicker.SelectedDate : DateTime.MinValue,
                Retries = byPeriod ? this.periodPicker.FirstOptionAmount : 0,
                Limit = byPeriod ? this.periodPicker.SecondOptionAmount : 0,
                Enabled = this.legalHoldBox.Checked
            };
        }
        set
        {
            this.bucketBox.Text = value.Primary.Pattern;
            this.keyBox.Text = value.Secondary.Pattern;
            this.enabledBox.Checked = value.IsEnabled;
            this.modeSelector.SelectedKey = value.Code;
            this.rbUntilDate.Checked = value.Expiry > DateTime.MinValue;
            this.rbPeriod.Checked = !this.rbUntilDate.Checked;
            if (this.rbUntilDate.Checked)
            {
                this.datePicker.SelectedDate = value.Expiry;
            }
            this.periodPicker.FirstOptionSelected = value.Retries > 0 || value.Limit <= 0;
            this.periodPicker.Amount = Math.Max(1, value.Retries > 0 ? value.Retries : value.Limit);
            this.legalHoldBox.Checked = value.Enabled;
        }
    }

    protected override Button DefaultButton
    {
        get { return this.okButton; }
    }

    private void UpdateControls()
    {
        bool retention = this.modeSelector.SelectedKey != 0;
        this.rbUntilDate.Enabled = retention;
        this.rbPeriod.Enabled = retention;
        this.datePicker.Enabled = retention && this.rbUntilDate.Checked;
        this.periodPicker.Enabled = retention && !this.rbUntilDate.Checked;
        this.okButton.Enabled = this.bucketBox.Text.Trim().Length > 0 && this.keyBox.Text.Trim().Length > 0 && (retention || this.legalHoldBox.Checked);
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
        this.titleLabel = new TextLabel();
        this.descriptionLabel = new HintLabel();
        this.separatorLine = new SeparatorLine();
        this.bucketLabel = new TextLabel();
        this.bucketBox = new AutoCompletePathSelector();
        this.keyLabel = new TextLabel();
        this.keyBox = new AutoCompletePathSelector();
        this.modeGroup = new TitledGroupBox();
        this.modeSelector = new SelectorPanel();
        this.rbUntilDate = new System.Windows.Forms.RadioButton();
        this.datePicker = new ExpiryPicker();
        this.rbPeriod = new System.Windows.Forms.RadioButton();
        this.periodPicker = new DurationPickerControl();
        this.legalHoldBox = new System.Windows.Forms.CheckBox();
        this.enabledBox = new System.Windows.Forms.CheckBox();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.modeGroup.SuspendLayout();
        this.SuspendLayout();
        //
        // titleLabel
        //
        this.titleLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.titleLabel.Location = new System.Drawing.Point(12, 9);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Size = new System.Drawing.Size(640, 24);
        this.titleLabel.TabIndex = 0;
        //
        // descriptionLabel
        //
        this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.descriptionLabel.Location = new System.Drawing.Point(24, 36);
        this.descriptionLabel.Name = "descriptionLabel";
        this.descriptionLabel.Size = new System.Drawing.Size(628, 36);
        this.descriptionLabel.TabIndex = 1;
        this.descriptionLabel.Text = "Files uploaded to keys that match the masks are locked as set here (the bucket must have object lock enabled).";
        //
        // separatorLine
        //
        this.separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.separatorLine.Location = new System.Drawing.Point(12, 76);
        this.separatorLine.Name = "separatorLine";
        this.separatorLine.Size = new System.Drawing.Size(640, 2);
        this.separatorLine.TabIndex = 2;
        //
        // bucketLabel
        //
        this.bucketLabel.AutoSize = true;
        this.bucketLabel.Location = new System.Drawing.Point(12, 92);
        this.bucketLabel.Name = "bucketLabel";
        this.bucketLabel.TabIndex = 3;
        this.bucketLabel.Text = "Bucket mask:";
        //
        // bucketBox
        //
        this.bucketBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.bucketBox.Location = new System.Drawing.Point(140, 89);
        this.bucketBox.Name = "bucketBox";
        this.bucketBox.Size = new System.Drawing.Size(512, 25);
        this.bucketBox.TabIndex = 4;
        //
        // keyLabel
        //
        this.keyLabel.AutoSize = true;
        this.keyLabel.Location = new System.Drawing.Point(12, 127);
        this.keyLabel.Name = "keyLabel";
        this.keyLabel.TabIndex = 5;
        this.keyLabel.Text = "Key mask:";
        //
        // keyBox
        //
        this.keyBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.keyBox.Location = new System.Drawing.Point(140, 124);
        this.keyBox.Name = "keyBox";
        this.keyBox.Size = new System.Drawing.Size(512, 25);
        this.keyBox.TabIndex = 6;
        //
        // modeGroup
        //
        this.modeGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.modeGroup.Controls.Add(this.modeSelector);
        this.modeGroup.Controls.Add(this.rbUntilDate);
        this.modeGroup.Controls.Add(this.datePicker);
        this.modeGroup.Controls.Add(this.rbPeriod);
        this.modeGroup.Controls.Add(this.periodPicker);
        this.modeGroup.Location = new System.Drawing.Point(12, 162);
        this.modeGroup.Name = "modeGroup";
        this.modeGroup.Size = new System.Drawing.Size(640, 330);
        this.modeGroup.TabIndex = 7;
        this.modeGroup.TabStop = false;
        this.modeGroup.Text = "Retention";
        //
        // modeSelector
        //
        this.modeSelector.Location = new System.Drawing.Point(8, 24);
        this.modeSelector.Name = "modeSelector";
        this.modeSelector.Size = new System.Drawing.Size(620, 120);
        this.modeSelector.TabIndex = 0;
        //
        // rbUntilDate
        //
        this.rbUntilDate.AutoSize = true;
        this.rbUntilDate.Location = new System.Drawing.Point(8, 156);
        this.rbUntilDate.Name = "rbUntilDate";
        this.rbUntilDate.TabIndex = 1;
        this.rbUntilDate.Text = "Retain until:";
        //
        // datePicker
        //
        this.datePicker.Location = new System.Drawing.Point(140, 154);
        this.datePicker.Name = "datePicker";
        this.datePicker.Size = new System.Drawing.Size(240, 25);
        this.datePicker.TabIndex = 2;
        //
        // rbPeriod
        //
        this.rbPeriod.AutoSize = true;
        this.rbPeriod.Checked = true;
        this.rbPeriod.Location = new System.Drawing.Point(8, 192);
        this.rbPeriod.Name = "rbPeriod";
        this.rbPeriod.TabIndex = 3;
        this.rbPeriod.TabStop = true;
        this.rbPeriod.Text = "Retain for a period after the upload:";
        //
        // periodPicker
        //
        this.periodPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.periodPicker.Location = new System.Drawing.Point(8, 218);
        this.periodPicker.Name = "periodPicker";
        this.periodPicker.Size = new System.Drawing.Size(620, 100);
        this.periodPicker.TabIndex = 4;
        //
        // legalHoldBox
        //
        this.legalHoldBox.AutoSize = true;
        this.legalHoldBox.Location = new System.Drawing.Point(12, 502);
        this.legalHoldBox.Name = "legalHoldBox";
        this.legalHoldBox.TabIndex = 8;
        this.legalHoldBox.Text = "Put a legal hold on uploaded files";
        //
        // enabledBox
        //
        this.enabledBox.AutoSize = true;
        this.enabledBox.Location = new System.Drawing.Point(12, 530);
        this.enabledBox.Name = "enabledBox";
        this.enabledBox.TabIndex = 9;
        this.enabledBox.Text = "Rule is enabled";
        //
        // okButton
        //
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(446, 524);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(100, 30);
        this.okButton.TabIndex = 10;
        this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        //
        // cancelButton
        //
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new System.Drawing.Point(552, 524);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(100, 30);
        this.cancelButton.TabIndex = 11;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        //
        // ItemEditForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(664, 566);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.bucketLabel);
        this.Controls.Add(this.bucketBox);
        this.Controls.Add(this.keyLabel);
        this.Controls.Add(this.keyBox);
        this.Controls.Add(this.modeGroup);
        this.Controls.Add(this.legalHoldBox);
        this.Controls.Add(this.enabledBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ItemEditForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.modeGroup.ResumeLayout(false);
        this.modeGroup.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
