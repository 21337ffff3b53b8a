sealed partial class SettingsDialog5 : SettingsPanel3
{
    public SettingsDialog5()
    {
        // Built before InitializeComponent, so Cursor's getter and setter always find a host form
        // to read and write.
        hostForm = new BaseForm
        {
            Description = Endpoints.ItemLinks.ItemActions.ArchiveAll
        };

        InitializeComponent();
    }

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
}
