// ISessionContext: marks a settings panel that works on the current session's settings (no members are called through it).
internal interface ISessionContext
{
}
