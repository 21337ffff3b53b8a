/// <summary>
/// Pairs a numeric amount with a two-item drop-down that says which of two options the amount
/// applies to; the amount is limited to 1 through 100000 and starts at 30. FirstOptionAmount and
/// SecondOptionAmount report the amount only while their option is selected, and 0 otherwise.
/// Setting either one picks the option by whether the value is positive. On each layout and resize,
/// the group box takes the full width, and the drop-down and hint are stretched inside it.
/// </summary>
internal sealed class DurationPickerControl : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;

    private TitledGroupBox groupBox;

    private HintLabel hintLabel;

    private System.Windows.Forms.NumericUpDown amountUpDown;

    private ChoiceBox choiceBox;

    public bool FirstOptionSelected
    {
        get
        {
            return this.choiceBox.SelectedIndex == 0;
        }

        set
        {
            this.choiceBox.SelectedIndex = !value ? 1 : 0;
        }
    }

    public bool SecondOptionSelected
    {
        get
        {
            return 1==this.choiceBox.SelectedIndex;
        }

        set
        {
            this.choiceBox.SelectedIndex = (value != false ? 1 : 0);
        }
    }

    public int Amount
    {
        get
        {
            return (int)this.amountUpDown.Value;
        }

        set
        {
            // Values under the minimum of 1, such as 0 or -5, become 30.
            this.amountUpDown.Value = value >= this.amountUpDown.Minimum ? value : 30;
        }
    }

    public int FirstOptionAmount
    {
        get
        {
            // This is also 0 when nothing is selected, since index -1 matches neither option.
            if ((!this.FirstOptionSelected ? 0 : 1)==0)
            {
                return 0;
            }
            return this.Amount;
        }

        set
        {
            // Setting 0 therefore selects the second option and, through Amount, stores 30.
            this.FirstOptionSelected = value > 0;
            this.Amount = value;
        }
    }

    public int SecondOptionAmount
    {
        get
        {
            if ((!this.SecondOptionSelected ? 0 : 1)==0)
            {
                return 0;
            }
            return this.Amount;
        }

        set
        {
            this.SecondOptionSelected = value > 0;
            this.Amount = value;
        }
    }

    public DurationPickerControl()
    {
        this.InitializeComponent();
    }

    protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
    {
        base.OnLayout(levent);
        this.UpdateLayout();
    }

    protected override void OnSizeChanged(System.EventArgs e)
    {
        base.OnSizeChanged(e);
        this.UpdateLayout();
    }

    private void UpdateLayout()
    {
        if (groupBox == null || this.choiceBox == null || this.hintLabel == null)
        {
            return;
        }
        groupBox.Width = this.ClientSize.Width;
        int margin = DpiScaling.ScaleValue(6, ControlDpi.Of(this));
        // With a client width of 626, left 267 and margin 6, this gives 353; Max keeps the width
        // from going negative in a narrow box.
        this.choiceBox.Width = System.Math.Max(0, groupBox.ClientSize.Width - this.choiceBox.Left - margin);
        this.hintLabel.Width = System.Math.Max(0, groupBox.ClientSize.Width - this.hintLabel.Left - margin);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DurationPickerControl));
        this.amountUpDown = new System.Windows.Forms.NumericUpDown();
        this.groupBox = new TitledGroupBox();
        this.choiceBox = new ChoiceBox();
        this.hintLabel = new HintLabel();
        this.groupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.amountUpDown)).BeginInit();
        this.SuspendLayout();
        // 
        // amountUpDown
        // 
        this.amountUpDown.Location = new System.Drawing.Point(16, 32);
        this.amountUpDown.Maximum = new decimal(new int[] {
        100000,
        0,
        0,
        0});
        this.amountUpDown.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.amountUpDown.Name = ResourceStrings.GetString(20906);
        this.amountUpDown.Size = new System.Drawing.Size(245, 22);
        this.amountUpDown.TabIndex = 5;
        this.amountUpDown.Value = new decimal(new int[] {
        30,
        0,
        0,
        0});
        // 
        // groupBox
        // 
        this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        this.groupBox.Controls.Add(this.choiceBox);
        this.groupBox.Controls.Add(this.hintLabel);
        this.groupBox.Controls.Add(this.amountUpDown);
        this.groupBox.Location = new System.Drawing.Point(0, 0);
        this.groupBox.Name = ResourceStrings.GetString(20938);
        this.groupBox.Size = new System.Drawing.Size(626, 132);
        this.groupBox.TabIndex = 55;
        this.groupBox.TabStop = false;
        this.groupBox.Text = ResourceStrings.GetString(20807);
        // 
        // choiceBox
        // 
        this.choiceBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        this.choiceBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.choiceBox.FormattingEnabled = true;
        this.choiceBox.Items.AddRange(new object[] {
        ResourceStrings.GetString(20933),
        ResourceStrings.GetString(20928)});
        this.choiceBox.Location = new System.Drawing.Point(267, 32);
        this.choiceBox.Name = ResourceStrings.GetString(20765);
        this.choiceBox.Size = new System.Drawing.Size(353, 24);
        this.choiceBox.TabIndex = 58;
        // 
        // hintLabel
        // 
        this.hintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        this.hintLabel.BackColor = System.Drawing.SystemColors.Control;
        this.hintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.hintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.hintLabel.Location = new System.Drawing.Point(16, 62);
        this.hintLabel.Name = ResourceStrings.GetString(20966);
        this.hintLabel.Size = new System.Drawing.Size(604, 68);
        this.hintLabel.TabIndex = 57;
        this.hintLabel.TabStop = false;
        this.hintLabel.Text = resources.GetString(ResourceStrings.GetString(20865));
        // 
        // DurationPickerControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.groupBox);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(20749), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(20792);
        this.Size = new System.Drawing.Size(626, 134);
        this.groupBox.ResumeLayout(false);
        this.groupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.amountUpDown)).EndInit();
        this.ResumeLayout(false);
    }
}
