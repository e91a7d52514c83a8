/*
 * Keeps one chess position as a 64-entry board and does four jobs on it: it builds the legal moves
 * for the side to move, plays a chosen move, checks whether a square is attacked, and writes the
 * position and its moves in FEN, UCI, algebraic and packed forms. EnumerateMoves lists candidate
 * moves piece by piece. AddMoveIfPossible keeps a candidate only when IsSquareUnderAttack finds
 * the mover's king safe after trying it; the board is then restored from _backupBoard. MoveRequest
 * finds a requested start, end and promotion in that list, updates the board, piece identities,
 * castling rights and en passant square, flips the side and enumerates again. In full algebraic
 * mode each listed move is also played and undone, so its string can get a check, mate or
 * stalemate mark.
 */
using SolroRen.Chess.Internal.RulesCommons;
using System;
using System.Collections.Generic;
using System.Text;

namespace SolroRen.Chess.Internal.DefaultRules
{
    /// <summary>
    /// Every method works on the same mutable fields, so an instance holds one game state and calls
    /// on it depend on each other. Methods that take a move index read _moves or _szMoves as they
    /// were last built by an enumeration or set by SetFastPositionEnumeration.
    /// </summary>
    public class Rules : IRules
    {
        /// <summary>
        /// EnumerateMoves fills this snapshot of _board when it starts. AddMoveIfPossible plays
        /// each trial move on _board and copies this array back afterwards, so the snapshot must be
        /// taken before any trial move runs.
        /// </summary>
        private readonly int[] _backupBoard = new int[64];

        /// <summary>
        /// Holds a piece code for each square, indexed 8 * row + column; NewGame puts white on rows
        /// 0 and 1 and black on rows 6 and 7. A nonempty square belongs to the side to move when
        /// its value modulo 2 differs from SideToMove, and to the opponent when it equals
        /// SideToMove.
        /// </summary>
        private readonly int[] _board = new int[64];
        /// <summary>
        /// Holds an identity number for each square, and MoveRequest carries it along whenever the
        /// piece moves. NewGame numbers white's pieces 1 to 16 and black's 17 to 32. No legality or
        /// move-making decision reads it.
        /// </summary>
        private readonly int[] _pieceID = new int[64];
        /// <summary>
        /// Encoded moves for the side to move, filled by EnumerateMoves. A castling move is stored
        /// as one of four special constants instead of a MoveBuilder code, which is why most
        /// accessors test for those four values first.
        /// </summary>
        private readonly List<int> _moves = new List<int>();
        /// <summary>
        /// Algebraic strings at the same indices as _moves. They are rebuilt only when an
        /// enumeration runs in EnumerateAlgebraicMoves mode; other modes leave the previous
        /// contents in place.
        /// </summary>
        private readonly List<string> _szMoves = new List<string>();

        public Rules()
        {
        }

        /// <summary>
        /// The color whose moves _moves holds. Besides being compared with Constants.White, it
        /// serves as the parity that marks enemy pieces on _board.
        /// </summary>
        public int SideToMove { get; private set; }

        public bool WhiteToMove => SideToMove == Constants.White;

        public int NumMoves => _moves.Count;

        /// <summary>
        /// Either -1 or the square a pawn skipped in the last double push. MoveRequest sets it only
        /// when an enemy pawn stands beside the landing square, so any other value than -1 means an
        /// en passant capture is on offer.
        /// </summary>
        public int Enpassant { get; private set; }

        /// <summary>
        /// Bit set of WhiteFlagC, WhiteFlagD, BlackFlagC and BlackFlagD. WhiteFlagC gates
        /// WhiteKingCastling and WhiteFlagD gates WhiteQueenCastling, and the black flags gate
        /// black's moves the same way. GetPosition packs it into four bits.
        /// </summary>
        public int Castling { get; private set; }

        /// <summary>
        /// moveID indexes _szMoves, which has entries only after an enumeration in
        /// EnumerateAlgebraicMoves mode or a SetFastPositionEnumeration call.
        /// </summary>
        public string GetMoveString(int moveID)
        {
            return _szMoves[moveID];
        }

        public int GetSquare(int square)
        {
            return _board[square];
        }

        /// <summary>
        /// moveIndex points into the current _moves, whose indices change after every move that is
        /// made.
        /// </summary>
        public int GetStartSquare(int moveIndex)
        {
            return MoveBuilder.GetStartSquare(_moves[moveIndex]);
        }

        public int GetEndSquare(int moveIndex)
        {
            return MoveBuilder.GetEndSquare(_moves[moveIndex]);
        }

        /// <summary>
        /// Hands the provider a copy of the current move codes, so it cannot change _moves itself.
        /// The provider fills result and decides the return value.
        /// </summary>
        public bool GetMovesInteractingOnSquare(int square, List<int> result)
        {
            var sourceArray = new int[_moves.Count];
            Array.Copy(_moves.ToArray(), sourceArray, _moves.Count);
            return MovesOnSquareInteractionsProvider.GetMovesInteractingOnSquare(sourceArray, square, result);
        }

        /// <summary>
        /// Rebuilds _moves for SideToMove and returns its count; algebraic picks the mode.
        /// DoNotEnumerateAlgebraicMoves returns 0 at once and leaves both lists as they were.
        /// EnumerateFirstAlgebraicMoveOnly stops after the first legal move, which is enough to
        /// tell whether any move exists. EnumerateAlgebraicMoves also builds the strings, and any
        /// other value builds the full list without strings.
        /// </summary>
        public int EnumerateMoves(int algebraic)
        {
            if (algebraic == Constants.DoNotEnumerateAlgebraicMoves)
                return 0;

            var just_first = algebraic == Constants.EnumerateFirstAlgebraicMoveOnly;

            // This copy must come before any AddMoveIfPossible call, because each trial move is
            // undone by copying the snapshot back.
            Array.Copy(_board, _backupBoard, 64);

            // The list is cleared in first-only mode as well, so a first-only call replaces a full
            // list with at most one entry.
            _moves.Clear();

            for (var i = 0; i < 64; i++)
            {
                // Only pieces of the side to move are expanded here: nonempty squares whose parity
                // differs from SideToMove. Each block below tests the square's own code, so a
                // queen goes through both the diagonal block and the straight block.
                if (_board[i] != Constants.EmptySquare && _board[i] % 2 != SideToMove)
                {
                    // If Pawn 
                    if (_board[i] == Constants.WhitePawn)
                    {
                        // Capture up one row toward the higher column lands on i + 9. Column 7 is
                        // excluded because i + 9 would wrap to column 0 two rows up.
                        if (i % 8 < 7)
                        {
                            // The target must hold an enemy piece or be the en passant square. The
                            // separate empty test keeps an empty square from passing the parity
                            // test, whatever its value.
                            if ((_board[i + 9] % 2 == SideToMove && _board[i + 9] != Constants.EmptySquare) ||
                                i + 9 == Enpassant)
                            {
                                // A target above 55 lies on row 7. Such a move is added four
                                // times, with extra codes 1 to 4, and MoveRequest later picks
                                // among them by the requested promotion.
                                if (i + 9 > 55)
                                {
                                    for (var j = 1; j <= 4; j++)
                                        AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 9, j), just_first);
                                }
                                else if (i + 9 == Enpassant)
                                {
                                    // An en passant capture carries the Enpassant extra. This
                                    // tells AddMoveIfPossible and MoveRequest to also remove the
                                    // pawn behind the target square, which is otherwise empty.
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 9, Constants.Enpassant),
                                        just_first);
                                }
                                else
                                {
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 9, Constants.NotSpecial), just_first);
                                }
                            }
                        }

                        // Capture toward the lower column lands on i + 7. Column 0 is excluded
                        // because i + 7 would wrap to column 7 of the same row; for example, 8 + 7
                        // is 15.
                        if (i % 8 > 0)
                        {
                            if ((_board[i + 7] % 2 == SideToMove && _board[i + 7] != Constants.EmptySquare) ||
                                i + 7 == Enpassant)
                            {
                                // This is the same last-row test as the other capture: four
                                // promotion entries when the target is above 55.
                                if (i + 7 > 55)
                                {
                                    for (var j = 1; j <= 4; j++)
                                        AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 7, j), just_first);
                                }
                                else if (i + 7 == Enpassant)
                                {
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 7, Constants.Enpassant),
                                        just_first);
                                }
                                else
                                {
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 7, Constants.NotSpecial), just_first);
                                }
                            }
                        }

                        // A straight advance needs an empty square. The two-square advance is
                        // nested inside because it needs this square empty too.
                        if (_board[i + 8] == Constants.EmptySquare)
                        {
                            // A pawn reaching row 7 by a straight advance gets the same four
                            // entries with extras 1 to 4.
                            if (i + 8 > 55)
                            {
                                for (var j = 1; j <= 4; j++) AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 8, j), just_first);
                            }
                            else
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 8, Constants.NotSpecial), just_first);
                            }

                            // The double push is allowed only from row 1 (i < 16) with the second
                            // square also empty. For example, a pawn on 12 may go to 20, and also
                            // to 28 when both squares are empty.
                            if (i < 16 && _board[i + 16] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, i + 16, Constants.NotSpecial), just_first);
                        }
                    }

                    // If inverted Pawn
                    if (_board[i] == Constants.BlackPawn)
                    {
                        // Black pawns move toward lower indices, so i - 7 is one row down and one
                        // column up. Column 7 is excluded to keep the target from wrapping.
                        if (i % 8 < 7)
                        {
                            // && binds tighter than ||, so this reads as "enemy piece on i - 7" or
                            // "i - 7 is the en passant square", the same test as for white.
                            if (_board[i - 7] % 2 == SideToMove && _board[i - 7] != Constants.EmptySquare ||
                                i - 7 == Enpassant)
                            {
                                // A target below 8 lies on row 0, where these pawns get the four
                                // promotion entries.
                                if (i - 7 < 8)
                                {
                                    for (var j = 1; j <= 4; j++)
                                        AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 7, j), just_first);
                                }
                                else if (i - 7 == Enpassant)
                                {
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 7, Constants.Enpassant),
                                        just_first);
                                }
                                else
                                {
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 7, Constants.NotSpecial), just_first);
                                }
                            }
                        }

                        // i - 9 is one row down and one column lower, so column 0 is excluded.
                        if (i % 8 > 0)
                        {
                            if (_board[i - 9] % 2 == SideToMove && _board[i - 9] != Constants.EmptySquare ||
                                i - 9 == Enpassant)
                            {
                                if (i - 9 < 8)
                                {
                                    for (var j = 1; j <= 4; j++)
                                        AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 9, j), just_first);
                                }
                                else if (i - 9 == Enpassant)
                                {
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 9, Constants.Enpassant),
                                        just_first);
                                }
                                else
                                {
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 9, Constants.NotSpecial), just_first);
                                }
                            }
                        }

                        // A straight advance one row down needs an empty square, and row 0 again
                        // produces four promotion entries.
                        if (_board[i - 8] == Constants.EmptySquare)
                        {
                            if (i - 8 < 8)
                            {
                                for (var j = 1; j <= 4; j++)
                                    AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 8, j), just_first);
                            }
                            else
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 8, Constants.NotSpecial), just_first);
                            }

                            // The double push down is allowed only from row 6 (i > 47). For
                            // example, 52 may go to 44, and to 36 when both squares are empty.
                            if (i > 47 && _board[i - 16] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, i - 16, Constants.NotSpecial), just_first);
                        }
                    }

                    // If King
                    if (_board[i] == Constants.WhiteKing || _board[i] == Constants.BlackKing)
                    {
                        // x is the column and y the row. Each of the eight neighbours below is
                        // guarded so it stays on the board, and it is kept when it is empty or
                        // holds an enemy piece.
                        var x = i % 8;
                        var y = i / 8;

                        if (x < 7)
                        {
                            if (_board[8 * y + x + 1] % 2 == SideToMove || _board[8 * y + x + 1] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * y + x + 1, Constants.NotSpecial),
                                    just_first);
                        }

                        if (x < 7 && y < 7)
                        {
                            if (_board[8 * (y + 1) + x + 1] % 2 == SideToMove ||
                                _board[8 * (y + 1) + x + 1] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y + 1) + x + 1, Constants.NotSpecial),
                                    just_first);
                        }

                        if (y < 7)
                        {
                            if (_board[8 * (y + 1) + x] % 2 == SideToMove || _board[8 * (y + 1) + x] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y + 1) + x, Constants.NotSpecial),
                                    just_first);
                        }

                        if (x > 0 && y < 7)
                        {
                            if (_board[8 * (y + 1) + x - 1] % 2 == SideToMove ||
                                _board[8 * (y + 1) + x - 1] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y + 1) + x - 1, Constants.NotSpecial),
                                    just_first);
                        }

                        if (x > 0)
                        {
                            if (_board[8 * y + x - 1] % 2 == SideToMove || _board[8 * y + x - 1] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * y + x - 1, Constants.NotSpecial), just_first);
                        }

                        if (x > 0 && y > 0)
                        {
                            if (_board[8 * (y - 1) + x - 1] % 2 == SideToMove ||
                                _board[8 * (y - 1) + x - 1] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y - 1) + x - 1, Constants.NotSpecial),
                                    just_first);
                        }

                        if (y > 0)
                        {
                            if (_board[8 * (y - 1) + x] % 2 == SideToMove || _board[8 * (y - 1) + x] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y - 1) + x, Constants.NotSpecial),
                                    just_first);
                        }

                        if (x < 7 && y > 0)
                        {
                            if (_board[8 * (y - 1) + x + 1] % 2 == SideToMove ||
                                _board[8 * (y - 1) + x + 1] == Constants.EmptySquare)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y - 1) + x + 1, Constants.NotSpecial),
                                    just_first);
                        }

                        // Castling is offered from the flag and square tests alone. The squares
                        // between king and rook must be empty, and the king's square, the square
                        // it crosses and the square it lands on must not be attacked. The king and
                        // rook squares themselves are not inspected; the code relies on the flags,
                        // which MoveRequest clears when a king start or a listed rook square takes
                        // part in a move.
                        if (_board[i] == Constants.WhiteKing && (Castling & Constants.WhiteFlagC) != 0)
                            if (_board[5] == Constants.EmptySquare && _board[6] == Constants.EmptySquare &&
                                !IsSquareUnderAttack(4) && !IsSquareUnderAttack(5) && !IsSquareUnderAttack(6))
                                AddMoveIfPossible(Constants.WhiteKingCastling, just_first);

                        // On the queen side, squares 1 to 3 must be empty but only squares 2 to 4
                        // are tested for attack, because the king passes over squares 3 and 2
                        // only.
                        if (_board[i] == Constants.WhiteKing && (Castling & Constants.WhiteFlagD) != 0)
                            if (_board[3] == Constants.EmptySquare && _board[2] == Constants.EmptySquare &&
                                _board[1] == Constants.EmptySquare && !IsSquareUnderAttack(4) && !IsSquareUnderAttack(3) &&
                                !IsSquareUnderAttack(2))
                                AddMoveIfPossible(Constants.WhiteQueenCastling, just_first);

                        // Black mirrors white on row 7. King side needs 61 and 62 empty and 60 to
                        // 62 not attacked. Queen side needs 57 to 59 empty and 58 to 60 not
                        // attacked.
                        if (_board[i] == Constants.BlackKing && (Castling & Constants.BlackFlagC) != 0)
                            if (_board[61] == Constants.EmptySquare && _board[62] == Constants.EmptySquare &&
                                !IsSquareUnderAttack(60) && !IsSquareUnderAttack(61) &&
                                !IsSquareUnderAttack(62))
                                AddMoveIfPossible(Constants.BlackKingCastling, just_first);

                        if (_board[i] == Constants.BlackKing && (Castling & Constants.BlackFlagD) != 0)
                            if (_board[59] == Constants.EmptySquare &&
                                _board[58] == Constants.EmptySquare && _board[57] == Constants.EmptySquare &&
                                !IsSquareUnderAttack(60) && !IsSquareUnderAttack(59) && !IsSquareUnderAttack(58))
                                AddMoveIfPossible(Constants.BlackQueenCastling, just_first);
                    }

                    // If Bishop or Queen
                    if (_board[i] == Constants.WhiteBishop || _board[i] == Constants.BlackBishop || _board[i] == Constants.WhiteQueen ||
                        _board[i] == Constants.BlackQueen)
                    {
                        // This first diagonal walk goes to x + 1, y - 1. Each walk adds empty
                        // squares, adds a square holding an enemy piece and then stops, or stops
                        // at an own piece without adding it. Setting x to 8 or -1 makes the loop
                        // test fail after the step.
                        var x = i % 8 + 1;
                        var y = i / 8 - 1;
                        int pos;

                        while (x < 8 && y > -1)
                        {
                            pos = 8 * y + x;
                            if (_board[pos] == Constants.EmptySquare)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                            }
                            else if (_board[pos] % 2 == SideToMove)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                                x = 8;
                            }
                            else
                            {
                                x = 8;
                            }

                            x++;
                            y--;
                        }

                        // The second diagonal walk goes up the rows toward higher columns (x + 1,
                        // y + 1).
                        x = i % 8 + 1;
                        y = i / 8 + 1;

                        while (x < 8 && y < 8)
                        {
                            pos = 8 * y + x;
                            if (_board[pos] == Constants.EmptySquare)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                            }
                            else if (_board[pos] % 2 == SideToMove)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                                x = 8;
                            }
                            else
                            {
                                x = 8;
                            }

                            x++;
                            y++;
                        }

                        // The third diagonal walk goes up the rows toward lower columns (x - 1, y
                        // + 1).
                        x = i % 8 - 1;
                        y = i / 8 + 1;

                        while (x > -1 && y < 8)
                        {
                            pos = 8 * y + x;
                            if (_board[pos] == Constants.EmptySquare)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                            }
                            else if (_board[pos] % 2 == SideToMove)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                                x = -1;
                            }
                            else
                            {
                                x = -1;
                            }

                            x--;
                            y++;
                        }

                        // The fourth diagonal walk goes down the rows toward lower columns (x - 1,
                        // y - 1).
                        x = i % 8 - 1;
                        y = i / 8 - 1;

                        while (x > -1 && y > -1)
                        {
                            pos = 8 * y + x;
                            if (_board[pos] == Constants.EmptySquare)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                            }
                            else if (_board[pos] % 2 == SideToMove)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                                x = -1;
                            }
                            else
                            {
                                x = -1;
                            }

                            x--;
                            y--;
                        }
                    }

                    // If Rook or Queen
                    if (_board[i] == Constants.WhiteRook || _board[i] == Constants.BlackRook || _board[i] == Constants.WhiteQueen ||
                        _board[i] == Constants.BlackQueen)
                    {
                        // Straight lines follow the same stop rules as the diagonals: first along
                        // the row to the right, then up the column, left along the row and down
                        // the column. Only the changing coordinate is pushed past the edge to end
                        // each walk.
                        var x = i % 8 + 1;
                        var y = i / 8;
                        int pos;

                        while (x < 8)
                        {
                            pos = 8 * y + x;
                            if (_board[pos] == Constants.EmptySquare)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                            }
                            else if (_board[pos] % 2 == SideToMove)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                                x = 8;
                            }
                            else
                            {
                                x = 8;
                            }

                            x++;
                        }

                        // The column stays fixed while y walks upward.
                        x = i % 8;
                        y = i / 8 + 1;

                        while (y < 8)
                        {
                            pos = 8 * y + x;
                            if (_board[pos] == Constants.EmptySquare)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                            }
                            else if (_board[pos] % 2 == SideToMove)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                                y = 8;
                            }
                            else
                            {
                                y = 8;
                            }

                            y++;
                        }

                        // The row stays fixed while x walks left.
                        x = i % 8 - 1;
                        y = i / 8;

                        while (x > -1)
                        {
                            pos = 8 * y + x;
                            if (_board[pos] == Constants.EmptySquare)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                            }
                            else if (_board[pos] % 2 == SideToMove)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                                x = -1;
                            }
                            else
                            {
                                x = -1;
                            }

                            x--;
                        }

                        // The column stays fixed while y walks downward.
                        x = i % 8;
                        y = i / 8 - 1;

                        while (y > -1)
                        {
                            pos = 8 * y + x;
                            if (_board[pos] == Constants.EmptySquare)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                            }
                            else if (_board[pos] % 2 == SideToMove)
                            {
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, pos, Constants.NotSpecial), just_first);
                                y = -1;
                            }
                            else
                            {
                                y = -1;
                            }

                            y--;
                        }
                    }

                    // If horse
                    if (_board[i] == Constants.WhiteHorse || _board[i] == Constants.BlackHorse)
                    {
                        // Eight knight jumps, each guarded by column and row limits so that 8 * y
                        // + x never wraps. For example, from square 1 (x 1, y 0) only the jumps to
                        // 11, 18 and 16 pass their guards.
                        var x = i % 8;
                        var y = i / 8;

                        if (x < 6 && y < 7)
                            if (_board[8 * (y + 1) + x + 2] == Constants.EmptySquare ||
                                _board[8 * (y + 1) + x + 2] % 2 == SideToMove)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y + 1) + x + 2, Constants.NotSpecial), just_first);

                        if (x < 7 && y < 6)
                            if (_board[8 * (y + 2) + x + 1] == Constants.EmptySquare ||
                                _board[8 * (y + 2) + x + 1] % 2 == SideToMove)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y + 2) + x + 1, Constants.NotSpecial), just_first);

                        if (x > 0 && y < 6)
                            if (_board[8 * (y + 2) + x - 1] == Constants.EmptySquare ||
                                _board[8 * (y + 2) + x - 1] % 2 == SideToMove)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y + 2) + x - 1, Constants.NotSpecial), just_first);

                        if (x > 1 && y < 7)
                            if (_board[8 * (y + 1) + x - 2] == Constants.EmptySquare ||
                                _board[8 * (y + 1) + x - 2] % 2 == SideToMove)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y + 1) + x - 2, Constants.NotSpecial), just_first);

                        if (x > 1 && y > 0)
                            if (_board[8 * (y - 1) + x - 2] == Constants.EmptySquare ||
                                _board[8 * (y - 1) + x - 2] % 2 == SideToMove)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y - 1) + x - 2, Constants.NotSpecial), just_first);

                        if (x > 0 && y > 1)
                            if (_board[8 * (y - 2) + x - 1] == Constants.EmptySquare ||
                                _board[8 * (y - 2) + x - 1] % 2 == SideToMove)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y - 2) + x - 1, Constants.NotSpecial), just_first);

                        if (x < 7 && y > 1)
                            if (_board[8 * (y - 2) + x + 1] == Constants.EmptySquare ||
                                _board[8 * (y - 2) + x + 1] % 2 == SideToMove)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y - 2) + x + 1, Constants.NotSpecial), just_first);

                        if (x < 6 && y > 0)
                            if (_board[8 * (y - 1) + x + 2] == Constants.EmptySquare ||
                                _board[8 * (y - 1) + x + 2] % 2 == SideToMove)
                                AddMoveIfPossible(MoveBuilder.BuildMove(i, 8 * (y - 1) + x + 2, Constants.NotSpecial), just_first);
                    }
                }

                // First-only mode returns once a move exists. AddMoveIfPossible already refuses a
                // second move; this check skips the remaining squares.
                if (algebraic == Constants.EnumerateFirstAlgebraicMoveOnly && _moves.Count > 0) return _moves.Count;
            }

            // Strings are built only in full algebraic mode, and only after the move list is
            // complete, since EnumerateAlgebraic works from it.
            if (algebraic == Constants.EnumerateAlgebraicMoves)
                EnumerateAlgebraic();

            return _moves.Count;
        }

        /// <summary>
        /// Fills _szMoves for the current _moves in three passes. The first takes raw notation from
        /// MoveToAlgebraicHelper, the second separates identical strings, and the third adds a
        /// check, mate or stalemate suffix found by playing each move. Everything the third pass
        /// changes is saved first and restored, so the caller ends up with the same board, rights,
        /// side, identities and move list.
        /// </summary>
        private void EnumerateAlgebraic()
        {
            // MakeMove changes castling, en passant, side, board, identities and _moves, so each
            // one is copied before the play-through pass.
            var castlingBackup = Castling;
            var enpassantBackup = Enpassant;
            var sideBackup = SideToMove;
            var count = _moves.Count;
            var move_backup = new int[count];
            var board_backup = new int[64];
            var pieceIDBackup = new int[64];
            _szMoves.Clear();

            Array.Copy(_moves.ToArray(), move_backup, count);
            Array.Copy(_board, board_backup, 64);
            Array.Copy(_pieceID, pieceIDBackup, 64);

            for (var i = 0; i < count; i++)
            {
                // Every raw string is computed from the unchanged board, before any move is
                // played.
                _szMoves.Add(MoveToAlgebraicHelper.ToAlgebraic(_moves[i], _board));
            }

            // Each pair with equal strings goes to SamePieceAttackingSameSquare, which may rewrite
            // both. Strings are updated in place, so later comparisons see the rewritten text, and
            // a pair reaches the helper only if it is still equal at that point.
            for (var i = 0; i < count - 1; i++)
            {
                for (var j = i + 1; j < count; j++)
                {
                    if (_szMoves[i] == _szMoves[j])
                    {
                        string NotFinalMove = _szMoves[i];
                        string NotFinalMove2 = _szMoves[j];
                        MoveToAlgebraicHelper.SamePieceAttackingSameSquare(ref NotFinalMove, ref NotFinalMove2, _moves[i], _moves[j]);
                        _szMoves[i] = NotFinalMove;
                        _szMoves[j] = NotFinalMove2;
                    }
                }
            }

            for (var i = 0; i < count; i++)
            {
                // This plays move i through MoveRequest, which flips the side and lists the reply
                // in first-only mode. One legal reply is enough for TestWinDraw to tell mate or
                // stalemate from check. That mode also leaves _szMoves alone, so the strings built
                // above survive and EnumerateAlgebraic is not entered again.
                MakeMove(i, Constants.EnumerateFirstAlgebraicMoveOnly);
                var win = TestWinDraw();

                // The move is undone by restoring the saved copies. _moves has to be refilled
                // because the nested enumeration cleared it. _pieceID stays changed until after
                // the loop, since no move-making step reads it.
                Array.Copy(board_backup, _board, 64);
                Castling = castlingBackup;
                Enpassant = enpassantBackup;
                _moves.Clear();

                for (var j = 0; j < count; j++) _moves.Add(move_backup[j]);

                SideToMove = sideBackup;

                var moveString = new StringBuilder();
                moveString.Append(_szMoves[i]);

                // Continue, and any other result, appends nothing. Here "=" marks stalemate, not
                // promotion.
                switch (win)
                {
                    case Constants.WhiteIsCheck:
                    case Constants.BlackIsCheck:
                        moveString.Append("+");
                        break;
                    case Constants.Stalemate:
                        moveString.Append("=");
                        break;
                    case Constants.WhiteIsCheckmate:
                    case Constants.BlackIsCheckmate:
                        moveString.Append("#");
                        break;
                }

                _szMoves[i] = moveString.ToString();
            }

            // Identities are restored once, after every move has been tried.
            Array.Copy(pieceIDBackup, _pieceID, 64);
        }

        /// <summary>
        /// Sets up the standard starting position, with all four castling rights, no en passant
        /// square, white to move and fresh identities, then enumerates in the given mode.
        /// </summary>
        public void NewGame(int algebraic)
        {
            // Every square is zeroed first, so only the 32 starting squares need writing.
            Array.Clear(_board, 0, 64);

            _board[0] = Constants.WhiteRook;
            _board[1] = Constants.WhiteHorse;
            _board[2] = Constants.WhiteBishop;
            _board[3] = Constants.WhiteQueen;
            _board[4] = Constants.WhiteKing;
            _board[5] = Constants.WhiteBishop;
            _board[6] = Constants.WhiteHorse;
            _board[7] = Constants.WhiteRook;
            for (var i = 8; i < 16; i++) _board[i] = Constants.WhitePawn;
            // Black's back row is written from 63 down to 56, king on 60 and queen on 59,
            // mirroring white's king on 4 and queen on 3.
            _board[63] = Constants.BlackRook;
            _board[62] = Constants.BlackHorse;
            _board[61] = Constants.BlackBishop;
            _board[60] = Constants.BlackKing;
            _board[59] = Constants.BlackQueen;
            _board[58] = Constants.BlackBishop;
            _board[57] = Constants.BlackHorse;
            _board[56] = Constants.BlackRook;

            // 63 - i for i from 8 to 15 covers squares 55 down to 48, black's pawn row.
            for (var i = 8; i < 16; i++) _board[63 - i] = Constants.BlackPawn;

            Enpassant = -1;
            Castling = Constants.WhiteFlagC | Constants.WhiteFlagD | Constants.BlackFlagC | Constants.BlackFlagD;
            SideToMove = Constants.White;

            // Squares 0 to 15 get 1 to 16, and squares 63 down to 48 get 17 to 32. For example,
            // the white king on 4 gets 5, and the black king on 60 (63 - 3) gets 20.
            Array.Clear(_pieceID, 0, 64);
            for (var i = 0; i < 16; i++)
            {
                _pieceID[i] = i + 1;
                _pieceID[63 - i] = i + 17;
            }

            // The move list is built for the new position in the requested mode.
            EnumerateMoves(algebraic);
        }

        /// <summary>
        /// Tells whether square is attacked by the opponent of SideToMove, looking outward from the
        /// square. It checks knight jumps first, then the first piece on each of the four lines and
        /// four diagonals. The attacker codes start as white and switch to black when white is to
        /// move. A king counts only from the adjacent square (_count 0), and a pawn likewise, only
        /// on the diagonals from which it captures.
        /// </summary>
        private bool IsSquareUnderAttack(int square)
        {
            int buff_p = Constants.WhitePawn;
            int buff_b = Constants.WhiteBishop;
            int buff_h = Constants.WhiteHorse;
            int buff_r = Constants.WhiteRook;
            int buff_q = Constants.WhiteQueen;
            int buff_k = Constants.WhiteKing;

            if (SideToMove == Constants.White)
            {
                buff_p = Constants.BlackPawn;
                buff_b = Constants.BlackBishop;
                buff_h = Constants.BlackHorse;
                buff_r = Constants.BlackRook;
                buff_q = Constants.BlackQueen;
                buff_k = Constants.BlackKing;
            }

            // The loops below reuse x and y as walk variables, so each one works out its start
            // from square again.
            int x = square % 8, y = square / 8, _count, piece;

            // Horse test
            if (MoveBuilder.IsSquare(x + 1, y + 2) &&
                _board[MoveBuilder.BuildSquare(x + 1, y + 2)] == buff_h)
                return true;
            // The remaining knight offsets. IsSquare keeps each offset on the board before _board
            // is read.
            if (MoveBuilder.IsSquare(x - 1, y + 2) &&
                _board[MoveBuilder.BuildSquare(x - 1, y + 2)] == buff_h)
                return true;
            if (MoveBuilder.IsSquare(x - 2, y + 1) &&
                _board[MoveBuilder.BuildSquare(x - 2, y + 1)] == buff_h)
                return true;
            if (MoveBuilder.IsSquare(x - 2, y - 1) &&
                _board[MoveBuilder.BuildSquare(x - 2, y - 1)] == buff_h)
                return true;
            if (MoveBuilder.IsSquare(x - 1, y - 2) &&
                _board[MoveBuilder.BuildSquare(x - 1, y - 2)] == buff_h)
                return true;
            if (MoveBuilder.IsSquare(x + 1, y - 2) &&
                _board[MoveBuilder.BuildSquare(x + 1, y - 2)] == buff_h)
                return true;
            if (MoveBuilder.IsSquare(x + 2, y - 1) &&
                _board[MoveBuilder.BuildSquare(x + 2, y - 1)] == buff_h)
                return true;
            if (MoveBuilder.IsSquare(x + 2, y + 1) &&
                _board[MoveBuilder.BuildSquare(x + 2, y + 1)] == buff_h)
                return true;

            // Rook and Queen test
            for (y = square / 8 + 1, _count = 0; y < 8; y++, _count++)
            {
                piece = _board[MoveBuilder.BuildSquare(x, y)];
                // These scans treat any value above 0 as an occupied square. The first one found
                // ends the line, because y or x is pushed past the edge.
                if (piece > 0)
                {
                    // A rook or queen attacks from any distance along the line, but a king only
                    // from the first square, when _count is still 0.
                    if (piece == buff_r || piece == buff_q || (_count == 0 && piece == buff_k))
                        return true;
                    y = 8;
                }
            }

            for (y = square / 8 - 1, _count = 0; y > -1; y--, _count++)
            {
                piece = _board[MoveBuilder.BuildSquare(x, y)];
                if (piece > 0)
                {
                    if (piece == buff_r || piece == buff_q || (_count == 0 && piece == buff_k))
                        return true;
                    y = -1;
                }
            }

            for (x = square % 8 - 1, _count = 0; x > -1; x--, _count++)
            {
                piece = _board[MoveBuilder.BuildSquare(x, square / 8)];
                if (piece > 0)
                {
                    if (piece == buff_r || piece == buff_q || (_count == 0 && piece == buff_k))
                        return true;
                    x = -1;
                }
            }

            for (x = square % 8 + 1, _count = 0; x < 8; x++, _count++)
            {
                piece = _board[MoveBuilder.BuildSquare(x, square / 8)];
                if (piece > 0)
                {
                    if (piece == buff_r || piece == buff_q || (_count == 0 && piece == buff_k))
                        return true;
                    x = 8;
                }
            }

            // Bishop and Queen test
            for (x = square % 8 + 1, y = square / 8 + 1, _count = 0; MoveBuilder.IsSquare(x, y); x++, y++, _count++)
            {
                piece = _board[MoveBuilder.BuildSquare(x, y)];
                if (piece > 0)
                {
                    // On diagonals toward higher rows, an adjacent black pawn captures downward
                    // onto square. That case counts only when the attackers are black.
                    if (piece == buff_b || piece == buff_q ||
                        (_count == 0 && (piece == buff_k || (piece == buff_p && buff_p == Constants.BlackPawn))))
                        return true;
                    // x = -2 puts x off the board, so IsSquare fails after the step and the scan
                    // ends.
                    x = -2;
                }
            }

            for (x = square % 8 - 1, y = square / 8 + 1, _count = 0; MoveBuilder.IsSquare(x, y); x--, y++, _count++)
            {
                piece = _board[MoveBuilder.BuildSquare(x, y)];
                if (piece > 0)
                {
                    if (piece == buff_b || piece == buff_q ||
                        (_count == 0 && (piece == buff_k || (piece == buff_p && buff_p == Constants.BlackPawn))))
                        return true;
                    x = -2;
                }
            }

            for (x = square % 8 - 1, y = square / 8 - 1, _count = 0; MoveBuilder.IsSquare(x, y); x--, y--, _count++)
            {
                piece = _board[MoveBuilder.BuildSquare(x, y)];
                if (piece > 0)
                {
                    // On diagonals toward lower rows, an adjacent white pawn captures upward onto
                    // square, so only white pawns count here.
                    if (piece == buff_b || piece == buff_q ||
                        (_count == 0 && (piece == buff_k || (piece == buff_p && buff_p == Constants.WhitePawn))))
                        return true;
                    x = -2;
                }
            }

            for (x = square % 8 + 1, y = square / 8 - 1, _count = 0; MoveBuilder.IsSquare(x, y); x++, y--, _count++)
            {
                piece = _board[MoveBuilder.BuildSquare(x, y)];
                if (piece > 0)
                {
                    if (piece == buff_b || piece == buff_q ||
                        (_count == 0 && (piece == buff_k || (piece == buff_p && buff_p == Constants.WhitePawn))))
                        return true;
                    x = -2;
                }
            }

            // No knight, line or diagonal attacker was found.
            return false;
        }

        /// <summary>
        /// Plays the move at moveIndex by turning it back into a start, end and extra and passing
        /// them to MoveRequest, which finds it again in _moves. Castling constants become the
        /// king's start and end squares. For a promotion, the stored extra becomes the requested
        /// promotion, so MoveRequest takes this exact entry instead of returning 2. The result is 1
        /// whatever MoveRequest reports.
        /// </summary>
        public int MakeMove(int moveIndex, int algebraic, out string smove, out int imove)
        {
            // trying white kingside castling
            if (_moves[moveIndex] == Constants.WhiteKingCastling)
                MoveRequest(Constants.WhiteKsc, Constants.WhiteKec, Constants.NotSpecial, algebraic, out smove, out imove);
            // trying white queenside castling
            else if (_moves[moveIndex] == Constants.WhiteQueenCastling)
                MoveRequest(Constants.WhiteKsc, Constants.WhiteQec, Constants.NotSpecial, algebraic, out smove, out imove);
            // trying black kingside castling
            else if (_moves[moveIndex] == Constants.BlackKingCastling)
                MoveRequest(Constants.BlackKsc, Constants.BlackKec, Constants.NotSpecial, algebraic, out smove, out imove);
            // trying black queenside castling
            else if (_moves[moveIndex] == Constants.BlackQueenCastling)
                MoveRequest(Constants.BlackKsc, Constants.BlackQec, Constants.NotSpecial, algebraic, out smove, out imove);
            else
                MoveRequest(MoveBuilder.GetMoveStart(_moves[moveIndex]), MoveBuilder.GetMoveEnd(_moves[moveIndex]),
                    MoveBuilder.GetMoveExtra(_moves[moveIndex]), algebraic, out smove, out imove);
            return 1;
        }

        public int MakeMove(int moveIndex, int algebraic)
        {
            // Discards smove and imove; they are filled only in EnumerateAlgebraicMoves mode
            // anyway.
            return MakeMove(moveIndex, algebraic, out _, out _);
        }

        /// <summary>
        /// Linear scan for the king of color, returning -1 when none is on the board.
        /// </summary>
        private int GetKingPosition(int color)
        {
            for (var i = 0; i < 64; i++)
            {
                if (color == Constants.White && _board[i] == Constants.WhiteKing) return i;
                if (color == Constants.Black && _board[i] == Constants.BlackKing) return i;
            }

            return -1;
        }

        /// <summary>
        /// Keeps move only if the side to move's king is not attacked after it. The move is played
        /// on _board, tested, and _board is copied back from _backupBoard. Castling entries skip
        /// the trial because EnumerateMoves has already checked their squares. In first-only mode
        /// nothing is added once one move exists.
        /// </summary>
        private void AddMoveIfPossible(int move, bool justFirstMove)
        {
            if (justFirstMove && _moves.Count > 0) return;

            var moveFrom = MoveBuilder.GetMoveStart(move);
            var moveTo = MoveBuilder.GetMoveEnd(move);
            var extraSpecialData = MoveBuilder.GetMoveExtra(move);

            if (move == Constants.WhiteKingCastling || move == Constants.WhiteQueenCastling || move == Constants.BlackKingCastling ||
                move == Constants.BlackQueenCastling)
            {
                _moves.Add(move);
                return;
            }

            // En passant lifts the pawn one row behind the target: Enpassant - 8 when white moves,
            // Enpassant + 8 when black moves. For example, with Enpassant 44 and white to move,
            // the pawn on 36 is removed for the test.
            if (extraSpecialData == Constants.Enpassant)
            {
                if (SideToMove == Constants.White) _board[Enpassant - 8] = Constants.EmptySquare;
                else _board[Enpassant + 8] = Constants.EmptySquare;
            }

            // make move
            _board[moveTo] = _board[moveFrom];
            // A promoting pawn keeps its pawn code on the target during the trial. Only the king's
            // safety is tested, so the piece type there does not change the result.
            _board[moveFrom] = Constants.EmptySquare;

            // The king is found after the trial, so a king move is tested on its new square.
            // SideToMove is unchanged, so IsSquareUnderAttack looks for the opponent's attackers.
            if (!IsSquareUnderAttack(GetKingPosition(SideToMove)))
                _moves.Add(move);

            // The board is restored in every case, whether or not the move was kept, so the next
            // candidate starts from the same position.
            Array.Copy(_backupBoard, _board, 64);
        }

        public int MoveRequest(int userStart, int userEnd, int userPromote, int algebraic)
        {
            return MoveRequest(userStart, userEnd, userPromote, algebraic, out _, out _);
        }

        /// <summary>
        /// Finds an entry in _moves that matches userStart and userEnd, and userPromote for
        /// promotions, and plays it. Returns 1 when a move was played, 2 when the match is a
        /// promotion and userPromote is -1, and 0 when nothing matches; in the last two cases
        /// nothing changes. After a move it flips SideToMove and enumerates again with algebraic,
        /// so _moves and its indices describe the new position.
        /// </summary>
        public int MoveRequest(int userStart, int userEnd, int userPromote, int algebraic, out string smove, out int imove)
        {
            // These defaults remain when no move is played or the mode is not
            // EnumerateAlgebraicMoves.
            smove = "";
            imove = 0;

            for (var i = 0; i < _moves.Count; i++)
            {
                if (_moves[i] == Constants.WhiteKingCastling)
                {
                    // white kingside castling
                    if (userStart == Constants.WhiteKsc && userEnd == Constants.WhiteKec)
                    {
                        // The king leaves its start and lands on WhiteKec. The rook is placed on
                        // WhiteKec - 1, the square the king crossed, and WhiteKec + 1 is emptied.
                        _board[Constants.WhiteKsc] = Constants.EmptySquare;
                        _board[Constants.WhiteKec - 1] = Constants.WhiteRook;
                        _board[Constants.WhiteKec] = Constants.WhiteKing;
                        _board[Constants.WhiteKec + 1] = Constants.EmptySquare;

                        // Identities follow the same path: the king's from its start, and the
                        // rook's from WhiteKec + 1 to WhiteKec - 1.
                        _pieceID[Constants.WhiteKec] = _pieceID[Constants.WhiteKsc];
                        _pieceID[Constants.WhiteKec - 1] = _pieceID[Constants.WhiteKec + 1];
                        _pieceID[Constants.WhiteKsc] = Constants.EmptySquare;
                        _pieceID[Constants.WhiteKec + 1] = Constants.EmptySquare;

                        // Castling ends both of that color's rights and any pending en passant.
                        Castling &= ~(Constants.WhiteFlagC | Constants.WhiteFlagD);
                        Enpassant = -1;
                        // smove and imove must be read here, before EnumerateMoves rebuilds
                        // _szMoves and _moves. imove is an index into the list from before the
                        // move.
                        if (algebraic == Constants.EnumerateAlgebraicMoves) // set smove & imove
                        {
                            smove = _szMoves[i];
                            imove = i;
                        }

                        // The side flips before enumeration because EnumerateMoves lists moves for
                        // SideToMove.
                        SideToMove = SideToMove == Constants.White ? Constants.Black : Constants.White;

                        EnumerateMoves(algebraic);
                        return 1;
                    }
                }
                // white queenside castling
                else if (_moves[i] == Constants.WhiteQueenCastling)
                {
                    if (userStart == Constants.WhiteKsc && userEnd == Constants.WhiteQec)
                    {
                        // On the queen side the rook moves from WhiteQec - 2 to WhiteQec + 1, the
                        // square the king crosses, and its identity goes with it.
                        _board[Constants.WhiteKsc] = Constants.EmptySquare;
                        _board[Constants.WhiteQec + 1] = Constants.WhiteRook;
                        _board[Constants.WhiteQec] = Constants.WhiteKing;
                        _board[Constants.WhiteQec - 2] = Constants.EmptySquare;

                        _pieceID[Constants.WhiteQec] = _pieceID[Constants.WhiteKsc];
                        _pieceID[Constants.WhiteQec + 1] = _pieceID[Constants.WhiteQec - 2];
                        _pieceID[Constants.WhiteQec - 2] = Constants.EmptySquare;
                        _pieceID[Constants.WhiteKsc] = Constants.EmptySquare;

                        Castling &= ~(Constants.WhiteFlagC | Constants.WhiteFlagD);
                        Enpassant = -1;
                        if (algebraic == Constants.EnumerateAlgebraicMoves) // set smove & imove
                        {
                            smove = _szMoves[i];
                            imove = i;
                        }

                        SideToMove = SideToMove == Constants.White ? Constants.Black : Constants.White;

                        EnumerateMoves(algebraic);
                        return 1;
                    }
                }
                //black kingside castling
                else if (_moves[i] == Constants.BlackKingCastling)
                {
                    if (userStart == Constants.BlackKsc && userEnd == Constants.BlackKec)
                    {
                        // Black king side mirrors white: rook from BlackKec + 1 to BlackKec - 1,
                        // both black flags cleared.
                        _board[Constants.BlackKsc] = Constants.EmptySquare;
                        _board[Constants.BlackKec - 1] = Constants.BlackRook;
                        _board[Constants.BlackKec] = Constants.BlackKing;
                        _board[Constants.BlackKec + 1] = Constants.EmptySquare;

                        _pieceID[Constants.BlackKec] = _pieceID[Constants.BlackKsc];
                        _pieceID[Constants.BlackKec - 1] = _pieceID[Constants.BlackKec + 1];
                        _pieceID[Constants.BlackKec + 1] = Constants.EmptySquare;
                        _pieceID[Constants.BlackKsc] = Constants.EmptySquare;

                        Castling &= ~(Constants.BlackFlagC | Constants.BlackFlagD);
                        Enpassant = -1;
                        if (algebraic == Constants.EnumerateAlgebraicMoves) // set smove & imove
                        {
                            smove = _szMoves[i];
                            imove = i;
                        }

                        SideToMove = SideToMove == Constants.White ? Constants.Black : Constants.White;

                        EnumerateMoves(algebraic);
                        return 1;
                    }
                }
                // black queenside castling
                else if (_moves[i] == Constants.BlackQueenCastling)
                {
                    if (userStart == Constants.BlackKsc && userEnd == Constants.BlackQec)
                    {
                        // Black queen side mirrors white: rook from BlackQec - 2 to BlackQec + 1.
                        _board[Constants.BlackKsc] = Constants.EmptySquare;
                        _board[Constants.BlackQec + 1] = Constants.BlackRook;
                        _board[Constants.BlackQec] = Constants.BlackKing;
                        _board[Constants.BlackQec - 2] = Constants.EmptySquare;

                        _pieceID[Constants.BlackQec] = _pieceID[Constants.BlackKsc];
                        _pieceID[Constants.BlackQec + 1] = _pieceID[Constants.BlackQec - 2];
                        _pieceID[Constants.BlackQec - 2] = Constants.EmptySquare;
                        _pieceID[Constants.BlackKsc] = Constants.EmptySquare;

                        Castling &= ~(Constants.BlackFlagC | Constants.BlackFlagD);
                        Enpassant = -1;
                        if (algebraic == Constants.EnumerateAlgebraicMoves) // set smove & imove
                        {
                            smove = _szMoves[i];
                            imove = i;
                        }

                        SideToMove = SideToMove == Constants.White ? Constants.Black : Constants.White;

                        EnumerateMoves(algebraic);
                        return 1;
                    }
                }
                else
                {
                    var moveFrom = MoveBuilder.GetMoveStart(_moves[i]);
                    var moveTo = MoveBuilder.GetMoveEnd(_moves[i]);
                    // A promotion appears as four entries with the same squares. A userPromote
                    // that differs from this entry's extra moves the scan on to the next entry,
                    // and userPromote -1 returns 2 before anything changes. Entries that are not
                    // promotions ignore userPromote.
                    var extraSpecialData = MoveBuilder.GetMoveExtra(_moves[i]);

                    // Check move start and destination
                    if (userStart != moveFrom || userEnd != moveTo) continue;

                    // Check promotion flags
                    if (extraSpecialData >= Constants.PromotionToQueen && extraSpecialData <= Constants.PromotionToBishop &&
                        userPromote == -1)
                        return 2; // request user promotion

                    // illegal promotion case
                    if (extraSpecialData >= Constants.PromotionToQueen && extraSpecialData <= Constants.PromotionToBishop &&
                        userPromote != extraSpecialData) continue;

                    // From here the move is committed; the identity moves with the piece.
                    _pieceID[moveTo] = _pieceID[moveFrom];
                    _pieceID[moveFrom] = Constants.EmptySquare;

                    // The captured pawn stands one row behind Enpassant as the mover sees it.
                    // Enpassant still holds the old value here, because it is reset only
                    // afterwards.
                    if (extraSpecialData == Constants.Enpassant)
                    {
                        if (SideToMove == Constants.White)
                        {
                            _board[Enpassant - 8] = Constants.EmptySquare;
                            _pieceID[Enpassant - 8] = Constants.EmptySquare;
                        }
                        else
                        {
                            _board[Enpassant + 8] = Constants.EmptySquare;
                            _pieceID[Enpassant + 8] = Constants.EmptySquare;
                        }
                    }

                    // make move
                    _board[moveTo] = _board[moveFrom];
                    _board[moveFrom] = Constants.EmptySquare;

                    // Enpassant is reset before the double-push test below, which may set it again
                    // for the opponent.
                    Enpassant = -1; // reset enpassant
                    // For white, the pawn moved above is first replaced by the piece its promotion
                    // extra names. Then a pawn arriving from moveTo - 16 sets Enpassant to the
                    // skipped square moveFrom + 8, but only if a black pawn stands beside moveTo.
                    // For example, 12 to 28 with a black pawn on 27 or 29 gives Enpassant 20.
                    if (SideToMove == Constants.White)
                    {
                        if (extraSpecialData == Constants.PromotionToQueen)
                            _board[moveTo] = Constants.WhiteQueen;
                        else if (extraSpecialData == Constants.PromotionToRook) _board[moveTo] = Constants.WhiteRook;
                        else if (extraSpecialData == Constants.PromotionToHorse) _board[moveTo] = Constants.WhiteHorse;
                        else if (extraSpecialData == Constants.PromotionToBishop) _board[moveTo] = Constants.WhiteBishop;

                        // Test enpassant
                        if (_board[moveTo] == Constants.WhitePawn && moveFrom == moveTo - 16 &&
                            (moveFrom % 8 > 0 &&
                             _board[moveTo - 1] == Constants.BlackPawn || moveFrom % 8 < 7 &&
                             _board[moveTo + 1] == Constants.BlackPawn))
                            Enpassant = moveFrom + 8;
                    }
                    else
                    {
                        // For black the same applies in reverse. A pawn arriving from moveTo + 16
                        // with a white pawn beside it sets Enpassant to moveFrom - 8; for example,
                        // 52 to 36 beside a white pawn on 35 gives 44.
                        if (extraSpecialData == Constants.PromotionToQueen)
                            _board[moveTo] = Constants.BlackQueen;
                        else if (extraSpecialData == Constants.PromotionToRook) _board[moveTo] = Constants.BlackRook;
                        else if (extraSpecialData == Constants.PromotionToHorse) _board[moveTo] = Constants.BlackHorse;
                        else if (extraSpecialData == Constants.PromotionToBishop) _board[moveTo] = Constants.BlackBishop;

                        // Test enpassant
                        if (_board[moveTo] == Constants.BlackPawn && moveFrom == moveTo + 16)
                            if ((moveFrom % 8 > 0 && _board[moveTo - 1] == Constants.WhitePawn) ||
                                (moveFrom % 8 < 7 && _board[moveTo + 1] == Constants.WhitePawn))
                                Enpassant = moveFrom - 8;
                    }

                    // Disable castling
                    if (moveFrom == Constants.Square00 || moveTo == Constants.Square00)
                        Castling &= ~Constants.WhiteFlagD;
                    // Leaving or landing on one of the four listed squares clears one flag:
                    // Square00 clears WhiteFlagD, Square70 WhiteFlagC, Square07 BlackFlagD and
                    // Square77 BlackFlagC. Landing counts as well as leaving, so a capture on the
                    // square also removes the right.
                    if (moveFrom == Constants.Square70 || moveTo == Constants.Square70)
                        Castling &= ~Constants.WhiteFlagC;

                    if (moveFrom == Constants.Square07 || moveTo == Constants.Square07)
                        Castling &= ~Constants.BlackFlagD;
                    if (moveFrom == Constants.Square77 || moveTo == Constants.Square77)
                        Castling &= ~Constants.BlackFlagC;

                    // Any move from or onto a king's start square clears both of that color's
                    // flags.
                    if (moveFrom == Constants.WhiteKsc || moveTo == Constants.WhiteKsc)
                        Castling &= ~(Constants.WhiteFlagC | Constants.WhiteFlagD);
                    if (moveFrom == Constants.BlackKsc || moveTo == Constants.BlackKsc)
                        Castling &= ~(Constants.BlackFlagC | Constants.BlackFlagD);

                    // Change ST
                    SideToMove = SideToMove == Constants.White ? Constants.Black : Constants.White;

                    // smove and imove refer to the list from before the move, so they must be read
                    // before EnumerateMoves replaces it.
                    if (algebraic == Constants.EnumerateAlgebraicMoves) // set smove & imove
                    {
                        smove = _szMoves[i];
                        imove = i;
                    }

                    // Enumerating here keeps _moves in step with the new side to move.
                    EnumerateMoves(algebraic);
                    return 1;
                }
            }

            // No entry matched, so the board, rights and side are unchanged.
            return 0;
        }

        /// <summary>
        /// Classifies the position from _moves and an attack test on the mover's king. No moves
        /// with the king attacked is mate for SideToMove, no moves without attack is stalemate, and
        /// moves with the king attacked is check. It reads _moves as it stands, so the list must
        /// belong to the current SideToMove; a single entry is enough.
        /// </summary>
        private int TestWinDraw()
        {
            // checkmate
            if (_moves.Count == 0)
            {
                // check
                if (IsSquareUnderAttack(GetKingPosition(SideToMove)))
                {
                    if (SideToMove == Constants.White) return Constants.WhiteIsCheckmate; // white is checkmate

                    return Constants.BlackIsCheckmate; // black is checkmate
                }

                return Constants.Stalemate; // stalement
            }
            // check

            if (IsSquareUnderAttack(GetKingPosition(SideToMove)))
            {
                if (SideToMove == Constants.White) return Constants.WhiteIsCheck; // check to white

                return Constants.BlackIsCheck; // check to black
            }

            // game continues
            return Constants.Continue; // No issues
        }

        public ulong GetSignature()
        {
            // The signature covers the board, castling, en passant and side only. Piece identities
            // and the move list are not part of it.
            return RulesZobrist.GetSignature(_board, Castling, Enpassant, SideToMove);
        }

        public ChessPosition GetCurrentPosition()
        {
            var p = new ChessPosition();
            GetPosition(ref p);
            return p;
        }

        /// <summary>
        /// Packs the board. Bit i of bitBoard is set for each occupied square, and the pieces are
        /// stored in ascending square order, so SetPosition has to read them back in that order.
        /// extra holds Castling in the high nibble and the en passant column in the low nibble, or
        /// 0x0F for none; for example, Enpassant 20 stores column 4.
        /// </summary>
        private void GetPosition(ref ChessPosition p)
        {
            var pieceCounter = 0;

            p.bitBoard = 0;
            for (var i = 0; i < 64; i++)
            {
                if (_board[i] != Constants.EmptySquare)
                {
                    p.SetPiece(pieceCounter, _board[i]);
                    p.bitBoard |= (ulong) 1 << i;
                    pieceCounter++;
                }
            }

            // The byte cast keeps only the low four bits of Castling.
            p.extra = (byte) (Castling << 4);
            if (Enpassant == -1)
                p.extra |= 0x0F;
            else
                p.extra |= (byte) (Enpassant % 8);
            p.sideToMove = (byte) SideToMove;
        }

        /// <summary>
        /// Reverses GetPosition: it walks the bits in square order and takes the next stored piece
        /// for each set bit. The en passant column becomes a square again through the side to move,
        /// on row 5 when white is to move and row 2 when black is; column 4 gives 44 or 20. _moves,
        /// _szMoves and _pieceID are untouched, so the caller has to enumerate afterwards.
        /// </summary>
        public void SetPosition(ChessPosition p)
        {
            int pieceCounter = 0;

            Array.Clear(_board, 0, 64);

            for (int i = 0; i < 64; i++)
                if ((p.bitBoard & (UInt64) 1 << i) != 0)
                    _board[i] = p.GetPiece(pieceCounter++);

            // SideToMove is set before the en passant conversion below, because that conversion
            // depends on it.
            SideToMove = p.sideToMove;
            Castling = p.extra >> 4;
            Enpassant = p.extra & 0x0F;
            if (Enpassant == 0x0F) // Special Case
                Enpassant = -1;
            else
            {
                if (SideToMove == Constants.White) // White
                    Enpassant += 5 * 8;
                else // Black
                    Enpassant += 2 * 8;
            }
        }

        /// <summary>
        /// Packs the start square in the low byte and the end square shifted left by 8; castling
        /// uses the king's two squares. For example, 12 to 28 gives 12 | 28 &lt;&lt; 8 = 7180.
        /// </summary>
        public int GetMoveArrow(int moveIndex)
        {
            int result;

            switch (_moves[moveIndex])
            {
                case Constants.WhiteKingCastling:
                    result = (int)Square.Square40 | (int)Square.Square60 << 8;
                    break;
                case Constants.WhiteQueenCastling:
                    result = (int)Square.Square40 | (int)Square.Square20 << 8;
                    break;
                case Constants.BlackKingCastling:
                    result = (int)Square.Square47 | (int)Square.Square67 << 8;
                    break;
                case Constants.BlackQueenCastling:
                    result = (int)Square.Square47 | (int)Square.Square27 << 8;
                    break;
                default:
                    result = MoveBuilder.GetMoveStart(_moves[moveIndex]) | MoveBuilder.GetMoveEnd(_moves[moveIndex]) << 8;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds a 16-bit code: the piece code shifted by 12, the start square shifted by 6, and
        /// the end square in the low 6 bits. Castling uses the Maneuver king value and the king's
        /// squares. For example, start 12 and end 28 give 12 &lt;&lt; 6 | 28 = 796, plus the piece
        /// code times 4096. The piece code comes from the current board, so the index must belong
        /// to the current list.
        /// </summary>
        public ushort GetMoveManeuver(int moveIndex)
        {
            if (_moves[moveIndex] == Constants.WhiteKingCastling)
                return (ushort)((ushort)Maneuver.WhiteKing << 12 | (ushort)Square.Square40 << 6 | (ushort)Square.Square60);
            if (_moves[moveIndex] == Constants.WhiteQueenCastling)
                return (ushort)((ushort)Maneuver.WhiteKing << 12 | (ushort)Square.Square40 << 6 | (ushort)Square.Square20);
            if (_moves[moveIndex] == Constants.BlackKingCastling)
                return (ushort)((ushort)Maneuver.BlackKing << 12 | (ushort)Square.Square47 << 6 | (ushort)Square.Square67);
            if (_moves[moveIndex] == Constants.BlackQueenCastling)
                return (ushort)((ushort)Maneuver.BlackKing << 12 | (ushort)Square.Square47 << 6 | (ushort)Square.Square27);

            return (ushort)(_board[MoveBuilder.GetMoveStart(_moves[moveIndex])] << 12 |
                            MoveBuilder.GetMoveStart(_moves[moveIndex]) << 6 | MoveBuilder.GetMoveEnd(_moves[moveIndex]));
        }

        public void SetBoardState(BoardState bs)
        {
            // The position is set first, then the stored identities for all 64 squares. Like
            // SetPosition, this does not enumerate.
            SetPosition(bs.Position);
            for (var i = 0; i < 64; i++) _pieceID[i] = bs.GetPieceID(i);
        }

        /// <summary>
        /// moveID is an index into _moves and is replaced by the code stored there. Squares become
        /// a file letter, 97 + column ('a' upward), and a rank digit, row + 1; for example, 12 to
        /// 28 gives "e2e4". Promotion extras append q, r, n or b, and castling returns a fixed king
        /// move.
        /// </summary>
        public string GetMoveStringUCI(int moveID)
        {
            moveID = _moves[moveID];

            if (moveID == Constants.WhiteKingCastling) return "e1g1";
            if (moveID == Constants.WhiteQueenCastling) return "e1c1";
            if (moveID == Constants.BlackKingCastling) return "e8g8";
            if (moveID == Constants.BlackQueenCastling) return "e8c8";

            var result = "";
            var moveFrom = MoveBuilder.GetMoveStart(moveID);
            result += ((char) (97 + moveFrom % 8)).ToString();
            result += (moveFrom / 8 + 1).ToString();
            var moveTo = MoveBuilder.GetMoveEnd(moveID);
            result += ((char) (97 + moveTo % 8)).ToString();
            result += (moveTo / 8 + 1).ToString();
            var extraSpecialData = MoveBuilder.GetMoveExtra(moveID);
            switch (extraSpecialData)
            {
                case Constants.PromotionToQueen:
                    result += "q";
                    break;
                case Constants.PromotionToRook:
                    result += "r";
                    break;
                case Constants.PromotionToHorse:
                    result += "n";
                    break;
                case Constants.PromotionToBishop:
                    result += "b";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the move at moveIndex in the form GetMoveIndexFromUciCode compares against.
        /// Castling becomes a plain king move from start to end with NotSpecial. En passant loses
        /// its marker, because UCI text carries none and is parsed with extra 0. Every other code
        /// is returned as stored, so promotion extras stay.
        /// </summary>
        public int GetManeuverJustPromotionExtra(int moveIndex)
        {
            if (_moves[moveIndex] == Constants.WhiteKingCastling)
                return MoveBuilder.BuildMove(Constants.WhiteKsc, Constants.WhiteKec, Constants.NotSpecial);
            if (_moves[moveIndex] == Constants.WhiteQueenCastling)
                return MoveBuilder.BuildMove(Constants.WhiteKsc, Constants.WhiteQec, Constants.NotSpecial);
            if (_moves[moveIndex] == Constants.BlackKingCastling)
                return MoveBuilder.BuildMove(Constants.BlackKsc, Constants.BlackKec, Constants.NotSpecial);
            if (_moves[moveIndex] == Constants.BlackQueenCastling)
                return MoveBuilder.BuildMove(Constants.BlackKsc, Constants.BlackQec, Constants.NotSpecial);

            // >> 8 << 8 clears the lowest eight bits of the code.
            if (MoveBuilder.GetMoveExtra(_moves[moveIndex]) == Constants.Enpassant) return _moves[moveIndex] >> 8 << 8;

            return _moves[moveIndex];
        }

        /// <summary>
        /// Parses 4- or 5-character UCI text into start and end squares and an optional promotion.
        /// It builds a code with MoveBuilder and returns the first index whose normalized code
        /// equals it, or -1. Any fifth character other than q, r, n or b leaves extra 0. For
        /// example, "e7e8q" gives column 4 row 6 = 52, column 4 row 7 = 60, and PromotionToQueen.
        /// </summary>
        public int GetMoveIndexFromUciCode(string uci)
        {
            if (uci == null || uci.Length < 4 || uci.Length > 5) return -1;

            int extra = 0;
            int startColumn = uci[0] - 'a';
            int startRow = uci[1] - '0' - 1;
            int endColumn = uci[2] - 'a';
            int endRow = uci[3] - '0' - 1;

            int start = startRow * 8 + startColumn;
            int end = endRow * 8 + endColumn;
            if (uci.Length > 4)
            {
                if (uci[4] == 'q')
                    extra = Constants.PromotionToQueen;
                else if (uci[4] == 'r')
                    extra = Constants.PromotionToRook;
                else if (uci[4] == 'n')
                    extra = Constants.PromotionToHorse;
                else if (uci[4] == 'b') extra = Constants.PromotionToBishop;
            }

            var res = MoveBuilder.BuildMove(start, end, extra);
            for (var i = 0; i < _moves.Count; i++)
            {
                var maneuver = GetManeuverJustPromotionExtra(i);
                if (res == maneuver) return i;
            }

            return -1;
        }

        public int[] GetChessBoard()
        {
            // Returns a copy, so callers can change it without touching the rules state.
            var result = new int[64];
            Array.Copy(_board, result, 64);
            return result;
        }

        public int[] GetPieceIDArray()
        {
            var result = new int[64];
            Array.Copy(_pieceID, result, 64);
            return result;
        }

        public int[] GetMoveArray()
        {
            // The copy holds the encoded moves in enumeration order, castling entries included as
            // their special constants.
            var result = new int[_moves.Count];
            Array.Copy(_moves.ToArray(), result, _moves.Count);
            return result;
        }

        public string[] GetMoveStringArray()
        {
            // The copy is empty or stale unless the last enumeration ran in full algebraic mode.
            var result = new string[_szMoves.Count];
            Array.Copy(_szMoves.ToArray(), result, _szMoves.Count);
            return result;
        }

        /// <summary>
        /// Copies the board, side, en passant and castling as given. Nothing is derived or
        /// enumerated, so the move list and identities must be supplied with the two methods below.
        /// </summary>
        public void SetFastPositionDescription(IFastPositionDescription description)
        {
            Array.Copy(description.Board, _board, 64);
            SideToMove = description.SideToMove;
            Enpassant = description.Enpassant;
            Castling = description.Castling;
        }

        public void SetFastPositionEnumeration(IFastPositionEnumeration enumeration)
        {
            // Replaces both lists with the supplied arrays without regenerating them and without
            // any check against the board. Every index-based method then reads these arrays.
            _moves.Clear();
            _moves.AddRange(enumeration.MoveArray);
            _szMoves.Clear();
            _szMoves.AddRange(enumeration.MoveStringArray);
        }

        public void SetFastPositionPieceIDs(IFastPositionPieceIDs ids)
        {
            // Copies all 64 identities as given.
            Array.Copy(ids.PieceIDs, _pieceID, 64);
        }

        /// <summary>
        /// Builds FEN text from row 7 down to row 0, columns left to right, writing each run of
        /// empty squares as a digit. For example, a row with a white rook in column 0, columns 1 to
        /// 6 empty and a white king in column 7 gives "R6K". The halfmove and fullmove fields are
        /// always "0" and "1".
        /// </summary>
        public string GetFEN()
        {
            string FEN = "";
            for (var row = 7; row > -1; row--)
            {
                int emptyHoles = 0;

                for (var column = 0; column < 8; column++)
                {
                    var piece = _board[8 * row + column];

                    if (piece != Constants.EmptySquare)
                    {
                        // A pending run of empty squares is written before the piece letter.
                        if (emptyHoles != 0) FEN += emptyHoles.ToString();

                        if (piece == Constants.WhitePawn) FEN += "P";
                        else if (piece == Constants.BlackPawn) FEN += "p";
                        else if (piece == Constants.WhiteHorse) FEN += "N";
                        else if (piece == Constants.BlackHorse) FEN += "n";
                        else if (piece == Constants.WhiteBishop) FEN += "B";
                        else if (piece == Constants.BlackBishop) FEN += "b";
                        else if (piece == Constants.WhiteRook) FEN += "R";
                        else if (piece == Constants.BlackRook) FEN += "r";
                        else if (piece == Constants.WhiteQueen) FEN += "Q";
                        else if (piece == Constants.BlackQueen) FEN += "q";
                        else if (piece == Constants.WhiteKing) FEN += "K";
                        else if (piece == Constants.BlackKing) FEN += "k";

                        emptyHoles = 0;
                    }
                    else
                    {
                        emptyHoles++;
                    }
                }

                // A run that reaches the end of the row is written here. Rows are separated by
                // '/', except after row 0.
                if (emptyHoles != 0) FEN += emptyHoles.ToString();
                if (row != 0) FEN += "/";
            }

            FEN += " ";
            FEN += SideToMove == Constants.White ? 'w' : 'b';

            // With no flags set the field is "-"; otherwise the letters come out in the order K,
            // Q, k, q for whichever flags are set.
            if (Castling == 0)
            {
                FEN += " ";
                FEN += "-";
            }
            else
            {
                FEN += " ";
                if ((Castling & Constants.WhiteFlagC) != 0) FEN += "K";
                if ((Castling & Constants.WhiteFlagD) != 0) FEN += "Q";
                if ((Castling & Constants.BlackFlagC) != 0) FEN += "k";
                if ((Castling & Constants.BlackFlagD) != 0) FEN += "q";
            }

            if (Enpassant == -1)
            {
                FEN += " ";
                FEN += "-";
            }
            else
            {
                FEN += " ";
                // The column becomes a letter via 97 ('a') and the row a digit via 49 ('1'); for
                // example, 20 gives "e3".
                FEN += ((char) (97 + Enpassant % 8)).ToString();
                FEN += ((char) (49 + Enpassant / 8)).ToString();
            }

            FEN += " ";
            FEN += "0";

            FEN += " ";
            FEN += "1";

            return FEN;
        }
    }
}
