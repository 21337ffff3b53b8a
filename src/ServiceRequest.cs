using System;

abstract class ServiceRequest : RemoteRequest
{
    public ServiceRequest(string method) : base(method,
                                      ResourceStrings.GetString(139603))
    {
    }

    protected override string Title
    {
        get { return ResourceStrings.GetString(139608); }
    }

    protected override Uri Endpoint
    {
        get { return new Uri(UriScheme + ResourceStrings.GetString(139586) + (session is ClientSession ? session.GetEndpoint(Title, session.Settings.DefaultValue) : "iam.amazonaws.com")); }
    }
}
