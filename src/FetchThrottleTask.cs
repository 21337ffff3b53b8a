/*
 * Defines request tasks that read or write per-key settings on a remote endpoint, plus two
 * schedulers that spread one change over a set of versions. Each Fetch task calls FetchWithKey and
 * parses the returned XML into its result. On a WebException it lets HandleWebException set
 * statusText, and it swallows the error only when that text matches one resource string. Each
 * Apply task sends the Describe() text of its payload through FetchPut. Every Execute returns at
 * once when IsReady is set, and otherwise logs before the request and calls LogAndSetInfo after
 * it. The schedulers build Apply tasks per version and hand them to HookRegistry.HookFour, walking
 * folder versions page by page.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Net;

sealed class FetchThrottleTask : BaseRequest
{
    protected override string BuildName()
    {
        return ResourceStrings.GetString(151596) + Identifier;
    }

    /// <summary>
    /// Starts as a fresh Throttle, so when Execute swallows a tolerated WebException the stored and
    /// logged value is a default one, with IsEnabled false and every limit 0.
    /// </summary>
    public Throttle Result { get; private set; } = new Throttle();

    public FetchThrottleTask(string key) { 
        Identifier = key; 
        ResetHeader(ResourceStrings.GetString(153535));
    }

    public override void Execute()
    {
        if (IsReady) return;
        LogDisplay();
        try { Result = Throttle.Parse(FetchWithKey(null, null)); } catch (WebException we) { 
            HandleWebException(we);
            // A 400 is tolerated only for a ClientSession; response is null when the exception
            // carries no HTTP response, and that case counts as not a bad request.
            HttpWebResponse response = we.Response as HttpWebResponse;
            bool badRequest = response != null && HttpStatusCode.BadRequest == response.StatusCode;
            // Rethrows unless statusText equals the tolerated resource string or the bad-request
            // case applies, so any other failure skips the store and the log below.
            if (ResourceStrings.GetString(153507) != statusText && !(session is ClientSession && badRequest)) throw; 
        }
        // Stores under both session and Identifier, including the default Throttle when the fetch
        // failed but was tolerated.
        SettingsStore.Instance.Store(session, Identifier, Result);
        LogAndSetInfo(string.Concat(new string[]
        {
            ResourceStrings.GetString(153245),
            Identifier,
            ResourceStrings.GetString(147948),
            TextBooleanMapping.Instance[Result.IsEnabled],
            ResourceStrings.GetString(143948)
        })); 
    }
}

sealed class ApplyThrottleTask : BaseRequest 
{
    /// <summary>
    /// Payload that Execute sends and then records as the known setting for this key.
    /// </summary>
    readonly Throttle q_set;
    protected override string BuildName()
    {
        return ResourceStrings.GetString(143702) + Identifier;
    }

    public ApplyThrottleTask(string key, Throttle set)
    {
        Identifier = key;
        q_set = set;
        ResetHeader(ResourceStrings.GetString(143742));
    }

    public override void Execute()
    {
        if (IsReady) return;
        LogDisplay();
        // The store follows the PUT, so if FetchPut throws, SettingsStore is not updated.
        FetchPut(q_set.Describe(), null);
        SettingsStore.Instance.Store(session, Identifier, q_set);
        LogAndSetInfo(ResourceStrings.GetString(145390) + Identifier);
    }
}

sealed class FetchRateTask : BaseRequest
{
    public ExpiringStatus Result { get; private set; } = new ExpiringStatus();

    protected override string BuildName()
    {
        return ResourceStrings.GetString(145252) + Identifier + ResourceStrings.GetString(145059) + Host;
    }

    public FetchRateTask(string key, Cookie curVersion)
    {
        Identifier = key;
        // The cookie's Name becomes Host, which feeds BuildName and the log text; its Value goes
        // to Token.
        Host = curVersion.Name;
        Token = curVersion.Value;
        ResetHeader(ResourceStrings.GetString(145146));
    }

    public override void Execute()
    {
        if (IsReady) return;
        LogDisplay();
        try { Result = ExpiringStatus.FromXml(FetchWithKey(null, null)); } catch (WebException we) {
            HandleWebException(we);
            // Only the one resource-string statusText is swallowed, with no status-code check, and
            // nothing is stored either way.
            if (ResourceStrings.GetString(144972) != statusText) throw;
        }
        LogAndSetInfo(string.Concat(new string[]
        {
            ResourceStrings.GetString(145006),
            Identifier,
            ResourceStrings.GetString(144818),
            Host,
            ResourceStrings.GetString(144853)
        }));
    }
}

sealed class ApplyRateTask : BaseRequest
{
    /// <summary>
    /// BatchScheduler passes the same ExpiringStatus instance to every ApplyRateTask it builds for
    /// one call.
    /// </summary>
    public ExpiringStatus Payload;
    protected override string BuildName()
    {
        return ResourceStrings.GetString(144567) + Identifier + ResourceStrings.GetString(143349) + Host;
    }

    public ApplyRateTask(string key, Cookie curVersion, ExpiringStatus payload) { 
        Identifier = key; 
        Host = curVersion.Name;
        Token = curVersion.Value;
        Payload = payload;
        ResetHeader(ResourceStrings.GetString(143125));
        // Adds one fixed form value to every rate update before Execute sends the payload.
        AddFormValue(ResourceStrings.GetString(142988), ResourceStrings.GetString(143018));
    } 

    public override void Execute()
    {
        if (IsReady) return;
        LogDisplay();
        FetchPut(Payload.Describe(), null);
        LogAndSetInfo(ResourceStrings.GetString(143102) + Identifier + ResourceStrings.GetString(135329) + Host + ResourceStrings.GetString(135378));
    }
}

sealed class FetchStatusTask : BaseRequest
{
    /// <summary>
    /// Stays 0 when a tolerated WebException leaves it unset, and the log then looks up name 0 in
    /// ModeNames.
    /// </summary>
    public int Status { get; private set; }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(135417) + Identifier + ResourceStrings.GetString(135180) + Host;
    }

    public override void Execute()
    {
        if (IsReady) return;
        LogDisplay();
        try { Status = ModeDocument.FromXml(FetchWithKey(null, null)).ModeIndex; } catch (WebException we) {
            HandleWebException(we);
            if (ResourceStrings.GetString(135178) != statusText) throw;
        }
        LogAndSetInfo(string.Concat(new string[]
        {
            ResourceStrings.GetString(135284),
            Identifier,
            ResourceStrings.GetString(137100),
            Host,
            ResourceStrings.GetString(137137),
            ModeNames.Instance[Status],
            ResourceStrings.GetString(137135)
        }));
    }
}

sealed class ApplyModeTask : BaseRequest
{
    protected override string BuildName()
    {
        return string.Concat(new string[]
        {
            ResourceStrings.GetString(137133),
            Identifier,
            ResourceStrings.GetString(136983),
            Host,
            ResourceStrings.GetString(136752),
            ModeNames.Instance[Mode],
            ResourceStrings.GetString(136776)
        });
    }

    /// <summary>
    /// The only constructor replaces this with its intent argument.
    /// </summary>
    public int Mode = 2;

    public ApplyModeTask(string key, Cookie curVersion, int intent) {
        Identifier = key;
        Host = curVersion.Name;
        Token = curVersion.Value;
        Mode = intent;
        ResetHeader(ResourceStrings.GetString(136817));
    }

    public override void Execute()
    {
        if (IsReady) return;
        LogDisplay();
        FetchPut(new ModeDocument(Mode).Describe(), null);
        LogAndSetInfo(string.Concat(new string[]
        {
            ResourceStrings.GetString(136637),
            Identifier,
            ResourceStrings.GetString(131261),
            Host,
            ResourceStrings.GetString(131259),
            ModeNames.Instance[Mode],
            ResourceStrings.GetString(131256)
        }));
    }
}

/// <summary>
/// Applies one mode index to a set of versions and uses PageWalker to reach the contents of
/// folders.
/// </summary>
static class OperationScheduler
{
    public static void ScheduleAll(string key, Cookie[] versions, int mode)
    {
        // A null array means no version list is at hand, so a single walker with a null version
        // name is dispatched, and it schedules tasks from the pages it fetches.
        if (versions == null)
        {
            HookRegistry.HookFour.Dispatch(CreateWalker(key, mode, null));
            return;
        }
        // Tasks for the given versions get a null session owner; only tasks scheduled from walker
        // pages take the session of the walker that fetched them.
        ScheduleModes(key, versions, mode, null);
        // Folders are also in the task list above, so each gets its own mode change plus a walker,
        // keyed by its Name, for its contents.
        BaseRequest[] walkers = versions
            .Where(version => version.IsFolder)
            .Select(version => CreateWalker(key, mode, version.Name))
            .ToArray();
        HookRegistry.HookFour.DispatchRange(walkers, true);
        ItemListController.Refresh();
    }

    static BaseRequest CreateWalker(string key, int mode, string versionName = null)
    {
        return new PageWalker(key, versionName)
        {
            PageFetched = (sender, args) => ScheduleModes(key, args.Second.Items, mode, args.First.session)
        };
    }

    static void ScheduleModes(string key, Cookie[] versions, int mode, ConfigItem3 owner)
    {
        ApplyModeTask[] tasks = versions
            .Select(version => new ApplyModeTask(key, version, mode) { session = owner })
            .ToArray();
        // Refresh runs after each dispatch, so every fetched page triggers one refresh of its own.
        HookRegistry.HookFour.DispatchRange(tasks, true);
        ItemListController.Refresh();
    }
}

static class BatchScheduler
{
    public static void ScheduleAll(string key, Cookie[] versions, ExpiringStatus status, bool expand = true)
    {
        if (versions == null)
        {
            HookRegistry.HookFour.Dispatch(CreateWalker(key, status, null));
            return;
        }
        ScheduleRates(key, versions, status, null);
        // With expand false, folders still get rate tasks of their own, but their contents are not
        // walked.
        if (expand)
        {
            BaseRequest[] walkers = versions
                .Where(version => version.IsFolder)
                .Select(version => CreateWalker(key, status, version.Name))
                .ToArray();
            HookRegistry.HookFour.DispatchRange(walkers, true);
        }
        ItemListController.Refresh();
    }

    static BaseRequest CreateWalker(string key, ExpiringStatus status, string versionName = null)
    {
        return new PageWalker(key, versionName)
        {
            PageFetched = (sender, args) => ScheduleRates(key, args.Second.Items, status, args.First.session)
        };
    }

    static void ScheduleRates(string key, Cookie[] versions, ExpiringStatus status, ConfigItem3 owner)
    {
        ApplyRateTask[] tasks = versions
            .Select(version => new ApplyRateTask(key, version, status) { session = owner })
            .ToArray();
        HookRegistry.HookFour.DispatchRange(tasks, true);
        ItemListController.Refresh();
    }
}
