/*
 * String-keyed object store for commanders, with presence checks, reads that take a default value,
 * and clearing.
 */
namespace SolroRen.UserInterface.Commands
{
    public interface ICommanderDictionary
    {
        void SetValue( string key, object value );
        bool HasValue(string key);
        object GetValue(string key, object defaultValue);
        void Clear();
    }
}
