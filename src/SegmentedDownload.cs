/*
 * Downloads one resource as a set of fixed-size byte-range segments, each run as its own child
 * task. It then merges the segment files into one temporary file and installs or moves that file
 * to the target path. Execute builds any missing segments, writes the segment list to a state file
 * and starts them. Each segment completion calls TryAssemble, which merges once every segment has
 * succeeded. Finishing goes through BeginFinish, which queues FinishCore at most once per run;
 * FinishCore is gated behind every segment's run gate. The segment list and the phase flags are
 * shared state guarded by syncRoot, while state changes take the run gate's lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

internal sealed class SegmentedDownload : ResumableDownload
{
	/// <summary>
	/// Sits in DirectoryPath, named after fileName plus a resource suffix, so a later instance for
	/// the same file finds it in LoadState.
	/// </summary>
	private string StateFilePath
	{
		get
		{
			return LongPathFile.Combine(this.DirectoryPath, this.fileName + ResourceStrings.GetString(100610));
		}
	}

	public override bool IsBusy
	{
		get
		{
			// Also busy while FinishCore runs or while any segment is busy, even if the base class
			// reports idle.
			if (base.IsBusy)
			{
				return true;
			}
			object obj = this.syncRoot;
			bool flag = false;
			bool result;
			try
			{
				Monitor.Enter(obj, ref flag);
				if (!this.finishing)
				{
					result = this.segments.Any((ChildTask s) => s.IsBusy);
				}
				else
				{
					result = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}
	}

	public override void ScheduleAction(Action action)
	{
		// The action is wrapped so that it runs only after every segment's run gate has completed.
		base.ScheduleAction(delegate
		{
			RunGate[] gates;
			object obj = this.syncRoot;
			bool flag = false;
			try
			{
				// The gates are copied under the lock, and the wait happens outside it so segments
				// that take syncRoot are not blocked.
				Monitor.Enter(obj, ref flag);
				gates = this.segments.Select((ChildTask s) => s.runGate).ToArray();
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			RunGate.RunWhenAllComplete(gates, action);
		});
	}

	/// <summary>
	/// Left empty so that releases through the virtual method do nothing; FinishCore calls
	/// base.ReleaseConnection directly once the whole download is done.
	/// </summary>
	protected override void ReleaseConnection()
	{
	}

	public override void Discard()
	{
		// Goes through ScheduleAction, so files are deleted only after all segments have stopped
		// using them.
		this.ScheduleAction(new Action(this.DeleteAllFiles));
	}

	public override void Complete()
	{
		try
		{
			base.Complete();
		}
		finally
		{
			// The finally block makes sure finishing is still requested when base.Complete throws.
			object obj = this.syncRoot;
			bool flag = false;
			bool empty;
			try
			{
				Monitor.Enter(obj, ref flag);
				empty = (this.segments.Count == 0);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			// With no segments there is no completion event to trigger assembly, so finishing
			// starts here.
			if (this.IsTerminal || empty)
			{
				this.BeginFinish();
			}
		}
	}

	private void BeginFinish()
	{
		object obj = this.syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(obj, ref flag);
			// finishRequested makes this idempotent: Complete, Fail, Cancel, Pause and
			// OnSegmentCompleted may all call it, but FinishCore is queued once until Execute
			// clears the flag.
			if (this.finishRequested)
			{
				return;
			}
			this.finishRequested = true;
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
		this.ScheduleAction(new Action(this.FinishCore));
	}

	public long DownloadedBytes
	{
		get
		{
			object obj = this.syncRoot;
			bool flag = false;
			long result;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Counts partial progress only for segments in the initial state, plus the full
				// length of succeeded ones; for example, one succeeded 100-byte segment and one
				// initial segment with 40 bytes transferred gives 140. Segments in other states
				// add nothing.
				result = this.segments.Where((ChildTask s) => s.IsInitial).Sum((ChildTask s) => s.transferredBytes) + this.segments.Where((ChildTask s) => s.IsSucceeded).Sum((ChildTask s) => s.totalBytes);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}
	}

	public SegmentedDownload(string identifier, Cookie host, string secret, long chunkSize = 0L, string fileName = null) : base(identifier, host, secret, fileName)
	{
		// A non-positive chunkSize falls back to the MaxFileBytes setting.
		this.pendingBytes2 = ((chunkSize > 0L) ? chunkSize : AppSettings.Instance.MaxFileBytes.LongValue);
		// Restores any segments saved by an earlier run, so Execute can skip them.
		this.LoadState();
	}

	public override void Execute()
	{
		BinaryValue pending;
		object obj2 = this.syncRoot;
		bool flag2 = false;
		try
		{
			Monitor.Enter(obj2, ref flag2);
			// All three phase flags are reset so that a re-run can assemble and finish again.
			this.finishRequested = (this.assembling = (this.assembled = false));
		}
		finally
		{
			if (flag2)
			{
				Monitor.Exit(obj2);
			}
		}
		if (!this.CanResolve)
		{
			this.LogInfo(ResourceStrings.GetString(100699) + this.Secret + ResourceStrings.GetString(100595));
			return;
		}
		// The doubled size allows for the segment files and the merged temporary file to exist
		// side by side.
		if (!this.HasEnoughDiskSpace(this.Secret, this.totalBytes * 2L))
		{
			throw new Exception(ResourceStrings.GetString(100591));
		}
		this.ApplyResponse(out pending, true);
		// When ApplyResponse leaves the request ready, no segments are created or started.
		if (((BaseRequest)this).IsReady)
		{
			return;
		}
		this.CreateSegments(pending);
		this.SaveState();
		this.StartSegments();
	}

	private void CreateSegments(BinaryValue pending)
	{
		// Ceiling division. With Size 250 and chunk 100: num is 2 plus 1 for the remainder of 50,
		// giving ranges (0,100), (100,100) and (200,50), where the last one takes the remainder. A
		// Size of 0 creates no segments.
		long num = this.host.Size / this.pendingBytes2;
		if (this.host.Size % this.pendingBytes2 > 0L)
		{
			num += 1L;
		}
		long num2 = 1L;
		while (num2 <= num)
		{
			long num3 = (num2 - 1L) * this.pendingBytes2;
			long num4 = (num2 == num) ? (this.host.Size - (num2 - 1L) * this.pendingBytes2) : this.pendingBytes2;
			// Skips ranges already restored from the state file, so each start and length pair
			// appears once.
			if (!this.HasSegment(num3, num4))
			{
				object obj = this.syncRoot;
				bool flag = false;
				try
				{
					Monitor.Enter(obj, ref flag);
					// FileLength receives the 1-based segment number and FileOffset the total
					// segment count; SerializeSegment stores both.
					ChildTask segment = new ChildTask(this.Identifier, this.host, this.Secret, num3, num4, this.fileName)
					{
						session = this.session,
						AllowedStates = this.AllowedStates,
						FileLength = num2,
						FileOffset = num,
						autoRetry = this.autoRetry
					};
					if (null != pending)
					{
						segment.Attach(pending);
					}
					this.segments.Add(segment);
				}
				finally
				{
					if (flag)
					{
						Monitor.Exit(obj);
					}
				}
			}
			num2 += 1L;
		}
	}

	private void StartSegments()
	{
		object obj = this.syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(obj, ref flag);
			using (List<ChildTask>.Enumerator enumerator = this.segments.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ChildTask current = enumerator.Current;
					// A terminal download stops dispatching, but the completion check below still
					// runs.
					if (this.IsTerminal)
					{
						break;
					}
					current.Parent = this;
					current.session = this.session;
					// Segments that already succeeded are neither re-hooked nor dispatched.
					if (this.IsSegmentDone(current.RangeStart, current.totalBytes))
					{
						continue;
					}
					// Removing the handler before adding it keeps a handler from being attached
					// twice when StartSegments runs again on restored segments.
					current.Completed -= this.OnSegmentCompleted;
					current.Completed += this.OnSegmentCompleted;
					HookRegistry.HookThree.Dispatch(current);
				}
			}
			// A direct call covers the case where every segment was already complete, so no
			// segment event would ever start assembly; Monitor is reentrant, so TryAssemble can
			// take syncRoot again here.
			this.OnSegmentCompleted(this, EventArgs.Empty);
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
	}

	private void OnSegmentCompleted(object sender, EventArgs e)
	{
		try
		{
			this.TryAssemble();
		}
		catch (Exception ex)
		{
			// Any exception from assembly becomes a failure instead of escaping into the segment's
			// event raiser.
			this.Fail(ex.Message);
		}
		finally
		{
			// assembled is also set on install failure and when the target cannot be resolved, so
			// those paths reach finishing as well.
			if (this.IsTerminal || this.assembled)
			{
				this.BeginFinish();
			}
		}
	}

	private void TryAssemble()
	{
		object obj = this.syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(obj, ref flag);
			// assembling keeps concurrent or repeated completion events from merging twice in one
			// run.
			if (this.IsTerminal || this.assembling)
			{
				return;
			}
			// State is saved on every completion event, so segment progress survives a restart.
			this.SaveState();
			if (this.segments.Any((ChildTask s) => s.IsFailed))
			{
				// A failed segment fails the whole download when Stopped is set or when no segment
				// is left in the initial or new state.
				if (this.Stopped || !this.HasFailedSegments)
				{
					this.Fail(ResourceStrings.GetString(102200));
					return;
				}
			}
			if (!this.AllSegmentsComplete)
			{
				return;
			}
			// An empty list with Size 0 passes AllSegmentsComplete (All is true and the sum is 0),
			// so it is rejected here.
			if (this.segments.Count == 0)
			{
				return;
			}
			this.assembling = true;
			object hgc = this.runGate.SyncGate;
			bool flag2 = false;
			try
			{
				Monitor.Enter(hgc, ref flag2);
				if (this.IsTerminal)
				{
					return;
				}
				this.state = 1;
			}
			finally
			{
				if (flag2)
				{
					Monitor.Exit(hgc);
				}
			}
			HookRegistry.NotifyChanged(this);
			// The merged file needs the full resource size on the temporary file's volume.
			if (!this.HasEnoughDiskSpace(this.TempFilePath, this.host.Size))
			{
				this.Fail(ResourceStrings.GetString(102257));
				return;
			}
			if (!this.MergeSegments())
			{
				this.Fail(ResourceStrings.GetString(162498) + this.Secret);
				return;
			}
			if (this.IsTerminal)
			{
				return;
			}
			if (!this.TryInstall(this.resource.Security, this.TempFilePath, this.host.Size, false))
			{
				// assembled is set before Fail so that FinishCore deletes the segment and
				// temporary files.
				this.assembled = true;
				this.Fail(ResourceStrings.GetString(156051) + this.Secret);
				return;
			}
			object connectionLock = this.Connection.SyncRoot;
			bool flag3 = false;
			try
			{
				Monitor.Enter(connectionLock, ref flag3);
				// When the target cannot be resolved, the merged file is neither installed nor
				// moved; the download is still marked assembled, so its files are deleted at
				// finish.
				if (!this.CanResolve)
				{
					this.LogInfo(ResourceStrings.GetString(156147) + this.Secret + ResourceStrings.GetString(156157));
					this.assembled = true;
					if (!this.IsTerminal)
					{
						this.state = 5;
					}
					return;
				}
				// The transfer options choose between CompleteDownload and a plain move of the
				// temporary file to the target path.
				if (this.transferOptions.AnyFlag)
				{
					this.CompleteDownload(this.TempFilePath, this.Secret);
				}
				else
				{
					LongPathFile.MoveFile(this.TempFilePath, this.Secret);
				}
			}
			finally
			{
				if (flag3)
				{
					Monitor.Exit(connectionLock);
				}
			}
			// A cancel that arrives during the move leaves assembled unset, so FinishCore does not
			// delete the files.
			if (this.IsTerminal)
			{
				return;
			}
			this.assembled = true;
			object hgc2 = this.runGate.SyncGate;
			bool flag4 = false;
			try
			{
				Monitor.Enter(hgc2, ref flag4);
				if (this.IsTerminal)
				{
					return;
				}
				this.state = 5;
			}
			finally
			{
				if (flag4)
				{
					Monitor.Exit(hgc2);
				}
			}
			base.SaveLastModified();
			this.LogInfo(ResourceStrings.GetString(155888) + this.Identifier + ResourceStrings.GetString(155652) + this.Host + ResourceStrings.GetString(155702) + this.RangeDescription + ResourceStrings.GetString(157619) + this.Secret);
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
	}

	private void Fail(string message)
	{
		this.statusText = ResourceStrings.GetString(156962);
		this.errorDetail = message;
		this.LogError(message);
		object hgc = this.runGate.SyncGate;
		bool flag = false;
		try
		{
			Monitor.Enter(hgc, ref flag);
			// A waiting or paused download returns here without changing its state, cancelling
			// segments or requesting finish; the status text and error detail are still recorded.
			if (this.IsWaiting || this.IsPaused)
			{
				return;
			}
			this.state = 4;
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(hgc);
			}
		}
		HookRegistry.NotifyChanged(this);
		bool flag2 = false;
		try
		{
			Monitor.Enter(this.syncRoot, ref flag2);
			// Succeeded segments are left alone, which keeps their data for a later run.
			using (IEnumerator<ChildTask> enumerator = this.segments.Where((ChildTask s) => !s.IsSucceeded).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.Cancel();
				}
			}
		}
		finally
		{
			if (flag2)
			{
				Monitor.Exit(this.syncRoot);
			}
		}
		this.BeginFinish();
	}

	private bool MergeSegments()
	{
		this.SetStage(1);
		this.Reset();
		((ThrottledTransfer)this).PollTimer.Enabled = true;
		try
		{
			FileStream fileStream2 = LongPathFile.OpenReadWrite(this.TempFilePath, FileMode.OpenOrCreate);
			try
			{
				// The file is pre-sized so each segment can be written at its own offset in any
				// order.
				fileStream2.SetLength(this.host.Size);
				using (List<ChildTask>.Enumerator enumerator = this.segments.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ChildTask segment = enumerator.Current;
						// Each range file is copied to the offset where its range starts.
						fileStream2.Seek(segment.RangeStart, SeekOrigin.Begin);
						string b = this.BuildRangeFilePath(segment.RangeStart, segment.totalBytes);
						FileStream fileStream = LongPathFile.OpenRead(b, FileShare.ReadWrite);
						try
						{
							long num = LongPathFile.GetFileLength(b);
							long num2 = 0L;
							byte[] array = new byte[65536];
							for (;;)
							{
								int num3 = fileStream.Read(array, 0, 65536);
								num2 += (long)num3;
								fileStream2.Write(array, 0, num3);
								if (num3 > 0)
								{
									this.transferredBytes += (long)num3;
								}
								// Copying stops once the bytes read reach the range file's length,
								// or early when the download turns terminal.
								if (num2 >= num)
								{
									break;
								}
								if (this.IsTerminal)
								{
									break;
								}
							}
						}
						finally
						{
							if (fileStream != null)
							{
								((IDisposable)fileStream).Dispose();
							}
						}
					}
				}
				// Trimming again cuts off anything written past Size by a range file that is
				// longer than its range.
				fileStream2.SetLength(this.host.Size);
			}
			finally
			{
				if (fileStream2 != null)
				{
					((IDisposable)fileStream2).Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			// Any I/O failure is logged and reported as false, and TryAssemble turns that into a
			// failure.
			this.LogError(string.Format(ResourceStrings.GetString(156675), this.TempFilePath, ex));
			return false;
		}
		finally
		{
			// The progress counter and poll timer are reset on every exit path.
			this.Reset();
			((ThrottledTransfer)this).PollTimer.Enabled = false;
		}
		this.LogInfo(ResourceStrings.GetString(158398) + this.Secret);
		return true;
	}

	private void DeleteSegmentFiles()
	{
		object obj = this.syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(obj, ref flag);
			using (List<ChildTask>.Enumerator enumerator = this.segments.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ChildTask segment = enumerator.Current;
					// Runs over the same range file paths that MergeSegments reads; the list is
					// then cleared, and the state file path is handled the same way.
					new FileHandle(this.BuildRangeFilePath(segment.RangeStart, segment.totalBytes)).Dispose();
				}
			}
			this.segments.Clear();
			new FileHandle(this.StateFilePath).Dispose();
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
	}

	private void DeleteAllFiles()
	{
		this.DeleteSegmentFiles();
		new FileHandle(this.TempFilePath).Dispose();
	}

	private bool AllSegmentsComplete
	{
		get
		{
			object obj = this.syncRoot;
			bool flag = false;
			bool result;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Both checks must hold: every segment succeeded and their lengths sum to Size,
				// which catches a partial segment list restored from state.
				if (this.segments.All((ChildTask s) => s.IsSucceeded) && this.segments.Sum((ChildTask s) => s.totalBytes) == this.host.Size)
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}
	}

	public bool HasFailedSegments
	{
		get
		{
			object obj = this.syncRoot;
			bool flag = false;
			bool result;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Despite its name, this reports whether any segment is still in the initial or
				// new state; TryAssemble uses it to decide whether a failed segment should fail
				// the whole download.
				result = this.segments.Any((ChildTask s) => s.IsInitial || s.IsNew);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}
	}

	private bool HasSegment(long start, long length)
	{
		object obj = this.syncRoot;
		bool flag = false;
		bool result;
		try
		{
			Monitor.Enter(obj, ref flag);
			result = this.segments.Any((ChildTask s) => s.RangeStart == start && s.totalBytes == length);
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
		return result;
	}

	private bool IsSegmentDone(long start, long length)
	{
		object obj = this.syncRoot;
		bool flag = false;
		bool result;
		try
		{
			Monitor.Enter(obj, ref flag);
			result = this.segments.Any((ChildTask s) => s.RangeStart == start && s.totalBytes == length && s.IsSucceeded);
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
		return result;
	}

	private static string SerializeSegment(ChildTask segment)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendFormat(ResourceStrings.GetString(158111), SegmentedDownload.RootElement);
		stringBuilder.AppendFormat(ResourceStrings.GetString(158141), SegmentedDownload.StartElement, segment.RangeStart);
		stringBuilder.AppendFormat(ResourceStrings.GetString(158141), SegmentedDownload.LengthElement, segment.totalBytes);
		// The succeeded flag is stored so CreateSegment can restore segment state on load; Pending
		// is written as null when absent.
		stringBuilder.AppendFormat(ResourceStrings.GetString(158141), SegmentedDownload.DoneElement, segment.IsSucceeded);
		stringBuilder.AppendFormat(ResourceStrings.GetString(158141), SegmentedDownload.FileNameElement, segment.fileName);
		stringBuilder.AppendFormat(ResourceStrings.GetString(158141), SegmentedDownload.IndexElement, segment.FileLength);
		stringBuilder.AppendFormat(ResourceStrings.GetString(158141), SegmentedDownload.CountElement, segment.FileOffset);
		stringBuilder.AppendFormat(ResourceStrings.GetString(158141), SegmentedDownload.PendingElement, ((object)segment.Pending == null) ? null : segment.Pending.Serialize());
		stringBuilder.AppendFormat(ResourceStrings.GetString(157957), SegmentedDownload.RootElement);
		return stringBuilder.ToString();
	}

	private ChildTask CreateSegment(XmlNode node, string identifier, Cookie host, string secret)
	{
		ChildTask segment = new ChildTask(identifier, host, secret, long.Parse(node[SegmentedDownload.StartElement].InnerText), long.Parse(node[SegmentedDownload.LengthElement].InnerText), node[SegmentedDownload.FileNameElement].InnerText)
		{
			session = this.session
		};
		// The stored done flag picks one of the two segment states on restore.
		segment.state = (bool.Parse(node[SegmentedDownload.DoneElement].InnerText) ? 5 : 6);
		XmlElement indexNode = node[SegmentedDownload.IndexElement];
		string text = (indexNode == null) ? null : indexNode.InnerText;
		// The index and count elements are optional, and a missing one falls back to a default
		// text.
		if (text == null)
		{
			text = ResourceStrings.GetString(158011);
		}
		segment.FileLength = long.Parse(text);
		XmlElement countNode = node[SegmentedDownload.CountElement];
		string text2 = (countNode == null) ? null : countNode.InnerText;
		if (text2 == null)
		{
			text2 = ResourceStrings.GetString(158011);
		}
		segment.FileOffset = long.Parse(text2);
		segment.Parent = this;
		XmlElement pendingNode = node[SegmentedDownload.PendingElement];
		string text3 = (pendingNode == null) ? null : pendingNode.InnerText;
		// Pending data is parsed from the element's inner XML and attached only when the element
		// has text.
		if (!string.IsNullOrEmpty(text3))
		{
			segment.Pending = (BinaryValue)StorageEntry.ParseText(node[SegmentedDownload.PendingElement].InnerXml);
			segment.Attach(segment.Pending);
		}
		return segment;
	}

	private void LoadState()
	{
		try
		{
			// With no state file, the segment list stays empty and CreateSegments builds it from
			// scratch.
			if (!LongPathFile.FileExists(this.StateFilePath))
			{
				return;
			}
			object obj = this.syncRoot;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				FileStream fileStream = LongPathFile.OpenRead(this.StateFilePath, FileShare.ReadWrite);
				try
				{
					// The loaded list replaces the current one entirely; if parsing throws, the
					// error is logged and the old list stays.
					this.segments = XmlLoader.b(fileStream).Nodes.Select(new Func<XmlNode, ChildTask>(this.ParseSegment)).ToList<ChildTask>();
				}
				finally
				{
					if (fileStream != null)
					{
						((IDisposable)fileStream).Dispose();
					}
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}
		catch (Exception ex)
		{
			this.LogError(string.Format(ResourceStrings.GetString(157882), ex));
		}
	}

	private void SaveState()
	{
		// No state is written while waiting.
		if (this.IsWaiting)
		{
			return;
		}
		if (!LongPathFile.DirectoryExists(this.DirectoryPath))
		{
			LongPathFile.CanCreateDirectory(this.DirectoryPath);
		}
		object obj = this.syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(obj, ref flag);
			string s = string.Format(ResourceStrings.GetString(157778), SegmentedDownload.RootElement, string.Join(null, from segment in this.segments
			select SegmentedDownload.SerializeSegment(segment)));
			FileStream fileStream = LongPathFile.OpenReadWrite(this.StateFilePath, FileMode.OpenOrCreate);
			try
			{
				byte[] bytes = Encoding.UTF8.GetBytes(s);
				fileStream.Write(bytes, 0, bytes.Length);
				// Truncating to the new length removes leftover bytes when the previous state was
				// longer.
				fileStream.SetLength((long)bytes.Length);
				fileStream.Flush();
			}
			finally
			{
				if (fileStream != null)
				{
					((IDisposable)fileStream).Dispose();
				}
			}
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
	}

	public override void Cancel()
	{
		// Paused, waiting or failed downloads ignore Cancel.
		if (this.IsPaused || this.IsWaiting || this.IsFailed)
		{
			return;
		}
		base.Cancel();
		object obj = this.syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(obj, ref flag);
			// Only segments that have not succeeded are cancelled.
			CommonExtensions.ForEach(this.segments.Where((ChildTask s) => !s.IsSucceeded), delegate(ChildTask s)
			{
				s.Cancel();
			});
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
		this.BeginFinish();
	}

	public override void Pause()
	{
		if (this.IsWaiting)
		{
			return;
		}
		base.Pause();
		object obj = this.syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(obj, ref flag);
			this.segments.ForEach(delegate(ChildTask s)
			{
				s.Pause();
			});
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
		// Pausing discards all segment files, the state file and the temporary file after the
		// segments stop, then requests finish.
		this.Discard();
		this.BeginFinish();
	}

	static SegmentedDownload()
	{
		// Element names for the state file come from resources and are shared by SerializeSegment
		// and CreateSegment.
		SegmentedDownload.RootElement = ResourceStrings.GetString(159553);
		SegmentedDownload.PendingElement = ResourceStrings.GetString(159246);
		SegmentedDownload.IndexElement = ResourceStrings.GetString(159292);
		SegmentedDownload.DoneElement = ResourceStrings.GetString(159264);
		SegmentedDownload.StartElement = ResourceStrings.GetString(153404);
		SegmentedDownload.CountElement = ResourceStrings.GetString(153402);
		SegmentedDownload.LengthElement = ResourceStrings.GetString(153400);
		SegmentedDownload.FileNameElement = ResourceStrings.GetString(153382);
	}

	private void FinishCore()
	{
		object obj = this.syncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(obj, ref flag);
			// While finishing is set, IsBusy reports true.
			this.finishing = true;
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(obj);
			}
		}
		try
		{
			// Files are removed once the result is assembled or the download is waiting, and are
			// kept otherwise so a later run can resume.
			if (this.IsWaiting || this.assembled)
			{
				this.DeleteAllFiles();
			}
			EventHandler eventHandler = this.Completed2;
			if (eventHandler == null)
			{
				// Returning here still runs the finally block, so the connection is released and
				// finishing is cleared.
				return;
			}
			eventHandler(this, EventArgs.Empty);
		}
		finally
		{
			try
			{
				base.ReleaseConnection();
			}
			finally
			{
				obj = this.syncRoot;
				flag = false;
				try
				{
					Monitor.Enter(obj, ref flag);
					this.finishing = false;
				}
				finally
				{
					if (flag)
					{
						Monitor.Exit(obj);
					}
				}
			}
		}
	}

	private ChildTask ParseSegment(XmlNode node)
	{
		return this.CreateSegment(node, this.Identifier, this.host, this.Secret);
	}

	/// <summary>
	/// When set, a single failed segment fails the whole download in TryAssemble.
	/// </summary>
	public bool Stopped;

	/// <summary>
	/// Raised by FinishCore once the download has finished.
	/// </summary>
	public EventHandler Completed2;

	/// <summary>
	/// Guards segments and the finish and assembly flags; the run gate's lock separately guards
	/// state changes.
	/// </summary>
	private readonly object syncRoot = new object();

	/// <summary>
	/// Filled by CreateSegments or LoadState and emptied by DeleteSegmentFiles.
	/// </summary>
	private List<ChildTask> segments = new List<ChildTask>();

	/// <summary>
	/// Set by BeginFinish and cleared by Execute, so FinishCore is queued at most once per run.
	/// </summary>
	private bool finishRequested;

	private bool assembling;

	/// <summary>
	/// When set, FinishCore deletes the working files.
	/// </summary>
	private bool assembled;

	private bool finishing;

	private static readonly string RootElement;

	private static readonly string StartElement;

	private static readonly string LengthElement;

	private static readonly string DoneElement;

	private static readonly string FileNameElement;

	private static readonly string IndexElement;

	private static readonly string CountElement;

	private static readonly string PendingElement;
}
