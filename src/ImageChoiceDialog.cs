/*
 * Hosts a dialog that edits a ConditionBase through two pattern boxes, an enabled check box and a
 * SettingsSelector whose panels are created here. The constructor builds the designer controls,
 * fills them from the given condition (or from a new EmptyCondition when null is passed), and only
 * then attaches event handlers. Reading FormData writes the box contents back onto the object held
 * as the selector's Owner. The selector's minimum height sets the form's minimum size, recomputed
 * on DPI changes and whenever the selector reports Applied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ImageChoiceDialog : MainForm6
{
    private static readonly Size DlgSize = new Size( 700, 520 );

    /// <summary>
    /// Chooses the image set behind ButtonImages; it must be assigned before ButtonImages is read.
    /// </summary>
    private Func<Image[]> _imageSource;

    private SettingsSelector _selector;

    public ImageChoiceDialog( ConditionBase condition )
        : base( DlgSize )
    {
        InitializeComponent();
        InitializeContent( condition );
        HookEvents();
    }

    #region ConditionBase Utility

    public ConditionBase FormData
    {
        get
        {
            // Returns the same object the setter stored in Owner, updated in place rather than
            // copied.
            ConditionBase condition = _selector.Owner;
            condition.Primary = new WildcardPattern { Pattern = _name.Text };
            condition.Secondary = new WildcardPattern { Pattern = _optionalPath.Text };
            condition.IsEnabled = _enabledCheckBox.Checked;
            return condition;
        }

        set
        {
            _name.Text = value.Primary.Pattern;
            // Patterns have '*' stripped from both ends, so a primary of "*logs*" gives "logs"; a
            // primary equal to the resource string is replaced by SessionState.Path.
            _name.InitialDirectory = new NameValueEntry(
                ResourceStrings.GetString( 13639 ) == value.Primary.Pattern ? SessionState.Path : value.Primary.Pattern.Trim( '*' ),
                value.Secondary.Pattern.Trim( '*' ) ).FullText;
            _optionalPath.Text = value.Secondary.Pattern;
            _optionalPath.InitialDirectory = _name.InitialDirectory;
            _selector.Owner = value;
            _enabledCheckBox.Checked = value.IsEnabled;
        }
    }

    #endregion ConditionBase Utility

    private void InitializeContent( ConditionBase condition )
    {
        var selector = new SettingsSelector();
        selector.Location = new Point( 13, 277 );
        selector.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        selector.TabIndex = 2;
        selector.ItemList = new PanelBase[] { new InfoPanel(), new OptionsPanel(), new SettingsEditor() };
        _selector = selector;
        Controls.Add( selector );

        // A null condition selects add mode; otherwise the passed object is edited, so the title,
        // texts, image set and help topic differ between the two branches.
        if ( condition == null )
        {
            FormData = new EmptyCondition();
            Text = ResourceStrings.GetString( 12041 );
            _banner.Text = ResourceStrings.GetString( 12212 );
            _nameLabel.Text = ResourceStrings.GetString( 10314 );
            _okButton.Text = ResourceStrings.GetString( 11945 );
            // Set before the next line, which reads ButtonImages and so calls this delegate.
            _imageSource = () => IconSets3.TreeIconSet;
            _picture.Image = ButtonImages[ 0 ];
            _helpLink.Click += OnAddHelpClick;
        }
        else
        {
            FormData = condition;
            Text = ResourceStrings.GetString( 11992 );
            _banner.Text = ResourceStrings.GetString( 11992 );
            _nameLabel.Text = ResourceStrings.GetString( 12007 );
            _okButton.Text = ResourceStrings.GetString( 11989 );
            _imageSource = () => IconSets3.StatusIconSet;
            _picture.Image = ButtonImages[ 0 ];
            _helpLink.Click += OnEditHelpClick;
        }

        // Runs after the selector's ItemList is set, since the layout depends on the selector's
        // MinimumSize.
        LayoutSelector( true, ControlDpi.Of(this) );

        // Both selectors share the same pair: _name as the path box and _optionalPath as the name
        // box, replacing the null PathBox set by the designer.
        _name.PathBox = _name;
        _name.NameBox = _optionalPath;
        _optionalPath.PathBox = _name;
        _optionalPath.NameBox = _optionalPath;
    }

    private void HookEvents()
    {
        _name.PathSelected += OnPrimaryPathSelected;
        _optionalPath.PathSelected += OnSecondaryPathSelected;
        HookKeyDown( _selector );
        _selector.Committed += OnSelectorCommitted;
        _selector.Changed += OnSelectorChanged;
        _selector.Applied += OnSelectorApplied;
        _okButton.Click += OnOkClick;
        _cancelButton.Click += OnCancelClick;
    }

    protected override void ApplyDpiScaling( int dpi )
    {
        base.ApplyDpiScaling( dpi );

        // Skipped while _selector is still unassigned or has no minimum size yet.
        if ( _selector != null && !_selector.MinimumSize.IsEmpty )
        {
            LayoutSelector( false, dpi );
        }
    }

    private void LayoutSelector( bool resize, int dpi )
    {
        var minimum = new Size(
            DpiScaling.ScaleValue( _selector.MinimumSize.Width, dpi ),
            DpiScaling.ScaleValue( _selector.MinimumSize.Height, dpi ) );

        // Width is the larger of 700 and the selector width plus 52; height is the 277 offset plus
        // the selector height plus 150, all scaled. For example, with unscaled values, a 600x200
        // minimum gives a 700x627 form minimum.
        MinimumSize = new Size(
            Math.Max( DpiScaling.ScaleValue( 700, dpi ), minimum.Width + DpiScaling.ScaleValue( 52, dpi ) ),
            DpiScaling.ScaleValue( 277, dpi ) + minimum.Height + DpiScaling.ScaleValue( 150, dpi ) );

        if ( resize )
        {
            Height = MinimumSize.Height;
        }

        _selector.Location = new Point( DpiScaling.ScaleValue( 13, dpi ), DpiScaling.ScaleValue( 277, dpi ) );
        // The selector is stretched to the client width less 26, which leaves a 13 margin on each
        // side, and its height is fixed at its scaled minimum.
        _selector.Size = new Size( ClientSize.Width - DpiScaling.ScaleValue( 26, dpi ), minimum.Height );
    }

    #region Sized Bitmaps
    protected override Button DefaultButton => _okButton;

    protected override PictureBox LogoBox => _picture;

    protected override Image[] ButtonImages => _imageSource();
    #endregion Sized Bitmaps

    protected override void OnInputChanged()
    {
        // OK stays disabled while the selector reports it cannot edit.
        _okButton.Enabled = _selector.CanEdit;
    }

    #region Events
    private void OnAddHelpClick( object sender, EventArgs e )
    {
        ShowHelpTopic( Endpoints.MailLinks.MailTemplates.Reset );
    }

    private void OnEditHelpClick( object sender, EventArgs e )
    {
        ShowHelpTopic( Endpoints.MailLinks.MailTemplates.Invoice );
    }

    private void OnPrimaryPathSelected( object sender, EventArgs e )
    {
        _optionalPath.Text += ResourceStrings.GetString( 496 );
    }

    private void OnSecondaryPathSelected( object sender, EventArgs e )
    {
        _optionalPath.Text += ResourceStrings.GetString( 49 );
    }

    private void OnSelectorCommitted( object sender, EventArgs e )
    {
        // Treats a commit inside the selector like pressing OK, including the validation in
        // OnOkClick.
        DefaultButton.PerformClick();
    }

    private void OnSelectorChanged( object sender, EventArgs e )
    {
        OnInputChanged();
    }

    private void OnSelectorApplied( object sender, EventArgs e )
    {
        LayoutSelector( true, ControlDpi.Of(this) );
    }

    private void OnOkClick( object sender, EventArgs e )
    {
        // If validation fails, the dialog stays open.
        if ( _selector.Validate() )
        {
            CloseWithResult( DialogResult.OK );
        }
    }

    private void OnCancelClick( object sender, EventArgs e )
    {
        CloseWithResult( DialogResult.Cancel );
    }
    #endregion Events
}
