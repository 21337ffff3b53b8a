// FileDigestCheck: computes the checksum of a local file in the background (to see whether a file edited locally has changed).
using System.IO;

internal sealed class FileDigestCheck : BaseRequest
{
    private readonly string path;
    private readonly int algorithm;

    /// <summary>The file's checksum once the check has run.</summary>
    public Digest Status = Digest.Empty;

    protected override string BuildName() => "Computing the checksum of " + this.path;

    public FileDigestCheck(string path, int algorithm)
    {
        this.path = path;
        this.algorithm = algorithm;
        this.autoRetry = false;
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }
        this.LogDisplay();
        using (FileStream stream = LongPathFile.OpenRead(this.path, FileShare.ReadWrite))
        using (System.Security.Cryptography.HashAlgorithm hash = Digest.CreateAlgorithm(this.algorithm))
        {
            this.totalBytes = stream.Length;
            byte[] buffer = new byte[65536];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (this.IsTerminal)
                {
                    return;
                }
                hash.TransformBlock(buffer, 0, read, null, 0);
                this.transferredBytes += read;
            }
            hash.TransformFinalBlock(new byte[0], 0, 0);
            this.Status = new Digest(this.algorithm, hash.Hash);
        }
        this.LogAndSetInfo("Checksum of " + this.path + ": " + this.Status.Hex);
    }
}
