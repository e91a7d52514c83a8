/*
 * Book lookup keyed by 64-bit signatures. A signature maps to an int signature index, and that
 * index yields a position, the signature again, and a first move record whose entropy is returned
 * as a byte.
 */
using SolroRen.Chess.Internal;
using SolroRen.Chess.Database;

namespace SolroRen.Chess.Book
{
    public interface IBitTree
    {
        ChessPosition GetPositionFromSignature(ulong signature);
        int GetValueBook(int bitsUsed);
        int GetEntry(ChessTree tree);
        string GetBookInfoString(IRules rules, ChessTree tree, IMasterBase mastersBase, bool algebraicDataAlreadyCalculated);
        bool FindSignature(ulong signature, ChessTree tree);
        int GetSignatureIndex(ulong signature);
        int GetEntryCount();
        int GetRecordsCount();
        int GetFirstMoveRecord(int signatureIndex);
        ChessPosition GetPosition(int signatureIndex);
        ulong GetSignatureFromIndex(int signatureIndex);
        byte GetRecordEntropy(int record);
    }
}
