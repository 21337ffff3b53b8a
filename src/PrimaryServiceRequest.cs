using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

internal sealed class PrimaryServiceRequest : ServiceRequestBase
{
    public PrimaryServiceRequest(string host, bool useEncoding) : base(host, useEncoding)
    {
        ServiceKind = 0;
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        LogDisplay();
        string token = AppSettings.Instance.PreferredTheme.Secret;
        if (string.IsNullOrEmpty(token))
            throw new Exception(ResourceStrings.GetString(134250));

        var body = SerializeToJson(new Dictionary<string, object>() { { ResourceStrings.GetString(193505), Host } });
        SendAndHandle(CreateRequest(Endpoints.ShortenerPrimaryUrl, token, body), HandleSuccess, HandleError);
    }

    private void HandleSuccess(string body)
    {
        var response = new JavaScriptSerializer().DeserializeObject(body) as Dictionary<string, object>;
        if (response != null)
        {
            object data;
            if (response.TryGetValue(ResourceStrings.GetString(193282), out data))
            {
                var values = data as Dictionary<string, object>;
                if (values != null)
                {
                    object value;
                    if (values.TryGetValue(ResourceStrings.GetString(193313), out value) && TextNormalizer.IsValid(value.ToString()))
                    {
                        Result = UseEncoding ? TextNormalizer.Normalize(value.ToString()) : value.ToString();
                        LogAndSetInfo(ResourceStrings.GetString(193371));
                        return;
                    }
                }
            }
        }
        HandleError(body);
    }

    private void HandleError(string body)
    {
        var response = new JavaScriptSerializer().DeserializeObject(body) as Dictionary<string, object>;
        if (response != null)
        {
            object code;
            if (response.TryGetValue(ResourceStrings.GetString(195827), out code))
                statusText = code.ToString();

            object details;
            if (response.TryGetValue(ResourceStrings.GetString(195584), out details))
            {
                var list = details as object[];
                if (list == null)
                    errorDetail = details != null ? details.ToString() : null;
                else
                    errorDetail = string.Join(ResourceStrings.GetString(195593), list.Select(item => item.ToString()));
            }
        }

        if (string.IsNullOrEmpty(statusText))
            statusText = ResourceStrings.GetString(195636);
        if (string.IsNullOrEmpty(errorDetail))
            errorDetail = body;

        throw new Exception(ResourceStrings.GetString(195678) + ErrorSummary);
    }
}
