/*
 * Pairs a Scope with a numeric kind, loads the pair from an XML node's children, and renders it
 * using the scope's own description. Equality and hashing are by value, scope name plus kind,
 * which lets RuleSet4 deduplicate and remove rules with LINQ grouping and Except.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

internal sealed class Rule2
{
    public Rule2()
    {
    }

    public Rule2(Scope scope, int kind)
    {
        this.Scope = scope;
        this.Kind = kind;
    }

    public string Describe()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(162559));
        if (null != this.Scope)
        {
            builder.Append(this.Scope.Describe());
        }
        // Kind is rendered by name through RuleKindNames; the default of 5 lies outside that
        // table's keys of 0 to 4.
        builder.AppendFormat(ResourceStrings.GetString(162332), RuleKindNames.Instance[this.Kind]);
        builder.Append(ResourceStrings.GetString(162398));
        return builder.ToString();
    }

    public static Rule2 FromXml(XmlNode node)
    {
        Rule2 rule = new Rule2();
        IEnumerator enumerator = node.ChildNodes.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                XmlNode xmlNode = (XmlNode)enumerator.Current;
                // Both checks run on every child, so a later matching child overwrites an earlier
                // one, and unmatched children leave the defaults in place.
                if (ResourceStrings.GetString(162373) == xmlNode.LocalName)
                {
                    rule.Scope = Scope.FromXml(xmlNode);
                }
                if (ResourceStrings.GetString(162264) == xmlNode.LocalName)
                {
                    rule.Kind = RuleKindNames.Instance[xmlNode.InnerText];
                }
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        return rule;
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
        if (other.GetType() != base.GetType())
        {
            return false;
        }
        return this.HasSameValues(other as Rule2);
    }

    public bool IsSameAs(Rule2 other)
    {
        if ((object)other == null)
        {
            return false;
        }
        if ((object)this == (object)other)
        {
            return true;
        }
        return this.HasSameValues(other);
    }

    private bool HasSameValues(Rule2 other)
    {
        // Scope is compared with Scope's == operator, which matches on Name only, so scopes of
        // different Scope subclasses that share a name count as equal here.
        return this.Scope == other.Scope && this.Kind == other.Kind;
    }

    public override int GetHashCode()
    {
        // Mixes Kind and then the scope's hash with fixed multiply-xor constants; both inputs are
        // the fields that equality compares, so equal rules hash alike.
        return (unchecked(-2128831035 * 16777619) ^ this.Kind.GetHashCode()) * 16777619 ^ (((object)this.Scope != null) ? this.Scope.GetHashCode() : 0);
    }

    public static bool operator ==(Rule2 _set1, Rule2 _set2)
    {
        if ((object)_set1 != null)
        {
            return _set1.IsSameAs(_set2);
        }
        return (object)_set2 == null;
    }

    public static bool operator !=(Rule2 _set1, Rule2 _set2)
    {
        return !(_set1 == _set2);
    }

    public Scope Scope = new Scope();

    public int Kind = 5;
}
