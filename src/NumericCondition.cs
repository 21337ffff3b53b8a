/// <summary>
/// Filters files by length in bytes against a stored long threshold, with operator codes 0 greater,
/// 1 less, 2 equal and 3 not equal.
/// </summary>
internal sealed class NumericCondition : Condition
{
    private readonly long threshold;

    public override int[] SupportedOperators
    {
        get
        {
            return new int[] { 2, 3, 0, 1 };
        }
    }

    public override string Value
    {
        get
        {
            return this.threshold.ToString();
        }
    }

    public override string DisplayValue
    {
        get
        {
            // Value keeps the plain number that the constructor parses; this form goes through the
            // byte-size formatter instead.
            return ByteSizeFormatter.FormatBytesWithCount(this.threshold);
        }
    }

    public NumericCondition(bool isEnabled, int operatorCode, string value) : base(isEnabled, 1, operatorCode)
    {
        this.threshold = long.Parse(value);
    }

    public override bool Matches(string path)
    {
        // Directories never match, whatever the operator, even not equal, and their length is
        // never read.
        if (LongPathFile.IsDirectory(path))
        {
            return false;
        }

        long length = LongPathFile.GetFileLength(path);
        // Example: a threshold of 1024 with operator 0 matches a 2048-byte file and rejects a
        // 1024-byte one.
        switch (this.OperatorCode)
        {
            case 0:
                return length > this.threshold;
            case 1:
                return length < this.threshold;
            case 2:
                return length == this.threshold;
            case 3:
                return length != this.threshold;
            default:
                Logger.LogWarning(ResourceStrings.GetString(106032) + this.OperatorCode.ToString());
                break;
        }

        return true;
    }
}
