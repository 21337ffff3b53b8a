using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;

[JsonConverter(typeof(Cookie.CookieJsonConverter))]
internal class Cookie
{
    private static readonly Encoding encoding = Encoding.UTF8;
    private byte[] nameBytes;
    private byte[] pathBytes;
    private byte[] valueBytes;

    public string Name
    {
        get => nameBytes is null ? null : encoding.GetString(nameBytes);
        set => nameBytes = string.IsNullOrEmpty(value) ? null : encoding.GetBytes(value);
    }

    public string Path
    {
        get => pathBytes is null ? string.Empty : encoding.GetString(pathBytes);

        set => pathBytes = string.IsNullOrEmpty(value) ? null : encoding.GetBytes(value);
    }

    public string Value
    {
        get => valueBytes is null ? string.Empty : encoding.GetString(valueBytes);

        set => valueBytes = string.IsNullOrEmpty(value) ? null : encoding.GetBytes(value);
    }

    public string ValueHeader
    {
        get
        {
            if (!string.IsNullOrEmpty(Value))
            {
                return $"?{Value}";
            }

            return string.Empty;
        }
    }

    public long Size;
    public DateTime Expires = DateTime.MinValue;
    public Scope Attributes = new Scope();
    public Category SameSite = Category.Default;
    private class CookieJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Cookie cookie = (Cookie)value;
            writer.WriteStartObject();
            if (!string.IsNullOrEmpty(cookie.Name))
            {
                writer.WritePropertyName("Path");
                serializer.Serialize(writer, cookie.Name);
            }
            if (cookie.Size > 0)
            {
                writer.WritePropertyName("Size");
                serializer.Serialize(writer, cookie.Size);
            }
            if (Category.Default != cookie.SameSite)
            {
                writer.WritePropertyName("StorageClass");
                serializer.Serialize(writer, ChannelKindCatalog.Serializer[cookie.SameSite]);
            }
            if (!string.IsNullOrEmpty(cookie.Value))
            {
                writer.WritePropertyName("VersionId");
                serializer.Serialize(writer, cookie.Value);
            }
            writer.WriteEndObject();
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject json = JObject.Load(reader);
            Cookie cookie = new Cookie();
            if (json.TryGetValue("Path", out JToken path))
            {
                cookie.Name = (string)path;
            }
            if (json.TryGetValue("Size", out JToken size))
            {
                cookie.Size = (long)size;
            }
            if (json.TryGetValue("StorageClass", out JToken storageClass))
            {
                cookie.SameSite = ChannelKindCatalog.Current[(string)storageClass];
            }
            if (json.TryGetValue("VersionId", out JToken versionId))
            {
                cookie.Value = (string)versionId;
            }
            return cookie;
        }
        public override bool CanConvert(Type objectType)
        {
            return typeof(Cookie).IsAssignableFrom(objectType);
        }
    }
    public Cookie()
    {
    }
    public Cookie(string name)
    {
        Name = name;
    }
    public Cookie(string name, string value)
    {
        Name = name;
        Value = value;
    }
    public Cookie(FeedEntry entry)
    {
        Name = entry.Identifier;
        Expires = entry.Modified;
        Path = entry.Url;
        Size = entry.Size;
        Attributes = entry.Extra;
        SameSite = entry.Kind;
        Value = entry.Title;
    }
    public bool IsFolder => UrlHelper.HasTrailingSlash(Name);
    public string WithoutPrefix(string prefix)
    {
        if (string.IsNullOrEmpty(prefix))
        {
            return Name;
        }
        if (string.IsNullOrEmpty(Name))
        {
            return Name;
        }
        if (Name.StartsWith(prefix))
        {
            return Name.Remove(0, prefix.Length);
        }
        return Name;
    }
    public string ToXml()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("<Contents>");
        builder.AppendFormat("<Key>{0}</Key>", SecurityElement.Escape(Name));
        builder.AppendFormat("<ETag>{0}</ETag>", SecurityElement.Escape(Path));
        builder.AppendFormat("<LastModified>{0}</LastModified>", Expires.ToString());
        builder.AppendFormat("<Size>{0}</Size>", Size.ToString());
        builder.AppendFormat("<StorageClass>{0}</StorageClass>", SecurityElement.Escape(ChannelKindCatalog.Serializer[SameSite]));
        builder.AppendFormat("<Owner>{0}</Owner>", Attributes?.Describe());
        builder.Append("</Contents>");
        return builder.ToString();
    }
    public static Cookie FromXml(XmlNode node)
    {
        Cookie cookie = new Cookie(node["Key"].InnerText);
        XmlElement etag = node["ETag"];
        if (etag != null)
        {
            cookie.Path = etag.InnerText;
        }
        XmlElement lastModified = node["LastModified"];
        if (lastModified != null && !string.IsNullOrEmpty(lastModified.InnerText))
        {
            cookie.Expires = DateTime.Parse(lastModified.InnerText, System.Globalization.CultureInfo.InvariantCulture);
        }
        XmlElement size = node["Size"];
        if (size != null && !string.IsNullOrEmpty(size.InnerText))
        {
            cookie.Size = long.Parse(size.InnerText);
        }
        XmlElement storageClass = node["StorageClass"];
        if (storageClass != null)
        {
            cookie.SameSite = ChannelKindCatalog.Current[storageClass.InnerText];
        }
        XmlElement owner = node["Owner"];
        if (owner != null)
        {
            cookie.Attributes = Scope.FromXml(owner);
        }
        return cookie;
    }
    public string ToDisplayString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("<ObjectVersion>");
        builder.AppendFormat("<{0}>{1}</{0}>", "Path", SecurityElement.Escape(Name));
        builder.AppendFormat("<{0}>{1}</{0}>", "Size", Size.ToString());
        builder.AppendFormat("<{0}>{1}</{0}>", "StorageClass", SecurityElement.Escape(ChannelKindCatalog.Serializer[SameSite]));
        builder.AppendFormat("<{0}>{1}</{0}>", "VersionId", SecurityElement.Escape(Value));
        builder.Append("</ObjectVersion>");
        return builder.ToString();
    }
    public static Cookie FromString(string xml)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(xml).Root;
        Cookie cookie = new Cookie(root["Path"]?.InnerText);
        cookie.Size = long.Parse(root["Size"]?.InnerText ?? "0");
        cookie.SameSite = ChannelKindCatalog.Current[root["StorageClass"]?.InnerText];
        cookie.Value = root["VersionId"]?.InnerText;
        return cookie;
    }
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != GetType())
        {
            return false;
        }

        return IsEqualCore(obj as Cookie);
    }

    public bool IsEqualTo(Cookie other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return IsEqualCore(other);
    }

    protected virtual bool IsEqualCore(Cookie other)
    {
        if (Name == other.Name && Expires == other.Expires && Path == other.Path && Size == other.Size && Attributes == other.Attributes && SameSite == other.SameSite)
        {
            return Value == other.Value;
        }
        return false;
    }
    public override int GetHashCode()
    {
        unchecked
        {
            const int p = 16777619;
            var hash = (int)2166136261 * p;

            hash = (hash ^ (Name == null ? 0 : Name.GetHashCode())) * p;
            hash = (hash ^ Expires.GetHashCode()) * p;
            hash = (hash ^ (Path == null ? 0 : Path.GetHashCode())) * p;
            hash = (hash ^ Size.GetHashCode()) * p;
            hash = (hash ^ (Attributes == null ? 0 : Attributes.GetHashCode())) * p;
            hash = (hash ^ SameSite.GetHashCode()) * p;
            hash = hash ^ (Value == null ? 0 : Value.GetHashCode());

            return hash;
        }
    }

    public static bool operator ==(Cookie _set1, Cookie _set2)
    {
        if (!(_set1 is null))
        {
            return _set1.IsEqualTo(_set2);
        }

        return _set2 is null;
    }
    public static bool operator !=(Cookie _set1, Cookie _set2)
    {
        return !(_set1 == _set2);
    }
}
