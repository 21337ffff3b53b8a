/*
 * Keeps a list of server entries in one XML file in the settings folder, with an in-memory cache.
 * ServerListStore.Load parses the file once under a lock, turning each node into a ServerEntry
 * through FromXml. Save replaces the cache and writes the serialized list to a temporary file,
 * which is then copied over the main file. A ServerEntry can also be rendered as an XML fragment,
 * a dictionary or JSON, and its status label comes from StatusLabels through StatusIndex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

/// <summary>
/// Singleton map from the status indexes 0, 1 and 2 to resource labels; the 99 passed to the base
/// matches the fallback value StatusIndex returns when neither string matches.
/// </summary>
internal sealed class StatusLabels : CaseInsensitiveMap<int>
{

    public static StatusLabels Instance => lazyInstance.Value;
    private StatusLabels() : base(new Dictionary<int, string> { { 0, ResourceStrings.GetString(227777) }, { 1, ResourceStrings.GetString(227829) }, { 2, ResourceStrings.GetString(227833) } }, 99, null) { }
    /// <summary>
    /// Lazy builds the single instance on the first Instance read and shares it across threads.
    /// </summary>
    private static readonly Lazy<StatusLabels> lazyInstance = new Lazy<StatusLabels>(() => new StatusLabels());
}
internal sealed class ServerEntry
{
    /// <summary>
    /// An empty Endpoint falls back to EntryStore.Current instead of a lookup by endpoint.
    /// </summary>
    public ConfigItem3 GetLocation()
    {
        if (!string.IsNullOrEmpty(this.Endpoint))
        {
            return EntryStore.FindEntry(this.Endpoint);
        }
        return EntryStore.Current;
    }
    /// <summary>
    /// Checks both Primary and Secondary for the prefix: only Primary gives 1, only Secondary gives
    /// 0, both give 2 and neither gives 99.
    /// </summary>
    public int StatusIndex
    {
        get
        {
            string prefix = ResourceStrings.GetString(174997);
            bool primaryMatches = this.Primary.StartsWith(prefix);
            bool secondaryMatches = this.Secondary.StartsWith(prefix);
            if (primaryMatches && !secondaryMatches) return 1;
            if (secondaryMatches && !primaryMatches) return 0;
            if (primaryMatches && secondaryMatches) return 2;
            return 99;
        }
    }
    /// <summary>
    /// Text values other than MachineId pass through SecurityElement.Escape, so characters such as
    /// &lt; or &amp; in a title become entities instead of breaking the markup.
    /// </summary>
    public string ToXml()
    {
        var builder = new System.Text.StringBuilder();
        builder.Append(ResourceStrings.GetString(174908));
        builder.AppendFormat(ResourceStrings.GetString(174850), this.MachineId);
        builder.AppendFormat(ResourceStrings.GetString(175091), System.Security.SecurityElement.Escape(this.Title));
        builder.AppendFormat(ResourceStrings.GetString(174904), System.Security.SecurityElement.Escape(this.Primary));
        builder.AppendFormat(ResourceStrings.GetString(174903), System.Security.SecurityElement.Escape(this.Secondary));
        builder.AppendFormat(ResourceStrings.GetString(174877), System.Security.SecurityElement.Escape(this.Options.a()));
        builder.AppendFormat(ResourceStrings.GetString(175017), System.Security.SecurityElement.Escape(EditorState.Serialize(this.Items)));
        // Alias, Notes and Endpoint are written only when non-empty, which matches FromXml
        // treating those elements as optional.
        if (!string.IsNullOrEmpty(this.Alias))
        {
            builder.AppendFormat(ResourceStrings.GetString(174479), System.Security.SecurityElement.Escape(this.Alias));
        }
        if (!string.IsNullOrEmpty(this.Notes))
        {
            builder.AppendFormat(ResourceStrings.GetString(174516), System.Security.SecurityElement.Escape(this.Notes));
        }
        if (!string.IsNullOrEmpty(this.Endpoint))
        {
            // This format takes two arguments, a second resource string followed by the escaped
            // endpoint.
            builder.AppendFormat(ResourceStrings.GetString(174521), ResourceStrings.GetString(174506), System.Security.SecurityElement.Escape(this.Endpoint));
        }
        builder.Append(ResourceStrings.GetString(174534));
        return builder.ToString();
    }
    /// <summary>
    /// The five required elements are dereferenced directly, so a node missing any of them throws,
    /// while the three optional ones default to empty strings.
    /// </summary>
    public static ServerEntry FromXml(XmlNode node)
    {
        var entry = new ServerEntry()
        {
            Primary = node[ResourceStrings.GetString(174363)].InnerText,
            Secondary = node[ResourceStrings.GetString(174391)].InnerText,
            Options = FormOptions.b(node[ResourceStrings.GetString(174389)].InnerText),
            MachineId = node[ResourceStrings.GetString(174387)].InnerText,
            Title = node[ResourceStrings.GetString(174385)].InnerText,
            Alias = node[ResourceStrings.GetString(174399)]?.InnerText ?? string.Empty,
            Notes = node[ResourceStrings.GetString(174397)]?.InnerText ?? string.Empty,
            Endpoint = node[ResourceStrings.GetString(175722)]?.InnerText ?? string.Empty
        };
        // A failure while parsing Items is only logged, and the entry keeps its default empty
        // Items array.
        try
        {
            if (node[ResourceStrings.GetString(171607)] != null)
            {
                entry.Items = EditorState.Deserialize(node[ResourceStrings.GetString(171607)].InnerText);
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(string.Format(ResourceStrings.GetString(171105), ex));
        }
        return entry;
    }
    /// <summary>
    /// Options falls back to a fresh FormOptions, so the option reads below never dereference null.
    /// </summary>
    public Dictionary<string, object> ToDictionary()
    {
        FormOptions options = this.Options ?? new FormOptions();
        var result = new Dictionary<string, object>
        {
            [ResourceStrings.GetString(164819)] = this.MachineId,
            [ResourceStrings.GetString(164836)] = this.Title,
            [ResourceStrings.GetString(164847)] = this.Endpoint,
            [ResourceStrings.GetString(164629)] = this.Primary,
            [ResourceStrings.GetString(164638)] = this.Secondary,
            [ResourceStrings.GetString(164610)] = StatusLabels.Instance[this.StatusIndex],
            [ResourceStrings.GetString(164616)] = agw.b[options.SourceMode],
            [ResourceStrings.GetString(164348)] = options.rememberCredentials,
            [ResourceStrings.GetString(164329)] = options.TargetEnabled,
            [ResourceStrings.GetString(164127)] = options.enableContextHelp,
            [ResourceStrings.GetString(164110)] = options.disablePasswordEncryption,
            [ResourceStrings.GetString(164154)] = options.rememberPasswordEncrypted
        };
        // The item count is 0 when Items is null.
        result[ResourceStrings.GetString(164180)] = this.Items?.Length ?? 0;
        return result;
    }

    public string ToJson(int indent = 2, bool pretty = true)
    {
        return DictionaryHelper.p<object>(this.ToDictionary(), indent, pretty, ResourceStrings.GetString(163997), null, false);
    }

    /// <summary>
    /// Each new entry gets a fresh lowercase id; FromXml overwrites it with the stored one.
    /// </summary>
    public string MachineId = IdGenerator.Instance.NextId().ToLower();
    public string Title = ResourceStrings.GetString(164031);
    public string Alias = string.Empty;
    public string Notes = string.Empty;
    public string Endpoint = string.Empty;
    public string Primary = string.Empty;
    public string Secondary = string.Empty;
    public FormOptions Options = new FormOptions();
    public EditorState[] Items = new EditorState[0];
}
internal static class ServerListStore
{
    /// <summary>
    /// Recomputed on every access from the current settings folder.
    /// </summary>
    private static string FilePath => LongPathFile.Combine(((SettingsFile)AppSettings.Instance).FolderPath, ResourceStrings.GetString(164007));
    private static string TempFilePath => FilePath + ResourceStrings.GetString(164009);
    private static string Serialize(ServerEntry[] entries)
    {
        string header = ResourceStrings.GetString(164052);
        // A null separator makes Join simply concatenate the entry fragments.
        string body = string.Join((string)null, entries.Select(entry => entry.ToXml()));
        return header + body + ResourceStrings.GetString(164063);
    }
    private static ServerEntry[] Parse(string xml)
    {
        IEnumerable<XmlNode> nodes = XmlLoader.CreateXmlDocument(xml).Nodes;
        return nodes.Select(node => ServerEntry.FromXml(node)).ToArray();
    }
    /// <summary>
    /// The file is read only once. If it is missing, the cached empty array is kept, so a file
    /// created later is not picked up. Every caller gets the same array instance.
    /// </summary>
    public static ServerEntry[] Load()
    {
        lock (SyncRoot)
        {
            if (cache == null)
            {
                cache = File.Exists(FilePath) ? Parse(File.ReadAllText(FilePath)) : new ServerEntry[0];
            }
            return cache;
        }
    }
    /// <summary>
    /// Only the cache swap is inside the lock. The XML is written to the temporary path first and
    /// then copied over the main file with overwrite enabled.
    /// </summary>
    public static void Save(ServerEntry[] entries)
    {
        lock (SyncRoot)
        {
            cache = entries;
        }
        File.WriteAllText(TempFilePath, Serialize(entries));
        File.Copy(TempFilePath, FilePath, true);
    }
    private static readonly object SyncRoot = new object();
    private static ServerEntry[] cache = null;
}
