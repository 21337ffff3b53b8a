// Base of the program's settings files: a set of ConfigItem2 fields saved as XML in the settings folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

internal abstract class SettingsFile
{
    // Environment variable that moves the settings folder (tests, portable use).
    public const string FolderVariable = "CYLELIN_SETTINGS_DIR";

    private readonly object sync = new object();
    private readonly string fileName;
    private List<ConfigItem2> items;

    protected SettingsFile(StorageScope scope, string fileName)
    {
        this.Scope = scope;
        this.fileName = string.IsNullOrEmpty(fileName) ? GetType().Name + ".xml" : fileName;
        this.ReadFromDisk();
        foreach (ConfigItem2 item in this.Items)
            item.ValueChanged += this.OnItemChanged;
    }

    // Every change is saved at once, so that it survives a restart.
    private void OnItemChanged(object sender, EventArgs e)
    {
        try
        {
            this.WriteToDisk();
        }
        catch (Exception ex)
        {
            Logger.LogWarning(string.Format("Cannot save settings file {0}: {1}", this.FilePath, ex.Message));
        }
    }

    public StorageScope Scope { get; }

    // The folder that holds every settings file of the program (and the log folder).
    public static string RootFolder
    {
        get
        {
            string folder = Environment.GetEnvironmentVariable(FolderVariable);
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "cylelin.ui");
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    public string FolderPath => RootFolder;

    public string FilePath => Path.Combine(this.FolderPath, this.fileName);

    private List<ConfigItem2> Items
    {
        get
        {
            if (this.items == null)
            {
                var list = new List<ConfigItem2>();
                foreach (FieldInfo member in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (typeof(ConfigItem2) == member.FieldType && member.GetValue(this) is ConfigItem2 item)
                        list.Add(item);
                }
                this.items = list;
            }
            return this.items;
        }
    }

    // The settings as XML text: <settings><Name value="..."/>...</settings>.
    public string c()
    {
        var document = new XmlDocument();
        XmlElement root = document.CreateElement("settings");
        document.AppendChild(root);
        lock (this.sync)
        {
            foreach (ConfigItem2 item in this.Items)
            {
                if (string.IsNullOrEmpty(item.Name))
                    continue;
                XmlElement element = document.CreateElement(XmlConvert.EncodeLocalName(item.Name));
                element.SetAttribute("value", item.Text ?? string.Empty);
                if (item.Text == null)
                    element.SetAttribute("null", "true");
                root.AppendChild(element);
            }
        }
        var builder = new StringBuilder();
        using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            document.Save(writer);
        return builder.ToString();
    }

    public void WriteToDisk()
    {
        string text = this.c();
        string temp = this.FilePath + ".tmp";
        lock (this.sync)
        {
            File.WriteAllText(temp, text, Encoding.UTF8);
            if (File.Exists(this.FilePath))
                File.Delete(this.FilePath);
            File.Move(temp, this.FilePath);
        }
    }

    public void ReadFromDisk()
    {
        if (!File.Exists(this.FilePath))
            return;
        try
        {
            var document = new XmlDocument();
            document.Load(this.FilePath);
            var values = new Dictionary<string, XmlElement>();
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                if (node is XmlElement element)
                    values[XmlConvert.DecodeName(element.LocalName)] = element;
            }
            lock (this.sync)
            {
                foreach (ConfigItem2 item in this.Items)
                {
                    if (!string.IsNullOrEmpty(item.Name) && values.TryGetValue(item.Name, out XmlElement element))
                        item.Load(element.GetAttribute("null") == "true" ? null : element.GetAttribute("value"));
                }
            }
        }
        catch (Exception ex)
        {
            EventLogger.LogMessage(string.Format("Cannot read settings file {0}: {1}", this.FilePath, ex.Message));
        }
    }
}
