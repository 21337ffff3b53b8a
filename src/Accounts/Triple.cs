// Triple: three values kept together (used while reading sections of an INI file).
internal sealed class Triple<T1, T2, T3>
{
    public readonly T1 First;
    public readonly T2 Second;
    public readonly T3 Third;

    public Triple(T1 first, T2 second, T3 third)
    {
        First = first;
        Second = second;
        Third = third;
    }
}
