// IRunnable: a panel that is started when shown and stopped when hidden.
internal interface IRunnable
{
    void Start();
    void Stop();
}
