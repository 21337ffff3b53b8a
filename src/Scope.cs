/*
 * Names a scope, derives a numeric Level from that name through ScopeNames, loads the name from
 * XML, and renders itself in one of two ways depending on Level. Equality, hashing and == all read
 * the Name getter, so the fallback name stands in for an empty one on both sides.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

internal class Scope
{
    public int Level
    {
        get;
        private set;
    }

    public string Name
    {
        get
        {
            if (!string.IsNullOrEmpty(this.nameValue))
            {
                return this.nameValue;
            }
            // An unset or empty name reads as this resource string, which is also what Level and
            // equality see.
            return ResourceStrings.GetString(163745);
        }
        set
        {
            // Empty input is stored as null and non-empty names are interned; Level is then looked
            // up from the getter's result, so clearing the name derives Level from the fallback
            // string.
            this.nameValue = (string.IsNullOrEmpty(value) ? null : string.Intern(value));
            this.Level = ScopeNames.Instance[this.Name];
        }
    }

    public string Describe()
    {
        // A nonzero Level takes the level-based rendering; 0 renders by name, choosing a variant
        // by whether the name contains a fixed substring.
        if (0 != this.Level)
        {
            return this.DescribeByLevel();
        }
        return this.DescribeByName();
    }

    private string DescribeByName()
    {
        bool flag = this.Name.Contains(ResourceStrings.GetString(163619));
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(ResourceStrings.GetString(154999) + (flag ? ResourceStrings.GetString(149168) : ResourceStrings.GetString(149134)) + ResourceStrings.GetString(149162));
        stringBuilder.Append(flag ? (ResourceStrings.GetString(149014) + this.Name + ResourceStrings.GetString(149026)) : (ResourceStrings.GetString(149217) + this.Name + ResourceStrings.GetString(149228)));
        stringBuilder.Append(ResourceStrings.GetString(148882));
        return stringBuilder.ToString();
    }

    private string DescribeByLevel()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(ResourceStrings.GetString(148904));
        stringBuilder.Append(ResourceStrings.GetString(148793) + this.Name + ResourceStrings.GetString(148486));
        stringBuilder.Append(ResourceStrings.GetString(148543));
        return stringBuilder.ToString();
    }

    public static Scope FromXml(XmlNode node)
    {
        Scope scope = new Scope();
        // Three alternative child elements are checked in order, and each overwrites Name, so the
        // last one present wins; with none present, the fallback name remains.
        XmlElement xmlElement = node[ResourceStrings.GetString(148516)];
        if (xmlElement != null)
        {
            scope.Name = xmlElement.InnerText;
        }
        XmlElement xmlElement2 = node[ResourceStrings.GetString(148560)];
        if (xmlElement2 != null)
        {
            scope.Name = xmlElement2.InnerText;
        }
        XmlElement xmlElement3 = node[ResourceStrings.GetString(148572)];
        if (xmlElement3 != null)
        {
            scope.Name = xmlElement3.InnerText;
        }
        return scope;
    }

    public override bool Equals(object other)
    {
        if (null == other)
        {
            return false;
        }
        if ((object)this == other)
        {
            return true;
        }
        // Equals requires the same runtime type while == compares only names, so a GlobalScope and
        // a plain Scope with one name are == but not Equals.
        if (other.GetType() != base.GetType())
        {
            return false;
        }
        return this.HasSameName(other as Scope);
    }

    public bool IsSameScope(Scope other)
    {
        if ((object)other == null)
        {
            return false;
        }
        if ((object)this == (object)other)
        {
            return true;
        }
        return this.HasSameName(other);
    }

    private bool HasSameName(Scope other)
    {
        return this.Name == other.Name;
    }

    public override int GetHashCode()
    {
        return unchecked(-2128831035 * 16777619) ^ ((this.Name != null) ? this.Name.GetHashCode() : 0);
    }

    public static bool operator ==(Scope _set1, Scope _set2)
    {
        if ((object)_set1 != null)
        {
            return _set1.IsSameScope(_set2);
        }
        return (object)_set2 == null;
    }

    public static bool operator !=(Scope _set1, Scope _set2)
    {
        return !(_set1 == _set2);
    }

    private string nameValue;
}
