using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SolroRen.Chess.BehaviorModelling;
using SolroRen.Chess.Book;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Comparers;
using SolroRen.Util;

namespace SolroRen.Chess.Nibblers.Database
{
    /// <summary>
    /// The decisions of Selectivity.dat: an Int32 count, then that many FastDecision records in
    /// FastDecision.Write's layout. Anything after the last record is ignored, so the file may be
    /// padded.
    /// </summary>
    public class NibblerBase
    {
        private readonly string _path;
        private readonly IBitTree _book;

        public GameSearch GameSearch { get; private set; }
        public CandidateSearch CandidateSearch { get; } = new CandidateSearch();

        public NibblerBase(string path, IBitTree book)
        {
            _path = path;
            _book = book;
        }

        public Task InitAsync()
        {
            return Task.Run(() =>
            {
                var decisions = new List<FastDecision>();
                using (var stream = new FileStream(_path, FileMode.Open, FileAccess.Read))
                {
                    var reader = new FastReader();
                    reader.InitReader(stream, (int)stream.Length);
                    var count = reader.ReadInt32();
                    for (var i = 0; i < count; i++)
                    {
                        var decision = new FastDecision();
                        decision.Read(reader);
                        decisions.Add(decision);
                    }
                }

                GameSearch = new GameSearch(decisions, _book.GetEntryCount());
            });
        }
    }

    /// <summary>
    /// Finds the decisions of the games that passed through a book position.
    /// </summary>
    public class GameSearch
    {
        private readonly List<FastDecision>[] _decisionsByEntry;

        public GameSearch(List<FastDecision> decisions, int entryCount)
        {
            _decisionsByEntry = new List<FastDecision>[entryCount];
            foreach (var decision in decisions)
            {
                foreach (var packed in decision.extraSignatureIndices)
                {
                    // The low 19 bits hold the book signature index.
                    var signatureIndex = (int)(packed & 0x7FFFF);
                    if (signatureIndex < entryCount)
                    {
                        if (_decisionsByEntry[signatureIndex] == null)
                            _decisionsByEntry[signatureIndex] = new List<FastDecision>();
                        _decisionsByEntry[signatureIndex].Add(decision);
                    }
                }
            }
        }

        /// <summary>
        /// The decisions reached from the signature index, most valuable first.
        /// </summary>
        public List<FastDecision> SearchGamesContainingPosition(int signatureIndex)
        {
            var found = new List<FastDecision>(_decisionsByEntry[signatureIndex] ?? new List<FastDecision>());
            foreach (var decision in found)
            {
                decision.CalculateValue(signatureIndex);
            }

            found.Sort(new FastDecisionComparer());
            return found;
        }
    }

    /// <summary>
    /// Turns decisions into positions with their candidate moves: the engine's main line and the
    /// move played, each with its evaluation in percent.
    /// </summary>
    public class CandidateSearch
    {
        public List<CandidatePosition> GetCandidatePositions(List<FastDecision> decisions)
        {
            IRules rules = new Rules();
            var candidates = new List<CandidatePosition>();
            foreach (var decision in decisions)
            {
                // Decisions in the same position are shown together, in the order of the first.
                var candidate = candidates.Find(c => ChessPosition.SamePositions(c.Position, decision.position));
                if (candidate == null)
                {
                    candidate = new CandidatePosition(decision.position);
                    candidates.Add(candidate);
                }

                rules.SetPosition(decision.position);
                rules.EnumerateMoves(0);
                AddMove(candidate, rules.GetMoveArrow(decision.mainLine), decision.mainLineEval);
                AddMove(candidate, rules.GetMoveArrow(decision.playedMove), decision.playedMoveEval);
            }

            return candidates;
        }

        private static void AddMove(CandidatePosition candidate, int arrow, int percentage)
        {
            // GetMoveArrow packs the from square in the low byte and the to square in the next.
            if (!candidate.Nibblers.Exists(n => (n & 0xFFFF) == arrow))
            {
                candidate.Nibblers.Add(arrow | percentage << 24);
            }
        }
    }
}
