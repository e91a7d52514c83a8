/*
 * Holds one secret string and one alias string, which are written to a BinaryWriter through
 * FastReader.WriteString and read back with FastReader.ReadString. The parameterless constructor
 * leaves both fields null, so Read can fill an instance that was created empty.
 */
using System.IO;
using System.Net.Http;

namespace SolroRen.Util
{
    class SecretAliasPair
    {
        public string secret;
        public string alias;
        public SecretAliasPair(){}
        public SecretAliasPair(string sec, string ali)
        {
            this.secret = sec;
            this.alias = ali;
        }

        /// <summary>
        /// Writes secret then alias; Read has to keep this order.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            FastReader.WriteString(writer, secret);
            FastReader.WriteString(writer, alias);
        }
        public void Read(FastReader reader)
        {
            secret = reader.ReadString();
            alias = reader.ReadString();
        }



    }
}
