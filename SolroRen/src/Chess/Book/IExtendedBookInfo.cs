/*
 * Extra book data looked up by signature index or by record: Leela evaluations, tips and main
 * lines, engine tricks, record probabilities, and routes between signature indexes that
 * RouteToMoveList turns into move lists. LoadExtendedInfo takes a FastReader and four streams,
 * together with an IBitTree.
 */
using SolroRen.Chess.Moves;
using SolroRen.Util;
using System.Collections.Generic;
using System.IO;

namespace SolroRen.Chess.Book
{
    public interface IExtendedBookInfo
    {
        bool HasLeelaTip(int signatureIndex);
        int GetBookMovesForEntry(int entry);
        float GetRecordProbability(int record);
        int RecordToSignatureIndex(int record);
        /// <summary>
        /// The route is an int list supplied by the caller, the same type that
        /// GetSignatureIndexOnRoute and RouteToMoveList take.
        /// </summary>
        void FindRouteFromSItoSI(int siStart, int siEnd, List<int> route);
        void GetFullLeelaInfo(int signatureIndex, int maxMoves, out string evaluation, out string line, IMoveTranslator translator, out string fullInfo);
        string GetLeelaEval(int signatureIndex);
        string GetLeelaEvaluationString(int cpFromWhite, bool showCP);
        int GetLeelaMainLine(int signatureIndex);
        void GetRoute(int signatureIndex, int numMoves);
        int GetSignatureIndexOnRoute(int startSI, List<int> route, int numMovesToPlay);
        void LoadExtendedInfo(FastReader reader, IBitTree b, Stream extendedInfo, Stream leelaUlong, Stream lcTips, Stream movesInPos);
        List<int> RouteToMoveList(List<int> route);
        ushort GetEngineTricks(int signatureIndex);
    }
}
