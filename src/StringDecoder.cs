/*
 * Returns strings by integer id from an embedded resource, and uses them in a Windows Forms quiz
 * plus a set of grid distance helpers. Lookup holds a lock on the cache and calls Decode on a
 * miss. On first use Decode opens the resource and builds a base key from the seed left by the
 * static constructor's stack check and from TamperGuard's fingerprint. For each entry it then
 * seeks to an offset computed from the id, follows any redirect, unmasks the bytes and may
 * decompress them into text. MainForm's static constructor fills a shared question list, which
 * OkButton_Click steps through before opening MainForm2.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
internal static partial class StringDecoder
{
    /// <summary>
    /// Key built once when the reader is opened and reused on later calls until the reader is
    /// reset. It also masks per-entry key bytes.
    /// </summary>
    private static Int32 baseKey;
    /// <summary>
    /// Accumulates XOR/OR marks during reader setup. Later fixed-value comparisons against it
    /// choose the marker return, token mixing, single-byte decoding and numeric formatting.
    /// </summary>
    private static Int32 integrityState;
    /// <summary>
    /// Set by the static constructor from the first inspected stack frame. Decode tests only the
    /// Trusted bit.
    /// </summary>
    private static CallerFlags callerFlags;
    /// <summary>
    /// Public key token of the executing assembly, or null when it has none. Decoded bytes are
    /// XORed with it under the condition checked in Decode.
    /// </summary>
    private static Byte[] publicKeyToken;
    /// <summary>
    /// Read only when the resource's shared-key length is zero. A value of -1 means every entry
    /// stores its own key length.
    /// </summary>
    private static Int16 keyLength;
    /// <summary>
    /// Maps id to decoded string and also serves as the lock object in Lookup.
    /// </summary>
    private static Dictionary<Int32, String> cache;
    /// <summary>
    /// Null until the first Decode, and again after the cache reaches the reset count.
    /// </summary>
    private static StringDecoder.ResourceReader reader;
    /// <summary>
    /// When non-null, one key used for every entry, taken without masking.
    /// </summary>
    private static Byte[] sharedKey;
    /// <summary>
    /// The static constructor adds its check to this. Decode consumes it into the key and zeroes
    /// it, so a later reopen starts from zero.
    /// </summary>
    private static Int32 seed;
    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringDecoder()
    {
        Int32 check;
        Int32 mask = (Int32) (-338667649);
        Int32 skip;
        Int32 offset = (Int32) (-180114264) - mask;
        StringDecoder.cache = new Dictionary<Int32, String>(((Int32) 492633286 ^ mask) + offset);
        skip = 2;
        StackFrame frame;
        // Skips two frames. The first frame of that shorter trace (index 0 after skip drops back)
        // is inspected, with a full trace at frame 1 as fallback when it is missing.
        StackTrace trace = new StackTrace(skip, false);
        skip -= 2;
        frame = trace.GetFrame(skip);
        Int32 frameIndex = skip;
        if (frame == null)
        {
            trace = new StackTrace();
            frameIndex = 1;
            frame = trace.GetFrame(frameIndex);
        }
        // Each branch below XORs a different constant into check, so the seed, and with it the key
        // Decode derives, depends on which branch ran.
        check = (1 - (mask + -1468545292 - offset)) ^ (-(-811424657 - mask + offset) - 3);
        Type declaringType;
        MethodBase method = frame != null ? frame.GetMethod() : null;
        if (frame != null)
            check ^= -(183041447 + mask - offset) - 3;
        declaringType = (Object) method != null ? method.DeclaringType : null;
        // A declaring type of RuntimeMethodHandle marks the caller as reached through reflection,
        // and the Trusted bit stays unset.
        if ((Object) declaringType == (Object) typeof (RuntimeMethodHandle))
        {
            StringDecoder.callerFlags = CallerFlags.Reflection | StringDecoder.callerFlags;
            check ^= (mask ^ -492633743 ^ offset) + skip;
        }
        else
        {
            // A frame with no declaring type is settled by walking further up the stack in
            // IsTrustedCaller.
            if ((Object) declaringType == null)
            {
                if (StringDecoder.IsTrustedCaller(trace, frameIndex))
                {
                    StringDecoder.callerFlags |= CallerFlags.Trusted;
                    check ^= -(-180138302 - mask - offset) - 2 - skip;
                }
                else
                {
                    StringDecoder.callerFlags |= CallerFlags.Untrusted;
                    check ^= -(mask + 180077216 + offset) - 2;
                }
            }
            else
            {
                check ^= -((-497201484 - mask) ^ offset) - skip;
                StringDecoder.callerFlags = CallerFlags.Trusted | StringDecoder.callerFlags;
            }
        }
        // Uses += rather than assignment, so anything already in seed is kept.
        StringDecoder.seed += check;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static String Lookup(Int32 id)
    {
        String result;
        Dictionary<Int32, String> sync = StringDecoder.cache;
        // Decode mutates cache, reader and key state, so the whole decode runs under this lock.
        // Concurrent lookups are serialized.
        Monitor.Enter((Object)sync);
        try
        {
            if (StringDecoder.cache.TryGetValue(id, out result))
                return result;
            return StringDecoder.Decode(id, true);
        }
        finally
        {
            Monitor.Exit((Object)sync);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static String Decode(Int32 id, Boolean cacheResult)
    {
        Int32 keyA = (Int32) 917560333;
        Int32 keyB = (Int32) 1521367353 - keyA;
        Int32 part;
        Int32 key;
        String result = (String) null;
        Boolean firstPass = true;
        while (true)
        {
            // The first pass skips the cache because Lookup already checked it. Later passes come
            // only from a redirect and check the new id.
            if (!firstPass && StringDecoder.cache.TryGetValue(id, out result))
                return result;
            firstPass = false;
            if (StringDecoder.reader == null)
            {
                Assembly executing = Assembly.GetExecutingAssembly();
                StringDecoder.integrityState |= (Int32) (-312142943 + keyA - keyB);
                // Builds the manifest resource name from character pairs packed into Int32
                // constants. Usually the low half comes first; the third pair is reversed.
                StringBuilder name = new StringBuilder();
                part = (keyA ^ -893903149) + keyB;
                name.Append((Char) part).Append((Char) (part >> 16));
                part = 2058574138 - keyA - keyB;
                name.Append((Char) part).Append((Char) (part >> 16));
                part = 894345512 ^ keyA ^ keyB;
                name.Append((Char) (part >> 16)).Append((Char) part);
                part = 2058443073 - keyA - keyB;
                name.Append((Char) part).Append((Char) (part >> 16));
                part = (-894296362 ^ keyA) + keyB;
                name.Append((Char) part).Append((Char) (part >> 16));
                part = keyA + -313745120 ^ keyB;
                name.Append((Char) part);
                Stream stream = executing.GetManifestResourceStream(name.ToString());
                // Repeats the constructor's caller inspection, but here the outcome is folded into
                // integrityState instead of callerFlags.
                Int32 skip = 2;
                StackTrace trace = new StackTrace(skip, false);
                StringDecoder.integrityState ^= (-357408745 ^ keyA) + keyB | skip;
                skip -= 2;
                StackFrame frame = trace.GetFrame(skip);
                Int32 frameIndex = skip;
                if (frame == null)
                {
                    trace = new StackTrace();
                    frameIndex = 1;
                    frame = trace.GetFrame(frameIndex);
                }
                MethodBase method = frame != null ? frame.GetMethod() : null;
                StringDecoder.integrityState ^= skip + (1521367481 - keyA ^ keyB);
                Type declaringType = (Object) method != null ? method.DeclaringType : null;
                if (frame == null)
                    StringDecoder.integrityState ^= (313551314 ^ keyA) - keyB;
                Boolean suspicious = (Object) declaringType == (Object) typeof (RuntimeMethodHandle);
                StringDecoder.integrityState ^= -313753217 + keyA ^ keyB;
                if (!suspicious)
                {
                    suspicious = (Object) declaringType == null;
                    if (suspicious)
                    {
                        if (StringDecoder.IsTrustedCaller(trace, frameIndex))
                            suspicious = false;
                        else
                            StringDecoder.integrityState ^= (-357226646 ^ keyA) + keyB;
                    }
                }
                // trace is non-null here, so bit 32 flips exactly when suspicious is true.
                if (suspicious == (trace != null))
                    StringDecoder.integrityState ^= (Int32) 32;
                StringDecoder.integrityState ^= 1521373855 - keyA - keyB | 1 + skip;
                StringDecoder.reader = new StringDecoder.ResourceReader(stream);
                // The first Int16, unmasked, is the shared key length. Zero means keys are per
                // entry, and a second Int16 then gives keyLength.
                Int16 sharedLength = (Int16) (StringDecoder.reader.ReadInt16() ^ (Int16) (1 - (keyA ^ -357432399 ^ keyB)));
                if (sharedLength == (Int16) 0)
                    StringDecoder.keyLength = (Int16) (StringDecoder.reader.ReadInt16() ^ (Int16) (313752163 - keyA + keyB));
                else
                    StringDecoder.sharedKey = StringDecoder.reader.ReadBytes((Int32) sharedLength);
                StringDecoder.publicKeyToken = StringDecoder.GetPublicKeyToken(StringDecoder.GetAssemblyName(executing));
                // Seed is read once and cleared, so the constructor's stack result affects only
                // the first key derivation.
                key = StringDecoder.seed;
                StringDecoder.seed = 0;
                Int64 fingerprint = TamperGuard.ComputeFingerprint();
                // Only the low 32 bits of the fingerprint enter the key.
                key ^= (Int32) (UInt32) fingerprint;
                key ^= 1136373226 - keyA ^ keyB;
                key ^= (1353480436 ^ keyA) - keyB;
                Int32 mixed = keyA + 1660000590 ^ keyB ^ key;
                Int32 hash = mixed * (313758606 - keyA + keyB) % ((320108308 ^ keyA) - keyB);
                Int32 step = 1521367398 - keyA ^ keyB;
                // Each value from the StepIterator folds into hash and shifts step. Refresh runs
                // in finally even if iteration throws.
                ISequence<Int32> values = ((SequenceBase<Int32>) new Enumerables.StepIterator(keyA ^ -357400865 | keyB){Value = hash}).GetEnumerator();
                try
                {
                    while (((IStateHolder) values).IsReady())
                    {
                        Int32 value = values.GetCurrent();
                        hash ^= value - step;
                        step -= 3 + hash >> 8;
                    }
                }
                finally
                {
                    if (values != null)
                        values.Refresh();
                }
                key ^= keyA + -1520652295 + keyB - (keyA ^ -357400598 ^ keyB) - 3;
                key ^= 1 - (1382795251 + keyA - keyB);
                key += hash;
                StringDecoder.integrityState = StringDecoder.integrityState & (keyA ^ -625836469) + keyB ^ 1521374141 - keyA - keyB;
                StringDecoder.baseKey = key;
                // Without the Trusted bit, integrityState is forced to a fixed value, which
                // changes the later comparisons.
                if ((StringDecoder.callerFlags & CallerFlags.Trusted) == 0)
                    StringDecoder.integrityState = (357487851 ^ keyA) - keyB;
            }
            else
            {
                key = StringDecoder.baseKey;
            }
            // Returns a three-character marker without touching the stream. The marker is not
            // cached.
            if (StringDecoder.integrityState == keyA + -1521323391 + keyB)
            {
                Char[] marker = new Char[3];
                marker[0] = (Char) (1521367441 - keyA - keyB);
                marker[1] = '0';
                marker[2] = (Char) (keyA + -1521367265 + keyB);
                result = new String(marker);
                return result;
            }
            // The stream position depends on the key as well as the id, so a different key lands
            // on a different offset.
            Int32 offset = id ^ (-847229736 ^ keyA) - keyB ^ key;
            offset ^= 456377916 - keyA + keyB;
            StringDecoder.reader.GetStream().Position = (Int64) offset;
            Byte[] entryKey;
            if (StringDecoder.sharedKey != null)
            {
                entryKey = StringDecoder.sharedKey;
            }
            else
            {
                Int16 length;
                // -1 means the length is stored just before the entry, masked with offset.
                if (StringDecoder.keyLength == (Int16) (-1))
                    length = (Int16) (StringDecoder.reader.ReadInt16() ^ (keyA + -1521358028 ^ keyB) ^ offset);
                else
                    length = StringDecoder.keyLength;
                if (length == (Int16) 0)
                {
                    entryKey = null;
                }
                else
                {
                    entryKey = StringDecoder.reader.ReadBytes((Int32) length);
                    for (Int32 i = 0; i != entryKey.Length; i++)
                        entryKey[i] ^= (Byte) (StringDecoder.baseKey >> ((3 & i) << 3));
                }
            }
            Int32 header = StringDecoder.reader.ReadInt32() ^ offset ^ (keyB - (keyA ^ -948726922) - 2) ^ key;
            // A redirect entry holds four bytes forming a new id. The order is [1]<<24, [3]<<16,
            // [0]<<8, [2]. For example, bytes 11 22 33 44 (hex) give 0x22441133 before the XOR
            // with -id, and the loop restarts on that id.
            if (header == (313753311 - keyA | keyB))
            {
                Byte[] redirect = StringDecoder.reader.ReadBytes(4);
                id = (948726926 ^ keyA) + keyB ^ key;
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                continue;
            }
            // The top three bits are flags and the low 28 bits are the payload length. For
            // example, 0xC0000010 means single-byte, compressed, 16 bytes. Bit 28 is cleared
            // without use.
            Boolean singleByte = (header & unchecked((Int32) 0x80000000)) != 0;
            Boolean compressed = (header & 0x40000000) != 0;
            Boolean noCache = (header & 0x20000000) != 0;
            header &= 0x0FFFFFFF;
            Byte[] keyBytes = entryKey;
            Byte[] data = StringDecoder.reader.ReadBytes(header);
            Byte keySeed = keyBytes[1];
            Int32 dataLength = data.Length;
            // + binds tighter than ^, so this is (11+len)^(keySeed+7). For example, length 5 and
            // keySeed 2 give 16^9=25.
            Byte previous = (Byte) (11 + dataLength ^ keySeed + 7);
            UInt32 generator = (keyBytes[0] | (UInt32) keyBytes[2] << 8) + ((UInt32) previous << 3);
            UInt16 pad = (UInt16) 0;
            // Every even index advances a 32-bit linear congruential generator and keeps its high
            // 16 bits. The even byte uses the low byte of that value and the odd byte uses the
            // high byte. Each output byte XORs the ciphertext with keySeed, 3+previous and the
            // pad. previous then takes the ciphertext byte, chaining each byte to the one before
            // it.
            for (Int32 i = 0; i < dataLength; i++)
            {
                if ((1 & i) == 0)
                {
                    generator = generator * (UInt32) (357483228 ^ keyA ^ keyB) + (UInt32) (316284324 - keyA + keyB);
                    pad = (UInt16) (generator >> 16);
                }
                Byte padByte = (Byte) pad;
                pad >>= 8;
                Byte current = data[i];
                data[i] = (Byte) (current ^ keySeed ^ 3 + previous ^ padByte);
                previous = current;
            }
            Byte[] plain = data;
            // Mixes in the token only when token presence differs from the integrity comparison.
            // Token bytes cycle every 8 positions.
            if ((StringDecoder.publicKeyToken != null) != (StringDecoder.integrityState != (-315295331 + keyA ^ keyB)))
            {
                for (Int32 i = 0; i < header; i++)
                {
                    Byte tokenByte = StringDecoder.publicKeyToken[i & 7];
                    // Rotates the byte left by 3. For example, 0x81 becomes 0x0C.
                    tokenByte = (Byte) (tokenByte << 3 | tokenByte >> 5);
                    plain[i] = (Byte) (plain[i] ^ tokenByte);
                }
            }
            Int32 verify = StringDecoder.integrityState - 12;
            Int32 size;
            Byte[] output;
            if (!compressed)
            {
                size = header;
                output = plain;
            }
            else
            {
                // The first four bytes give the uncompressed size in the order [1]<<24, [0]<<16,
                // [3]<<8, [2]. Compressed data starts after them.
                size = plain[2] | plain[0] << 16 | plain[3] << 8 | plain[1] << 24;
                output = new Byte[size];
                StringDecoder.Decompress(plain, 4, output);
            }
            // Widens each byte to a char only when the flag is set and verify matches. Otherwise
            // the bytes are read as UTF-16LE.
            if (singleByte && verify == 1522975155 - keyA - keyB)
            {
                Char[] chars = new Char[size];
                for (Int32 i = 0; i < size; i++)
                    chars[i] = (Char) output[i];
                result = new String(chars);
            }
            else
            {
                result = Encoding.Unicode.GetString(output, 0, output.Length);
            }
            verify += (357400926 ^ keyA ^ keyB) + (3 & verify) << 5;
            // When the adjusted verify misses its constant, the decoded text is replaced by a
            // number formatted with a one-character format string.
            if (verify != -312141383 + keyA - keyB)
            {
                Int32 number = header + id ^ (1520694113 - keyA ^ keyB) ^ verify & -1521366060 + keyA + keyB;
                StringBuilder format = new StringBuilder();
                part = 1521367425 - keyA ^ keyB;
                format.Append((Char) (Byte) part);
                result = number.ToString(format.ToString());
            }
            // Interned results are cached unless the entry's flag forbids it or the caller passed
            // false.
            if (!noCache & cacheResult)
            {
                result = String.Intern(result);
                StringDecoder.cache[id] = result;
                // Uses == so the reset fires once, when the count reaches 226. It closes the
                // reader and clears the keys so the next uncached id reopens the resource.
                if (StringDecoder.cache.Count == 226)
                {
                    StringDecoder.reader.Close();
                    StringDecoder.reader = null;
                    StringDecoder.sharedKey = null;
                    StringDecoder.publicKeyToken = null;
                }
            }
            return result;
        }
    }
    /// <summary>
    /// If GetName throws, the name is rebuilt by parsing FullName instead.
    /// </summary>
    private static AssemblyName GetAssemblyName(Assembly assembly)
    {
        try
        {
            return assembly.GetName();
        }
        catch
        {
            return new AssemblyName(assembly.FullName);
        }
    }
    /// <summary>
    /// Turns an empty token into null, so an unsigned assembly looks the same as one whose token is
    /// unavailable.
    /// </summary>
    private static Byte[] GetPublicKeyToken(AssemblyName name)
    {
        Byte[] token = name.GetPublicKeyToken();
        if (token != null && token.Length == 0)
            token = null;
        return token;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Boolean IsTrustedCaller(StackTrace trace, Int32 index)
    {
        // First tests the frame just above index. Its assembly token must have 8 bytes with fixed
        // first and last values.
        StackFrame frame = trace.GetFrame(++index);
        Assembly assembly = frame != null ? frame.GetMethod()?.DeclaringType?.Assembly : null;
        if ((Object) assembly != null)
        {
            Byte[] token = StringDecoder.GetPublicKeyToken(StringDecoder.GetAssemblyName(assembly));
            if (token != null && token.Length == 8 && token[0] == (Byte) 183 && token[7] == (Byte) 137)
                return true;
        }
        // Otherwise walks further frames and returns true at the first one from StringDecoder's
        // own assembly. It returns false when the frames run out.
        while (true)
        {
            frame = trace.GetFrame(++index);
            if (frame == null)
                return false;
            assembly = frame.GetMethod()?.DeclaringType?.Assembly;
            if ((Object) assembly != null && (Object) assembly == (Object) typeof (StringDecoder).Assembly)
                return true;
        }
    }
    /// <summary>
    /// Each flag byte governs eight items, low bit first; mask starts at 128 so the first shift
    /// loads a flag byte. A set bit reads two bytes. The count is (b0&gt;&gt;2)+3, from 3 to 66,
    /// and the distance is the low 10 bits. For example, bytes 09 05 give count 5 and distance 261.
    /// A clear bit copies one literal.
    /// </summary>
    private static void Decompress(Byte[] source, Int32 position, Byte[] target)
    {
        Int32 written = 0;
        Int32 flags = 0;
        Int32 mask = 128;
        Int32 length = target.Length;
        while (written < length)
        {
            if ((mask <<= 1) == 256)
            {
                mask = 1;
                flags = source[position++];
            }
            if ((flags & mask) != 0)
            {
                Int32 count = (source[position] >> 2) + 3;
                Int32 distance = (source[position] << 8 | source[position + 1]) & 1023;
                position += 2;
                Int32 from = written - distance;
                // Stops when the distance reaches before the start of the output, leaving the rest
                // of target zero.
                if (from < 0)
                    return;
                // Copies byte by byte, so a distance smaller than count repeats recent output.
                while (--count >= 0 && written < length)
                    target[written++] = target[from++];
            }
            else
            {
                target[written++] = source[position++];
            }
        }
    }
    private sealed partial class ResourceReader
    {
        private Stream stream;
        private Byte[] buffer;
        public ResourceReader(Stream stream)
        {
            this.stream = stream;
            // Four-byte scratch buffer kept for the reader's lifetime.
            this.buffer = new Byte[4];
        }
    }
}
internal static partial class Enumerables
{
private sealed class IterationState
{
/// <summary>
/// Single public position counter.
/// </summary>
public Int32 Index;
}
internal sealed partial class CountingIterator : SequenceBase<Int32>, ISequence<Int32>, ISourceProvider, IRefreshable, IStateHolder
{
private Int32 state;
private Int32 currentValue;
private Int32 initialThreadId;
private Int32 count;
public Int32 Current;
private Enumerables.IterationState iteration;
private Int32 index;
private Int32 limit;
private ISequence<Int32> source;
private Int32 value;
[DebuggerHidden]
public CountingIterator(Int32 state)
{
this.state = state;
// Records the constructing thread id next to the starting state.
this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
}
}
internal sealed partial class SkippingIterator : SequenceBase<Int32>, ISequence<Int32>, ISourceProvider, IRefreshable, IStateHolder
{
private Int32 state;
private Int32 currentValue;
private Int32 initialThreadId;
private Enumerables.ItemAction<Int32> action;
private Int32 skip;
public Int32 Current;
private Int32 index;
[DebuggerHidden]
public SkippingIterator(Int32 state)
{
// Records the constructing thread id next to the starting state.
this.state = state;
this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
}
}
internal sealed partial class StepIterator : SequenceBase<Int32>, ISequence<Int32>, ISourceProvider, IRefreshable, IStateHolder
{
private Int32 state;
private Int32 currentValue;
private Int32 initialThreadId;
private Int32 remaining;
/// <summary>
/// Set by Decode to the starting hash before enumeration.
/// </summary>
public Int32 Value;
private Int32 step;
private ISequence<Int32> source;
[DebuggerHidden]
public StepIterator(Int32 state)
{
// Records the constructing thread id next to the starting state.
this.state = state;
this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
}
}
private delegate void ItemAction<T>(T item);
}
public sealed partial class MainForm : System.Windows.Forms.Form
{
/// <summary>
/// This is 2^64−95. Adding two residues can exceed UInt64, which is why MultiplyMod compares
/// against modulus−left instead.
/// </summary>
private static UInt64 modulus;
private static UInt64 generator;
/// <summary>
/// Static, so question order and progress are shared by every MainForm instance.
/// </summary>
private static List<NamedCallback> questions;
/// <summary>
/// Index of the question on screen. It advances only on a wrong answer.
/// </summary>
private static Int32 questionIndex;
private static UInt64 rangeStart;
private static UInt64 rangeEnd;
/// <summary>
/// BigInteger copies used by PowerOfGenerator. They must be assigned before CreateKey runs below.
/// </summary>
private static System.Numerics.BigInteger generatorValue;
private static System.Numerics.BigInteger modulusValue;
private System.ComponentModel.IContainer components;
private System.Windows.Forms.Panel panel;
private System.Windows.Forms.Label answerLabel;
private System.Windows.Forms.Label promptLabel;
private System.Windows.Forms.TextBox answerTextBox;
private System.Windows.Forms.RichTextBox questionTextBox;
private System.Windows.Forms.Button cancelButton;
private System.Windows.Forms.Button okButton;
public MainForm()
{
InitializeComponent();
}
static MainForm()
{
MainForm.modulus = (UInt64) 18446744073709551521;
MainForm.generator = (UInt64) 7;
MainForm.questions = new List<NamedCallback>();
MainForm.questionIndex = (Int32) 0;
MainForm.rangeStart = (UInt64) 0;
MainForm.rangeEnd = (UInt64) 0;
MainForm.generatorValue = new System.Numerics.BigInteger(MainForm.generator);
MainForm.modulusValue = new System.Numerics.BigInteger(MainForm.modulus);
MainForm.KeyPair keys = new MainForm.KeyPair();
NamedCallback fixedQuestion;
fixedQuestion = new NamedCallback();
fixedQuestion.Name = StringDecoder.Lookup((Int32) (-2097817436));
fixedQuestion.Provider = new NamedCallback.ValueProvider(MainForm.FixedAnswer);
MainForm.questions.Add(fixedQuestion);
NamedCallback rangeQuestion;
rangeQuestion = new NamedCallback();
rangeQuestion.Description = LoginResources.GetDefaultText();
Random random = new Random();
// Start is drawn from 0–99 and end from 100–999, so start < end.
MainForm.rangeStart = (UInt64) random.Next((Int32) 100);
MainForm.rangeEnd = (UInt64) random.Next((Int32) 900) + (UInt64) 100;
rangeQuestion.Name = String.Format(StringDecoder.Lookup((Int32) (-2097817455)), MainForm.rangeStart, MainForm.rangeEnd);
rangeQuestion.Provider = new NamedCallback.ValueProvider(MainForm.ComputeQuadraticAnswer);
MainForm.questions.Add(rangeQuestion);
NamedCallback keyQuestion;
keyQuestion = new NamedCallback();
keys.Left = MainForm.CreateKey();
keys.Right = MainForm.CreateKey();
// Shows Left.Low and Right.High. The answer comes from KeyPair.ComputeAnswer.
keyQuestion.Name = String.Format(StringDecoder.Lookup((Int32) (-2097817532)), keys.Left.Low, keys.Right.High);
keyQuestion.Provider = new NamedCallback.ValueProvider(keys.ComputeAnswer);
MainForm.questions.Add(keyQuestion);
}
/// <summary>
/// Double-and-add product that avoids 128-bit intermediates. Both left and product stay below
/// modulus. For example, left=3 and right=5 add 3 for bit 0, double to 6 and 12, then add 12 for
/// bit 2, giving 15.
/// </summary>
private static UInt64 MultiplyMod(UInt64 left, UInt64 right)
{
UInt64 product = (UInt64) 0;
for (; right > (UInt64) 0; right >>= 1)
{
if ((right & (UInt64) 1) > (UInt64) 0)
{
UInt64 room = MainForm.modulus - left;
if (product >= room)
product -= room;
else
product += left;
}
if (left >= MainForm.modulus - left)
left = left * (UInt64) 2 - MainForm.modulus;
else
left *= (UInt64) 2;
}
return product;
}
/// <summary>
/// Recursive square-and-multiply that bottoms out at exponent 1. For example, exponent 5 gives v,
/// then v², then v⁴, then v⁵ from the odd bit.
/// </summary>
private static UInt64 PowerMod(UInt64 value, UInt64 exponent)
{
if (exponent == (UInt64) 1)
return value;
UInt64 result = MainForm.PowerMod(value, exponent >> (Int32 )1);
result = MainForm.MultiplyMod(result, result);
if ((exponent & (UInt64) 1) > (UInt64) 0)
result = MainForm.MultiplyMod(result, value);
return result;
}
private static UInt64 ReducedPowerMod(UInt64 value, UInt64 exponent)
{
if (value > MainForm.modulus)
value %= MainForm.modulus;
return MainForm.PowerMod(value, exponent);
}
private static UInt64 PowerOfGenerator(UInt64 exponent)
{
MainForm.PowerMod(MainForm.generator, exponent);
System.Numerics.BigInteger power = new System.Numerics.BigInteger(exponent);
// The returned value comes from BigInteger.ModPow. It is also printed to the console.
System.Numerics.BigInteger result = System.Numerics.BigInteger.ModPow(MainForm.generatorValue, power, MainForm.modulusValue);
Console.WriteLine(result.ToString());
return (UInt64) result;
}
private static WideKey CreateKey()
{
WideKey key;
key = new WideKey();
Random random = new Random();
// Scales NextDouble by about 2^64 to spread Low across the UInt64 range. High is g^Low mod
// modulus.
key.Low = (UInt64) (random.NextDouble() * 1.8446744073709552E+19);
key.High = MainForm.PowerOfGenerator(key.Low);
return key;
}
public static UInt64 FixedAnswer()
{
return (UInt64) 14;
}
/// <summary>
/// Computes end(end+1)/2 − start(start+1)/2, the sum of start+1 through end. For example, start 2
/// and end 4 give 10−3=7. Values below 1000 keep the double arithmetic exact.
/// </summary>
public static UInt64 ComputeQuadraticAnswer()
{
return (UInt64) (MainForm.rangeEnd * MainForm.rangeEnd * 0.5 + MainForm.rangeEnd * 0.5 - (MainForm.rangeStart * MainForm.rangeStart * 0.5 + MainForm.rangeStart * 0.5));
}
private void MainForm_Load(Object sender, System.EventArgs e)
{
this.questionTextBox.Text = MainForm.questions[0].Name;
// OK stays disabled until KeyUp sees text.
this.okButton.Enabled = false;
}
private void CancelButton_Click(Object sender, System.EventArgs e)
{
this.Close();
}
private void AnswerTextBox_KeyUp(Object sender, System.Windows.Forms.KeyEventArgs e)
{
if (this.answerTextBox.Text.Length > (Int32)0)
{
this.okButton.Enabled = true;
// Enter triggers the OK handler only when text is present.
if (e.KeyCode == System.Windows.Forms.Keys.Return)
this.InvokeOnClick(this.okButton, (System.EventArgs)null);
}
}
private void AnswerTextBox_TextChanged(Object sender, System.EventArgs e)
{
}
private void AnswerTextBox_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs e)
{
// Blocks every key except digits and control keys such as Backspace.
e.Handled = !Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar);
}
private void OkButton_Click(Object sender, System.EventArgs e)
{
if (MainForm.questionIndex < MainForm.questions.Count)
{
UInt64 answer;
// Text that fails to parse as UInt64, such as an overflowing value, leaves the question unchanged.
if (!UInt64.TryParse(this.answerTextBox.Text, out answer))
return;
// A correct answer clears the box and shows a message, but questionIndex stays the same.
if (answer == MainForm.questions[MainForm.questionIndex].Provider())
{
this.answerTextBox.Text = String.Empty;
this.answerTextBox.Focus();
this.okButton.Enabled = false;
System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup((Int32) (-2097815647)));
}
else
{
// A wrong answer advances to the next question. After the last one the form hides and MainForm2
// opens.
if (++MainForm.questionIndex < MainForm.questions.Count)
{
this.questionTextBox.Text = MainForm.questions[MainForm.questionIndex].Name;
this.questionTextBox.SelectedRtf = MainForm.questions[MainForm.questionIndex].Description;
this.answerTextBox.Text = String.Empty;
this.answerTextBox.Focus();
this.okButton.Enabled = false;
System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup((Int32) (-2097815628)));
}
else
{
this.Hide();
MainForm2 nextForm = new MainForm2();
nextForm.Closed += new System.EventHandler(this.NextForm_Closed);
nextForm.Show();
}
}
}
}
protected override void Dispose(Boolean disposing)
{
if (disposing && this.components != null)
this.components.Dispose();
base.Dispose(disposing);
}
/// <summary>
/// Every control name, text, font family and icon key comes from Lookup, so building the form
/// triggers the decoder's first setup.
/// </summary>
private void InitializeComponent()
{
System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (MainForm));
this.panel = new System.Windows.Forms.Panel();
this.answerLabel = new System.Windows.Forms.Label();
this.promptLabel = new System.Windows.Forms.Label();
this.answerTextBox = new System.Windows.Forms.TextBox();
this.questionTextBox = new System.Windows.Forms.RichTextBox();
this.cancelButton = new System.Windows.Forms.Button();
this.okButton = new System.Windows.Forms.Button();
this.panel.SuspendLayout();
this.SuspendLayout();
this.panel.Controls.Add(this.answerLabel);
this.panel.Controls.Add(this.promptLabel);
this.panel.Controls.Add(this.answerTextBox);
this.panel.Controls.Add(this.questionTextBox);
this.panel.Controls.Add(this.cancelButton);
this.panel.Controls.Add(this.okButton);
this.panel.Location = new System.Drawing.Point(0, -1);
this.panel.Name = StringDecoder.Lookup((Int32) (-2097820668));
this.panel.Size = new System.Drawing.Size(465, 244);
this.panel.TabIndex = 0;
this.answerLabel.AutoSize = true;
this.answerLabel.Location = new System.Drawing.Point(55, 172);
this.answerLabel.Name = StringDecoder.Lookup((Int32) (-2097820420));
this.answerLabel.Size = new System.Drawing.Size(35, 10);
this.answerLabel.TabIndex = 4;
this.answerLabel.Text = StringDecoder.Lookup((Int32) (-2097815663));
this.promptLabel.AutoSize = true;
this.promptLabel.Location = new System.Drawing.Point(45, 44);
this.promptLabel.Name = StringDecoder.Lookup((Int32) (-2097815710));
this.promptLabel.Size = new System.Drawing.Size(45, 10);
this.promptLabel.TabIndex = 4;
this.promptLabel.Text = StringDecoder.Lookup((Int32) (-2097815710));
this.answerTextBox.Location = new System.Drawing.Point(96, 169);
this.answerTextBox.Name = StringDecoder.Lookup((Int32) (-2097815699));
this.answerTextBox.Size = new System.Drawing.Size(272, 19);
this.answerTextBox.TabIndex = 3;
this.answerTextBox.TextChanged += new System.EventHandler(this.AnswerTextBox_TextChanged);
this.answerTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AnswerTextBox_KeyPress);
this.answerTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AnswerTextBox_KeyUp);
this.questionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
this.questionTextBox.Font = new System.Drawing.Font(StringDecoder.Lookup((Int32) (-2097815684)), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte) (134)));
this.questionTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
this.questionTextBox.Location = new System.Drawing.Point(96, 41);
this.questionTextBox.Name = StringDecoder.Lookup((Int32) (-2097815733));
this.questionTextBox.ReadOnly = true;
this.questionTextBox.Size = new System.Drawing.Size(272, 122);
this.questionTextBox.TabIndex = 2;
this.questionTextBox.Text = String.Empty;
this.cancelButton.Location = new System.Drawing.Point(245, 207);
this.cancelButton.Name = StringDecoder.Lookup((Int32) (-2097815718));
this.cancelButton.Size = new System.Drawing.Size(75, 23);
this.cancelButton.TabIndex = 1;
this.cancelButton.Text = StringDecoder.Lookup((Int32) (-2097820615));
this.cancelButton.UseVisualStyleBackColor = true;
this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
this.okButton.Location = new System.Drawing.Point(96, 207);
this.okButton.Name = StringDecoder.Lookup((Int32) (-2097815772));
this.okButton.Size = new System.Drawing.Size(75, 23);
this.okButton.TabIndex = 0;
this.okButton.Text = StringDecoder.Lookup((Int32) (-2097815760));
this.okButton.UseVisualStyleBackColor = true;
this.okButton.Click += new System.EventHandler(this.OkButton_Click);
this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 10F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(464, 241);
this.Controls.Add(this.panel);
this.Font = new System.Drawing.Font(StringDecoder.Lookup((Int32) (-2097820431)), 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte) (134)));
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
this.Icon = (System.Drawing.Icon)resources.GetObject(StringDecoder.Lookup((Int32) (-2097820655)));
this.Margin = new System.Windows.Forms.Padding(2);
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = StringDecoder.Lookup((Int32) (-2097815745));
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
this.Text = StringDecoder.Lookup((Int32) (-2097815797));
this.Load += new System.EventHandler(this.MainForm_Load);
this.panel.ResumeLayout(false);
this.panel.PerformLayout();
this.ResumeLayout(false);
}
/// <summary>
/// Closes this hidden form once MainForm2 closes.
/// </summary>
private void NextForm_Closed(Object sender, System.EventArgs e)
{
this.Close();
}
private sealed partial class KeyPair
{
/// <summary>
/// Two keys from CreateKey. The key question shows Left.Low and Right.High.
/// </summary>
public WideKey Right;
public WideKey Left;
}
}
public sealed class Heuristics
{
/// <summary>
/// Absolute per-axis difference, which the distance methods below reuse.
/// </summary>
public static Point DeltaVector(Point first, Point second)
{
Point delta = new Point();
delta.SetX(Math.Abs(first.GetX() - second.GetX()));
delta.SetY(Math.Abs(first.GetY() - second.GetY()));
return delta;
}
/// <summary>
/// Largest axis difference, so a diagonal step costs the same as a straight one.
/// </summary>
public static Int32 ChebyshevDistance(Point first, Point second)
{
Point delta = Heuristics.DeltaVector(first, second);
return Math.Max(delta.GetX(), delta.GetY());
}
public static Single ManhattanScaled(Point first, Point second)
{
Point delta = Heuristics.DeltaVector(first, second);
// Taxicab distance scaled by 10. For example, a delta of (3,1) gives 40.
return 10 * (delta.GetX() + delta.GetY());
}
public static Single EuclideanScaled(Point first, Point second)
{
Point delta = Heuristics.DeltaVector(first, second);
// The length is rounded to a whole number before scaling. For example, a delta of (1,1) gives
// √2≈1.41, rounded to 1, then 10.
return (Single) (10.0 * Math.Round(Math.Sqrt(delta.GetX() * delta.GetX() + delta.GetY() * delta.GetY())));
}
public static Single WeightedDistance(Point first, Point second)
{
Point delta = Heuristics.DeltaVector(first, second);
// Equals 10·max + 4·min, so a diagonal step costs 14 and a straight step 10. For example, a delta
// of (3,1) gives 40−6=34.
return 10 * (delta.GetX() + delta.GetY()) + -6 * Math.Min(delta.GetX(), delta.GetY());
}
public static Single ZeroDistance(Point first, Point second)
{
// Returns 0 for any pair of points.
return 0;
}
}
