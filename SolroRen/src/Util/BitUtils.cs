/*
 * Rounds a bit count up to whole bytes: 8 bits give 1, 9 give 2.
 */
namespace SolroRen.Util
{

    public class BitUtils
    {

        public static int BytesFromBits(int bits) {
            if (bits % 8 == 0) return bits / 8;
            return bits / 8 + 1;
        }
    }
}
