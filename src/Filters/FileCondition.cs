// FileCondition: base of the rich-filter rules; a rule tests a local file by its path or by its gathered stats.
internal abstract class FileCondition
{
    /// <summary>Tests the file at this path.</summary>
    internal abstract bool Matches(string filename);

    /// <summary>Tests a file by the stats already read.</summary>
    internal abstract bool Matches(FileStats var);
}
