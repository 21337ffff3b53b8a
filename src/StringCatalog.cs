using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using System.Security;
using System.Net;

/// <summary>
/// Deletes a batch of objects (optionally by version) with a single request
/// </summary>
sealed class StringCatalog : ApplyTask
{
    /// <summary>
    /// Items that were removed successfully
    /// </summary>
    public Cookie[] ExcludedEntries
    {
        get { return this.completedEntries.ToArray(); }
    }
    /// <summary>
    /// Number of all items of the batch
    /// </summary>
    public int EntryCount
    {
        get { return this.entries.Length; }
    }
    /// <summary>
    /// Items not removed yet
    /// </summary>
    public Cookie[] ActiveEntries
    {
        get { return this.entries.Where(this.IsPending).ToArray(); }
    }
    /// <summary>Sends x-amz-bypass-governance-retention, so objects under governance retention are deleted too.</summary>
    public bool Enabled;
    /// <summary>Does not log the deletion.</summary>
    public bool Quiet;
    readonly Cookie[] entries = new Cookie[0]; // all items of the batch
    readonly HashSet<Cookie> completedEntries = new HashSet<Cookie>(); // items removed successfully
    Dictionary<Tuple<string, string>, string> failures = new Dictionary<Tuple<string, string>, string>();

    /// <summary>
    /// Returns the error reported for the item, or the general error summary
    /// </summary>
    /// <param name="entry"></param>
    /// <returns></returns>
    public string Lookup(Cookie entry)
    {
        string detail;
        if (!failures.TryGetValue(TupleForItem(entry), out detail))
            return ErrorSummary;
        return detail;
    }

    protected override string BuildName()
    {
        return string.Format(ResourceStrings.GetString(161911), this.entries.Length);
    }

    /// <param name="bucketFolderName"></param>
    /// <param name="items"></param>
    public StringCatalog (string bucketFolderName, Cookie[] items)
    {
        this.Identifier = bucketFolderName;
        entries = items;
    }

    /// <param name="bucketFolderName"></param>
    /// <param name="items"></param>
    public StringCatalog (string bucketFolderName, FeedEntry[] items)
    {
        Identifier = bucketFolderName;
        entries = items.Select(a => new Cookie(a.Identifier, a.Title)).ToArray();
    }

    public override void Execute()
    {
        base.Execute();
        if (IsTerminal) return;

        LogDisplay();
        var pending = ActiveEntries;
        if (pending.Length == 0) return;
        RunAndWait(Identifier, pending);

        ProcessMatching();
        ResetHeader(ResourceStrings.GetString(161889));
        if (!ProceedStep3(FetchPost(BuildQueryString(pending), null)))
            throw new Exception(ResourceStrings.GetString(158411));
        LogAndSetInfo(ResourceStrings.GetString(163743));
    }

    /// <summary>
    /// The batch goes over HTTPS when an encryption rule (customer key) covers one of its objects, as the single request of that object would
    /// </summary>
    void RunAndWait(string bucket, Cookie[] items)
    {
        Applied = items.Any(item => RuleStore.FindRules(3, bucket, item.Name).Any(rule => rule is TextCondition || rule is BinaryValue));
    }

    /// <summary>
    /// Sets the options of the batch on the request: the governance bypass header, and no log lines when quiet
    /// </summary>
    void ProcessMatching()
    {
        if (Enabled)
            SetHeader(ResourceStrings.GetString(228303), ResourceStrings.GetString(228331));
        loggingEnabled = !Quiet;
    }

    static string BuildQueryString(Cookie[] itemsToQuery)
    {
        var sb = new System.Text.StringBuilder();
        sb.Append(ResourceStrings.GetString(158126));
        sb.Append(ResourceStrings.GetString(159740));
        foreach (var item in itemsToQuery) {
            sb.Append(ResourceStrings.GetString(159504));
            sb.AppendFormat(ResourceStrings.GetString(159495), SecurityElement.Escape(item.Name));
            if (!string.IsNullOrEmpty(item.Value))
                sb.AppendFormat(ResourceStrings.GetString(159472), SecurityElement.Escape(item.Value));
            sb.Append(ResourceStrings.GetString(159290));
        }
        sb.Append(ResourceStrings.GetString(159278));
        return sb.ToString();
    }
    /// <summary>
    /// Reads the reply, stores the errors per item and marks the other items as removed
    /// </summary>
    /// <param name="response"></param>
    /// <returns>true when no item failed</returns>
    bool ProceedStep3(string response)
    {
        var root = XmlLoader.CreateXmlDocument(response).Root;
        if (root == null || ResourceStrings.GetString(159000) != root.LocalName)
            throw new Exception(ResourceStrings.GetString(158987));
        var success = true;
        string summary = null;
        var errorCount = 0;
        var found = new Dictionary<Tuple<string, string>, string>();
        foreach (XmlNode item in root.ChildNodes) {
            if (ResourceStrings.GetString(159069) == item.LocalName) {
                var path = item[ResourceStrings.GetString(147945)].InnerText;
                var versionElement = item[ResourceStrings.GetString(147642)];
                var version = versionElement?.InnerText ?? string.Empty;
                var codeElement = item[ResourceStrings.GetString(149392)];
                found[Tuple.Create(path, version)] = string.Concat(codeElement?.InnerText, ResourceStrings.GetString(149312), item[ResourceStrings.GetString(149325)].InnerText);
                summary = summary + ResourceStrings.GetString(149365) + item[ResourceStrings.GetString(147945)].InnerText + ResourceStrings.GetString(149312) + item[ResourceStrings.GetString(149325)].InnerText;
                errorCount++;
                success = false;
            }
        }
        failures = found;
        var items = entries;
        foreach (var item in items) {
            if (!found.ContainsKey(TupleForItem(item)))
                completedEntries.Add(item);
        }
        if (!success)
        {
            errorDetail = string.Format(ResourceStrings.GetString(149362), errorCount, summary);
            LogAndSetError(errorDetail);
        }
        return success;
    }

    Tuple<string, string> TupleForItem(Cookie item)
    {
        var vk = item.Value;
        if (vk == null) vk = string.Empty;
        return Tuple.Create(item.Name, vk);
    }

    /// <summary>
    /// Writes all items of the batch as xml
    /// </summary>
    /// <returns></returns>
    public string ToXml()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append(ResourceStrings.GetString(148702));
        foreach (var item in entries)
        {
            sb.AppendFormat(ResourceStrings.GetString(148635), item.Name);
            if (!string.IsNullOrEmpty(item.Value))
                sb.AppendFormat(ResourceStrings.GetString(148495), item.Value);
            sb.Append(ResourceStrings.GetString(148532));
        }
        sb.Append(ResourceStrings.GetString(148567));
        return sb.ToString();
    }

    /// <summary>
    /// Enumerates the items listed in the xml
    /// </summary>
    /// <param name="body"></param>
    /// <returns></returns>
    public static IEnumerable<Cookie> ReadEntries(string body)
    {
        var root = XmlLoader.CreateXmlDocument(body).Root;
        if (root == null || !root.HasChildNodes)
            yield break;
        foreach (XmlNode item in root.ChildNodes) {
            var path = item[ResourceStrings.GetString(98307)].InnerText;
            string key = null;
            if (item[ResourceStrings.GetString(98541)] != null)
                key = item[ResourceStrings.GetString(98541)].InnerText;
            yield return new Cookie(path, key);
        }
    }

    bool IsPending(Cookie item)
    {
        return !this.completedEntries.Contains(item);
    }
}
