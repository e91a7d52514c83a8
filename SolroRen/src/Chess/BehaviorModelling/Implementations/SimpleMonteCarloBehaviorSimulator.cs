/*
 * Estimates how often each book entry is reached by random walks from a start entry, choosing each
 * move by its record probability, and then ranks the entries by visit count. SimulateAsync fills
 * _positionsCount and then sorts _sortedIndices with a BehaviorComparer over those counts.
 * GetEntryFromIndex reads that ranking and gives -1 for indices past the table or entries never
 * visited. Both arrays are rewritten in place, so lookups should follow a finished simulation.
 */
using SolroRen.Chess.Book;
using System;
using System.Threading.Tasks;
using SolroRen.Comparers;

namespace SolroRen.Chess.BehaviorModelling.Implementations
{
    internal class SimpleMonteCarloBehaviorSimulator : IBehaviorSimulator
    {
        private const int TotalRecords = Bittree.DEFAULT_ENTRY_COUNT;
        readonly int _monteCarloSample;
        readonly IExtendedBookInfo _extendedBookInfo;
        readonly IBitTree _book;
        readonly int[] _sortedIndices;
        readonly int[] _positionsCount;

        public SimpleMonteCarloBehaviorSimulator(IExtendedBookInfo extendedBookInfo, IBitTree book, int monteCarloSample)
        {
            _monteCarloSample = monteCarloSample;
            _book = book;
            _extendedBookInfo = extendedBookInfo;
            _sortedIndices = new int[TotalRecords];
            _positionsCount = new int[TotalRecords];
        }

        public int GetEntryFromIndex(int indexInSortedArray)
        {
            // Unvisited entries and out-of-range ranks both return -1.
            if(indexInSortedArray >= TotalRecords || _positionsCount[_sortedIndices[indexInSortedArray]] == 0)
            {
                return -1;
            }

            return _sortedIndices[indexInSortedArray];
        }

        public Task SimulateAsync(int startSignatureIndex)
        {
            return Task.Run(() =>
             {
                 // The fixed seed makes every run repeat the same walks for the same book and
                 // start.
                 var random = new Random(135);
                 Array.Clear(_positionsCount, 0, TotalRecords);

                 // Holds the entries of the current walk, in order.
                 var visited = new int[256];

                 for (var monteCarlo = 0; monteCarlo < _monteCarloSample; monteCarlo++)
                 {
                     var signatureIndex = startSignatureIndex;
                     var visitedCounter = 0;
                     while (true)
                     {
                         if (signatureIndex == -1)
                         {
                             break;
                         }

                         var foundLoop = false;

                         // Looks only at entries an even number of steps back, starting two steps
                         // back. Reaching one of them again ends the walk.
                         for (var i = visitedCounter - 2; i > -1; i -= 2)
                         {
                             if (visited[i] == signatureIndex)
                             {
                                 foundLoop = true;
                                 break;
                             }
                         }

                         if (foundLoop)
                         {
                             break;
                         }

                         _positionsCount[signatureIndex]++;
                         visited[visitedCounter++] = signatureIndex;

                         // One less than the number of book moves, and also the default choice, so
                         // leftover chance falls to the last move.
                         var possibleMoves = _extendedBookInfo.GetBookMovesForEntry(signatureIndex) - 1;
                         // An entry without book moves ends the walk.
                         if (possibleMoves < 0)
                         {
                             break;
                         }

                         var index = possibleMoves;
                         var firstRecord = _book.GetFirstMoveRecord(signatureIndex);
                         var chance = (float)random.NextDouble();

                         // Probabilities are subtracted from chance in turn until it drops below
                         // zero. Example: with probabilities 0.5, 0.3 and 0.2 and a chance of 0.7,
                         // chance is 0.2 after the first move and −0.1 after the second, so index
                         // is 1.
                         for (var i = 0; i < possibleMoves; i++)
                         {
                             chance -= _extendedBookInfo.GetRecordProbability(firstRecord + i);
                             if (chance < 0)
                             {
                                 index = i;
                                 break;
                             }
                         }

                         // A result of -1 ends the walk at the top of the next iteration.
                         signatureIndex = _extendedBookInfo.RecordToSignatureIndex(firstRecord + index);
                     }
                 }

                 // Resets the ranking to identity order before sorting by visit count.
                 for (var i = 0; i < TotalRecords; i++)
                 {
                     _sortedIndices[i] = i;
                 }

                 var comparer = new BehaviorComparer(_positionsCount);

                 Array.Sort(_sortedIndices, comparer);
             });
        }
    }
}
