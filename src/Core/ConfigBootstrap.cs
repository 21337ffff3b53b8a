// Start-up network configuration: TLS versions, connection limit and Expect: 100-continue for all HTTP requests.
using System;
using System.Net;

internal static class ConfigBootstrap
{
    public static void Initialize()
    {
        try
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
        catch (NotSupportedException ex)
        {
            Logger.LogWarning("TLS 1.2 is not available: " + ex.Message);
        }
        ServicePointManager.Expect100Continue = false;
        ServicePointManager.DefaultConnectionLimit = Math.Max(ServicePointManager.DefaultConnectionLimit, AppSettings.Instance.ConnectionCount * 2 + 2);
    }
}
