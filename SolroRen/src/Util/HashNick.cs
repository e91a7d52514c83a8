/*
 * A plain pair of public hash and name strings, with no behavior.
 */
namespace SolroRen.Util
{

    public class HashNick
    {
        public string hash;
        public string name;

    }
}
