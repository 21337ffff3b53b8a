sealed partial class DateModeEditor
{
    private System.ComponentModel.IContainer components = null;
    private ChoiceBox comboType;
    private System.Windows.Forms.NumericUpDown nudSize;
    private ExpiryPicker dateTimePicker13;

    /// <summary>
    /// Component Designer generated method
    /// </summary>
    private void InitializeComponent()
    {
        comboType = new ChoiceBox();
        nudSize = new System.Windows.Forms.NumericUpDown();
        dateTimePicker13 = new ExpiryPicker();
        (nudSize as System.ComponentModel.ISupportInitialize).BeginInit();
        SuspendLayout();

        comboType.FormattingEnabled = true;
        comboType.Location = new System.Drawing.Point(3, 3);
        comboType.Name = ResourceStrings.GetString(63489);
        comboType.Size = new System.Drawing.Size(488, 24);
        comboType.TabIndex = 78;
        comboType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

        nudSize.Location = new System.Drawing.Point(3, 33);
        nudSize.Maximum = new decimal(new int[] { 276447232, 23283, 0, 0 });
        nudSize.Name = ResourceStrings.GetString(63760);
        nudSize.Size = new System.Drawing.Size(488, 22);
        nudSize.TabIndex = 76;
        nudSize.Value = new decimal(new int[] { 91, 0, 0, 0 });
        nudSize.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

        dateTimePicker13.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        dateTimePicker13.Location = new System.Drawing.Point(3, 33);
        dateTimePicker13.Name = ResourceStrings.GetString(65498);
        dateTimePicker13.Size = new System.Drawing.Size(488, 23);
        dateTimePicker13.TabIndex = 77;

        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        Controls.Add(comboType);
        Controls.Add(nudSize);
        Controls.Add(dateTimePicker13);
        Margin = new System.Windows.Forms.Padding(4);
        Font = new System.Drawing.Font(ResourceStrings.GetString(63838), 9.75F);
        Name = ResourceStrings.GetString(65454);
        Size = new System.Drawing.Size(494, 59);
        (nudSize as System.ComponentModel.ISupportInitialize).EndInit();
        ResumeLayout(false);
    }
}
