/// <summary>
/// Downloads one byte range of a parent SegmentedDownload. The range start and byte count are
/// stored at construction, and the temporary file path is derived from both values. Reset, cancel
/// and pause are forwarded to the parent, so the whole segmented download changes state together.
/// </summary>
sealed class ChildTask : ResumableDownload
{
   public SegmentedDownload Parent;
   public BinaryValue Pending;

   public ChildTask(string key,
        Cookie cookie,
        string path,
        long rangeStart,
        long byteCount,
        string label)
      : base(key,
        cookie,
        path,
        label)
   {
      RangeStart = rangeStart;

      totalBytes = byteCount;
   }

   public void Attach(BinaryValue value)
   {
      // A null value is ignored, which keeps any earlier Pending value in place.
      if (value != null)
      {
         Pending = value;
         ReportArchive(value);
      }
   }

   public override string TempFilePath
   {
      get { return BuildRangeFilePath(this.RangeStart, totalBytes); }
   }

   public override void ResetSession()
   {
      // If the parent is paused or failed, the parent is reset instead of only this range.
      if (Parent != null && (Parent.IsPaused
          || Parent.IsFailed))
      {
         Parent.ResetSession();
      }
      else
      {
         base.ResetSession();
      }
   }

   public override void Execute()
   {
      base.Execute();
      if (IsTerminal)
      {
         return;
      }

      LogAndSetInfo(ResourceStrings.GetString(100834) + RangeDescription
         + ResourceStrings.GetString(100633) + Identifier
         + ResourceStrings.GetString(100612) + Host);

   }

   public override void Cancel()
   {
      // Cancelling a paused task does nothing to this task or to its parent.
      if (!IsPaused)
      {
         base.Cancel();
         var parent = this.Parent;
         if (parent == null)
         {
            return;
         }

         parent.Cancel();
      }
   }

   public override void Pause()
   {
      // Nothing happens while waiting; otherwise this task pauses first and then pauses its
      // parent.
      if (!IsWaiting)
      {
         base.Pause();
         var parent = this.Parent;
         if (parent == null)
         {
            return;
         }

         parent.Pause();
      }
   }
}
