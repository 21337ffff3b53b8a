// ObjectKeyDialog: asks for the name of a new folder below a location and runs the request that creates it.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ObjectKeyDialog : StatusDialog
{
    private static readonly Size FormMinimumSize = new Size(480, 200);
    private readonly NameValueEntry location;
    private readonly Func<string, string, BaseRequest> createRequest;
    private System.ComponentModel.IContainer components;
    private TextLabel nameLabel;
    private TextBox nameTextBox;
    private HintLabel locationHintLabel;
    private ActionButton okButton;
    private ActionButton cancelButton;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel statusLabel;

    /// <param name="location">Bucket (Key) and folder (Value) the new folder goes into.</param>
    /// <param name="createRequest">Makes the request that creates the folder from the bucket and the new folder's key.</param>
    public ObjectKeyDialog(NameValueEntry location, Func<string, string, BaseRequest> createRequest) : base(FormMinimumSize, "New Folder")
    {
        this.location = location ?? new NameValueEntry();
        this.createRequest = createRequest;
        InitializeComponent();
        locationHintLabel.Text = "In: " + (string.IsNullOrEmpty(this.location.FullText) ? "/" : this.location.FullText);
        nameTextBox.TextChanged += OnNameChanged;
        okButton.Click += OnOkClick;
        cancelButton.Click += OnCancelClick;
    }

    /// <summary>The key of the new folder: the location's folder, the name and a slash.</summary>
    public string ObjectKey
    {
        get
        {
            string parent = string.IsNullOrEmpty(location.RawValue) ? string.Empty : location.Value;
            return parent + nameTextBox.Text.Trim().Trim('/') + "/";
        }
    }

    protected override ToolStripStatusLabel StatusLabel => statusLabel;

    protected override Button DefaultButton => okButton;

    protected override void OnInputChanged()
    {
        okButton.Enabled = nameTextBox.Text.Trim().Trim('/').Length > 0;
    }

    protected override void SetBusy(bool busy)
    {
        nameTextBox.Enabled = !busy;
        okButton.Enabled = !busy && nameTextBox.Text.Trim().Trim('/').Length > 0;
    }

    private void OnNameChanged(object sender, EventArgs e)
    {
        OnInputChanged();
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        statusLabel.Text = string.Empty;
        BindResult(createRequest(location.Key, ObjectKey));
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
        this.nameLabel = new TextLabel();
        this.nameTextBox = new TextBox();
        this.locationHintLabel = new HintLabel();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.statusStrip = new StatusStrip();
        this.statusLabel = new ToolStripStatusLabel();
        this.statusStrip.SuspendLayout();
        this.SuspendLayout();
        // nameLabel
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new Point(13, 15);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.Size = new Size(90, 16);
        this.nameLabel.TabIndex = 3;
        this.nameLabel.Text = "Folder &name:";
        // nameTextBox
        this.nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.nameTextBox.Location = new Point(16, 40);
        this.nameTextBox.Name = "nameTextBox";
        this.nameTextBox.Size = new Size(448, 22);
        this.nameTextBox.TabIndex = 0;
        // locationHintLabel
        this.locationHintLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.locationHintLabel.ForeColor = SystemColors.ControlDarkDark;
        this.locationHintLabel.Location = new Point(16, 68);
        this.locationHintLabel.Name = "locationHintLabel";
        this.locationHintLabel.Size = new Size(448, 16);
        this.locationHintLabel.TabIndex = 4;
        // okButton
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.Enabled = false;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new Point(256, 100);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(100, 36);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "OK";
        this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        // cancelButton
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new Point(364, 100);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(100, 36);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        // statusStrip
        this.statusStrip.Items.AddRange(new ToolStripItem[] { this.statusLabel });
        this.statusStrip.Name = "statusStrip";
        this.statusStrip.SizingGrip = false;
        this.statusStrip.TabIndex = 5;
        // statusLabel
        this.statusLabel.Name = "statusLabel";
        this.statusLabel.Spring = true;
        this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;
        // ObjectKeyDialog
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(476, 170);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.nameTextBox);
        this.Controls.Add(this.locationHintLabel);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.statusStrip);
        this.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ObjectKeyDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "New Folder";
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
