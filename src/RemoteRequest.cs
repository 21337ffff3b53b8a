using System;
using System.Net;

abstract class RemoteRequest : BaseRequest
{
    protected abstract string Title { get; }
    protected abstract Uri Endpoint { get; }

    protected RemoteRequest(string method, string contentType)
    {
        SetHeader(ResourceStrings.GetString(139823), method);
        SetHeader(ResourceStrings.GetString(139898), contentType);
    }

    protected override HttpWebRequest CreateRequest2(
        string method,
        string payload,
        int? timeout = null,
        string contentType = null)
    {
        this.RemoveFormValue(ResourceStrings.GetString(139874));

        DateTime date = ServerClock.ApplyOffset(DateTime.Now);

        this.AddFormValue(ResourceStrings.GetString(139668), ServerClock.ToUtcTimestamp(date));
        this.PutFormValue(ResourceStrings.GetString(139756), CommonExtensions.GetHostAndPort(Endpoint));
        this.PutFormValue(ResourceStrings.GetString(139681), Messages.DefaultText);
        this.PutFormValue(ResourceStrings.GetString(139673), BaseRequest.DefaultMethod);
        if (!string.IsNullOrEmpty(this.session.SecurityToken))
            this.AddFormValue(ResourceStrings.GetString(139545), this.session.SecurityToken);
        this.AddFormValue(ResourceStrings.GetString(139874), Signer.CreateAuthorization(this.session, this.session is ClientSession ? this.session.Settings.DefaultValue : "us-east-1", Title, method, null, Headers, date, FormData, BaseRequest.DefaultMethod));

        this.RemoveFormValue(ResourceStrings.GetString(139756));
        this.RemoveFormValue(ResourceStrings.GetString(139681));

        return this.BuildRequest(Endpoint, method, true);
    }
}
