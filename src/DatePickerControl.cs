/// <summary>
/// Wraps a date picker with a title and hint, and exposes its selected date as Date; on each layout
/// and resize, the picker is stretched to the control's right edge.
/// </summary>
internal sealed class DatePickerControl : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;

    private HintLabel hintLabel;

    private ExpiryPicker expiryPicker;

    private TextLabel titleLabel;

    public System.DateTime Date
    {
        get
        {
            return this.expiryPicker.SelectedDate;
        }

        set
        {
            this.expiryPicker.SelectedDate = value > this.expiryPicker.MinimumDate ? value : System.DateTime.Now;
            // Pinning the minimum to the stored date means a later set to the same or an earlier
            // date falls back to the current time.
            this.expiryPicker.MinimumDate = this.expiryPicker.SelectedDate;
        }
    }

    public DatePickerControl()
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
        if (this.expiryPicker != null)
        {
            // At a width of 446, with the picker at left 18, this gives 428.
            this.expiryPicker.Width = this.ClientSize.Width - this.expiryPicker.Left;
        }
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
        this.expiryPicker = new ExpiryPicker();
        this.titleLabel = new TextLabel();
        this.hintLabel = new HintLabel();
        this.SuspendLayout();
        // 
        // expiryPicker
        // 
        this.expiryPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        this.expiryPicker.Location = new System.Drawing.Point(18, 25);
        this.expiryPicker.Name = ResourceStrings.GetString(20692);
        this.expiryPicker.Size = new System.Drawing.Size(428, 23);
        this.expiryPicker.TabIndex = 64;
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new System.Drawing.Point(0, 0);
        this.titleLabel.Name = ResourceStrings.GetString(27874);
        this.titleLabel.Size = new System.Drawing.Size(76, 16);
        this.titleLabel.TabIndex = 63;
        this.titleLabel.Text = ResourceStrings.GetString(20628);
        // 
        // hintLabel
        // 
        this.hintLabel.AutoSize = true;
        this.hintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.hintLabel.Location = new System.Drawing.Point(15, 53);
        this.hintLabel.Name = ResourceStrings.GetString(20674);
        this.hintLabel.Size = new System.Drawing.Size(379, 16);
        this.hintLabel.TabIndex = 65;
        this.hintLabel.Text = ResourceStrings.GetString(27714);
        // 
        // DatePickerControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.hintLabel);
        this.Controls.Add(this.expiryPicker);
        this.Controls.Add(this.titleLabel);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(20729), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(27698);
        this.Size = new System.Drawing.Size(446, 72);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
