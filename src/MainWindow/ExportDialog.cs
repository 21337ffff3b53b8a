// ExportDialog: sets the Object Lock retention (mode and retain-until date) of the selected objects or of all objects below a folder.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ExportDialog : MainForm6
{
    private static readonly Size baseSize = new Size(420, 170);

    private System.ComponentModel.IContainer components = null;
    private TextLabel modeLabel;
    private ComboBox modeComboBox;
    private TextLabel dateLabel;
    private DateTimePicker datePicker;
    private ActionButton okButton;
    private ActionButton cancelButton;

    private readonly string path;
    private readonly Cookie[] items;
    private readonly bool expand;

    // items: the objects (null: all objects of path); expand: a selected folder stands for the objects below it.
    public ExportDialog(string path, Cookie[] items, bool expand)
        : base(baseSize)
    {
        this.path = path;
        this.items = items;
        this.expand = expand;
        this.InitializeComponent();
        this.modeComboBox.Items.AddRange(new object[] { ResourceStrings.GetString(161898), ResourceStrings.GetString(155935) });
        this.modeComboBox.SelectedIndex = 0;
        this.datePicker.Value = DateTime.Now.AddDays(1);
        this.okButton.Click += new EventHandler(this.OnOkClick);
    }

    protected override Size BaseMinimumSize => baseSize;

    protected override Button DefaultButton => this.okButton;

    private void OnOkClick(object sender, EventArgs e)
    {
        ExpiringStatus status = new ExpiringStatus
        {
            Status = UnitLookup.Instance[(string)this.modeComboBox.SelectedItem],
            Deadline = this.datePicker.Value.ToUniversalTime()
        };
        BatchScheduler.ScheduleAll(this.path, this.items, status, this.expand);
        this.CloseWithResult(DialogResult.OK);
    }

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
        this.modeLabel = new TextLabel();
        this.modeComboBox = new ComboBox();
        this.dateLabel = new TextLabel();
        this.datePicker = new DateTimePicker();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.SuspendLayout();
        this.modeLabel.AutoSize = true;
        this.modeLabel.Location = new Point(16, 18);
        this.modeLabel.Name = "modeLabel";
        this.modeLabel.Text = ResourceStrings.GetString(103766);
        this.modeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.modeComboBox.Location = new Point(140, 15);
        this.modeComboBox.Name = "modeComboBox";
        this.modeComboBox.Size = new Size(260, 24);
        this.modeComboBox.TabIndex = 0;
        this.dateLabel.AutoSize = true;
        this.dateLabel.Location = new Point(16, 56);
        this.dateLabel.Name = "dateLabel";
        this.dateLabel.Text = ResourceStrings.GetString(19673);
        this.datePicker.CustomFormat = "yyyy-MM-dd HH:mm";
        this.datePicker.Format = DateTimePickerFormat.Custom;
        this.datePicker.Location = new Point(140, 53);
        this.datePicker.Name = "datePicker";
        this.datePicker.Size = new Size(260, 24);
        this.datePicker.TabIndex = 1;
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.Location = new Point(220, 120);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(84, 30);
        this.okButton.TabIndex = 2;
        this.okButton.Text = ResourceStrings.GetString(51423);
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(316, 120);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(84, 30);
        this.cancelButton.TabIndex = 3;
        this.cancelButton.Text = ResourceStrings.GetString(51753);
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = this.cancelButton;
        this.ClientSize = baseSize;
        this.Controls.Add(this.modeLabel);
        this.Controls.Add(this.modeComboBox);
        this.Controls.Add(this.dateLabel);
        this.Controls.Add(this.datePicker);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Name = "ExportDialog";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(17381) + " - " + ResourceStrings.GetString(19673);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
