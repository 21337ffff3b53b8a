/*
 * Declares the server's stored settings as public ConfigItem2 fields, each keyed by a resource
 * string and given a default. Passes a storage scope and a resource-string name to the
 * SettingsFile base.
 */
using System.Windows.Forms;

sealed class ServerSettings : SettingsFile
{
	/// <summary>
	/// Enabled defaults to true; every other boolean option in this class defaults to false.
	/// </summary>
	public ConfigItem2 Enabled = new ConfigItem2(ResourceStrings.GetString(119101), true);
	public ConfigItem2 Debug = new ConfigItem2(ResourceStrings.GetString(121668), false);
	public ConfigItem2 Secure = new ConfigItem2(ResourceStrings.GetString(121701), false);

	/// <summary>
	/// Level and Port are the only integer defaults, 1 and 8080; the remaining entries hold
	/// strings.
	/// </summary>
	public ConfigItem2 Level = new ConfigItem2(ResourceStrings.GetString(121477), 1);
	/// <summary>
	/// The (string)null cast gives the argument a type, so overload resolution picks a string-typed
	/// ConfigItem2 constructor for a null default.
	/// </summary>
	public ConfigItem2 Username = new ConfigItem2(ResourceStrings.GetString(121505), (string)null);

	public ConfigItem2 AllowRemote = new ConfigItem2(ResourceStrings.GetString(121578), false);
	public ConfigItem2 AutoStart = new ConfigItem2(ResourceStrings.GetString(121435), false);
	public ConfigItem2 Minimized = new ConfigItem2(ResourceStrings.GetString(121471), false);

	public ConfigItem2 CertificatePath = new ConfigItem2(ResourceStrings.GetString(121246), (string)null);
	public ConfigItem2 KeyPath = new ConfigItem2(ResourceStrings.GetString(121220), (string)null);
	public ConfigItem2 LogPath = new ConfigItem2(ResourceStrings.GetString(121272), (string)null);
	public ConfigItem2 RootDirectory = new ConfigItem2(ResourceStrings.GetString(115946), (string)null);
	public ConfigItem2 BindAddress = new ConfigItem2(ResourceStrings.GetString(115736), (string)null);
	public ConfigItem2 Domain = new ConfigItem2(ResourceStrings.GetString(115722), (string)null);
	public ConfigItem2 Port = new ConfigItem2(ResourceStrings.GetString(115773), 8080);
	public ConfigItem2 UseHttps = new ConfigItem2(ResourceStrings.GetString(115747), false);

	/// <summary>
	/// All four proxy entries start as null, as do the path, address and domain entries above.
	/// </summary>
	public ConfigItem2 ProxyHost = new ConfigItem2(ResourceStrings.GetString(115807), (string)null);
	public ConfigItem2 ProxyUser = new ConfigItem2(ResourceStrings.GetString(117586), (string)null);
	public ConfigItem2 ProxyPassword = new ConfigItem2(ResourceStrings.GetString(117628), (string)null);
	public ConfigItem2 ProxyDomain = new ConfigItem2(ResourceStrings.GetString(117610), (string)null);

    /// <summary>
    /// In C#, the field initializers above run before this base constructor call, so every field
    /// already exists when SettingsFile's constructor runs.
    /// </summary>
    public ServerSettings() : base(StorageScope.a, ResourceStrings.GetString(117437)) { }
}
