// A name/value pair that writes itself as <Root><Key>name</Key><Value>value</Value></Root>; base of headers and metadata records.
using System.Text;

public abstract class NameValuePair
{
    public string Name { get; set; }

    public string Value { get; set; }

    /// <summary>The pair as "name=value" for lists.</summary>
    public string KeyValueText => this.Name + "=" + this.Value;

    protected abstract string SerializationRootNode { get; }

    protected abstract string SerializationKeyNode { get; }

    protected abstract string SerializationValueNode { get; }

    public string ToXml()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append('<').Append(this.SerializationRootNode).Append('>');
        sb.Append('<').Append(this.SerializationKeyNode).Append('>');
        sb.Append(System.Security.SecurityElement.Escape(this.Name ?? string.Empty));
        sb.Append("</").Append(this.SerializationKeyNode).Append('>');
        sb.Append('<').Append(this.SerializationValueNode).Append('>');
        sb.Append(System.Security.SecurityElement.Escape(this.Value ?? string.Empty));
        sb.Append("</").Append(this.SerializationValueNode).Append('>');
        sb.Append("</").Append(this.SerializationRootNode).Append('>');
        return sb.ToString();
    }

    public override string ToString()
    {
        return this.Name + ": " + this.Value;
    }
}
