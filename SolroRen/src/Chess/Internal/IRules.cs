/*
 * Stateful rules object around one current position. Moves are addressed by an index into its move
 * arrays and are either played directly or requested by start and end square. The position can be
 * loaded in several forms and read back as a board array, signature, ChessPosition or FEN.
 */
using System.Collections.Generic;

namespace SolroRen.Chess.Internal
{
    /// <summary>
    /// Chess rules, position and legality of moves
    /// </summary>
    public interface IRules
    {
        bool WhiteToMove { get; }
        int SideToMove { get; }
        int Castling { get; }
        int Enpassant { get; }
        int NumMoves { get; }
        int[] GetChessBoard();
        int[] GetMoveArray();
        int[] GetPieceIDArray();
        string[] GetMoveStringArray();
        /// <summary>
        /// These take a move index, while the UCI and plain string getters below take a moveID
        /// instead.
        /// </summary>
        int GetStartSquare(int moveIndex);
        int GetEndSquare(int moveIndex);
        bool GetMovesInteractingOnSquare(int square, List<int> result);
        int EnumerateMoves(int algebraic);
        ChessPosition GetCurrentPosition();
        int GetMoveArrow(int moveIndex);
        int GetMoveIndexFromUciCode(string uci);
        ushort GetMoveManeuver(int moveIndex);
        string GetMoveStringUCI(int moveID);
        string GetMoveString(int moveID);
        ulong GetSignature();
        /// <summary>
        /// The overloads in each pair differ only by the out parameters, which give the played move
        /// as a string and as an int.
        /// </summary>
        int MakeMove(int moveIndex, int algebraic, out string smove, out int imove);
        int MakeMove(int moveIndex, int algebraic);
        int MoveRequest(int userStart, int userEnd, int userPromote, int algebraic, out string smove, out int imove);
        int MoveRequest(int userStart, int userEnd, int userPromote, int algebraic);
        void NewGame(int algebraic);
        void SetBoardState(BoardState bs);
        void SetPosition(ChessPosition p);
        void SetFastPositionDescription(IFastPositionDescription description); 
        void SetFastPositionEnumeration(IFastPositionEnumeration enumeration);
        void SetFastPositionPieceIDs(IFastPositionPieceIDs ids);
        string GetFEN();
    }
}
