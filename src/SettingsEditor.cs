/*
 * Edits a BinaryValue as either plain text or Base64 in one text box, with a drop-down choosing
 * which of the two the text holds. The constructor builds the controls, fills the drop-down, and
 * only then hooks the key-type, key-press and text-change handlers, so filling the list raises no
 * Changed. Any edit hides the error label, relabels the text box for the chosen mode and raises
 * Changed, while Enter raises Committed. Validate should pass before Owner is read, since reading
 * it in Base64 mode decodes the text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SettingsEditor : PanelBase
{
    private IContainer components = null;
    private TextBox keyTextBox;
    private TextLabel keyLabel;
    private HintLabel keyHintLabel;
    private TextLabel keyTypeLabel;
    private ChoiceBox keyTypeComboBox;
    private HintLabel keyTypeHintLabel;
    private TextLabel errorLabel;

    // Properties
    public override event EventHandler Changed;

    public override event EventHandler Committed;

    public override int Index =>
        2;

    /// <summary>
    /// Maps the drop-down's shown text back to its number through LevelTexts; 0 keeps the text as
    /// it is, and 1 decodes it from Base64.
    /// </summary>
    private int SelectedKeyType =>
        LevelTexts.Instance[this.keyTypeComboBox.SelectedItem.ToString()];

    public override ConditionBase Owner
    {
        get
        {
            // Builds a new value on each read, filling only the field that matches the mode and
            // leaving the other as an empty string or empty array. In mode 1, text that is not
            // valid Base64 makes FromBase64String throw.
            return new BinaryValue { EncodingMode = this.SelectedKeyType, TextValue = (0 == this.SelectedKeyType) ? this.keyTextBox.Text : string.Empty, RawValue = (1 == this.SelectedKeyType) ? Convert.FromBase64String(this.keyTextBox.Text) : new byte[0] };
        }
        set
        {
            BinaryValue binaryValue = (BinaryValue)value;
            // Setting the selection raises OnKeyTypeSelected, and so Changed, once the handlers
            // are attached.
            this.keyTypeComboBox.SelectedItem = LevelTexts.Instance[binaryValue.EncodingMode];
            this.keyTextBox.Text = (0 == binaryValue.EncodingMode) ? binaryValue.TextValue : binaryValue.Base64;
        }
    }

    public override bool CanEdit =>
        !string.IsNullOrEmpty(this.keyTextBox.Text);

    /// <summary>
    /// 0x2a3 is 675, the same width InitializeComponent gives the panel.
    /// </summary>
    public override Size MinimumSize =>
        new Size(0x2a3, 170);

    public SettingsEditor()
    {
        this.InitializeComponent();
        this.Start();
        this.Stop();
    }

    public override void Start()
    {
        this.keyTypeComboBox.DataSource = LevelTexts.Instance.Values;
    }

    public override void Stop()
    {
        this.keyTypeComboBox.SelectedIndexChanged += new EventHandler(this.OnKeyTypeSelected);
        this.keyTextBox.KeyPress += new KeyPressEventHandler(this.OnKeyPress);
        this.keyTextBox.TextChanged += new EventHandler(this.OnKeyTextChanged);
    }

    public override bool Validate()
    {
        if (1 == this.SelectedKeyType)
        {
            try
            {
                Convert.FromBase64String(this.keyTextBox.Text);
            }
            catch
            {
                this.ShowError(ResourceStrings.GetString(13689));
                return false;
            }
        }
        // In text mode, when the current EntryStore is a StandardRateSchedule, the text must be
        // exactly 32 characters long; other stores accept any length.
        if (this.SelectedKeyType == 0 && this.keyTextBox.Text.Length != 32 && EntryStore.Current is StandardRateSchedule)
        {
            this.ShowError(ResourceStrings.GetString(9186));
            return false;
        }
        return true;
    }

    private void UpdateState()
    {
        this.errorLabel.Visible = false;
        this.keyLabel.Text = (0 == this.SelectedKeyType) ? ResourceStrings.GetString(9046) : ResourceStrings.GetString(8974);
        this.Changed?.Invoke(this, EventArgs.Empty);
    }

    private void ShowError(string message)
    {
        this.errorLabel.Text = message;
        // Right-aligns the label: with a client width of 675 and a label 108 wide, Left becomes
        // 567.
        this.errorLabel.Left = this.ClientSize.Width - this.errorLabel.Width;
        this.errorLabel.Visible = true;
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
        this.keyTextBox = new TextBox();
        this.keyLabel = new TextLabel();
        this.keyHintLabel = new HintLabel();
        this.keyTypeLabel = new TextLabel();
        this.keyTypeComboBox = new ChoiceBox();
        this.keyTypeHintLabel = new HintLabel();
        this.errorLabel = new TextLabel();
        this.SuspendLayout();
        this.keyTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.keyTextBox.Location = new Point(21, 116);
        this.keyTextBox.Name = ResourceStrings.GetString(8730);
        this.keyTextBox.Size = new Size(651, 22);
        this.keyTextBox.TabIndex = 54;
        this.keyLabel.AutoSize = true;
        this.keyLabel.Location = new Point(0, 90);
        this.keyLabel.Name = ResourceStrings.GetString(8945);
        this.keyLabel.Size = new Size(189, 16);
        this.keyLabel.TabIndex = 56;
        this.keyLabel.Text = ResourceStrings.GetString(8742);
        this.keyHintLabel.AutoSize = true;
        this.keyHintLabel.ForeColor = SystemColors.ControlDarkDark;
        this.keyHintLabel.Location = new Point(18, 146);
        this.keyHintLabel.Name = ResourceStrings.GetString(8821);
        this.keyHintLabel.Size = new Size(650, 16);
        this.keyHintLabel.TabIndex = 55;
        this.keyHintLabel.Text = ResourceStrings.GetString(8535);
        this.keyTypeLabel.AutoSize = true;
        this.keyTypeLabel.Location = new Point(0, 0);
        this.keyTypeLabel.Name = ResourceStrings.GetString(8712);
        this.keyTypeLabel.Size = new Size(124, 16);
        this.keyTypeLabel.TabIndex = 57;
        this.keyTypeLabel.Text = ResourceStrings.GetString(8365);
        this.keyTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.keyTypeComboBox.FormattingEnabled = true;
        this.keyTypeComboBox.Location = new Point(21, 26);
        this.keyTypeComboBox.Name = ResourceStrings.GetString(8922);
        this.keyTypeComboBox.Size = new Size(651, 24);
        this.keyTypeComboBox.TabIndex = 58;
        this.keyTypeHintLabel.AutoSize = true;
        this.keyTypeHintLabel.ForeColor = SystemColors.ControlDarkDark;
        this.keyTypeHintLabel.Location = new Point(18, 56);
        this.keyTypeHintLabel.Name = ResourceStrings.GetString(8774);
        this.keyTypeHintLabel.Size = new Size(572, 16);
        this.keyTypeHintLabel.TabIndex = 59;
        this.keyTypeHintLabel.Text = ResourceStrings.GetString(9073);
        this.errorLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.errorLabel.AutoSize = true;
        this.errorLabel.ForeColor = Color.Red;
        this.errorLabel.Location = new Point(560, 90);
        this.errorLabel.Name = ResourceStrings.GetString(8814);
        this.errorLabel.Size = new Size(108, 16);
        this.errorLabel.TabIndex = 60;
        this.errorLabel.Highlighted = true;
        this.errorLabel.Text = ResourceStrings.GetString(8595);
        this.errorLabel.Visible = false;
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.None;
        this.Controls.Add(this.errorLabel);
        this.Controls.Add(this.keyTypeHintLabel);
        this.Controls.Add(this.keyTypeComboBox);
        this.Controls.Add(this.keyTypeLabel);
        this.Controls.Add(this.keyTextBox);
        this.Controls.Add(this.keyLabel);
        this.Controls.Add(this.keyHintLabel);
        this.Font = new Font(ResourceStrings.GetString(8700), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.Margin = new Padding(4);
        this.Name = ResourceStrings.GetString(8450);
        this.Size = new Size(675, 170);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void OnKeyTypeSelected(object sender, EventArgs e)
    {
        this.UpdateState();
    }

    private void OnKeyTextChanged(object sender, EventArgs e)
    {
        this.UpdateState();
    }

    private void OnKeyPress(object sender, KeyPressEventArgs e)
    {
        // Only Enter commits; other keys reach the text box as usual and show up through
        // TextChanged.
        if ('\r' == e.KeyChar)
        {
            this.Committed?.Invoke(this, EventArgs.Empty);
        }
    }
}
