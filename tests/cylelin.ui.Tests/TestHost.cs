using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shared state of the test run: a settings folder of its own, and the S3 stand-in (stubs/s3rver) on 127.0.0.1.
internal static class TestHost
{
    public static readonly string SettingsFolder = Path.Combine(Path.GetTempPath(), "cylelin-tests-" + Guid.NewGuid().ToString("N"));
    private static readonly Lazy<string> s3 = new Lazy<string>(StartS3);

    static TestHost()
    {
        Directory.CreateDirectory(SettingsFolder);
        Environment.SetEnvironmentVariable("CYLELIN_SETTINGS_DIR", SettingsFolder);
    }

    public static void Init() { }

    // Address of s3rver, started once for the run and stopped when the test process ends.
    public static string S3Endpoint => s3.Value;

    private static string StartS3()
    {
        string data = Path.Combine(SettingsFolder, "s3data");
        Directory.CreateDirectory(data);
        return StartStub("s3rver", "server.js --address 127.0.0.1 --port {0} --directory \"" + data + "\" --silent");
    }

    // Starts a stand-in of stubs/ (node, arguments with {0} for a free port) and waits until it listens; it ends with the run.
    public static string StartStub(string folder, string arguments)
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (root != null && !Directory.Exists(Path.Combine(root, "stubs", folder)))
            root = Path.GetDirectoryName(root);
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // A shell watches the test process and ends the stand-in with it (Mono's test host raises no ProcessExit).
        string watch = "node " + string.Format(arguments, port) + " & child=$!; while kill -0 " + Process.GetCurrentProcess().Id
            + " 2>/dev/null && kill -0 $child 2>/dev/null; do sleep 1; done; kill $child 2>/dev/null";
        Process.Start(new ProcessStartInfo("/bin/sh", "-c '" + watch + "'")
        { WorkingDirectory = Path.Combine(root, "stubs", folder), UseShellExecute = false });
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", port)) return "http://127.0.0.1:" + port; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new InvalidOperationException(folder + " did not start");
    }

    // Test data put straight into the stand-in (s3rver takes unsigned requests).
    public static void PutObject(string bucket, string key, string body)
    {
        var request = (HttpWebRequest)WebRequest.Create(S3Endpoint + "/" + bucket + "/" + Uri.EscapeDataString(key).Replace("%2F", "/"));
        request.Method = "PUT";
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
        using (Stream stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
        request.GetResponse().Close();
    }

    // A header s3rver answers to a HEAD of an object, or null. (s3rver rewrites an object's metadata file in place while
    // a copy runs: a HEAD that meets it half written gets a 500, read as "busy".)
    public static string Header(string bucket, string key, string name)
    {
        var request = WebRequest.Create(S3Endpoint + "/" + bucket + "/" + key);
        request.Method = "HEAD";
        try
        {
            using (var response = (HttpWebResponse)request.GetResponse())
                return response.Headers[name];
        }
        catch (WebException e) when (e.Response != null && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.InternalServerError)
        {
            return "busy";
        }
    }

    // The keys of a bucket, from s3rver's own listing.
    public static string[] Keys(string bucket)
    {
        using (var response = WebRequest.Create(S3Endpoint + "/" + bucket).GetResponse())
        {
            var xml = System.Xml.Linq.XDocument.Load(response.GetResponseStream());
            return xml.Descendants().Where(e => e.Name.LocalName == "Key").Select(e => e.Value).OrderBy(k => k, StringComparer.Ordinal).ToArray();
        }
    }
}
