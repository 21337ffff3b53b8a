/*
 * Filters paths by last-write time against a stored threshold, with operator codes 0 later, 1
 * earlier, 2 equal and 3 not equal.
 */
using System;

internal sealed class DateTimeAltCondition : Condition
{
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
            DateTime threshold = this.threshold;
            // Stored as the ToBinary long in text, which the constructor reverses with FromBinary,
            // so ticks and DateTimeKind round-trip through settings.
            return threshold.ToBinary().ToString();
        }
    }

    public override string DisplayValue
    {
        get
        {
            DateTime threshold = this.threshold;
            // Formatted with the current culture, unlike Value.
            return threshold.ToString();
        }
    }

    private readonly DateTime threshold = DateTime.MinValue;

    public DateTimeAltCondition(bool isEnabled, int operatorCode, string value) : base(isEnabled, 4, operatorCode)
    {
        this.threshold = DateTime.FromBinary(long.Parse(value));
    }

    public override bool Matches(string path)
    {
        DateTime fileTime = LongPathFile.GetLastWriteTime(path);
        switch (this.OperatorCode)
        {
            case 0:
                return fileTime > this.threshold;
            case 1:
                return fileTime < this.threshold;
            case 2:
                // Equality compares exact ticks, so times one tick apart do not match.
                return fileTime == this.threshold;
            case 3:
                return fileTime != this.threshold;
            // An unknown operator is logged and the path counts as matching.
            default:
                Logger.LogWarning(ResourceStrings.GetString(100925) + this.OperatorCode.ToString());
                break;
        }

        return true;
    }
}
