// Proxy mode of ServerSettings2: no proxy, the system's default proxy, or a given proxy host.
internal enum CopyResult
{
    Failed = -1,
    // no proxy
    Copied = 0,
    // the system's default proxy
    Skipped = 1,
    // the proxy host and port given in the settings
    Replaced = 2
}
