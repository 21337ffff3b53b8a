// ItemEditDialog: adds or edits a storage class rule (CategorySetting): the bucket and key masks it applies to and the storage class given to uploads.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemEditDialog : MainForm6
{
    private static readonly Size MinimumFormSize = new Size(560, 330);

    private System.ComponentModel.IContainer components = null;
    private TextLabel titleLabel;
    private HintLabel descriptionLabel;
    private SeparatorLine separatorLine;
    private TextLabel bucketLabel;
    private AutoCompletePathSelector bucketBox;
    private TextLabel keyLabel;
    private AutoCompletePathSelector keyBox;
    private TextLabel classLabel;
    private ChoiceBox classBox;
    private CheckBox enabledBox;
    private ActionButton okButton;
    private ActionButton cancelButton;

    public ItemEditDialog(CategorySetting setting) : base(MinimumFormSize)
    {
        this.InitializeComponent();
        this.classBox.Items.AddRange(ChannelKindCatalog.Current.AllowedNames);
        this.bucketBox.PathBox = this.bucketBox;
        this.bucketBox.NameBox = this.keyBox;
        this.keyBox.PathBox = this.bucketBox;
        this.keyBox.NameBox = this.keyBox;
        if (setting == null)
        {
            this.Text = "New Storage Class Rule";
            this.titleLabel.Text = "New storage class rule";
            this.okButton.Text = "&Add";
            setting = new CategorySetting
            {
                Primary = new WildcardPattern { Pattern = "*" },
                Secondary = new WildcardPattern { Pattern = "*" }
            };
        }
        else
        {
            this.Text = "Edit Storage Class Rule";
            this.titleLabel.Text = "Edit storage class rule";
            this.okButton.Text = "&Save";
        }
        this.cj_ = setting;
        this.bucketBox.TextChanged += (sender, e) => this.UpdateButtons();
        this.keyBox.TextChanged += (sender, e) => this.UpdateButtons();
        this.classBox.SelectedIndexChanged += (sender, e) => this.UpdateButtons();
        this.okButton.Click += (sender, e) => this.CloseWithResult(DialogResult.OK);
        this.cancelButton.Click += (sender, e) => this.CloseWithResult(DialogResult.Cancel);
        this.UpdateButtons();
    }

    /// <summary>The rule as entered.</summary>
    public CategorySetting cj_
    {
        get
        {
            return new CategorySetting
            {
                Primary = new WildcardPattern { Pattern = this.bucketBox.Text.Trim() },
                Secondary = new WildcardPattern { Pattern = this.keyBox.Text.Trim() },
                Choice = ChannelKindCatalog.Current[this.classBox.Text],
                IsEnabled = this.enabledBox.Checked
            };
        }
        set
        {
            this.bucketBox.Text = value.Primary.Pattern;
            this.keyBox.Text = value.Secondary.Pattern;
            this.classBox.Text = ChannelKindCatalog.Current[value.Choice];
            this.enabledBox.Checked = value.IsEnabled;
        }
    }

    protected override Button DefaultButton
    {
        get { return this.okButton; }
    }

    private void UpdateButtons()
    {
        this.okButton.Enabled = this.bucketBox.Text.Trim().Length > 0 && this.keyBox.Text.Trim().Length > 0 && this.classBox.SelectedIndex >= 0;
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
        this.classLabel = new TextLabel();
        this.classBox = new ChoiceBox();
        this.enabledBox = new System.Windows.Forms.CheckBox();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.SuspendLayout();
        //
        // titleLabel
        //
        this.titleLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.titleLabel.Location = new System.Drawing.Point(12, 9);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Size = new System.Drawing.Size(520, 24);
        this.titleLabel.TabIndex = 0;
        //
        // descriptionLabel
        //
        this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.descriptionLabel.Location = new System.Drawing.Point(24, 36);
        this.descriptionLabel.Name = "descriptionLabel";
        this.descriptionLabel.Size = new System.Drawing.Size(508, 36);
        this.descriptionLabel.TabIndex = 1;
        this.descriptionLabel.Text = "Files uploaded to keys that match the masks get this storage class.";
        //
        // separatorLine
        //
        this.separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.separatorLine.Location = new System.Drawing.Point(12, 76);
        this.separatorLine.Name = "separatorLine";
        this.separatorLine.Size = new System.Drawing.Size(520, 2);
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
        this.bucketBox.Size = new System.Drawing.Size(392, 25);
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
        this.keyBox.Size = new System.Drawing.Size(392, 25);
        this.keyBox.TabIndex = 6;
        //
        // classLabel
        //
        this.classLabel.AutoSize = true;
        this.classLabel.Location = new System.Drawing.Point(12, 162);
        this.classLabel.Name = "classLabel";
        this.classLabel.TabIndex = 7;
        this.classLabel.Text = "Storage class:";
        //
        // classBox
        //
        this.classBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.classBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.classBox.Location = new System.Drawing.Point(140, 159);
        this.classBox.Name = "classBox";
        this.classBox.Size = new System.Drawing.Size(392, 25);
        this.classBox.TabIndex = 8;
        //
        // enabledBox
        //
        this.enabledBox.AutoSize = true;
        this.enabledBox.Location = new System.Drawing.Point(140, 200);
        this.enabledBox.Name = "enabledBox";
        this.enabledBox.TabIndex = 9;
        this.enabledBox.Text = "Rule is enabled";
        //
        // okButton
        //
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.IconIndex = 1;
        this.okButton.Location = new System.Drawing.Point(326, 246);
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
        this.cancelButton.Location = new System.Drawing.Point(432, 246);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(100, 30);
        this.cancelButton.TabIndex = 11;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        //
        // ItemEditDialog
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(544, 288);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.bucketLabel);
        this.Controls.Add(this.bucketBox);
        this.Controls.Add(this.keyLabel);
        this.Controls.Add(this.keyBox);
        this.Controls.Add(this.classLabel);
        this.Controls.Add(this.classBox);
        this.Controls.Add(this.enabledBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ItemEditDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
