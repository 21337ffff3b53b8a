// SegmentedDownload2: one part of a multipart upload (UploadPart of a byte range of the prepared file); the first part starts the upload, the last one to finish completes it.
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class SegmentedDownload2 : RemoteDocumentBase
{
    private readonly long offset;
    private readonly long length;
    private readonly int number;
    private readonly long count;
    private readonly KeyValuePair<string, string>[] objectHeaders;

    /// <summary>Raised once the upload id is known (the parent keeps it with the queue).</summary>
    public EventHandler Updated;

    /// <summary>Raised by the part that completed the whole upload.</summary>
    public EventHandler Completed3;

    protected override string BuildName() => string.Format("Uploading part {0} of {1} of {2} to {3}/{4}", this.number, this.count, this.Secret, this.Identifier, this.Host);

    public SegmentedDownload2(string bucket, string key, string path, long offset, long length, int number, long count, IEnumerable<KeyValuePair<string, string>> headers)
    {
        this.Identifier = bucket;
        this.Host = key;
        this.Secret = path;
        this.SourcePath = path;
        this.offset = offset;
        this.length = length;
        this.number = number;
        this.count = count;
        this.objectHeaders = (headers ?? new KeyValuePair<string, string>[0]).ToArray();
        this.totalBytes = length;
        // A part is shown and saved with the queue through the transfer it belongs to.
        this.reportErrors = false;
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
                this.Session.Marker = this.StartMultipartUpload(this.objectHeaders);
            }
        }
        this.Updated?.Invoke(this, EventArgs.Empty);
        if (this.IsTerminal)
        {
            return;
        }
        if (!this.Session.HasPart(this.number))
        {
            this.PreparePart(this.objectHeaders, this.number, false);
            string etag = this.SendFile(this.Secret, this.offset, this.length);
            if (this.IsTerminal)
            {
                return;
            }
            if (string.IsNullOrEmpty(etag))
            {
                throw new Exception(string.Format("The server returned no ETag for part {0} of {1}/{2}", this.number, this.Identifier, this.Host));
            }
            this.Session.SetPart(this.number, etag);
        }
        this.transferredBytes = this.length;
        if (this.Session.TryBeginComplete())
        {
            this.CompleteMultipartUpload();
            this.Completed3?.Invoke(this, EventArgs.Empty);
        }
        this.LogAndSetInfo(string.Format("Uploaded part {0} of {1} of {2} to {3}/{4}", this.number, this.count, this.Secret, this.Identifier, this.Host));
    }
}
