// BaseForm: the advanced settings of an account (opened from the account editor): endpoints, extra buckets, certificate check.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class BaseForm : MainForm6
{
    private static readonly Size FormMinimumSize = new Size(520, 420);
    private IContainer components;
    private TextLabel titleLabel;
    private HelpLinkLabel helpLinkLabel;
    private SeparatorLine separatorLine;
    private CheckBox dualStackCheckBox;
    private CheckBox accelerateCheckBox;
    private TextLabel bucketsLabel;
    private TextBox bucketsTextBox;
    private HintLabel bucketsHintLabel;
    private TextLabel certificateLabel;
    private ChoiceBox certificateComboBox;
    private ActionButton okButton;
    private ActionButton cancelButton;
    private NameValueEntry[] children = new NameValueEntry[0];
    private RequestSettings metadata = new RequestSettings();

    /// <summary>The help topic of the dialog.</summary>
    public string Description
    {
        get { return helpLinkLabel.HelpTopic; }
        set { helpLinkLabel.HelpTopic = value ?? string.Empty; }
    }

    /// <summary>Use the dual-stack endpoints.</summary>
    public bool IsOptional { get; set; }

    public bool IsRepeatable { get; set; }

    public bool IsSortable { get; set; }

    /// <summary>Use the accelerated endpoint for uploads and downloads.</summary>
    public bool IsVisible { get; set; }

    /// <summary>Buckets added to the account by name.</summary>
    public NameValueEntry[] Children
    {
        get { return children; }
        set { children = value ?? new NameValueEntry[0]; }
    }

    /// <summary>Certificate and proxy settings of the account.</summary>
    public RequestSettings Metadata
    {
        get { return metadata; }
        set { metadata = value ?? new RequestSettings(); }
    }

    public BaseForm() : base(FormMinimumSize)
    {
        InitializeComponent();
        Shown += OnShown;
        okButton.Click += OnOkClick;
        cancelButton.Click += OnCancelClick;
    }

    protected override Size BaseMinimumSize => FormMinimumSize;

    protected override Button DefaultButton => okButton;

    private void OnShown(object sender, EventArgs e)
    {
        dualStackCheckBox.Checked = IsOptional;
        accelerateCheckBox.Checked = IsVisible;
        bucketsTextBox.Lines = children.Select(child => child.FullText).ToArray();
        certificateComboBox.SelectedIndex = Math.Max(0, Math.Min(2, metadata.RetryCount));
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        IsOptional = dualStackCheckBox.Checked;
        IsVisible = accelerateCheckBox.Checked;
        children = bucketsTextBox.Lines
            .Select(line => line.Trim())
            .Where(line => line.Length > 0)
            .Select(line => new NameValueEntry(line))
            .Distinct()
            .ToArray();
        metadata = new RequestSettings { RetryCount = Math.Max(0, certificateComboBox.SelectedIndex), ProxyConfig = metadata.ProxyConfig };
        CloseWithResult(DialogResult.OK);
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        CloseWithResult(DialogResult.Cancel);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.titleLabel = new TextLabel();
        this.helpLinkLabel = new HelpLinkLabel();
        this.separatorLine = new SeparatorLine();
        this.dualStackCheckBox = new CheckBox();
        this.accelerateCheckBox = new CheckBox();
        this.bucketsLabel = new TextLabel();
        this.bucketsTextBox = new TextBox();
        this.bucketsHintLabel = new HintLabel();
        this.certificateLabel = new TextLabel();
        this.certificateComboBox = new ChoiceBox();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.SuspendLayout();
        // titleLabel
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font("Segoe UI", 10.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        this.titleLabel.Location = new Point(13, 13);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Size = new Size(200, 20);
        this.titleLabel.TabIndex = 10;
        this.titleLabel.Text = "Advanced account settings";
        // helpLinkLabel
        this.helpLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.helpLinkLabel.AutoSize = true;
        this.helpLinkLabel.Location = new Point(460, 15);
        this.helpLinkLabel.Name = "helpLinkLabel";
        this.helpLinkLabel.Size = new Size(40, 16);
        this.helpLinkLabel.TabIndex = 11;
        this.helpLinkLabel.TabStop = true;
        this.helpLinkLabel.Text = "Help";
        // separatorLine
        this.separatorLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.separatorLine.Location = new Point(13, 45);
        this.separatorLine.Name = "separatorLine";
        this.separatorLine.Size = new Size(490, 2);
        this.separatorLine.TabIndex = 12;
        // dualStackCheckBox
        this.dualStackCheckBox.AutoSize = true;
        this.dualStackCheckBox.Location = new Point(16, 60);
        this.dualStackCheckBox.Name = "dualStackCheckBox";
        this.dualStackCheckBox.Size = new Size(300, 20);
        this.dualStackCheckBox.TabIndex = 0;
        this.dualStackCheckBox.Text = "Use the dual-stack endpoints (IPv4 and IPv6)";
        this.dualStackCheckBox.UseVisualStyleBackColor = true;
        // accelerateCheckBox
        this.accelerateCheckBox.AutoSize = true;
        this.accelerateCheckBox.Location = new Point(16, 88);
        this.accelerateCheckBox.Name = "accelerateCheckBox";
        this.accelerateCheckBox.Size = new Size(300, 20);
        this.accelerateCheckBox.TabIndex = 1;
        this.accelerateCheckBox.Text = "Use the accelerated endpoint for uploads and downloads";
        this.accelerateCheckBox.UseVisualStyleBackColor = true;
        // bucketsLabel
        this.bucketsLabel.AutoSize = true;
        this.bucketsLabel.Location = new Point(13, 122);
        this.bucketsLabel.Name = "bucketsLabel";
        this.bucketsLabel.Size = new Size(200, 16);
        this.bucketsLabel.TabIndex = 13;
        this.bucketsLabel.Text = "Additional buckets (one per line):";
        // bucketsTextBox
        this.bucketsTextBox.AcceptsReturn = true;
        this.bucketsTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.bucketsTextBox.Location = new Point(16, 144);
        this.bucketsTextBox.Multiline = true;
        this.bucketsTextBox.Name = "bucketsTextBox";
        this.bucketsTextBox.ScrollBars = ScrollBars.Vertical;
        this.bucketsTextBox.Size = new Size(487, 120);
        this.bucketsTextBox.TabIndex = 2;
        // bucketsHintLabel
        this.bucketsHintLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.bucketsHintLabel.AutoSize = true;
        this.bucketsHintLabel.ForeColor = SystemColors.ControlDarkDark;
        this.bucketsHintLabel.Location = new Point(16, 268);
        this.bucketsHintLabel.Name = "bucketsHintLabel";
        this.bucketsHintLabel.Size = new Size(487, 16);
        this.bucketsHintLabel.TabIndex = 14;
        this.bucketsHintLabel.Text = "Buckets the bucket list does not show (bucket or bucket/folder).";
        // certificateLabel
        this.certificateLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.certificateLabel.AutoSize = true;
        this.certificateLabel.Location = new Point(13, 298);
        this.certificateLabel.Name = "certificateLabel";
        this.certificateLabel.Size = new Size(120, 16);
        this.certificateLabel.TabIndex = 15;
        this.certificateLabel.Text = "Server certificates:";
        // certificateComboBox
        this.certificateComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.certificateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.certificateComboBox.Items.AddRange(new object[] { "As in the program options", "Always check", "Accept any certificate" });
        this.certificateComboBox.Location = new Point(16, 320);
        this.certificateComboBox.Name = "certificateComboBox";
        this.certificateComboBox.Size = new Size(487, 24);
        this.certificateComboBox.TabIndex = 3;
        // okButton
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new Point(295, 365);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(100, 36);
        this.okButton.TabIndex = 4;
        this.okButton.Text = "OK";
        this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        // cancelButton
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new Point(403, 365);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(100, 36);
        this.cancelButton.TabIndex = 5;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        // BaseForm
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(516, 414);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.helpLinkLabel);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.dualStackCheckBox);
        this.Controls.Add(this.accelerateCheckBox);
        this.Controls.Add(this.bucketsLabel);
        this.Controls.Add(this.bucketsTextBox);
        this.Controls.Add(this.bucketsHintLabel);
        this.Controls.Add(this.certificateLabel);
        this.Controls.Add(this.certificateComboBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "BaseForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "Advanced Settings";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
