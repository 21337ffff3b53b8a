// SegmentPlan: the multipart upload or copy a transfer runs in parts: the upload id, the parts' jobs and the ETags they got.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

internal sealed class SegmentPlan
{
    /// <summary>The multipart upload id (kept with the queue so that a paused transfer resumes the same upload).</summary>
    public string Marker;

    private readonly BaseRequest[] segments;
    private readonly long totalBytes;
    private readonly SortedDictionary<int, string> partTags = new SortedDictionary<int, string>();

    /// <summary>Serialises the start of the upload and the completion between the parts.</summary>
    public readonly object SyncRoot = new object();

    public SegmentPlan() : this(new BaseRequest[0], 0L)
    {
    }

    public SegmentPlan(BaseRequest[] segments, long totalBytes)
    {
        this.segments = segments ?? new BaseRequest[0];
        this.totalBytes = totalBytes;
    }

    /// <summary>The total size of the parts.</summary>
    public long TotalBytes => this.totalBytes;

    /// <summary>The number of parts.</summary>
    public int Count => this.segments.Length;

    /// <summary>Whether a part is still running.</summary>
    public bool p => this.segments.Any(segment => segment.runGate.IsBusy);

    /// <summary>Whether a started upload has to be aborted when the transfer stops (it cannot be resumed later).</summary>
    public bool r => !string.IsNullOrEmpty(this.Marker) && !AppSettings.Instance.ResumeTransfers.Enabled;

    /// <summary>Runs an action once every part has stopped running.</summary>
    public void d(BaseRequest owner, Action action)
    {
        RunGate.RunWhenAllComplete(this.segments.Select(segment => segment.runGate).ToArray(), action);
    }

    /// <summary>Stops the parts that have not finished (Pause: the transfer is stopped).</summary>
    public void i()
    {
        foreach (BaseRequest segment in this.segments)
        {
            if (!segment.IsFinished && !segment.IsSucceeded)
            {
                segment.Pause();
            }
        }
    }

    /// <summary>Holds the parts that have not finished (they can be started again, and the upload goes on).</summary>
    public void Hold()
    {
        foreach (BaseRequest segment in this.segments)
        {
            if (!segment.IsFinished && !segment.IsSucceeded)
            {
                segment.Cancel();
            }
        }
    }

    /// <summary>Records the ETag of an uploaded or copied part.</summary>
    public void SetPart(int number, string etag)
    {
        lock (this.partTags)
        {
            this.partTags[number] = etag;
        }
    }

    /// <summary>Whether a part already has its ETag (uploaded before a pause, or found by ListParts).</summary>
    public bool HasPart(int number)
    {
        lock (this.partTags)
        {
            return this.partTags.ContainsKey(number);
        }
    }

    private bool completing;

    /// <summary>True once, for the part that finds every part's ETag recorded: it completes the upload.</summary>
    public bool TryBeginComplete()
    {
        lock (this.partTags)
        {
            if (this.completing || this.partTags.Count < this.segments.Length)
            {
                return false;
            }
            this.completing = true;
            return true;
        }
    }

    /// <summary>After a completion that failed: the next part that finds every ETag recorded completes the upload.</summary>
    public void CancelComplete()
    {
        lock (this.partTags)
        {
            this.completing = false;
        }
    }

    /// <summary>The body of CompleteMultipartUpload.</summary>
    public string BuildCompleteBody()
    {
        StringBuilder body = new StringBuilder("<CompleteMultipartUpload>");
        lock (this.partTags)
        {
            foreach (KeyValuePair<int, string> part in this.partTags)
            {
                body.AppendFormat("<Part><PartNumber>{0}</PartNumber><ETag>{1}</ETag></Part>", part.Key, SecurityElement.Escape(part.Value));
            }
        }
        return body.Append("</CompleteMultipartUpload>").ToString();
    }
}
