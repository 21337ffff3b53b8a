/*
 * Provides two helpers: hex text conversion, and a streaming 128-bit digest built on the
 * framework's HashAlgorithm base. The digest keeps its running state in one DigestState object.
 * HashCore feeds bytes through Update, which fills a 64-byte buffer and runs Transform once per
 * full block. HashFinal calls Finish, which pads the message, appends its bit length, writes the
 * 16-byte result and wipes the state. A finalized instance rejects more data until Initialize
 * resets it.
 */
using System;
using System.Text.RegularExpressions;

internal static class HexConverter
{
    /// <summary>
    /// Anchored at both ends, so a single non-hex character anywhere makes the whole string fail.
    /// </summary>
    private static readonly Regex hexPattern = new Regex(@"^[a-fA-F0-9]+$", RegexOptions.Compiled);

    /// <summary>
    /// BitConverter yields text such as "0A-FF"; dropping the dashes and lowering gives "0aff", two
    /// characters per byte.
    /// </summary>
    public static string ToHexString(byte[] data) => BitConverter.ToString(data).Replace("-", string.Empty).ToLowerInvariant();

    /// <summary>
    /// Every bad input (null or empty, odd length, non-hex characters) returns an empty array
    /// instead of throwing, so callers cannot tell failure apart from empty input.
    /// </summary>
    public static byte[] FromHexString(string hex)
    {
        int index;
        string pair;

        // The double negation reduces to string.IsNullOrEmpty(hex).
        if (!string.IsNullOrEmpty(hex) == false)
            return new byte[0];

        // Odd lengths are rejected before parsing because each byte needs exactly two characters.
        if (hex.Length % 2 != 0)
            return new byte[0];

        if (!IsValidHex(hex))
            return new byte[0];

        var result = new byte[hex.Length / 2];
        // Example: "0aFF" has length 4, so result has 2 bytes; pairs "0a" and "FF" parse in base
        // 16 to 10 and 255.
        for (index = 0; index < result.Length; index++)
        {
            pair = hex.Substring(index * 2, 2);
            result[index] = Convert.ToByte(pair, 16);
        }

        return result;
    }

    public static bool IsValidHex(string hex) => !string.IsNullOrEmpty(hex) && hexPattern.IsMatch(hex);

    /// <summary>
    /// The length is counted in characters, so a 16-byte value needs length 32.
    /// </summary>
    public static bool IsValidHexOfLength(string hex, int length) => IsValidHex(hex) && hex.Length == length;
}

internal sealed class DigestAlgorithm : System.Security.Cryptography.HashAlgorithm
{
    /// <summary>
    /// Set by any HashCore call, even one with zero bytes; the Hash getter uses it to choose which
    /// exception to throw.
    /// </summary>
    private bool hasData;
    private bool isFinalized;
    private readonly DigestState state = new DigestState();
    /// <summary>
    /// Receives the result in place on every HashFinal, and Hash returns this same array, so
    /// callers share it and a later finalization overwrites it.
    /// </summary>
    private readonly byte[] digest = new byte[16];
    private static readonly byte[] padding;

    static DigestAlgorithm()
    {
        // One 0x80 byte followed by zeros; 64 bytes covers the longest padding Finish can ask for.
        padding = new byte[64];
        padding[0] = 128;
    }

    public DigestAlgorithm()
    {
        ResetState();
    }

    public override void Initialize()
    {
        ResetState();
    }

    private void ResetState()
    {
        // Required for reuse because Finish zeroes the state, so hashing again without this would
        // start from all-zero words.
        InitState(state);
        hasData = false;
        isFinalized = false;
    }

    protected override void HashCore(byte[] array, int ibStart, int cbSize)
    {
        if (array == null)
            throw new ArgumentNullException("arr");
        // After HashFinal the state has been wiped, so further input is refused until Initialize
        // runs.
        if (isFinalized)
            throw new System.Security.Cryptography.CryptographicException("Cannot update a finalized hash");
        hasData = true;
        Update(state, array, (uint)ibStart, (uint)cbSize);
    }

    protected override byte[] HashFinal()
    {
        isFinalized = true;
        Finish(digest, state);
        return this.Hash;
    }

    public override byte[] Hash
    {
        get
        {
            // Before any data or finalization this throws NullReferenceException; with data but no
            // finalization it throws CryptographicException instead.
            if (hasData == false && isFinalized == false && HashValue == null)
                throw new NullReferenceException();
            if (isFinalized == false && HashValue == null)
                throw new System.Security.Cryptography.CryptographicException("No hash value has been computed");
            return digest;
        }
    }

    /// <summary>
    /// 16 bytes times 8 gives 128 bits.
    /// </summary>
    public override int HashSize { get { return digest.Length * 8; } }

    /// <summary>
    /// For each bit, takes y where x is 1 and z where x is 0; &amp; binds tighter than |.
    /// </summary>
    private static uint RoundF(uint x, uint y, uint z) => x & y | ~x & z;

    /// <summary>
    /// Takes x where z is 1 and y where z is 0.
    /// </summary>
    private static uint RoundG(uint x, uint y, uint z) => x & z | y & ~z;

    private static uint RoundH(uint x, uint y, uint z) => x ^ y ^ z;

    private static uint RoundI(uint x, uint y, uint z) => y ^ (x | ~z);

    /// <summary>
    /// Shifts bind looser than subtraction, so the right shift is by 32 - shift. Callers only pass
    /// shifts between 4 and 23.
    /// </summary>
    private static uint RotateLeft(uint value, int shift) => value << shift | value >> 32 - shift;

    private static void StepF(ref uint target, uint second, uint third, uint fourth, uint word, int shift, uint constant)
    {
        // All additions wrap modulo 2^32, since C# arithmetic is unchecked by default. The step
        // computes rotl(target + f + word + constant, shift) + second.
        target = target + (RoundF(second, third, fourth) + word + constant);
        target = RotateLeft(target, shift);
        target = target + second;
    }

    private static void StepG(ref uint target, uint second, uint third, uint fourth, uint word, int shift, uint constant)
    {
        target = target + (RoundG(second, third, fourth) + word + constant);
        target = RotateLeft(target, shift);
        target = target + second;
    }

    private static void StepH(ref uint target, uint second, uint third, uint fourth, uint word, int shift, uint constant)
    {
        target = target + (RoundH(second, third, fourth) + word + constant);
        target = RotateLeft(target, shift);
        target = target + second;
    }

    private static void StepI(ref uint target, uint second, uint third, uint fourth, uint word, int shift, uint constant)
    {
        target = target + (RoundI(second, third, fourth) + word + constant);
        target = RotateLeft(target, shift);
        target = target + second;
    }

    private static void InitState(DigestState state)
    {
        // The bit count is one 64-bit value split into two words: low word in [0], high word in
        // [1].
        state.bitCount[0] = state.bitCount[1] = 0;

        state.digestWords[2] = 2562383102u;
        state.digestWords[3] = 271733878u;
        state.digestWords[1] = 4023233417u;
        state.digestWords[0] = 1732584193u;
    }

    private static void Update(DigestState state, byte[] input, uint offset, uint count)
    {

        // Bytes already buffered, mod 64. Example: after 10 bytes, bitCount[0] is 80, so index is
        // 10.
        uint index = (state.bitCount[0] >> 3 & 63u);
        uint part;
        // If the new low word is smaller than the amount added, it wrapped, so one is carried into
        // the high word.
        if ((state.bitCount[0] = part = state.bitCount[0] + (count << 3)) < (count << 3))
            state.bitCount[1]++;
        // count << 3 drops the top three bits of count; they belong in the high word.
        state.bitCount[1] += count >> 29;
        // part is the free space in the buffer. Input that does not fill it is only buffered.
        if (count < (part = 64u - index))
        {
            System.Buffer.BlockCopy(input, (int)offset, state.dataBuffer, (int)index, (int)count);
            return;
        }
        System.Buffer.BlockCopy(input, (int)offset, state.dataBuffer, (int)index, (int)part);
        Transform(state.digestWords, state.dataBuffer, 0);
        uint processed;
        // Whole 64-byte blocks are transformed straight from the input without copying. Example:
        // with 10 bytes buffered and count 100, 54 bytes complete the buffer, no full block
        // remains, and 46 bytes are carried over.
        for (processed = part; processed + 63 < count; processed = processed + 64)
        {
            Transform(state.digestWords, input, (uint)(offset + processed));
        }

        index = 0;
        // The leftover tail, always under 64 bytes, starts the buffer over at 0.
        System.Buffer.BlockCopy(input, (int)(offset + processed), state.dataBuffer, (int)index, (int)(count - processed));
    }

    private static void Finish(byte[] output, DigestState state)
    {
        byte[] bits = new byte[8];
        uint padLength;
        // Pads so the buffered length reaches 56 mod 64, leaving room for the 8-byte length.
        // Example: 0 buffered gives 56; 60 buffered gives 60, ending at 120.
        if ((padLength = state.bitCount[0] >> 3 & 63) < 56u)
            padLength = 56u - padLength;
        else
            padLength = 120u - padLength;
        // Encoded before padding because the Update calls below also advance bitCount. The length
        // covers only the message itself.
        Encode(bits, state.bitCount, 8u);
        Update(state, padding, 0u, padLength);
        Update(state, bits, 0u, 8u);
        // The four state words become the 16 output bytes, low byte first.
        Encode(output, state.digestWords, 16u);
        // Wipes state after output, which is why the class blocks HashCore once finalized.
        state.Reset();
    }

    private static void Transform(uint[] digestWords, byte[] input, uint offset)
    {

        uint wordB = digestWords[1];
        uint wordC = digestWords[2];
        uint wordD = digestWords[3];
        // Working copies are mixed across all 64 steps and then added back, so the block result
        // builds on the previous state.
        uint wordA = digestWords[0];
        uint[] block = new uint[16];
        // Reads 64 bytes from offset as sixteen little-endian words; the caller must ensure 64
        // bytes are available.
        Decode(block, input, offset, 64);

        /* Round 1 */
        StepF(ref wordA, wordB, wordC, wordD, block[0], 7, 3614090360u); /* 1 */
        StepF(ref wordD, wordA, wordB, wordC, block[1], 12, 3905402710u); /* 2 */
        StepF(ref wordC, wordD, wordA, wordB, block[2], 17, 606105819u); /* 3 */
        StepF(ref wordB, wordC, wordD, wordA, block[3], 22, 3250441966u); /* 4 */
        StepF(ref wordA, wordB, wordC, wordD, block[4], 7, 4118548399u); /* 5 */
        StepF(ref wordD, wordA, wordB, wordC, block[5], 12, 1200080426u); /* 6 */
        StepF(ref wordC, wordD, wordA, wordB, block[6], 17, 2821735955u); /* 7 */
        StepF(ref wordB, wordC, wordD, wordA, block[7], 22, 4249261313u); /* 8 */
        StepF(ref wordA, wordB, wordC, wordD, block[8], 7, 1770035416u); /* 9 */
        StepF(ref wordD, wordA, wordB, wordC, block[9], 12, 2336552879u); /* 10 */
        StepF(ref wordC, wordD, wordA, wordB, block[10], 17, 4294925233u); /* 11 */
        StepF(ref wordB, wordC, wordD, wordA, block[11], 22, 2304563134u); /* 12 */
        StepF(ref wordA, wordB, wordC, wordD, block[12], 7, 1804603682u); /* 13 */
        StepF(ref wordD, wordA, wordB, wordC, block[13], 12, 4254626195u); /* 14 */
        StepF(ref wordC, wordD, wordA, wordB, block[14], 17, 2792965006u); /* 15 */
        StepF(ref wordB, wordC, wordD, wordA, block[15], 22, 1236535329u); /* 16 */

        /* Round 2 */
        StepG(ref wordA, wordB, wordC, wordD, block[1], 5, 4129170786u); /* 17 */
        StepG(ref wordD, wordA, wordB, wordC, block[6], 9, 3225465664u); /* 18 */
        StepG(ref wordC, wordD, wordA, wordB, block[11], 14, 643717713u); /* 19 */
        StepG(ref wordB, wordC, wordD, wordA, block[0], 20, 3921069994u); /* 20 */
        StepG(ref wordA, wordB, wordC, wordD, block[5], 5, 3593408605u); /* 21 */
        StepG(ref wordD, wordA, wordB, wordC, block[10], 9, 38016083u); /* 22 */
        StepG(ref wordC, wordD, wordA, wordB, block[15], 14, 3634488961u); /* 23 */
        StepG(ref wordB, wordC, wordD, wordA, block[4], 20, 3889429448u); /* 24 */
        StepG(ref wordA, wordB, wordC, wordD, block[9], 5, 568446438u); /* 25 */
        StepG(ref wordD, wordA, wordB, wordC, block[14], 9, 3275163606u); /* 26 */
        StepG(ref wordC, wordD, wordA, wordB, block[3], 14, 4107603335u); /* 27 */
        StepG(ref wordB, wordC, wordD, wordA, block[8], 20, 1163531501u); /* 28 */
        StepG(ref wordA, wordB, wordC, wordD, block[13], 5, 2850285829u); /* 29 */
        StepG(ref wordD, wordA, wordB, wordC, block[2], 9, 4243563512u); /* 30 */
        StepG(ref wordC, wordD, wordA, wordB, block[7], 14, 1735328473u); /* 31 */
        StepG(ref wordB, wordC, wordD, wordA, block[12], 20, 2368359562u); /* 32 */

        /* Round 3 */
        StepH(ref wordA, wordB, wordC, wordD, block[5], 4, 4294588738u); /* 33 */
        StepH(ref wordD, wordA, wordB, wordC, block[8], 11, 2272392833u); /* 34 */
        StepH(ref wordC, wordD, wordA, wordB, block[11], 16, 1839030562u); /* 35 */
        StepH(ref wordB, wordC, wordD, wordA, block[14], 23, 4259657740u); /* 36 */
        StepH(ref wordA, wordB, wordC, wordD, block[1], 4, 2763975236u); /* 37 */
        StepH(ref wordD, wordA, wordB, wordC, block[4], 11, 1272893353u); /* 38 */
        StepH(ref wordC, wordD, wordA, wordB, block[7], 16, 4139469664u); /* 39 */
        StepH(ref wordB, wordC, wordD, wordA, block[10], 23, 3200236656u); /* 40 */
        StepH(ref wordA, wordB, wordC, wordD, block[13], 4, 681279174u); /* 41 */
        StepH(ref wordD, wordA, wordB, wordC, block[0], 11, 3936430074u); /* 42 */
        StepH(ref wordC, wordD, wordA, wordB, block[3], 16, 3572445317u); /* 43 */
        StepH(ref wordB, wordC, wordD, wordA, block[6], 23, 76029189u); /* 44 */
        StepH(ref wordA, wordB, wordC, wordD, block[9], 4, 3654602809u); /* 45 */
        StepH(ref wordD, wordA, wordB, wordC, block[12], 11, 3873151461u); /* 46 */
        StepH(ref wordC, wordD, wordA, wordB, block[15], 16, 530742520u); /* 47 */
        StepH(ref wordB, wordC, wordD, wordA, block[2], 23, 3299628645u); /* 48 */

        /* Round 4 */
        StepI(ref wordA, wordB, wordC, wordD, block[0], 6, 4096336452u); /* 49 */
        StepI(ref wordD, wordA, wordB, wordC, block[7], 10, 1126891415u); /* 50 */
        StepI(ref wordC, wordD, wordA, wordB, block[14], 15, 2878612391u); /* 51 */
        StepI(ref wordB, wordC, wordD, wordA, block[5], 21, 4237533241u); /* 52 */
        StepI(ref wordA, wordB, wordC, wordD, block[12], 6, 1700485571u); /* 53 */
        StepI(ref wordD, wordA, wordB, wordC, block[3], 10, 2399980690u); /* 54 */
        StepI(ref wordC, wordD, wordA, wordB, block[10], 15, 4293915773u); /* 55 */
        StepI(ref wordB, wordC, wordD, wordA, block[1], 21, 2240044497u); /* 56 */
        StepI(ref wordA, wordB, wordC, wordD, block[8], 6, 1873313359u); /* 57 */
        StepI(ref wordD, wordA, wordB, wordC, block[15], 10, 4264355552u); /* 58 */
        StepI(ref wordC, wordD, wordA, wordB, block[6], 15, 2734768916u); /* 59 */
        StepI(ref wordB, wordC, wordD, wordA, block[13], 21, 1309151649u); /* 60 */
        StepI(ref wordA, wordB, wordC, wordD, block[4], 6, 4149444226u); /* 61 */
        StepI(ref wordD, wordA, wordB, wordC, block[11], 10, 3174756917u); /* 62 */
        StepI(ref wordC, wordD, wordA, wordB, block[2], 15, 718787259u); /* 63 */
        StepI(ref wordB, wordC, wordD, wordA, block[9], 21, 3951481745u); /* 64 */

        digestWords[0] += wordA;
        digestWords[1] += wordB;
        digestWords[2] += wordC;
        digestWords[3] += wordD;

        // Clears the decoded words before the array is dropped.
        Array.Clear(block, 0, block.Length);
    }

    /// <summary>
    /// Little-endian; length is in bytes and must be a multiple of 4, covering length/4 input
    /// words.
    /// </summary>
    private static void Encode(byte[] output, uint[] input, uint length)
    {
        uint inputIndex = 0;
        uint outputIndex = 0;
        while (outputIndex < length)
        {
            output[outputIndex] = (byte)(input[inputIndex] & 255u);
            output[outputIndex + 1] = (byte)(input[inputIndex] >> 8 & 255u);
            output[outputIndex + 2] = (byte)(input[inputIndex] >> 16 & 255u);
            output[outputIndex + 3] = (byte)(input[inputIndex] >> 24 & 255u);
            inputIndex++;
            outputIndex = outputIndex + 4;
        }
    }

    /// <summary>
    /// Mirror of Encode: every 4 bytes form one word, low byte first, starting at offset.
    /// </summary>
    private static void Decode(uint[] output, byte[] input, uint offset, uint length)
    {
        uint outputIndex = 0;
        uint inputIndex = 0u;
        while (inputIndex < length)
        {
            output[outputIndex] = (uint)input[(int)(offset + inputIndex)] | (uint)input[(int)(offset + inputIndex) + 1] << 8 | (uint)input[(int)(offset + inputIndex) + 2] << 16 | (uint)input[(int)(offset + inputIndex) + 3] << 24;
            outputIndex++;
            inputIndex = inputIndex + 4;
        }
    }

    /// <summary>
    /// Running state for one digest: the four chaining words, the 64-bit bit count and the
    /// partial-block buffer.
    /// </summary>
    private class DigestState
    {
        public readonly uint[] digestWords = new uint[4];
        public readonly uint[] bitCount;
        public readonly byte[] dataBuffer;
        public DigestState()
        {
            this.bitCount = new uint[2];
            this.dataBuffer = new byte[64];
        }
        public void Reset()
        {
            // Zeroes all three arrays, so the object must be reinitialized through InitState
            // before reuse.
            System.Array.Clear((System.Array)this.digestWords, 0, this.digestWords.Length);
            System.Array.Clear((System.Array)this.bitCount, 0, this.bitCount.Length);
            System.Array.Clear((System.Array)this.dataBuffer, 0, this.dataBuffer.Length);
        }
    }
}
