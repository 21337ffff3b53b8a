/*
 * Wraps a single mode number, which FromXml reads by name from an XML child element through
 * ModeNames and Describe turns back into its name inside fixed resource fragments.
 */
using System.Linq;
using System.Text;
using System.Xml;

internal sealed class ModeDocument
{
	public ModeDocument(int modeIndex)
	{
		// Overwrites the field initializer's 2, so every instance carries the caller's index.
		this.ModeIndex = modeIndex;
	}

	public string Describe()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(ResourceStrings.GetString(159951));
		stringBuilder.Append(ResourceStrings.GetString(159791));
		stringBuilder.Append(ResourceStrings.GetString(159843) + ModeNames.Instance[this.ModeIndex] + ResourceStrings.GetString(159850));
		stringBuilder.Append(ResourceStrings.GetString(161680));
		return stringBuilder.ToString();
	}

	public static ModeDocument FromXml(string xml)
	{
		XmlElement element = XmlLoader.CreateXmlDocument(xml).Root;
		XmlElement modeElement = element[ResourceStrings.GetString(161667)];
		return new ModeDocument(ModeNames.Instance[modeElement == null ? null : modeElement.InnerText]);
	}

	public int ModeIndex = 2;
}
