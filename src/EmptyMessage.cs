public class EmptyMessage : MessageBase
{
    public EmptyMessage()
    {
    }
}
