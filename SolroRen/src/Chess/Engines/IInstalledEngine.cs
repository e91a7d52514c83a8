namespace SolroRen.Chess.Engines
{
    /// <summary>
    /// Installation details for a single chess engine
    /// </summary>
    public interface IInstalledEngine
    {
        /// <summary>
        /// Name under which the engine is listed and selected.
        /// </summary>
        string Name { get; }
    }
}
