namespace SolroRen.Util
{
    /// <summary>
    /// Reads packed fields of variable width from a MarshalArray in order, advancing a position
    /// counted in bits.
    /// </summary>
    public class MarshalBitReader
    {
        private readonly MarshalArray _bitArray;
        
        public int CurrentPosition { get; set; }

        
        public MarshalBitReader(MarshalArray bitArray, int currentPosition = 0)
        {
            _bitArray = bitArray;
            CurrentPosition = currentPosition;
        }

        /// <summary>
        /// This function reads a ulong at the given bit index, and returns the result.
        /// The amount read includes the current byte; it is possible that the index of the high bit is 7.
        /// The amount of bits in the bit array must be at least bit + 7 + 57
        /// </summary>

        public ulong ReadUlongStartingAtBitMinimum57LowestBitsLegal(int bit)
        {
            // Reads 8 bytes from the byte that holds this bit and shifts away the lower bits, so
            // only the low 57 bits are always complete.
            return (ulong)System.Runtime.InteropServices.Marshal.ReadInt64(_bitArray.GetData(), bit / 8) >>> bit % 8;
        }

        /// <summary>
        /// Index n gives a mask of the lowest n bits, so a resolution can be 0 to 9.
        /// </summary>
        private static readonly ushort[] resolutionMask = { 0, 1, 3, 7, 15, 31, 63, 127, 255, 511 };

        public int ReadValue(int resolution)
        {
            var modulo = CurrentPosition % 8;
            // Two bytes are read, so a field with at most 9 bits always fits, because 7 leftover
            // bits plus 9 makes 16. The read must not pass the end of the allocation.
            var number = _bitArray.GetUshortUsingByteOffset(CurrentPosition / 8);

            CurrentPosition += resolution;

            // For example, at position 13 with resolution 5, this reads bytes 1 and 2, shifts
            // right by 5, keeps 5 bits, and moves to position 18.
            return (number >> modulo) & resolutionMask[resolution];
        }
    }
}
