internal sealed class EmptyCondition : ConditionBase
{
    public override int KindIndex { get { return 0; } }

    protected override string ReadBody()
    {
        return string.Empty;
    }

    public override void WriteBody(string body)
    {
    }

    public override string Describe()
    {
        return ResourceStrings.GetString(193995);
    }
}
