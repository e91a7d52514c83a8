/*
 * Bit helpers: a leading-zero count for 64-bit values, and a ulong paired with an int index that
 * writes and reads itself in binary.
 */
namespace SolroRen.Util
{
    public class Ulong
    {
        /// <summary>
        /// Halves the search window each step, shifting zeros out of the top; for input 1, five
        /// shifts add 62 to n, giving 63, and the final top bit of 0 leaves it there.
        /// </summary>
        public static ulong CountLeadingZeros(ulong input)
        {
            if (input == 0) return 64;
            ulong n = 1;
            if ((input >> 32) == 0) { n += 32; input <<= 32; }
            if ((input >> 48) == 0) { n += 16; input <<= 16; }
            if ((input >> 56) == 0) { n += 8; input <<= 8; }
            if ((input >> 60) == 0) { n += 4; input <<= 4; }
            if ((input >> 62) == 0) { n += 2; input <<= 2; }
            n -= input >> 63;
            return n;
        }
    }
    class UlongIntPair
    {
        public ulong ul;
        public int index;
        public UlongIntPair(ulong u, int i)
        {
            ul = u;
            index = i;
        }

        /// <summary>
        /// Read must take ul, then index, in this order.
        /// </summary>
        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(ul);
            writer.Write(index);
        }
        public void Read(FastReader reader)
        {
            ul = reader.ReadUInt64();
            index = reader.ReadInt32();
        }
    }

}
