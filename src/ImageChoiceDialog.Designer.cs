using System.Drawing;
using System.Windows.Forms;

partial class ImageChoiceDialog
{
    private System.ComponentModel.IContainer components = null;

    private PictureBox _picture;

    private TextLabel _nameLabel;

    private TextLabel _banner;

    private ActionButton _cancelButton;

    private ActionButton _okButton;

    private SeparatorLine _separator;

    private AutoCompletePathSelector _name;

    private TextLabel _collapsedPathListTitle;

    private HintLabel _nameHint;

    private HelpLinkLabel _helpLink;

    private AutoCompletePathSelector _optionalPath;

    private TextLabel _optionalPathLabel;

    private HintLabel _collapsedPathList;

    private HintLabel _footerHint;

    private CheckBox _enabledCheckBox;

    protected override void Dispose( bool disposing )
    {
        if ( disposing )
        {
            components?.Dispose();
        }

        base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
        _picture = new PictureBox();
        _nameLabel = new TextLabel();
        _banner = new TextLabel();
        _cancelButton = new ActionButton();
        _okButton = new ActionButton();
        _separator = new SeparatorLine();
        _name = new AutoCompletePathSelector();
        _collapsedPathListTitle = new TextLabel();
        _nameHint = new HintLabel();
        _helpLink = new HelpLinkLabel();
        _optionalPath = new AutoCompletePathSelector();
        _optionalPathLabel = new TextLabel();
        _collapsedPathList = new HintLabel();
        _footerHint = new HintLabel();
        _enabledCheckBox = new CheckBox();
        ( (System.ComponentModel.ISupportInitialize)_picture ).BeginInit();
        SuspendLayout();

        _picture.Location = new Point( 16, 15 );
        _picture.Margin = new Padding( 4 );
        _picture.Name = ResourceStrings.GetString( 11649 );
        _picture.Size = new Size( 48, 48 );
        _picture.SizeMode = PictureBoxSizeMode.AutoSize;
        _picture.TabIndex = 0;
        _picture.TabStop = false;


        _nameLabel.AutoSize = true;
        _nameLabel.Location = new Point( 79, 47 );
        _nameLabel.Margin = new Padding( 4, 0, 4, 0 );
        _nameLabel.Name = ResourceStrings.GetString( 4567 );
        _nameLabel.Size = new Size( 163, 16 );
        _nameLabel.TabIndex = 4;
        _nameLabel.Text = ResourceStrings.GetString( 4779 );


        _banner.AutoSize = true;
        _banner.Font = new Font( ResourceStrings.GetString( 4884 ), 10.75F, FontStyle.Bold, GraphicsUnit.Point, 204 );
        _banner.Location = new Point( 79, 15 );
        _banner.Margin = new Padding( 4, 0, 4, 0 );
        _banner.Name = ResourceStrings.GetString( 4801 );
        _banner.Size = new Size( 187, 16 );
        _banner.TabIndex = 14;
        _banner.Text = ResourceStrings.GetString( 8168 );


        _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _cancelButton.IconIndex = 2;
        _cancelButton.Location = new Point( 600, 452 );
        _cancelButton.Margin = new Padding( 4 );
        _cancelButton.Name = ResourceStrings.GetString( 4837 );
        _cancelButton.Padding = new Padding( 5, 0, 0, 0 );
        _cancelButton.Size = new Size( 100, 36 );
        _cancelButton.TabIndex = 5;
        _cancelButton.Text = ResourceStrings.GetString( 4841 );
        _cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        _cancelButton.UseVisualStyleBackColor = true;


        _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _okButton.AutoSize = true;
        _okButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        _okButton.IconIndex = 1;
        _okButton.Location = new Point( 476, 452 );
        _okButton.Margin = new Padding( 4 );
        _okButton.MinimumSize = new Size( 100, 36 );
        _okButton.Name = ResourceStrings.GetString( 6787 );
        _okButton.Padding = new Padding( 5, 0, 5, 0 );
        _okButton.Size = new Size( 116, 36 );
        _okButton.TabIndex = 4;
        _okButton.Text = ResourceStrings.GetString( 6795 );
        _okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        _okButton.UseVisualStyleBackColor = true;


        _separator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _separator.Location = new Point( 16, 81 );
        _separator.Name = ResourceStrings.GetString( 4852 );
        _separator.Size = new Size( 684, 2 );
        _separator.TabIndex = 35;
        _separator.TabStop = false;


        _name.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _name.PathBox = null;
        _name.Location = new Point( 34, 123 );
        _name.Name = ResourceStrings.GetString( 4646 );
        _name.Size = new Size( 666, 22 );
        _name.TabIndex = 0;


        _collapsedPathListTitle.AutoSize = true;
        _collapsedPathListTitle.Location = new Point( 13, 97 );
        _collapsedPathListTitle.Name = ResourceStrings.GetString( 6831 );
        _collapsedPathListTitle.Size = new Size( 140, 16 );
        _collapsedPathListTitle.TabIndex = 53;
        _collapsedPathListTitle.Text = ResourceStrings.GetString( 8129 );


        _nameHint.AutoSize = true;
        _nameHint.ForeColor = SystemColors.ControlDarkDark;
        _nameHint.Location = new Point( 31, 153 );
        _nameHint.Name = ResourceStrings.GetString( 7119 );
        _nameHint.Size = new Size( 575, 16 );
        _nameHint.TabIndex = 52;
        _nameHint.Text = ResourceStrings.GetString( 7140 );


        _helpLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        _helpLink.AutoSize = true;
        _helpLink.Location = new Point( 628, 9 );
        _helpLink.Name = ResourceStrings.GetString( 4930 );
        _helpLink.Size = new Size( 73, 16 );
        _helpLink.TabIndex = 6;
        _helpLink.TabStop = true;
        _helpLink.Text = ResourceStrings.GetString( 4967 );


        _optionalPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _optionalPath.PathBox = null;
        _optionalPath.Location = new Point( 34, 213 );
        _optionalPath.Name = ResourceStrings.GetString( 7030 );
        _optionalPath.Size = new Size( 666, 22 );
        _optionalPath.TabIndex = 1;


        _optionalPathLabel.AutoSize = true;
        _optionalPathLabel.Location = new Point( 13, 187 );
        _optionalPathLabel.Name = ResourceStrings.GetString( 7021 );
        _optionalPathLabel.Size = new Size( 167, 16 );
        _optionalPathLabel.TabIndex = 72;
        _optionalPathLabel.Text = ResourceStrings.GetString( 4626 );


        _collapsedPathList.AutoSize = true;
        _collapsedPathList.ForeColor = SystemColors.ControlDarkDark;
        _collapsedPathList.Location = new Point( 31, 243 );
        _collapsedPathList.Name = ResourceStrings.GetString( 4616 );
        _collapsedPathList.Size = new Size( 623, 16 );
        _collapsedPathList.TabIndex = 71;
        _collapsedPathList.Text = ResourceStrings.GetString( 4648 );


        _footerHint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        _footerHint.AutoSize = true;
        _footerHint.ForeColor = SystemColors.ControlDarkDark;
        _footerHint.Location = new Point( 13, 417 );
        _footerHint.Name = ResourceStrings.GetString( 5877 );
        _footerHint.Size = new Size( 519, 16 );
        _footerHint.TabIndex = 74;
        _footerHint.Text = ResourceStrings.GetString( 5227 );


        _enabledCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        _enabledCheckBox.AutoSize = true;
        _enabledCheckBox.Location = new Point( 16, 392 );
        _enabledCheckBox.Margin = new Padding( 0 );
        _enabledCheckBox.Name = ResourceStrings.GetString( 11692 );
        _enabledCheckBox.Size = new Size( 78, 20 );
        _enabledCheckBox.TabIndex = 3;
        _enabledCheckBox.Text = ResourceStrings.GetString( 5100 );
        _enabledCheckBox.BackColor = Color.Transparent;
        _enabledCheckBox.UseVisualStyleBackColor = true;

        AutoScaleDimensions = new SizeF( 96F, 96F );
        AutoScaleMode = AutoScaleMode.Dpi;

        ClientSize = new Size( 713, 501 );
        Controls.Add( _footerHint );
        Controls.Add( _enabledCheckBox );
        Controls.Add( _optionalPath );
        Controls.Add( _optionalPathLabel );
        Controls.Add( _collapsedPathList );
        Controls.Add( _helpLink );
        Controls.Add( _name );
        Controls.Add( _collapsedPathListTitle );
        Controls.Add( _nameHint );
        Controls.Add( _separator );
        Controls.Add( _okButton );
        Controls.Add( _cancelButton );
        Controls.Add( _banner );
        Controls.Add( _nameLabel );
        Controls.Add( _picture );
        Font = new Font( ResourceStrings.GetString( 4884 ), 9.75F );
        Margin = new Padding( 4 );
        Name = ResourceStrings.GetString( 4951 );
        StartPosition = FormStartPosition.Manual;
        Text = ResourceStrings.GetString( 7994 );
        ( (System.ComponentModel.ISupportInitialize)_picture ).EndInit();
        ResumeLayout( false );
        PerformLayout();
    }
}
