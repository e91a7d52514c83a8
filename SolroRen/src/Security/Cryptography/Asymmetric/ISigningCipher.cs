/*
 * Asymmetric signing contract: it exposes the private and public keys as byte arrays, creates
 * signatures for messages and verifies them.
 */
namespace SolroRen.Security.Cryptography.Asymmetric
{
    public interface ISigningCipher
    {
        byte[] PrivateKey { get; }
        byte[] PublicKey { get; }

        byte[] CreateSignature(byte[] message);
        bool VerifySignature(byte[] message, byte[] signature);
    }
}
