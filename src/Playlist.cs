/*
 * Holds a playlist record made of an origin string, a location and a list of tags, and turns it
 * into XML text and back, building the markup from resource strings. ToXml writes the escaped
 * location once and then one block per tag, each repeating the escaped origin. Parse reads the
 * location, then collects one tag per matching child node and takes the origin from a nested
 * element, so the last such node sets the origin. Equality, hashing and the == operator all
 * compare origin, location and tags, with tags compared regardless of order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

internal sealed class Playlist
{
    public string Name
    {
        get
        {
            // The result is the text after the last colon of Origin. For "a:b:c", LastIndexOf
            // gives 3 and "c" is returned. A colon at index 0, or no colon at all (index -1),
            // fails l > 0, so the whole Origin is returned, including a null or empty one.
            if (!string.IsNullOrEmpty(this.Origin))
            {
                int l = this.Origin.LastIndexOf(':');

                if (l > 0)
                    return this.Origin.Substring(l + 1);
            }

            return this.Origin;
        }

        set
        {
            // The value is not stored as given: it passes through WrapTag of the current
            // EntryStore item, or of a new StandardRateSchedule when there is none, and the result
            // becomes Origin.
            ConfigItem3 current = EntryStore.Current;
            if (current == null)
            {
                current = new StandardRateSchedule();
            }

            this.Origin = current.WrapTag(value);
        }
    }
    public string Origin;

    public string Folder
    {
        get
        {
            if (!string.IsNullOrEmpty(this.Location))
            {
                // Works like Name but splits on '/'. "music/rock" gives "rock", while "/rock"
                // keeps the whole string because index 0 fails l > 0.
                int l = this.Location.LastIndexOf('/');

                if (l > 0)
                    return this.Location.Substring(l + 1);
            }

            return this.Location;
        }
    }
    public string Location;

    /// <summary>
    /// Starts as an empty array so HasTags and ToXml work on an instance built with the
    /// parameterless constructor.
    /// </summary>
    public string[] Tags = new string[0];

    public bool HasTags
    {
        get
        {
            return this.Tags.Any();
        }
    }

    public bool HasBlankTag
    {
        get
        {
            // Only the first tag is checked, so a blank tag later in the array does not count.
            return this.Tags.Any() && string.IsNullOrEmpty(this.Tags.First());
        }
    }

    public Playlist(string name, string location, string[] tags)
    {
        // Assigning Name goes through its setter, so Origin holds the wrapped value rather than
        // the raw name.
        this.Name = name;
        this.Location = location;
        this.Tags = tags;
    }

    public Playlist()
    {
    }

    public string ToXml()
    {
        var u = new System.Text.StringBuilder();
        u.Append(ResourceStrings.GetString(154155));
        u.Append(ResourceStrings.GetString(154350) + System.Security.SecurityElement.Escape(this.Location) + ResourceStrings.GetString(154147));

        // Each tag gets its own block carrying the escaped Origin. With no tags, the output holds
        // only the opening part, the location and the closing part.
        string[] tags = this.Tags;
        for (var o = 0; o < tags.Length; o++)
        {
            var tag = tags[o];
            u.Append(ResourceStrings.GetString(143625));
            u.Append(ResourceStrings.GetString(154176));
            u.Append(ResourceStrings.GetString(143827) + System.Security.SecurityElement.Escape(tag) + ResourceStrings.GetString(143619));
            u.Append(ResourceStrings.GetString(147984) + System.Security.SecurityElement.Escape(this.Origin) + ResourceStrings.GetString(143803));
            u.Append(ResourceStrings.GetString(154215));
        }

        u.Append(ResourceStrings.GetString(143666));

        return u.ToString();
    }

    public static Playlist Parse(string xml)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(xml).Root;
        Playlist result = new Playlist();
        // Location stays null when the element is absent.
        if (root[ResourceStrings.GetString(143725)] != null)
        {
            result.Location = root[ResourceStrings.GetString(143725)].InnerText;
        }

        List<string> tags = new List<string>();

        foreach (XmlNode node in root.ChildNodes)
        {
            // Only children with the matching name count. Such a node without the tag element adds
            // nothing to Tags but can still set Origin.
            if (ResourceStrings.GetString(143472) == node.Name)
            {
                if (node[ResourceStrings.GetString(143461)] != null)
                {
                    tags.Add(node[ResourceStrings.GetString(143461)].InnerText);
                }

                if (node[ResourceStrings.GetString(145304)] != null)
                {
                    if (node[ResourceStrings.GetString(145304)][ResourceStrings.GetString(141219)] != null)
                    {
                        result.Origin = node[ResourceStrings.GetString(145304)][ResourceStrings.GetString(141219)].InnerText;
                    }
                }
            }
        }

        result.Tags = tags.ToArray();

        return result;
    }

    public override string ToString()
    {
        return string.Format(ResourceStrings.GetString(141063), this.Origin, this.Location, this.Tags.Length);
    }

    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }

        if (object.ReferenceEquals(this, other))
        {
            return true;
        }

        // Requires the exact same runtime type, not just any Playlist-compatible object.
        if (other.GetType() != this.GetType())
        {
            return false;
        }

        return this.HasSameContent((Playlist)other);
    }

    public bool IsEquivalentTo(Playlist other)
    {
        if ((object)other == null)
        {
            return false;
        }

        // References same object
        if (object.ReferenceEquals(this, other))
        {
            return true;
        }

        return this.HasSameContent(other);
    }

    private bool HasSameContent(Playlist other)
    {
        // Both tag arrays are sorted before comparing, so ["b","a"] equals ["a","b"]. Duplicates
        // still matter: ["a","a"] does not equal ["a"].
        return (string.Equals(this.Origin, other.Origin) && string.Equals(this.Location, other.Location) && this.Tags.OrderBy(b => b).SequenceEqual(other.Tags.OrderBy(b => b)));
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes fields by xor and multiply, and unchecked lets the products wrap on overflow.
            // Tag hashes are summed, so their order has no effect, which matches the
            // order-insensitive comparison in HasSameContent. Null or empty Tags contribute 0.
            int hash = (int)2166136261 * 16777619;
            hash = (hash ^ (this.Origin == null ? 0 : this.Origin.GetHashCode())) * 16777619;
            hash = (hash ^ (this.Location == null ? 0 : this.Location.GetHashCode())) * 16777619;
            return hash ^ (!CommonExtensions.IsNullOrEmpty(this.Tags) ? this.Tags.OrderBy(b => b).Select(b => b.GetHashCode()).Aggregate(0, (s, h) => unchecked(s + h)) : 0);
        }
    }

    public static bool operator ==(Playlist _set1, Playlist _set2)
    {
        // Two nulls are equal, and a null left side against a non-null right side is not.
        // Otherwise IsEquivalentTo decides, and it returns false for a null right side.
        if ((object)_set1 == null)
        {
            return (object)_set2 == null;
        }

        return _set1.IsEquivalentTo(_set2);
    }

    public static bool operator !=(Playlist _set1, Playlist _set2)
    {
        return !(_set1 == _set2);
    }
}
