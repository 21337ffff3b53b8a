/*
 * Keeps a reference count that is changed only through atomic Interlocked calls, and raises
 * Released once NotifyIfReleased brings a persistent counter down to zero. Each instance also gets
 * its own InstanceId at construction.
 */
using System;
using System.Threading;

public class EntryEventArgs : EventArgs
{
    public RefCounter Entry { get; private set; }

    public EntryEventArgs(RefCounter entry)
    {
        this.Entry = entry;
    }
}

public class RefCounter
{
    public EventHandler<EntryEventArgs> Released;
    private static int seed;

    public long RefCount;
    public bool Persistent;
    public bool Retired;

    public int InstanceId { get; private set; }

    public void Retain()
    {
        Interlocked.Increment(ref RefCount);
    }

    public void RetainBy(long n)
    {
        Interlocked.Add(ref RefCount, n);
    }

    public void Release()
    {
        Interlocked.Decrement(ref RefCount);
    }

    public long GetCount()
    {
        return Interlocked.Read(ref RefCount);
    }

    public bool IsZero => Interlocked.Read(ref RefCount) == 0;

    public bool IsPositive => Interlocked.Read(ref RefCount) > 0;

    public bool IsNegative => Interlocked.Read(ref RefCount) < 0;

    public object SyncRoot = new object();
    public object Gate = new object();

    public RefCounter()
    {
        // Interlocked on the static seed keeps ids distinct under concurrent construction,
        // starting at 1.
        InstanceId = Interlocked.Increment(ref seed);
    }

    public void NotifyIfReleased()
    {
        if (!Persistent)
            return;

        // The sign checks and the decrement run together under SyncRoot, so two concurrent
        // NotifyIfReleased calls cannot interleave between them.
        lock (SyncRoot)
        {
            if (this.IsNegative)
                return;
            Release();
            if (IsPositive)
                return;
        }

        // Invoked outside the lock; for example, a count of 1 drops to 0 and fires.
        Released?.Invoke(this, new EntryEventArgs(this));
    }
}

public class PersistentRefCounter : RefCounter
{
    public PersistentRefCounter()
    {
        Persistent = true;
    }
}
