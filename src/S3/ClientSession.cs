// The S3-compatible storage account: a custom endpoint (address, HTTP/HTTPS, port), path-style addressing by default.
using System.Xml;

internal sealed class ClientSession : ConfigItem3
{
    /// <summary>Host name or IP address of the endpoint, optionally followed by a path.</summary>
    public string Address;

    /// <summary>Port of the endpoint; 0 = the scheme's default port.</summary>
    public int Port;

    private readonly CompositeKey[] entries = new CompositeKey[1];

    public ClientSession()
    {
        this.MinCount = 0;
        this.Active = false;
    }

    /// <summary>The storage classes the server supports; null = all.</summary>
    public Category[] SupportedKinds;

    public override int Kind => 1;

    /// <summary>The storage classes of a list that the server supports.</summary>
    public Category[] FilterKinds(Category[] kinds)
    {
        Category[] supported = this.SupportedKinds;
        return supported == null ? kinds : System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(kinds, kind => kind == Category.Default || System.Array.IndexOf(supported, kind) >= 0));
    }

    /// <summary>The endpoint as host[:port][/path].</summary>
    public override string Unit
    {
        get
        {
            string address = (this.Address ?? string.Empty).Trim().TrimEnd('/');
            if (this.Port <= 0)
            {
                return address;
            }
            int slash = address.IndexOf('/');
            string host = slash < 0 ? address : address.Substring(0, slash);
            string path = slash < 0 ? string.Empty : address.Substring(slash);
            return host + ":" + this.Port + path;
        }
    }

    public override string TypeName => this.Unit;

    public override string ElementName => "S3 Compatible Storage";

    public override string Suffix => "Any storage compatible with the Amazon S3 API, at its own endpoint";

    /// <summary>The one region of the storage: the region the server asked for, or us-east-1.</summary>
    public override CompositeKey[] Entries
    {
        get
        {
            string region = string.IsNullOrEmpty(this.Settings.StoredValue) ? "us-east-1" : this.Settings.StoredValue;
            CompositeKey entry = this.entries[0];
            if (entry == null || entry.Key != region)
            {
                this.entries[0] = new CompositeKey { Version = this.MaxCount, Key = region, Label = region };
            }
            return this.entries;
        }
    }

    public override bool DiffersFrom(string value) => !string.IsNullOrEmpty(value) && "us-east-1" != value;

    public override string Lookup(string value) => this.Unit;

    public override string Encode(string value) => this.Unit;

    public override string GetEndpoint(string service, string region) => this.Unit;

    protected override void WriteXml(XmlWriter writer)
    {
        WriteText(writer, "Address", this.Address);
        writer.WriteElementString("Port", this.Port.ToString());
    }

    protected override void ReadXml(XmlElement root)
    {
        this.Address = root["Address"]?.InnerText;
        int port;
        if (int.TryParse(root["Port"]?.InnerText, out port) && port >= 0 && port <= 65535)
        {
            this.Port = port;
        }
    }

    /// <summary>An account for an S3-compatible server at an endpoint given as [http[s]://]host[:port][/path].</summary>
    public static ClientSession FromEndpoint(string title, string endpoint, string accessKey, string secretKey)
    {
        ClientSession session = new ClientSession { Title = title, Label = title, Pattern = accessKey, Filter = secretKey };
        string address = endpoint.Trim();
        if (address.StartsWith("https://", System.StringComparison.OrdinalIgnoreCase))
        {
            session.Active = true;
            address = address.Substring(8);
        }
        else if (address.StartsWith("http://", System.StringComparison.OrdinalIgnoreCase))
        {
            address = address.Substring(7);
        }
        int slash = address.IndexOf('/');
        string host = slash < 0 ? address : address.Substring(0, slash);
        int colon = host.LastIndexOf(':');
        int port;
        if (colon > 0 && int.TryParse(host.Substring(colon + 1), out port))
        {
            session.Port = port;
            address = host.Substring(0, colon) + (slash < 0 ? string.Empty : address.Substring(slash));
        }
        session.Address = address;
        return session;
    }
}
