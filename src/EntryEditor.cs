/*
 * A WinForms control for editing one name/value pair, returned through EditorValue as a
 * RequestHeader. The name box suggests entries from RequestHeader.AllowedNames, and each name
 * change reloads the value box's suggestions from RequestHeader.DefaultRules. When the name
 * matches a particular resource string, a date picker is laid over the hidden value box. Any date
 * chosen there is written back into the value box, so EditorValue still reads the value from the
 * text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class EntryEditor : UserControl
{
    private IContainer components;
    private TextLabel valueLabel;
    private HintLabel valueHintLabel;
    private TextBox nameTextBox;
    private TextLabel nameLabel;
    private HintLabel nameHintLabel;
    private ExpiryPicker expiryPicker;
    private TextBox valueTextBox;

    public RequestHeader EditorValue
    {
        // Each read builds a new trimmed RequestHeader, so changing the result does not change the
        // control.
        get => new RequestHeader()
        {
            Name = nameTextBox.Text.Trim(),
            Value = valueTextBox.Text.Trim()
        };
        set
        {
            // A null assignment is ignored and leaves the current text in place.
            if (null != value)
            {
                // Value is set before name because the name's TextChanged handler parses the value
                // box, so the value must already be current.
                valueTextBox.Text = value.Value?.Trim();
                nameTextBox.Text = value.Name?.Trim();
                // This covers the case where the name is unchanged, because TextChanged then does
                // not fire.
                this.UpdateExpiryVisibility();
            }
        }
    }
    public bool HasBothValues
    {
        get => !string.IsNullOrEmpty(nameTextBox.Text) && !string.IsNullOrEmpty(valueTextBox.Text);
    }
    public EntryEditor()
    {
        // The controls must exist before suggestions are configured, and events are wired last so
        // setup does not trigger the handlers.
        this.InitializeComponent();
        this.ConfigureAutoComplete();
        this.WireEvents();
    }
    protected override void OnLayout(LayoutEventArgs a)
    {
        base.OnLayout(a);
        this.AdjustWidths();
    }
    protected override void OnSizeChanged(EventArgs a)
    {
        base.OnSizeChanged(a);
        this.AdjustWidths();
    }
    private void AdjustWidths()
    {
        // Layout events can arrive before the controls have been created.
        if (null != nameTextBox && null != valueTextBox && null != expiryPicker)
        {
            // Each box stretches to the right edge, so a width of 600 with Left 20 gives a box 580
            // wide.
            nameTextBox.Width = this.ClientSize.Width - nameTextBox.Left;
            valueTextBox.Width = this.ClientSize.Width - valueTextBox.Left;
            expiryPicker.Width = this.ClientSize.Width - expiryPicker.Left;
        }
    }
    public override Size MinimumSize => new Size(540, 165);
    public void ConfigureAutoComplete()
    {
        nameTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        nameTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
        nameTextBox.AutoCompleteCustomSource.AddRange(RequestHeader.AllowedNames);
        valueTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
        valueTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        this.RefreshValueSuggestions();
    }
    public void WireEvents()
    {
        nameTextBox.TextChanged += this.OnNameTextChanged;
        expiryPicker.ValueChanged += this.OnExpiryChanged;
    }
    private void RefreshValueSuggestions()
    {
        valueTextBox.AutoCompleteCustomSource.Clear();
        // The lookup uses the exact untrimmed name, and with no match the value box has no
        // suggestions.
        if (RequestHeader.DefaultRules.TryGetValue(nameTextBox.Text, out string[] suggestions))
        {
            valueTextBox.AutoCompleteCustomSource.AddRange(suggestions);
        }
        this.UpdateExpiryVisibility();
    }
    private void UpdateExpiryVisibility()
    {
        this.SuspendLayout();
        if (ResourceStrings.GetString(24500) == nameTextBox.Text)
        {
            expiryPicker.Visible = true;
            expiryPicker.Left = valueTextBox.Left;
            expiryPicker.Top = valueTextBox.Top;
            expiryPicker.Width = valueTextBox.Width;
            if (DateTime.TryParse(valueTextBox.Text, out DateTime parsed))
            {
                expiryPicker.SelectedDate = parsed;
            }
            else
            {
                // If the value is empty or not a date, the picker defaults to one week from local
                // now.
                expiryPicker.SelectedDate = DateTime.Now.AddDays(7);
            }
            valueTextBox.Visible = false;
        }
        else
        {
            expiryPicker.Visible = false;
            valueTextBox.Visible = true;
        }
        this.ResumeLayout();
    }
    protected override void Dispose(bool a)
    {
        if (a && null != components)
        {
            components.Dispose();
        }
        base.Dispose(a);
    }
    private void InitializeComponent()
    {
        nameTextBox = new TextBox();
        valueTextBox = new TextBox();
        valueLabel = new TextLabel();
        expiryPicker = new ExpiryPicker();
        valueHintLabel = new HintLabel();
        nameLabel = new TextLabel();
        nameHintLabel = new HintLabel();
        this.SuspendLayout();
        // 
        // nameTextBox
        // 
        nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        nameTextBox.Location = new Point(20, 26);
        nameTextBox.Name = ResourceStrings.GetString(24402);
        nameTextBox.Size = new Size(520, 22);
        nameTextBox.TabIndex = 0;
        // 
        // valueTextBox
        // 
        valueTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        valueTextBox.Location = new Point(20, 116);
        valueTextBox.Name = ResourceStrings.GetString(6847);
        valueTextBox.Size = new Size(520, 22);
        valueTextBox.TabIndex = 1;
        // 
        // valueLabel
        // 
        valueLabel.AutoSize = true;
        valueLabel.Location = new Point(0, 90);
        valueLabel.Name = ResourceStrings.GetString(5668);
        valueLabel.Size = new Size(92, 16);
        valueLabel.TabIndex = 67;
        valueLabel.Text = ResourceStrings.GetString(5711);
        // 
        // expiryPicker
        // 
        expiryPicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        expiryPicker.MaximumDate = new DateTime(9999, 12, 31, 23, 59, 59, 999);
        expiryPicker.Location = new Point(20, 116);
        expiryPicker.Name = ResourceStrings.GetString(5860);
        expiryPicker.Size = new Size(520, 23);
        expiryPicker.TabIndex = 1;
        expiryPicker.TabStop = true;
        expiryPicker.MinimumDate = new DateTime(0);
        expiryPicker.Text = ResourceStrings.GetString(5511);
        expiryPicker.SelectedDate = new DateTime(2024, 11, 19, 13, 0, 8, 462);
        expiryPicker.Visible = false;
        // 
        // valueHintLabel
        // 
        valueHintLabel.AutoSize = true;
        valueHintLabel.ForeColor = SystemColors.ControlDarkDark;
        valueHintLabel.Location = new Point(17, 146);
        valueHintLabel.Name = ResourceStrings.GetString(5575);
        valueHintLabel.Size = new Size(241, 16);
        valueHintLabel.TabIndex = 66;
        valueHintLabel.Text = ResourceStrings.GetString(5745);
        // 
        // nameLabel
        // 
        nameLabel.AutoSize = true;
        nameLabel.Location = new Point(0, 0);
        nameLabel.Name = ResourceStrings.GetString(5564);
        nameLabel.Size = new Size(93, 16);
        nameLabel.TabIndex = 65;
        nameLabel.Text = ResourceStrings.GetString(24434);
        // 
        // nameHintLabel
        // 
        nameHintLabel.AutoSize = true;
        nameHintLabel.ForeColor = SystemColors.ControlDarkDark;
        nameHintLabel.Location = new Point(17, 56);
        nameHintLabel.Name = ResourceStrings.GetString(5715);
        nameHintLabel.Size = new Size(512, 16);
        nameHintLabel.TabIndex = 64;
        nameHintLabel.Text = ResourceStrings.GetString(13522);
        // 
        // EntryEditor
        // 
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        Controls.Add(valueTextBox);
        Controls.Add(expiryPicker);
        Controls.Add(valueLabel);
        Controls.Add(valueHintLabel);
        Controls.Add(nameTextBox);
        Controls.Add(nameLabel);
        Controls.Add(nameHintLabel);
        Font = new Font(ResourceStrings.GetString(6879), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        Name = ResourceStrings.GetString(6907);
        Size = new Size(540, 165);
        ResumeLayout(false);
        PerformLayout();
    }
    private void OnNameTextChanged(object a, EventArgs b)
    {
        this.RefreshValueSuggestions();
    }
    private void OnExpiryChanged(object a, EventArgs b)
    {
        // The chosen date is stored in the hidden value box so that EditorValue returns it.
        valueTextBox.Text = ServerClock.ToUtcKey(expiryPicker.SelectedDate);
    }
}
