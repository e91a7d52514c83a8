/*
 * Checks an ECDSA signature over a message with SHA-256 through BouncyCastle, parsing the public
 * key from bytes such as the prefixed key Secp256r1KeyPairGenerator builds. A signature that does
 * not match returns false.
 */
namespace SolroRen.Security.Cryptography.Asymmetric.Implementations.Ecdsa
{
    using Org.BouncyCastle.Crypto;
    using Org.BouncyCastle.Crypto.Parameters;
    using Org.BouncyCastle.Pkcs;
    using Org.BouncyCastle.Security;
    using Org.BouncyCastle.X509;

    internal class EcdsaVerificator
    {

        public static bool VerifySignature(byte[] message, byte[] signature, byte[] publicKey)
        {
            ECPublicKeyParameters keys = PublicKeyFactory.CreateKey(publicKey) as ECPublicKeyParameters;
            ISigner signer = SignerUtilities.GetSigner("SHA256withECDSA");
            signer.Init(false, keys);

            signer.BlockUpdate(message, 0, message.Length);

            return signer.VerifySignature(signature);
        }
    }
}
