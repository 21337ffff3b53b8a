// LogPathsBase: the base of the requests that save and load the transfer queue: the queue file and its backup beside the settings.
using System.IO;

internal abstract class LogPathsBase : BaseRequest
{
    // The queue is saved and loaded with no account too (a first start has none yet).
    protected LogPathsBase() => this.requiresSession = false;

    /// <summary>The saved transfer queue.</summary>
    protected string DataFilePath => Path.Combine(((SettingsFile)AppSettings.Instance).FolderPath, "Queue.xml");

    /// <summary>The previous queue file, kept by File.Replace while a new one is written.</summary>
    protected string TempFilePath => this.DataFilePath + ".bak";
}
