// MainForm4: the window that the item before Options... in the Tools menu (OnShowMainForm4) opens; its content was lost, so it is the plainest window titled after its menu item, with a Close button (see gp).
internal sealed class MainForm4 : gp
{
    public MainForm4() : base(86816)
    {
    }
}
