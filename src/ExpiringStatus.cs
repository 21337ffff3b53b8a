/*
 * Holds a numeric status and a deadline, fills them from XML child elements, and renders them
 * through UnitLookup as fragment-built text or a formatted summary; IsActive checks both against
 * the local clock.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

internal sealed class ExpiringStatus
{
	public int Status;

	public bool IsActive
	{
		get
		{
			// True only for Status 2 with a Deadline still in the future.
			return this.Deadline > DateTime.Now && 2 == this.Status;
		}
	}

	public string Describe()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(ResourceStrings.GetString(161676));
		stringBuilder.Append(ResourceStrings.GetString(161749));
		// Status 0 leaves out the name and deadline section.
		if (this.Status != 0)
		{
			stringBuilder.Append(ResourceStrings.GetString(161769) + UnitLookup.Instance[this.Status] + ResourceStrings.GetString(161554));
			stringBuilder.Append(ResourceStrings.GetString(161562));
			stringBuilder.Append(ServerClock.ToUtcText(this.Deadline));
			stringBuilder.Append(ResourceStrings.GetString(161544));
		}
		stringBuilder.Append(ResourceStrings.GetString(161573));
		return stringBuilder.ToString();
	}

	public static ExpiringStatus FromXml(string xml)
	{
		XmlElement element = XmlLoader.CreateXmlDocument(xml).Root;
		ExpiringStatus status = new ExpiringStatus();
		XmlElement statusElement = element[ResourceStrings.GetString(161417)];
		status.Status = UnitLookup.Instance[statusElement == null ? null : statusElement.InnerText];
		XmlElement deadlineElement = element[ResourceStrings.GetString(162480)];
		// A missing or unparsable deadline makes TryParse leave MinValue, which IsActive treats as
		// already passed.
		DateTime.TryParse(deadlineElement == null ? null : deadlineElement.InnerText, out status.Deadline);
		return status;
	}

	public string Summary
	{
		get
		{
			return string.Format(ResourceStrings.GetString(162464), UnitLookup.Instance[this.Status], this.Deadline);
		}
	}

	public DateTime Deadline = DateTime.MinValue;
}
