/*
 * Dialog that lets the user pick a start date and an end date in two ExpiryPicker controls, then
 * confirm or cancel. The constructor builds the controls, enables OK through RefreshState, and
 * then wires Shown and the button clicks. OK and Cancel close the dialog through CloseWithResult
 * with the matching DialogResult, and StartDate and EndDate then read the pickers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// Dialog to set a start and an end date
internal sealed class SettingsDialog : MainForm6
{
    private System.ComponentModel.IContainer components;
    private TextLabel startLabel;
    private TextLabel endLabel;
    private ExpiryPicker startPicker;
    private ExpiryPicker endPicker;
    private ActionButton okButton;
    private ActionButton cancelButton;
    private static readonly Size InitialSize = new Size(475, 215);

    public DateTime StartDate
    {
        get
        {
            return this.startPicker.SelectedDate;
        }
        set
        {
            this.startPicker.SelectedDate = value;
        }
    }

    public SettingsDialog() : base(InitialSize)
    {
        this.InitializeComponent();
        // This must follow InitializeComponent, because OnInputChanged uses okButton, which is
        // null until then.
        this.RefreshState();
        this.HookEvents();
    }

    private void RefreshState()
    {
        this.OnInputChanged();
    }

    private void HookEvents()
    {
        Shown += new EventHandler(this.OnShown);
        this.okButton.Click += new EventHandler(this.OnOk);
        this.cancelButton.Click += new EventHandler(this.OnCancel);
    }

    private void OnShown(object sender, EventArgs e)
    {
        this.startPicker.Focus();
    }

    protected override Button DefaultButton
    {
        get { return this.okButton; }
    }

    protected override void ApplyDpiScaling(int dpi)
    {
        // Keeps the smallest allowed size at InitialSize, 475 by 215, scaled to the given dpi.
        this.MinimumSize = new Size(DpiScaling.ScaleValue(InitialSize.Width, dpi), DpiScaling.ScaleValue(InitialSize.Height, dpi));
    }

    protected override void OnInputChanged()
    {
        this.okButton.Enabled = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    public DateTime EndDate
    {
        get
        {
            return this.endPicker.SelectedDate;
        }
        set
        {
            this.endPicker.SelectedDate = value;
        }
    }

    /// <summary>
    /// Both pickers accept any date from DateTime tick 0 up to the last millisecond of year 9999.
    /// StartPosition is Manual, so the form opens at its Location value rather than being centred.
    /// </summary>
    private void InitializeComponent()
    {
        this.startLabel = new TextLabel();
        this.endLabel = new TextLabel();
        this.startPicker = new ExpiryPicker();
        this.endPicker = new ExpiryPicker();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.SuspendLayout();
        this.startLabel.AutoSize = true;
        this.startLabel.Location = new Point(12, 18);
        this.startLabel.Name = ResourceStrings.GetString(24836);
        this.startLabel.Size = new Size(37, 16);
        this.startLabel.TabIndex = 0;
        this.startLabel.Text = ResourceStrings.GetString(24930);
        this.startPicker.MinimumDate = new DateTime(0L);
        this.startPicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.startPicker.MaximumDate = new DateTime(9999, 12, 31, 23, 59, 59, 999);
        this.startPicker.Location = new Point(12, 38);
        this.startPicker.Name = ResourceStrings.GetString(25046);
        this.startPicker.Size = new Size(520, 23);
        this.startPicker.TabIndex = 1;
        this.endLabel.AutoSize = true;
        this.endLabel.Location = new Point(12, 74);
        this.endLabel.Name = ResourceStrings.GetString(24949);
        this.endLabel.Size = new Size(25, 16);
        this.endLabel.TabIndex = 2;
        this.endLabel.Text = ResourceStrings.GetString(24957);
        this.endPicker.MinimumDate = new DateTime(0L);
        this.endPicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.endPicker.MaximumDate = new DateTime(9999, 12, 31, 23, 59, 59, 999);
        this.endPicker.Location = new Point(12, 94);
        this.endPicker.Name = ResourceStrings.GetString(25147);
        this.endPicker.Size = new Size(520, 23);
        this.endPicker.TabIndex = 3;
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.IconIndex = 1;
        this.okButton.Location = new Point(322, 140);
        this.okButton.Name = ResourceStrings.GetString(25183);
        this.okButton.Size = new Size(100, 36);
        this.okButton.TabIndex = 4;
        this.okButton.Text = ResourceStrings.GetString(25095);
        this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.okButton.UseVisualStyleBackColor = true;
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Location = new Point(432, 140);
        this.cancelButton.Name = ResourceStrings.GetString(24913);
        this.cancelButton.Size = new Size(100, 36);
        this.cancelButton.TabIndex = 5;
        this.cancelButton.Text = ResourceStrings.GetString(24953);
        this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        base.ClientSize = new Size(544, 188);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.endPicker);
        this.Controls.Add(this.endLabel);
        this.Controls.Add(this.startPicker);
        this.Controls.Add(this.startLabel);
        base.Font = new Font(ResourceStrings.GetString(25049), 9.75f);
        base.MaximizeBox = false;
        this.Name = ResourceStrings.GetString(25072);
        base.StartPosition = FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(24903);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void OnOk(object sender, EventArgs e)
    {
        CloseWithResult(DialogResult.OK);
    }

    private void OnCancel(object sender, EventArgs e)
    {
        CloseWithResult(DialogResult.Cancel);
    }
}
