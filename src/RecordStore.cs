/*
 * Keeps an active list and an archived list of conditions. Both are loaded from an XML file on
 * construction and the whole file is rewritten whenever either list is replaced. HasItem lets a
 * name through if it matches an enabled active condition, when there is any, and matches no
 * enabled archived condition. One lock object guards both arrays, and each setter saves while it
 * still holds that lock.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

internal abstract class RecordStore
{
    public RecordStore(string path)
    {
        _path = path;
        LoadConfiguration();
    }
    /// <summary>
    /// Callers receive the stored array itself. Changing its elements does not save; only assigning
    /// a new array does.
    /// </summary>
    public Condition[] ActiveItems
    {
        get
        {
            lock (_sync)
            {
                return _activeItems;
            }
        }
        set
        {
            lock (_sync)
            {
                _activeItems = value;
                // Saving inside the lock keeps the file in step with the assignment. BuildXml
                // takes the same lock again, which a Monitor allows on the same thread.
                SaveConfiguration();
            }
        }
    }

    public Condition[] ArchivedItems
    {
        get
        {
            lock (_sync)
            {
                return _archivedItems;
            }
        }
        set
        {
            lock (_sync)
            {
                _archivedItems = value;
                SaveConfiguration();
            }
        }
    }
    public bool HasItem(string name)
    {
        lock (_sync)
        {
            var filters = _activeItems
                .Where(r => r.IsEnabled);
            var matches = filters.Where(r => r.Matches(name));
            // With no enabled active conditions this step filters nothing. For example, if every
            // active condition is disabled, any name passes on to the archived check.
            if (filters.Any() && !matches.Any())
            {
                return false;
            }
        }

        lock (_sync)
        {
            // Enabled archived conditions act as exclusions and reject a name even after it passes
            // the active filter.
            if (_archivedItems.Where(r => r.IsEnabled && r.Matches(name)).Any())
            {
                return false;
            }
        }
        return true;
    }
    private readonly string _path;

    /// <summary>
    /// These tag names are filled in by the static constructor from ResourceStrings.
    /// </summary>
    private static readonly string TagActiveItems;
    private static readonly string TagArchivedItems;
    private static readonly string TagConfiguration;
    private Condition[] _activeItems = new Condition[0];
    private Condition[] _archivedItems = new Condition[0];

    private readonly object _sync = new object();

    private void SaveConfiguration()
    {
        LongPathFile.WriteFileSafely(_path, BuildXml());
    }

    private string BuildXml()
    {
        var builder = new StringBuilder();
        builder.AppendFormat(ResourceStrings.GetString(191305), TagConfiguration);
        lock (_sync)
        {
            // Each condition contributes its own setting string, and the strings are concatenated
            // inside the element named by the tag.
            builder.AppendFormat(ResourceStrings.GetString(191122), TagActiveItems, string.Concat(_activeItems.Select(r => r.ToSettingString())));
        }
        lock (_sync)
        {
            builder.AppendFormat(ResourceStrings.GetString(191122), TagArchivedItems, string.Concat(_archivedItems.Select(c => c.ToSettingString())));
        }
        builder.AppendFormat(ResourceStrings.GetString(191138), TagConfiguration);
        return builder.ToString();
    }

    static RecordStore()
    {
        TagConfiguration = ResourceStrings.GetString(191050);
        TagActiveItems = ResourceStrings.GetString(190901);
        TagArchivedItems = ResourceStrings.GetString(190899);
    }

    private void LoadConfiguration()
    {
        // A missing file leaves both lists empty.
        if (!LongPathFile.FileExists(_path))
        {
            return;
        }
        try
        {
            var root = XmlLoader.Load(_path).Root;
            var jConfiguration = root[TagActiveItems];
            if (jConfiguration != null)
            {
                lock (_sync)
                {
                    // Each child node becomes one condition through Condition.FromXml, and the
                    // resulting array replaces the list.
                    _activeItems = jConfiguration.ChildNodes.Cast<XmlNode>().Select(Condition.FromXml).ToArray();
                }
            }

            jConfiguration = root[TagArchivedItems];
            if (jConfiguration != null)
            {
                lock (_sync)
                {
                    _archivedItems = jConfiguration.ChildNodes.Cast<XmlNode>().Select(Condition.FromXml).ToArray();
                }
            }
        }
        catch (Exception ex)
        {
            // Any load or parse failure is logged as a warning. A list that was not replaced
            // before the failure stays as it was.
            Logger.LogWarning(string.Format(ResourceStrings.GetString(191224), ex));
        }
    }
}
