using System;
using System.IO;
using System.Threading;

public static class SingleInstance
{
    /// <summary>
    /// Win32 broadcast handle; posting to it delivers the message to every top-level window.
    /// </summary>
    const int HWND_BROADCAST = 0xFFFF;
    static readonly string UID = ResourceStrings.GetString(34682);
    public static readonly int ActivationMessage = NativeMethods.RegisterWindowMessage(ResourceStrings.GetString(34448), new object[] { ResourceStrings.GetString(34487) });
    static Mutex mutex = null;
    
    public static bool TryAcquire() {
        bool createdmutex;       
        // createdmutex is true only when this call created the named mutex; false means another
        // process already holds that name, so this one is a later instance.
        mutex = new Mutex(true, UID, out createdmutex);
        
        return createdmutex;
    }
    
    public static void SignalFirstInstance(string id) {
        // The id is written before the broadcast so the first instance can read it through
        // ReadStateFile once the message arrives.
        Write(id);
        NativeMethods.PostMessage((IntPtr)HWND_BROADCAST, ActivationMessage, IntPtr.Zero, IntPtr.Zero);
    }
    
    public static void Release() {
        mutex.ReleaseMutex();
    }
    
    static string TempFile { get { return Path.Combine(AppSettings.Instance.StoragePath, ResourceStrings.GetString(34798)); } }
        
    static void Write(string id) {
        int numTries = 1;
        
        // Up to five attempts, waiting 50, 100, 150, 200 and 250 ms after each failure; only the
        // fifth failure is logged, and a success exits without sleeping.
        while(true) {
            try {
                File.WriteAllText(TempFile, id);
                break;
            } catch(IOException ioe) {
                if(numTries >= 5)
                    Logger.LogWarning(ResourceStrings.GetString(34585) + ioe.Message);
            } catch (UnauthorizedAccessException uae) {
                if(numTries >= 5)
                    Logger.LogWarning(ResourceStrings.GetString(34585) + uae.Message);
            }
            
            Thread.Sleep(50 * numTries);
            
            numTries++;
            
            if(numTries > 5)
                break;
        }
    }
    
    public static string ReadStateFile() {
        // Returns null when no instance has written the file yet.
        if(!File.Exists(TempFile))
            return null;
            
        return File.ReadAllText(TempFile);
    }
}
