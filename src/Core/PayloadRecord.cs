// Settings of the web-link dialog (UrlBatchForm): protocol, lifetime, host and the two URL-shortener tokens.
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class PayloadRecord
{
    // http:// instead of https://
    public bool IsActive;
    // link lifetime kind
    public ReadResult Status;
    // lifetime in minutes
    public int Id = 60;
    // expiry date
    public DateTime CreatedAt = DateTime.Now;
    // custom host
    public string Label = string.Empty;
    // host kind
    public LevelKind2 Kind;
    // token of the first URL shortener
    public string Secret = string.Empty;
    // token of the second URL shortener
    public string Credential = string.Empty;

    public static PayloadRecord FromEncodedString(string text)
    {
        if (string.IsNullOrEmpty(text))
            return new PayloadRecord();
        try
        {
            return JsonConvert.DeserializeObject<PayloadRecord>(Encoding.UTF8.GetString(Convert.FromBase64String(text))) ?? new PayloadRecord();
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Cannot read the web link settings: " + ex.Message);
            return new PayloadRecord();
        }
    }

    public string ToEncodedString()
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this)));
    }

    // JSON for diagnostics; the tokens are masked when hideSecrets is set.
    public string ToJsonString(bool hideSecrets, int indent, bool pretty)
    {
        JObject json = JObject.FromObject(this);
        if (hideSecrets)
        {
            json[nameof(Secret)] = string.IsNullOrEmpty(this.Secret) ? string.Empty : "********";
            json[nameof(Credential)] = string.IsNullOrEmpty(this.Credential) ? string.Empty : "********";
        }
        using (var writer = new System.IO.StringWriter())
        using (var jsonWriter = new JsonTextWriter(writer) { Formatting = pretty ? Formatting.Indented : Formatting.None, Indentation = indent })
        {
            json.WriteTo(jsonWriter);
            jsonWriter.Flush();
            return writer.ToString();
        }
    }
}
