/*
 * Reads one child element's text into Level; a missing element leaves Level null.
 */
using System.Xml;

internal sealed class PolicyRule
{
    public string Level;

    public static PolicyRule FromXml(XmlNode node)
    {
        PolicyRule rule = new PolicyRule();
        rule.Level = node[ResourceStrings.GetString(161206)]
            ?.InnerText;
        return rule;
    }
}
