using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SolroRen.Comparers;
using SolroRen.Download.DataFiles;

namespace SolroRen.Chess.Strategy.Implementations
{
    /// <summary>
    /// Plans from Maneuvers.cmn in the app-data folder; without the file every position has none.
    /// </summary>
    public class DefaultStrategyProvider : IStrategyProvider
    {
        public CompressedAnalysis CompressedAnalysis { get; } = new CompressedAnalysis();

        public Task TryInitAsync()
        {
            return Task.Run(() =>
            {
                var path = DataFileDescription.GetFilePath("Maneuvers.cmn");
                if (File.Exists(path))
                {
                    CompressedAnalysis.Open(path);
                }
            });
        }

        public void ReadAnalysis(int signatureIndex)
        {
            CompressedAnalysis.Read(signatureIndex);
        }

        /// <summary>
        /// With a selected plan (originalIndex > -1) each other plan is marked by how its share of
        /// the selected plan's games compares with its share of all games: a quarter more or less
        /// counts as more or less frequent, never together as eliminated.
        /// </summary>
        public List<PlanInfo> SortAnalysis(int originalIndex)
        {
            var analysis = CompressedAnalysis;
            var plans = new List<PlanInfo>();
            for (var i = 0; i < analysis.Count; i++)
            {
                var transfer = analysis.Transfers[i];
                var highlight = PlanHighlight.NoHighlight;
                var percentage = transfer.games * 100 / analysis.Games;
                if (originalIndex == i)
                {
                    highlight = PlanHighlight.Selected;
                }
                else if (originalIndex > -1)
                {
                    var together = analysis.GamesTogether[originalIndex, i];
                    var selectedGames = analysis.Transfers[originalIndex].games;
                    percentage = together * 100 / selectedGames;
                    // Cross-multiplied shares: together / selected against games / all games.
                    var withSelected = (long)together * analysis.Games * 4;
                    var overall = (long)transfer.games * selectedGames;
                    if (together == 0)
                        highlight = PlanHighlight.Eliminated;
                    else if (withSelected > overall * 5)
                        highlight = PlanHighlight.MoreFrequent;
                    else if (withSelected < overall * 3)
                        highlight = PlanHighlight.LessFrequent;
                    else
                        highlight = PlanHighlight.SameFrequent;
                }

                var route = new List<string>();
                foreach (var square in transfer.route)
                {
                    route.Add((char)('a' + square % 8) + (square / 8 + 1).ToString());
                }

                plans.Add(new PlanInfo(i, analysis.GetCompressedManeuver(i).Move >> 12, string.Join("-", route), percentage + "%", highlight));
            }

            plans.Sort(new PlansComparer());
            return plans;
        }
    }
}
