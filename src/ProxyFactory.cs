using System;
using System.Net;

internal static class ProxyFactory
{
    public static IWebProxy CreateProxy( ServerSettings2 settings)
    {
        switch (settings.Protocol)
        {
            // Copied means no proxy at all.
            case CopyResult.Copied:
                return null;
            case CopyResult.Skipped:
                // Skipped uses the system proxy with the current user's network credentials.
                IWebProxy defaultProxy = WebRequest.DefaultWebProxy;
                if (defaultProxy == null)
                {
                    Logger.LogWarning(ResourceStrings.GetString(102003));
                    return null;
                }
                defaultProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                return defaultProxy;
            case CopyResult.Replaced:
                if (string.IsNullOrEmpty(settings.Host))
                {
                    return null;
                }
                string host = settings.Host;
                if (Uri.TryCreate(host, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    host = uri.Host;
                }
                WebProxy proxy = new WebProxy(host, settings.Port);
                // Credentials are set only when UseProxy is on and a user name is given.
                if (settings.UseProxy && !string.IsNullOrEmpty(settings.ProxyUser))
                {
                    proxy.Credentials = new NetworkCredential(settings.ProxyUser, settings.ProxyPassword, settings.ProxyDomain);
                }
                return proxy;
            default:
                Logger.LogWarning(ResourceStrings.GetString(161611));
                return null;
        }
    }
}
