// ConfirmDialog: asks before the transfer list shows a filter with more than 100,000 tasks; "Do not ask again" is read back through gy_.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ConfirmDialog : Form
{
    private Label messageLabel;
    private CheckBox dontAskCheckBox;
    private Button yesButton;
    private Button noButton;
    private System.ComponentModel.IContainer components = null;

    public ConfirmDialog()
    {
        this.InitializeComponent();
    }

    /// <summary>Whether the user ticked "Do not ask again".</summary>
    public bool gy_ => this.dontAskCheckBox.Checked;

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.messageLabel = new Label();
        this.dontAskCheckBox = new CheckBox();
        this.yesButton = new Button();
        this.noButton = new Button();
        this.SuspendLayout();
        //
        // messageLabel
        //
        this.messageLabel.Location = new Point(12, 12);
        this.messageLabel.Name = "messageLabel";
        this.messageLabel.Size = new Size(360, 48);
        this.messageLabel.TabIndex = 0;
        this.messageLabel.Text = "This filter shows more than 100,000 tasks, and the list may become slow. Show them anyway?";
        //
        // dontAskCheckBox
        //
        this.dontAskCheckBox.AutoSize = true;
        this.dontAskCheckBox.Location = new Point(12, 68);
        this.dontAskCheckBox.Name = "dontAskCheckBox";
        this.dontAskCheckBox.TabIndex = 1;
        this.dontAskCheckBox.Text = "&Do not ask again";
        this.dontAskCheckBox.UseVisualStyleBackColor = true;
        //
        // yesButton
        //
        this.yesButton.DialogResult = DialogResult.Yes;
        this.yesButton.Location = new Point(216, 96);
        this.yesButton.Name = "yesButton";
        this.yesButton.Size = new Size(75, 25);
        this.yesButton.TabIndex = 2;
        this.yesButton.Text = "&Yes";
        this.yesButton.UseVisualStyleBackColor = true;
        //
        // noButton
        //
        this.noButton.DialogResult = DialogResult.No;
        this.noButton.Location = new Point(297, 96);
        this.noButton.Name = "noButton";
        this.noButton.Size = new Size(75, 25);
        this.noButton.TabIndex = 3;
        this.noButton.Text = "&No";
        this.noButton.UseVisualStyleBackColor = true;
        //
        // ConfirmDialog
        //
        this.AcceptButton = this.yesButton;
        this.CancelButton = this.noButton;
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(384, 133);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.dontAskCheckBox);
        this.Controls.Add(this.yesButton);
        this.Controls.Add(this.noButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ConfirmDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Transfers";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
