/*
 * Collects the master games and the Leela main line for one book position, together with a
 * snapshot of the board. The constructor only stores its collaborators. InitAsync has to finish
 * before GetPiece, Position, Games or LeelaMainLine are used, because until then the board wrapper
 * is null. InitAsync searches the master base by signature index and builds one display record per
 * returned task on the thread pool. It then asks the extended book info for the main line.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Implementations;
using SolroRen.Localization.Texts;
using SolroRen.Util;

namespace SolroRen.Diagrams.PaintingGroups.OriginalGroup
{
    public class OriginalBookInfoPaintingGroup : IBoardPieces, IBoardPosition
    {
        /// <summary>
        /// Caps both the moves loaded per master game and the moves requested for the Leela main
        /// line.
        /// </summary>
        const int MAX_MOVES_TO_LOAD = 6;

        readonly IExtendedBookInfo _ebi;
        readonly IBitTree _book;
        readonly IMasterBase _masterBase;
        readonly IRules _rules;
        readonly int _signatureIndex;
        BoardPieces _boardPieces;

        public IEnumerable<IGameInfo> Games { get; private set; }

        public string LeelaMainLine { get; private set; }

        public int GetPiece(int squareIndex)
        {
            return _boardPieces.GetPiece(squareIndex);
        }

        public ChessPosition Position { get; private set; }

        public OriginalBookInfoPaintingGroup(IExtendedBookInfo ebi, IBitTree book, IMasterBase masterBase, IRules rules, int signatureIndex)
        {
            _ebi = ebi;
            _book = book;
            _masterBase = masterBase;
            _rules = rules;
            _signatureIndex = signatureIndex;
        }

        public async Task InitAsync()
        {
            IMoveTranslator translator = new AlgebraicLanguageTranslator(CommonTexts.RNBQK);
            
            Position = _rules.GetCurrentPosition();
            _boardPieces = new BoardPieces(_rules.GetChessBoard());

            var signature = _book.GetSignatureFromIndex(_signatureIndex);

            // The callback receives each game's ID with its firstBit and resolution values; the
            // tasks it produces come back as an indexable list.
            var tasks = _masterBase.SearchMasterGamesAsync(
                _signatureIndex,
                async (gameID, firstBit, resolution) =>
                {
                    IGameInfo gameInfo = null;

                    // Each game wraps the book in its own Bittree and loads at most six moves. The
                    // out value lastMoveSkipped then sets the first move index passed to
                    // GetStringMoves.
                    await Task.Run(() =>
                    {
                        var fastBookInfo = new Bittree(_book);
                        var fgh = _masterBase.GetFastGameHeader(gameID);
                        var fg = _masterBase.GetFastGame(fgh, firstBit, resolution, fastBookInfo, signature, MAX_MOVES_TO_LOAD, GameDatabase.COMPRESSION_ALGORITHM_NOPATTERNS, out int lastMoveSkipped);

                        var moves = fg.GetStringMoves(lastMoveSkipped, fg.MovesCount);
                        var moveLine = new StringBuilder();
                        // Translated moves are joined with single spaces and no trailing space, so
                        // three moves give, for example, "e4 e5 Nf3".
                        for (int i = 0; i < moves.Count; i++)
                        {
                            moveLine.Append(translator.TranslateMove(moves[i]));

                            if (i < moves.Count-1)
                            {
                                moveLine.Append(" ");
                            }
                        }

                        gameInfo = new Implementations.OriginalGameInfo(fg.White, fg.Black, fg.WhiteElo, fg.BlackElo, fg.Date.ToString(),
                            GameHeader.GetResultString(fg.Result), moveLine.ToString(), fgh, firstBit, resolution, signature);
                    });

                    return gameInfo;
                });

            // Copying by index after WhenAll keeps Games in the tasks' list order, not in
            // finishing order. If any task fails, WhenAll throws and Games stays unassigned.
            var gameInfos = new IGameInfo[tasks.Count];

            await Task.WhenAll(tasks);

            for (int i = 0; i < gameInfos.Length; i++)
            {
                gameInfos[i] = tasks[i].Result;
            }

            Games = gameInfos;

            // Only the main line is kept; the other two out values are discarded.
            _ebi.GetFullLeelaInfo(_signatureIndex, MAX_MOVES_TO_LOAD, out var _, out var _, translator, out var leelaMainLine);
            LeelaMainLine = leelaMainLine;
        }
    }
}
