// SyncJob: one part of a multipart copy (UploadPartCopy of a byte range); the first part starts the upload, the last one to finish completes it.
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class SyncJob : RemoteDocumentBase
{
    private const string CopySourcePrefix = "x-amz-copy-source";

    private readonly string sourceBucket;
    private readonly Cookie source;
    private readonly long firstByte;
    private readonly long lastByte;
    private readonly int number;
    private readonly long count;
    private readonly KeyValuePair<string, string>[] targetHeaders;
    private readonly ProfileRecord2[] tags;

    /// <summary>Raised once the upload id is known (the parent keeps it with the queue).</summary>
    public EventHandler Updated;

    /// <summary>Raised by the part that completed the whole upload.</summary>
    public EventHandler Completed3;

    protected override string BuildName() => string.Format("Copying part {0} of {1} ({2}-{3}) of {4}/{5} to {6}/{7}", this.number, this.count, this.firstByte, this.lastByte, this.sourceBucket, this.source.Name, this.Identifier, this.Host);

    public SyncJob(string sourceBucket, Cookie source, long firstByte, long lastByte, int number, long count, string identifier, string host, SortedDictionary<string, string> headers, ProfileRecord2[] tags)
    {
        this.sourceBucket = sourceBucket;
        this.source = source;
        this.firstByte = firstByte;
        this.lastByte = lastByte;
        this.number = number;
        this.count = count;
        this.targetHeaders = (headers ?? new SortedDictionary<string, string>()).ToArray();
        this.tags = tags ?? new ProfileRecord2[0];
        this.totalBytes = lastByte - firstByte + 1;
        this.Identifier = identifier;
        this.Host = host;
        // A part is shown and saved with the queue through the transfer it belongs to.
        this.reportErrors = false;
    }

    /// <summary>The headers of CreateMultipartUpload: the target's, and the source's tags.</summary>
    private IEnumerable<KeyValuePair<string, string>> StartHeaders
    {
        get
        {
            IEnumerable<KeyValuePair<string, string>> headers = this.targetHeaders;
            if (this.tags.Any())
            {
                headers = headers.Concat(new[] { new KeyValuePair<string, string>("x-amz-tagging", new ItemSet(this.tags).ToJoinedString()) });
            }
            return headers;
        }
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }
        this.LogDisplay();
        lock (this.Session.SyncRoot)
        {
            if (string.IsNullOrEmpty(this.Session.Marker))
            {
                this.Session.Marker = this.StartMultipartUpload(this.StartHeaders);
            }
        }
        this.Updated?.Invoke(this, EventArgs.Empty);
        if (this.IsTerminal)
        {
            return;
        }
        if (!this.Session.HasPart(this.number))
        {
            this.Session.SetPart(this.number, this.CopyPart());
        }
        this.transferredBytes = this.totalBytes;
        if (this.Session.TryBeginComplete())
        {
            this.CompleteMultipartUpload();
            this.Completed3?.Invoke(this, EventArgs.Empty);
        }
        this.LogAndSetInfo(string.Format("Copied part {0} of {1} of {2}/{3}", this.number, this.count, this.Identifier, this.Host));
    }

    /// <summary>UploadPartCopy of this part's byte range; returns the part's ETag.</summary>
    private string CopyPart()
    {
        this.PreparePart(this.targetHeaders, this.number, true);
        this.AddFormValue(CopySourcePrefix, UrlHelper.UrlEncode("/" + this.sourceBucket + "/" + this.source.Name) + this.source.ValueHeader);
        this.AddFormValue(CopySourcePrefix + "-range", string.Format("bytes={0}-{1}", this.firstByte, this.lastByte));
        string etag = ReadElement(this.FetchPut(null, null), "ETag");
        if (string.IsNullOrEmpty(etag))
        {
            throw new Exception(string.Format("The server returned no ETag for part {0} of {1}/{2}", this.number, this.Identifier, this.Host));
        }
        return etag;
    }
}
