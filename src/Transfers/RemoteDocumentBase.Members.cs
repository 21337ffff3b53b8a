// RemoteDocumentBase's members that its file lacks: the encryption an upload or copy gets from the encryption rules, and the requests of uploads and multipart uploads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;

internal abstract partial class RemoteDocumentBase
{
    private const string CopySourcePrefix = "x-amz-copy-source";
    private const string MetadataDirective = "x-amz-metadata-directive";
    private const string ContentMd5 = "Content-MD5";
    private const string CustomerKeyPrefix = "x-amz-server-side-encryption-customer-";

    /// <summary>The encryption rules (kind 3) that apply to the target bucket and key.</summary>
    protected ConditionBase[] Candidates => RuleStore.FindRules(3, this.Identifier, this.Host).OfType<ConditionBase>().ToArray();

    /// <summary>Sets the server-side encryption headers of the first encryption rule that applies (none when no rule does).</summary>
    protected virtual void ReportIssues()
    {
        ConditionBase rule = this.Candidates.FirstOrDefault();
        if (rule == null)
        {
            return;
        }
        ((ThrottledTransfer)this).WriteHeader();
        switch (rule.KindIndex)
        {
            case 0:
                this.ReportNoDocuments();
                break;
            case 1:
                this.ReportImage(rule as TextCondition);
                break;
            case 2:
                this.ReportArchive(rule as BinaryValue);
                break;
        }
    }

    /// <summary>PUTs a byte range of a local file as the request's body (the object, or a part), at the transfer's rate limit;
    /// returns the ETag, or null when the transfer was stopped.</summary>
    protected string SendFile(string path, long offset, long length)
    {
        ((ThrottledTransfer)this).Reset();
        this.totalBytes = length;
        HttpWebRequest request = this.CreateRequest2("PUT", "UNSIGNED-PAYLOAD", -1, null);
        request.ContentLength = length;
        request.AllowWriteStreamBuffering = false;
        this.PollTimer.Enabled = true;
        try
        {
            using (FileStream file = LongPathFile.OpenRead(path, FileShare.ReadWrite))
            {
                file.Position = offset;
                using (ThrottledStream source = new ThrottledStream(file, this.RateLimitBytes, () => this.IsTerminal))
                using (Stream body = request.GetRequestStream())
                {
                    byte[] buffer = new byte[65536];
                    long left = length;
                    while (left > 0 && !this.IsTerminal)
                    {
                        int read = source.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                        if (read <= 0)
                        {
                            throw new EndOfStreamException(string.Format("{0} ended {1} bytes early.", path, left));
                        }
                        body.Write(buffer, 0, read);
                        left -= read;
                        System.Threading.Interlocked.Add(ref this.transferredBytes, read);
                    }
                }
            }
            if (this.IsTerminal)
            {
                request.Abort();
                return null;
            }
            using (HttpWebResponse response = this.GetValidResponse(request))
            {
                return response.Headers["ETag"];
            }
        }
        finally
        {
            this.PollTimer.Enabled = false;
            this.pendingBytes = 0;
        }
    }

    /// <summary>CreateMultipartUpload with the object's headers (metadata, storage class, encryption, tags, lock); returns the upload id.</summary>
    protected string StartMultipartUpload(IEnumerable<KeyValuePair<string, string>> headers)
    {
        this.ClearHeaders();
        this.ClearFormData();
        foreach (KeyValuePair<string, string> header in headers)
        {
            if (!header.Key.StartsWith(CopySourcePrefix, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(header.Key, MetadataDirective, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(header.Key, ContentMd5, StringComparison.OrdinalIgnoreCase))
            {
                this.AddFormValue(header.Key, header.Value);
            }
        }
        this.SetHeader("uploads", null);
        string uploadId = ReadElement(this.FetchPost(null, null), "UploadId");
        if (string.IsNullOrEmpty(uploadId))
        {
            throw new Exception("The server did not return an upload id for " + this.Identifier + "/" + this.Host);
        }
        this.LogInfo("Started the multipart upload " + uploadId + " of " + this.Identifier + "/" + this.Host);
        return uploadId;
    }

    /// <summary>Sets the headers one part of a multipart upload sends: the customer key (SSE-C) of the object, part number and upload id.</summary>
    protected void PreparePart(IEnumerable<KeyValuePair<string, string>> headers, int number, bool copy)
    {
        this.ClearHeaders();
        this.ClearFormData();
        foreach (KeyValuePair<string, string> header in headers)
        {
            if (header.Key.StartsWith(CustomerKeyPrefix, StringComparison.OrdinalIgnoreCase)
                || (copy && header.Key.StartsWith(CopySourcePrefix + "-server-side-encryption-customer-", StringComparison.OrdinalIgnoreCase)))
            {
                this.AddFormValue(header.Key, header.Value);
            }
        }
        this.SetHeader("partNumber", number.ToString());
        this.SetHeader("uploadId", this.Session.Marker);
    }

    /// <summary>CompleteMultipartUpload with every part's ETag; the upload id is then forgotten.</summary>
    protected void CompleteMultipartUpload()
    {
        this.ClearHeaders();
        this.ClearFormData();
        this.SetHeader("uploadId", this.Session.Marker);
        try
        {
            string text = this.FetchPost(this.Session.BuildCompleteBody(), -1);
            if (!string.IsNullOrEmpty(text) && text.Contains("<Error>"))
            {
                throw new Exception("Completing the multipart upload of " + this.Identifier + "/" + this.Host + " failed: " + text);
            }
        }
        catch
        {
            // The part's retry completes the upload again.
            this.Session.CancelComplete();
            throw;
        }
        this.Session.Marker = null;
        this.LogInfo("Completed the multipart upload of " + this.Identifier + "/" + this.Host);
    }

    /// <summary>The first element of a name in an XML document (an S3 response).</summary>
    protected static string ReadElement(string xml, string name)
    {
        if (string.IsNullOrEmpty(xml))
        {
            return null;
        }
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        return document.GetElementsByTagName(name).Cast<XmlNode>().Select(node => node.InnerText).FirstOrDefault();
    }
}
