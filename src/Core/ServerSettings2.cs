// Proxy settings (mode, host, port, credentials), kept in a setting as Base64 of XML; the password protected for the current user.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

internal sealed class ServerSettings2
{
    public CopyResult Protocol = CopyResult.Skipped;
    public string Host = string.Empty;
    public int Port = 8080;
    public bool UseProxy;
    public string ProxyUser = string.Empty;
    public string ProxyPassword = string.Empty;
    public string ProxyDomain = string.Empty;

    public static ServerSettings2 FromBase64(string text)
    {
        var result = new ServerSettings2();
        if (string.IsNullOrEmpty(text))
            return result;
        try
        {
            var document = new XmlDocument();
            document.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(text)));
            XmlElement root = document.DocumentElement;
            result.Protocol = (CopyResult)int.Parse(Read(root, "mode", "1"), CultureInfo.InvariantCulture);
            result.Host = Read(root, "host", string.Empty);
            result.Port = int.Parse(Read(root, "port", "8080"), CultureInfo.InvariantCulture);
            result.UseProxy = bool.Parse(Read(root, "auth", "false"));
            result.ProxyUser = Read(root, "user", string.Empty);
            XmlElement protectedPassword = root["protectedPassword"];
            result.ProxyPassword = protectedPassword == null ? Read(root, "password", string.Empty)
                : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(protectedPassword.InnerText), null, DataProtectionScope.CurrentUser));
            result.ProxyDomain = Read(root, "domain", string.Empty);
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Cannot read the proxy settings: " + ex.Message);
        }
        return result;
    }

    private static string Read(XmlElement root, string name, string defaultValue)
    {
        XmlElement element = root[name];
        return element == null ? defaultValue : element.InnerText;
    }

    public string ToBase64()
    {
        var document = new XmlDocument();
        XmlElement root = document.CreateElement("proxy");
        document.AppendChild(root);
        Write(root, "mode", ((int)this.Protocol).ToString(CultureInfo.InvariantCulture));
        Write(root, "host", this.Host);
        Write(root, "port", this.Port.ToString(CultureInfo.InvariantCulture));
        Write(root, "auth", this.UseProxy ? "true" : "false");
        Write(root, "user", this.ProxyUser);
        Write(root, "protectedPassword", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(this.ProxyPassword ?? string.Empty), null, DataProtectionScope.CurrentUser)));
        Write(root, "domain", this.ProxyDomain);
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(document.OuterXml));
    }

    private static void Write(XmlElement root, string name, string value)
    {
        XmlElement element = root.OwnerDocument.CreateElement(name);
        element.InnerText = value ?? string.Empty;
        root.AppendChild(element);
    }

    // "name=value;" pairs for diagnostics; the password is masked when hidePassword is set.
    public string ToConfigString(bool hidePassword)
    {
        var builder = new StringBuilder();
        builder.Append("mode=").Append(this.Protocol).Append(';');
        builder.Append("host=").Append(this.Host).Append(';');
        builder.Append("port=").Append(this.Port.ToString(CultureInfo.InvariantCulture)).Append(';');
        builder.Append("auth=").Append(this.UseProxy ? "true" : "false").Append(';');
        builder.Append("user=").Append(this.ProxyUser).Append(';');
        builder.Append("password=").Append(hidePassword ? (string.IsNullOrEmpty(this.ProxyPassword) ? string.Empty : "********") : this.ProxyPassword).Append(';');
        builder.Append("domain=").Append(this.ProxyDomain).Append(';');
        return builder.ToString();
    }
}
