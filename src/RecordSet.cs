using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

internal sealed class RecordSet
{
    public RecordSet() : this(0, string.Empty)
    {
    }

    public RecordSet(int code, string names)
    {
        this.code = code;
        names = names ?? string.Empty;
        var lines = names.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        categories = lines.Select(line => line.Trim()).Where(line => line.Length > 0).Select(Category.Parse).Distinct().ToArray();
        if (2 == Code)
        {
            if (Count == 0)
            {
                throw new FormatException(ResourceStrings.GetString(107831));
            }
        }
        foreach (var category in categories)
        {
            try
            {
                ChannelKindCatalog.ToSerialized(category);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new FormatException(ResourceStrings.GetString(108815) + category.Text + ResourceStrings.GetString(103097));
            }
        }
    }

    public Category[] Merge(IEnumerable<Category> existing)
    {
        IEnumerable<Category> merged;
        if (Code == 1)
        {
            merged = existing.Concat(categories);
        }
        else if (Code == 2)
        {
            merged = categories;
        }
        else
        {
            merged = existing;
        }
        return merged.Distinct().ToArray();
    }

    public string ToXml()
    {
        var xml = ResourceStrings.GetString(103711) + string.Format(ResourceStrings.GetString(103717), ResourceStrings.GetString(103766), Code, ResourceStrings.GetString(103766)) + ResourceStrings.GetString(105208) + SecurityElement.Escape(JoinedNames) + ResourceStrings.GetString(105184);
        return xml;
    }

    public static RecordSet FromXml(string xml)
    {
        var root = XmlLoader.CreateXmlDocument(xml).Root;
        var recordSet = new RecordSet(int.Parse(root[ResourceStrings.GetString(104965)].InnerText), root[ResourceStrings.GetString(102043)].InnerText);
        return recordSet;
    }

    private readonly Category[] categories;

    private readonly int code;

    public int Code => code;

    public int Count => categories.Length;

    public string JoinedNames => string.Join(ResourceStrings.GetString(107786), categories.Select(category => category.Text));
}
