// Base of the object transfers (uploads, downloads, HEAD): server-side encryption headers, progress, copying and checksums of streams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal abstract class ThrottledTransfer : BaseRequest
{
    private const string EncryptionHeader = "x-amz-server-side-encryption";
    private const string CustomerAlgorithmHeader = "x-amz-server-side-encryption-customer-algorithm";
    private const string CustomerKeyHeader = "x-amz-server-side-encryption-customer-key";
    private const string CustomerKeyMd5Header = "x-amz-server-side-encryption-customer-key-MD5";
    private const string KmsKeyHeader = "x-amz-server-side-encryption-aws-kms-key-id";
    private const string BucketKeyHeader = "x-amz-server-side-encryption-bucket-key-enabled";

    private readonly System.Timers.Timer pollTimer;
    private long lastPolledBytes;

    /// <summary>Maximum transfer rate in bytes per second; 0 = no limit (ThrottledStream.DefaultRate).</summary>
    public long RateLimitBytes = ThrottledStream.DefaultRate;

    protected ThrottledTransfer()
    {
        this.pollTimer = new System.Timers.Timer(1000) { AutoReset = true, Enabled = false };
        this.pollTimer.Elapsed += this.OnPoll;
    }

    /// <summary>Samples the progress once a second while the transfer is working locally or on the wire.</summary>
    protected internal System.Timers.Timer PollTimer => this.pollTimer;

    /// <summary>Writes the rate of the last poll interval to pendingBytes (the queue's Speed column); 0 once stopped.</summary>
    private void OnPoll(object sender, System.Timers.ElapsedEventArgs e)
    {
        long bytes = System.Threading.Interlocked.Read(ref this.transferredBytes);
        bool sampling = this.pollTimer.Enabled && !this.IsTerminal;
        this.pendingBytes = sampling ? Math.Max(0, (long)((bytes - this.lastPolledBytes) * 1000 / this.pollTimer.Interval)) : 0;
        this.lastPolledBytes = bytes;
        if (this.IsTerminal)
        {
            this.pollTimer.Enabled = false;
        }
    }

    /// <summary>Whether the transfer can start (source there, target free); a transfer that cannot is paused.</summary>
    protected virtual bool CanResolve => true;

    /// <summary>The SSE-C keys (condition rules) that apply to this bucket and key.</summary>
    protected IEnumerable<BinaryValue> Archives => RuleStore.FindRules(3, this.Identifier, this.Host).OfType<BinaryValue>();

    /// <summary>Restarts the progress of the current step.</summary>
    public void Reset()
    {
        this.transferredBytes = 0;
        this.lastPolledBytes = 0;
        this.pendingBytes = 0;
    }

    /// <summary>Removes every server-side encryption header, before another one is chosen.</summary>
    public void WriteHeader()
    {
        this.RemoveFormValue(EncryptionHeader);
        this.RemoveFormValue(KmsKeyHeader);
        this.RemoveFormValue(BucketKeyHeader);
        this.RemoveFormValue(CustomerAlgorithmHeader);
        this.RemoveFormValue(CustomerKeyHeader);
        this.RemoveFormValue(CustomerKeyMd5Header);
    }

    /// <summary>Encrypts with keys managed by S3 (SSE-S3).</summary>
    protected void ReportNoDocuments()
    {
        this.AddFormValue(EncryptionHeader, "AES256");
    }

    /// <summary>Encrypts with a KMS key (SSE-KMS): the AWS managed key (Mode 0) or the key id in Text; Negated = S3 Bucket Key enabled.</summary>
    protected void ReportImage(TextCondition key)
    {
        if (key == null)
        {
            return;
        }
        this.AddFormValue(EncryptionHeader, "aws:kms");
        if (key.Mode != 0 && !string.IsNullOrEmpty(key.Text))
        {
            this.AddFormValue(KmsKeyHeader, key.Text);
        }
        this.AddFormValue(BucketKeyHeader, key.Negated ? "true" : "false");
    }

    /// <summary>Encrypts or reads with a customer-provided key (SSE-C).</summary>
    protected void ReportArchive(BinaryValue key)
    {
        if (key == null)
        {
            return;
        }
        this.AddFormValue(CustomerAlgorithmHeader, "AES256");
        this.AddFormValue(CustomerKeyHeader, key.Base64);
        this.AddFormValue(CustomerKeyMd5Header, key.Digest);
    }

    /// <summary>Copies a stream into another, counting the progress and sampling its rate; stops when the transfer is cancelled or paused.</summary>
    protected void CopyStream(Stream source, Stream target, bool flush)
    {
        byte[] buffer = new byte[65536];
        int read;
        this.lastPolledBytes = System.Threading.Interlocked.Read(ref this.transferredBytes);
        this.pollTimer.Enabled = true;
        try
        {
            while (!this.IsTerminal && (read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, read);
                if (flush)
                {
                    target.Flush();
                }
                System.Threading.Interlocked.Add(ref this.transferredBytes, read);
            }
            target.Flush();
        }
        finally
        {
            this.pollTimer.Enabled = false;
            this.pendingBytes = 0;
        }
    }

    /// <summary>The checksum of a stream with an algorithm of Digest, counting the progress while reading it.</summary>
    protected Digest ComputeChecksum(int algorithm, Stream stream, long length)
    {
        this.Reset();
        this.totalBytes = length;
        using (System.Security.Cryptography.HashAlgorithm hash = Digest.CreateAlgorithm(algorithm))
        {
            byte[] buffer = new byte[65536];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (this.IsTerminal)
                {
                    throw new OperationCanceledException();
                }
                hash.TransformBlock(buffer, 0, read, null, 0);
                System.Threading.Interlocked.Add(ref this.transferredBytes, read);
            }
            hash.TransformFinalBlock(new byte[0], 0, 0);
            return new Digest(algorithm, hash.Hash);
        }
    }

    /// <summary>A file name beside the given one that is not taken yet: "name (1).ext", "name (2).ext", ...</summary>
    protected string BuildUniqueName(string path)
    {
        string directory = Path.GetDirectoryName(path) ?? string.Empty;
        string name = Path.GetFileNameWithoutExtension(path);
        string extension = Path.GetExtension(path);
        for (int index = 1; ; index++)
        {
            string candidate = Path.Combine(directory, string.Format("{0} ({1}){2}", name, index, extension));
            if (!File.Exists(candidate) && !Directory.Exists(candidate))
            {
                return candidate;
            }
        }
    }
}
