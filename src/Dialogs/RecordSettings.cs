// The server access logging of a bucket (BucketLoggingStatus): whether it is on, the bucket the logs go to and the key prefix of the log files.
using System.Security;
using System.Xml;

internal sealed class RecordSettings
{
    /// <summary>Server access logging is on.</summary>
    public bool IsEnabled { get; private set; }

    /// <summary>The bucket the log files are written to.</summary>
    public string TargetName { get; private set; }

    /// <summary>The key prefix of the log files.</summary>
    public string Prefix { get; private set; }

    public RecordSettings(bool isEnabled, string targetName, string prefix)
    {
        IsEnabled = isEnabled;
        TargetName = targetName ?? string.Empty;
        Prefix = prefix ?? string.Empty;
    }

    /// <summary>Reads the answer of GET ?logging; logging is off when it has no LoggingEnabled element.</summary>
    public static RecordSettings Parse(string xml)
    {
        XmlElement root = string.IsNullOrEmpty(xml) ? null : XmlLoader.CreateXmlDocument(xml).Root;
        XmlElement enabled = root?["LoggingEnabled"];
        if (enabled == null)
        {
            return new RecordSettings(false, null, null);
        }
        return new RecordSettings(true, enabled["TargetBucket"]?.InnerText, enabled["TargetPrefix"]?.InnerText);
    }

    /// <summary>The body of PUT ?logging; without LoggingEnabled it turns logging off.</summary>
    public string ToXml()
    {
        string body = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><BucketLoggingStatus xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\">";
        if (IsEnabled)
        {
            body += "<LoggingEnabled><TargetBucket>" + SecurityElement.Escape(TargetName) + "</TargetBucket><TargetPrefix>"
                + SecurityElement.Escape(Prefix) + "</TargetPrefix></LoggingEnabled>";
        }
        return body + "</BucketLoggingStatus>";
    }
}
