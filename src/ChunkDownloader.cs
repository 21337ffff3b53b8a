using System.IO;
using System.Linq;
using System.Net;

internal sealed class ChunkDownloader : BaseRequest
{
    private ProfileRecord2[] _entries = new ProfileRecord2[0];

    public ProfileRecord2[] Entries
    {
        get { return _entries; }
        private set { _entries = value; }
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(195048) + Identifier + ResourceStrings.GetString(194849) + Host;
    }

    public ChunkDownloader(string identifier, Cookie cookie)
    {
        Identifier = identifier;
        if (cookie != null)
        {
            Host = cookie.Name;
            Token = cookie.Value;
        }
        ResetHeader(ResourceStrings.GetString(194863));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();

        try
        {
            HttpWebRequest webRequest;

            webRequest = CreateRequest2(ResourceStrings.GetString(194903), null, default(int?), null);

            webRequest.AddRange(0, 16383);

            using (var response = GetValidResponse(webRequest))
            using (var s = response.GetResponseStream())
            {
                Entries = ItemSet.Parse(new StreamReader(s).ReadToEnd()).Items;
            }
        }
        catch (WebException ex)
        {
            HandleWebException(ex);
            if (ResourceStrings.GetString(194899) != statusText)
                throw;
        }

        LogAndSetInfo(string.Format(ResourceStrings.GetString(189165), Entries.Count(), Identifier, Host));
    }
}
