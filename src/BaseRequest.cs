/*
 * Base class for requests that build, sign and send HttpWebRequests against a session, and that
 * track state, retries, error text and cookies. A call such as FetchPut goes through FetchText and
 * CreateContentRequest to CreateRequest2. That method resolves a prefix, builds the URL, fills the
 * Headers and FormData dictionaries and signs them in PrepareHeaders, then builds the request in
 * BuildRequest and reads it in GetValidResponse. Headers entries become query-string pairs and
 * FormData entries become HTTP request headers, so both must be complete before BuildRequest runs.
 * The in-flight request is shared with SetState under runGate.SyncGate so that Cancel and Pause
 * can abort it. The first constructions also apply process-wide ServicePointManager and UriParser
 * settings.
 */
using System.Linq;

internal abstract partial class BaseRequest {
    /// <summary>
    /// Raised by Complete after cookies are synced and outcome messages are logged, and before the
    /// connection is released.
    /// </summary>
    public          System.EventHandler Completed;
    /// <summary>
    /// Settings applied to every request built here; when null, the session's Metadata is used
    /// instead.
    /// </summary>
    public          RequestSettings     Cookies;
    /// <summary>
    /// Set by ReleaseConnection for persistent connections and cleared again by Release, which
    /// retains the connection once more.
    /// </summary>
    private         bool                connectionReleased;
    /// <summary>
    /// The last request built. It is written and read under runGate.SyncGate so that SetState can
    /// abort it from another thread, and it is set back to null in Complete.
    /// </summary>
    private         System.Net.HttpWebRequest currentRequest;
    /// <summary>
    /// True only while GetValidResponse is blocked in GetResponse; it is reset in a finally block
    /// even when the call throws.
    /// </summary>
    private volatile        bool             requesting;
    /// <summary>
    /// Process-wide one-time flags for ConfigureNetwork and EnableProtocols.
    /// </summary>
    private static          bool             networkConfigured;
    private static          bool             protocolsConfigured;
    /// <summary>
    /// Created lazily. In BuildRequest its entries are joined into the query string, not sent as
    /// HTTP headers.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<string, string> headers;
    /// <summary>
    /// Created lazily with an ordinal comparer. ApplyFormData copies its entries into the HTTP
    /// request headers.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<string, string> formData;
    /// <summary>
    /// Passed as the body hash by CreateRequest2 whenever the caller gives none, which is the case
    /// for every request without a body.
    /// </summary>
    public  static readonly string                                      DefaultMethod;
    public          bool                rulesEnabled;
    public          bool                persistCookies         = true;
    public          bool                cookieStored           = false;
    public          RuleSet4            resumeState            = null;
    public          bool                autoRetry              = true;
    /// <summary>
    /// Starts at 6, which no Is* property matches. Values 0 to 5 map to IsNew, IsInitial, IsPaused,
    /// IsWaiting, IsFailed and IsSucceeded.
    /// </summary>
    public volatile int                 state                  = 6;
    private static readonly int[]       DefaultAllowedStates;
    /// <summary>
    /// Shares the static default array until the AllowedStates getter swaps in a private copy.
    /// </summary>
    private int[]                       allowedStates          = DefaultAllowedStates;
    /// <summary>
    /// Never null: the Identifier setter stores an empty string for null.
    /// </summary>
    private string                      identifier             = string.Empty;
    public WorkerPool                   dispatcher             = null;
    private static readonly System.Text.Encoding TextEncoding;
    /// <summary>
    /// Host, Token and Secret are held as UTF-8 bytes, null when empty; their getters return an
    /// empty string in that case.
    /// </summary>
    private byte[]                      hostBytes              = null;
    private byte[]                      tokenBytes             = null;
    private byte[]                      secretBytes            = null;
    public object                       Tag                    = null;
    /// <summary>
    /// Defaults to 3 and is replaced from AppSettings in the constructor. HandleWebException and
    /// ParseXmlError add one to it for certain error responses, which allows one more attempt.
    /// </summary>
    public uint                         maxAttempts            = 3;
    public uint                         attempts               = 0;
    protected bool                      requiresSession        = true;
    /// <summary>
    /// Incremented once per construction to give each instance its InstanceId.
    /// </summary>
    private static int                  instanceCounter;
    private readonly int                instanceId;
    /// <summary>
    /// Zero means not yet read; CurrentProcessId fills it on first use.
    /// </summary>
    private static int                  processId;
    /// <summary>
    /// Static. It is set after a session fails validation, and from then on EnsureSession cancels
    /// every request whose session is unset, without validating again.
    /// </summary>
    public  static bool                 sessionBlocked;
    public  ConfigItem3                 session                = null;
    /// <summary>
    /// -1 means the total is unknown, and GetProgress then reports 0.
    /// </summary>
    public long                         totalBytes             = -1;
    public  string                      statusText             = null;
    public  string                      errorDetail            = null;
    public  bool                        loggingEnabled         = true;
    public  bool                        reportErrors           = true;
    private RefCounter                  connection;
    public  long                        transferredBytes       = 0;
    public  long                        pendingBytes           = 0;
    /// <summary>
    /// Serializes calls to MessageFilter in FilterMessage.
    /// </summary>
    private static readonly object      FilterLock;
    /// <summary>
    /// Once set, DisplayName shows this instead of the BuildName result.
    /// </summary>
    private string                      lastMessage;
    public abstract void Execute();
    protected abstract string BuildName();
    /// <summary>
    /// Carries Message to the filter handlers and receives their answer in Result, which starts
    /// empty.
    /// </summary>
    public class MessageEventArgs : System.EventArgs {
        public MessageEventArgs() {
            
        }
        
        public string Message = System.String.Empty;
        
        public string Result = System.String.Empty;
    }
    
    /// <summary>
    /// Static handler that FilterMessage calls to turn a message into a result string.
    /// </summary>
    public static System.EventHandler<MessageEventArgs> MessageFilter;
    /// <summary>
    /// Sets the static defaults once per type, before any instance is built.
    /// </summary>
    static BaseRequest() {
        BaseRequest.networkConfigured = false;
        BaseRequest.TextEncoding = System.Text.Encoding.UTF8;
        BaseRequest.FilterLock = new object();
        BaseRequest.instanceCounter = 0;
        BaseRequest.processId = 0;
        BaseRequest.protocolsConfigured = false;
        BaseRequest.sessionBlocked = false;
        BaseRequest.MessageFilter = null;
        // The default allowed states in IsFailed, IsInitial, IsPaused and IsNew terms: 4, 1, 2 and
        // 0.
        BaseRequest.DefaultAllowedStates = new int[] {
                4,
                1,
                2,
                0
            };
        BaseRequest.DefaultMethod = ResourceStrings.GetString(242532);
    }
    
    /// <summary>
    /// Supplies the lock guarding currentRequest, state changes and allowedStates, together with
    /// the busy flag and the action queue.
    /// </summary>
    internal readonly RunGate runGate = new RunGate();
    /// <summary>
    /// The id comes from Interlocked.Increment, so concurrent constructions still get distinct ids.
    /// If the retry-limit setting fails to read, maxAttempts keeps its default of 3.
    /// </summary>
    protected BaseRequest() {
        this.instanceId = System.Threading.Interlocked.Increment(ref BaseRequest.instanceCounter);
        try {
            this.maxAttempts = (uint)AppSettings.Instance.RetryLimit.IntValue;
        } catch {
        }
        BaseRequest.ConfigureNetwork();
    }
    
    public bool IsRequesting {
        get {
            return this.requesting;
        }
    }
    public virtual bool IsBusy {
        get {
            return this.runGate.IsBusy;
        }
    }
    public virtual void ScheduleAction(System.Action action) {
        this.runGate.RunOrQueue(action);
    }
    
    /// <summary>
    /// Undoes the mark left by ReleaseConnection: the connection is retained again and the flag
    /// cleared, so a second call does nothing.
    /// </summary>
    internal void Release() {
        if (this.connectionReleased) {
            this.Connection?.Retain();
            this.connectionReleased = false;
        }
    }
    
    /// <summary>
    /// Returns false only when no session can be obtained; then errorDetail is set and state
    /// becomes 4 (failed). A default session cancels the request but still returns true, as does
    /// every other path.
    /// </summary>
    private bool PrepareSession() {
        if (!this.EnsureSession()) {
            this.errorDetail = ResourceStrings.GetString(257992);
            this.state = 4;
            return false;
        }
        
        if (this.IsSessionDefault()) {
            this.Cancel();
            this.LogInfo(ResourceStrings.GetString(257849));
            return true;
        }
        
        return true;
    }
    
    /// <summary>
    /// True when PrepareSession returns false or the request is terminal. Reading it runs
    /// PrepareSession, which may pick up a session, cancel the request or mark it failed.
    /// </summary>
    protected internal bool IsReady {
        get {
            return !this.PrepareSession() || this.IsTerminal;
        }
    }
    
    /// <summary>
    /// Returns false only when a session is required and none is held or available from
    /// EntryStore.Current. An unset session is validated under a lock on the session object. A
    /// failed validation blocks all later requests through the static sessionBlocked flag and
    /// cancels this one. Every other path returns true, even after cancelling.
    /// </summary>
    private bool EnsureSession() {
        if (!this.requiresSession) {
            return true;
        }
        
        if ((null == this.session)) {
            this.session = EntryStore.Current;
            if ((null == this.session)) {
                return false;
            }
        }
        
        if (!this.session.IsUnset) {
            return true;
        }
        
        ConfigItem3 target = this.session;
        // Lock on the shared session so requests using the same session validate it one at a time.
        lock (target) {
            if (BaseRequest.sessionBlocked) {
                this.Cancel();
                return true;
            }
            
            if (!this.session.Validate(false)) {
                BaseRequest.sessionBlocked = true;
                this.Cancel();
                return true;
            }
        }
        
        return true;
    }
    
    /// <summary>
    /// networkConfigured is set only after every step succeeds. If one throws, a warning is logged
    /// and the next construction tries again; EnableProtocols has its own flag and is skipped once
    /// it has finished.
    /// </summary>
    private static void ConfigureNetwork() {
        try {
            if (BaseRequest.networkConfigured) {
                return;
            }
            
            // Raises the per-endpoint connection limit to 1024 and turns off Expect100Continue, so
            // request bodies are sent without waiting for an interim 100 response.
            System.Net.ServicePointManager.DefaultConnectionLimit = 1024;
            System.Net.ServicePointManager.Expect100Continue = false;
            BaseRequest.EnableProtocols();
            BaseRequest.PatchUriParsers();
            BaseRequest.networkConfigured = true;
        }
        catch(System.Exception ex) {
            Logger.LogWarning(ResourceStrings.GetString(257629) + ex.ToString());
        }
    }
    
    /// <summary>
    /// Each change to SecurityProtocol sits in its own try block, so a value the runtime rejects
    /// does not stop the others. Ssl3 is removed first, then the remaining values are OR-ed in.
    /// </summary>
    private static void EnableProtocols() {
        if (BaseRequest.protocolsConfigured) {
            return;
        }
        
        try {System.Net.ServicePointManager.SecurityProtocol &= ~System.Net.SecurityProtocolType.Ssl3;}catch{}
        try {System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls ;}catch{}
        try {System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11;}catch{}
        try {System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;}catch{}
        try {System.Net.ServicePointManager.SecurityProtocol |= (System.Net.SecurityProtocolType)12288;}catch{}
        
        BaseRequest.protocolsConfigured = true;
    }
    
    /// <summary>
    /// Uses reflection to find a non-public static UriParser method and a non-public instance field
    /// by the names from ResourceStrings. For each of the two schemes it fetches the parser and
    /// clears two bits in that field when they are set. If either member is missing, nothing
    /// changes; exceptions reach ConfigureNetwork's catch.
    /// </summary>
    private static void PatchUriParsers() {
        System.Reflection.MethodInfo getParser = typeof(System.UriParser).GetMethod(ResourceStrings.GetString(257408), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        System.Reflection.FieldInfo  flagsField = typeof(System.UriParser).GetField (ResourceStrings.GetString(257444), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        if (getParser != null && flagsField != null) {
            string[] schemes = new string[] { ResourceStrings.GetString(257452), ResourceStrings.GetString(257495) };
            for(int i = 0; i < schemes.Length; ++i) {
                string              scheme  = schemes[i];
                System.UriParser    parser  = (System.UriParser)getParser.Invoke(null, new object[] { scheme });
                
                if (null != parser) {
                    int flags = (int)flagsField.GetValue(parser);
                    if ((flags & 0x1000000) != 0) {flags &= ~0x1000000; flagsField.SetValue(parser, flags);}
                    if ((flags & 0x800000 ) != 0) {flags &= ~0x800000 ; flagsField.SetValue(parser, flags);}
                }
            }
        }
    }
    
    protected System.Collections.Generic.SortedDictionary<string, string> Headers {
        get {
            // Created on first access, so callers never see null.
            return System.Threading.LazyInitializer.EnsureInitialized(ref this.headers);
        }
    }
    /// <summary>
    /// Keeps the key and stores whatever UrlEncodeSegment returns for a null value; RemoveHeader is
    /// the call that deletes the key.
    /// </summary>
    public void ResetHeader(string name) {
        this.SetHeader(name, null);
    }
    public void SetHeader(string name, string value) {
        this.SetHeaderEncoded(name, value, true);
    }
    /// <summary>独自ヘッダの既存設定へ代入する値をURL符号化を使用するかどうかを指示しつつ与える。</summary>
    /// <param name="name">独自ヘッダの項目名。</param>
    /// <param name="value">独自ヘッダの項目値。</param>
    /// <param name="encode">URL符号化が必要かどうかを指示する値。</param>
    public void SetHeaderEncoded(string name, string value, bool encode) {
        // Overwrites any earlier value under the same name.
        this.Headers[name] = UrlHelper.UrlEncodeSegment(value, encode);
    }
    public void RemoveHeader(string name) {
        this.Headers.Remove(name);
    }
    /// <summary>独自ヘッダにあるすべてを消去する。</summary>
    public void ClearHeaders() {
        // Uses the field rather than the property, so a dictionary is never created just to be
        // cleared.
        this.headers?.Clear();
    }
    protected System.Collections.Generic.SortedDictionary<string, string> FormData {
        get {
            return System.Threading.LazyInitializer.EnsureInitialized(ref this.formData, () => new System.Collections.Generic.SortedDictionary<string, string>(System.StringComparer.Ordinal));
        }
    }
    /// <summary>
    /// Goes through AddFormValue, so names that RequestHeader.IsRestrictedHeader reports are
    /// dropped without any error.
    /// </summary>
    public void AddHeaderPair(System.Collections.Generic.KeyValuePair<string, string> pair) {
        this.AddFormValue(pair.Key, pair.Value);
    }
    public void AddFormEntry(RequestHeader entry) {
        this.AddFormValue(entry.Name, ((NameValuePair)entry).Value);
    }
    /// <summary>
    /// Restricted names are skipped without notice. PutFormValue bypasses this check, and
    /// SignRequest relies on that for one value.
    /// </summary>
    public void AddFormValue(string name, string value) {
        if (!RequestHeader.IsRestrictedHeader(name)) {
            this.PutFormValue(name, value);
        }
    }
    public void PutFormValue(string name, string value) {
        DictionaryHelper.k(this.FormData, name, value);
    }
    /// <summary>
    /// Does nothing when FormData was never created.
    /// </summary>
    public void RemoveFormValue(string name) {
        System.Collections.Generic.SortedDictionary<string, string> values = this.formData;
        if (values == null) {
            return;
        }
        DictionaryHelper.o(values, name);
    }
    public void ClearFormData() {
        this.formData?.Clear();
    }
    /// <summary>
    /// Reports false without creating FormData when it does not exist yet.
    /// </summary>
    protected bool HasFormValue(string name) {
        System.Collections.Generic.SortedDictionary<string, string> values = this.formData;
        if (values == null) {
            return false;
        }
        return DictionaryHelper.HasKey(values, name);
    }
    /// <summary>
    /// True only when all conditions hold, the last being that IntStore returns 0 for this session
    /// and Identifier. Every condition reads session, so a session must be set.
    /// </summary>
    private bool UsesFixedHost {
        get {
            return
                this.session.IsExclusive &&
                this.session.Visible &&
                (this is RemoteDocumentBase || this is ResumableDownload) &&
                InputValidator.IsDnsCompatible(this.Identifier) &&
                0 == IntStore.Instance.GetOrAdd(this.session, this.Identifier);
        }
    }
    /// <summary>
    /// True when the session has multiple entries, the request is not a SettingLoader and
    /// Identifier is non-empty. ResolvePrefix then reads the prefix from StringStore instead of
    /// using the primary entry.
    /// </summary>
    private bool UsesStoredPrefix {
        get {
            return
                this.session.HasMultipleEntries &&
                !(this is SettingLoader) &&
                !string.IsNullOrEmpty(this.Identifier);
        }
    }
    /// <summary>
    /// Order matters here: the URL must be built before PrepareHeaders because the signature covers
    /// the URI. PrepareHeaders must finish before CreateBareRequest, since BuildRequest reads
    /// Headers and FormData right away. Timeout, when given, is in milliseconds, as
    /// HttpWebRequest.Timeout expects.
    /// </summary>
    protected virtual System.Net.HttpWebRequest CreateRequest2(string method, string bodyHash = null, System.Nullable<int> timeout = null, string prefix = null) {
        string hash               = string.IsNullOrEmpty(bodyHash) ? DefaultMethod : bodyHash;
        if(string.IsNullOrEmpty(prefix))prefix = this.ResolvePrefix();
        System.Uri             uri                = new System.Uri(this.BuildRequestUrl(prefix, this.Identifier, this.Host));
        
        this.PrepareHeaders(method, hash, uri, prefix);
        System.Net.HttpWebRequest request  = this.CreateBareRequest(uri, method);
        if (timeout.HasValue) {
            request.Timeout = timeout.Value;
        }
        
        return request;
    }
    protected System.Net.HttpWebRequest BuildRequest(System.Uri uri, string method, bool applySettings=true) {
        
        // Each Headers entry becomes key, separator, value, and the pairs are joined into one
        // query string. An empty Headers adds no query part at all.
        string           query                    = string.Join(ResourceStrings.GetString(257533), this.Headers.Select(k => k.Key + ResourceStrings.GetString(242339) + k.Value));
        System.Uri                    target                    = new System.Uri(uri.AbsoluteUri + (string.IsNullOrEmpty(query) ? "" : ResourceStrings.GetString(257531) + query));
        
        // Adjusts internal flags of the target Uri before WebRequest.Create sees it.
        this.PreserveUriPath(ref target);
        System.Net.HttpWebRequest      request                   = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(target);
        // Zero by default; CreateContentRequest sets the real length later when a body is written.
        request.ContentLength                     = 0;
        request.Method                            = method;
        request.UserAgent                         = Messages.DefaultText;
        // Cookies takes precedence over the session metadata; both may be null.
        RequestSettings                settings                  = this.Cookies ?? this.session?.Metadata;
        
        RequestSettings.ApplyTo(request, settings, applySettings);
        this.ApplyFormData(request);
        bool finished;
        // currentRequest is stored and the terminal check made under the same lock SetState uses.
        // Either a concurrent SetState sees this request and aborts it, or this method sees the
        // new terminal state and aborts it here.
        lock(this.runGate.SyncGate) {
            this.currentRequest        = request;
            finished                   = this.IsTerminal;
        }
        
        if (finished) {
            request.Abort();
        }
        
        return request;
    }
    /// <summary>
    /// Redirects are not followed, so GetValidResponse sees 3xx answers itself. Write buffering is
    /// off, so ContentLength must be set before the body is written, which CreateContentRequest
    /// does.
    /// </summary>
    private System.Net.HttpWebRequest CreateBareRequest(System.Uri uri, string method) {
        var retr                = this.BuildRequest(uri, method, true);
        retr.KeepAlive          = true;
        retr.AllowAutoRedirect  = false;
        retr.AllowWriteStreamBuffering = false;
        retr.SendChunked        = false;
        return retr;
    }
    /// <summary>
    /// The entry named by resource 257393 is moved into request.ContentType and removed from
    /// FormData, so it takes effect only for this one build. All other entries become HTTP headers.
    /// If one is rejected, its name and value are logged and the exception is rethrown.
    /// </summary>
    private void ApplyFormData(System.Net.HttpWebRequest request) {
        if (this.FormData.ContainsKey(ResourceStrings.GetString(257393))) {
            request.ContentType = this.FormData[ResourceStrings.GetString(257393)];
            this.FormData.Remove(ResourceStrings.GetString(257393));
        }
        foreach(string key in this.FormData.Keys) {try {
            request.Headers.Add(key, this.FormData[key]);
        }
        catch {
            this.LogError(ResourceStrings.GetString(257182) + key + ResourceStrings.GetString(257189) + this.FormData[key]);
            throw;
        }}
    }
    /// <summary>
    /// MaxCount 2 gives no prefix. MaxCount 4 gives the primary entry's key, or the value
    /// StringStore keeps per Identifier when UsesStoredPrefix holds. Any other MaxCount throws.
    /// </summary>
    private string ResolvePrefix() {
        if(2 == this.session.MaxCount)return null;
        if(4 == this.session.MaxCount) {
            if(!this.UsesStoredPrefix)return this.session.PrimaryEntry.Key;
            return StringStore.Instance.GetOrAdd(this.session, this.Identifier);
        }
        throw new System.Exception(ResourceStrings.GetString(257186));
    }
    
    /// <summary>
    /// MaxCount 2 builds the URL from session.Unit. MaxCount 4 first picks the host:
    /// session.TypeName when UsesFixedHost holds, otherwise the entry looked up by prefix. The
    /// container is folded into the object key when SettingCache has no value for Identifier and
    /// UrlHelper allows the route. Any other MaxCount throws.
    /// </summary>
    private string BuildRequestUrl(string prefix, string container, string key) {
        if (2 == this.session.MaxCount) {
            return this.ComposeUrl(this.session.Unit, container, key);
        }
        
        if (4 == this.session.MaxCount) {
            string host                 = this.UsesFixedHost ? this.session.TypeName : this.session.Lookup(prefix);
            bool combined               = !SettingCache.HasValue(this.Identifier) && UrlHelper.IsAllowedRoute(this.session, this.Identifier, host, key);
            
            string containerPart = combined ? null : container;
            string objectKey     = combined ? container + ResourceStrings.GetString(257250) + key : key;
            
            // When the key ends with the marker from resource 257054, trailing '/' characters are
            // trimmed and the separator from resource 257250 is appended.
            if (!string.IsNullOrEmpty(objectKey) && objectKey.EndsWith(ResourceStrings.GetString(257054))) {
                
                objectKey = objectKey.TrimEnd(new char[] { '/' }) + ResourceStrings.GetString(257250);
            }
            return this.ComposeUrl(host, containerPart, objectKey);
        }
        
        throw new System.Exception(ResourceStrings.GetString(257051));
    }
    
    /// <summary>
    /// The token header, a removed form value, resume cookies when offline and an optional flagged
    /// value are all collected first. Signing runs last because SignLegacy and SignRequest pass the
    /// finished Headers and FormData to the signer. Any MaxCount other than 2 or 4 throws.
    /// </summary>
    private void PrepareHeaders(string method, string bodyHash, System.Uri uri, string prefix) {
        if (!string.IsNullOrEmpty(this.Token))
        {
            this.SetHeader(ResourceStrings.GetString(257142), this.Token);
        }
        
        this.RemoveFormValue(ResourceStrings.GetString(257130));
        
        if (this.IsOffline) {
            this.LoadCookies();
            
            // With persistCookies the resume header is added; otherwise the value for resource
            // 250780 is removed from FormData.
            if(this.persistCookies){this.ApplyResumeHeader();}else
                this.RemoveFormValue(ResourceStrings.GetString(250780));
        }
        
        bool flagged = TiStore.Instance.GetOrAdd(this.session, this.Identifier).IsOn;
        if (flagged) {
            this.AddFormValue(ResourceStrings.GetString(250754), ResourceStrings.GetString(250814));
        }

        if (2 == this.session.MaxCount)
        {
            this.SignLegacy(method);
            return;
        }
        
        if (4 == this.session.MaxCount) {
            this.SignRequest(method, bodyHash, uri, prefix);
            return;
        }
        
        throw new System.Exception(ResourceStrings.GetString(250788));
    }
    
    /// <summary>
    /// The timestamp is added before the authorization is built, so it is part of the FormData that
    /// the builder signs.
    /// </summary>
    private void SignLegacy(string method) {
        this.AddFormValue(ResourceStrings.GetString(250866), ServerClock.ToUtcKey(System.DateTime.Now));
        this.AddFormValue(ResourceStrings.GetString(250652), SignedRequestBuilder.BuildAuthorization(this.session, this.Identifier, this.Host, method, this.FormData, this.Headers));
    }
    
    /// <summary>
    /// A single server-adjusted `now` feeds both the timestamp value and the signer, so they always
    /// match. The host value goes in through PutFormValue, which skips the restricted-name check,
    /// so the signer sees it. That value and one more are removed after signing, so neither is sent
    /// as an HTTP header.
    /// </summary>
    private void SignRequest(string method, string bodyHash, System.Uri uri, string prefix) {
        System.DateTime now = ServerClock.ApplyOffset(System.DateTime.Now);
        this.AddFormValue(ResourceStrings.GetString(250660), ServerClock.ToUtcTimestamp(now));
        this.PutFormValue(ResourceStrings.GetString(250681), CommonExtensions.GetHostAndPort(uri));
        this.AddFormValue(ResourceStrings.GetString(250638), bodyHash);
        if (!string.IsNullOrEmpty(this.session.SecurityToken)) {
            this.AddFormValue(ResourceStrings.GetString(250665), this.session.SecurityToken);
        }
        this.AddFormValue(ResourceStrings.GetString(250692), Signer.CreateAuthorization(this.session, prefix, ResourceStrings.GetString(250742), method, uri, this.Headers, now, this.FormData, bodyHash));
        this.RemoveFormValue(ResourceStrings.GetString(250681));
        this.RemoveFormValue(ResourceStrings.GetString(250739));
    }
    /// <summary>
    /// HTTPS when any of these holds: session.Active, an ApplyTask with Applied set, or any kind-3
    /// rule for this Identifier and Host that is a TextCondition or a BinaryValue. Otherwise HTTP.
    /// </summary>
    protected string UriScheme {
        get {
            bool useHttps = this.session.Active;
            if (this is ApplyTask task) {
                useHttps |= task.Applied;
            }
            
            useHttps |= RuleStore.FindRules(3, this.Identifier, this.Host).Any(rule => rule is TextCondition || rule is BinaryValue);
            if (useHttps)
                return System.Uri.UriSchemeHttps;
            else
                return System.Uri.UriSchemeHttp;
        }
    }
    
    /// <summary>
    /// Four URL shapes, tried in order. With no container: fullpath, then the key. When UrlHelper
    /// allows the route: fullpath, container, key. When fullpath differs from host: fullpath, then
    /// the key. Otherwise the container is put in front of fullpath as a host prefix. Only the key
    /// is URL-encoded; the container is inserted as given.
    /// </summary>
    private string ComposeUrl(string host, string container, string key) {
        string fullpath     = SettingCache.GetValue(container, host);
        string encoded_key = UrlHelper.UrlEncode(key);
        if(string.IsNullOrEmpty(container))return this.UriScheme + ResourceStrings.GetString(250744) + fullpath + ResourceStrings.GetString(250724) + encoded_key;
        if(UrlHelper.IsAllowedRoute(this.session, this.Identifier, fullpath, key))return this.UriScheme + ResourceStrings.GetString(250744) + fullpath + ResourceStrings.GetString(250724) + container + ResourceStrings.GetString(250724) + encoded_key;
             if(host!=fullpath)return this.UriScheme + ResourceStrings.GetString(250744) + fullpath + ResourceStrings.GetString(250724) + encoded_key;
        else                return this.UriScheme + ResourceStrings.GetString(250744) + container + ResourceStrings.GetString(250722) + fullpath + ResourceStrings.GetString(250724) + encoded_key;
    }
    
    /// <summary>
    /// Clears bits in a non-public ulong field of Uri, found by name from ResourceStrings. Any
    /// failure, such as a missing field or a different type, is swallowed and leaves the Uri
    /// unchanged.
    /// </summary>
    private void PreserveUriPath(ref System.Uri uri) {
        try {
            string pathAndQuery = uri.PathAndQuery;
            
            System.Reflection.FieldInfo flagsField = typeof(System.Uri).GetField(ResourceStrings.GetString(250720), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            ulong                        flags      = (ulong)flagsField.GetValue(uri);
            flags &= ~48UL;

            flagsField.SetValue(uri, flags);
        }
        catch {}
    }
    /// <summary>
    /// Example: 204 counts as success and 304 as well, but 301 does not, because it is at least 300
    /// and is not NotModified.
    /// </summary>
    private bool IsSuccessStatus(System.Net.HttpStatusCode code) {
        return
            300 > (int)code ||
            System.Net.HttpStatusCode.NotModified == code;
    }
    /// <summary>ネットリダイレクトが発生したかどうかを知る。</summary>
    private bool IsRedirectStatus(System.Net.HttpStatusCode code) {
        return
            System.Net.HttpStatusCode.MovedPermanently  == code ||
            System.Net.HttpStatusCode.Found             == code ||
            System.Net.HttpStatusCode.SeeOther          == code ||
            System.Net.HttpStatusCode.TemporaryRedirect == code ||
            System.Net.HttpStatusCode.MultipleChoices   == code ||
            (System.Net.HttpStatusCode)308              == code;
    }
    private bool IsProxyStatus(System.Net.HttpStatusCode code) {
        return System.Net.HttpStatusCode.UseProxy == code;
    }
    /// <summary>
    /// HttpWebRequest.GetResponse itself throws WebException for most error statuses, so the
    /// branches below mostly handle 3xx answers, which arrive here because AllowAutoRedirect is
    /// off. Every non-success path ends in an exception.
    /// </summary>
    protected System.Net.HttpWebResponse GetValidResponse(System.Net.HttpWebRequest request) {
        this.requesting = true;
        System.Net.HttpWebResponse                response;
        try {
            response = (System.Net.HttpWebResponse)request.GetResponse();
        } finally {
            this.requesting = false;
        }
        if (this.IsSuccessStatus(response.StatusCode)) {
            return response;
        }
        
        if (this.IsRedirectStatus(response.StatusCode)) {
            this.HandleRedirect(response);
        }
        
        if (this.IsProxyStatus(response.StatusCode)) {
            throw new System.Exception(ResourceStrings.GetString(250728) + response.Headers[ResourceStrings.GetString(250499)]);
        }
        
        throw new System.Exception(string.Format(ResourceStrings.GetString(250578), response.StatusCode));
    }
    /// <summary>
    /// Caches the host and port from Location for this Identifier, or null when Location is absent;
    /// after that BuildRequestUrl no longer folds the container into the key. A region header, when
    /// present, is stored in StringStore. The method always throws, with both values in the
    /// message.
    /// </summary>
    private void HandleRedirect(System.Net.HttpWebResponse response) {
        string           msg               = ResourceStrings.GetString(250599);
        string           location          = response.Headers[ResourceStrings.GetString(250370)];
        SettingCache.SetValue(this.Identifier, string.IsNullOrEmpty(location) ? null : CommonExtensions.GetHostAndPort(new System.Uri(location)));
        msg += ResourceStrings.GetString(250377) + location;
        string           region            = response.Headers[ResourceStrings.GetString(250406)];
        if (!string.IsNullOrEmpty(region))
        {
            StringStore.Instance.Store(this.session, this.Identifier, region);
            msg += ResourceStrings.GetString(250450) + region;
        }
        
        throw new System.Exception(msg);
    }
    /// <summary>
    /// Both the response and the reader are disposed, even when reading fails.
    /// </summary>
    private string FetchText(string method, string body, System.Nullable<int> timeout = null, string prefix = null) {
        using (System.Net.HttpWebResponse response = this.GetValidResponse(this.CreateContentRequest(method, body, timeout, prefix))) {
            using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream())) {
                return reader.ReadToEnd();
            }
        }
    }
    /// <summary>
    /// With no body the default hash is used and nothing is written. With a body, one digest in
    /// Base64 is added to FormData before building, so it is signed with the rest, and another
    /// digest in hex becomes the body hash. ContentLength is the UTF-8 byte count, e.g. "é" gives
    /// 2, and it is set before GetRequestStream, as unbuffered writes require.
    /// </summary>
    private System.Net.HttpWebRequest CreateContentRequest(string method, string body, System.Nullable<int> timeout = null, string prefix = null) {
        if (string.IsNullOrEmpty(body)) {
            return this.CreateRequest2(method, null, timeout, prefix);
        }
        
        this.AddFormValue(ResourceStrings.GetString(250433), Digest.FromText(99, body).Base64);
        
        System.Net.HttpWebRequest            request        = this.CreateRequest2(method, Digest.FromText(4, body).Hex, timeout, prefix);
        byte[]                      bytes           = BaseRequest.TextEncoding.GetBytes(body);
        request.ContentLength = bytes.Length;
        System.IO.Stream               stream          = request.GetRequestStream();
        try {
            stream.Write(bytes, 0, bytes.Length);
        } finally {
            if (stream != null) {
                ((System.IDisposable)stream).Dispose();
            }
        }
        
        return request;
    }
    protected string FetchWithKey(System.Nullable<int> timeout = null, string prefix = null) {
        return this.FetchText(ResourceStrings.GetString(250256), null, timeout, prefix);
    }
    protected string SendDelete(System.Nullable<int> timeout = null) {
        return this.FetchText(ResourceStrings.GetString(250303), null, timeout, null);
    }
    protected string FetchPut(string body = null, System.Nullable<int> timeout = null) {
        return this.FetchText(ResourceStrings.GetString(250296), body, timeout, null);
    }
    protected string FetchPost(string body = null, System.Nullable<int> timeout = null) {
        return this.FetchText(ResourceStrings.GetString(250276), body, timeout, null);
    }
    /// <summary>
    /// Returns early when there is no response, or when its stream cannot be read. statusText first
    /// becomes the enum name, such as "NotFound". The XML or JSON parsers may then replace it with
    /// a code from the body, so the later comparisons test the parsed code. A body of any other
    /// content type is appended to errorDetail.
    /// </summary>
    public void HandleWebException(System.Net.WebException exception) {
        if ((null == exception.Response)) {
            return;
        }
        
        if (exception.Response is System.Net.HttpWebResponse httpResponse) {
            this.statusText = httpResponse.StatusCode.ToString();
        }
        
        if (!exception.Response.GetResponseStream().CanRead) {
            return;
        }
        
        string n                     = string.Empty;
        using (System.IO.StreamReader m = new System.IO.StreamReader(exception.Response.GetResponseStream()))
        {
            n = m.ReadToEnd();
        }
        
        if (string.IsNullOrEmpty(n))
        {
            return;
        }
        
        if (exception.Response.ContentType.Contains(ResourceStrings.GetString(250287)))
        {
            this.ParseXmlError(n);
        } else
        if (exception.Response.ContentType.Contains(ResourceStrings.GetString(250283)))
        {
            this.ParseJsonError(n);
        } else
        {
            this.errorDetail = this.errorDetail + ResourceStrings.GetString(250326) + n;
        }
        
        // When the status matches and the response carries the header for resource 250358, the
        // server clock is recalibrated and one more attempt is allowed.
        if ((ResourceStrings.GetString(250331) == this.statusText)) {
            if (exception.Response.Headers[ResourceStrings.GetString(250358)] != null) {
                ServerClock.Calibrate(exception.Response.Headers[ResourceStrings.GetString(250358)]);
                this.LogInfo(ResourceStrings.GetString(250353));
                
                this.maxAttempts++;
            }
        }
        
        // For this status, a session that is a SourceBase gets its token reset.
        if (ResourceStrings.GetString(250142) == this.statusText && this.session is SourceBase source)
        {
            source.ResetToken();
        }
    }
    /// <summary>
    /// Nested code and message elements override the top-level ones, and two further elements are
    /// appended to errorDetail. For one status a returned element is stored per Identifier and on a
    /// ClientSession. For another, the first word of errorDetail holding the marker is stored, and
    /// maxAttempts rises even when no word matches. Exceptions are logged, and fields already set
    /// stay set.
    /// </summary>
    private void ParseXmlError(string text) {
        ClientSession client = null;
        try {
            System.Xml.XmlElement root = XmlLoader.CreateXmlDocument(text).Root;
            if (root[ResourceStrings.GetString(250203)] != null) {
                this.statusText = root[ResourceStrings.GetString(250203)].InnerText;
            }
            if (root[ResourceStrings.GetString(250225)] != null) {
                this.errorDetail = root[ResourceStrings.GetString(250225)].InnerText;
            }
            
            if (root[ResourceStrings.GetString(250233)] != null) {
                
                if (root[ResourceStrings.GetString(250233)][ResourceStrings.GetString(250203)] != null) {
                    this.statusText = root[ResourceStrings.GetString(250233)][ResourceStrings.GetString(250203)].InnerText;
                }
                if (root[ResourceStrings.GetString(250233)][ResourceStrings.GetString(250225)] != null) {
                    this.errorDetail = root[ResourceStrings.GetString(250233)][ResourceStrings.GetString(250225)].InnerText;
                }
            }
            
            if (root[ResourceStrings.GetString(250211)] != null) {
                this.errorDetail = this.errorDetail + ResourceStrings.GetString(249985) + root[ResourceStrings.GetString(250211)].InnerText;
            }
            
            if (root[ResourceStrings.GetString(250055)] != null) {
                this.errorDetail = this.errorDetail + ResourceStrings.GetString(250057) + root[ResourceStrings.GetString(250055)].InnerText;
            }
            
            if (ResourceStrings.GetString(250104) == this.statusText) {
                
                if (root[ResourceStrings.GetString(249883)] != null) {
                    
                    StringStore.Instance.Store(this.session, this.Identifier, root[ResourceStrings.GetString(249883)].InnerText);
                    client = this.session as ClientSession;
                    if ((null != client))
                        client.Settings.DefaultValue = root[ResourceStrings.GetString(249883)].InnerText;
                    
                    this.maxAttempts++;
                }
            }
            
            if (ResourceStrings.GetString(249860) == this.statusText) {
                
                string[]                words = StringExtensions.SplitBySpace(this.errorDetail);
                string                region = words.Where(word => word.Contains(ResourceStrings.GetString(242337))).FirstOrDefault();
                if (!string.IsNullOrEmpty(region)) {
                    StringStore.Instance.Store(this.session, this.Identifier, region);
                }
                
                this.maxAttempts++;
            }
        }
        catch (System.Exception ex) {
            this.LogError(string.Format(ResourceStrings.GetString(249889), text, ex, this.ProcessInfo));
        }
    }
    /// <summary>
    /// statusText becomes the resolver's TypeName when it has one and is otherwise taken from the
    /// parsed dictionary. errorDetail is taken from the dictionary with statusText as the last
    /// fallback. Parse failures are logged with the text and ProcessInfo.
    /// </summary>
    private void ParseJsonError(string text) {
        System.Collections.Generic.Dictionary<string, object> dic = null;
        try {
            JsonTypeRecorder resolver = new JsonTypeRecorder();
            dic      = new System.Web.Script.Serialization.JavaScriptSerializer(resolver).Deserialize<System.Collections.Generic.Dictionary<string, object>>(text);
            this.statusText       = string.IsNullOrEmpty(resolver.TypeName) ? DictionaryHelper.a(dic, ResourceStrings.GetString(251698), this.statusText) : resolver.TypeName;
            
            this.errorDetail = DictionaryHelper.a(dic, ResourceStrings.GetString(251688), DictionaryHelper.a(dic, ResourceStrings.GetString(251728), this.statusText));
        }
        catch (System.Exception ex) {
            this.LogError(string.Format(ResourceStrings.GetString(251726), text, ex, this.ProcessInfo));
        }
    }
    /// <summary>
    /// Does nothing in states 1, 0 or 3, or while busy. Otherwise it clears attempts and error text
    /// and hands the request to the dispatcher, using HookRegistry.HookFour when none is set.
    /// </summary>
    public virtual void ResetSession() {
        if (this.IsInitial || this.IsNew || this.IsWaiting || this.IsBusy) {
            return;
        }
        
        this.attempts = 0;
        this.statusText = this.errorDetail = "";
        if (this.dispatcher == null) {
            this.dispatcher = HookRegistry.HookFour;
        }
        this.dispatcher.Dispatch(this);
    }
    /// <summary>
    /// Sets state 2, which aborts any in-flight request, then lets the dispatcher start its pending
    /// work.
    /// </summary>
    public virtual void Cancel() {
        this.SetState(2);
        this.LogSuspended();
        this.dispatcher?.StartPending();
    }
    /// <summary>
    /// Sets state 3 and aborts any in-flight request; unlike Cancel, it does not notify the
    /// dispatcher.
    /// </summary>
    public virtual void Pause() {
        this.SetState(3);
        this.LogStopped();
    }
    /// <summary>
    /// The request is read under the same lock that BuildRequest uses and is aborted outside it, so
    /// Abort never runs while the lock is held.
    /// </summary>
    private void SetState(int newState) {
        System.Net.HttpWebRequest request;
        lock (this.runGate.SyncGate) {
            this.state = newState;
            request = this.currentRequest;
        }
        if (request != null) {
            request.Abort();
        }
    }
    /// <summary>
    /// The finally block clears currentRequest and releases the connection even when cookie sync,
    /// logging or a Completed handler throws; that exception still reaches the caller.
    /// </summary>
    public virtual void Complete() {
        try {
            this.SyncCookies();
            if (this.attempts > this.maxAttempts) {
                this.LogInfo(ResourceStrings.GetString(251547));
            }
            
            if (this.IsFailed && WorkerPool.IsReservedScheme(this.statusText)) {
                this.LogError(ResourceStrings.GetString(251603) + this.ErrorSummary + ResourceStrings.GetString(251589));
            }
            
            this.Completed?.Invoke(this, System.EventArgs.Empty);
        } finally {
            lock (this.runGate.SyncGate) {
                this.currentRequest = null;
            }
            this.ReleaseConnection();
        }
    }
    /// <summary>
    /// Only persistent connections are marked released and notified; Release later reverses the
    /// mark.
    /// </summary>
    protected virtual void ReleaseConnection() {
        if (this.Connection == null || !this.Connection.Persistent) {
            return;
        }
        this.connectionReleased = true;
        this.Connection.NotifyIfReleased();
    }
    /// <summary>
    /// True only when rulesEnabled is set and either the ShowHidden or the ShowSystem setting is
    /// on.
    /// </summary>
    protected virtual bool IsOffline {
        get {
            if (this.rulesEnabled) {
                return AppSettings.Instance.ShowHidden.Enabled || AppSettings.Instance.ShowSystem.Enabled;
            }
            return false;
        }
    }
    /// <summary>
    /// Runs only with ShowHidden enabled and only while resumeState is null, so it loads at most
    /// once per request.
    /// </summary>
    protected virtual void LoadCookies() {
        if (!AppSettings.Instance.ShowHidden.Enabled) {
            return;
        }
        if (this.resumeState != null) {
            return;
        }
        DetailsLoader loader = new DetailsLoader(this.Identifier) { session = this.session };
        if (WorkerPool.TryExecute(loader)) {
            this.resumeState = loader.Result;
        }
    }
    /// <summary>
    /// Runs with ShowSystem enabled and, unlike LoadCookies, reloads every time, passing a Cookie
    /// built from Host.
    /// </summary>
    protected void LoadCookiesAlt() {
        if (!AppSettings.Instance.ShowSystem.Enabled) {
            return;
        }
        DetailsLoader loader = new DetailsLoader(this.Identifier, new Cookie(this.Host)) { session = this.session };
        if (WorkerPool.TryExecute(loader)) {
            this.resumeState = loader.Result;
        }
    }
    /// <summary>
    /// A validated header goes into FormData and cookieStored is set, so SyncCookies later does
    /// nothing.
    /// </summary>
    private void ApplyResumeHeader() {
        if (!this.IsOffline || this.resumeState == null) {
            return;
        }
        RequestHeader header;
        if (this.resumeState.TryValidate(out header)) {
            this.AddFormEntry(header);
            this.cookieStored = true;
        }
    }
    /// <summary>
    /// Skipped when the request is terminal, not offline, already stored or has no resumeState.
    /// Otherwise it refreshes Scope from a fresh load, then runs a ResultTask with the state.
    /// </summary>
    protected void SyncCookies() {
        if (this.IsTerminal) {
            return;
        }
        if (!this.IsOffline) {
            return;
        }
        if (this.cookieStored) {
            return;
        }
        if (this.resumeState == null) {
            return;
        }
        DetailsLoader loader = new DetailsLoader(this.Identifier, new Cookie(this.Host)) { session = this.session };
        if (WorkerPool.TryExecute(loader)) {
            this.resumeState.Scope = loader.Result.Scope;
        }
        WorkerPool.TryExecute(new ResultTask(this.Identifier, new Cookie(this.Host), this.resumeState) { session = this.session });
    }
    /// <summary>
    /// True in states 3, 2 and 4; IsTerminal returns the same value.
    /// </summary>
    public bool IsFinished {
        get {
            return this.IsWaiting || this.IsPaused || this.IsFailed;
        }
    }
    public bool IsTerminal {
        get {
            return this.IsFinished;
        }
    }
    public bool IsSucceeded {
        get {
            return 5 == this.state;
        }
    }
    public bool IsFailed {
        get {
            return 4 == this.state;
        }
    }
    public bool IsInitial {
        get {
            return 1 == this.state;
        }
    }
    public bool IsPaused {
        get {
            return 2 == this.state;
        }
    }
    public bool IsWaiting {
        get {
            return 3 == this.state;
        }
    }
    public bool IsNew {
        get {
            return 0 == this.state;
        }
    }
    public int[] AllowedStates {
        get {
            lock (this.runGate.SyncGate) {
                // The first read swaps the shared default array for a private clone, so edits
                // through the returned array never change the static default. The comparison is by
                // reference.
                return this.allowedStates == DefaultAllowedStates ? this.allowedStates = (int[])BaseRequest.DefaultAllowedStates.Clone() : this.allowedStates;
            }
        }
        set {
            lock (this.runGate.SyncGate) {
                this.allowedStates = value;
            }
        }
    }
    public bool IsAllowedState {
        get {
            // Reads the field without the lock; before any AllowedStates access this is the shared
            // default array.
            return this.allowedStates.Contains(this.state);
        }
    }
    public string Identifier {
        get {
            return this.identifier;
        }
        set {
            // Null becomes an empty string; other values are interned.
            this.identifier = value is null ? string.Empty : string.Intern(value);
        }
    }
    public string Host {
        get {
            if (!CommonExtensions.IsNullOrEmpty(this.hostBytes))
            {
                return BaseRequest.TextEncoding.GetString(this.hostBytes);
            }
            
            return string.Empty;
        }
        set {
            this.hostBytes = string.IsNullOrEmpty(value) ? null : BaseRequest.TextEncoding.GetBytes(value);
        }
    }
    public string Token {
        get {
            if (!CommonExtensions.IsNullOrEmpty(this.tokenBytes))
            {
                return BaseRequest.TextEncoding.GetString(this.tokenBytes);
            }
            
            return string.Empty;
        }
        set {
            this.tokenBytes = string.IsNullOrEmpty(value) ? null : BaseRequest.TextEncoding.GetBytes(value);
        }
    }
    public string Secret {
        get {
            if (!CommonExtensions.IsNullOrEmpty(this.secretBytes))
            {
                return BaseRequest.TextEncoding.GetString(this.secretBytes);
            }
            
            return string.Empty;
        }
        set {
            this.secretBytes = string.IsNullOrEmpty(value) ? null : BaseRequest.TextEncoding.GetBytes(value);
        }
    }
    public int InstanceId {
        get {
            return this.instanceId;
        }
    }
    
    private static int CurrentProcessId {
        get {
            // Zero means unread. Process.GetCurrentProcess is called once, and the id is cached
            // from then on.
            if (BaseRequest.processId == 0) {
                BaseRequest.processId = System.Diagnostics.Process.GetCurrentProcess().Id;
            }
            
            return BaseRequest.processId;
        }
    }
    
    private string ProcessInfo {
        get {
            // The process id is added to the instance id only when the ShowHeader setting is on.
            if (!AppSettings.Instance.SecondaryRootLocation.ShowHeader) {
                return string.Format(ResourceStrings.GetString(251445), this.InstanceId);
            } else {
                return string.Format(ResourceStrings.GetString(252779), this.InstanceId, BaseRequest.CurrentProcessId);
            }
        }
    }
    public string SessionId {
        get {
            // Null when no session is set.
            return this.session?.Title;
        }
    }
    /// <summary>
    /// Examples: both empty gives an empty string. statusText "NotFound" with an empty errorDetail
    /// gives "NotFound". Any non-empty errorDetail gives statusText, separator and detail, with an
    /// empty statusText still in front.
    /// </summary>
    public string ErrorSummary  {
        get {
            if(string.IsNullOrEmpty(this.statusText) && string.IsNullOrEmpty(this.errorDetail)) {
                return string.Empty;
            }
            
            if(!string.IsNullOrEmpty(this.statusText) && string.IsNullOrEmpty(this.errorDetail)) {
                return this.statusText;
            }
            
            return this.statusText + ResourceStrings.GetString(252607) + this.errorDetail;
        }
    }
    public virtual RefCounter Connection {
        get {
            return this.connection;
        }
        set {
            this.connection = value;
        }
    }
    /// <summary>
    /// Example: 50 of 200 bytes gives 25. An unknown total (-1) or no bytes gives 0. A total of 0
    /// with bytes transferred divides to +Infinity, which is clamped to 100.
    /// </summary>
    public float GetProgress() {
        if (this.totalBytes < 0 || this.transferredBytes <= 0)
        {
            return 0.0f;
        }
        
        float result = (float)this.transferredBytes * 100 / (float)this.totalBytes;
        if (result > 100.0f)
        {
            return 100.0f;
        }
        
        if (result < 0.0f)
        {
            return 0.0f;
        }

        return result;
    }
    public string DisplayName {
        get {
            // TokenLabel may be null, and concatenation then adds nothing.
            return (string.IsNullOrEmpty(this.lastMessage) ? this.BuildName() : this.lastMessage) + this.TokenLabel;
        }
    }
    /// <summary>
    /// Every logging helper does nothing when loggingEnabled is false.
    /// </summary>
    protected void LogInfo(string message) {
        if(this.loggingEnabled)Logger.LogInfo(message + ResourceStrings.GetString(252636) + this.ProcessInfo);
    }
    protected void LogError(string message) {
        if(this.loggingEnabled)Logger.LogWarning(message + ResourceStrings.GetString(242671) + this.ProcessInfo);
    }
    protected void LogDisplay() {
        if(this.loggingEnabled)Logger.LogInfo(this.DisplayName + ResourceStrings.GetString(242669) + this.ProcessInfo);
    }
    /// <summary>
    /// The message is stored only when logging is enabled, so DisplayName changes only then, and
    /// the logged line already shows the new message.
    /// </summary>
    protected void LogAndSetInfo(string message) {
        if(this.loggingEnabled) {
            this.lastMessage = message;
            Logger.LogInfo(this.DisplayName + ResourceStrings.GetString(242667) + this.ProcessInfo);
        }
    }
                                    
    protected void LogAndSetError(string message) {
        if(this.loggingEnabled) {
            this.lastMessage = message;
            Logger.LogWarning(this.DisplayName + ResourceStrings.GetString(242665) + this.ProcessInfo);
        }
    }
    /// <summary>
    /// lastMessage embeds the current DisplayName, and the line logged next builds DisplayName from
    /// that new lastMessage, so the name appears twice. It is written through Logger.LogError.
    /// </summary>
    public void LogWarning(string message) {
        if(this.loggingEnabled) {
            this.lastMessage = ResourceStrings.GetString(242450) + this.DisplayName + ResourceStrings.GetString(242443) + message;
            Logger.LogError(this.DisplayName + ResourceStrings.GetString(242443) + this.ProcessInfo);
        }
    }
    /// <summary>
    /// Logs only when state equals 1 at the moment of the call.
    /// </summary>
    private void LogSuspended() {
        if(this.loggingEnabled) {
            if ((1 == this.state)) {
                Logger.LogInfo(ResourceStrings.GetString(242481) + this.DisplayName + ResourceStrings.GetString(242521) + this.ProcessInfo);
            }
        }
    }
    private void LogStopped() {
        if(this.loggingEnabled) {
            if ((1 == this.state)) {
                Logger.LogInfo(ResourceStrings.GetString(242503) + this.DisplayName + ResourceStrings.GetString(242551) + this.ProcessInfo);
            }
        }
    }
    public string TokenLabel {
        get {
            // Wraps the token in the two resource strings, or gives null when there is no token.
            if (!string.IsNullOrEmpty(this.Token))        return ResourceStrings.GetString(242549) + this.Token + ResourceStrings.GetString(242534);
                                                     return null;
        }
    }
    /// <summary>
    /// Each call gets fresh event args and a fresh sender object. The handler runs under
    /// FilterLock, and the result is an empty string when no filter is set.
    /// </summary>
    protected static string FilterMessage(string message) {
        BaseRequest.MessageEventArgs m = new BaseRequest.MessageEventArgs() { Message = message };
        lock(BaseRequest.FilterLock) {
            var filter = BaseRequest.MessageFilter;
            if(filter != null) {
                filter(new object(), m);
            }
        }
        return m.Result;
    }
    /// <summary>
    /// False when no session is required or none is set; otherwise the result is the session's
    /// isDefault flag.
    /// </summary>
    private bool IsSessionDefault() {
        if (!this.requiresSession || (null == this.session)) {
            return false;
        }
        
        if (this.session.isDefault) {
            return true;
        }
        
        (this.session.Pattern ?? "").Trim();
        return this.session.isDefault;
    }
}
