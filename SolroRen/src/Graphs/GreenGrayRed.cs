namespace SolroRen.Graphs
{
    /// <summary>
    /// The win, draw and loss shares of a book move, drawn as a green, gray and red bar.
    /// </summary>
    public class GreenGrayRed
    {
    }
}
