internal sealed partial class EndpointSourcePanel
{
    private System.ComponentModel.IContainer components;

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
        System.ComponentModel.ComponentResourceManager resources;
        resources = new System.ComponentModel.ComponentResourceManager(typeof(EndpointSourcePanel));
        this.sourceLabel = new TextLabel();
        this.existingRadioButton = new System.Windows.Forms.RadioButton();
        this.customRadioButton = new System.Windows.Forms.RadioButton();
        this.addressTextBox = new System.Windows.Forms.TextBox();
        this.addressHintLabel = new TextLabel();
        this.protocolLabel = new TextLabel();
        this.httpRadioButton = new System.Windows.Forms.RadioButton();
        this.httpsRadioButton = new System.Windows.Forms.RadioButton();
        this.httpPortLabel = new TextLabel();
        this.httpsPortLabel = new TextLabel();
        this.tagsLabel = new TextLabel();
        this.tagsTextBox = new System.Windows.Forms.TextBox();
        this.tagsHintLabel = new HintLabel();
        this.httpPortUpDown = new System.Windows.Forms.NumericUpDown();
        this.httpsPortUpDown = new System.Windows.Forms.NumericUpDown();
        this.existingSelector = new PathSelector();
        ((System.ComponentModel.ISupportInitialize) (this.httpPortUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize) (this.httpsPortUpDown)).BeginInit();
        this.SuspendLayout();
        // 
        // sourceLabel
        // 
        this.sourceLabel.AutoSize = true;
        this.sourceLabel.Location = new System.Drawing.Point(25, 16);
        this.sourceLabel.Name = ResourceStrings.GetString(39762);
        this.sourceLabel.Size = new System.Drawing.Size(113, 16);
        this.sourceLabel.TabIndex = 0;
        this.sourceLabel.Text = ResourceStrings.GetString(39751);
        // 
        // existingRadioButton
        // 
        this.existingRadioButton.AutoCheck = false;
        this.existingRadioButton.AutoSize = true;
        this.existingRadioButton.Checked = true;
        this.existingRadioButton.Location = new System.Drawing.Point(43, 47);
        this.existingRadioButton.Name = ResourceStrings.GetString(39643);
        this.existingRadioButton.Size = new System.Drawing.Size(140, 20);
        this.existingRadioButton.TabIndex = 1;
        this.existingRadioButton.TabStop = true;
        this.existingRadioButton.Text = ResourceStrings.GetString(39677);
        this.existingRadioButton.UseVisualStyleBackColor = true;
        // 
        // customRadioButton
        // 
        this.customRadioButton.AutoCheck = false;
        this.customRadioButton.AutoSize = true;
        this.customRadioButton.Location = new System.Drawing.Point(43, 88);
        this.customRadioButton.Name = ResourceStrings.GetString(38128);
        this.customRadioButton.Size = new System.Drawing.Size(111, 20);
        this.customRadioButton.TabIndex = 2;
        this.customRadioButton.Text = ResourceStrings.GetString(38125);
        this.customRadioButton.UseVisualStyleBackColor = true;
        // 
        // addressTextBox
        // 
        this.addressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right));
        this.addressTextBox.Enabled = false;
        this.addressTextBox.Location = new System.Drawing.Point(262, 87);
        this.addressTextBox.Name = ResourceStrings.GetString(39795);
        this.addressTextBox.Size = new System.Drawing.Size(522, 22);
        this.addressTextBox.TabIndex = 4;
        // 
        // addressHintLabel
        // 
        this.addressHintLabel.AutoSize = true;
        this.addressHintLabel.Enabled = false;
        this.addressHintLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.addressHintLabel.Location = new System.Drawing.Point(259, 112);
        this.addressHintLabel.Name = ResourceStrings.GetString(33141);
        this.addressHintLabel.Size = new System.Drawing.Size(189, 16);
        this.addressHintLabel.TabIndex = 55;
        this.addressHintLabel.Text = ResourceStrings.GetString(37992);
        // 
        // protocolLabel
        // 
        this.protocolLabel.AutoSize = true;
        this.protocolLabel.Enabled = false;
        this.protocolLabel.Location = new System.Drawing.Point(40, 142);
        this.protocolLabel.Name = ResourceStrings.GetString(39821);
        this.protocolLabel.Size = new System.Drawing.Size(376, 16);
        this.protocolLabel.TabIndex = 56;
        this.protocolLabel.Text = ResourceStrings.GetString(32960);
        // 
        // httpRadioButton
        // 
        this.httpRadioButton.AutoCheck = false;
        this.httpRadioButton.AutoSize = true;
        this.httpRadioButton.Enabled = false;
        this.httpRadioButton.Location = new System.Drawing.Point(68, 171);
        this.httpRadioButton.Name = ResourceStrings.GetString(32769);
        this.httpRadioButton.Size = new System.Drawing.Size(92, 20);
        this.httpRadioButton.TabIndex = 57;
        this.httpRadioButton.Text = ResourceStrings.GetString(37918);
        this.httpRadioButton.UseVisualStyleBackColor = true;
        // 
        // httpsRadioButton
        // 
        this.httpsRadioButton.AutoCheck = false;
        this.httpsRadioButton.AutoSize = true;
        this.httpsRadioButton.Checked = true;
        this.httpsRadioButton.Enabled = false;
        this.httpsRadioButton.Location = new System.Drawing.Point(262, 171);
        this.httpsRadioButton.Name = ResourceStrings.GetString(32806);
        this.httpsRadioButton.Size = new System.Drawing.Size(390, 20);
        this.httpsRadioButton.TabIndex = 58;
        this.httpsRadioButton.Text = ResourceStrings.GetString(32840);
        this.httpsRadioButton.UseVisualStyleBackColor = true;
        // 
        // httpPortLabel
        // 
        this.httpPortLabel.AutoSize = true;
        this.httpPortLabel.Enabled = false;
        this.httpPortLabel.Location = new System.Drawing.Point(40, 214);
        this.httpPortLabel.Name = ResourceStrings.GetString(39778);
        this.httpPortLabel.Size = new System.Drawing.Size(190, 16);
        this.httpPortLabel.TabIndex = 59;
        this.httpPortLabel.Text = ResourceStrings.GetString(39582);
        // 
        // httpsPortLabel
        // 
        this.httpsPortLabel.AutoSize = true;
        this.httpsPortLabel.Enabled = false;
        this.httpsPortLabel.Location = new System.Drawing.Point(40, 256);
        this.httpsPortLabel.Name = ResourceStrings.GetString(39897);
        this.httpsPortLabel.Size = new System.Drawing.Size(206, 16);
        this.httpsPortLabel.TabIndex = 60;
        this.httpsPortLabel.Text = ResourceStrings.GetString(39924);
        this.tagsLabel.AutoSize = true;
        this.tagsLabel.Location = new System.Drawing.Point(25, 286);
        this.tagsLabel.Name = ResourceStrings.GetString(34700);
        this.tagsLabel.Size = new System.Drawing.Size(65, 16);
        this.tagsLabel.TabIndex = 63;
        this.tagsLabel.Text = ResourceStrings.GetString(34741);
        // 
        // tagsTextBox
        // 
        this.tagsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.tagsTextBox.Location = new System.Drawing.Point(44, 311);
        this.tagsTextBox.Multiline = true;
        this.tagsTextBox.Name = ResourceStrings.GetString(39611);
        this.tagsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.tagsTextBox.Size = new System.Drawing.Size(740, 36);
        this.tagsTextBox.TabIndex = 66;
        // 
        // tagsHintLabel
        // 
        this.tagsHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.tagsHintLabel.BackColor = System.Drawing.SystemColors.Control;
        this.tagsHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.tagsHintLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.tagsHintLabel.Location = new System.Drawing.Point(44, 353);
        this.tagsHintLabel.Name = ResourceStrings.GetString(39084);
        this.tagsHintLabel.Size = new System.Drawing.Size(740, 49);
        this.tagsHintLabel.TabIndex = 67;
        this.tagsHintLabel.Text = resources.GetString(ResourceStrings.GetString(39149));
        // 
        // httpPortUpDown
        // 
        this.httpPortUpDown.Enabled = false;
        this.httpPortUpDown.Location = new System.Drawing.Point(262, 212);
        this.httpPortUpDown.Maximum = new decimal(new int[] {65536, 0, 0, 0});
        this.httpPortUpDown.Minimum = new decimal(new int[] {1, 0, 0, 0});
        this.httpPortUpDown.Name = ResourceStrings.GetString(39853);
        this.httpPortUpDown.Size = new System.Drawing.Size(120, 22);
        this.httpPortUpDown.TabIndex = 68;
        this.httpPortUpDown.Value = new decimal(new int[] {80, 0, 0, 0});
        // 
        // httpsPortUpDown
        // 
        this.httpsPortUpDown.Enabled = false;
        this.httpsPortUpDown.Location = new System.Drawing.Point(262, 254);
        this.httpsPortUpDown.Maximum = new decimal(new int[] {65536, 0, 0, 0});
        this.httpsPortUpDown.Minimum = new decimal(new int[] {1, 0, 0, 0});
        this.httpsPortUpDown.Name = ResourceStrings.GetString(39584);
        this.httpsPortUpDown.Size = new System.Drawing.Size(120, 22);
        this.httpsPortUpDown.TabIndex = 69;
        this.httpsPortUpDown.Value = new decimal(new int[] {443, 0, 0, 0});
        // 
        // existingSelector
        // 
        this.existingSelector.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right));
        this.existingSelector.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.existingSelector.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
        this.existingSelector.Location = new System.Drawing.Point(262, 45);
        this.existingSelector.Name = ResourceStrings.GetString(32937);
        this.existingSelector.Size = new System.Drawing.Size(522, 22);
        this.existingSelector.TabIndex = 70;
        // 
        // EndpointSourcePanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.existingSelector);
        this.Controls.Add(this.httpsPortUpDown);
        this.Controls.Add(this.httpPortUpDown);
        this.Controls.Add(this.tagsHintLabel);
        this.Controls.Add(this.tagsTextBox);
        this.Controls.Add(this.tagsLabel);
        this.Controls.Add(this.httpsPortLabel);
        this.Controls.Add(this.httpPortLabel);
        this.Controls.Add(this.httpsRadioButton);
        this.Controls.Add(this.httpRadioButton);
        this.Controls.Add(this.protocolLabel);
        this.Controls.Add(this.addressHintLabel);
        this.Controls.Add(this.addressTextBox);
        this.Controls.Add(this.customRadioButton);
        this.Controls.Add(this.existingRadioButton);
        this.Controls.Add(this.sourceLabel);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(39708), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) (204));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(38057);
        this.Size = new System.Drawing.Size(800, 415);
        ((System.ComponentModel.ISupportInitialize) (this.httpPortUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.httpsPortUpDown)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.RadioButton existingRadioButton;
    private System.Windows.Forms.RadioButton customRadioButton;
    private System.Windows.Forms.TextBox addressTextBox;
    private TextLabel addressHintLabel;
    private TextLabel protocolLabel;
    private System.Windows.Forms.RadioButton httpRadioButton;
    private System.Windows.Forms.RadioButton httpsRadioButton;
    private TextLabel httpPortLabel;
    private TextLabel httpsPortLabel;
    private TextLabel tagsLabel;
    private System.Windows.Forms.TextBox tagsTextBox;
    private HintLabel tagsHintLabel;
    private System.Windows.Forms.NumericUpDown httpPortUpDown;
    private System.Windows.Forms.NumericUpDown httpsPortUpDown;
    private PathSelector existingSelector;
    private TextLabel sourceLabel;
}
