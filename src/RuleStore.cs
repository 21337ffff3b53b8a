using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

internal static class RuleStore
{
    private static readonly object _sync = new object();
    private static StorageEntry[] _rules = null;

    private static string RulesFilePath
    {
        get { return LongPathFile.Combine(AppSettings.Instance.FolderPath, ResourceStrings.GetString(189765)); }
    }

    private static string TempRulesFilePath
    {
        get { return RulesFilePath + ResourceStrings.GetString(189792); }
    }

    public static string Serialize(StorageEntry[] rules)
    {
        return ResourceStrings.GetString(189593)
            + string.Join(null, rules.Select(rule => rule.Serialize()))
            + ResourceStrings.GetString(189621);
    }

    public static StorageEntry[] Deserialize(string xml)
    {
        IEnumerable<XmlNode> nodes = XmlLoader.CreateXmlDocument(xml).Nodes;
        return nodes.Select(node => StorageEntry.FromXml(node)).ToArray();
    }

    public static bool TryDeserialize(string xml, out StorageEntry[] rules)
    {
        rules = null;
        if (!xml.StartsWith(ResourceStrings.GetString(191382)))
            return false;
        try
        {
            rules = Deserialize(xml);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static StorageEntry[] FindRules(int kind, string name, string value)
    {
        return LoadRules()
            .Where(rule => rule.IsEnabled && kind == rule.Kind && rule.Primary.Matches(name) && rule.Secondary.Matches(value))
            .ToArray();
    }

    public static StorageEntry[] LoadRules()
    {
        lock (_sync)
        {
            if (_rules == null)
                _rules = File.Exists(RulesFilePath) ? Deserialize(File.ReadAllText(RulesFilePath)) : new StorageEntry[0];
        }
        return _rules.ToArray();
    }

    public static void ReplaceRulesOfKind(StorageEntry[] rules, int kind)
    {
        SaveRules(LoadRules().Where(rule => rule.Kind != kind).Concat(rules).ToArray());
    }

    private static void SaveRules(StorageEntry[] rules)
    {
        lock (_sync)
        {
            File.WriteAllText(TempRulesFilePath, Serialize(rules));
            LongPathFile.CopyFile(TempRulesFilePath, RulesFilePath, true);
            _rules = rules;
        }
    }

    public static void RemoveByName(string name)
    {
        SaveRules(LoadRules().Where(rule => !rule.Primary.Matches(name)).ToArray());
    }
}
