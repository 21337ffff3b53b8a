using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

internal sealed partial class XmlPageLoader : LogPathsBase
{
    public ContentChangedHandler ItemLoaded;

    private int loadedCount;

    private readonly Dictionary<string, RefCounter> counters = new Dictionary<string, RefCounter>();

    public XmlPageLoader()
    {
        this.maxAttempts = 0U;
    }

    private XmlReader OpenCheckedReader(string path)
    {
        HashSet<string> reservedNames = new HashSet<string>(EntryStore.Entries.Select((ConfigItem3 item) => item.Title));
        FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        try
        {
            using (XmlReader xmlReader = XmlReader.Create(stream))
            {
                if (xmlReader.MoveToContent() != XmlNodeType.Element || xmlReader.Name != ResourceStrings.GetString(227417))
                {
                    throw new XmlException(ResourceStrings.GetString(229270));
                }
                while (xmlReader.Read())
                {
                    if (this.IsTerminal)
                    {
                        throw new OperationCanceledException(ResourceStrings.GetString(229307));
                    }
                    if (XmlNodeType.Element == xmlReader.NodeType && xmlReader.Depth == 2 && ResourceStrings.GetString(229328) == xmlReader.Name && !xmlReader.IsEmptyElement)
                    {
                        xmlReader.Read();
                        if (!string.IsNullOrEmpty(xmlReader.Value) && reservedNames.Contains(xmlReader.Value))
                        {
                            throw new InvalidOperationException(ResourceStrings.GetString(229341) + xmlReader.Value + ResourceStrings.GetString(229350));
                        }
                    }
                }
            }
            stream.Position = 0L;
            return XmlReader.Create(stream, new XmlReaderSettings
            {
                CloseInput = true
            });
        }
        catch
        {
            stream.Dispose();
            throw;
        }
    }

    protected override string BuildName()
    {
        if (this.loadedCount <= 0)
        {
            return ResourceStrings.GetString(229032);
        }
        return string.Format(ResourceStrings.GetString(229064), this.loadedCount);
    }

    private RefCounter GetCounter(string kind)
    {
        RefCounter result;
        lock (this.counters)
        {
            if (this.counters.ContainsKey(kind))
            {
                this.counters[kind].Retain();
                result = this.counters[kind];
            }
            else
            {
                RefCounter counter = null;
                if (kind != null && kind.Length == 1)
                {
                    switch (kind[0])
                    {
                        case 'd':
                        case 'f':
                        case 'g':
                        case 'h':
                            counter = new RuleChecker();
                            break;
                        case 'e':
                            counter = new DelegatingResolver();
                            break;
                        case 'i':
                        case 'j':
                        case 'k':
                            counter = new RuleChecker
                            {
                                Persistent = true,
                                CurrentState = 1
                            };
                            break;
                        case 'l':
                        case 'm':
                            counter = new PersistentRefCounter();
                            break;
                    }
                }
                if (counter == null)
                {
                    counter = new RefCounter();
                }
                counter.Retain();
                counter.Released = (sender, e) => Refresher.Refresh();
                this.counters.Add(kind, counter);
                result = counter;
            }
        }
        return result;
    }

    public override void Execute()
    {
        if (base.IsReady)
        {
            return;
        }
        this.LogDisplay();
        try
        {
            using (XmlReader xmlReader = this.OpenReader())
            {
                if (xmlReader == null)
                {
                    return;
                }
                while (xmlReader.Read())
                {
                    if (this.IsTerminal)
                    {
                        return;
                    }
                    if (XmlNodeType.Element == xmlReader.NodeType && ResourceStrings.GetString(228930) == xmlReader.Name)
                    {
                        string rowKind = null;
                        string localPath = null;
                        string address = null;
                        string itemName = null;
                        string marker = null;
                        string itemValue = null;
                        long transferred = 0L;
                        string tag = null;
                        string target = null;
                        Cookie cookie = null;
                        RequestHeader[] headers = null;
                        bool enabled = false;
                        RuleSet4 rules = null;
                        ConditionBase condition = null;
                        Category? category = null;
                        Cookie[] cookies = null;
                        int ordinal = 0;
                        int kindIndex = -1;
                        long length = 0L;
                        string entryName = null;
                        string finalPath = null;
                        Digest digest = null;
                        bool verified = false;
                        ItemState itemState = null;
                        bool dirty = false;
                        bool? useSegments = null;
                        int threadCount = 2;
                        ExpiringStatus status = null;
                        while (xmlReader.Read())
                        {
                            if (XmlNodeType.Element == xmlReader.NodeType)
                            {
                                if (ResourceStrings.GetString(228789) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    rowKind = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(228775) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    localPath = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(228773) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    address = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(219198) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    itemName = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(219193) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    marker = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(219237) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    itemValue = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(219235) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    transferred = long.Parse(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(219233) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    target = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(219247) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    cookie = Cookie.FromString(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(219245) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    headers = ManifestTransferJob.ParseManifest(xmlReader.Value).ToArray<RequestHeader>();
                                }
                                else if (ResourceStrings.GetString(219243) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    enabled = bool.Parse(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(219240) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    rules = RuleSet4.Load(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(221078) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    condition = StorageEntry.ParseText(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(221075) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    category = new Category?(ChannelKindCatalog.ParseKind(xmlReader.Value));
                                }
                                else if (ResourceStrings.GetString(221072) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    ordinal = int.Parse(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(221085) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    kindIndex = KindNames.Map[xmlReader.Value];
                                }
                                else if (ResourceStrings.GetString(221082) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    cookies = StringCatalog.ReadEntries(xmlReader.Value).ToArray<Cookie>();
                                }
                                else if (ResourceStrings.GetString(221063) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    length = long.Parse(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(221060) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    entryName = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(220958) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    finalPath = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(220931) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    digest = Digest.FromHex(-1, xmlReader.Value);
                                    SettingExtensions.Repair(digest);
                                }
                                else if (ResourceStrings.GetString(220982) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    digest = SettingExtensions.FromXmlString(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(220963) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    verified = bool.Parse(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(220960) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    itemState = ItemState.Parse(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(220973) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    dirty = bool.Parse(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(220970) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    tag = xmlReader.Value;
                                }
                                else if (ResourceStrings.GetString(221015) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    useSegments = new bool?(bool.Parse(xmlReader.Value));
                                }
                                else if (ResourceStrings.GetString(221012) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    threadCount = int.Parse(xmlReader.Value);
                                }
                                else if (ResourceStrings.GetString(209309) == xmlReader.Name)
                                {
                                    xmlReader.Read();
                                    status = ExpiringStatus.FromXml(xmlReader.Value);
                                }
                            }
                            if (XmlNodeType.EndElement == xmlReader.NodeType && ResourceStrings.GetString(228930) == xmlReader.Name)
                            {
                                break;
                            }
                        }
                        ConfigItem3 entry = EntryStore.FindEntry(entryName);
                        if (!string.IsNullOrEmpty(entryName) && entry == null)
                        {
                            throw new InvalidOperationException(ResourceStrings.GetString(209319) + entryName + ResourceStrings.GetString(209370));
                        }
                        if (length < 0L)
                        {
                            throw new FormatException(ResourceStrings.GetString(209405));
                        }
                        BaseRequest request = null;
                        if (ResourceStrings.GetString(209162) == rowKind)
                        {
                            try
                            {
                                if (itemState != null)
                                {
                                    RemoteDocumentBase.EnsureValid(itemState);
                                    digest = itemState.Details;
                                }
                                bool fileExists;
                                if (verified && !string.IsNullOrEmpty(finalPath) && !Digest.IsNullOrInvalid(digest) && finalPath != localPath)
                                {
                                    fileExists = LongPathFile.FileExists(finalPath);
                                }
                                else
                                {
                                    fileExists = false;
                                }
                                bool complete = fileExists;
                                if (complete && !string.IsNullOrEmpty(localPath) && !string.IsNullOrEmpty(finalPath) && localPath != finalPath)
                                {
                                    FileLockHelper.TryDelete(localPath, 1000);
                                    localPath = finalPath;
                                }
                                RefCounter counter = this.GetCounter(rowKind);
                                bool? rangeOverride = useSegments;
                                if ((rangeOverride == null) ? (length > 0L) : rangeOverride.GetValueOrDefault())
                                {
                                    if (string.IsNullOrEmpty(marker))
                                    {
                                        DownloadTask download = new DownloadTask(address, itemName, localPath);
                                        download.Completed = DownloadLauncher.OnCompleted;
                                        download.resumeState = rules;
                                        download.IsDirty = dirty;
                                        request = download;
                                        if (complete)
                                        {
                                            download.SourcePath = finalPath;
                                            download.Result = digest;
                                            download.Request = itemState;
                                            download.IsReady2 = true;
                                        }
                                        request.dispatcher = HookRegistry.HookOne;
                                        request.Connection = counter;
                                    }
                                }
                                if (request == null)
                                {
                                    if (!string.IsNullOrEmpty(marker) && length == 0L)
                                    {
                                        throw new InvalidOperationException(ResourceStrings.GetString(209269));
                                    }
                                    if (complete && !string.IsNullOrEmpty(finalPath))
                                    {
                                        DownloadLauncher.Launch(address, itemName, localPath, rules, entry, counter as RuleChecker, false, dirty, null, length, false);
                                    }
                                    else
                                    {
                                        DownloadLauncher.LaunchResumable(address, itemName, localPath, rules, entry, counter as RuleChecker, marker, complete, finalPath ?? localPath, digest, itemState, false, dirty, null, null, length, false);
                                    }
                                    continue;
                                }
                            }
                            catch (Exception innerException)
                            {
                                throw new InvalidOperationException(ResourceStrings.GetString(209024) + localPath + ResourceStrings.GetString(209057), innerException);
                            }
                        }
                        else if (ResourceStrings.GetString(209070) == rowKind)
                        {
                            bool? rangeOverride = useSegments;
                            if ((rangeOverride == null) ? (length > 0L || (AppSettings.Instance.VerifyChecksums.Value && cookie.Size > AppSettings.Instance.MaxFileBytes.Value)) : rangeOverride.GetValueOrDefault())
                            {
                                request = new SegmentedDownload(address, cookie, localPath, length, tag);
                            }
                            else
                            {
                                SessionTask sessionTask = new SessionTask(address, cookie, localPath, tag);
                                sessionTask.transferredBytes = transferred;
                                request = sessionTask;
                            }
                            request.dispatcher = HookRegistry.HookThree;
                            request.Connection = this.GetCounter(rowKind);
                        }
                        else if (ResourceStrings.GetString(209097) == rowKind)
                        {
                            PlainTransferJob plainJob = new PlainTransferJob(target, cookie, address, itemName);
                            plainJob.Session.Marker = marker;
                            request = plainJob;
                            request.dispatcher = HookRegistry.HookFour;
                            request.Connection = this.GetCounter(rowKind);
                        }
                        else if (ResourceStrings.GetString(209139) == rowKind)
                        {
                            VerifiedTransferJob verifiedJob = new VerifiedTransferJob(target, cookie, address, itemName);
                            verifiedJob.Session.Marker = marker;
                            request = verifiedJob;
                            request.dispatcher = HookRegistry.HookFour;
                            request.Connection = this.GetCounter(rowKind);
                        }
                        else if (ResourceStrings.GetString(209008) == rowKind)
                        {
                            request = new ManifestTransferJob(target, cookie, headers, enabled)
                            {
                                dispatcher = HookRegistry.HookFour,
                                Connection = this.GetCounter(rowKind)
                            };
                        }
                        else if (ResourceStrings.GetString(210830) == rowKind)
                        {
                            request = new PackageTransferJob(target, cookie, condition)
                            {
                                dispatcher = HookRegistry.HookFour,
                                Connection = this.GetCounter(rowKind)
                            };
                        }
                        else if (ResourceStrings.GetString(206295) == rowKind)
                        {
                            Category? selected = category;
                            request = new KeyedTransferJob(target, cookie, (selected != null) ? selected.GetValueOrDefault() : Category.Default)
                            {
                                dispatcher = HookRegistry.HookFour,
                                Connection = this.GetCounter(rowKind)
                            };
                        }
                        else if (ResourceStrings.GetString(206101) == rowKind)
                        {
                            request = new ResultTask(address, new Cookie(itemName, itemValue), rules)
                            {
                                dispatcher = HookRegistry.HookFour,
                                Connection = this.GetCounter(rowKind)
                            };
                        }
                        else if (ResourceStrings.GetString(202925) == rowKind)
                        {
                            StepExecutor step = new StepExecutor(address, itemName)
                            {
                                dispatcher = HookRegistry.HookFour,
                                Connection = this.GetCounter(rowKind)
                            };
                            step.Completed = DownloadLauncher.OnCompleted;
                            request = step;
                        }
                        else if (ResourceStrings.GetString(202960) == rowKind)
                        {
                            request = new ItemTask(address, new Cookie(itemName, itemValue))
                            {
                                dispatcher = HookRegistry.HookFour,
                                Connection = this.GetCounter(rowKind)
                            };
                        }
                        else if (ResourceStrings.GetString(202947) == rowKind)
                        {
                            request = new StringCatalog(address, cookies)
                            {
                                dispatcher = HookRegistry.HookFour,
                                Connection = this.GetCounter(rowKind)
                            };
                        }
                        else if (ResourceStrings.GetString(197953) == rowKind)
                        {
                            SyncTask sync = new SyncTask(new NameValueEntry(address))
                            {
                                dispatcher = HookRegistry.HookFour
                            };
                            sync.Completed = SyncService.OnTransferEnded;
                            request = sync;
                        }
                        else if (ResourceStrings.GetString(197777) == rowKind)
                        {
                            request = new ApplyModeTask(address, new Cookie(itemName, itemValue), threadCount)
                            {
                                dispatcher = HookRegistry.HookFour
                            };
                        }
                        else if (ResourceStrings.GetString(199577) == rowKind)
                        {
                            request = new ApplyRateTask(address, new Cookie(itemName, itemValue), status)
                            {
                                dispatcher = HookRegistry.HookFour
                            };
                        }
                        else if (ResourceStrings.GetString(199425) == rowKind)
                        {
                            if (ordinal <= 0 || kindIndex == -1 || category == null || category.GetValueOrDefault() == Category.None)
                            {
                                throw new FormatException(ResourceStrings.GetString(199306));
                            }
                            Cookie ownerCookie = new Cookie(itemName, itemValue)
                            {
                                SameSite = category.Value
                            };
                            request = new ChangeNotice(address, ownerCookie, ordinal, kindIndex)
                            {
                                dispatcher = HookRegistry.HookFour
                            };
                        }
                        else
                        {
                            Logger.LogWarning(ResourceStrings.GetString(199375) + rowKind);
                            continue;
                        }
                        request.session = entry;
                        request.state = 2;
                        ContentChangedHandler handler = this.ItemLoaded;
                        if (handler != null)
                        {
                            handler(this, new ValueEventArgs(request));
                        }
                        this.loadedCount++;
                    }
                }
            }
        }
        catch (XmlException)
        {
            throw new Exception(ResourceStrings.GetString(199181));
        }
        this.LogInfo(string.Format(ResourceStrings.GetString(259190), this.loadedCount));
    }
}
