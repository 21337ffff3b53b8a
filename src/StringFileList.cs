/// <summary>
/// Keeps strings unchanged, one per file line, in a file named by a resource string.
/// </summary>
public class StringFileList : FileBackedList<string> {
    //Simple identity string mappings.
    protected override string T2String(string a) => a;
    protected override string String2T(string a) => a;

    //1 Constructor.
    internal StringFileList ( )
        : base ( ResourceStrings.GetString ( 169433 ) ) { }
}
