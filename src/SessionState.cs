using System.Linq;

internal sealed class SessionState
{
	private static NameValueEntry info = new NameValueEntry();

	public static NameValueEntry Info {
		get {
			return SessionState.info;
		}
		private set {
			SessionState.info = value;
		}
	}

	private static Cookie[] items = new Cookie[0];

	public static Cookie[] Items {
		get {
			return SessionState.items;
		}
		private set {
			SessionState.items = value;
		}
	}

	public static bool Ready = false;

	public static string Path {
		get {
			return SessionState.Info.Key;
		}
		set {
			SessionState.Info = new NameValueEntry(value);
			SessionState.Items = new Cookie[0];
			SessionState.Ready = false;
		}
	}

	public static string Title {
		get {
			return SessionState.Info.Value;
		}
		set {
			SessionState.Info.Value = value;
		}
	}

	public static bool IsEmpty {
		get {
			return string.IsNullOrEmpty(SessionState.Title);
		}
	}

	public static bool HasMultiple {
		get {
			return SessionState.Items.Length > 1;
		}
	}

	public static Cookie First {
		get {
			return SessionState.Items.FirstOrDefault<Cookie>();
		}
	}

	public static bool HasFirst {
		get {
			return SessionState.First != null;
		}
	}

	public static void SetItems(Cookie[] value)
	{
		SessionState.Items = value;
	}
}
