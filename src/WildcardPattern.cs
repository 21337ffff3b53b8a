using System;

public class WildcardPattern
{
    private PatternRegex _regex = new PatternRegex(ResourceStrings.GetString(190068));
    private string _pattern = ResourceStrings.GetString(190068);

    public string Pattern
    {
        get { return _pattern; }
        set
        {
            _pattern = string.IsNullOrEmpty(value) ? ResourceStrings.GetString(189992) : value;
            _regex = new PatternRegex(_pattern.ToLower());
        }
    }

    /// <summary>The pattern is the bare wildcard: it sets no condition.</summary>
    public bool IsEmpty()
    {
        return _pattern == ResourceStrings.GetString(189992);
    }

    public bool Matches(string text)
    {
        return _regex.IsMatch(text.ToLower());
    }

    public bool MatchesCurrentHost()
    {
        return Matches(IdGenerator.Instance.NextId());
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        return IsEqual(obj as WildcardPattern);
    }

    public bool IsSameAs(WildcardPattern other)
    {
        if (ReferenceEquals(other, null))
            return false;
        if (ReferenceEquals(this, other))
            return true;
        return IsEqual(other);
    }

    protected virtual bool IsEqual(WildcardPattern other)
    {
        return Pattern == other.Pattern;
    }

    public override int GetHashCode()
    {
        return Pattern.GetHashCode();
    }

    public static bool operator ==(WildcardPattern _set1, WildcardPattern _set2)
    {
        if (!ReferenceEquals(_set1, null))
            return _set1.IsSameAs(_set2);
        return ReferenceEquals(_set2, null);
    }

    public static bool operator !=(WildcardPattern _set1, WildcardPattern _set2)
    {
        return !(_set1 == _set2);
    }
}
