using System;
using System.Net;

internal abstract class ApiRequestBase2 : BaseRequest
{
    protected abstract string ResourcePath { get; }
    protected abstract string ApiToken { get; }
    protected abstract string ApiSignature { get; }

    protected ApiRequestBase2()
    {
    }

    private Uri BuildUri(string resource)
    {
        return new Uri(UriScheme + ResourceStrings.GetString(188814) + session.GetEndpoint(ResourcePath, resource)
            + ResourceStrings.GetString(188854) + ApiToken + ResourceStrings.GetString(188796) + ApiSignature);
    }

    protected override HttpWebRequest CreateRequest2(string method, string contentType, int? length = null, string resource = null)
    {
        DateTime now = ServerClock.ApplyOffset(DateTime.Now);

        AddFormValue(ResourceStrings.GetString(188604), ServerClock.ToUtcTimestamp(now));
        Uri uri = BuildUri(resource);
        PutFormValue(ResourceStrings.GetString(188550), CommonExtensions.GetHostAndPort(uri));
        PutFormValue(ResourceStrings.GetString(188577), Messages.DefaultText);
        PutFormValue(ResourceStrings.GetString(188545), BaseRequest.DefaultMethod);
        if (!string.IsNullOrEmpty(session.SecurityToken))
            AddFormValue(ResourceStrings.GetString(188630), session.SecurityToken);

        AddFormValue(ResourceStrings.GetString(188609), Signer.CreateAuthorization(session, resource, ResourceStrings.GetString(188659), method, uri, Headers, now, FormData, BaseRequest.DefaultMethod));

        RemoveFormValue(ResourceStrings.GetString(188550));
        RemoveFormValue(ResourceStrings.GetString(188577));
        return BuildRequest(uri, method, true);
    }
}
