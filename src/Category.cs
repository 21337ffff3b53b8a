/*
 * Models a category as a value type wrapping a text, with fourteen predefined values read from
 * resource strings and kept in a fixed order. Parse maps input onto a predefined value
 * case-insensitively or else creates a custom category. FromIndex and Index convert between
 * predefined values and their positions. Equality and hashing compare the text ordinally, and
 * ordering puts predefined values first by position, then custom ones by text.
 */
using System;
using System.Linq;

internal readonly struct Category : IEquatable<Category>, IComparable<Category>
{
    public static readonly Category Default = new Category(ResourceStrings.GetString(285311));
    public static readonly Category Alternate = new Category(ResourceStrings.GetString(285152));
    public static readonly Category Standard = new Category(ResourceStrings.GetString(285135));
    public static readonly Category Extended = new Category(ResourceStrings.GetString(285036));
    public static readonly Category Compact = new Category(ResourceStrings.GetString(285004));
    public static readonly Category Wide = new Category(ResourceStrings.GetString(285044));
    public static readonly Category Narrow = new Category(ResourceStrings.GetString(285080));
    public static readonly Category Strict = new Category(ResourceStrings.GetString(285172));
    public static readonly Category Loose = new Category(ResourceStrings.GetString(284988));
    public static readonly Category Relaxed = new Category(ResourceStrings.GetString(284948));
    public static readonly Category Secure = new Category(ResourceStrings.GetString(285017));
    public static readonly Category Fast = new Category(ResourceStrings.GetString(285049));
    public static readonly Category Slow = new Category(ResourceStrings.GetString(284992));
    public static readonly Category None = new Category(ResourceStrings.GetString(285028));

    /// <summary>
    /// Order here defines Index, FromIndex and CompareTo, so moving an entry changes every index
    /// already stored by callers.
    /// </summary>
    private static readonly Category[] values = new Category[]
    {
        Default, Alternate, Standard, Extended, Compact, Wide, Narrow,
        Strict, Loose, Relaxed, Secure, Fast, Slow, None
    };

    private readonly string text;

    private Category(string text)
    {
        this.text = text;
    }

    public string Text
    {
        // A default(Category) has null text, so it reads as Default and compares equal to it.
        get { return text ?? Default.text; }
    }

    public int Index
    {
        // Gives -1 for a custom category made by Parse; the search goes through Equals, so it
        // matches on exact text.
        get { return Array.IndexOf(values, this); }
    }

    public static Category[] AllValues
    {
        // Returns a copy so callers cannot reorder the shared array Index depends on.
        get { return (Category[])values.Clone(); }
    }

    public static Category Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return None;
        }
        // Rejects any character outside printable ASCII, spaces included, so "a b" throws before
        // any lookup.
        if (text.Any(c => c < '!' || c > '~'))
        {
            throw new FormatException(ResourceStrings.GetString(285506));
        }
        foreach (Category value in values)
        {
            if (string.Equals(value.Text, text, StringComparison.OrdinalIgnoreCase))
            {
                return value;
            }
        }
        // Unmatched text becomes a custom category whose Index is -1.
        return new Category(text);
    }

    public static Category FromIndex(int index)
    {
        if (index < 0 || index >= values.Length)
        {
            // An out-of-range index, such as 14 with fourteen values, throws FormatException.
            throw new FormatException(ResourceStrings.GetString(285201));
        }
        return values[index];
    }

    public bool Equals(Category other)
    {
        return string.Equals(Text, other.Text, StringComparison.Ordinal);
    }

    public override bool Equals(object obj)
    {
        if (obj is Category other)
        {
            return Equals(other);
        }
        return false;
    }

    public override int GetHashCode()
    {
        return StringComparer.Ordinal.GetHashCode(Text);
    }

    public override string ToString()
    {
        return Text;
    }

    public int CompareTo(Category other)
    {
        // Example: Compact (4) against Wide (5) gives -1; a predefined value sorts before any
        // custom one.
        int left = Index;
        int right = other.Index;
        if (left >= 0 && right >= 0)
        {
            return left.CompareTo(right);
        }
        if (left >= 0)
        {
            return -1;
        }
        if (right >= 0)
        {
            return 1;
        }
        return StringComparer.Ordinal.Compare(Text, other.Text);
    }

    public static bool operator ==(Category left, Category right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Category left, Category right)
    {
        return !left.Equals(right);
    }
}
