/*
 * Pairs an integer piece value with a background color.
 */
using System.Drawing;

namespace SolroRen.UserInterface.Pieces
{
    public interface IBackgroundedPiece
    {
        int Piece { get; }
        Color Background { get; }
    }
}
