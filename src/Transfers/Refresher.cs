// Refresher: tells the main window to reload: the account and its buckets after a settings change, or the listing shown after transfers.
using System;

internal static class Refresher
{
    /// <summary>The account or its settings changed: the window updates its title and, with ClearSession, starts the session again.</summary>
    internal sealed class SettingChange : EventArgs
    {
        public bool ClearSession;

        public SettingChange(bool clearSession)
        {
            this.ClearSession = clearSession;
        }
    }

    /// <summary>The listing shown has to be loaded again (Token: the page to start from; null = the first one).</summary>
    internal sealed class PageLoadRequest : EventArgs
    {
        public string Token;

        public PageLoadRequest(string token)
        {
            this.Token = token;
        }
    }

    /// <summary>Raised by RequestRefresh.</summary>
    public static EventHandler<SettingChange> hox;

    /// <summary>Raised by Refresh.</summary>
    public static EventHandler<PageLoadRequest> hoz;

    /// <summary>Asks the window to reload the account (clearSession: drop the session's caches and start it again).</summary>
    public static void RequestRefresh(bool clearSession)
    {
        hox?.Invoke(null, new SettingChange(clearSession));
    }

    /// <summary>Asks the window to reload the listing it shows.</summary>
    public static void Refresh()
    {
        hoz?.Invoke(null, new PageLoadRequest(null));
    }

    /// <summary>After a request that ended in an error: reloads the listing when it shows the bucket the request worked on, so that it shows what was done.</summary>
    public static void b(BaseRequest request)
    {
        if (request != null && !string.IsNullOrEmpty(SessionState.Path) && string.Equals(SessionState.Path, request.Identifier, StringComparison.Ordinal))
        {
            Refresh();
        }
    }
}
