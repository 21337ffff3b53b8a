// FilterHistory: the recently applied filters of one filter dialog kind, kept as JSON lines in the settings folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

internal sealed class FilterHistory
{
    private const int MaxEntries = 30;

    /// <summary>The list filter (level 0).</summary>
    public static readonly FilterHistory LevelZero = new FilterHistory("filter-history.json", 0);

    /// <summary>The file list filter (level 1, mode 0).</summary>
    public static readonly FilterHistory ModeZero = new FilterHistory("filter-history-list.json", 1);

    /// <summary>The "select files" filter (mode 2).</summary>
    public static readonly FilterHistory ModeTwo = new FilterHistory("filter-history-select.json", 2);

    /// <summary>The download filter and any other mode.</summary>
    public static readonly FilterHistory OtherModes = new FilterHistory("filter-history-download.json", 1);

    private readonly object syncRoot = new object();
    private readonly string fileName;
    private readonly int level;
    private List<string> entries;

    private FilterHistory(string fileName, int level)
    {
        this.fileName = fileName;
        this.level = level;
    }

    private string FilePath => Path.Combine(AppSettings.Instance.FolderPath, this.fileName);

    /// <summary>Reads the history again from its file.</summary>
    public void Reload()
    {
        List<string> loaded = new List<string>();
        try
        {
            if (File.Exists(this.FilePath))
            {
                loaded.AddRange(File.ReadAllLines(this.FilePath).Where(line => !string.IsNullOrWhiteSpace(line)));
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Failed to read the filter history: " + ex.Message);
        }
        lock (this.syncRoot)
        {
            this.entries = loaded;
        }
    }

    private List<string> Entries
    {
        get
        {
            if (this.entries == null)
            {
                this.Reload();
            }
            return this.entries;
        }
    }

    /// <summary>The most recent filters first, at most <paramref name="count"/>.</summary>
    public RuleSet3[] GetRecent(int count)
    {
        List<RuleSet3> result = new List<RuleSet3>();
        string[] lines;
        lock (this.syncRoot)
        {
            lines = this.Entries.ToArray();
        }
        foreach (string line in lines)
        {
            if (result.Count >= count)
            {
                break;
            }
            RuleSet3 filter = this.Parse(line);
            if (filter != null && filter.HasRules)
            {
                result.Add(filter);
            }
        }
        return result.ToArray();
    }

    /// <summary>True if the history holds any filter.</summary>
    public bool HasEntries()
    {
        lock (this.syncRoot)
        {
            return this.Entries.Count != 0;
        }
    }

    /// <summary>Puts the filter first in the history and saves it.</summary>
    public void Add(RuleSet3 filter)
    {
        if (filter == null || !filter.HasRules)
        {
            return;
        }
        string json = filter.ToJson();
        lock (this.syncRoot)
        {
            List<string> list = this.Entries;
            list.Remove(json);
            list.Insert(0, json);
            if (list.Count > MaxEntries)
            {
                list.RemoveRange(MaxEntries, list.Count - MaxEntries);
            }
            this.Save(list);
        }
    }

    /// <summary>Removes one filter from the history and saves it.</summary>
    public void Remove(RuleSet3 filter)
    {
        string json = filter.ToJson();
        lock (this.syncRoot)
        {
            if (this.Entries.Remove(json))
            {
                this.Save(this.entries);
            }
        }
    }

    /// <summary>Empties the history.</summary>
    public void Clear()
    {
        lock (this.syncRoot)
        {
            this.entries = new List<string>();
            this.Save(this.entries);
        }
    }

    private void Save(List<string> list)
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this.FilePath));
            File.WriteAllLines(this.FilePath, list.ToArray());
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Failed to save the filter history: " + ex.Message);
        }
    }

    /// <summary>Reads back what RuleSet3.ToJson wrote; null if the text is no valid filter.</summary>
    private RuleSet3 Parse(string json)
    {
        try
        {
            JObject o = JObject.Parse(json);
            ListingFilter[] rules = ((JArray)o[ResourceStrings.GetString(221161)]).Select(ListingFilter.FromJson).ToArray();
            return new RuleSet3(rules, (bool?)o[ResourceStrings.GetString(221179)] ?? true, (bool?)o[ResourceStrings.GetString(221153)] ?? false, this.level);
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Ignoring an invalid filter in the history: " + ex.Message);
            return null;
        }
    }
}
