/*
 * Provides a wizard page that collects an alias, a read-only or editable choice, an owner and a
 * duration given as a number plus a unit. Nothing is written while the user edits. When the page
 * becomes hidden, every value is copied into the PackageItem held in Data. The duration is
 * multiplied by 1, 60, 3600 or 86400, depending on the unit index, and stored as text in Comment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


sealed class DurationSettingsPage : PageBase
{
    private IContainer components;
    private TextBox txtOwner;
    private TextLabel lblOwner;
    private TextLabel lblAlias;
    private HintLabel lblAliasHint;
    private TextBox txtAlias;
    private RadioButton rdoReadOnly;
    private RadioButton rdoEditable;
    private TextLabel lblAccess;
    private HintLabel lblAccessHint;
    private HintLabel lblOwnerHint;
    private ChoiceBox cmbDurationUnit;
    private NumericUpDown numDuration;
    private TextLabel lblDuration;
    private HintLabel lblDurationHint;

    public DurationSettingsPage(object context): base(context)
    {
        InitializeComponent();
        // Must run after InitializeComponent, because it selects a unit index, and that needs the
        // combo box items added there.
        LoadSettings();
        SubscribeEvents();
    }

    protected override void LoadSettings()
    {
        BackEnabled = true;
        FinishEnabled = true;
        PageTitle = ResourceStrings.GetString(51875);
        PageDescription = ResourceStrings.GetString(51882);
        // Index 0 has multiplier 1, so a page left untouched stores the number unscaled.
        cmbDurationUnit.SelectedIndex = 0;
    }

    protected override void SubscribeEvents()
    {
    }

    protected override void OnVisibleChanged( System.EventArgs e)
    {
        base.OnVisibleChanged(e);

        PackageItem item = Data as PackageItem;
        // Values are committed only when the page hides, so edits made while it is shown reach the
        // item on leaving.
        if(Visible==false)
        {
            item.IsHidden = true;
            item.Alias = txtAlias.Text;
            item.IsReadOnly = rdoReadOnly.Checked;
            item.Owner = txtOwner.Text;

            // Example: numDuration 2 with index 2 gives 2 * 3600, stored as "7200".
            switch(cmbDurationUnit.SelectedIndex)
            {
            case 0:
                item.Comment = numDuration.Value.ToString();
                break;
            case 1:
                item.Comment = (numDuration.Value * 60).ToString();
                break;
            case 2:
                item.Comment = (numDuration.Value * 3600).ToString();
                break;
            case 3:
                item.Comment = (numDuration.Value * 86400).ToString();
                break;
            // Any other index, such as -1 when nothing is selected, leaves Comment unchanged and
            // only logs an error.
            default:
                Logger.LogError(ResourceStrings.GetString(51936));
                break;
            }
        }
    }

    protected override void Dispose( bool disposing )
    {
        try
        {
            if(disposing&&components!=null)
                components.Dispose();

        } finally {
            base.Dispose( disposing );
        }
    }

    void InitializeComponent()
    {
            txtOwner = new TextBox();
            lblOwner = new TextLabel();
            lblAlias = new TextLabel();
            lblAliasHint = new HintLabel();
            txtAlias = new TextBox();
            rdoReadOnly = new RadioButton();
            rdoEditable = new RadioButton();
            lblAccess = new TextLabel();
            lblAccessHint = new HintLabel();
            lblOwnerHint = new HintLabel();
            cmbDurationUnit = new ChoiceBox();
            numDuration = new NumericUpDown();
            lblDuration = new TextLabel();
            lblDurationHint = new HintLabel();
            ((ISupportInitialize)(numDuration)).BeginInit();
            SuspendLayout();
            txtOwner.Anchor = ((AnchorStyles.Top
            | AnchorStyles.Left)
            | AnchorStyles.Right);
            txtOwner.Location = new Point(45, 230);
            txtOwner.Name = ResourceStrings.GetString(45087);
            txtOwner.Size = new Size(739, 22);
            txtOwner.TabIndex = 77;
            lblOwner.AutoSize = true;
            lblOwner.Location = new Point(25, 204);
            lblOwner.Margin = new Padding(4, 0, 4, 0);
            lblOwner.Name = ResourceStrings.GetString(51794);
            lblOwner.Size = new Size(126, 16);
            lblOwner.TabIndex = 76;
            lblOwner.Text = ResourceStrings.GetString(51825);
            lblAlias.AutoSize = true;
            lblAlias.Location = new Point(25, 16);
            lblAlias.Margin = new Padding(4, 0, 4, 0);
            lblAlias.Name = ResourceStrings.GetString(51257);
            lblAlias.Size = new Size(67, 16);
            lblAlias.TabIndex = 74;
            lblAlias.Text = ResourceStrings.GetString(51244);
            lblAliasHint.AutoSize = true;
            lblAliasHint.ForeColor = SystemColors.ControlDark;
            lblAliasHint.Location = new Point(43, 75);
            lblAliasHint.Name = ResourceStrings.GetString(52926);
            lblAliasHint.Size = new Size(525, 16);
            lblAliasHint.TabIndex = 78;
            lblAliasHint.Text = ResourceStrings.GetString(52909);
            txtAlias.Anchor = ((AnchorStyles.Top
            | AnchorStyles.Left)
            | AnchorStyles.Right);
            txtAlias.Location = new Point(45, 46);
            txtAlias.MaxLength = 128;
            txtAlias.Name = ResourceStrings.GetString(51448);
            txtAlias.Size = new Size(739, 22);
            txtAlias.TabIndex = 80;
            rdoReadOnly.AutoSize = true;
            rdoReadOnly.Location = new Point(242, 134);
            rdoReadOnly.Name = ResourceStrings.GetString(45223);
            rdoReadOnly.Size = new Size(101, 20);
            rdoReadOnly.TabIndex = 85;
            rdoReadOnly.Text = ResourceStrings.GetString(45255);
            rdoReadOnly.UseVisualStyleBackColor = true;
            rdoEditable.AutoSize = true;
            rdoEditable.Checked = true;
            rdoEditable.Location = new Point(46, 134);
            rdoEditable.Name = ResourceStrings.GetString(52795);
            rdoEditable.Size = new Size(137, 20);
            rdoEditable.TabIndex = 84;
            rdoEditable.TabStop = true;
            rdoEditable.Text = ResourceStrings.GetString(52824);
            rdoEditable.UseVisualStyleBackColor = true;
            lblAccess.AutoSize = true;
            lblAccess.Location = new Point(25, 110);
            lblAccess.Margin = new Padding(4, 0, 4, 0);
            lblAccess.Name = ResourceStrings.GetString(45260);
            lblAccess.Size = new Size(135, 16);
            lblAccess.TabIndex = 83;
            lblAccess.Text = ResourceStrings.GetString(45284);
            lblAccessHint.Anchor = ((AnchorStyles.Top
            | AnchorStyles.Left)
            | AnchorStyles.Right);
            lblAccessHint.BackColor = SystemColors.Control;
            lblAccessHint.BorderStyle = BorderStyle.None;
            lblAccessHint.ForeColor = SystemColors.ControlDark;
            lblAccessHint.Location = new Point(46, 160);
            lblAccessHint.Name = ResourceStrings.GetString(45547);
            lblAccessHint.Size = new Size(744, 35);
            lblAccessHint.TabIndex = 86;
            lblAccessHint.Text = ResourceStrings.GetString(51820);
            lblOwnerHint.Anchor = ((AnchorStyles.Top
            | AnchorStyles.Left)
            | AnchorStyles.Right);
            lblOwnerHint.BackColor = SystemColors.Control;
            lblOwnerHint.BorderStyle = BorderStyle.None;
            lblOwnerHint.ForeColor = SystemColors.ControlDark;
            lblOwnerHint.Location = new Point(46, 256);
            lblOwnerHint.Name = ResourceStrings.GetString(45327);
            lblOwnerHint.Size = new Size(744, 35);
            lblOwnerHint.TabIndex = 87;
            lblOwnerHint.Text = ResourceStrings.GetString(45348);
            cmbDurationUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDurationUnit.FormattingEnabled = true;
            cmbDurationUnit.Items.AddRange(new object[]{ResourceStrings.GetString(53143),
            ResourceStrings.GetString(53173),
            ResourceStrings.GetString(53186),
            ResourceStrings.GetString(53196)});
            cmbDurationUnit.Location = new Point(131, 333);
            cmbDurationUnit.Name = ResourceStrings.GetString(53239);
            cmbDurationUnit.Size = new Size(100, 24);
            cmbDurationUnit.TabIndex = 90;
            numDuration.Location = new Point(46, 333);
            numDuration.Name = ResourceStrings.GetString(53244);
            numDuration.Size = new Size(54, 22);
            numDuration.TabIndex = 89;
            lblDuration.AutoSize = true;
            lblDuration.Location = new Point(25, 303);
            lblDuration.Margin = new Padding(4, 0, 4, 0);
            lblDuration.Name = ResourceStrings.GetString(51267);
            lblDuration.Size = new Size(205, 16);
            lblDuration.TabIndex = 88;
            lblDuration.Text = ResourceStrings.GetString(51319);
            lblDurationHint.Anchor = ((AnchorStyles.Top
            | AnchorStyles.Left)
            | AnchorStyles.Right);
            lblDurationHint.BackColor = SystemColors.Control;
            lblDurationHint.BorderStyle = BorderStyle.None;
            lblDurationHint.ForeColor = SystemColors.ControlDark;
            lblDurationHint.Location = new Point(28, 363);
            lblDurationHint.Name = ResourceStrings.GetString(51283);
            lblDurationHint.Size = new Size(762, 37);
            lblDurationHint.TabIndex = 91;
            lblDurationHint.Text = ResourceStrings.GetString(53216);
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(lblDurationHint);
            Controls.Add(cmbDurationUnit);
            Controls.Add(numDuration);
            Controls.Add(lblDuration);
            Controls.Add(lblOwnerHint);
            Controls.Add(lblAccessHint);
            Controls.Add(rdoReadOnly);
            Controls.Add(rdoEditable);
            Controls.Add(lblAccess);
            Controls.Add(txtAlias);
            Controls.Add(lblAliasHint);
            Controls.Add(txtOwner);
            Controls.Add(lblOwner);
            Controls.Add(lblAlias);
            Font = new Font(ResourceStrings.GetString(51216), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            Margin = new Padding(4);
            Name = ResourceStrings.GetString(52742);
            Size = new Size(800, 415);
            ((ISupportInitialize)(numDuration)).EndInit();
            ResumeLayout(false);
            PerformLayout();
    }
}
