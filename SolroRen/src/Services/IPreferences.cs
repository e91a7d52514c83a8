/*
 * Stores and reads string and int preferences by key; each read takes a default value.
 */
namespace SolroRen.Services
{
    public interface IPreferences
    {
        void WriteString(string key, string value);
        string ReadString(string key, string defaultValue);
        void WriteInt(string key, int value);
        int ReadInt(string key, int defaultValue);
    }
}
