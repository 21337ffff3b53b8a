// EditorState: one filter of a compare/sync pair: its title, whether all or any of its conditions must match, on/off, and the conditions.
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class EditorState
{
    /// <summary>The filter's name.</summary>
    public string Title = string.Empty;

    /// <summary>0: all conditions must match; 1: any condition (see ChoiceTable).</summary>
    public int Mode;

    /// <summary>Whether the filter is applied.</summary>
    public bool Enabled = true;

    /// <summary>The conditions.</summary>
    public FilterState[] Filters = new FilterState[0];

    /// <summary>The conditions as one line of text.</summary>
    public string Expression
    {
        get
        {
            return string.Join(1 == this.Mode ? " or " : " and ", (this.Filters ?? new FilterState[0]).Select(filter => filter.ToToolTip()));
        }
    }

    /// <summary>True when the filter is on and its conditions (all or any, by Mode) hold for the item.</summary>
    public bool IsMatch(string path, bool isFolder, long size, DateTime modified)
    {
        FilterState[] filters = this.Filters ?? new FilterState[0];
        if (!this.Enabled || filters.Length == 0)
        {
            return false;
        }
        return 1 == this.Mode
            ? filters.Any(filter => filter.IsMatch(path, isFolder, size, modified))
            : filters.All(filter => filter.IsMatch(path, isFolder, size, modified));
    }

    public EditorState Clone()
    {
        return new EditorState
        {
            Title = this.Title,
            Mode = this.Mode,
            Enabled = this.Enabled,
            Filters = (this.Filters ?? new FilterState[0]).Select(filter => filter.Clone()).ToArray()
        };
    }

    private JObject ToJson()
    {
        return new JObject
        {
            ["title"] = this.Title ?? string.Empty,
            ["mode"] = this.Mode,
            ["enabled"] = this.Enabled,
            ["filters"] = new JArray((this.Filters ?? new FilterState[0]).Select(filter => new JObject
            {
                ["kind"] = filter.Kind,
                ["comparison"] = filter.Comparison,
                ["value"] = filter.Value ?? string.Empty
            }))
        };
    }

    private static EditorState FromJson(JToken token)
    {
        if (!(token is JObject))
        {
            throw new FormatException("Parsing filter: an object is expected");
        }
        JArray filters = token["filters"] as JArray ?? new JArray();
        return new EditorState
        {
            Title = (string)token["title"] ?? string.Empty,
            Mode = (int?)token["mode"] ?? 0,
            Enabled = (bool?)token["enabled"] ?? true,
            Filters = filters.Select(filter => new FilterState((int)filter["kind"], (int)filter["comparison"], (string)filter["value"] ?? string.Empty)).ToArray()
        };
    }

    /// <summary>The filters as JSON text (the export file and the sync pair settings).</summary>
    public static string Serialize(EditorState[] items)
    {
        return new JArray((items ?? new EditorState[0]).Select(item => item.ToJson())).ToString(Formatting.Indented);
    }

    /// <summary>Reads filters that Serialize wrote.</summary>
    public static EditorState[] Deserialize(string json)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            return new EditorState[0];
        }
        JToken root = JToken.Parse(json);
        if (root is JObject)
        {
            return new[] { FromJson(root) };
        }
        return ((JArray)root).Select(FromJson).ToArray();
    }
}
