public class MessageBase
{
    public string Text;

    public MessageBase()
    {
    }
}
