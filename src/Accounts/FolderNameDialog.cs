// FolderNameDialog: renames a folder or object (given as the item whose Name is its path): NewName is the new name, FolderName the new path.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class FolderNameDialog : MainForm6
{
    private static readonly Size FormMinimumSize = new Size(480, 170);
    private readonly string parentPath;
    private readonly string oldName;
    private readonly bool isFolder;
    private System.ComponentModel.IContainer components;
    private TextLabel nameLabel;
    private TextBox nameTextBox;
    private ActionButton okButton;
    private ActionButton cancelButton;

    public FolderNameDialog(Cookie folder) : base(FormMinimumSize)
    {
        string path = folder?.Name ?? string.Empty;
        parentPath = UrlHelper.GetDirectory(path);
        oldName = path.Substring(parentPath.Length).TrimEnd('/');
        isFolder = path.EndsWith("/");
        InitializeComponent();
        nameTextBox.Text = oldName;
        okButton.Click += OnOkClick;
        cancelButton.Click += OnCancelClick;
    }

    /// <summary>The new name, with a trailing slash for a folder.</summary>
    public string NewName
    {
        get { return nameTextBox.Text.Trim().Trim('/') + (isFolder ? "/" : string.Empty); }
    }

    /// <summary>The new path: the same parent folder and the new name.</summary>
    public string FolderName
    {
        get { return parentPath + NewName; }
    }

    protected override Button DefaultButton => okButton;

    protected override void OnInputChanged()
    {
        string name = nameTextBox.Text.Trim().Trim('/');
        okButton.Enabled = name.Length > 0 && name != oldName;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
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
        this.nameLabel = new TextLabel();
        this.nameTextBox = new TextBox();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.SuspendLayout();
        // nameLabel
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new Point(13, 15);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.Size = new Size(90, 16);
        this.nameLabel.TabIndex = 3;
        this.nameLabel.Text = "New &name:";
        // nameTextBox
        this.nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.nameTextBox.Location = new Point(16, 40);
        this.nameTextBox.Name = "nameTextBox";
        this.nameTextBox.Size = new Size(448, 22);
        this.nameTextBox.TabIndex = 0;
        // okButton
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.Enabled = false;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new Point(256, 120);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(100, 36);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "Rename";
        this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        // cancelButton
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new Point(364, 120);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(100, 36);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        // FolderNameDialog
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(476, 168);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.nameTextBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FolderNameDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "Rename";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
