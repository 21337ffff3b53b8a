/*
 * Builds a profile from XML text by reading named child elements of the root. Each element is
 * optional, so a missing one leaves its field null, default or, for Properties, an empty
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

internal sealed class ProfileConfig
{
    public string Name;
    public string Url;
    public string Token;
    public PolicyRule Policy;
    public FeatureFlags Mode;
    public DateTime UpdatedAt;
    public string Title;
    public string Owner;
    public string Version;
    public Dictionary<string, string> Properties = new Dictionary<string, string>();

    public static ProfileConfig FromXml(string xml)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(xml)
            .Root;
        ProfileConfig config = new ProfileConfig();
        config.Name = root[ResourceStrings.GetString(160671)]
            ?.InnerText;
        config.Url = root[ResourceStrings.GetString(160666)]
            ?.InnerText;
        config.Token = root[ResourceStrings.GetString(160649)]
            ?.InnerText;
        config.Title = root[ResourceStrings.GetString(160675)]
            ?.InnerText;
        config.Owner = root[ResourceStrings.GetString(160685)]
            ?.InnerText;
        config.Version = root[ResourceStrings.GetString(160706)]
            ?.InnerText;
        // Policy and Mode are parsed only when their element exists; otherwise they keep their
        // initial value.
        if (root[ResourceStrings.GetString(160754)] != null)
        {
            config.Policy = PolicyRule.FromXml(root[ResourceStrings.GetString(160754)]);
        }

        if (root[ResourceStrings.GetString(160737)] != null)
        {
            config.Mode = FeatureFlags.FromXml(root[ResourceStrings.GetString(160737)]);
        }

        if (root[ResourceStrings.GetString(160514)] != null)
        {
            // DateTime.Parse uses the current culture and throws on text it cannot read, which
            // aborts the whole load.
            config.UpdatedAt = DateTime.Parse(root[ResourceStrings.GetString(160514)]
                    .InnerText);
        }

        if (root[ResourceStrings.GetString(160599)] != null)
        {
            // Each child node of this element becomes one pair from its two named children. A
            // child lacking either one throws, and a repeated key makes ToDictionary throw.
            config.Properties = Enumerable.Cast<XmlNode>(root[ResourceStrings.GetString(160599)])
                    .ToDictionary(node => node[ResourceStrings.GetString(161385)]
                                .InnerText,
                        node => node[ResourceStrings.GetString(161164)]
                            .InnerText);
        }

        return config;
    }
}
