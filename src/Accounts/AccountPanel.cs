// AccountPanel: the account editor's panel of one account kind (Amazon S3, S3-compatible storage, China, GovCloud FIPS) with its advanced settings.
internal sealed class AccountPanel : SettingsPanel3
{
    private readonly int kind;
    private readonly BaseForm hostForm;

    public AccountPanel(int kind) : base(1 == kind)
    {
        this.kind = kind;
        hostForm = new BaseForm { Description = Endpoints.ProfileUrl };
    }

    public override System.Windows.Forms.Form HostForm => hostForm;

    public override int PageId => kind;

    public override string Label => Endpoints.LogoutUrl;

    public override ConfigItem3 Cursor
    {
        get
        {
            ConfigItem3 entry = base.Cursor;
            entry.isOptional = hostForm.IsOptional;
            entry.isRepeatable = hostForm.IsRepeatable;
            entry.isSortable = hostForm.IsSortable;
            entry.Visible = hostForm.IsVisible;
            entry.Children = hostForm.Children;
            entry.Metadata = hostForm.Metadata;
            return entry;
        }
        set
        {
            base.Cursor = value;
            hostForm.IsOptional = value.isOptional;
            hostForm.IsRepeatable = value.isRepeatable;
            hostForm.IsSortable = value.isSortable;
            hostForm.IsVisible = value.Visible;
            hostForm.Children = value.Children;
            hostForm.Metadata = value.Metadata;
        }
    }
}
