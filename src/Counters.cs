/// <summary>
/// Plain holder of three int counts and two long totals, all public fields.
/// </summary>
internal sealed class Counters
{
    public int FirstCount;
    public int SecondCount;
    public int ThirdCount;
    public long FirstTotal;
    public long SecondTotal;
}
