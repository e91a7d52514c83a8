using SolroRen.Chess.Internal;

namespace SolroRen.Chess.Database.FastGames
{
    /// <summary>
    /// Descibes a list of game moves
    /// </summary>
    public interface IFastGameMoves
    {
        /// <summary>
        /// How many moves the game has
        /// </summary>
        int MovesCount { get; }

        /// <summary>
        /// Retrieves the move at the given index
        /// </summary>
        int GetMove(int index);

        /// <summary>
        /// Retrieves the board state at the given index
        /// </summary>
        BoardState GetBoardState(int index);
    }
}
