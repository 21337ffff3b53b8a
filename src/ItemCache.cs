/// <summary>
/// Keeps an array of TextValue items in memory and persists it as JSON in the configured settings
/// folder, with one shared lock around both load and save. The getter loads the file on first read,
/// or yields an empty array if the file is absent. The setter replaces the array, writes JSON to a
/// temp file, then copies that over the main file.
/// </summary>
internal static class ItemCache
{
	private static readonly string FileName;

	private static readonly string TempFileName;

	/// <summary>
	/// Null means not yet loaded, so the getter reads the file.
	/// </summary>
	private static TextValue[] items;

	private static readonly object SyncRoot;

	private static string FilePath => LongPathFile.Combine(AppSettings.Instance.FolderPath, FileName);

	private static string TempFilePath => LongPathFile.Combine(AppSettings.Instance.FolderPath, TempFileName);

	public static TextValue[] Items
	{
		get
		{
            object lockTaken = SyncRoot;
            bool lockTaken1 = false;

            try
			{
                System.Threading.Monitor.Enter(lockTaken, ref lockTaken1);

				if (items == null)
				{
					items = (LongPathFile.FileExists(FilePath) ? Newtonsoft.Json.JsonConvert.DeserializeObject<TextValue[]>(LongPathFile.ReadAllText(FilePath)) : new TextValue[0]);
				}
				return items;
            }

            finally
			{
                if (lockTaken1)

                    System.Threading.Monitor.Exit(lockTaken);
			}
		}
		set
		{
            object obj = SyncRoot;
            bool flag = false;
            try
            {
                System.Threading.Monitor.Enter(obj, ref flag);
                items = value;
                // The main file is overwritten by copying the finished temp file rather than being
                // written in place.
                LongPathFile.WriteAllText(TempFilePath, Newtonsoft.Json.JsonConvert.SerializeObject(items));
                LongPathFile.CopyFile(TempFilePath, FilePath, true);
            }
            finally
            {
                if (flag)
                    System.Threading.Monitor.Exit(obj);
            }
        }
	}

	static ItemCache()
	{
		FileName = ResourceStrings.GetString(116367);
		TempFileName = ResourceStrings.GetString(116410);
		items = null;
		SyncRoot = new object();
	}
}
