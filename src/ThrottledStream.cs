using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

/// <summary>
/// Wraps a stream and limits the rate at which data passes through it.
/// </summary>
public sealed class ThrottledStream : Stream
{
    /// <summary>
    /// Identifies the 0 value for the <see cref="ThrottledStream.MaxBytesPerSecond"/> property, which means no limit.
    /// </summary>
    public const long DefaultRate=0;
    // Stream
    private readonly Stream baseStream;
    // Keep the base stream open when this stream is disposed.
    private readonly bool leaveOpen;
    private long maximumBytesPerSecond;
    private readonly Stopwatch stopwatch;
    /// <summary>
    /// Access these fields only under syncRoot. Together they form a byte bucket that holds at most
    /// one second's worth of bytes.
    /// </summary>
    private long instantBytesLastChecked; // stopwatch ticks at the last refill
    private long instantByteCeiling; // whole bytes that may pass now
    private double instantByteCount; // holds fractional portion of byte count
    private volatile bool canRead;
    private volatile bool canWrite;
    private readonly Func<bool> isCancelled;
    private readonly object syncRoot = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="ThrottledStream"/> class with no maximum rate.
    /// </summary>
    /// <param name="baseStream">The base stream to wrap.</param>
    public ThrottledStream(Stream baseStream) : this(baseStream,DefaultRate,false,true,true)
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ThrottledStream"/> class with a maximum rate.
    /// </summary>
    /// <param name="baseStream">The base stream to wrap.</param>
    /// <param name="maximumBytesPerSecond">maximum bytes per second</param>
    public ThrottledStream(Stream baseStream, long maximumBytesPerSecond) : this(baseStream, maximumBytesPerSecond, false, true, true)
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ThrottledStream"/> class.
    /// </summary>
    /// <param name="baseStream">The base stream to wrap.</param>
    /// <param name="maximumBytesPerSecond">maximum bytes per second</param>
    /// <param name="isCancelled">Call-back that returns true when the operation should be cancelled.</param>
    public ThrottledStream(Stream baseStream, long maximumBytesPerSecond,Func<bool> isCancelled):this(baseStream,maximumBytesPerSecond)
    {
        this.isCancelled = isCancelled;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="ThrottledStream"/> class.
    /// </summary>
    /// <param name="baseStream">The base stream to wrap.</param>
    /// <param name="maximumBytesPerSecond">maximum bytes per second</param>
    /// <param name="leaveOpen">A Boolean value indicating whether <paramref name="baseStream"/> should be left open when the <see cref="ThrottledStream"/> is disposed.</param>
    /// <param name="canRead">Throttle reading.</param>
    /// <param name="canWrite">Throttle writing.</param>
    public ThrottledStream(Stream baseStream, long maximumBytesPerSecond, bool leaveOpen,  bool canRead=true, bool canWrite=true)
    {
        if (baseStream==null)
        {
            throw new ArgumentNullException("baseStream");
        }
        if (maximumBytesPerSecond<0)
        {
            throw new ArgumentOutOfRangeException("maximumBytesPerSecond","The maximum number of bytes per second can't be negative.");
        }

        this.baseStream = baseStream;
        // The rate is read without the lock on the fast path, so every access goes through
        // Volatile.
        Volatile.Write(ref this.maximumBytesPerSecond, maximumBytesPerSecond);
        this.leaveOpen = leaveOpen;
        this.instantByteCount =0;
        this.instantByteCeiling = 0;
        this.canRead = canRead;
        this.canWrite = canWrite;
        stopwatch=Stopwatch.StartNew();
        instantBytesLastChecked = stopwatch.ElapsedTicks;

    }
    /// <summary>
    /// The throttling limit value.
    /// </summary>
    public long MaxBytesPerSecond
    {
        get { return Volatile.Read(ref maximumBytesPerSecond); }
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("value", "The maximum number of bytes per second can't be negative.");
            }
            // An unchanged rate keeps the current bucket. Otherwise, a burst already earned would
            // be dropped.
            if (Volatile.Read(ref maximumBytesPerSecond) == value)
                return; // no need to lock or change the value
            // A new rate starts with an empty bucket and a fresh time mark, so time that passed
            // under the old rate is not credited at the new one.
            lock (syncRoot)
            {
                instantBytesLastChecked = stopwatch.ElapsedTicks;
                instantByteCount = 0;
                instantByteCeiling = 0;
                Volatile.Write(ref maximumBytesPerSecond, value);
            }
        }
    }
    /// <summary>
    /// Indicates whether reads are throttled.
    /// </summary>
    public bool ThrottleReads
    {
        get { return canRead; }
        set { canRead = value; }
    }

    /// <summary>
    /// Indicates whether writes are throttled.
    /// </summary>
    public bool ThrottleWrites
    {
        get { return canWrite; }
        set { canWrite = value; }
    }

    /// <summary>
    /// Adds the bytes allowed by the time elapsed since the last call, keeping
    /// at most one second's worth available.
    /// </summary>
    /// <param name="bytesPerSecond">The current rate limit.</param>
    private void Throttle(long bytesPerSecond)
    {
        long stopwatchTicks= stopwatch.ElapsedTicks;
        long differTicks = stopwatchTicks - instantBytesLastChecked;

        // If no ticks have passed, there is nothing to add.
        if (differTicks <= 0)
        {
            return;
        }
        // The time mark moves forward even when the rate is zero, so a later non-zero rate does
        // not receive credit for that idle time.
        instantBytesLastChecked = stopwatchTicks;
        if (bytesPerSecond <= 0)
        {
            return;
        }
        // At 1000 bytes per second, 0.25 s adds 250.0 bytes. At 3 bytes per second, 0.1 s adds
        // 0.3, which waits in instantByteCount until it adds up to a whole byte.
        var elapsedSeconds = (double)differTicks / Stopwatch.Frequency;
        this.instantByteCount += elapsedSeconds * bytesPerSecond;
        if (this.instantByteCount >= 1)
        {
            var wholeBytes = (long)this.instantByteCount;
            this.instantByteCount -= wholeBytes;
            var instantByte = instantByteCeiling + wholeBytes;
            var instantByteMaximum = CalculateByte(bytesPerSecond);
            // The ceiling is capped at one second's worth, and at least 1, so a long idle spell
            // cannot allow an unlimited burst.
            instantByteCeiling = instantByte > instantByteMaximum ? instantByteMaximum : instantByte;
        }
    }
    private static long CalculateByte(long b)
    {
        return Math.Max(1, b);
    }
    /// <summary>
    /// Implements buffered throttling.
    /// </summary>
    /// <param name="requestedBytesCount">Number to bytes to transfer.</param>
    private void ThrottleBuffer(long requestedBytesCount)
    {
        const int maxSleepMs = 100;

        if (isCancelled != null && isCancelled())
            throw new OperationCanceledException();

        // With a rate of 0 there is no limit, and an empty request costs nothing.
        if (Volatile.Read(ref maximumBytesPerSecond) <= 0 || requestedBytesCount <= 0)
        {
            return;
        }

        while (true)
        {
            // Test at the top of every iteration.
            if (isCancelled != null && isCancelled())
                throw new OperationCanceledException();

            long bytesPerSecond;
            long bytesRemaining;
            // Refilling and taking bytes happen under one lock, so concurrent callers never spend
            // the same bytes twice.
            lock (syncRoot)
            {
                bytesPerSecond = Volatile.Read(ref maximumBytesPerSecond);
                if (bytesPerSecond <= 0)
                {
                    break;
                }

                Throttle(bytesPerSecond);

                // A request may be paid for in several installments across iterations. Whatever
                // the bucket holds is taken each time.
                var bytesRemovedCount = Math.Min(instantByteCeiling, requestedBytesCount);
                instantByteCeiling -= bytesRemovedCount;
                requestedBytesCount -= bytesRemovedCount;
                if (requestedBytesCount == 0)
                {
                    break;
                }
                bytesRemaining = requestedBytesCount;
            }

            // Figure the number of milliseconds to sleep.
            var sleepMilliseconds = Math.Ceiling(bytesRemaining * 1000.0 / bytesPerSecond);

            if (sleepMilliseconds < 1)
            {
                sleepMilliseconds = 1;
            }

            // Sleeping at most 100 ms at a time lets cancellation and rate changes take effect
            // quickly.
            Thread.Sleep(Math.Min(sleepMilliseconds > int.MaxValue ? int.MaxValue : (int)sleepMilliseconds, maxSleepMs));
        }
    }  

    /// <summary>
    /// Indicates whether reading is supported.
    /// </summary>
    public override bool CanRead
    {
        get { return baseStream.CanRead; }
    }
    /// <summary>
    /// Indicates whether seeking is supported.
    /// </summary>
    public override bool CanSeek
    {
        get { return baseStream.CanSeek; }
    }
    /// <summary>
    /// Indicates whether writing is supported.
    /// </summary>
    public override bool CanWrite
    {
        get { return baseStream.CanWrite; }
    }
    /// <summary>
    /// Length in bytes
    /// </summary>
    public override long Length
    {
        get { return baseStream.Length; }
    }
    /// <summary>
    /// Position within the stream
    /// </summary>
    public override long Position
    {
        get { return baseStream.Position; }
        set { baseStream.Position = value; }
    }
    /// <summary>
    /// Flush the base stream.
    /// </summary>
    public override void Flush()
    {
        baseStream.Flush();
    }
    /// <summary>
    /// Sets the position within the current base stream.
    /// </summary>
    /// <param name="offset">A byte offset relative to the <paramref name="origin"/>.</param>
    /// <param name="origin">A value of type <see cref="SeekOrigin"/> indicating the reference point used to obtain the new position.</param>
    /// <returns>The new position within the current base stream.</returns>
    public override long Seek(long offset, SeekOrigin origin)
    {
        return baseStream.Seek(offset, origin);
    }
    /// <summary>
    /// Sets the length of the base stream.
    /// </summary>
    /// <param name="distanceValue">
    /// The desired length of the current stream in bytes.
    /// </param>
    public override void SetLength(long distanceValue)
    {
        baseStream.SetLength(distanceValue);
    }

    /// <summary>
    /// Reads data from the base stream.
    /// </summary>
    /// <param name="buffers">
    /// An array of bytes. When this method returns, the buffer contains the specified
    /// byte array with the values between offset and (offset + count - 1) replaced
    /// by the bytes read from the base stream.
    /// </param>
    /// <param name="resp">
    /// The byte offset in buffer at which the read bytes will be placed.
    /// </param>
    /// <param name="reqv">
    /// The maximum number of bytes to read from the base stream.
    /// </param>
    /// <returns>
    /// The total number of bytes read into the buffer. This can be less than the
    /// number of bytes requested if that many bytes are not currently available,
    /// or zero (0) if the end of the stream has been reached.
    /// </returns>
    public override int Read(byte[] buffers, int resp, int reqv)
    {
        // Reads are charged after the fact, using the count actually returned. A short read or end
        // of stream costs only what arrived, and 0 costs nothing.
        var bytesRead = baseStream.Read(buffers, resp, reqv);

        if (canRead && bytesRead > 0)
        {
                ThrottleBuffer(bytesRead);
        }
        return bytesRead;
    }

    /// <summary>
    /// Writes data to the base stream.
    /// </summary>
    /// <param name="buffers">An array of bytes. </param>
    /// <param name="resp">The zero-based byte offset in buffer from which to begin copying bytes to the current stream.</param>
    /// <param name="reqv">The maximum number of bytes to be written to the current stream.</param>
    public override void Write(byte[] buffers, int resp, int reqv)
    {
        // Writes are charged before the data reaches the base stream. The caller blocks until the
        // bytes have been allowed.
        if (canWrite && reqv > 0)
        {
            ThrottleBuffer(reqv);
        }

        baseStream.Write(buffers, resp, reqv);
    }

    /// <summary>
    /// Releases the unmanaged resources and optionally releases the managed
    /// resources.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources;
    /// <c>false</c> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // Dispose of the underlying stream unless it is to be left open.
        if (disposing)
        {
            if(!leaveOpen)
            {
                // When leaveOpen is true, the caller remains responsible for disposing baseStream.
                baseStream.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Returns a <see cref="String" /> that represents this class.
    /// </summary>
    /// <returns>
    /// Returns a <see cref="String" /> that represents this class.
    /// </returns>
    public override string ToString()
    {
        return baseStream.ToString();
    }
}
