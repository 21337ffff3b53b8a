using System.Drawing;
using System.Windows.Forms;

internal sealed partial class KeyValuePair : MainForm6
{
    private Image[] images;

    public KeyValuePair(Base64StateStore pair)
        : base(DefaultSize)
    {
        // Initialize and WireEvents use the designer controls, so this must run first.
        this.InitializeComponent();
        this.Initialize(pair);
        this.WireEvents();
    }

    public Base64StateStore Pair
    {
        get
        {
            var result = new Base64StateStore();
            var keyText = this.txtKey.Text;
            // Null text stays null; other text is trimmed.
            result.Primary = new WildcardPattern { Pattern = null == keyText ? null : keyText.Trim() };
            var valueText = this.txtValue.Text;
            result.Secondary = new WildcardPattern { Pattern = null == valueText ? null : valueText.Trim() };
            result.State = this.panel1.EditorValue;
            result.IsEnabled = this.ckError.Checked;
            return result;
        }

        set
        {
            var key = value.Primary.Pattern;
            this.txtKey.Text = null == key ? null : key.Trim();
            this.txtKey.InitialDirectory = new NameValueEntry(ResourceStrings.GetString(97188) == value.Primary.Pattern ? SessionState.Path : value.Primary.Pattern.Trim('*'), value.Secondary.Pattern.Trim('*')).FullText;
            var text = value.Secondary.Pattern;
            this.txtValue.Text = null == text ? null : text.Trim();
            // Both selectors start browsing from the same folder.
            this.txtValue.InitialDirectory = this.txtKey.InitialDirectory;
            this.panel1.EditorValue = value.State;
            this.ckError.Checked = value.IsEnabled;
        }
    }

    private void Initialize(Base64StateStore pair)
    {
        // A null pair opens the dialog for a new entry; otherwise the given pair is edited.
        if (null == pair)
        {
            this.Pair = new Base64StateStore();
            this.Text = ResourceStrings.GetString(96697);
            this.lbCaption.Text = ResourceStrings.GetString(96705);
            this.lbValue.Text = ResourceStrings.GetString(96761);
            this.btOK.Text = ResourceStrings.GetString(92715);
            // ButtonImages returns this array, so both branches set it before the icon reads
            // element 0.
            this.images = ImageSets2.IconCollection;
            this.pbIcon.Image = this.images[0];
            this.lnkHelp.Click += this.lnkHelpNew_Click;
        }
        else
        {
            this.Pair = pair;
            this.Text = ResourceStrings.GetString(82878);
            this.lbCaption.Text = ResourceStrings.GetString(82878);
            this.lbValue.Text = ResourceStrings.GetString(82901);
            this.btOK.Text = ResourceStrings.GetString(82719);
            this.images = ImageSets2.NamedPlate;
            this.pbIcon.Image = this.images[0];
            this.lnkHelp.Click += this.lnkHelpEdit_Click;
        }

        // Both selectors share the key and value boxes, so a selection in either can update both.
        this.txtKey.PathBox = this.txtKey;
        this.txtKey.NameBox = this.txtValue;
        this.txtValue.PathBox = this.txtKey;
        this.txtValue.NameBox = this.txtValue;
        // The designer starts OK disabled; this syncs it with the entry just loaded.
        this.OnInputChanged();
    }

    private void WireEvents()
    {
        this.txtKey.PathSelected += this.txtKey_PathSelected;
        this.txtValue.PathSelected += this.txtValue_PathSelected;
        this.btOK.Click += this.btOK_Click;
        this.btCancel.Click += this.btCancel_Click;
    }

    protected override void OnInputChanged()
    {
        // Only the editor panel decides; key and value text are not checked.
        this.btOK.Enabled = this.panel1.HasBothValues;
    }
}
