using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;
using System.Xml;

/// <summary>
/// The release info.
/// </summary>
public class ReleaseInfo
{
	private string title = string.Empty;
	private string summary = string.Empty;
	private string source = string.Empty;
	private DateTime timestamp = DateTime.MinValue;

	public string Title
	{
		get
		{
			return this.title;
		}
		private set
		{
			this.title = value;
		}
	}

	public string Summary
	{
		get
		{
			return this.summary;
		}
		private set
		{
			this.summary = value;
		}
	}

	public string Source
	{
		get
		{
			return this.source;
		}
		private set
		{
			this.source = value;
		}
	}

	public DateTime Timestamp
	{
		get
		{
			return this.timestamp;
		}
		private set
		{
			this.timestamp = value;
		}
	}

	/// <summary>
	/// The from node.
	/// </summary>
	/// <param name="node">
	/// The node.
	/// </param>
	/// <returns>
	/// The ReleaseInfo.
	/// </returns>
	private static ReleaseInfo FromNode(XmlNode node)
	{
		return new ReleaseInfo
		{
			Title = node[ResourceStrings.GetString(183483)][ResourceStrings.GetString(183464)].InnerText,
			Summary = node[ResourceStrings.GetString(183483)][ResourceStrings.GetString(183516)].InnerText,
			Source = node[ResourceStrings.GetString(183483)][ResourceStrings.GetString(183314)].InnerText,
			Timestamp = DateTime.Parse(node[ResourceStrings.GetString(183483)][ResourceStrings.GetString(183412)].InnerText, CultureInfo.InvariantCulture)
		};
	}

	/// <summary>
	/// The from rss feed.
	/// </summary>
	/// <param name="feed">
	/// The feed.
	/// </param>
	/// <returns>
	/// The ReleaseInfo.
	/// </returns>
	public static ReleaseInfo FromRssFeed(string feed)
	{
		return ReleaseInfo.FromNode(XmlLoader.CreateXmlDocument(feed).Root[ResourceStrings.GetString(183417)]);
	}

	/// <summary>
	/// The from atom feed.
	/// </summary>
	/// <param name="feed">
	/// The feed.
	/// </param>
	/// <returns>
	/// The ReleaseInfo.
	/// </returns>
	public static ReleaseInfo FromAtomFeed(string feed)
	{
		return ReleaseInfo.FromNode(XmlLoader.CreateXmlDocument(feed).Root[ResourceStrings.GetString(183400)]);
	}

	/// <summary>
	/// Reads the json document.
	/// </summary>
	/// <param name="json">The json document.</param>
	/// <returns>
	/// The ReleaseInfo.
	/// </returns>
	/// <exception cref="T:System.Collections.Generic.KeyNotFoundException">
	/// The property doesn't exist.
	/// </exception>
	public static ReleaseInfo FromJson(string json)
	{
		Dictionary<string, object> values = new JavaScriptSerializer().DeserializeObject(json) as Dictionary<string, object>;
		return new ReleaseInfo
		{
			Title = values[ResourceStrings.GetString(177039)].ToString(),
			Summary = values[ResourceStrings.GetString(176799)].ToString(),
			Source = values[ResourceStrings.GetString(176825)].ToString(),
			Timestamp = DateTime.Parse(values[ResourceStrings.GetString(176803)].ToString(), CultureInfo.InvariantCulture)
		};
	}
}
