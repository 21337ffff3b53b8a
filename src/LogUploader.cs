/*
 * Packs the log files and a summary of system and sender details into one archive, trims the
 * archive if it is too large, and uploads it over HTTP with the sender fields in the request
 * address. Execute runs the steps in order: CreateArchive sets FilePath, ShrinkArchive reads
 * FilePath and sets uploadPath, and UploadFile sends the file that uploadPath names. Each failure
 * goes through Fail, which logs, reports and throws, so later steps do not run. Progress text goes
 * out through LastMessage and the StatusChanged event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

internal sealed class LogUploader : CommandBase
{
    private string filePath;
    private readonly string senderName;
    private readonly string senderEmail;
    private readonly string comment;
    private readonly string systemInfo;
    /// <summary>
    /// Set by ShrinkArchive to either FilePath or the trimmed copy, and read afterwards by Execute
    /// for the upload and the final log line.
    /// </summary>
    private string uploadPath;
    /// <summary>
    /// The event carries no data, so handlers read LastMessage for the newest status text.
    /// </summary>
    public EventHandler StatusChanged;
    public string LastMessage;

    public string FilePath
    {
      get => this.filePath;
      private set => this.filePath = value;
    }

    protected override string BuildName() => ResourceStrings.GetString(162210);

    public LogUploader(string senderName, string senderEmail, string comment, string systemInfo)
    {
      this.senderName = senderName;
      this.senderEmail = senderEmail;
      this.comment = comment;
      this.systemInfo = systemInfo;
    }

    public override void Execute()
    {
      if (this.IsReady)
        return;
      this.LogDisplay();
      try
      {
        this.ReportStatus("Packing the log files...");
        this.CreateArchive();
        this.ShrinkArchive();
      }
      catch (System.Exception ex)
      {
        // Fail always throws, so a packing error ends Execute here with an
        // InvalidOperationException that wraps the cause.
        this.Fail("Could not pack the log files: " + ex.Message, ex);
      }
      try
      {
        this.ReportStatus("Uploading the log files...");
        this.UploadFile(this.uploadPath);
      }
      catch (WebException ex)
      {
        // Only a WebException becomes a reported failure here; any other exception from the upload
        // leaves Execute as it is.
        this.Fail("Could not upload the log files: " + ex.Message, ex);
      }
      this.ReportStatus("The log files were sent.");
      this.LogAndSetInfo("Log files uploaded: " + this.uploadPath);
    }

    private void CreateArchive()
    {
      // The name is formatted from the current time and a new GUID, so repeated runs get distinct
      // archive paths in the settings folder.
      string path = Path.Combine(((SettingsFile) AppSettings.Instance).FolderPath, string.Format(ResourceStrings.GetString(143720), (object) DateTime.Now, (object) Guid.NewGuid()));
      string directoryName = Logger.LogDirectory.FullName;
      string str1 = Path.Combine(directoryName, ResourceStrings.GetString(143593));
      // The trailing separator makes the prefix test below match only files inside that subfolder,
      // not sibling names that merely begin the same way.
      string str2 = string.Concat(str1, Path.DirectorySeparatorChar.ToString());
      using (DocumentWriter archive = new DocumentWriter() { rl_ = ResultCode.Invalid, rm_ = CompressionSize.Small })
      {
        // The first entry joins systemInfo, senderName, senderEmail and comment in that order,
        // with one resource separator between each pair.
        archive.r(ResourceStrings.GetString(143389), this.systemInfo + ResourceStrings.GetString(145292) + this.senderName + ResourceStrings.GetString(145292) + this.senderEmail + ResourceStrings.GetString(145292) + this.comment);
        foreach (string file in Directory.EnumerateFiles(directoryName, ResourceStrings.GetString(145343), SearchOption.AllDirectories))
        {
          if (!file.StartsWith(str2, StringComparison.OrdinalIgnoreCase))
          {
            // Folder of the file relative to the log directory: a file at Logs\old\x.log under
            // Logs gives "old", and a top-level file gives an empty string.
            string str3 = Path.GetDirectoryName(file).Substring(directoryName.Length).TrimStart(Path.DirectorySeparatorChar);
            archive.d(file, str3);
          }
        }
        archive.cq(path);
        // FilePath is assigned only after the archive has been written to path.
        this.FilePath = path;
      }
    }

    private void ShrinkArchive()
    {
      long length = new FileInfo(this.FilePath).Length;
      // 47,185,920 bytes is 45 MiB. An archive at or under that size is uploaded unchanged.
      if (length <= 47185920L)
      {
        this.uploadPath = this.FilePath;
        return;
      }
      using (DocumentWriter archive = DocumentWriter.bv(this.FilePath))
      {
        // Candidates exclude entries with di set and entries whose rb_ starts with a resource
        // prefix. They are ordered by qq_ and then by rb_ ignoring case, so the earliest go first.
        FileStats[] array = ((IEnumerable<FileStats>) archive.sr_).Where<FileStats>((Func<FileStats, bool>) (a => !a.di && !a.rb_.StartsWith(ResourceStrings.GetString(143001), StringComparison.OrdinalIgnoreCase))).OrderBy<FileStats, DateTime>((Func<FileStats, DateTime>) (b => b.qq_)).ThenBy<FileStats, string>((Func<FileStats, string>) (c => c.rb_), (IComparer<string>) StringComparer.OrdinalIgnoreCase).ToArray<FileStats>();
        int index = 0;
        // Each removal subtracts the entry's de from the running size, and the last candidate is
        // never removed. For example, a 50 MiB archive with 3 MiB candidates loses two of them (47
        // MiB, then 44 MiB) before the loop stops.
        while (length > 47185920L && index < array.Length - 1)
        {
          FileStats entry = array[index++];
          length -= entry.de;
          archive.aw(entry);
        }
        // This happens only with fewer than two candidates. The untrimmed archive is then sent.
        if (index == 0)
        {
          this.uploadPath = this.FilePath;
          return;
        }
        // The trimmed path differs only in extension, so FilePath still names the untrimmed
        // archive.
        string str = Path.ChangeExtension(this.FilePath, ResourceStrings.GetString(145141));
        archive.cq(str);
        this.uploadPath = str;
        this.ReportStatus(string.Format(ResourceStrings.GetString(145120), (object) index) + ResourceStrings.GetString(144959));
      }
    }

    protected void UploadFile(string a)
    {
      using (WebClient webClient = new LogUploader.UploadClient())
      {
        // The sender name, email and comment are URL-encoded and appended to the export endpoint
        // between fixed resource pieces.
        string fileName = Endpoints.ExportUrl + ResourceStrings.GetString(144641) + UrlHelper.UrlEncode(this.senderName) + ResourceStrings.GetString(140446) + UrlHelper.UrlEncode(this.senderEmail) + ResourceStrings.GetString(143116) + UrlHelper.UrlEncode(this.comment);
        webClient.UploadFile(fileName, a);
      }
    }

    private void Fail(string message, System.Exception error = null)
    {
      // The state moves to 4 only from the initial state, and only while the run gate's lock is
      // held.
      lock (this.runGate.SyncGate)
      {
        if (this.IsInitial)
          this.state = 4;
      }
      this.LogWarning(message);
      this.ReportStatus(message + ResourceStrings.GetString(143140));
      // Always throws with the original error as the inner exception, so no caller continues past
      // Fail.
      throw new InvalidOperationException(message, error);
    }

    private void ReportStatus(string message)
    {
      // LastMessage is set before the event is raised, so handlers see the new text.
      this.LastMessage = message;
      // Copying the delegate into a local first means a handler removed between the null check and
      // the call cannot cause a null invocation.
      EventHandler statusChanged = this.StatusChanged;
      if (statusChanged == null)
        return;
      statusChanged.Invoke((object) this, EventArgs.Empty);
    }

    private class UploadClient : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
          // Every request this client makes passes through RequestSettings.ApplyTo before it is
          // sent.
          HttpWebRequest webRequest = (HttpWebRequest) base.GetWebRequest(address);
          RequestSettings.ApplyTo(webRequest, null, true);
          return (WebRequest) webRequest;
        }
    }
}
