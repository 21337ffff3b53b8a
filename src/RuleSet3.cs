using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// A filter that holds one or more filters
/// </summary>
internal sealed class RuleSet3
{
    /// <summary>
    /// A list of filters to execute against
    /// </summary>
    private readonly ListingFilter[] _filters;

    /// <summary>
    /// Should the filter run in "AND" mode
    /// </summary>
    private readonly bool _ifAll;

    /// <summary>
    /// If true, the result of the match is inverted
    /// </summary>
    private readonly bool _keyIsFolder;

    /// <summary>
    /// The filter index to use
    /// </summary>
    private readonly int index;

    /// <summary>
    /// The filters to execute against
    /// </summary>
    public ListingFilter[] Rules
    {
        get { return _filters; }
    }

    /// <summary>
    /// True if all filters must match
    /// </summary>
    public bool MatchAll
    {
        get { return _ifAll; }
    }

    /// <summary>
    /// True if the match result is inverted
    /// </summary>
    public bool Inverted
    {
        get { return _keyIsFolder; }
    }

    /// <summary>
    /// True if there is at least one filter
    /// </summary>
    public bool HasRules
    {
        get { return Rules.Length != 0; }
    }

    /// <summary>
    /// The filter index to use
    /// </summary>
    public int Level
    {
        get { return index; }
    }

    /// <summary>
    /// Initialize a new instance of the RuleSet3 class
    /// </summary>
    public RuleSet3(int index = 0)
        : this(
            Array.Empty<ListingFilter>(),
            ifAll: true,
            keyIsFolder: false,
            index: index
        )
    { }

    /// <summary>
    /// Initialize a new instance of the RuleSet3 class
    /// </summary>
    /// <param name="filters">The filters to execute against</param>
    /// <param name="ifAll">Sets MatchAll</param>
    /// <param name="keyIsFolder">Sets Inverted</param>
    public RuleSet3(ListingFilter[] filters, bool ifAll, bool keyIsFolder, int index = 0)
    {
        this._filters = filters;
        this._ifAll = ifAll;
        this._keyIsFolder = keyIsFolder;
        this.index = index;
    }

    /// <summary>
    /// Test if the entry should be matched
    /// </summary>
    /// <param name="Entry">The record to be compared</param>
    /// <param name="KeyPrefix">Passed on to each filter</param>
    /// <returns>True if the entry satisfies the filter</returns>
    public bool Matches(Cookie Entry, string KeyPrefix = null)
    {
        if (Entry.IsFolder)
            return false;

        return Evaluate(
            UrlHelper.GetLastSegment(Entry.Name),
            Entry.Expires,
            Entry.SameSite.Text,
            Entry.Size,
            Entry.Name,
            KeyPrefix
        );
    }

    /// <summary>
    /// Test if the local file should be matched
    /// </summary>
    /// <param name="Path">The local path to be compared</param>
    /// <returns>True if the file satisfies the filter</returns>
    public bool MatchesPath(string Path)
    {
        // If there are no filters, default to true
        if (!HasRules)
            return true;

        DateTime? LastModified = _filters.Any(p => p.IsTimeKind)
            ? LongPathFile.GetLastWriteTime(Path)
            : (DateTime?)null;

        long Size = _filters.Any(p => p.IsSizeKind)
            ? LongPathFile.GetFileLength(Path)
            : 0L;

        string FullName = null;
        if (_filters.Any(p => p.Kind == 4))
        {
            string normalized = LongPathFile.NormalizePath(Path);
            FullName = !LongPathFile.IsLongPath(normalized)
                && (normalized.Length <= 2 || !LongPathFile.IsDrivePath(normalized))
                ? LongPathFile.GetAbsolutePath(normalized)
                : normalized;
        }

        return Evaluate(
            LongPathFile.GetFileName(Path),
            LastModified,
            null,
            Size,
            FullName,
            null
        );
    }

    /// <summary>
    /// Match key against filter
    /// </summary>
    /// <param name="Key">The key</param>
    /// <param name="LastModified">The last modified timestamp</param>
    /// <param name="StorageClass">The storage class of the file</param>
    /// <param name="Size">The size of the file</param>
    /// <param name="FullName">The full name of the file</param>
    /// <param name="KeyPrefix">Passed on to each filter</param>
    /// <returns>True if the key is a match</returns>
    public bool Evaluate(
        string Key,
        DateTime? LastModified,
        string StorageClass,
        long Size = 0,
        string FullName = null,
        string KeyPrefix = null
    )
    {
        // If there are no filters, default to true
        if (!_filters.Any())
            return true;

        bool matched = _ifAll
            ? _filters.All(p => p.Matches(Key, LastModified, StorageClass, Size, FullName, KeyPrefix))
            : _filters.Any(p => p.Matches(Key, LastModified, StorageClass, Size, FullName, KeyPrefix));

        if (_keyIsFolder)
            return !matched;

        return matched;
    }

    /// <summary>
    /// Return the filter state as a JSON string
    /// </summary>
    /// <returns>The filter state as JSON</returns>
    public string ToJson()
    {
        JObject o = new JObject
        {
            [ResourceStrings.GetString(221105)] = 1,
            [ResourceStrings.GetString(221179)] = MatchAll,
            [ResourceStrings.GetString(221153)] = Inverted,
            [ResourceStrings.GetString(221161)] = new JArray(_filters.Select(p => p.ToJson()))
        };

        return o.ToString(Formatting.None);
    }

    /// <summary>
    /// Return the string representation of the filter set
    /// </summary>
    /// <returns>If there is one plain filter, its text, otherwise all of
    /// the filter rules joined according to _ifAll</returns>
    public override string ToString()
    {
        // Return the filter text or join together all the filter criteria
        string sRet = _filters.Length == 1 &&
            !_filters[0].IsDateRange &&
            !_filters[0].CaseSensitive &&
            _filters[0].Kind == 0 &&
            _filters[0].Operation == 0
            ? _filters[0].Text
            : string.Join(
                _ifAll ? ResourceStrings.GetString(214277) : ResourceStrings.GetString(220393),
                _filters.Select(ToStringF)
            );

        return _keyIsFolder
            ? ResourceStrings.GetString(214287) + sRet
            : sRet;
    }

    /// <summary>
    /// This function is an accessor for the ListingFilter.Describe()
    /// function but the index is hardtyped so that the lambda function
    /// can use it
    /// </summary>
    /// <param name="p">The ListingFilter</param>
    /// <returns>The string representation of the filter</returns>
    private string ToStringF(ListingFilter p)
    {
        return p.Describe(this.index);
    }
}
