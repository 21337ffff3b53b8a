/*
 * Converts a condition to XML text and back. Serialize writes a fixed wrapper, a flag that is true
 * only for kind index 1, a kind element, and for text conditions the escaped text. Deserialize
 * reads the negation flag and the kind and returns an EmptyCondition or a TextCondition. It falls
 * back to a NullValue when an element is missing or the kind is not recognised.
 */
using System.Security;
using System.Text;
using System.Xml;

internal sealed class ValueSerializer
{
    public static string Serialize(ConditionBase condition)
    {
        // Only kind index 1 is cast to TextCondition; every other kind is written without a value
        // element.
        bool isText = 1 == condition.KindIndex;
        var builder = new StringBuilder();
        builder.Append(ResourceStrings.GetString(195492));
        builder.Append(ResourceStrings.GetString(195204));
        // ToLower writes the flag as lowercase true or false, which bool.Parse reads back.
        builder.Append(string.Concat(ResourceStrings.GetString(195213), isText.ToString().ToLower(), ResourceStrings.GetString(188641)));
        builder.Append(ResourceStrings.GetString(195481));
        builder.Append(string.Concat(ResourceStrings.GetString(189616), isText ? ResourceStrings.GetString(189647) : ResourceStrings.GetString(189638), ResourceStrings.GetString(189687)));
        if (isText)
        {
            // SecurityElement.Escape replaces XML special characters so that the text cannot break
            // the surrounding markup.
            builder.Append(string.Concat(ResourceStrings.GetString(189671), SecurityElement.Escape((condition as TextCondition).Text), ResourceStrings.GetString(189462)));
        }
        builder.Append(ResourceStrings.GetString(189444));
        builder.Append(ResourceStrings.GetString(189539));
        builder.Append(ResourceStrings.GetString(189528));
        return builder.ToString();
    }

    public static ConditionBase Deserialize(string text)
    {
        XmlElement root = XmlLoader.CreateXmlDocument(text).Root[ResourceStrings.GetString(189547)];
        if (root != null)
        {
            bool negated = false;
            if (root[ResourceStrings.GetString(191380)] != null)
            {
                // The flag is read before the body, and only the text branch uses it.
                negated = bool.Parse(root[ResourceStrings.GetString(191380)].InnerText);
            }
            XmlElement body = root[ResourceStrings.GetString(191363)];
            if (body != null)
            {
                XmlElement kind = body[ResourceStrings.GetString(191392)];
                if (kind != null)
                {
                    if (ResourceStrings.GetString(191443) == kind.InnerText)
                    {
                        return new EmptyCondition();
                    }
                    if (ResourceStrings.GetString(191452) == kind.InnerText)
                    {
                        XmlElement value = body[ResourceStrings.GetString(191428)];
                        if (value != null)
                        {
                            // Mode becomes 1 when the text contains the marker substring and 0
                            // otherwise; Text keeps the full value unchanged.
                            return new TextCondition
                            {
                                Negated = negated,
                                Mode = value.InnerText.Contains(ResourceStrings.GetString(191481)) ? 1 : 0,
                                Text = value.InnerText
                            };
                        }
                    }
                }
            }
        }
        // Reached when the root, body, kind or value element is absent, or when the kind matches
        // neither known name.
        return new NullValue();
    }
}
