// PathParser: reads an INI file ([section] and key = value lines), such as an AWS credentials file.
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PathParser
{
    private readonly List<string> sections = new List<string>();
    private readonly Dictionary<string, Dictionary<string, string>> values = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

    public PathParser(string path)
    {
        Dictionary<string, string> current = null;
        foreach (string rawLine in File.ReadAllLines(path))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
            {
                continue;
            }

            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                string name = line.Substring(1, line.Length - 2).Trim();
                if (!values.TryGetValue(name, out current))
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    values.Add(name, current);
                    sections.Add(name);
                }

                continue;
            }

            int separator = line.IndexOf('=');
            if (current == null || separator <= 0)
            {
                continue;
            }

            current[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
        }
    }

    /// <summary>The section names in the order of the file.</summary>
    public IEnumerable<string> Sections
    {
        get { return sections.ToArray(); }
    }

    /// <summary>The value of a key in a section; null if there is none.</summary>
    public string GetValue(string section, string key)
    {
        Dictionary<string, string> entries;
        string value;
        if (section != null && values.TryGetValue(section, out entries) && entries.TryGetValue(key, out value))
        {
            return value;
        }

        return null;
    }
}
