using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

internal sealed class SecondaryServiceRequest : ServiceRequestBase
{
    public SecondaryServiceRequest(string host, bool useEncoding) : base(host, useEncoding)
    {
        ServiceKind = 1;
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        LogDisplay();
        string token = AppSettings.Instance.PreferredTheme.Credential;
        if (string.IsNullOrEmpty(token))
            throw new Exception(ResourceStrings.GetString(131552));

        var body = SerializeToJson(new Dictionary<string, object>() { { ResourceStrings.GetString(133567), Host } });
        SendAndHandle(CreateRequest(Endpoints.ShortenerSecondaryUrl, token, body), HandleSuccess, HandleError);
    }

    private void HandleSuccess(string body)
    {
        var response = new JavaScriptSerializer().DeserializeObject(body) as Dictionary<string, object>;
        Result = response[ResourceStrings.GetString(133551)].ToString();
        LogAndSetInfo(ResourceStrings.GetString(194999));
    }

    private void HandleError(string body)
    {
        var response = new JavaScriptSerializer().DeserializeObject(body) as Dictionary<string, object>;
        statusText = response[ResourceStrings.GetString(194988)].ToString();
        errorDetail = response[ResourceStrings.GetString(195037)].ToString();
        throw new Exception(string.Concat(ResourceStrings.GetString(195009), ErrorSummary));
    }
}
