/*
 * Filters paths by a case-insensitive, culture-invariant pattern: operator 2 keeps matching paths
 * and 3 keeps the rest. Value returns the raw pattern text, so the stored setting rebuilds the
 * same pattern.
 */
using System.Text.RegularExpressions;

internal sealed class RegexCondition : Condition
{
    public override int[] SupportedOperators
    {
        get
        {
            return new int[] { 2, 3 };
        }
    }

    public override string Value
    {
        get
        {
            return this.patternText;
        }
    }

    public override string DisplayValue
    {
        get
        {
            return this.Value;
        }
    }

    readonly PatternRegex pattern = new PatternRegex(ResourceStrings.GetString(100973));
    readonly string patternText = ResourceStrings.GetString(100973);

    /// <summary>
    /// Builds an always-enabled condition; the pattern from the field initializers is replaced here
    /// by one built from text.
    /// </summary>
    public RegexCondition(int operatorCode, string text) : base(true, 0, operatorCode)
    {
        this.patternText = text;
        this.pattern = new PatternRegex(this.patternText, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
    }

    /// <summary>
    /// Whatever is assigned first, the final lines leave patternText as text and pattern built from
    /// it, so the two fields agree.
    /// </summary>
    public RegexCondition(bool isEnabled, int operatorCode, string text) : base(isEnabled, 0, operatorCode)
    {
        this.pattern = new PatternRegex(ResourceStrings.GetString(100794));
        this.patternText = ResourceStrings.GetString(100794);
        this.patternText = text;
        this.pattern = new PatternRegex(this.patternText, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
    }

    public override bool Matches(string path)
    {
        switch (this.OperatorCode)
        {
            case 2:
                return this.pattern.IsMatch(path);
            case 3:
                return !this.pattern.IsMatch(path);
            // Any other operator code is logged and treated as a match.
            default:
                Logger.LogWarning(ResourceStrings.GetString(100792) + this.OperatorCode.ToString());
                break;
        }

        return true;
    }
}
