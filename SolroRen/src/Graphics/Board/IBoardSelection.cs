/*
 * Exposes the selected square as an int index.
 */
namespace SolroRen.Graphics.Board
{
    public interface IBoardSelection
    {
        int SelectedSquare { get; }
    }
}
