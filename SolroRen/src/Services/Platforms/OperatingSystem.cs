/*
 * Lists four platform values; inside this namespace the name hides System.OperatingSystem.
 */
namespace SolroRen.Services.Platforms
{
    public enum OperatingSystem
    {
        Android,
        Iphone,
        Windows,
        MacOS
    }
}
