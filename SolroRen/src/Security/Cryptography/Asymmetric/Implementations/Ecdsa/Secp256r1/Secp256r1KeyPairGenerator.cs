/*
 * Generates a random secp256r1 key pair and returns both halves as byte arrays in the forms
 * EcdsaSigner and EcdsaVerificator read back.
 */
namespace SolroRen.Security.Cryptography.Asymmetric.Implementations.Ecdsa.Secp256r1
{
    using SolroRen.Util;
    using Org.BouncyCastle.Asn1.X9;
    using Org.BouncyCastle.Crypto;
    using Org.BouncyCastle.Crypto.Generators;
    using Org.BouncyCastle.Crypto.Parameters;
    using Org.BouncyCastle.Pkcs;
    using Org.BouncyCastle.Security;

    internal class Secp256r1KeyPairGenerator
    {
        #region Public static methods
        public static void GenerateKeyPair(out byte[] privateKey, out byte[] publicKey)
        {
            //prepare curve parameters
            X9ECParameters parameters = ECNamedCurveTable.GetByName("secp256r1");
            // Domain parameters are rebuilt from the named curve's values, with SecureRandom as
            // the source of randomness for the private scalar.
            ECKeyGenerationParameters keyGenParams = new ECKeyGenerationParameters(new ECDomainParameters(parameters.Curve, parameters.G, parameters.N, parameters.H, parameters.GetSeed()), new SecureRandom());

            //genearte key pair with ECKeyPairGenerator
            ECKeyPairGenerator generator = new ECKeyPairGenerator("ECDSA");
            generator.Init(keyGenParams);
            AsymmetricCipherKeyPair keyPair = generator.GenerateKeyPair();

            // The private key is stored as the DER encoding of its PrivateKeyInfo, which
            // PrivateKeyFactory.CreateKey parses when signing.
            privateKey = PrivateKeyInfoFactory.CreatePrivateKeyInfo(keyPair.Private).GetDerEncoded();

            //current chosen solution:
            //  - merge array with asn1 public key prefix, and raw coordinates
            publicKey = ByteUtils.JoinArrays(Secp256r1Asn1PrefixProvider.GetPrefix(), (keyPair.Public as ECPublicKeyParameters).Q.GetEncoded());
        }
        #endregion
    }
}
