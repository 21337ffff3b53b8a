// DownloadJob: uploads a large local file in parts (multipart upload) after preparing it by the compression/encryption rules; a paused upload resumes with the parts already sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

internal sealed class DownloadJob : RemoteDocumentBase
{
    public DownloadJob(string bucket, string key, string localPath, long partSize = 0L)
    {
        this.Identifier = bucket;
        this.Host = key;
        this.SourcePath = localPath;
        this.Secret = localPath;
        this.ReadBytes = partSize;
        this.totalBytes = !string.IsNullOrEmpty(localPath) && LongPathFile.FileExists(localPath) ? LongPathFile.GetFileLength(localPath) : -1L;
    }

    protected override string BuildName() => base.BuildName() ?? "Uploading " + this.SourcePath + " to " + this.Identifier + "/" + this.Host + " in parts";

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }
        this.LogDisplay();
        if (!this.IsReady2 && !LongPathFile.FileExists(this.SourcePath))
        {
            throw new FileNotFoundException("The file to upload is gone: " + this.SourcePath, this.SourcePath);
        }
        if (this.IsReady2 && (this.Secret == this.SourcePath || !LongPathFile.FileExists(this.Secret)))
        {
            // The prepared (compressed/encrypted) copy was dropped when the transfer stopped: prepare the file again.
            this.Reset2();
        }
        this.Reset();
        if (this.IsTerminal)
        {
            return;
        }
        long length = LongPathFile.GetFileLength(this.Secret);
        this.totalBytes = length;
        this.isDisabled = true;
        this.LoadCookiesAlt();
        this.RemoveHeader(this.SourcePath);
        if (this.Request != null)
        {
            this.WriteHeader();
        }
        if (this.ReadBytes <= 0)
        {
            this.ReadBytes = DownloadLauncher.e(length);
        }
        long partSize = this.ReadBytes;
        long count = Math.Max(1L, (length + partSize - 1) / partSize);
        KeyValuePair<string, string>[] headers = this.FormData.ToArray();

        var parts = new List<SegmentedDownload2>();
        var done = new AutoResetEvent(false);
        bool succeeded = false;
        for (int index = 1; index <= count; index++)
        {
            long offset = (index - 1) * partSize;
            this.Connection?.Retain();
            var part = new SegmentedDownload2(this.Identifier, this.Host, this.Secret, offset, index == count ? length - offset : partSize, index, count, headers)
            {
                session = this.session,
                Connection = this.Connection,
                RateLimitBytes = this.RateLimitBytes
            };
            part.Updated = (sender, args) => this.Session.Marker = ((SegmentedDownload2)sender).Session.Marker;
            part.Completed3 = (sender, args) =>
            {
                succeeded = true;
                done.Set();
            };
            part.Completed += (sender, args) =>
            {
                if (!((BaseRequest)sender).IsSucceeded)
                {
                    done.Set();
                }
            };
            parts.Add(part);
        }
        var plan = new SegmentPlan(parts.ToArray(), length) { Marker = this.Session.Marker };
        parts.ForEach(part => part.Session = plan);
        this.Session = plan;
        if (!string.IsNullOrEmpty(plan.Marker))
        {
            this.LoadUploadedParts(plan, partSize, length);
        }
        parts.ForEach(part => HookRegistry.HookOne.Dispatch(part));
        while (!done.WaitOne(1000))
        {
            this.transferredBytes = parts.Sum(part => part.transferredBytes);
            this.pendingBytes = parts.Sum(part => part.pendingBytes);
        }
        this.pendingBytes = 0;
        if (this.IsTerminal)
        {
            return;
        }
        if (!succeeded)
        {
            throw new Exception("Multipart upload failed.");
        }
        this.transferredBytes = length;
        this.Reset2();
        this.LogAndSetInfo("Uploaded " + this.SourcePath + " to " + this.Identifier + "/" + this.Host + " in " + count + " parts");
    }

    /// <summary>Holds the upload and its parts; started again, it goes on with the same upload id.</summary>
    public override void Cancel()
    {
        base.Cancel();
        this.Session.Hold();
    }

    /// <summary>ListParts of the upload being resumed: the parts already there with the expected size are not sent again.
    /// An upload the server no longer knows is started anew; a server that cannot list parts gets every part again.</summary>
    private void LoadUploadedParts(SegmentPlan plan, long partSize, long length)
    {
        string marker = null;
        try
        {
            do
            {
                this.ClearHeaders();
                this.ClearFormData();
                this.SetHeader("uploadId", plan.Marker);
                if (!string.IsNullOrEmpty(marker))
                {
                    this.SetHeader("part-number-marker", marker);
                }
                XmlDocument document = new XmlDocument();
                document.LoadXml(this.FetchWithKey(null, null));
                foreach (XmlElement part in document.GetElementsByTagName("Part").Cast<XmlElement>())
                {
                    int number = int.Parse(part["PartNumber"].InnerText);
                    long size = long.Parse(part["Size"].InnerText);
                    long expected = Math.Min(partSize, length - (number - 1) * partSize);
                    if (size == expected)
                    {
                        plan.SetPart(number, part["ETag"].InnerText);
                    }
                }
                bool truncated = string.Equals(document.GetElementsByTagName("IsTruncated").Cast<XmlNode>().Select(node => node.InnerText).FirstOrDefault(), "true", StringComparison.OrdinalIgnoreCase);
                marker = truncated ? document.GetElementsByTagName("NextPartNumberMarker").Cast<XmlNode>().Select(node => node.InnerText).FirstOrDefault() : null;
            }
            while (!string.IsNullOrEmpty(marker));
            this.LogInfo("Resuming the multipart upload " + plan.Marker + " of " + this.Identifier + "/" + this.Host);
        }
        catch (System.Net.WebException error)
        {
            this.HandleWebException(error);
            if (this.statusText == "MethodNotAllowed" || this.statusText == "NotImplemented")
            {
                this.LogInfo("The server cannot list the parts of " + plan.Marker + "; every part of " + this.Identifier + "/" + this.Host + " is sent again");
            }
            else if (this.statusText == "NoSuchUpload" || this.statusText == "NotFound")
            {
                this.LogInfo("The multipart upload " + plan.Marker + " is gone; starting " + this.Identifier + "/" + this.Host + " again");
                plan.Marker = null;
            }
            else
            {
                throw;
            }
            this.statusText = string.Empty;
            this.errorDetail = string.Empty;
        }
        finally
        {
            this.ClearHeaders();
            this.ClearFormData();
        }
    }
}
