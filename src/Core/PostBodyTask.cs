// Sends a crash report's text to the crash report receiver (Endpoints.CrashReportUrl).
using System;
using System.IO;
using System.Net;
using System.Text;

internal sealed class PostBodyTask
{
    private readonly string body;

    public PostBodyTask(string body)
    {
        this.body = body ?? string.Empty;
    }

    public void Execute()
    {
        try
        {
            var request = (HttpWebRequest)WebRequest.Create(Endpoints.CrashReportUrl);
            request.Method = "POST";
            request.ContentType = "text/plain; charset=utf-8";
            request.UserAgent = Messages.DefaultText;
            request.Timeout = 30000;
            byte[] data = Encoding.UTF8.GetBytes(this.body);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            using (request.GetResponse())
            {
            }
            Logger.LogInfo("The crash report was sent.");
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Cannot send the crash report: " + ex.Message);
        }
    }
}
