namespace SolroRen.Util
{
    /// <summary>
    /// A bit array over bytes read from a file, bit 0 being the lowest bit of byte 0.
    /// </summary>
    public class MyBitArray : BitUtils
    {
        private readonly byte[] _data;
        private readonly int _bits;

        public MyBitArray(byte[] data, int bits)
        {
            _data = data;
            _bits = bits;
        }
    }
}
