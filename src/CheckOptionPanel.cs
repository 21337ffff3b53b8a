/*
 * Shows one checkbox with a hint label under it. The caller reads and writes the checkbox state
 * through IsChecked and sets one background colour for the whole panel through AccentColor. The
 * constructor builds the controls, fills the label's placeholder, and then records the layout at
 * 96 DPI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

/// <summary>
/// Boolean checkbox property editor control
/// </summary>
internal sealed class CheckOptionPanel : DpiScalingUserControl
{
    private Container components = null;
    private HintLabel lblDescription;
    private CheckBox chkItemPropSource;

    /// <summary>
    /// Write-only. This gives the panel, the label and the checkbox one shared background,
    /// replacing the checkbox's Transparent setting from the designer code.
    /// </summary>
    public Color AccentColor
    {
        set
        {
            this.BackColor = value;
            this.lblDescription.BackColor = value;
            this.chkItemPropSource.BackColor = value;
        }
    }

    public bool IsChecked
    {
        get { return this.chkItemPropSource.Checked; }
        set { this.chkItemPropSource.Checked = value; }
    }

    public CheckOptionPanel()
    {
        InitializeComponent();
        SetListener();
        // Runs last, after the label text is final. The 96 matches the AutoScaleDimensions set in
        // InitializeComponent.
        CaptureInitialLayout(96);
    }

    private void SetListener() 
    {
        // The label's designer text serves as a format string, and the resource string fills its
        // placeholder. This must run after InitializeComponent, or lblDescription is still null.
        this.lblDescription.Text = string.Format(this.lblDescription.Text, ResourceStrings.GetString(27570));
    }

    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region Designer generated code

    private void InitializeComponent()
    {
    	this.lblDescription = new HintLabel();
    	this.chkItemPropSource = new CheckBox();
    	this.SuspendLayout();
    	// 
    	// lblDescription
    	// 
    	this.lblDescription.AutoSize = true;
    	this.lblDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
    	this.lblDescription.Location = new System.Drawing.Point(14, 24);
    	this.lblDescription.Name = ResourceStrings.GetString(27402);
    	this.lblDescription.Size = new System.Drawing.Size(449, 16);
    	this.lblDescription.TabIndex = 47;
    	this.lblDescription.Text = ResourceStrings.GetString(27493);
    	// 
    	// chkItemPropSource
    	// 
    	this.chkItemPropSource.AutoSize = true;
    	this.chkItemPropSource.BackColor = System.Drawing.Color.Transparent;
    	this.chkItemPropSource.Checked = true;
    	this.chkItemPropSource.CheckState = System.Windows.Forms.CheckState.Checked;
    	this.chkItemPropSource.Location = new System.Drawing.Point(0, 0);
    	this.chkItemPropSource.Margin = new System.Windows.Forms.Padding(0);
    	this.chkItemPropSource.Name = ResourceStrings.GetString(27374);
    	this.chkItemPropSource.Size = new System.Drawing.Size(278, 20);
    	this.chkItemPropSource.TabIndex = 46;
    	this.chkItemPropSource.Text = ResourceStrings.GetString(27424);
    	this.chkItemPropSource.UseVisualStyleBackColor = true;
    	// 
    	// CheckOptionPanel
    	// 
    	this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
    	this.Controls.Add(this.lblDescription);
    	this.Controls.Add(this.chkItemPropSource);
    	this.Font = new System.Drawing.Font(ResourceStrings.GetString(27379), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (204)));
    	this.Margin = new System.Windows.Forms.Padding(4);
    	this.Name = ResourceStrings.GetString(27510);
    	this.Size = new System.Drawing.Size(469, 45);
    	this.ResumeLayout(false);
    	this.PerformLayout();
    }
    #endregion
}
