// ReleaseInfo2: a release as the update check exchanges it with the update server, as JSON:
// request {"version","appUrl","changelogUrl"}; reply {"success","error","version","appUrl","changelogUrl"}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;

internal sealed class ReleaseInfo2
{
    // Which fields ToJson writes: those of the request, or also the reply's outcome.
    public enum JsonScope
    {
        Request,
        Response
    }

    public Version Version = new Version(0, 0);
    public string AppUrl = string.Empty;
    public string ChangelogUrl = string.Empty;
    public bool success;
    public string ErrorMessage = string.Empty;

    public string ToJson(JsonScope scope)
    {
        var values = new Dictionary<string, object>
        {
            { "version", (this.Version ?? new Version(0, 0)).ToString() },
            { "appUrl", this.AppUrl ?? string.Empty },
            { "changelogUrl", this.ChangelogUrl ?? string.Empty }
        };
        if (JsonScope.Response == scope)
        {
            values["success"] = this.success;
            values["error"] = this.ErrorMessage ?? string.Empty;
        }
        return new JavaScriptSerializer().Serialize(values);
    }

    public static ReleaseInfo2 FromStream(Stream stream)
    {
        string json;
        using (var reader = new StreamReader(stream, Encoding.UTF8))
            json = reader.ReadToEnd();
        return FromJson(json);
    }

    public static ReleaseInfo2 FromJson(string json)
    {
        var result = new ReleaseInfo2();
        Dictionary<string, object> values;
        try
        {
            values = new JavaScriptSerializer().DeserializeObject(json) as Dictionary<string, object>;
        }
        catch (ArgumentException ex)
        {
            result.ErrorMessage = "The update server sent an unreadable reply: " + ex.Message;
            return result;
        }
        if (values == null)
        {
            result.ErrorMessage = "The update server sent an empty reply.";
            return result;
        }
        object value;
        if (values.TryGetValue("success", out value) && value is bool)
            result.success = (bool)value;
        if (values.TryGetValue("error", out value) && value != null)
            result.ErrorMessage = value.ToString();
        if (values.TryGetValue("appUrl", out value) && value != null)
            result.AppUrl = value.ToString();
        if (values.TryGetValue("changelogUrl", out value) && value != null)
            result.ChangelogUrl = value.ToString();
        Version version;
        if (values.TryGetValue("version", out value) && value != null && Version.TryParse(value.ToString(), out version))
            result.Version = version;
        else if (result.success)
        {
            result.success = false;
            result.ErrorMessage = "The update server sent no valid version.";
        }
        if (!result.success && string.IsNullOrEmpty(result.ErrorMessage))
            result.ErrorMessage = "The update server refused the update check.";
        return result;
    }
}
