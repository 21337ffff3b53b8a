/*
 * Downloads one remote resource into a temporary file beside its target path, then checks and
 * installs it. Execute resumes from transferredBytes with an HTTP range request and writes through
 * a throttled stream into a pre-sized temp file. ApplyResponse first fetches the metadata that
 * sets the size, the install options and whether a resolver is needed. CompleteDownload then
 * moves, unpacks or copies the file by those options and verifies it by length and checksum. The
 * stage field picks the display name, and SetStage refreshes the log display on every change.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;

internal abstract class ResumableDownload : ThrottledTransfer
{
   private DelegatingResolver resolver;
   public bool isReadOnly;
   public DateTime? LastModified;
   private long rangeStart;
   public long FileLength;
   public long FileOffset;
   internal Cookie host;
   internal HttpResponseData resource;
   public long pendingBytes2;
   protected string contentHash;
   private SortField resolvedItem;

   /// <summary>
   /// Every stage change goes through here so the logged display text, built by BuildName, follows
   /// the new stage at once.
   /// </summary>
   protected void SetStage(int a)
   {
      this.stage = a;
      this.LogDisplay();
   }
   public override RefCounter Connection { get { return this.resolver; } set { this.resolver = (DelegatingResolver)value; } }
   public long RangeStart { get { return this.rangeStart; } protected set { this.rangeStart = value; } }
   /// <summary>
   /// True when fewer bytes than the cookie's Size are wanted or the range begins past zero; either
   /// case makes Execute send a Range header.
   /// </summary>
   protected bool IsPartial { get { return this.totalBytes < this.host.Size || this.RangeStart > 0; } }
   /// <summary>
   /// For a partial transfer the last byte is RangeStart + totalBytes - 1, e.g. RangeStart 100 and
   /// totalBytes 50 give bytes 100 to 149.
   /// </summary>
   protected string RangeDescription { get { return !this.IsPartial ? string.Format(ResourceStrings.GetString(156137), this.totalBytes) : string.Format(ResourceStrings.GetString(155807), this.FileLength, this.FileOffset, this.totalBytes, this.RangeStart, this.RangeStart + this.totalBytes - 1); } }
   /// <summary>
   /// Stage 7, the initial value, and any stage without a case fall to the default text, which
   /// includes the range description.
   /// </summary>
   protected override string BuildName()
   {
      switch (this.stage)
      {
         case 1:
            return ResourceStrings.GetString(157591) + this.Secret + ResourceStrings.GetString(157622);
         case 4:
            return ResourceStrings.GetString(157629) + this.Identifier + ResourceStrings.GetString(157663) + this.Host;
         case 2:
            return ResourceStrings.GetString(157661) + this.Identifier + ResourceStrings.GetString(157663) + this.Host;
         case 3:
            return ResourceStrings.GetString(157671) + this.Identifier + ResourceStrings.GetString(157663) + this.Host;
         case 6:
            return ResourceStrings.GetString(157488) + this.Identifier + ResourceStrings.GetString(157663) + this.Host;
         case 5:
            return ResourceStrings.GetString(157527) + this.Secret;
         default:
            return ResourceStrings.GetString(157514) + this.Identifier + ResourceStrings.GetString(157663) + this.Host + ResourceStrings.GetString(157565) + this.RangeDescription + ResourceStrings.GetString(157562) + this.Secret;
      }
   }
   private int stage = 7;
   public string fileName = IdGenerator.Instance.NextId();
   protected ItemState transferOptions = new ItemState();
   /// <summary>
   /// A non-empty d replaces the generated temp file name; totalBytes starts at the cookie's Size
   /// until ApplyResponse replaces it.
   /// </summary>
   protected ResumableDownload(string a, Cookie b, string c, string d)
   {
      this.host = b;
      this.totalBytes = b.Size;
      if (!string.IsNullOrEmpty(d))
         this.fileName = d;
      this.Secret = LongPathFile.NormalizePath(c);
      this.Host = b.Name;
      this.Token = b.Value;
      this.Identifier = a;
   }
   /// <summary>
   /// Returns without doing anything when the request already reports IsReady.
   /// </summary>
   public override void Execute()
   {
      if (((BaseRequest)this).IsReady)
         return;
      this.LogDisplay();
      if (!LongPathFile.DirectoryExists(this.DirectoryPath))
         LongPathFile.CanCreateDirectory(this.DirectoryPath);
      // Steps transferredBytes back by up to 1024, e.g. 5000 becomes 3976 and 300 becomes 0, so
      // the resumed range starts that much earlier and overwrites those bytes again.
      for (int i = 0; this.transferredBytes > 0 && i < 1024; i++, this.transferredBytes--) ;
      HttpWebRequest a = this.CreateRequest2(ResourceStrings.GetString(157330), null, -1, null);
      if ((this.IsPartial || this.transferredBytes > 0))
         a.AddRange(this.RangeStart + this.transferredBytes, this.RangeStart + this.totalBytes - 1);
      using (HttpWebResponse b = this.GetValidResponse(a))
      {
         using (ThrottledStream c = new ThrottledStream(b.GetResponseStream(), base.RateLimitBytes, this.IsCancelled))
         {
            using (FileStream d = LongPathFile.OpenReadWrite(this.TempFilePath, FileMode.OpenOrCreate))
            {
               // Pre-sizing to totalBytes lets the seek land inside the file on resume; the second
               // SetLength after copying puts the length back to totalBytes.
               d.SetLength(this.totalBytes);
               d.Seek(this.transferredBytes, SeekOrigin.Begin);
               this.CopyStream(c, d, false);
               d.SetLength(this.totalBytes);
            }
         }
      }
   }
   protected string DirectoryPath { get { return LongPathFile.GetDirectoryName(this.Secret); } }
   public virtual string TempFilePath { get { return LongPathFile.Combine(this.DirectoryPath, this.fileName + ResourceStrings.GetString(157429)); } }
   /// <summary>
   /// The removal is scheduled through ScheduleAction rather than run inline.
   /// </summary>
   public virtual void Discard()
   {
      this.ScheduleAction(new Action(this.DeleteTempFile));
   }
   /// <summary>
   /// The file name ends at the range's last byte, e.g. start 0 and length 1024 give 0 to 1023.
   /// </summary>
   protected string BuildRangeFilePath(long a, long b)
   {
      return LongPathFile.Combine(this.DirectoryPath, string.Format(ResourceStrings.GetString(157424), this.fileName, a, a + b - 1));
   }
   /// <summary>
   /// When verification fails or throws, transferredBytes is reset to 0 so a later run starts over;
   /// d chooses between rethrowing and returning false.
   /// </summary>
   protected bool TryInstall(Digest a, string b, long c, bool d = true)
   {
      this.SetStage(5);
      try
      {
         if (!this.VerifyDownload(a, b, c))
            throw new Exception(ResourceStrings.GetString(157185) + this.Secret);
      }
      catch
      {
         this.transferredBytes = 0;
         if (!d)
            return false;
         throw;
      }
      this.LogInfo(ResourceStrings.GetString(157217) + this.Secret);
      return true;
   }
   /// <summary>
   /// Checks run in a fixed order: the setting switch, then length, then digest presence, then
   /// digest validity, and only then hashing the whole file.
   /// </summary>
   private bool VerifyDownload(Digest a, string b, long c)
   {
      if (!AppSettings.Instance.VerifyDownloads.Enabled)
      {
         this.LogInfo(ResourceStrings.GetString(157086));
         return true;
      }
      string a2 = Digest.IsNullOrInvalid(a) ? null : AlgorithmNames.Instance[a.Algorithm];
      if (!this.VerifyLength(b, c))
         return false;
      if (Digest.IsNullOrInvalid(a))
      {
         return this.HandleMissingChecksum();
      }
      if (!a.IsValidLength)
      {
         return this.HandleUnverifiableChecksum(a2, a.Hex);
      }
      using (FileStream fileStream = LongPathFile.Open(b, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
         Digest computed = this.ComputeChecksum(a.Algorithm, fileStream, fileStream.Length);
         if (a.SameBytes(computed))
         {
            return true;
         }
      }
      this.statusText = ResourceStrings.GetString(157125);
      this.errorDetail = string.Concat(a2, ResourceStrings.GetString(157173));
      this.LogInfo(this.errorDetail);
      return false;
   }
   /// <summary>
   /// A length of -1 is logged as an error but still passes, so only a known length can reject the
   /// file.
   /// </summary>
   private bool VerifyLength(string a, long b)
   {
      if (-1L == b)
      {
         this.LogError(ResourceStrings.GetString(157008));
         return true;
      }
      using (FileStream fileStream = LongPathFile.Open(a, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
         if (b != fileStream.Length)
         {
            this.statusText = ResourceStrings.GetString(156847);
            this.errorDetail = ResourceStrings.GetString(159496);
            this.LogInfo(this.errorDetail);
            return false;
         }
      }
      return true;
   }
   /// <summary>
   /// Mode 1 fails with a status, mode 0 passes with a note, and any other mode logs a warning and
   /// fails.
   /// </summary>
   private bool HandleMissingChecksum()
   {
      if (1 == AppSettings.Instance.Mode)
      {
         this.statusText = ResourceStrings.GetString(159585);
         this.errorDetail = ResourceStrings.GetString(159361);
         this.LogInfo(this.errorDetail);
         return false;
      }
      if (AppSettings.Instance.Mode == 0)
      {
         this.LogInfo(ResourceStrings.GetString(159118));
         return true;
      }
      Logger.LogWarning(ResourceStrings.GetString(159181));
      return false;
   }
   /// <summary>
   /// Uses the same mode rule as a missing checksum, but the messages include the algorithm name
   /// and the hex digest that could not be checked.
   /// </summary>
   private bool HandleUnverifiableChecksum(string a, string b)
   {
      if (1 == AppSettings.Instance.Mode)
      {
         this.statusText = ResourceStrings.GetString(159021);
         this.errorDetail = ResourceStrings.GetString(159047) + a + ResourceStrings.GetString(152516) + b;
         this.LogInfo(this.errorDetail);
         return false;
      }
      if (AppSettings.Instance.Mode == 0)
      {
         this.LogInfo(ResourceStrings.GetString(159047) + a + ResourceStrings.GetString(152516) + b + ResourceStrings.GetString(152549));
         return true;
      }
      Logger.LogWarning(ResourceStrings.GetString(152382));
      return false;
   }
   /// <summary>
   /// Runs a separate RetryingFetch with this session and token, and its response replaces
   /// totalBytes and the cookie's Size.
   /// </summary>
   protected void ApplyResponse(out BinaryValue a, bool b = true)
   {
      RetryingFetch fetch = new RetryingFetch(this.Identifier, new Cookie(this.Host), null);
      fetch.session = this.session;
      fetch.Token = this.Token;
      fetch.Execute();
      this.resource = fetch.Response;
      this.totalBytes = fetch.Response.ContentLength;
      this.host.Size = fetch.Response.ContentLength;
      // A LastModified value that is already set is kept; only an empty one takes the server's
      // value.
      if (!this.LastModified.HasValue)
         this.LastModified = fetch.Response.LastModified;
      this.transferOptions = fetch.Response.Cache;
      // A resolver is needed only when the response sets SecondaryFlag and the caller passes b as
      // true; if no key can be settled, the whole call throws.
      if (this.transferOptions.SecondaryFlag & b)
      {
         if (this.resolver == null)
            this.resolver = new DelegatingResolver();
         if (!this.EnsureResolved())
            throw new Exception(ResourceStrings.GetString(152427));
      }
      if (!this.transferOptions.PrimaryFlag)
      {
         // For read-only downloads from a host with the matching suffix, PrimaryFlag is forced on
         // and Version set to 1, so CompleteDownload takes the copy path.
         if (this.isReadOnly)
         {
            if (this.Host.EndsWith(ResourceStrings.GetString(152317), StringComparison.InvariantCultureIgnoreCase))
            {
               this.transferOptions.PrimaryFlag = true;
               this.transferOptions.Version = 1;
            }
         }
      }
      // Picks the first archive whose digest equals the response ETag, or null when none matches.
      a = this.Archives.FirstOrDefault(delegate(BinaryValue n) { return n.Digest == fetch.Response.ETag; });
   }
   /// <summary>
   /// Under the resolver lock it tries this item's stored message first, then the resolver's shared
   /// result, and only then asks the resolver to resolve again.
   /// </summary>
   private bool EnsureResolved()
   {
      lock (this.resolver)
      {
         this.contentHash = ResponseState.Find(this.Identifier, this.Host).Message;
         if (this.IsResolved(this.resolvedItem, this.contentHash))
            return true;
         if (this.IsResolved(this.resolver.ResolvedItem, this.resolver.ResolvedName))
         {
            this.contentHash = this.resolver.ResolvedName;
            return true;
         }
         this.resolver.ResolvePrimary(this.Host, ref this.resolvedItem, ref this.contentHash);
         return this.IsResolved(this.resolvedItem, this.contentHash);
      }
   }
   /// <summary>
   /// Created counts as resolved but pauses this transfer first; Modified always counts; Size and
   /// Name count only with a non-empty name.
   /// </summary>
   private bool IsResolved(SortField a, string b)
   {
      if (SortField.Created == a)
      {
         this.Pause();
         return true;
      }
      if (SortField.Modified == a)
         return true;
      if (SortField.Size == a || SortField.Name == a)
         return !string.IsNullOrEmpty(b);
      return false;
   }
   /// <summary>
   /// A Modified result on either the resolver or this item skips unpacking and checks and just
   /// moves the file.
   /// </summary>
   protected void CompleteDownload(string a, string b)
   {
      if ((this.resolver != null && SortField.Modified == this.resolver.ResolvedItem) || SortField.Modified == this.resolvedItem)
      {
         LongPathFile.MoveFile(a, b);
         return;
      }
      // Version 0 goes through DownloadFile, version 1 through a plain copy, and any other value
      // throws.
      switch (this.transferOptions.Version)
      {
         case 0:
            this.DownloadFile(a, b);
            break;
         case 1:
            this.CopyFileToFile(a, b);
            break;
         default:
            throw new Exception(ResourceStrings.GetString(151940));
      }
      // A cancelled or finished transfer skips verification; otherwise a failed check throws
      // because the rethrow flag is true.
      if (this.IsTerminal)
      {
         this.LogInfo(ResourceStrings.GetString(151669));
         return;
      }
      this.TryInstall(this.transferOptions.Details, b, this.transferOptions.Ticks, true);
   }
   protected void DownloadFile(string a, string b)
   {
      try
      {
         this.SetStage(6);
         if (!DocumentWriter.am(a))
            throw new Exception(ResourceStrings.GetString(153028));
         if (this.transferOptions.SecondaryFlag)
         {
            // Keeps trying keys while DocumentWriter.ap rejects the current contentHash: the
            // resolver's shared name first, then a fallback resolve, leaving the loop early on a
            // Modified result.
            while (!DocumentWriter.ap(a, this.contentHash))
            {
               lock (this.resolver)
               {
                  if (DocumentWriter.ap(a, this.resolver.ResolvedName))
                  {
                     this.contentHash = this.resolver.ResolvedName;
                     break;
                  }
                  this.resolver.ResolveFallback(this.Host, ref this.resolvedItem, ref this.contentHash);
               }
               if (SortField.Modified == this.resolvedItem)
               {
                  LongPathFile.MoveFile(a, b);
                  return;
               }
            }
         }
         // The stage, and with it the displayed text, reflects which flags the response set.
         if (this.transferOptions.OnlySecondary)
            this.SetStage(4);
         else if (this.transferOptions.PrimaryFlag)
            this.SetStage(2);
         else
            this.SetStage(3);
         this.Reset();
         base.PollTimer.Enabled = true;
         using (DocumentWriter a2 = DocumentWriter.bv(a))
         {
            if (this.transferOptions.SecondaryFlag)
            {
               a2.se_ = this.contentHash;
            }
            a2.c += new EventHandler<ajs>(this.OnProgress);
            a2.bt(LongPathFile.GetDirectoryName(b), aju.b);
            // Each entry path is joined to the target directory and skipped if it would end
            // outside it; any entry that does not already sit at b is moved onto b.
            foreach (FileStats i in a2.sr_)
            {
               if (i == null)
                  continue;
               string text = LongPathFile.Combine(LongPathFile.GetDirectoryName(b), i.rb_);
               if (!IsWithinDirectory(LongPathFile.GetDirectoryName(b), text))
                  continue;
               if (text != b)
               {
                  LongPathFile.MoveFile(text, b);
               }
            }
         }
      }
      finally
      {
         this.Reset();
         base.PollTimer.Enabled = false;
      }
   }
   protected void CopyFileToFile(string a, string b)
   {
      try
      {
         this.SetStage(2);
         this.Reset();
         base.PollTimer.Enabled = true;
         // FileMode.Create empties any existing target before copying.
         using (FileStream fileStream = LongPathFile.OpenReadWrite(b, FileMode.Create))
         {
            using (FileStream fileStream2 = LongPathFile.OpenRead(a, FileShare.ReadWrite))
            {
               StreamWrapper reader = new StreamWrapper(fileStream2, aiw.b);
               byte[] array = new byte[8192];
               // Copies in 8192-byte blocks, counting each block in transferredBytes, until a read
               // returns nothing or the transfer becomes terminal.
               while (!this.IsTerminal)
               {
                  int num = reader.Read(array, 0, array.Length);
                  if (num <= 0)
                     return;
                  fileStream.Write(array, 0, num);
                  this.transferredBytes += num;
               }
            }
         }
      }
      finally
      {
         this.Reset();
         base.PollTimer.Enabled = false;
      }
   }
   /// <summary>
   /// Answers true whenever it cannot check: when indexing is off, for long paths, for reparse
   /// points, and when any step throws.
   /// </summary>
   protected bool HasEnoughDiskSpace(string a, long b)
   {
      try
      {
         if (!AppSettings.Instance.Indexing.Enabled)
         {
            return true;
         }
         if (LongPathFile.IsLongPath(a))
         {
            this.LogInfo(ResourceStrings.GetString(154548));
            return true;
         }
         if (LongPathFile.IsInReparsePoint(a))
         {
            this.LogInfo(ResourceStrings.GetString(154428));
            return true;
         }
         string a2;
         // The drive letter comes straight from "D:\x"-style paths; other paths are first expanded
         // with GetFullPath, and free space must be strictly greater than b.
         if (':' != a[1])
         {
            a2 = Path.GetFullPath(a).Substring(0, 1);
         }
         else
         {
            a2 = a.Substring(0, 1);
         }
         return new DriveInfo(a2).AvailableFreeSpace > b;
      }
      catch (Exception ex)
      {
         this.LogError(string.Format(ResourceStrings.GetString(154491), a, ex));
      }
      return true;
   }
   /// <summary>
   /// Only a connection that is a RuleChecker can block; when it asks for it, Secret is changed to
   /// a unique name before the download continues.
   /// </summary>
   protected override bool CanResolve
   {
      get
      {
         if (this.Connection != null)
         {
            RuleChecker checker = this.Connection as RuleChecker;
            if (checker != null)
            {
               bool flag;
               if (!checker.TryCheck(this.session, this.Identifier, this.Host, this.Secret, out flag))
               {
                  return false;
               }
               if (flag)
               {
                  this.Secret = this.BuildUniqueName(this.Secret);
               }
            }
         }
         return true;
      }
   }
   /// <summary>
   /// Does nothing without a stored time, and a failure to set it is logged rather than thrown.
   /// </summary>
   protected void SaveLastModified()
   {
      try
      {
         if (!this.LastModified.HasValue)
            return;
         LongPathFile.SetLastWriteTime(this.Secret, this.LastModified.Value);
      }
      catch (Exception ex)
      {
         this.LogError(string.Format(ResourceStrings.GetString(154240), this.LastModified, this.Secret, ex));
      }
   }
   /// <summary>
   /// Passed to ThrottledStream as its stop callback, so copying stops once the transfer is
   /// terminal.
   /// </summary>
   private bool IsCancelled()
   {
      return this.IsTerminal;
   }
   /// <summary>
   /// The trailing separator on the root stops a sibling such as "C:\out2" from matching "C:\out";
   /// the comparison ignores case.
   /// </summary>
   private static bool IsWithinDirectory(string directory, string path)
   {
      string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
   }
   private void DeleteTempFile()
   {
      new FileHandle(this.TempFilePath).Dispose();
   }
   /// <summary>
   /// Copies the event's m value into transferredBytes and sets j from IsTerminal on each event.
   /// </summary>
   private void OnProgress(object a, ajs b)
   {
      this.transferredBytes = b.m;
      b.j = this.IsTerminal;
   }
}
