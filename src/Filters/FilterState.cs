// FilterState: one condition of a sync filter: what to test (NameTable), the comparison and the value, as text.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class FilterState
{
    /// <summary>What is tested: 0 path, 1 size, 2 modification date, 3 item type, 4 name (see NameTable).</summary>
    public int Kind;

    /// <summary>0 greater/after, 1 less/before, 2 equal/matches, 3 not equal/does not match.</summary>
    public int Comparison;

    /// <summary>The value: a wildcard pattern, a size in bytes, a date as DateTime.ToBinary, or a LookupTable key.</summary>
    public string Value;

    public FilterState(int kind, int comparison, string value)
    {
        this.Kind = kind;
        this.Comparison = comparison;
        this.Value = value ?? string.Empty;
    }

    public FilterState Clone()
    {
        return new FilterState(this.Kind, this.Comparison, this.Value);
    }

    /// <summary>True when the condition holds for the item (path below the compared root, '/' between names).</summary>
    public bool IsMatch(string path, bool isFolder, long size, DateTime modified)
    {
        path = (path ?? string.Empty).Replace('\\', '/').Trim('/');
        bool negate = 3 == this.Comparison;
        try
        {
            return this.Evaluate(path, isFolder, size, modified, negate);
        }
        catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException)
        {
            Logger.LogWarning("Invalid filter condition value: " + this.Value);
            return false;
        }
    }

    private bool Evaluate(string path, bool isFolder, long size, DateTime modified, bool negate)
    {
        switch (this.Kind)
        {
            case 1:
            {
                if (isFolder)
                    return false;
                long threshold = long.Parse(this.Value, CultureInfo.InvariantCulture);
                return 0 == this.Comparison ? size > threshold : 1 == this.Comparison ? size < threshold : (size == threshold) != negate;
            }
            case 2:
            {
                if (isFolder)
                    return false;
                DateTime threshold = DateTime.FromBinary(long.Parse(this.Value, CultureInfo.InvariantCulture));
                return 0 == this.Comparison ? modified > threshold : 1 == this.Comparison ? modified < threshold : (modified.Date == threshold.Date) != negate;
            }
            case 3:
                return ((isFolder ? 1 : 0) == int.Parse(this.Value, CultureInfo.InvariantCulture)) != negate;
            case 4:
            {
                int slash = path.LastIndexOf('/');
                return this.Pattern.IsMatch(slash < 0 ? path : path.Substring(slash + 1)) != negate;
            }
            default:
                return this.Pattern.IsMatch(path) != negate;
        }
    }

    private PatternRegex pattern;
    private string patternText;

    /// <summary>The value as a wildcard pattern (path kinds), built once per value.</summary>
    private PatternRegex Pattern
    {
        get
        {
            string text = (this.Value ?? string.Empty).Replace('\\', '/').Trim('/');
            if (this.pattern == null || this.patternText != text)
            {
                this.pattern = new PatternRegex(text, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                this.patternText = text;
            }
            return this.pattern;
        }
    }

    /// <summary>The comparisons that fit the kind.</summary>
    public static int[] ComparisonsOf(int kind)
    {
        return 1 == kind || 2 == kind ? new[] { 0, 1, 2, 3 } : new[] { 2, 3 };
    }

    /// <summary>The comparison as words that fit the kind.</summary>
    public static string ComparisonNameOf(int kind, int comparison)
    {
        switch (kind)
        {
            case 1:
                return 0 == comparison ? "larger than" : 1 == comparison ? "smaller than" : 2 == comparison ? "equal to" : "not equal to";
            case 2:
                return 0 == comparison ? "after" : 1 == comparison ? "before" : 2 == comparison ? "on" : "not on";
            case 3:
                return 3 == comparison ? "is not" : "is";
            default:
                return 3 == comparison ? "does not match" : "matches";
        }
    }

    /// <summary>The comparison as words.</summary>
    public string ComparisonName => ComparisonNameOf(this.Kind, this.Comparison);

    /// <summary>The value as shown to the user.</summary>
    public string DisplayValue
    {
        get
        {
            try
            {
                switch (this.Kind)
                {
                    case 1:
                        return ByteSizeFormatter.FormatBytesWithCount(long.Parse(this.Value, CultureInfo.InvariantCulture));
                    case 2:
                        return DateTime.FromBinary(long.Parse(this.Value, CultureInfo.InvariantCulture)).ToString(CultureInfo.CurrentCulture);
                    case 3:
                        return LookupTable.b[int.Parse(this.Value, CultureInfo.InvariantCulture)];
                    default:
                        return this.Value;
                }
            }
            catch (FormatException)
            {
                return this.Value;
            }
            catch (OverflowException)
            {
                return this.Value;
            }
        }
    }

    /// <summary>The condition as one line of text.</summary>
    public string ToToolTip()
    {
        return NameTable.Names[this.Kind] + " " + this.ComparisonName + " " + this.DisplayValue;
    }
}
