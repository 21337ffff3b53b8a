/*
 * Builds a plain-text diagnostic report as one string, with sections for the operating system and
 * runtime, the current process, hardware, masked application settings, stored entries, conditions,
 * rules, servers, and optionally event logs and log file paths. BuildReport calls each private
 * section builder in a fixed order and wraps each call in its own try/catch. A section that throws
 * adds its exception text in place of its content, and the later sections still run. Every label,
 * query and format string is read from ResourceStrings by numeric id, so the report's layout is
 * set by those resources.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Text;

public static class ReportBuilder
{
    /// <summary>
    /// Collects text from a WMI query, then the OS version, service pack and platform name, then
    /// the runtime version. All failures in the WMI part are swallowed, so the OS and runtime lines
    /// are still written after a query error.
    /// </summary>
    private static string GetSystemInfo()
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat(ResourceStrings.GetString(183471), Array.Empty<object>());
        try
        {
            ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(ResourceStrings.GetString(183500));
            using (ManagementObjectCollection.ManagementObjectEnumerator managementObjectEnumerator = managementObjectSearcher.Get().GetEnumerator())
            {
                while (managementObjectEnumerator.MoveNext())
                {
                    ManagementBaseObject managementBaseObject = managementObjectEnumerator.Current;
                    // Each object that the query returns adds one trimmed property value with no
                    // separator between values. If the property is null, ToString throws and the
                    // outer catch stops the loop.
                    builder.Append(managementBaseObject.Properties[ResourceStrings.GetString(176832)].Value.ToString().Trim());
                    managementBaseObject.Dispose();
                }
            }
        }
        catch
        {
        }
        // The format gets five arguments: major, minor and build numbers, the service pack string
        // after a resource-defined replacement, and Messages.PlatformName.
        builder.AppendFormat(ResourceStrings.GetString(178037), new object[]
        {
                Environment.OSVersion.Version.Major,
                Environment.OSVersion.Version.Minor,
                Environment.OSVersion.Version.Build,
                Environment.OSVersion.ServicePack.Replace(ResourceStrings.GetString(177876), ResourceStrings.GetString(177891)),
                Messages.PlatformName
        });
        builder.AppendFormat(ResourceStrings.GetString(177888), Environment.Version);
        return builder.ToString();
    }
    /// <summary>
    /// Lists the public properties of the current Process object through reflection, one formatted
    /// "name, value" line per property. Each property has its own try/catch, so a getter that
    /// throws just leaves that property out.
    /// </summary>
    private static string GetProcessInfo()
    {
        System.Reflection.PropertyInfo[] array = Process.GetCurrentProcess().GetType().GetProperties();
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < array.Length; i++)
        {
            try
            {
                // A property is skipped when the next property in reflection order has a name
                // longer than two characters that ends with the resource suffix. The suffixed
                // neighbour is reported in its place. A property whose name equals one fixed
                // resource name is also skipped.
                if (!(i + 1 < array.Length && array[i + 1].Name.Length > 2 && array[i + 1].Name.EndsWith(ResourceStrings.GetString(177733))) && !(ResourceStrings.GetString(177730) == array[i].Name))
                {
                    // Process.GetCurrentProcess() is called again for each property, so every
                    // value is read from a new Process object.
                    object obj = array[i].GetValue(Process.GetCurrentProcess(), null);
                    if (obj is long && array[i].Name.EndsWith(ResourceStrings.GetString(177733)))
                    {
                        // Long values from properties whose names end with the suffix are divided
                        // by 2^20 and given a unit suffix. For example, 3145728 becomes "3"
                        // followed by that suffix.
                        float num = (long)obj / 1048576f;
                        obj = num.ToString() + ResourceStrings.GetString(177783);
                    }
                    if (obj is ProcessModule)
                    {
                        ProcessModule processModule = (ProcessModule)obj;
                        // A single module, such as the main module, is reduced to its module name
                        // and file version.
                        obj = string.Format(ResourceStrings.GetString(177779), processModule.ModuleName, processModule.FileVersionInfo.FileVersion);
                    }
                    if (obj is ProcessThreadCollection)
                    {
                        ProcessThreadCollection processThreadCollection = (ProcessThreadCollection)obj;
                        // The thread collection is reported only as a count.
                        obj = processThreadCollection.Count;
                    }
                    if (obj is ProcessModuleCollection)
                    {
                        ProcessModuleCollection processModuleCollection = (ProcessModuleCollection)obj;
                        // Lists every loaded module as file name and file version, except modules
                        // whose path starts with the value of a machine-level environment
                        // variable. If that variable is unset, StartsWith receives null and
                        // throws, and the catch drops the whole module property.
                        StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(177579));
                        System.Collections.IEnumerator enumerator = processModuleCollection.GetEnumerator();
                        using (enumerator as IDisposable)
                        {
                            while (enumerator.MoveNext())
                            {
                                ProcessModule processModule2 = (ProcessModule)enumerator.Current;
                                string environmentVariable = Environment.GetEnvironmentVariable(ResourceStrings.GetString(177576), EnvironmentVariableTarget.Machine);
                                if (!processModule2.FileName.StartsWith(environmentVariable, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    stringBuilder.AppendFormat(ResourceStrings.GetString(177650), processModule2.FileName, processModule2.FileVersionInfo.FileVersion);
                                }
                            }
                        }
                        // The trailing CR/LF from the last per-module line is trimmed so the value
                        // fits the single-line format.
                        obj = stringBuilder.ToString().TrimEnd(new char[]
                        {
                                '\r',
                                '\n'
                        });
                    }
                    // ProcessStartInfo values are left out entirely. Null values, and values whose
                    // text is empty, are also skipped, so no empty lines appear.
                    if (!(obj is ProcessStartInfo))
                    {
                        if (!string.IsNullOrEmpty((obj != null) ? obj.ToString() : null))
                        {
                            builder.AppendFormat(ResourceStrings.GetString(177634), array[i].Name, obj);
                        }
                    }
                }
            }
            catch
            {
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Writes the processor count, two properties of only the first object from one WMI query, and
    /// two properties of every object from a second query. This method has no try/catch, so a WMI
    /// error reaches BuildReport, which writes the exception text for the hardware section.
    /// </summary>
    private static string GetHardwareInfo()
    {
        ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(ResourceStrings.GetString(174730));
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat(ResourceStrings.GetString(174951), Environment.ProcessorCount);
        using (ManagementObjectCollection.ManagementObjectEnumerator managementObjectEnumerator = managementObjectSearcher.Get().GetEnumerator())
        {
            while (managementObjectEnumerator.MoveNext())
            {
                ManagementBaseObject managementBaseObject = managementObjectEnumerator.Current;
                stringBuilder.AppendFormat(ResourceStrings.GetString(168066), managementBaseObject.Properties[ResourceStrings.GetString(168121)].Value.ToString().Trim());
                stringBuilder.AppendFormat(ResourceStrings.GetString(168292), managementBaseObject.Properties[ResourceStrings.GetString(168090)].Value.ToString().Trim());
                managementBaseObject.Dispose();
                // The break stops after the first result, so on machines where the query returns
                // several objects, only the first is reported.
                break;
            }
        }
        ManagementObjectSearcher managementObjectSearcher2 = new ManagementObjectSearcher(ResourceStrings.GetString(168100));
        using (ManagementObjectCollection.ManagementObjectEnumerator managementObjectEnumerator = managementObjectSearcher2.Get().GetEnumerator())
        {
            while (managementObjectEnumerator.MoveNext())
            {
                ManagementBaseObject managementBaseObject2 = managementObjectEnumerator.Current;
                // These values are passed without ToString, so a null property prints as empty
                // instead of throwing.
                stringBuilder.AppendFormat(ResourceStrings.GetString(168128), managementBaseObject2.Properties[ResourceStrings.GetString(168167)].Value);
                stringBuilder.AppendFormat(ResourceStrings.GetString(167952), managementBaseObject2.Properties[ResourceStrings.GetString(167944)].Value);
                managementBaseObject2.Dispose();
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Reads three event logs: two fixed log names from resources, then the log named by
    /// EventLogger.EventSourceName. Each read has its own try/catch. A log that cannot be opened or
    /// queried adds its error message with a shared format, and the next log is still read.
    /// </summary>
    private static string GetEventLogs()
    {
        StringBuilder stringBuilder = new StringBuilder();
        try
        {
            stringBuilder.Append(ResourceStrings.GetString(168016));
            stringBuilder.Append(ReportBuilder.ReadEventLog(ResourceStrings.GetString(168014)));
        }
        catch (Exception ex)
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(168050), ex.Message);
        }
        try
        {
            stringBuilder.Append(ResourceStrings.GetString(168056));
            stringBuilder.Append(ReportBuilder.ReadEventLog(ResourceStrings.GetString(165383)));
        }
        catch (Exception ex2)
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(168050), ex2.Message);
        }
        try
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(165448), EventLogger.EventSourceName);
            stringBuilder.Append(ReportBuilder.ReadEventLog(EventLogger.EventSourceName));
        }
        catch (Exception ex3)
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(168050), ex3.Message);
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Reads every record that matches the resource-defined query on the named log and writes one
    /// line per record with level, creation time and description.
    /// </summary>
    private static string ReadEventLog(string logName)
    {
        StringBuilder stringBuilder = new StringBuilder();
        using (System.Diagnostics.Eventing.Reader.EventLogReader eventLogReader = new System.Diagnostics.Eventing.Reader.EventLogReader(new System.Diagnostics.Eventing.Reader.EventLogQuery(logName, System.Diagnostics.Eventing.Reader.PathType.LogName, ResourceStrings.GetString(165262))))
        {
            for (System.Diagnostics.Eventing.Reader.EventRecord eventRecord = eventLogReader.ReadEvent(); eventRecord != null; eventRecord = eventLogReader.ReadEvent())
            {
                string text = eventRecord.FormatDescription();
                if (!string.IsNullOrEmpty(text))
                {
                    // Records whose description contains a resource-defined marker are skipped,
                    // except when the log being read is the one named by
                    // EventLogger.EventSourceName.
                    if (text.Contains(ResourceStrings.GetString(165018)) && EventLogger.EventSourceName != logName)
                    {
                        continue;
                    }
                    // Records with a null or empty formatted description never reach this line.
                    stringBuilder.AppendFormat(ResourceStrings.GetString(167195), eventRecord.LevelDisplayName, eventRecord.TimeCreated, eventRecord.FormatDescription());
                }
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Lists only the full paths of the files in Logger.LogDirectory, each wrapped in a resource
    /// prefix and suffix. File contents are not read. An empty directory gives an empty string.
    /// </summary>
    private static string GetLogFiles()
    {
        return string.Concat(Enumerable.Select<System.IO.FileInfo, string>(Logger.LogDirectory.GetFiles(), (System.IO.FileInfo a) => ResourceStrings.GetString(183025) + a.FullName + ResourceStrings.GetString(177846)));
    }

    /// <summary>
    /// Loads the settings XML and writes one line per node. Some nodes are masked, some are decoded
    /// into readable form, and the rest print their first attribute's value. Nodes that are not
    /// masked and have no attributes are left out.
    /// </summary>
    private static string GetSettings()
    {
        XmlLoader xmlLoader = XmlLoader.CreateXmlDocument(AppSettings.Instance.c());
        StringBuilder stringBuilder = new StringBuilder();
        foreach (System.Xml.XmlNode xmlNode in xmlLoader.Nodes)
        {
            // For these eight node names, the value is never read. A fixed string of 16 asterisks
            // is printed instead, whatever the stored value is.
            if (ResourceStrings.GetString(167208) == xmlNode.Name || ResourceStrings.GetString(167264) == xmlNode.Name || ResourceStrings.GetString(167046) == xmlNode.Name || ResourceStrings.GetString(167090) == xmlNode.Name || ResourceStrings.GetString(167164) == xmlNode.Name || ResourceStrings.GetString(167139) == xmlNode.Name || ResourceStrings.GetString(166932) == xmlNode.Name || ResourceStrings.GetString(166918) == xmlNode.Name)
            {
                stringBuilder.AppendFormat(ResourceStrings.GetString(166920), xmlNode.Name, new string('*', 16));
            }
            else if (xmlNode.Attributes.Count >= 1)
            {
                string value = xmlNode.Attributes[0].Value;
                string name = xmlNode.Name;
                if (ResourceStrings.GetString(166971) == name)
                {
                    // This node's first attribute is base64 that decodes into FilterOptions. The
                    // query string is trimmed of whitespace and then of semicolons at both ends,
                    // and one resource string is replaced with another. Decoding is not wrapped in
                    // a try here, so bad data ends the whole settings section.
                    stringBuilder.AppendFormat(ResourceStrings.GetString(226842), xmlNode.Name, FilterOptions.FromBase64(value).ToQueryString().Trim().Trim(new char[]
                    {
                            ';'
                    }).Replace(ResourceStrings.GetString(226824), ResourceStrings.GetString(226869)));
                }
                else if (ResourceStrings.GetString(227040) == name)
                {
                    // Same treatment as the filter node, but decoded as ServerSettings2 and
                    // rendered with ToConfigString(true).
                    stringBuilder.AppendFormat(ResourceStrings.GetString(226842), xmlNode.Name, ServerSettings2.FromBase64(value).ToConfigString(true).Trim().Trim(new char[]
                    {
                            ';'
                    }).Replace(ResourceStrings.GetString(226824), ResourceStrings.GetString(226869)));
                }
                else if (ResourceStrings.GetString(227050) == name)
                {
                    // Unlike the two decodes above, this decode is wrapped in a try. Invalid data
                    // writes the node name with the error message, and the remaining settings
                    // nodes are still processed.
                    try
                    {
                        stringBuilder.AppendFormat(ResourceStrings.GetString(226878), xmlNode.Name, PayloadRecord.FromEncodedString(value).ToJsonString(true, 4, true));
                    }
                    catch (Exception ex)
                    {
                        stringBuilder.AppendFormat(ResourceStrings.GetString(226848), xmlNode.Name, ex.Message);
                    }
                }
                else if (xmlNode.Attributes.Count > 0)
                {
                    stringBuilder.AppendFormat(ResourceStrings.GetString(166920), xmlNode.Name, value);
                }
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Writes each entry in EntryStore.Entries by passing its ToDictionary(true) result to
    /// DictionaryHelper.p with the arguments shown, then adds a separator. Joining a one-element
    /// array with a null separator returns that single string.
    /// </summary>
    private static string GetEntries()
    {
        return string.Join(null, Enumerable.Select<ConfigItem3, string>(EntryStore.Entries, (ConfigItem3 a) => string.Join(null, new string[] { DictionaryHelper.p<object>(a.ToDictionary(true), 2, false, ResourceStrings.GetString(177843), null, false) }) + ResourceStrings.GetString(177855)));
    }

    /// <summary>
    /// Writes two lists with the same row format: the active conditions, then the archived ones,
    /// each under its own header. Each row holds an enabled/disabled label, the kind name from
    /// KindNameLookup, the operator text from ErrorMessages, and the display value. An empty array
    /// prints only its header.
    /// </summary>
    private static string GetConditions()
    {
        StringBuilder stringBuilder = new StringBuilder();
        Condition[] conditions = ProfileStore.Instance.ActiveItems;
        stringBuilder.Append(ResourceStrings.GetString(226710));
        int i = 0;
        while (i < conditions.Length)
        {
            Condition condition = conditions[i];
            stringBuilder.AppendFormat(ResourceStrings.GetString(226703), new object[]
            {
                    condition.IsEnabled ? ResourceStrings.GetString(226728) : ResourceStrings.GetString(226721),
                    KindNameLookup.Instance[condition.Kind],
                    ErrorMessages.Instance[condition.Operator],
                    condition.DisplayValue
            });
            i++;
        }
        stringBuilder.Append(ResourceStrings.GetString(226768));
        conditions = ProfileStore.Instance.ArchivedItems;
        i = 0;
        while (i < conditions.Length)
        {
            Condition condition = conditions[i];
            stringBuilder.AppendFormat(ResourceStrings.GetString(226703), new object[]
            {
                    condition.IsEnabled ? ResourceStrings.GetString(226728) : ResourceStrings.GetString(226721),
                    KindNameLookup.Instance[condition.Kind],
                    ErrorMessages.Instance[condition.Operator],
                    condition.DisplayValue
            });
            i++;
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Writes each rule from RuleStore.LoadRules() as its serialized text, with a resource prefix
    /// and suffix. Inside the text, one resource string is replaced with that same prefix string.
    /// </summary>
    private static string GetRules()
    {
        return string.Join(null, Enumerable.Select<StorageEntry, string>(RuleStore.LoadRules(), (StorageEntry a) => ResourceStrings.GetString(177850) + a.Serialize().Replace(ResourceStrings.GetString(177829), ResourceStrings.GetString(177850)) + ResourceStrings.GetString(177826)));
    }

    /// <summary>
    /// Writes each entry from ServerListStore.Load() as JSON, with a separator after each.
    /// </summary>
    private static string GetServers()
    {
        return string.Join(null, Enumerable.Select<ServerEntry, string>(ServerListStore.Load(), (ServerEntry a) => a.ToJson(2, true) + ResourceStrings.GetString(177839)));
    }

    /// <summary>
    /// Full report: every section, including event logs and log file paths.
    /// </summary>
    public static string GetFullReport()
    {
        return ReportBuilder.BuildReport(true);
    }

    /// <summary>
    /// Brief report: the same sections without event logs and log file paths.
    /// </summary>
    public static string GetBriefReport()
    {
        return ReportBuilder.BuildReport(false);
    }

    /// <summary>
    /// Writes the sections in a fixed order. The recent logger entries always come last, whatever
    /// includeLogs is set to.
    /// </summary>
    private static string BuildReport(bool includeLogs)
    {
        StringBuilder stringBuilder = new StringBuilder();
        try
        {
            // Each section's full text is put into a resource format string. If it fails,
            // exception ToString output, with the stack trace, is appended directly with no
            // section heading.
            stringBuilder.AppendFormat(ResourceStrings.GetString(226615), ReportBuilder.GetSystemInfo());
        }
        catch (Exception ex)
        {
            stringBuilder.Append(ex.ToString());
        }
        try
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(226629), ReportBuilder.GetProcessInfo());
        }
        catch (Exception ex2)
        {
            stringBuilder.Append(ex2.ToString());
        }
        try
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(226336), ReportBuilder.GetHardwareInfo());
        }
        catch (Exception ex3)
        {
            stringBuilder.Append(ex3.ToString());
        }
        try
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(227939), ReportBuilder.GetSettings());
        }
        catch (Exception ex4)
        {
            stringBuilder.Append(ex4.ToString());
        }
        try
        {
            // Unlike the other sections, this one uses concatenation with an opening and a closing
            // resource string instead of a format string.
            stringBuilder.Append(ResourceStrings.GetString(222153) + ReportBuilder.GetEntries() + ResourceStrings.GetString(222203));
        }
        catch (Exception ex5)
        {
            stringBuilder.Append(ex5.ToString());
        }
        try
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(221480), ReportBuilder.GetConditions());
        }
        catch (Exception ex6)
        {
            stringBuilder.Append(ex6.ToString());
        }
        try
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(221510), ReportBuilder.GetRules());
        }
        catch (Exception ex7)
        {
            stringBuilder.Append(ex7.ToString());
        }
        try
        {
            stringBuilder.AppendFormat(ResourceStrings.GetString(221553), ReportBuilder.GetServers());
        }
        catch (Exception ex8)
        {
            stringBuilder.Append(ex8.ToString());
        }
        if (includeLogs)
        {
            try
            {
                stringBuilder.AppendFormat(ResourceStrings.GetString(221549), ReportBuilder.GetEventLogs());
            }
            catch (Exception ex9)
            {
                stringBuilder.Append(ex9.ToString());
            }
            try
            {
                stringBuilder.AppendFormat(ResourceStrings.GetString(221316), ReportBuilder.GetLogFiles());
            }
            catch (Exception ex10)
            {
                stringBuilder.Append(ex10.ToString());
            }
        }
        try
        {
            stringBuilder.AppendLine(ResourceStrings.GetString(221362));
            // Each recent log entry is formatted with a resource format string and the results are
            // joined with no separator. AppendLine then adds one newline after the whole block.
            stringBuilder.AppendLine(string.Concat(Enumerable.Select<LogEntry, string>(Logger.RecentEntries, (LogEntry a) => string.Format(ResourceStrings.GetString(177834), a))));
        }
        catch (Exception ex11)
        {
            stringBuilder.Append(ex11.ToString());
        }
        return stringBuilder.ToString();
    }
}
