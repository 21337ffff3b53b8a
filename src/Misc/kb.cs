// kb: a tree node in the folder browser (BrowserForm2) for a bucket or folder the account keeps in its list (ConfigItem3.Children); its text is the path, and it loads its folders when expanded.
public class kb : FolderNode
{
    public kb(NameValueEntry entry)
        : base(entry.FullText.TrimEnd(Constant.S3_FOLDER_SEPARATOR_C), true)
    {
        this.Tag = entry;
    }
}
