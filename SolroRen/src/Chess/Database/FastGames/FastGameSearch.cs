/*
 * Immutable views of a database game for search results: a header with players, ratings, date,
 * result and type; a board state paired with the move that led to it; and a header combined with a
 * bit position and resolution that can be scored against a bit mask. The description strings are
 * built once, in each constructor, from the header values.
 */
using SolroRen.Chess.Internal;
using System.Collections;
using SolroRen.Misc;
using SolroRen.Util;

namespace SolroRen.Chess.Database.FastGames
{
    public class FastGameHeader : IFastGameHeader
    {
        public string White { get; }
        public string Black { get; }
        public int WhiteElo { get; }
        public int BlackElo { get; }
        public int Date { get; }
        public int Result { get; }
        public int GameType { get; }
        /// <summary>
        /// These three strings are rebuilt on each access, with the result text taken from
        /// GameHeader.
        /// </summary>
        public string GameString => White + " - " + Black;
        public string ResultString => GameHeader.GetResultString(Result);
        public string DateString => Date.ToString();
        public string PlayerDescription { get; }

        public FastGameHeader(string white, string black, int date, int result, int whiteElo, int blackElo, int gameType)
        {
            White = white;
            Black = black;
            Date = date;
            Result = result;
            WhiteElo = whiteElo;
            BlackElo = blackElo;
            GameType = gameType;
            PlayerDescription = White + " - " + Black + "   " + ResultString + "   " + DateString;
        }
    }

    public class FastGameState
    {
        public int Move { get; }
        public string MoveString { get; }
        public BoardState BoardState { get; }

        public FastGameState(BoardState boardState, string moveString, int move)
        {
            BoardState = boardState;
            MoveString = moveString;
            Move = move;
        }
    }

    /// <summary>
    /// Copies every header field and keeps the database so the game can be scored later.
    /// </summary>
    class FastGameWithResolution : IFastGameWithResolution
    {
        private GameDatabase _gameDatabase;

        public string White { get; }
        public string Black { get; }
        public int WhiteElo { get; }
        public int BlackElo { get; }
        public int Date { get; }
        public int Result { get; }
        public int GameType { get; }
        public int FirstBit { get; }
        public int Resolution { get; }
        public string GameString => White + " - " + Black;
        public string ResultString => GameHeader.GetResultString(Result);
        public string DateString => Date.ToString();
        public string PlayerDescription { get; }
        public int Value { get; private set; }

        public FastGameWithResolution(IFastGameHeader header, int firstBit, int resolution, GameDatabase gameDatabase)
        {
            _gameDatabase = gameDatabase;
            // Value stays 0 until ComputeSimilarityValue runs.
            Value = 0;
            White = header.White;
            Black = header.Black;
            Date = header.Date;
            Result = header.Result;
            WhiteElo = header.WhiteElo;
            BlackElo = header.BlackElo;
            GameType = header.GameType;
            FirstBit = firstBit;
            Resolution = resolution;
            PlayerDescription = White + " - " + Black + "   " + ResultString + "   " + DateString;
        }

        /// <summary>
        /// Asks the database to compare mask with this game's data from FirstBit at the stored
        /// Resolution, and keeps the result in Value.
        /// </summary>
        public void ComputeSimilarityValue(BitArray mask)
        {
            Value = _gameDatabase.GetSimilarityValue(mask, FirstBit, Resolution);
        }
    }
}
