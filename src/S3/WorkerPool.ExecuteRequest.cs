// WorkerPool's running of one request: state changes, retries and the handling of S3 errors.
using System;
using System.Net;
using System.Threading;

internal delegate void ContentChangedHandler(object sender, ValueEventArgs e);

internal sealed partial class WorkerPool
{
    /// <summary>Runs a request until it succeeds, fails for good, or is cancelled or paused; true on success.</summary>
    private static bool ExecuteRequest(BaseRequest request)
    {
        lock (request.runGate.SyncGate)
        {
            if (request.IsTerminal)
            {
                return false;
            }
            request.state = 1;
        }

        while (true)
        {
            request.attempts++;
            request.statusText = null;
            request.errorDetail = null;
            bool retryAllowed = true;
            try
            {
                request.Execute();
                lock (request.runGate.SyncGate)
                {
                    if (request.IsInitial)
                    {
                        request.state = 5;
                    }
                }
                return request.IsSucceeded;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (WebException error)
            {
                if (request.IsTerminal)
                {
                    return false;
                }
                bool withHeaders = request.persistCookies;
                HandleWebError(request, error);
                if (string.IsNullOrEmpty(request.statusText))
                {
                    request.statusText = error.Status.ToString();
                }
                if (string.IsNullOrEmpty(request.errorDetail))
                {
                    request.errorDetail = error.Message;
                }
                retryAllowed = !IsKnownScheme(request.statusText) || withHeaders != request.persistCookies;
            }
            catch (Exception error)
            {
                if (request.IsTerminal)
                {
                    return false;
                }
                request.errorDetail = error.Message;
                ExtractStatusFromDetail(request);
                retryAllowed = !IsKnownScheme(request.statusText);
                Logger.LogInfo(string.Format(ResourceStrings.GetString(190287), request.ErrorSummary, request.InstanceId));
            }

            lock (request.runGate.SyncGate)
            {
                if (request.IsTerminal)
                {
                    return false;
                }
                if (!retryAllowed || !request.autoRetry || request.attempts >= request.maxAttempts)
                {
                    request.state = 4;
                    return false;
                }
            }
            Thread.Sleep((int)Math.Min(200u * request.attempts, 2000u));
        }
    }
}
