using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

public class RuleSet2
{
    public string Title;
    public ItemSet Items = new ItemSet();

    private bool isMultibucketArray => Items.Items.Length > 1 || (Items.Items.Any() && !string.IsNullOrEmpty(Title));

    public static RuleSet2 Parse(XmlNode node)
    {
        string s3Bucket = string.Empty;
        List<ProfileRecord2> s3Path = new List<ProfileRecord2>();

        foreach (XmlNode i in node.ChildNodes)
        {
            if ("And" == i.Name)
            {
                return Parse(i);
            }

            if ("Prefix" == i.Name)
            {
                s3Bucket = i.InnerText;
            }
            else if ("Tag" == i.Name)
            {
                s3Path.Add(ProfileRecord2.FromNode(i));
            }
        }

        return new RuleSet2 { Title = s3Bucket, Items = new ItemSet(s3Path.ToArray()) };
    }

    public string ToDisplayString()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("<Filter>");
        sb.AppendFormat("{0}", isMultibucketArray ? "<And>" : null);

        if (!string.IsNullOrEmpty(Title) || !Items.Items.Any())
        {
            sb.AppendFormat("<Prefix>{0}</Prefix>", System.Security.SecurityElement.Escape(Title));
        }

        sb.Append(string.Join(null, Items.Items.Select(i => ((NameValuePair)i).ToXml()).ToArray()));
        sb.AppendFormat("{0}", isMultibucketArray ? "</And>" : null);
        sb.Append("</Filter>");

        return sb.ToString();
    }

    public string Describe()
    {
        return $"Bucket={GetTitleOrDefault()}\nSubPath={JoinItems()}";
    }

    public string GetTitleOrDefault()
    {
        return !string.IsNullOrEmpty(Title) || Items.Items.Count() >= 1 ? Title : "(Multiple...)";
    }

    public string JoinItems()
    {
        return !string.IsNullOrEmpty(Title) || Items.Items.Count() >= 1 ? string.Join("\n", Items.Items.Select(i => $"{i.Name}={((NameValuePair)i).Value}").ToArray()) : "n/a";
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

        return IsEqual(obj as RuleSet2);
    }

    public bool IsEqualTo(RuleSet2 other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return IsEqual(other);
    }

    protected virtual bool IsEqual(RuleSet2 other)
    {
        return Title == other.Title && Items == other.Items;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            const int p = 16777619;
            var hash = (int)2166136261 * p;

            hash = (hash ^ (Title == null ? 0 : Title.GetHashCode())) * p;
            hash = hash ^ (Items == null ? 0 : Items.GetHashCode());

            return hash;
        }
    }

    public static bool operator ==(RuleSet2 _set1, RuleSet2 _set2)
    {
        if (!(_set1 is null))
        {
            return _set1.IsEqualTo(_set2);
        }

        return _set2 is null;
    }

    public static bool operator !=(RuleSet2 _set1, RuleSet2 _set2)
    {
        return !(_set1 == _set2);
    }
}
