/// <summary>
/// Forwards its path, plus one fixed resource string, to the base constructor.
/// </summary>
internal sealed class FileLineList : TreeNode2 {
    //1 Constructor.
    public FileLineList ( string path )
        : base ( path, ResourceStrings.GetString ( 167297 ) ) { }
}
