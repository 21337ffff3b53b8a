/// <summary>
/// A condition value with no payload: its body serializes to an empty string, bodies written to it
/// are ignored, and it reports kind index 3.
/// </summary>
internal sealed class NullValue : ConditionBase
{
    public override int KindIndex => 3;

    protected override string ReadBody()
    {
        return string.Empty;
    }

    public override void WriteBody(string body)
    {
    }

    public override string Describe()
    {
        return ResourceStrings.GetString(193610);
    }
}
