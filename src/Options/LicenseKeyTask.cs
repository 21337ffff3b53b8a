// LicenseKeyTask: sends a licence key to the licence server (Endpoints.LicenseUrl) and reads its verdict.
// A refusal fails the request with the server's message. The verdict changes nothing else: whether this copy
// is licensed is AppState's alone, and it stays unlicensed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

internal class LicenseKeyTask : CommandBase
{
    private readonly string licensee;
    private readonly string key;

    // True when the licence server accepted the key.
    public bool Accepted;

    // The licence server's message (the reason of a refusal).
    public string ServerMessage = string.Empty;

    public LicenseKeyTask(string licensee, string key)
    {
        this.licensee = licensee ?? string.Empty;
        this.key = key ?? string.Empty;
        this.autoRetry = false;
    }

    protected override string BuildName()
    {
        return ResourceText.LoadText(2);
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        this.LogDisplay();
        string json = new JavaScriptSerializer().Serialize(new Dictionary<string, object>
        {
            { "name", this.licensee },
            { "key", this.key },
            { "version", Messages.Version }
        });
        var webRequest = (HttpWebRequest)WebRequest.Create(Endpoints.LicenseUrl);
        RequestSettings.ApplyTo(webRequest, null, true);
        webRequest.Method = "POST";
        webRequest.ContentType = "application/json; charset=utf-8";
        webRequest.UserAgent = Messages.DefaultText;
        byte[] data = Encoding.UTF8.GetBytes(json);
        webRequest.ContentLength = data.Length;
        using (Stream stream = webRequest.GetRequestStream())
            stream.Write(data, 0, data.Length);

        string reply;
        try
        {
            using (WebResponse response = webRequest.GetResponse())
                reply = ReadBody(response);
        }
        catch (WebException ex) when (ex.Response != null)
        {
            // A refusal may come with an error status; its body still holds the verdict.
            using (WebResponse response = ex.Response)
                reply = ReadBody(response);
        }

        this.ReadVerdict(reply);
        if (!this.Accepted)
        {
            this.LogAndSetError(this.ServerMessage);
            throw new Exception(this.ServerMessage);
        }
        this.LogAndSetInfo(string.IsNullOrEmpty(this.ServerMessage) ? ResourceText.LoadText(4) : this.ServerMessage);
    }

    private void ReadVerdict(string reply)
    {
        Dictionary<string, object> values = null;
        try
        {
            values = new JavaScriptSerializer().DeserializeObject(reply) as Dictionary<string, object>;
        }
        catch (ArgumentException)
        {
        }
        object value;
        this.Accepted = values != null && values.TryGetValue("success", out value) && value is bool && (bool)value;
        this.ServerMessage = values != null && values.TryGetValue("message", out value) && value != null ? value.ToString() : string.Empty;
        if (!this.Accepted && string.IsNullOrEmpty(this.ServerMessage))
            this.ServerMessage = ResourceText.LoadText(3);
    }

    private static string ReadBody(WebResponse response)
    {
        using (Stream stream = response.GetResponseStream())
        using (var reader = new StreamReader(stream, Encoding.UTF8))
            return reader.ReadToEnd();
    }
}
