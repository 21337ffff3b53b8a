public class TextMessage : MessageBase
{
    public string Payload;

    public TextMessage(string payload)
    {
        Payload = payload;
    }
}
