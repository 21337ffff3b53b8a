// Makes unique ids: names of new accounts and buckets, unique file names, the machine id.
using System;

internal sealed class IdGenerator
{
    public static readonly IdGenerator Instance = new IdGenerator();

    private IdGenerator() { }

    // A new unique id: 32 lowercase hexadecimal digits.
    public string NextId()
    {
        return Guid.NewGuid().ToString("N");
    }
}
