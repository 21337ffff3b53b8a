// DownloadTask: uploads one local file with a single PUT, after preparing it by the compression/encryption rules; the headers come from the header rules.
using System;
using System.IO;

internal sealed class DownloadTask : RemoteDocumentBase
{
    public DownloadTask(string bucket, string key, string localPath)
    {
        this.Identifier = bucket;
        this.Host = key;
        this.SourcePath = localPath;
        this.Secret = localPath;
        this.totalBytes = !string.IsNullOrEmpty(localPath) && LongPathFile.FileExists(localPath) ? LongPathFile.GetFileLength(localPath) : -1L;
    }

    protected override string BuildName() => base.BuildName() ?? "Uploading " + this.SourcePath + " to " + this.Identifier + "/" + this.Host;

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
        this.isDisabled = true;
        this.LoadCookiesAlt();
        this.RemoveHeader(this.SourcePath);
        if (this.Request != null)
        {
            this.WriteHeader();
        }
        this.AddChecksum(0L);
        string etag = this.SendFile(this.Secret, 0L, length);
        if (this.IsTerminal)
        {
            return;
        }
        this.Reset2();
        this.LogAndSetInfo("Uploaded " + this.SourcePath + " to " + this.Identifier + "/" + this.Host + (string.IsNullOrEmpty(etag) ? string.Empty : ", ETag " + etag));
    }
}
