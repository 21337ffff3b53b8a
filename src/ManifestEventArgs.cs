using System;

/// <summary>
/// Manifest is a public writable field and the constructor accepts null.
/// </summary>
internal sealed class ManifestEventArgs : EventArgs
{
    public Manifest Manifest;
    public ManifestEventArgs(Manifest manifest)
    {
        this.Manifest = manifest;
    }
}
