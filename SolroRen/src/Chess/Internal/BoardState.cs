namespace SolroRen.Chess.Internal
{
    /// <summary>
    /// A snapshot of the rules' position and piece IDs; SetBoardState brings it back.
    /// </summary>
    public class BoardState
    {
        private readonly int[] _pieceIDs;

        public ChessPosition Position { get; }

        public BoardState(IRules rules)
        {
            Position = rules.GetCurrentPosition();
            _pieceIDs = rules.GetPieceIDArray();
        }

        public int GetPieceID(int square)
        {
            return _pieceIDs[square];
        }
    }
}
