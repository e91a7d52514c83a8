/*
 * Adds per-position and per-record data on top of a loaded book: move counts, record-to-position
 * links, record probabilities and evaluations, engine recommendations and a packed engine analysis
 * word per position. LoadExtendedInfo must run first; it keeps the book and reads each stream into
 * its array. The analysis word holds an evaluation in its top byte, a line length in bits 52 to 55
 * and the line's move indices packed from bit 0. GetLeelaEval, GetLeelaMainLine and
 * GetFullLeelaInfo decode that word. Records link positions into a graph, which
 * FindRouteFromSItoSI searches depth first and which the route helpers replay.
 */
using SolroRen.Chess.Database.BitDatabases;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Moves;
using SolroRen.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Unity;

namespace SolroRen.Chess.Book
{
    public class ExtendedBookInfo : IExtendedBookInfo
    {
        /// <summary>
        /// One byte per entry: how many records follow the entry's first move record.
        /// </summary>
        public MarshalArray bookMovesCount;
        // SI -> (SI->First move record->int[])
        public MarshalArray recordToSignatureIndex;
        public MarshalArray recordProbability;
        /// <summary>
        /// Marks entries already expanded during the current route search.
        /// </summary>
        private BitArray isUsedInRoute;
        // Leela stuff
        public MarshalArray engineRecommendations;
        public MarshalArray recordEvaluations;
        public MarshalArray leelaAnalysis;
        public MarshalArray positionMoves;
        public MarshalArray leelaTips;
        /// <summary>
        /// Signature index that GetRoute is looking for.
        /// </summary>
        private int targetSignatureIndex;
        private int mNumEntries;
        private int mNumRecords;
        /// <summary>
        /// Depth of the found route; stays 0 when none is found.
        /// </summary>
        private int numMovesInRoute;
        /// <summary>
        /// Set once the target is reached, so every level of the recursion stops.
        /// </summary>
        private bool mEndSearch;
        private IBitTree book;

        /// <summary>
        /// Gets the evaluation string with two decimal digits or percent evaluation as a string from the centipawn evaluation
        /// </summary>
        /// <param name="cpFromWhite"> Centipawns of the evaluation. E.g 80 = 0.80, -70 = -0.70 </param>
        /// <param name="showCP"> Show the centipawn evaluation instead of the percent. </param>
        public string GetLeelaEvaluationString(int cpFromWhite, bool showCP)
        {
            // Example: 80 gives "+0.80", -70 gives "-0.70" and 0 gives "+0.00"; the invariant
            // culture keeps the decimal point a dot.
            if (showCP) {
                float cpConv = cpFromWhite / 100f;
                string textToDisplay = "";
                if (cpFromWhite >= 0) {
                    textToDisplay += "+";
                }                              
                textToDisplay += cpConv.ToString("F2", CultureInfo.InvariantCulture);

                return textToDisplay;
            } else if (cpFromWhite > 250) {
                return "+-";
            } else if (cpFromWhite < -250) {
                return "-+";
            } else {
                float winPercent;

                // Only table indices 0 to 250 are used: a positive evaluation looks up 250 minus
                // it, and a negative one takes the mirrored entry, so -40 gives 100 minus the rate
                // at index 210.
                if (cpFromWhite < 0) {
                    winPercent = (100 - LeelaWinrates.GetWinrate(250 + cpFromWhite));
                } else { 
                    winPercent = LeelaWinrates.GetWinrate(250 - cpFromWhite);
                }
                return winPercent.ToString("F0", CultureInfo.InvariantCulture) + "%";
            }
        }    

        /// <summary>
        /// Returns the first move index of the stored line: as many low bits of the analysis word
        /// as the entry's stored move count needs, so 20 moves keep the low 5 bits.
        /// </summary>
        public int GetLeelaMainLine(int signatureIndex)
        {
            int movesInPos = positionMoves.GetByte(signatureIndex);
            return (int) ((long) leelaAnalysis.GetUlong(signatureIndex) & BitResolutions.MaxValueFromNumMoves(movesInPos));
        }

        public string GetLeelaEval(int signatureIndex)
        {
            if (signatureIndex == -1) {
                return "null";
            }
            // Example: a stored top byte of 165 becomes (165 - 125) * 2 = 80 centipawns.
            int evaluation = (int) (leelaAnalysis.GetUlong(signatureIndex) >> 56); // 8bits
            evaluation -= 125; // 7bits
            evaluation *= 2; // 7bits * 2
            // Stored relative to the side to move; negating it for Black gives White's view, which
            // the string builder takes.
            if (book.GetPosition(signatureIndex).sideToMove == (byte) eColor.Black) {
                evaluation *= -1;
            }
            return GetLeelaEvaluationString(evaluation, false);
        }

        /// <summary>
        /// Decodes an entry's analysis into an evaluation string, a line of at most maxMoves
        /// translated moves, and both joined in fullInfo; all three stay empty for index -1.
        /// </summary>
        public void GetFullLeelaInfo(int signatureIndex, int maxMoves, out string evaluation, out string line, IMoveTranslator translator, out string fullInfo)
        {
            evaluation = line = fullInfo = "";
            if (signatureIndex == -1) {
                return;
            }         

            ulong analysis = leelaAnalysis.GetUlong(signatureIndex);
            int cpEvalFromWhite = (int) (analysis >> 56 & 255); // 8bits
            cpEvalFromWhite -= 125; // 7bits
            cpEvalFromWhite *= 2; // 7bits * 2

            int lineLength = (int) ((analysis >> 52) & 15); // 4bits
            lineLength = Math.Min(lineLength, maxMoves);

            ChessPosition position = book.GetPosition(signatureIndex);
            if (position.sideToMove == (byte) eColor.Black) {
                cpEvalFromWhite *= -1;
            }
            IRules rules = new Rules();
            rules.SetPosition(position);
            rules.EnumerateMoves((int) AlreadyCalculatedData.Algebraic);

            evaluation = GetLeelaEvaluationString(cpEvalFromWhite, false);

            int remainingShifts = 0;
            // Each move index takes as many bits as the current position's legal move count needs,
            // so the position is replayed move by move to learn the next width; with 20 legal
            // moves the first index is bits 0 to 4.
            for (int i = 0; i < lineLength; i++) {
                int bits = BitResolutions.BitsFromResolution(rules.NumMoves);

                int move = (int) ((long) (analysis >> remainingShifts) & BitResolutions.MaxValueFromNumMoves(rules.NumMoves));
                // An index past the legal moves ends the line early.
                if (move >= rules.NumMoves) {
                    line = line.Trim();
                    break;
                }
                line += translator.TranslateMove(rules.GetMoveString(move));
                // No move is made after the last one, since nothing more is read.
                if (i < lineLength - 1) {
                    line += " ";
                    rules.MakeMove(move, 1);
                }
                remainingShifts += bits;
            }
            fullInfo = evaluation + " " + line;
        }

        /// <summary>
        /// The reader is re-pointed at each stream in turn, so the order of reads here must match
        /// the data layout of each stream. Array sizes come from the book's entry and record
        /// counts.
        /// </summary>
        public void LoadExtendedInfo(FastReader reader, IBitTree b, Stream extendedInfo, Stream leelaUlong, Stream lcTips, Stream movesInPos)
        {
            book = b;
            mNumEntries = book.GetEntryCount();
            mNumRecords = book.GetRecordsCount();
            reader.InitReader(extendedInfo, Int32.MaxValue);
            // One bit per entry for the route search, all clear.
            isUsedInRoute = new BitArray(mNumEntries, false);
            bookMovesCount = new MarshalArray();
            bookMovesCount.Init(reader, mNumEntries);

            recordToSignatureIndex = new MarshalArray();
            recordToSignatureIndex.Init(reader, mNumRecords * 4);
            recordProbability = new MarshalArray();
            recordProbability.Init(reader, 4 * mNumRecords);
            engineRecommendations = new MarshalArray();
            engineRecommendations.Init(reader, 2 * mNumEntries);
            recordEvaluations = new MarshalArray();
            recordEvaluations.Init(reader, mNumRecords);
            // New extension:
            // Load leelaAnalysis
            reader.InitReader(leelaUlong, Int32.MaxValue);
            leelaAnalysis = new MarshalArray();
            leelaAnalysis.Init(reader, mNumEntries * 8);

            reader.InitReader(lcTips, Int32.MaxValue);
            leelaTips = new MarshalArray();
            leelaTips.Init(reader, 43423); // number of blocks

            reader.InitReader(movesInPos, Int32.MaxValue);
            positionMoves = new MarshalArray();
            positionMoves.Init(reader, mNumEntries);
        }
        
        // Route to move
        private readonly int[] mRoute = new int[256];

        /// <summary>
        /// Gets the ordered route to signature index
        /// </summary>
        public void FindRouteFromSItoSI(int siStart, int siEnd, List<int> route)
        {
            // Returns the first path the depth-first search meets, which need not be the shortest.
            // The route is left empty when siEnd is unreachable or equals siStart.
            mEndSearch = false;
            targetSignatureIndex = siEnd;
            isUsedInRoute.SetAll(false);
            numMovesInRoute = 0;
            GetRoute(siStart, 0);
            route.Clear();
            for (int i = 0; i < numMovesInRoute; i++) {
                route.Add(mRoute[i]);
            }
        }

        /// <summary>
        /// Recursive step: stores the move index tried at depth numMoves in mRoute and follows that
        /// record's target position. Each entry is expanded at most once per search, which also
        /// stops cycles, and a target of -1 is skipped.
        /// </summary>
        public void GetRoute(int signatureIndex, int numMoves)
        {
            if (signatureIndex == -1) {
                return;
            }
            if (isUsedInRoute[signatureIndex]) {
                return;
            }
            if (signatureIndex == targetSignatureIndex) {
                mEndSearch = true;
                numMovesInRoute = numMoves;
                return;
            } else {
                isUsedInRoute[signatureIndex] = true;
                int cMoves = bookMovesCount.GetByte(signatureIndex);
                int firstRecord = book.GetFirstMoveRecord(signatureIndex);
                for (int i = 0; i < cMoves; i++) {
                    mRoute[numMoves] = i;
                    GetRoute(recordToSignatureIndex.GetInt(firstRecord + i), numMoves + 1);
                    if (mEndSearch) {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Follows route from startSI for numMovesToPlay steps; each step takes the entry's first
        /// move record plus the route's move index.
        /// </summary>
        public int GetSignatureIndexOnRoute(int startSI, List<int> route, int numMovesToPlay)
        {
            int currentSI = startSI;
            for (int i = 0; i < numMovesToPlay; i++) {                
                int firstMoveRecord = book.GetFirstMoveRecord(currentSI);
                currentSI = recordToSignatureIndex.GetInt(firstMoveRecord + route[i]);
            }
            return currentSI;
        }

        /// <summary>
        /// Replays route from the initial position, looking each position up in the book and
        /// turning every move index into that entry's stored move.
        /// </summary>
        public List<int> RouteToMoveList(List<int> route)
        {
            IRules rules = new Rules();
            ChessTree tree = new ChessTree();
            rules.NewGame(0);
            List<int> movelist = new List<int>();

            for (int i = 0; i < route.Count; i++) {
                book.FindSignature(rules.GetSignature(), tree);
                movelist.Add(tree.moves[route[i]].move);
                rules.MakeMove(movelist[movelist.Count - 1], 0);
            }
            return movelist;
        }

        public float GetRecordProbability(int record)
        {
            return recordProbability.GetFloat(record);
        }

        
        
        public int RecordToSignatureIndex(int record)
        {
            return recordToSignatureIndex.GetInt(record);
        }

        public int GetBookMovesForEntry(int entry)
        {
            return bookMovesCount.GetByte(entry);
        }

        public bool HasLeelaTip(int signatureIndex)
        {
            return leelaTips.GetBitBool(signatureIndex);
        }

        public ushort GetEngineTricks(int signatureIndex)
        {
            return engineRecommendations.GetUshort(signatureIndex);
        }
    }
}
