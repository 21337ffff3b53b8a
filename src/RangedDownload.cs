/*
 * Downloads one chunk of a remote file by HTTP range request into a temporary file, then moves
 * that file to its destination. Execute first gets the remote size and ETag, checks the ETag
 * against an expected value and clamps the start offset. It then widens the range by up to four
 * bytes on each side of the chunk. DownloadRange makes each request, pins it to the ETag and
 * checks the returned range and length. When the range does not start at zero, the file's first
 * bytes are also fetched into Preview, and progress is counted only for the main range.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;

internal sealed class RangedDownload : ResumableDownload {
    private readonly long chunkSize;
    private readonly string expectedETag;
    private long startOffset;
    private long chunkLength;
    private string eTag;
    private byte[] preview;
    public long StartOffset {
      get {
        return this.startOffset;
      }
      private set {
        this.startOffset = value;
      }
    }

    public long ChunkLength {
      get {
        return this.chunkLength;
      }
      private set {
        this.chunkLength = value;
      }
    }

    public long ChunkSize {
      get {
        return this.chunkSize;
      }
    }

    public string ETag {
      get {
        return this.eTag;
      }
      private set {
        this.eTag = value;
      }
    }

    public byte[] Preview {
      get {
        return this.preview;
      }
      private set {
        this.preview = value;
      }
    }

    public RangedDownload(
      string source,
      Cookie entry,
      string destination,
      long offset,
      long size,
      string knownETag)
      : base(source, entry, destination, (string) null)
    {
      if (offset < 0L)
        throw new ArgumentOutOfRangeException(ResourceStrings.GetString(153380));
      if (size <= 0L)
        throw new ArgumentOutOfRangeException(ResourceStrings.GetString(153380));
      // Valid sizes run from 1 to 2,147,483,639 bytes, and offsets start at 0. All three checks
      // throw with the same message.
      if (size > 2147483639L)
        throw new ArgumentOutOfRangeException(ResourceStrings.GetString(153380));
      this.StartOffset = offset;
      this.autoRetry = false;
      this.chunkSize = size;
      this.expectedETag = knownETag;
    }

    public override void Execute()
    {
      if (this.IsReady)
        return;
      this.SetStage(0);
      BinaryValue response = (BinaryValue) null;
      this.ApplyResponse(out response, false);
      if (response != null)
        this.ReportArchive(response);
      // Without a non-negative remote size the range cannot be planned, so the download stops
      // here.
      if (this.host.Size < 0L)
        throw new InvalidOperationException(ResourceStrings.GetString(153462));
      this.transferredBytes = 0L;
      System.Collections.Generic.Dictionary<string, string> m = this.resource.Headers;
      HttpResponseHeader responseHeader = HttpResponseHeader.ETag;
      string str;
      string name = responseHeader.ToString();
      DictionaryHelper.n<string, string>(m, name, out str);
      this.ETag = str;
      // When an expected ETag is given it must match exactly (ordinal comparison), so a changed
      // file is rejected before any bytes are read.
      if (!string.IsNullOrEmpty(this.expectedETag) && !string.Equals(this.expectedETag, this.ETag, StringComparison.Ordinal))
        throw new InvalidOperationException(ResourceStrings.GetString(153256));
      // An offset at or past the end moves to the start of the last chunk. With size 10,000 and
      // chunk 4,096, (9,999 / 4,096) × 4,096 = 8,192. An empty file gives 0.
      if (this.StartOffset >= this.host.Size)
        this.StartOffset = this.host.Size == 0L ? 0L : (this.host.Size - 1L) / this.chunkSize * this.chunkSize;
      this.ChunkLength = Math.Min(this.chunkSize, this.host.Size - this.StartOffset);
      // The range starts up to four bytes before the chunk and ends up to four bytes after it. For
      // size 10,000, offset 4,096 and chunk 4,096, RangeStart is 4,092 and four trailing bytes are
      // added, so totalBytes is 4,104, covering bytes 4,092 to 8,195.
      this.RangeStart = Math.Max(0L, this.StartOffset - 4L);
      this.totalBytes = this.ChunkLength + this.StartOffset - this.RangeStart + Math.Min(4L, this.host.Size - this.StartOffset - this.ChunkLength);
      if (this.RangeStart > 0L)
      {
        using (MemoryStream memoryStream = new MemoryStream())
        {
          // When the range skips the start of the file, the first four bytes (fewer for a tiny
          // file) are kept in Preview and are not counted as progress.
          this.DownloadRange((Stream) memoryStream, 0L, Math.Min(4L, this.host.Size), false);
          this.Preview = memoryStream.ToArray();
        }
      }
      // A stop during the preview ends the run before the temp file is touched.
      if (this.IsTerminal)
        return;
      using (FileStream fileStream = LongPathFile.OpenReadWrite(this.TempFilePath, FileMode.OpenOrCreate))
      {
        // Truncating discards any earlier partial data. With an empty remote file nothing is
        // requested, and an empty file is moved.
        fileStream.SetLength(0L);
        if (this.totalBytes > 0L)
          this.DownloadRange((Stream) fileStream, this.RangeStart, this.totalBytes, true);
      }
      if (this.IsTerminal)
        return;
      // The move happens only after the whole range was written and no stop was requested.
      LongPathFile.MoveFile(this.TempFilePath, this.Secret);
    }

    private void DownloadRange(Stream target, long offset, long count, bool countProgress)
    {
      HttpWebRequest request = this.CreateRequest2(ResourceStrings.GetString(153015), (string) null, new int?(-1), (string) null);
      // AddRange takes an inclusive end, which is why the last byte is offset + count - 1.
      request.AddRange(offset, offset + count - 1L);
      // If-Match makes the server refuse the request when the ETag has changed since Execute read
      // it.
      if (!string.IsNullOrEmpty(this.ETag))
        request.Headers[HttpRequestHeader.IfMatch] = this.ETag;
      using (HttpWebResponse httpWebResponse = this.GetValidResponse(request))
      {
        string expectedRange = FormattableString.Invariant(FormattableStringFactory.Create(ResourceStrings.GetString(153046), (object) offset, (object) (offset + count - 1L), (object) this.host.Size));
        // The response must be 206, and its Content-Range must equal the text formatted from
        // offset, last byte and total size, compared ignoring case.
        if (httpWebResponse.StatusCode != HttpStatusCode.PartialContent || !string.Equals(httpWebResponse.Headers[HttpResponseHeader.ContentRange], expectedRange, StringComparison.OrdinalIgnoreCase))
          throw new InvalidOperationException(ResourceStrings.GetString(153082));
        // The Content-Length is checked only when the server reported one.
        if (httpWebResponse.ContentLength >= 0L && httpWebResponse.ContentLength != count)
          throw new InvalidOperationException(ResourceStrings.GetString(153082));
        using (ThrottledStream throttledStream = new ThrottledStream(httpWebResponse.GetResponseStream(), this.RateLimitBytes, new Func<bool>(this.IsStopRequested)))
        {
          byte[] numArray = new byte[65536];
          long index = count;
          while (index > 0L && !this.IsTerminal)
          {
            // Each read is capped at 64 KiB or the bytes still owed, whichever is smaller, so no
            // more than count bytes are ever read.
            int num = throttledStream.Read(numArray, 0, (int) Math.Min((long) numArray.Length, index));
            // A zero-byte read before count bytes have arrived means the body ended short.
            if (num == 0)
              throw new EndOfStreamException(ResourceStrings.GetString(154398));
            target.Write(numArray, 0, num);
            index -= (long) num;
            if (countProgress)
              this.transferredBytes += (long) num;
          }
        }
      }
    }

    public override void Complete()
    {
      this.Discard();
      base.Complete();
    }

    /// <summary>
    /// Passed to ThrottledStream as its stop callback, which ties it to IsTerminal.
    /// </summary>
    private bool IsStopRequested() => this.IsTerminal;
}
