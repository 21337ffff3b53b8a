/*
 * Prepares a local source file for a throttled transfer and builds the form values sent with it.
 * Reset looks up a ResponseState for Identifier and Host, checksums the file named by Secret, then
 * routes by the response code. Code 0 goes to Fetch, which packs the source through a
 * DocumentWriter, and code 1 goes to CacheContent, which copies the bytes raw. Both write into a
 * fresh cache path and record the outcome in an ItemState held in Request. WriteHeader,
 * RemoveHeader and AddChecksum turn that state and stored rules into form values. Reset2 and
 * UpdatePath point Secret back at SourcePath so preparation can run again.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

internal abstract partial class RemoteDocumentBase : ThrottledTransfer
{
	/// <summary>
	/// Picks a label from the phase flags: CanRead without CanWrite gives 150611, CanWrite without
	/// CanRead gives 150598, and both give 150602. With neither, IsChecking gives 150638; otherwise
	/// the result is null. Each non-null label has SourcePath appended.
	/// </summary>
	protected override string BuildName()
	{
		long num;
		if (this.CanRead)
		{
			num = 0L;
		}
		else
		{
			num = 1L;
		}
		if (num == 0L)
		{
			bool flag;
			if (this.CanWrite)
			{
				flag = false;
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				return ResourceStrings.GetString(150611) + this.SourcePath;
			}
		}
		bool flag2;
		if (this.CanRead)
		{
			flag2 = false;
		}
		else
		{
			flag2 = true;
		}
		if (flag2)
		{
			bool flag3;
			if (this.CanWrite)
			{
				flag3 = false;
			}
			else
			{
				flag3 = true;
			}
			if (!flag3)
			{
				return ResourceStrings.GetString(150598) + this.SourcePath;
			}
		}
		bool flag4;
		if (this.CanRead)
		{
			flag4 = false;
		}
		else
		{
			flag4 = true;
		}
		if (!flag4)
		{
			bool flag5;
			if (this.CanWrite)
			{
				flag5 = false;
			}
			else
			{
				flag5 = true;
			}
			if (!flag5)
			{
				return ResourceStrings.GetString(150602) + this.SourcePath;
			}
		}
		bool flag6;
		if (this.IsChecking)
		{
			flag6 = false;
		}
		else
		{
			flag6 = true;
		}
		if (!flag6)
		{
			return ResourceStrings.GetString(150638) + this.SourcePath;
		}
		return null;
	}

	public override bool IsBusy
	{
		get
		{
			return base.IsBusy || this.Session.p;
		}
	}

	/// <summary>
	/// Wraps the action so the base scheduler runs a delegate that passes this object and the
	/// action to Session.d instead of running the action directly.
	/// </summary>
	public override void ScheduleAction(Action a)
	{
		base.ScheduleAction(delegate()
		{
			this.Session.d(this, a);
		});
	}

	public ResponseState LoadInfo
	{
		get
		{
			return this.loadInfo;
		}
		set
		{
			this.loadInfo = value;
		}
	}

	/// <summary>
	/// Hashes the source path and adds a new Guid, so two calls for the same file give different
	/// cache paths under StoragePath. Any failure is rethrown as a plain Exception whose message
	/// embeds the original exception text.
	/// </summary>
	private static string BuildCachePath(string a)
	{
		try
		{
			string hex = Digest.FromText(99, a).Hex;
			return Path.Combine(AppSettings.Instance.StoragePath, string.Format(ResourceStrings.GetString(144307), hex, Guid.NewGuid()));
		}
		catch (Exception ex)
		{
			throw new Exception(string.Format(ResourceStrings.GetString(144148), ex));
		}
	}

	/// <summary>
	/// Does nothing once IsReady2 is set, so Reset2 must clear it before the file is prepared
	/// again.
	/// </summary>
	protected void Reset()
	{
		bool flag;
		if (this.IsReady2)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		if (!flag)
		{
			return;
		}
		// Goes on only when the looked-up state has IsError or HasMessage set; with neither flag
		// it returns and leaves Result unchanged.
		this.LoadInfo = ResponseState.Find(this.Identifier, this.Host);
		bool flag2;
		if (this.LoadInfo.IsError)
		{
			flag2 = false;
		}
		else
		{
			flag2 = true;
		}
		bool flag3;
		if (this.LoadInfo.HasMessage)
		{
			flag3 = false;
		}
		else
		{
			flag3 = true;
		}
		if (flag2 && flag3)
		{
			return;
		}
		this.IsLoading = true;
		this.LogDisplay();
		try
		{
			// The checksum covers the file currently named by Secret, which UpdatePath sets to
			// SourcePath. It uses totalBytes, and a result that fails IsValidLength is treated as
			// an error.
			using (FileStream fileStream = LongPathFile.OpenRead(this.Secret, FileShare.ReadWrite))
			{
				this.Result = this.ComputeChecksum(AppSettings.Instance.Priority, fileStream, this.totalBytes);
			}
			bool validLength = this.Result.IsValidLength;
			if (!validLength)
			{
				throw new Exception(ResourceStrings.GetString(144816));
			}
		}
		catch (Exception ex)
		{
			this.statusText = ResourceStrings.GetString(144851);
			this.errorDetail = string.Format(ResourceStrings.GetString(144836), ex);
			base.LogError(this.errorDetail);
			throw;
		}
		finally
		{
			this.IsLoading = false;
		}
		// A terminal transfer stops here after the checksum, before any copy starts.
		if (this.IsTerminal)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		if (!flag)
		{
			return;
		}
		base.Reset();
		// Progress restarts at 1 rather than 0 before the copy begins.
		this.transferredBytes = 1L;
		bool resume = AppSettings.Instance.ResumeTransfers.Enabled;
		// With resume disabled, the static syncRoot lock lets only one instance run Fetch or
		// CacheContent at a time.
		if (resume)
		{
			this.ProcessByCode(this.LoadInfo.Code);
			return;
		}
		object obj = RemoteDocumentBase.syncRoot;
		lock (obj)
		{
			this.ProcessByCode(this.LoadInfo.Code);
		}
	}

	/// <summary>
	/// Code 0 selects Fetch and code 1 selects CacheContent. Any other code throws, so an unknown
	/// state never leaves a half-built Request.
	/// </summary>
	private void ProcessByCode(int a)
	{
		bool flag;
		if (a != 0)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		if (!flag)
		{
			if (a == 1)
			{
				this.CacheContent();
				return;
			}
		}
		else
		{
			this.Fetch();
			return;
		}
		throw new Exception(ResourceStrings.GetString(144552));
	}

	/// <summary>
	/// Version 0 marks output packed by DocumentWriter. CanRead and CanWrite copy the response
	/// flags only while the write runs, so BuildName shows this phase; the finally block clears
	/// them even on failure.
	/// </summary>
	public void Fetch()
	{
		ItemState state = new ItemState
		{
			Details = this.Result,
			Version = 0
		};
		this.CanRead = this.LoadInfo.IsError;
		this.CanWrite = this.LoadInfo.HasMessage;
		this.LogDisplay();
		try
		{
			base.Reset();
			this.PollTimer.Enabled = true;
			this.Secret = RemoteDocumentBase.BuildCachePath(this.SourcePath);
			using (DocumentWriter writer = new DocumentWriter())
			{
				writer.rl_ = this.LoadInfo.Level;
				writer.rm_ = CompressionSize.Small;
				// Unlicensed builds set rn_ to the default message text.
				bool flag = AppState.IsLicensed;
				if (!flag)
				{
					writer.rn_ = Messages.DefaultText;
				}
				writer.sa_ = new UTF8Encoding();
				writer.sb_ = CompressionLevel.Best;
				writer.rv_ = CompressionStrategy.Filtered;
				bool flag2 = this.LoadInfo.HasMessage;
				if (flag2)
				{
					writer.sh_ = aji.d;
					writer.se_ = this.LoadInfo.Message;
				}
				// PrimaryFlag and SecondaryFlag are read back from the writer after it is
				// configured, so they must come after the rl_ and sh_ assignments.
				state.PrimaryFlag = ((int)writer.rl_ > 0);
				writer.a += this.OnProgress;
				state.SecondaryFlag = ((int)writer.sh_ != 0);
				using (FileStream fileStream = LongPathFile.OpenRead(this.SourcePath, FileShare.ReadWrite))
				{
					state.Ticks = fileStream.Length;
					writer.t(LongPathFile.GetFileName(this.SourcePath), fileStream);
					using (FileStream fileStream2 = LongPathFile.OpenReadWrite(this.Secret, FileMode.OpenOrCreate))
					{
						writer.cr(fileStream2);
					}
				}
			}
			// Returning here still runs the finally block, but Request and IsReady2 stay unset, so
			// a stopped transfer is never marked ready.
			if (this.IsTerminal)
			{
				return;
			}
		}
		catch (Exception ex2)
		{
			this.statusText = ResourceStrings.GetString(144419);
			this.errorDetail = string.Format(ResourceStrings.GetString(144477), ex2);
			base.LogError(this.errorDetail);
			throw;
		}
		finally
		{
			base.Reset();
			this.PollTimer.Enabled = false;
			this.CanRead = false;
			this.CanWrite = false;
		}
		this.transferredBytes = 1L;
		try
		{
			// IsChecking makes BuildName report the verify phase while DocumentWriter.am checks
			// the written cache file. Request and IsReady2 are set only if that check passes.
			this.IsChecking = true;
			if (!DocumentWriter.am(this.Secret))
			{
				throw new Exception(ResourceStrings.GetString(144506));
			}
			this.Request = state;
			this.IsReady2 = true;
		}
		catch (Exception ex)
		{
			this.statusText = ResourceStrings.GetString(144419);
			this.errorDetail = string.Format(ResourceStrings.GetString(144488), ex);
			base.LogError(this.errorDetail);
			throw;
		}
		finally
		{
			this.IsChecking = false;
		}
	}

	/// <summary>
	/// Version 1 marks a raw copy. PrimaryFlag starts true and SecondaryFlag is never set here,
	/// matching what EnsureValid requires for version 1.
	/// </summary>
	public void CacheContent()
	{
		ItemState state = new ItemState
		{
			PrimaryFlag = true,
			Details = this.Result,
			Version = 1
		};
		this.CanRead = this.LoadInfo.IsError;
		this.CanWrite = this.LoadInfo.HasMessage;
		this.LogDisplay();
		try
		{
			base.Reset();
			this.PollTimer.Enabled = true;
			this.Secret = RemoteDocumentBase.BuildCachePath(this.SourcePath);
			using (FileStream fileStream = LongPathFile.OpenRead(this.SourcePath, FileShare.ReadWrite))
			{
				state.Ticks = fileStream.Length;
				using (StreamWrapper wrapper = new StreamWrapper(LongPathFile.OpenReadWrite(this.Secret, FileMode.OpenOrCreate), aiw.a))
				{
					bool flag = AppState.IsLicensed;
					if (!flag)
					{
						wrapper.k = Messages.DefaultText;
					}
					byte[] buffer = new byte[8192];
					// Copies in 8192-byte chunks until Read returns 0 at end of file or IsTerminal
					// turns true. For example, a 20000-byte file takes reads of 8192, 8192 and
					// 3616 bytes, so transferredBytes grows by 20000.
					while (!this.IsTerminal)
					{
						int num = fileStream.Read(buffer, 0, buffer.Length);
						bool flag2 = num < 1;
						bool flag3 = flag2;
						if (flag3)
						{
							break;
						}
						wrapper.Write(buffer, 0, num);
						this.transferredBytes += (long)num;
					}
				}
			}
			if (this.IsTerminal)
			{
				return;
			}
		}
		catch (Exception ex)
		{
			this.statusText = ResourceStrings.GetString(146425);
			this.errorDetail = string.Format(ResourceStrings.GetString(145975), ex);
			base.LogError(this.errorDetail);
			throw;
		}
		finally
		{
			base.Reset();
			this.PollTimer.Enabled = false;
			this.CanRead = false;
			this.CanWrite = false;
		}
		this.transferredBytes = 1L;
		this.Request = state;
		this.IsReady2 = true;
	}

	/// <summary>
	/// Throws InvalidOperationException on null. Otherwise it requires AnyFlag, a non-negative
	/// Ticks, a non-null Details with a valid length, and either Version 0 or Version 1 with
	/// PrimaryFlag set and SecondaryFlag clear. For example, Version 1 with SecondaryFlag true
	/// fails, and so does Version 2.
	/// </summary>
	public static void EnsureValid(ItemState a)
	{
		bool flag;
		if (a != null)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		if (flag)
		{
			throw new InvalidOperationException(ResourceStrings.GetString(145831));
		}
		bool anyFlag = a.AnyFlag;
		if (anyFlag && a.Ticks >= 0L)
		{
			bool flag2;
			if (a.Details != null)
			{
				flag2 = false;
			}
			else
			{
				flag2 = true;
			}
			if (!flag2)
			{
				bool validLength = a.Details.IsValidLength;
				if (validLength)
				{
					int version = a.Version;
					if (version == 0)
					{
						return;
					}
					if (version == 1 && a.PrimaryFlag && !a.SecondaryFlag)
					{
						return;
					}
				}
			}
		}
		throw new InvalidOperationException(ResourceStrings.GetString(145752));
	}

	/// <summary>
	/// The EnsureValid failure comes before the try block, so it escapes unwrapped. Failures while
	/// adding values are rewrapped with the original text in the message.
	/// </summary>
	public void WriteHeader()
	{
		RemoteDocumentBase.EnsureValid(this.Request);
		try
		{
			this.AddFormValue(ResourceStrings.GetString(141463), this.Request.ToSerialString());
			long version = (long)this.Request.Version;
			bool flag = 1L == version;
			if (flag)
			{
				this.AddFormValue(ResourceStrings.GetString(141486), ResourceStrings.GetString(141513));
			}
		}
		catch (Exception ex)
		{
			throw new Exception(string.Format(ResourceStrings.GetString(141556), ex));
		}
	}

	/// <summary>
	/// Clearing Result, Request and IsReady2 lets a later Reset prepare the file from scratch. The
	/// extra removal applies only when the discarded Request was version 1.
	/// </summary>
	public void Reset2()
	{
		this.UpdatePath();
		this.RemoveFormValue(ResourceStrings.GetString(141348));
		ItemState state = this.Request;
		bool flag;
		if (state != null)
		{
			long version = (long)state.Version;
			flag = (1L == version);
		}
		else
		{
			flag = false;
		}
		if (flag)
		{
			this.RemoveFormValue(ResourceStrings.GetString(141378));
		}
		this.Result = null;
		this.Request = null;
		this.IsReady2 = false;
	}

	/// <summary>
	/// Acts only when both Secret and SourcePath are non-empty. While waiting, a Secret already
	/// equal to SourcePath is left alone. Otherwise a separate cache path is passed to a FileHandle
	/// that is disposed at once, Secret becomes SourcePath, and totalBytes is refreshed if the file
	/// exists.
	/// </summary>
	public void UpdatePath()
	{
		bool flag;
		if (string.IsNullOrEmpty(this.Secret))
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		if (flag)
		{
			bool flag2;
			if (string.IsNullOrEmpty(this.SourcePath))
			{
				flag2 = false;
			}
			else
			{
				flag2 = true;
			}
			if (flag2)
			{
				bool notWaiting;
				if (this.IsWaiting)
				{
					notWaiting = false;
				}
				else
				{
					notWaiting = true;
				}
				if (!notWaiting)
				{
					bool flag3;
					if (this.Secret == this.SourcePath)
					{
						flag3 = false;
					}
					else
					{
						flag3 = true;
					}
					if (!flag3)
					{
						return;
					}
				}
				bool flag4;
				if (this.Secret != this.SourcePath)
				{
					flag4 = false;
				}
				else
				{
					flag4 = true;
				}
				if (!flag4)
				{
					new FileHandle(this.Secret).Dispose();
				}
				this.Secret = this.SourcePath;
				bool flag5;
				if (LongPathFile.FileExists(this.Secret))
				{
					flag5 = false;
				}
				else
				{
					flag5 = true;
				}
				if (!flag5)
				{
					this.totalBytes = LongPathFile.GetFileLength(this.Secret);
				}
			}
		}
	}

	/// <summary>
	/// Adds the metadata form values in a fixed order: stored state entries, the file's last-write
	/// time, category, profiles, issue reporting, then saved state.
	/// </summary>
	protected void RemoveHeader(string a)
	{
		this.ApplyStateEntries();
		this.AddModifiedTime(a);
		this.AddCategory();
		this.AddProfiles();
		this.ReportIssues();
		this.AddSavedState();
	}

	private void ApplyStateEntries()
	{
		// Every rule of kind 0 for this Identifier and Host is passed to AddStateEntry, which
		// reads it as a Base64StateStore.
		CommonExtensions.ForEach<StorageEntry>(RuleStore.FindRules(0, this.Identifier, this.Host), new Action<StorageEntry>(this.AddStateEntry));
	}

	/// <summary>
	/// Adds nothing for an empty path or a missing file.
	/// </summary>
	private void AddModifiedTime(string a)
	{
		bool flag;
		if (string.IsNullOrEmpty(a))
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		if (flag)
		{
			bool flag2;
			if (LongPathFile.FileExists(a))
			{
				flag2 = false;
			}
			else
			{
				flag2 = true;
			}
			if (!flag2)
			{
				string text = ServerClock.ToUtcTimestamp(LongPathFile.GetLastWriteTime(a));
				this.AddFormValue(ResourceStrings.GetString(143241), text);
			}
		}
	}

	private void AddCategory()
	{
		bool selectionEnabled = this.IsSelectionEnabled;
		if (selectionEnabled)
		{
			// Only the first kind-4 rule is used, cast directly to CategorySetting.
			StorageEntry entry = RuleStore.FindRules(4, this.Identifier, this.Host).FirstOrDefault<StorageEntry>();
			bool flag;
			if (entry != null)
			{
				flag = false;
			}
			else
			{
				flag = true;
			}
			if (!flag)
			{
				this.AddFormValue(ResourceStrings.GetString(143321), ChannelKindCatalog.ToSerialized(((CategorySetting)entry).Choice));
			}
		}
	}

	private void AddProfiles()
	{
		// Each kind-1 rule is read as an EncodedProfileEntry. The joined list is added only when
		// at least one profile is found.
		ProfileRecord2[] array = RuleStore.FindRules(1, this.Identifier, this.Host).Select((StorageEntry a) => (a as EncodedProfileEntry).Profile).ToArray<ProfileRecord2>();
		bool flag = array.Any<ProfileRecord2>();
		if (flag)
		{
			string text = new ItemSet(array).ToJoinedString();
			this.AddFormValue(ResourceStrings.GetString(143154), text);
		}
	}

	/// <summary>
	/// Expiry and the two relative dates are skipped when Code is 0, but the Enabled value is
	/// written either way. All three dates use the same key, in the order Expiry, Retries, Limit.
	/// For example, Retries of 3 gives local now plus three days, converted by
	/// ServerClock.ToUtcText.
	/// </summary>
	private void AddSavedState()
	{
		SavedState state = RuleStore.FindRules(5, this.Identifier, this.Host).Select((StorageEntry a) => (SavedState)a).FirstOrDefault<SavedState>();
		bool flag = state != null;
		if (flag)
		{
			bool flag2 = state.Code != 0;
			if (flag2)
			{
				string a = UnitLookup.Instance[state.Code];
				this.PutFormValue(ResourceStrings.GetString(143137), a);
				bool flag3 = DateTime.MinValue != state.Expiry;
				if (flag3)
				{
					string a2 = ServerClock.ToUtcText(state.Expiry);
					this.PutFormValue(ResourceStrings.GetString(143194), a2);
				}
				bool flag4 = state.Retries > 0L;
				if (flag4)
				{
					string a3 = ServerClock.ToUtcText(DateTime.Now.AddDays((double)state.Retries));
					this.PutFormValue(ResourceStrings.GetString(143194), a3);
				}
				bool flag5 = state.Limit > 0L;
				if (flag5)
				{
					string a4 = ServerClock.ToUtcText(DateTime.Now.AddYears((int)state.Limit));
					this.PutFormValue(ResourceStrings.GetString(143194), a4);
				}
			}
			bool enabled = state.Enabled;
			if (enabled)
			{
				this.PutFormValue(ResourceStrings.GetString(143206), ResourceStrings.GetString(142900));
			}
		}
	}

	/// <summary>
	/// Does nothing when the session's settings for this Identifier are disabled. An empty Secret
	/// sends the fixed 142769 value in place of a checksum.
	/// </summary>
	protected void AddChecksum(long a)
	{
		bool flag;
		if (SettingsStore.Instance.GetOrAdd(this.session, this.Identifier).IsEnabled)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		if (flag)
		{
			return;
		}
		bool flag2;
		if (string.IsNullOrEmpty(this.Secret))
		{
			flag2 = false;
		}
		else
		{
			flag2 = true;
		}
		if (!flag2)
		{
			this.AddFormValue(ResourceStrings.GetString(142724), ResourceStrings.GetString(142769));
			return;
		}
		this.IsLoading = true;
		try
		{
			using (FileStream fileStream = LongPathFile.OpenRead(this.Secret, FileShare.ReadWrite))
			{
				// The checksum starts at offset a in the cache file and is passed totalBytes. A
				// failure logs Secret, the offset and totalBytes before rethrowing.
				fileStream.Position = a;
				this.AddFormValue(ResourceStrings.GetString(142724), this.ComputeChecksum(99, fileStream, this.totalBytes).Base64);
			}
		}
		catch (Exception ex)
		{
			this.statusText = ResourceStrings.GetString(142760);
			this.errorDetail = string.Format(ResourceStrings.GetString(142809), new object[]
			{
				this.Secret,
				a,
				this.totalBytes,
				ex
			});
			base.LogError(this.errorDetail);
			throw;
		}
		finally
		{
			this.IsLoading = false;
		}
	}

	/// <summary>
	/// Ignored while already waiting. UpdatePath is queued through ScheduleAction, so it runs via
	/// Session.d. A pending submit dispatches one SubmitJob, and Marker is then cleared so it is
	/// not sent again.
	/// </summary>
	public override void Pause()
	{
		bool waiting = this.IsWaiting;
		if (!waiting)
		{
			base.Pause();
			this.Session.i();
			this.ScheduleAction(new Action(this.UpdatePath));
			bool submitPending = this.Session.r;
			if (submitPending)
			{
				HookRegistry.HookOne.Dispatch(new SubmitJob(this.Identifier, this.Host, this.Session.Marker));
				this.Session.Marker = null;
			}
		}
	}

	/// <summary>
	/// Attached to the writer in Fetch. On each call it copies e.m into transferredBytes and sets
	/// e.j from IsTerminal.
	/// </summary>
	private void OnProgress(object sender, ProgressEventArgs e)
	{
		this.transferredBytes = e.m;
		e.j = this.IsTerminal;
	}

	private void AddStateEntry(StorageEntry a)
	{
		this.AddFormEntry((a as Base64StateStore).State);
	}

	public long ByteOffset;

	public long TotalBytes;

	/// <summary>
	/// Shared by IsBusy, ScheduleAction and Pause.
	/// </summary>
	public SegmentPlan Session = new SegmentPlan();

	public long ReadBytes;

	public bool IsDirty;

	public bool IsSelectionEnabled;

	protected string Message = string.Empty;

	/// <summary>
	/// Starts as an empty ResponseState so LoadInfo is non-null before Reset performs its lookup.
	/// </summary>
	private ResponseState loadInfo = new ResponseState();

	protected bool IsLoading;

	protected bool IsSaving;

	protected bool CanRead;

	protected bool CanWrite;

	protected bool IsChecking;

	/// <summary>
	/// Set only after Fetch or CacheContent succeeds; Reset skips work while it is true, and Reset2
	/// clears it.
	/// </summary>
	public bool IsReady2;

	/// <summary>
	/// Built by Fetch or CacheContent and checked by EnsureValid before WriteHeader serializes it.
	/// </summary>
	public ItemState Request;

	public Digest Result;

	public string SourcePath;

	/// <summary>
	/// Static, so the lock in Reset serializes ProcessByCode across every instance, not just one.
	/// </summary>
	private static readonly object syncRoot = new object();
}
