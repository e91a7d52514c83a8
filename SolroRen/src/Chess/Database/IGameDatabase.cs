/*
 * Game store loaded asynchronously from a FastReader, optionally with a Stream. It offers headers,
 * a ulong of header data per game, player names, similarity masks, and decoding of one game around
 * a book signature, with the crossing ply returned as an out value.
 */
using SolroRen.Chess.Book;
using SolroRen.Chess.Database.FastGames;
using SolroRen.Util;
using System.Collections;
using System.IO;
using System.Threading.Tasks;

namespace SolroRen.Chess.Database
{
    public interface IGameDatabase
    {
        IFastGame GetFastGame(IFastGameHeader fastGame, int firstBit, int resolution, IBitTree book,
            ulong signature, int movesAfterSignature, int compressionAlgorithm, out int crossedSignatureAtPly);
        Task LoadDatabaseAsync(Stream stream, FastReader reader, bool readID);
        Task LoadDatabaseAsync(FastReader reader, bool readID);
        string GetPlayerName(int player);
        ulong GetHeaderData(int gameID);
        IFastGameHeader GetFastGameHeader(int game);
        BitArray GetSimilarityMaskForGame(int firstBit, int resolution);
    }
}
