// DownloadPageTask: reads whether an IAM user has a console password (GetLoginProfile); a user without one answers NoSuchEntity.
using System.Net;
using System.Xml;

internal sealed class DownloadPageTask : ServiceRequest
{
    /// <summary>What GetLoginProfile told: d = the user has a console password; IsRunning = it must be changed at the next sign-in.</summary>
    internal sealed class LoginProfile
    {
        public bool d;

        public bool IsRunning;
    }

    private readonly string userName;

    /// <summary>The answer, once the request has run.</summary>
    public LoginProfile Result = new LoginProfile();

    public DownloadPageTask(string userName) : base("GetLoginProfile")
    {
        this.userName = userName;
    }

    protected override string BuildName()
    {
        return "Reading the console password of user " + this.userName;
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }
        this.LogDisplay();
        this.SetHeader(ResourceStrings.GetString(142402), this.userName);
        string text;
        try
        {
            text = this.FetchWithKey(null, null);
        }
        catch (WebException error)
        {
            this.HandleWebException(error);
            if (this.statusText != "NoSuchEntity" && this.statusText != "NotFound")
            {
                throw;
            }
            this.statusText = string.Empty;
            this.errorDetail = string.Empty;
            this.Result = new LoginProfile();
            this.LogAndSetInfo("User " + this.userName + " has no console password");
            return;
        }
        XmlDocument document = new XmlDocument();
        document.LoadXml(text);
        XmlNode reset = document.GetElementsByTagName("PasswordResetRequired").Count > 0 ? document.GetElementsByTagName("PasswordResetRequired")[0] : null;
        this.Result = new LoginProfile
        {
            d = document.GetElementsByTagName("LoginProfile").Count > 0,
            IsRunning = reset != null && string.Equals(reset.InnerText, "true", System.StringComparison.OrdinalIgnoreCase)
        };
        this.LogAndSetInfo("User " + this.userName + (this.Result.d ? " has a console password" : " has no console password"));
    }
}
