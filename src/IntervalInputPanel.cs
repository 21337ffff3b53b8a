/*
 * Edits a whole number of seconds in a spinner that by default allows 900 to 129600 in steps of
 * 100, starting at 3600. The constructor builds the controls, calls Start and then Stop (Stop
 * attaches the key handler), and records the layout at 96 DPI. Pressing Enter in the spinner
 * raises EnterPressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Integer maximum property editor control
/// </summary>
internal sealed class IntervalInputPanel : DpiScalingUserControl, IRunnable
{
    private System.ComponentModel.Container components = null;
    private TextLabel lblInstruction;
    private NumericUpDown numItemPropSource;
    private HintLabel lblDescription;

    public uint IntervalSeconds
    {
        get { return (uint)this.numItemPropSource.Value; }
        // NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum..Maximum.
        // For example, 600 fails against the default minimum of 900.
        set { this.numItemPropSource.Value = (decimal)value; }
    }

    public uint MaximumSeconds
    {
        // If Maximum drops below the current Value, the spinner pulls Value down to it. For
        // example, setting 1800 while the value is 3600 leaves 1800.
        set { this.numItemPropSource.Maximum = (decimal)value; }
    }

    public IntervalInputPanel()
    {
        InitializeComponent();
        Start();
        // Each call to Stop adds another KeyPress subscription, so calling it twice would raise
        // EnterPressed twice per Enter.
        Stop();
        CaptureInitialLayout(96);
    }

    public event EventHandler ValueChanged;

    public event EventHandler EnterPressed;

    public bool IsAvailable { get { return true; } }

    public void Start() { }

    /// <summary>
    /// Sets up key press handler for numeric input
    /// </summary>
    public void Stop()
    {
        this.numItemPropSource.KeyPress += new KeyPressEventHandler(OnItemPropSourceKeyPress);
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

    #region Designer generated code

    private void InitializeComponent()
    {
        this.lblDescription = new HintLabel();
        this.numItemPropSource = new NumericUpDown();
        this.lblInstruction = new TextLabel();
        ((System.ComponentModel.ISupportInitialize)(this.numItemPropSource)).BeginInit();
        this.SuspendLayout();
        // 
        // lblDescription
        // 
        this.lblDescription.AutoSize = true;
        this.lblDescription.BackColor = System.Drawing.Color.Transparent;
        this.lblDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.lblDescription.Location = new System.Drawing.Point(20, 56);
        this.lblDescription.Name = ResourceStrings.GetString(26801);
        this.lblDescription.Size = new System.Drawing.Size(436, 16);
        this.lblDescription.TabIndex = 134;
        this.lblDescription.Text = ResourceStrings.GetString(27054);
        // 
        // numItemPropSource
        // 
        this.numItemPropSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.numItemPropSource.Increment = new decimal(new int[] { 100, 0, 0, 0 });
        this.numItemPropSource.Location = new System.Drawing.Point(20, 26);
        this.numItemPropSource.Margin = new System.Windows.Forms.Padding(5);
        this.numItemPropSource.Maximum = new decimal(new int[] { 129600, 0, 0, 0 });
        this.numItemPropSource.Minimum = new decimal(new int[] { 900, 0, 0, 0 });
        this.numItemPropSource.Name = ResourceStrings.GetString(26929);
        this.numItemPropSource.Size = new System.Drawing.Size(499, 22);
        this.numItemPropSource.TabIndex = 133;
        this.numItemPropSource.Value = new decimal(new int[] { 3600, 0, 0, 0 });
        // 
        // lblInstruction
        // 
        this.lblInstruction.AutoSize = true;
        this.lblInstruction.Location = new System.Drawing.Point(0, 0);
        this.lblInstruction.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblInstruction.Name = ResourceStrings.GetString(26792);
        this.lblInstruction.Size = new System.Drawing.Size(179, 16);
        this.lblInstruction.TabIndex = 135;
        this.lblInstruction.Text = ResourceStrings.GetString(26925);
        // 
        // IntervalInputPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.numItemPropSource);
        this.Controls.Add(this.lblInstruction);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(26944), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(26881);
        this.Size = new System.Drawing.Size(524, 90);
        ((System.ComponentModel.ISupportInitialize)(this.numItemPropSource)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    private void OnItemPropSourceKeyPress(object sender, KeyPressEventArgs e)
    {
        // Only carriage return acts; other keys pass through to the spinner unchanged.
        if ('\r' == e.KeyChar)
        {
            EventHandler handler = this.EnterPressed;
            if (handler == null)
            {
                return;
            }
            handler(this, new EventArgs());
        }
    }
}
