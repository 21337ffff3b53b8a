partial class SettingsSelector
{
    private System.ComponentModel.IContainer components = null;
}
