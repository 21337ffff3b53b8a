/*
 * Downloads one resource to a temporary file and then places it at the path held in Secret.
 * Execute checks that the target resolves and that there is enough disk space, applies the
 * response and runs the base download. It then installs the file and, under the connection lock,
 * either finishes through CompleteDownload or moves the file.
 */
using System;

sealed class SessionTask : ResumableDownload
{
   public SessionTask(string key, Cookie cookie, string path,
             string label = null)
      : base(key, cookie, path,
             label)
   { }

   public override void Execute()
   {
      if (!CanResolve)
      {
         LogInfo(ResourceStrings.GetString(147705) + Secret + ResourceStrings.GetString(147472));
         return;
      }

      // This case throws instead of returning, so lack of space reaches the caller as an
      // exception.
      if (!HasEnoughDiskSpace(Secret, totalBytes))
      {
         throw new Exception(ResourceStrings.GetString(147468));
      }

      BinaryValue archive;
      ApplyResponse(out archive, true);
      if (archive != null)
      {
         ReportArchive(archive);
      }

      base.Execute();
      if (IsTerminal)
      {
         return;
      }

      TryInstall(resource.Security, TempFilePath, totalBytes, true);
      // The resolve check is repeated under the lock because state may have changed during the
      // base download.
      lock (Connection.SyncRoot)
      {
         if (!CanResolve)
         {
            LogInfo(ResourceStrings.GetString(147705) + Secret + ResourceStrings.GetString(147472));
            return;
         }

         if (transferOptions.AnyFlag)
         {
            try
            {
               // totalBytes holds transferOptions.Ticks only during CompleteDownload, and the
               // finally resets it to host.Size even if completion throws.
               totalBytes = transferOptions.Ticks;
               CompleteDownload(TempFilePath, Secret);
            }
            finally
            {
               totalBytes = host.Size;
            }
         }
         else
         {
            LongPathFile.MoveFile(TempFilePath, Secret);
         }
      }

      SaveLastModified();
      LogInfo(ResourceStrings.GetString(149403) + Identifier + ResourceStrings.GetString(149426) + Host
         + ResourceStrings.GetString(149424) + RangeDescription + ResourceStrings.GetString(149254) + Secret);
   }

   public override void Complete()
   {
      if (IsWaiting || IsSucceeded)
      {
         new FileHandle(TempFilePath).Dispose();
      }

      base.Complete();
   }

   public override void Pause()
   {
      base.Pause();
      // Unlike ChildTask, pausing here is followed by Discard and not by forwarding to a parent.
      Discard();
   }
}
