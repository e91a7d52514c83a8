/*
 * Turns a navigation index into a strategy painting group. An index of -1 gives the position and
 * pieces read from the rules at construction; any other index gives the compressed maneuver at
 * that index.
 */
using SolroRen.Chess.Internal;
using SolroRen.Chess.Strategy;
using SolroRen.Diagrams.PaintingGroups.Strategy;
using SolroRen.Presenters;
using System.Threading.Tasks;

namespace SolroRen.Diagrams.ObjectProviders
{
    class StrategyTypePositionObjectProvider : IObjectProvider
    {
        private readonly CompressedAnalysis _compressedAnalysis;
        private readonly int[] _homePieces;
        private readonly ChessPosition _homePosition;
        public StrategyTypePositionObjectProvider(IRules rules, CompressedAnalysis compressedAnalysis)
        {
            _compressedAnalysis = compressedAnalysis;
            // The board and position are read once here, and every request for -1 reuses them.
            _homePieces = rules.GetChessBoard();
            _homePosition = rules.GetCurrentPosition();
        }
        public Task<object> RequestItemAsync(object navigation)
        {
            // navigation must be a boxed int, or this cast throws.
            int index = (int)navigation;
            StrategyPaintingGroup paintingGroup;
            if (index == -1)
            {
                paintingGroup = new StrategyPaintingGroup(_homePosition, _homePieces);
            }
            else
            {
                paintingGroup = new StrategyPaintingGroup(_compressedAnalysis.GetCompressedManeuver(index));
            }
            return Task.FromResult<object>(paintingGroup);
        }
    }
}
