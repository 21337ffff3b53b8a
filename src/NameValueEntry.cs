/*
 * Holds a key and a value parsed from separator-delimited path text, rebuilds that text, and
 * defines value equality over the key and the value. The value is stored raw and passed through
 * UrlHelper.EnsureTrailingSlash on every read, so equality, hashing, emptiness and FullText all
 * see that processed form rather than RawValue.
 */
using System;
using System.Xml;

public class NameValueEntry
{
    public string Value 
    {
        get {return UrlHelper.EnsureTrailingSlash(RawValue);}
        set { RawValue = value; }
    }

    public bool HasNoName
    {
        get {return string.IsNullOrEmpty(Key);}
    }

    public bool IsEmpty 
    {
        get { return string.IsNullOrEmpty(Value); }
    }

    public string Key = string.Empty;
    public string RawValue = string.Empty;

    public NameValueEntry() {}

    public NameValueEntry(string key, string value)
    {
        Key = key;
        Value = value;
    }

    public NameValueEntry(string path)
    {
        Key = string.Empty;
        RawValue = string.Empty;
        // Leading separators are trimmed, then the text splits at the first remaining separator.
        // The text before it becomes Key and everything after it, further separators included,
        // becomes Value. With no separator the whole text is Key.
        if (string.IsNullOrEmpty(path)) return;
            
        string s = path.TrimStart(Constant.S3_FOLDER_SEPARATOR_C);
        int sep = s.IndexOf(Constant.S3_FOLDER_SEPARATOR_C.ToString());
        if (-1 == sep)
        {
            Key = s;
            return;
        }

        Key = s.Substring(0, sep);
        Value = s.Substring(sep + 1);
    }

    public string FullText
    {
        get {
            string p = Key;
            // An empty Value leaves Key alone, with no trailing separator added.
            if (!string.IsNullOrEmpty(Value)) {
                p += Constant.S3_FOLDER_SEPARATOR + Value;
            }
            return p;
        }
    }

    public override string ToString()
    {
        return FullText;
    }

    public string ToMarkup()
    {
        return "<path>" + System.Security.SecurityElement.Escape(FullText) + "</path>";
    }

    public static NameValueEntry FromXmlNode(XmlNode n)
    {
        return new NameValueEntry(n.InnerText);
    }
        
    public override bool Equals(System.Object obj)
    {
        if (null == obj) return false;

        if ((object)this == obj) return true;

        // An exact type match is required here, while IsEqualTo accepts any NameValueEntry,
        // including derived types.
        if (obj.GetType() != GetType()) return false;

        return InternalEquals((NameValueEntry) obj);
    }
    public bool IsEqualTo(NameValueEntry _set)
    {
        if (null == (object)_set) return false;

        if ((object)this == (object)_set) return true;

        return InternalEquals(_set);
    }

    private bool InternalEquals(NameValueEntry _set)
    {
        if (!string.Equals(Key, _set.Key)) return false;
        if (!string.Equals(Value, _set.Value)) return false;
        return true;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // An FNV-style offset and prime mix both parts. Hashing the same Key and Value that
            // InternalEquals compares keeps equal entries on equal hashes.
            int hash = (int) 2166136261;
            hash = (hash*16777619) ^ (Key == null ? 0 : Key.GetHashCode());
            hash = (hash*16777619) ^ (Value == null ? 0 : Value.GetHashCode());
            return hash;
        }
    }

    public static bool operator== (NameValueEntry _set1, NameValueEntry _set2)
    {
        // Casting to object avoids recursing into this operator; two nulls compare equal, and one
        // null compares unequal.
        if (null != (object)_set1) return _set1.IsEqualTo (_set2);
        return null == (object)_set2;
    }

    public static bool operator !=(NameValueEntry _set1, NameValueEntry _set2)
    {
        return !(_set1==_set2);
    }
}
