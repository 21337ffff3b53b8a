// The accounts and the current one, saved as accounts.xml in the settings folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

internal static class EntryStore
{
    private const string FileName = "accounts.xml";

    private static readonly object sync = new object();
    private static List<ConfigItem3> entries;
    private static ConfigItem3 current;
    private static string currentTitle;

    /// <summary>The program password that encrypts the account secrets, once the user gave it.</summary>
    public static string Password;

    /// <summary>Raised to let the user pick or set up an account when none is current.</summary>
    public static event EventHandler<FlaggedNodeEventArgs> Resolving;

    public static event EventHandler EntryAdded;

    public static event EventHandler CurrentChanged;

    /// <summary>Raised when the current account was made ready for use.</summary>
    public static event EventHandler Activated;

    public static event EventHandler<TextEventArgs> ErrorRaised;

    public static event EventHandler Saved;

    public static string FilePath => Path.Combine(AppSettings.Instance.FolderPath, FileName);

    private static List<ConfigItem3> List
    {
        get
        {
            lock (sync)
            {
                if (entries == null)
                {
                    Load();
                }
                return entries;
            }
        }
    }

    public static ConfigItem3[] Entries
    {
        get
        {
            lock (sync)
            {
                return List.ToArray();
            }
        }
    }

    public static bool HasCurrent => null != Current;

    public static ConfigItem3 Current
    {
        get
        {
            lock (sync)
            {
                List<ConfigItem3> list = List;
                if (current == null || !list.Contains(current))
                {
                    current = list.FirstOrDefault(entry => entry.Title == currentTitle);
                }
                return current;
            }
        }
        set
        {
            lock (sync)
            {
                current = value;
                currentTitle = value?.Title;
                WriteFile();
            }
            CurrentChanged?.Invoke(null, EventArgs.Empty);
        }
    }

    /// <summary>The account the user works with: the current one.</summary>
    public static ConfigItem3 SelectedEntry => Current;

    public static ConfigItem3 FindEntry(string title)
    {
        if (string.IsNullOrEmpty(title))
        {
            return null;
        }
        lock (sync)
        {
            return List.FirstOrDefault(entry => entry.Title == title);
        }
    }

    public static void AddEntry(ConfigItem3 entry)
    {
        if (entry == null)
        {
            return;
        }
        lock (sync)
        {
            List<ConfigItem3> list = List;
            int index = list.FindIndex(e => e.Title == entry.Title);
            if (index >= 0)
            {
                list[index] = entry;
            }
            else
            {
                list.Add(entry);
            }
            current = entry;
            currentTitle = entry.Title;
            WriteFile();
        }
        EntryAdded?.Invoke(null, EventArgs.Empty);
        CurrentChanged?.Invoke(null, EventArgs.Empty);
        Saved?.Invoke(null, EventArgs.Empty);
    }

    /// <summary>Replaces all accounts (the account manager's list, in its order).</summary>
    public static void SaveEntries(ConfigItem3[] items)
    {
        lock (sync)
        {
            entries = new List<ConfigItem3>(items.Where(item => item != null));
            if (current != null && !entries.Contains(current))
            {
                current = entries.FirstOrDefault(entry => entry.Title == current.Title);
            }
            currentTitle = current?.Title;
            WriteFile();
        }
        Saved?.Invoke(null, EventArgs.Empty);
        CurrentChanged?.Invoke(null, EventArgs.Empty);
    }

    /// <summary>Reads the accounts again from the file, keeping the current one.</summary>
    public static void Reload()
    {
        lock (sync)
        {
            string title = current?.Title ?? currentTitle;
            Load();
            if (!string.IsNullOrEmpty(title))
            {
                currentTitle = title;
            }
            current = null;
        }
        CurrentChanged?.Invoke(null, EventArgs.Empty);
    }

    /// <summary>Makes the current account ready: asks for one when there is none and unlocks its secrets.</summary>
    public static bool TryActivate()
    {
        ConfigItem3 entry = Current;
        if (entry == null)
        {
            FlaggedNodeEventArgs e = new FlaggedNodeEventArgs();
            Resolving?.Invoke(null, e);
            if (e.IsFlagged || e.Node == null)
            {
                return false;
            }
            AddEntry(e.Node);
            entry = e.Node;
        }
        if (!entry.Validate(false))
        {
            ErrorRaised?.Invoke(null, new TextEventArgs { Text = entry.Label });
            return false;
        }
        Activated?.Invoke(null, EventArgs.Empty);
        return true;
    }

    /// <summary>Saves the accounts with their secrets again (after the program password or its option changed).</summary>
    public static void Save()
    {
        lock (sync)
        {
            WriteFile();
        }
        Saved?.Invoke(null, EventArgs.Empty);
    }

    private static void Load()
    {
        List<ConfigItem3> list = new List<ConfigItem3>();
        currentTitle = null;
        string path = FilePath;
        if (File.Exists(path))
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(path);
                XmlElement root = document.DocumentElement;
                currentTitle = root?.GetAttribute("current");
                foreach (XmlNode node in root.ChildNodes)
                {
                    if (node is XmlElement element && element.Name == "Account")
                    {
                        try
                        {
                            ConfigItem3 entry = ConfigItem3.FromXml(element.OuterXml);
                            if (entry != null)
                            {
                                list.Add(entry);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogWarning("Cannot read an account from " + path + ": " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Cannot read the accounts file " + path + ": " + ex.Message);
                try
                {
                    File.Copy(path, path + ".bak", true);
                }
                catch (Exception copyEx)
                {
                    Logger.LogWarning("Cannot keep a copy of the accounts file " + path + ": " + copyEx.Message);
                }
                ErrorRaised?.Invoke(null, new TextEventArgs { Text = ex.Message });
            }
        }
        entries = list;
    }

    private static void WriteFile()
    {
        if (entries == null)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Accounts current=\"");
        sb.Append(System.Security.SecurityElement.Escape(currentTitle ?? string.Empty));
        sb.Append("\">\r\n");
        foreach (ConfigItem3 entry in entries)
        {
            sb.Append(entry.ToXml(true));
            sb.Append("\r\n");
        }
        sb.Append("</Accounts>\r\n");
        string path = FilePath;
        string temp = path + ".tmp";
        try
        {
            File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Move(temp, path);
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Cannot save the accounts file " + path + ": " + ex.Message);
            ErrorRaised?.Invoke(null, new TextEventArgs { Text = ex.Message });
        }
    }
}
