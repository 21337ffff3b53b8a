/*
 * Names the states a task can be in, including an Unknown state.
 */
namespace cylelin.lib
{
    public enum TaskState
    {
        Queued,
        Running,
        Stopped,
        Canceled,
        Failed,
        Succeded,
        Unknown
    }
}
