/*
 * Signs a message with SHA-256 and ECDSA through BouncyCastle, reading the private key from
 * encoded PrivateKeyInfo bytes such as those Secp256r1KeyPairGenerator produces.
 */
namespace SolroRen.Security.Cryptography.Asymmetric.Implementations.Ecdsa
{
    using Org.BouncyCastle.Crypto.Parameters;
    using Org.BouncyCastle.Security;
    using Org.BouncyCastle.Crypto;

    internal class EcdsaSigner
    {
        public static byte[] GetSignature(byte[] message, byte[] privateKey)
        {

            ECPrivateKeyParameters keys = PrivateKeyFactory.CreateKey(privateKey) as ECPrivateKeyParameters;
            ISigner signer = SignerUtilities.GetSigner("SHA256withECDSA");
            signer.Init(true, keys);

            signer.BlockUpdate(message, 0, message.Length);

            return signer.GenerateSignature();

        }


    }
}
