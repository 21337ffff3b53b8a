// Tk: texts of the console password dialog (PageSelectionDialog) that are not in the string table: the line naming the IAM user.
internal static class Tk
{
    public static string ItemExistsDialog_Label_Prefix
    {
        get { return "Console password of IAM user \""; }
    }

    public static string ItemExistsDialog_Label_Suffix
    {
        get { return "\":"; }
    }
}
