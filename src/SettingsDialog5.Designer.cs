partial class SettingsDialog5
{
    private BaseForm hostForm;
    private System.ComponentModel.IContainer components = null;

    public override System.Windows.Forms.Form HostForm
    {
        get
        {
            return hostForm;
        }
    }

    public override int PageId
    {
        get
        {
            return 3;
        }
    }

    public override ConfigItem3 Cursor
    {
        get
        {
            return new DefaultHandler
            {
                Pattern = base.Cursor.Pattern,
                Filter = base.Cursor.Filter,
                Id = base.Cursor.Id,
                Active = base.Cursor.Active,

                isOptional = hostForm.IsOptional,
                isRepeatable = hostForm.IsRepeatable,
                isSortable = hostForm.IsSortable,
                Visible = hostForm.IsVisible,
                Children = hostForm.Children,
                Metadata = hostForm.Metadata
            };
        }

        set
        {
            base.Cursor = value;
            hostForm.Metadata = value.Metadata;
            hostForm.IsRepeatable = value.isRepeatable;
            hostForm.IsOptional = value.isOptional;
            hostForm.Children = value.Children;
            hostForm.IsVisible = value.Visible;
            hostForm.IsSortable = value.isSortable;
        }
    }

    private void InitializeComponent()
    {
    this.SuspendLayout();
    // 
    // LaufwerkEingabe
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    this.Name = "LaufwerkEingabe";
    this.ResumeLayout(false);

    }

    public override string Label
    {
        get
        {
            return Endpoints.ItemLinks.ItemActions.Archive;
        }
    }
}
