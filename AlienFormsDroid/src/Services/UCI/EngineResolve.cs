/*
 * Immutable pair of an engine executable's file path and the display name shown for it.
 */
using SolroRen.Chess.Engines;

namespace AlienForms.Droid.Services.UCI
{
    internal class EngineResolve : IInstalledEngine
    {
        public string Path { get; }
        public string Name { get; }

        public EngineResolve(string path, string name)
        {
            Path = path;
            Name = name;
        }
    }
}
