// SelectorPanel: choice of the default retention mode of object lock (0 none, 1 GOVERNANCE, 2 COMPLIANCE, named by UnitLookup) as radio buttons.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SelectorPanel : UserControl
{
    private System.ComponentModel.IContainer components = null;
    private RadioButton rbNone;
    private RadioButton rbGovernance;
    private RadioButton rbCompliance;
    private HintLabel lblGovernance;
    private HintLabel lblCompliance;

    /// <summary>Raised when another mode was chosen.</summary>
    public event EventHandler SelectionChanged;

    public SelectorPanel()
    {
        this.InitializeComponent();
        this.rbNone.CheckedChanged += new EventHandler(this.OnRadioCheckedChanged);
        this.rbGovernance.CheckedChanged += new EventHandler(this.OnRadioCheckedChanged);
        this.rbCompliance.CheckedChanged += new EventHandler(this.OnRadioCheckedChanged);
    }

    /// <summary>The chosen mode: 0 no default retention, 1 governance, 2 compliance.</summary>
    [DefaultValue(0)]
    public int SelectedKey
    {
        get
        {
            if (this.rbGovernance.Checked)
                return 1;
            if (this.rbCompliance.Checked)
                return 2;
            return 0;
        }
        set
        {
            this.rbGovernance.Checked = value == 1;
            this.rbCompliance.Checked = value == 2;
            this.rbNone.Checked = value != 1 && value != 2;
        }
    }

    private void OnRadioCheckedChanged(object sender, EventArgs e)
    {
        if (((RadioButton)sender).Checked)
        {
            this.SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.rbNone = new System.Windows.Forms.RadioButton();
        this.rbGovernance = new System.Windows.Forms.RadioButton();
        this.rbCompliance = new System.Windows.Forms.RadioButton();
        this.lblGovernance = new HintLabel();
        this.lblCompliance = new HintLabel();
        this.SuspendLayout();
        //
        // rbNone
        //
        this.rbNone.AutoSize = true;
        this.rbNone.Checked = true;
        this.rbNone.Location = new System.Drawing.Point(0, 0);
        this.rbNone.Name = "rbNone";
        this.rbNone.TabIndex = 0;
        this.rbNone.TabStop = true;
        this.rbNone.Text = "No default retention";
        //
        // rbGovernance
        //
        this.rbGovernance.AutoSize = true;
        this.rbGovernance.Location = new System.Drawing.Point(0, 28);
        this.rbGovernance.Name = "rbGovernance";
        this.rbGovernance.TabIndex = 1;
        this.rbGovernance.Text = UnitLookup.Instance[1];
        //
        // lblGovernance
        //
        this.lblGovernance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.lblGovernance.Location = new System.Drawing.Point(20, 52);
        this.lblGovernance.Name = "lblGovernance";
        this.lblGovernance.Size = new System.Drawing.Size(600, 20);
        this.lblGovernance.TabIndex = 2;
        this.lblGovernance.Text = "Users with special permissions can still delete or change locked objects.";
        //
        // rbCompliance
        //
        this.rbCompliance.AutoSize = true;
        this.rbCompliance.Location = new System.Drawing.Point(0, 76);
        this.rbCompliance.Name = "rbCompliance";
        this.rbCompliance.TabIndex = 3;
        this.rbCompliance.Text = UnitLookup.Instance[2];
        //
        // lblCompliance
        //
        this.lblCompliance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.lblCompliance.Location = new System.Drawing.Point(20, 100);
        this.lblCompliance.Name = "lblCompliance";
        this.lblCompliance.Size = new System.Drawing.Size(600, 20);
        this.lblCompliance.TabIndex = 4;
        this.lblCompliance.Text = "No user can delete or change locked objects until the retention ends.";
        //
        // SelectorPanel
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.rbNone);
        this.Controls.Add(this.rbGovernance);
        this.Controls.Add(this.lblGovernance);
        this.Controls.Add(this.rbCompliance);
        this.Controls.Add(this.lblCompliance);
        this.Name = "SelectorPanel";
        this.Size = new System.Drawing.Size(626, 120);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
