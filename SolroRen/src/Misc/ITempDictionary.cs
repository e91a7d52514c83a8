/*
 * String-keyed temporary object store; by default, reads return null when no value is given and
 * keep the key.
 */
namespace SolroRen.Misc
{
    public interface ITempDictionary
    {
        object GetTempData(string key, object defaultValue = null, bool removeKey = false);
        void SetTempData(string key, object data);
    }
}
