internal sealed partial class ReportForm
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.lbMain = new TextLabel();
            this.txtLink = new EditBox();
            this.lbColon = new HintLabel();
            this.txtKey = new EditBox();
            this.btnCopy = new ActionButton();
            this.lbBucket = new HintLabel();
            this.lbNote = new TextLabel();
            this.lbNoteValue = new EditBox();
            this.lbHelp = new HelpLinkLabel();
            this.lbFolders = new TextLabel();
            this.SuspendLayout();
            // 
            // lbMain
            // 
            this.lbMain.AutoSize = true;
            this.lbMain.Location = new System.Drawing.Point(0, 0);
            this.lbMain.Name = ResourceStrings.GetString(85086);
            this.lbMain.Size = new System.Drawing.Size(98, 16);
            this.lbMain.TabIndex = 52;
            this.lbMain.Text = ResourceStrings.GetString(85037);
            // 
            // txtLink
            // 
            this.txtLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtLink.Location = new System.Drawing.Point(20, 28);
            this.txtLink.Name = ResourceStrings.GetString(85316);
            this.txtLink.ReadOnly = true;
            this.txtLink.Size = new System.Drawing.Size(588, 22);
            this.txtLink.TabIndex = 0;
            // 
            // lbColon
            // 
            this.lbColon.AutoSize = true;
            this.lbColon.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbColon.Location = new System.Drawing.Point(17, 58);
            this.lbColon.Name = ResourceStrings.GetString(85090);
            this.lbColon.Size = new System.Drawing.Size(596, 16);
            this.lbColon.TabIndex = 59;
            this.lbColon.Text = ResourceStrings.GetString(85620);
            // 
            // txtKey
            // 
            this.txtKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtKey.Location = new System.Drawing.Point(20, 118);
            this.txtKey.Name = ResourceStrings.GetString(85359);
            this.txtKey.ReadOnly = true;
            this.txtKey.Size = new System.Drawing.Size(588, 22);
            this.txtKey.TabIndex = 1;
            // 
            // btnCopy
            // 
            this.btnCopy.IconIndex = 4;
            this.btnCopy.Location = new System.Drawing.Point(0, 270);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(4);
            this.btnCopy.Name = ResourceStrings.GetString(85364);
            this.btnCopy.Size = new System.Drawing.Size(339, 36);
            this.btnCopy.TabIndex = 2;
            this.btnCopy.Text = ResourceStrings.GetString(85021);
            this.btnCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCopy.UseVisualStyleBackColor = true;
            // 
            // lbBucket
            // 
            this.lbBucket.AutoSize = true;
            this.lbBucket.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbBucket.Location = new System.Drawing.Point(17, 148);
            this.lbBucket.Name = ResourceStrings.GetString(78749);
            this.lbBucket.Size = new System.Drawing.Size(596, 16);
            this.lbBucket.TabIndex = 60;
            this.lbBucket.Text = ResourceStrings.GetString(85620);
            // 
            // lbNote
            // 
            this.lbNote.AutoSize = true;
            this.lbNote.Location = new System.Drawing.Point(0, 180);
            this.lbNote.Name = ResourceStrings.GetString(85494);
            this.lbNote.Size = new System.Drawing.Size(107, 16);
            this.lbNote.TabIndex = 62;
            this.lbNote.Text = ResourceStrings.GetString(85475);
            // 
            // lbNoteValue
            // 
            this.lbNoteValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lbNoteValue.Location = new System.Drawing.Point(20, 208);
            this.lbNoteValue.Name = ResourceStrings.GetString(85234);
            this.lbNoteValue.ReadOnly = true;
            this.lbNoteValue.Size = new System.Drawing.Size(588, 22);
            this.lbNoteValue.TabIndex = 61;
            // 
            // lbHelp
            // 
            this.lbHelp.AutoSize = true;
            this.lbHelp.Location = new System.Drawing.Point(17, 238);
            this.lbHelp.Name = ResourceStrings.GetString(85469);
            this.lbHelp.Size = new System.Drawing.Size(532, 16);
            this.lbHelp.TabIndex = 3;
            this.lbHelp.TabStop = true;
            this.lbHelp.Text = ResourceStrings.GetString(85147);
            // 
            // lbFolders
            // 
            this.lbFolders.AutoSize = true;
            this.lbFolders.Location = new System.Drawing.Point(0, 90);
            this.lbFolders.Name = ResourceStrings.GetString(85308);
            this.lbFolders.Size = new System.Drawing.Size(124, 16);
            this.lbFolders.TabIndex = 54;
            this.lbFolders.Text = ResourceStrings.GetString(85335);
            // 
            // ReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lbNoteValue);
            this.Controls.Add(this.lbNote);
            this.Controls.Add(this.lbBucket);
            this.Controls.Add(this.lbColon);
            this.Controls.Add(this.lbHelp);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.lbFolders);
            this.Controls.Add(this.txtLink);
            this.Controls.Add(this.lbMain);
            this.Font = new System.Drawing.Font(ResourceStrings.GetString(85266), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = ResourceStrings.GetString(85259);
            this.Size = new System.Drawing.Size(622, 320);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private TextLabel lbMain;
    private EditBox txtLink;
    private HintLabel lbColon;
    private EditBox txtKey;
    private ActionButton btnCopy;
    private HintLabel lbBucket;
    private TextLabel lbNote;
    private EditBox lbNoteValue;
    private HelpLinkLabel lbHelp;
    private TextLabel lbFolders;
}
