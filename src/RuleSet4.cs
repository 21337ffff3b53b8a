/*
 * Holds a set-level Scope and an array of Rule2 entries, loaded from XML or edited through Add,
 * Remove, RemoveScope and Clear. Every edit builds a new Rules array and relies on Rule2 value
 * equality for deduplication and removal. TryValidate, BuildMessage and BuildReport read the
 * current array and skip null rules, and where needed also rules without a scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

internal sealed class RuleSet4
{
    public void Add(Rule2 rule)
    {
        this.AddRange(new Rule2[]
        {
            rule
        });
    }

    private void AddRange(Rule2[] rules)
    {
        // Concatenates the old and new rules, drops nulls and scope-less rules, and groups by
        // Rule2 equality keeping the first; re-adding a rule with the same scope name and kind
        // leaves the original instance in place.
        this.Rules = (from rule in (Rules ?? new Rule2[0]).Concat(rules ?? new Rule2[0])
                      where null != rule && null != rule.Scope
                      group rule by rule into g
                      select g.First<Rule2>()).ToArray<Rule2>();
    }

    public void Remove(Rule2 rule)
    {
        this.RemoveRange(new Rule2[]
        {
            rule
        });
    }

    private void RemoveRange(Rule2[] rules)
    {
        // Except also yields distinct items, so a removal collapses any duplicates left from Load.
        this.Rules = (from q in (Rules ?? new Rule2[0]).Except(rules ?? new Rule2[0])
                      select q).ToArray<Rule2>();
    }

    public void RemoveScope(Scope scope)
    {
        // Matches by Scope ==, that is by Name; a null entry matches only when scope itself is
        // null.
        this.RemoveRange((from q in (this.Rules ?? new Rule2[0])
                          where (null != q ? q.Scope : null) == scope
                          select q).ToArray<Rule2>());
    }

    public void Clear()
    {
        this.Rules = new Rule2[0];
    }

    public bool TryValidate(out RequestHeader header)
    {
        header = new RequestHeader();
        Rule2[] array = (from q in (Rules ?? new Rule2[0])
                         where null != q && null != q.Scope
                         select q).ToArray<Rule2>();
        // True when some rule shares the set's scope name and has kind 4.
        bool flag = array.Where(new Func<Rule2, bool>(this.IsScopedKindFour)).Any<Rule2>();
        if (1 == array.Length && flag)
        {
            header = new RequestHeader(ResourceStrings.GetString(160643), ResourceStrings.GetString(160699));
        }
        Rule2[] array2 = array;
        Func<Rule2, bool> func = q => 2 == q.Scope.Level && q.Kind == 0;
        // Example: a kind-4 rule on the set's scope plus a kind-0 rule on a level-2 scope gives
        // exactly two rules and selects this header; the one-rule branch above cannot also have
        // matched.
        if (2 == array.Length && flag && array2.Where(func).Any<Rule2>())
        {
            header = new RequestHeader(ResourceStrings.GetString(160643), ResourceStrings.GetString(160734));
        }
        // Success depends only on whether a branch produced both a non-empty name and a non-empty
        // value.
        return !string.IsNullOrEmpty(header.Name) && !string.IsNullOrEmpty(header.Value);
    }

    public bool HasScope(Scope scope)
    {
        return this.Scope == scope;
    }

    public string BuildMessage()
    {
        string text = string.Empty;
        // Level-2 kind names come first, then level-1 ones; rules at any other level are left out.
        string text2 = this.JoinKinds(2);
        string text3 = this.JoinKinds(1);
        if (!string.IsNullOrEmpty(text2))
        {
            text += ResourceStrings.GetString(160405) + text2;
        }
        // With only level-1 rules, text is still empty here, so no separator is added before the
        // level-1 part; an empty set yields an empty string.
        if (!string.IsNullOrEmpty(text))
        {
            text += ResourceStrings.GetString(161528);
        }
        if (!string.IsNullOrEmpty(text3))
        {
            text = text + ResourceStrings.GetString(161200) + text3;
        }
        return text;
    }

    private string JoinKinds(int level)
    {
        return string.Join(ResourceStrings.GetString(161127), (from q in (Rules ?? new Rule2[0])
                                                               where null != q && null != q.Scope && q.Scope.Level == level
                                                               select q).Select(new Func<Rule2, string>(q => RuleKindNames.Instance[q.Kind])));
    }

    public string BuildReport()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(160781));
        if (null != Scope)
        {
            builder.Append(ResourceStrings.GetString(160882));
            builder.AppendFormat(ResourceStrings.GetString(160890), Scope.Name);
            builder.Append(ResourceStrings.GetString(160877));
        }
        builder.Append(ResourceStrings.GetString(162708));
        CommonExtensions.ForEach<Rule2>((from q in (Rules ?? new Rule2[0])
                                         where null != q
                                         select q), new Action<Rule2>(rule => builder.Append(rule.Describe())));
        builder.Append(ResourceStrings.GetString(162688));
        builder.Append(ResourceStrings.GetString(162747));
        return builder.ToString();
    }

    public static RuleSet4 Load(string xml)
    {
        XmlElement element = XmlLoader.CreateXmlDocument(xml).Root;
        // Assigns Rules directly, bypassing AddRange, so duplicate rules in the XML remain until
        // the next edit.
        return new RuleSet4
        {
            Scope = RuleSet4.ReadScope(element),
            Rules = RuleSet4.ReadRules(element)
        };
    }

    private static Scope ReadScope(XmlNode node)
    {
        if (node[ResourceStrings.GetString(162636)] != null)
        {
            return Scope.FromXml(node[ResourceStrings.GetString(162636)]);
        }
        return new Scope();
    }

    private static Rule2[] ReadRules(XmlNode node)
    {
        if (node[ResourceStrings.GetString(162678)] == null)
        {
            return new Rule2[0];
        }
        // Only child nodes whose name matches the rule element are parsed, and each one becomes a
        // Rule2 whose Scope is non-null.
        return (from XmlNode q in node[ResourceStrings.GetString(162678)].ChildNodes.Cast<XmlNode>()
                where ResourceStrings.GetString(162446) == q.Name
                select q).Select(new Func<XmlNode, Rule2>(Rule2.FromXml)).ToArray<Rule2>();
    }

    private bool IsScopedKindFour(Rule2 rule)
    {
        return this.HasScope(rule.Scope) && 4 == rule.Kind;
    }

    public Scope Scope = new Scope();

    public Rule2[] Rules = new Rule2[0];
}
