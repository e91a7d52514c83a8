/*
 * Fixed byte prefix that Secp256r1KeyPairGenerator places before the encoded public point; each
 * call returns a new array.
 */
namespace SolroRen.Security.Cryptography.Asymmetric.Implementations.Ecdsa.Secp256r1
{
    public static class Secp256r1Asn1PrefixProvider
    {
        public static byte[] GetPrefix()
        {
            return new byte[]{
			48,89,48,19,6,7,42,134,72,206,61,2,1,6,8,42,134,72,206,61,3,1,7,3,66,0
		};
        }
    }
}
