/*
 * Connects the Monte Carlo simulator and the hint providers into a search the user can step
 * through. InitializeAsync resets the search cursor, starts loading the nibbler database in the
 * background without awaiting it, and returns the simulation task. Each search walks the entries
 * in simulator order from the saved cursor and wraps once round the whole table. It returns the
 * first hint found and saves the next index, so repeating the same type continues from there,
 * while a new type starts from 0. Nibblers searches cycle through candidate positions instead, and
 * Empty returns the shared empty group.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;
using SolroRen.Chess.BehaviorModelling.Implementations;
using SolroRen.Chess.Book;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Nibblers;
using SolroRen.Chess.Nibblers.Database;
using SolroRen.Diagrams.PaintingGroups.BookInfoArrows;
using SolroRen.Download.DataFiles;
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Implementations;

namespace SolroRen.Chess.BehaviorModelling
{
    public class Behavior
    {
        private readonly EmptyTipPaintingGroup _emptyTipGroup;
        readonly IBehaviorSimulator _behaviorSimulator;
        readonly OpeningObjectProviderFactory _objectProviderFactory;
        private readonly int _startSignatureIndex;
        private readonly NibblerBase _nibblerBase;
        private readonly NibblersObjectProvider _nibblersObjectProvider;
        /// <summary>
        /// Set by the background task in InitializeAsync, and stays null until that task finishes.
        /// Search treats null the same as an empty list.
        /// </summary>
        private List<CandidatePosition> _nibblerPositions;
        /// <summary>
        /// Cursor holding the last search type and the index to resume from.
        /// </summary>
        private BehaviorSearch _behaviorSearch;

        public Behavior(IExtendedBookInfo ebi, IBitTree book, int startSignatureIndex)
        {
            _startSignatureIndex = startSignatureIndex;
            _nibblerBase = new NibblerBase(DataFileDescription.GetFilePath("Selectivity.dat"), book);
            _nibblersObjectProvider = new NibblersObjectProvider();

            IRules rules = new Rules();
            rules.SetPosition(book.GetPosition(startSignatureIndex));
            _emptyTipGroup = new EmptyTipPaintingGroup(rules);

            _objectProviderFactory = new OpeningObjectProviderFactory(book, ebi);
            // Each simulation runs 1000 random walks.
            _behaviorSimulator = new SimpleMonteCarloBehaviorSimulator(ebi, book, 1000);
        }

        public Task InitializeAsync()
        {
            _behaviorSearch = BehaviorSearch.EmptySearch;

            // This task isn't awaited, so Nibblers searches made before it finishes get the empty
            // group.
            Task.Run(async () =>
            {
                await _nibblerBase.InitAsync();
                var candidates = _nibblerBase.GameSearch.SearchGamesContainingPosition(_startSignatureIndex);
                _nibblerPositions = _nibblerBase.CandidateSearch.GetCandidatePositions(candidates);
            });

            return _behaviorSimulator.SimulateAsync(_startSignatureIndex);
        }

        private object Search(OpeningObjectMethod type)
        {
            if (type == OpeningObjectMethod.Empty)
            {
                _behaviorSearch = BehaviorSearch.EmptySearch;
                return _emptyTipGroup;
            }

            if (type == OpeningObjectMethod.Nibblers)
            {
                if (_nibblerPositions == null || _nibblerPositions.Count == 0)
                {
                    _behaviorSearch = BehaviorSearch.EmptySearch;
                    return _emptyTipGroup;
                }

                var nibblerIndexInSortedArray = 0;
                // Consecutive Nibblers searches step through the positions and wrap around. With 3
                // positions the indices run 0, 1, 2, 0. Unlike the loop below, the cursor here
                // stores the position just shown.
                if (_behaviorSearch.SearchType == OpeningObjectMethod.Nibblers)
                {
                    nibblerIndexInSortedArray =
                    (_behaviorSearch.IndexInSortedArray + 1) % _nibblerPositions.Count;
                }

                _behaviorSearch = new BehaviorSearch(type, nibblerIndexInSortedArray);
                return _nibblersObjectProvider.GetObjectForPosition(_nibblerPositions[nibblerIndexInSortedArray]);
            }

            // A type different from the last search restarts at index 0.
            var indexInSortedArray = 0;
            if (type == _behaviorSearch.SearchType)
            {
                indexInSortedArray = _behaviorSearch.IndexInSortedArray;
            }

            // stopIndex is the slot just before the start, so the loop visits every index once.
            // For example, in a table of 10 starting at 4, the loop visits 4 to 9, then 0 to 3,
            // and stops.
            var stopIndex = (indexInSortedArray + Bittree.DEFAULT_ENTRY_COUNT - 1) % Bittree.DEFAULT_ENTRY_COUNT;

            var objectProvider = _objectProviderFactory.GetInstance(type);

            for (var i = indexInSortedArray; ; i = (i + 1) % Bittree.DEFAULT_ENTRY_COUNT)
            {
                // -1 marks ranks whose entry was never reached by the simulation.
                var entry = _behaviorSimulator.GetEntryFromIndex(i);
                if(entry > -1)
                {
                    var o = objectProvider.GetObjectForPosition(entry);

                    if (o != null)
                    {
                        // Saves the next rank, so a repeated search resumes after this hit.
                        _behaviorSearch = new BehaviorSearch(type, (i + 1) % Bittree.DEFAULT_ENTRY_COUNT);
                        return o;
                    }
                }

                // When nothing is found the search returns null and leaves the cursor unchanged.
                if (i % Bittree.DEFAULT_ENTRY_COUNT == stopIndex) return null;
            }
        }

        public Task<object> SearchAsync(OpeningObjectMethod type)
        {
            // The search runs on the thread pool.
            return Task.Run(() =>
            {
                return Search(type);
            });
        }
    }
}
