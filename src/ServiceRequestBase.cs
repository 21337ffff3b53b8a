using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

internal abstract class ServiceRequestBase : BaseRequest
{
    protected readonly bool UseEncoding;
    public string Result;
    protected int ServiceKind = -1;

    protected override string BuildName()
    {
        return string.Concat(ResourceStrings.GetString(131702), ModeNames2.Instance[ServiceKind]);
    }

    public ServiceRequestBase(string host, bool useEncoding)
    {
        Host = host;
        UseEncoding = useEncoding;
    }

    protected WebRequest CreateRequest(string url, string token, string json)
    {
        var webRequest = WebRequest.Create(url);
        try
        {
            RequestSettings.ApplyTo((HttpWebRequest)webRequest, null, true);
        }
        catch { }
        var data = Encoding.UTF8.GetBytes(json);

        webRequest.Method = ResourceStrings.GetString(131146);
        webRequest.Headers.Add(ResourceStrings.GetString(131159), string.Concat(ResourceStrings.GetString(131138), token));
        webRequest.ContentType = ResourceStrings.GetString(131189);
        webRequest.ContentLength = data.Length;

        using (var stream = webRequest.GetRequestStream())
            stream.Write(data, 0, data.Length);

        return webRequest;
    }

    protected void SendAndHandle(WebRequest webRequest, Action<string> onSuccess, Action<string> onError)
    {
        try
        {
            using (var response = webRequest.GetResponse())
                onSuccess(ReadBody(response));
        }
        catch (WebException ex)
        {
            if (ex.Response != null)
            {
                using (var errorResponse = ex.Response)
                    onError(ReadBody(ex.Response));
            }
            throw;
        }
    }

    protected static string SerializeToJson(Dictionary<string, object> values)
    {
        return new JavaScriptSerializer().Serialize(values);
    }

    private static string ReadBody(WebResponse response)
    {
        using (var stream = response.GetResponseStream())
            return new StreamReader(stream).ReadToEnd();
    }

    public static ServiceRequestBase CreateService(int kind, string host, bool useEncoding)
    {
        if (kind == 0)
            return new PrimaryServiceRequest(host, useEncoding);
        if (kind == 1)
            return new SecondaryServiceRequest(host, useEncoding);

        Logger.LogWarning(string.Format(ResourceStrings.GetString(132920), kind));
        return new PrimaryServiceRequest(host, useEncoding);
    }
}
