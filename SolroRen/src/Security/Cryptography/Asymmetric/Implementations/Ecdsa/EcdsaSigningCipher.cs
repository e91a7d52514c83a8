/*
 * Holds one ECDSA key pair and signs or verifies messages by handing them, with the matching key,
 * to EcdsaSigner and EcdsaVerificator. Keys pass through ByteUtils.CloneByteArray when stored and
 * again when read through the properties.
 */
namespace SolroRen.Security.Cryptography.Asymmetric.Implementations.Ecdsa
{
    using SolroRen.Util;
    using Org.BouncyCastle.Crypto.Parameters;
    using Org.BouncyCastle.Pkcs;

    /// <summary>
    /// Cipher for ECDSA Algorithm using curve Secp256r1.
    /// </summary>
    internal class EcdsaSigningCipher : ISigningCipher
    {
        #region Private fields
        private readonly byte[] _privateKey;
        private readonly byte[] _publicKey;
        #endregion
        #region Public properties
        public byte[] PrivateKey => ByteUtils.CloneByteArray(_privateKey);

        public byte[] PublicKey => ByteUtils.CloneByteArray(_publicKey);
        #endregion
        #region Public constructors
        /// <summary>
        /// Keys given here are not checked. They must be in the forms PrivateKeyFactory and
        /// PublicKeyFactory accept, or signing or verification fails later.
        /// </summary>
        public EcdsaSigningCipher(byte[] privateKey, byte[] publicKey)
        {
            _privateKey = ByteUtils.CloneByteArray(privateKey);
            _publicKey = ByteUtils.CloneByteArray(publicKey);
        }

        /// <summary>
        /// Generates a fresh secp256r1 pair for this instance.
        /// </summary>
        public EcdsaSigningCipher()
        {
            Secp256r1.Secp256r1KeyPairGenerator.GenerateKeyPair(out _privateKey, out _publicKey);
        }
        #endregion
        #region Public methods
        public byte[] CreateSignature(byte[] message)
        {
            return EcdsaSigner.GetSignature(message, PrivateKey);
        }

        public bool VerifySignature(byte[] message, byte[] signature)
        {
            return EcdsaVerificator.VerifySignature(message, signature, PublicKey);
        }
        #endregion
    }
}
