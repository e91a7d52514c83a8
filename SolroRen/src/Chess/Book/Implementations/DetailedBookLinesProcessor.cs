/*
 * Builds one DetailedBookInfo for each saved move of a looked-up tree, adds the notable game data
 * from the master base to each, and then locks all of them. Row i is paired with the record at the
 * entry's first move record plus i. The player is White when the side to move is 0 and Black
 * otherwise.
 */
using System.Collections.Generic;

using SolroRen.Board.Calculations.Book.Implementations;
using SolroRen.Chess.Database;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Moves;
using SolroRen.Util;

namespace SolroRen.Chess.Book.Implementations
{
    public class DetailedBookLinesProcessor : IBookLinesProcessor<DetailedBookInfo>
    {
        readonly IBitTree _book;
        readonly IMoveTranslator _moveTranslator;
        readonly IMasterBase _masterBase;

        public DetailedBookLinesProcessor(IBitTree book, IMasterBase masterBase, IMoveTranslator moveTranslator)
        {
            _moveTranslator = moveTranslator;
            _book = book;
            _masterBase = masterBase;
        }

        public List<DetailedBookInfo> GetDetailedInfo(ChessTree tree, IRules rules)
        {
            var detailedBookInfos = new List<DetailedBookInfo>();

            for (var row = 0; row < tree.movesSaved; row++)
            {
                detailedBookInfos.Add(new DetailedBookInfo(_moveTranslator, tree, row, rules));
            }

            FillBiggestUseInfo(tree, detailedBookInfos, rules);
            // Locking comes last so that BiggestUse is already set on every item.
            LockArray(detailedBookInfos);

            return detailedBookInfos;
        }

        private void LockArray(List<DetailedBookInfo> detailedBookInfos)
        {
            for (var i = 0; i < detailedBookInfos.Count; i++)
            {
                detailedBookInfos[i].Lock();
            }
        }

        void FillBiggestUseInfo(ChessTree tree, List<DetailedBookInfo> detailedBookInfos, IRules rules)
        {
            var firstMove = _book.GetFirstMoveRecord(tree.signatureIndex);
            for (var i = 0; i < detailedBookInfos.Count; i++)
            {
                // The special data holds the game index above its low 8 bits, and a value of
                // 0xFFFFFF or more means there is no game.
                var gameIndex = _masterBase.GetSpecialData(firstMove) >> 8;
                uint playerID = 0;
                var year = 0;
                var type = 0;
                var playerSurname = "";
                // Without a game the surname stays empty, and year and type stay 0.
                if (gameIndex < 0xFFFFFF)
                {
                    var gameHeader = _masterBase.GetHeaderData((int)gameIndex);

                    if (rules.SideToMove == 0)
                        playerID = (uint)GameHeader.GetWhite(gameHeader);
                    else
                        playerID = (uint)GameHeader.GetBlack(gameHeader);

                    year = GameHeader.GetYear(gameHeader);
                    playerSurname = DatabaseNamesUtil.GetSurname(_masterBase.GetPlayerName((int)playerID));
                    type = GameHeader.GetType(gameHeader);
                }

                detailedBookInfos[i].BiggestUse = new BiggestUse(playerSurname, year, type);

                // Moves to the record for the next row.
                firstMove++;
            }
        }
    }
}
