using System;
using System.Net;
using System.Text;

internal sealed class UpdateCheckTask : CommandBase
{
    public ReleaseInfo2 LastResponse = new ReleaseInfo2();

    public ReleaseInfo2 CurrentRelease => new ReleaseInfo2()
    {
        AppUrl = AppState.Current.AppUrl,
        ChangelogUrl = AppState.Current.ChangelogUrl,
        Version = System.Version.Parse(ResourceStrings.GetString(131776))
    };
    public bool IsUpdateAvailable
    {
        get
        {
            return LastResponse.Version > System.Version.Parse(ResourceStrings.GetString(131600));
        }
    }
    protected override string BuildName()
    {
        if (!IsSucceeded)
            return ResourceStrings.GetString(131591);
        return string.Empty;
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        LogDisplay();
        string json = CurrentRelease.ToJson(ReleaseInfo2.JsonScope.Request);
        var webRequest = System.Net.WebRequest.Create(Endpoints.SearchLinks.Results);
        RequestSettings.ApplyTo((HttpWebRequest)webRequest, null, true);
        var data = System.Text.Encoding.UTF8.GetBytes(json);

        webRequest.ContentLength = data.Length;
        webRequest.Method = ResourceStrings.GetString(131127);

        using (var stream = webRequest.GetRequestStream())
            stream.Write(data, 0, data.Length);

        using (var response = webRequest.GetResponse())
        {
            LastResponse = ReleaseInfo2.FromStream(response.GetResponseStream());
        }

        if (!LastResponse.success)
        {
            this.LogAndSetInfo(LastResponse.ErrorMessage);
            throw new Exception(LastResponse.ErrorMessage);
        }
        else
        {
            if (IsUpdateAvailable)
            {
                LogAndSetInfo(string.Format(ResourceStrings.GetString(134293), ResourceStrings.GetString(134283), LastResponse.Version));
            }
        }
    }
}
