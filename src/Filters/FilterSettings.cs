// FilterSettings: a key filter: on/off, the keys it lets through (one a line in its editor) and a name pattern.
using System;
using System.Linq;

internal sealed class FilterSettings
{
    /// <summary>Whether the filter is applied.</summary>
    public bool Enabled { get; set; }

    /// <summary>The keys the filter lets through.</summary>
    public CompositeKey[] Keys { get; set; } = new CompositeKey[0];

    /// <summary>The name pattern.</summary>
    public string Pattern { get; set; } = string.Empty;

    /// <summary>The keys, one a line.</summary>
    public string FormatKeys()
    {
        return string.Join(Environment.NewLine, (this.Keys ?? new CompositeKey[0]).Select(key => key.Key));
    }

    /// <summary>The keys of a text with one key a line; blank lines and repeated keys are left out.</summary>
    public static CompositeKey[] ParseKeys(string text)
    {
        return (text ?? string.Empty)
            .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(line => line.Trim())
            .Where(line => line.Length != 0)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Select(line => new CompositeKey { Key = line, Label = line })
            .ToArray();
    }
}
