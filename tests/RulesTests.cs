/*
 * Exercises the chess rules engine without a device. FromFen builds a Rules object from the first
 * four fields of a FEN string through a Description, and Play feeds it UCI codes. Perft walks the
 * move tree by saving and restoring BoardState around each move. The facts then check move counts,
 * SAN and UCI strings, square taps, signatures, position copies, byte round trips and a
 * MoveSequence that is saved into and reloaded from in-memory preferences.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Moves.Implementations;
using SolroRen.Chess.PositionList;
using SolroRen.Services;
using SolroRen.Util;
using Xunit;

public class RulesTests
{
    // Castling both ways, en passant (e5d6) and promotion (g7g8).
    const string Special = "4k3/6P1/8/3pP3/8/8/8/R3K2R w KQ d6 0 1";
    /// <summary>
    /// Two further FEN positions, used only by MoveCounts to compare the size of their move trees.
    /// </summary>
    const string Kiwipete = "r3k2r/p1ppqpb1/bn2pnp1/3PN3/1p2P3/2N2Q1p/PPPBBPPP/R3K2R w KQkq - 0 1";
    const string Position4 = "r3k2r/Pppp1ppp/1b3nbN/nP6/BBP1P3/q4N2/Pp1P2PP/R2Q1RK1 w kq - 0 1";

    /// <summary>
    /// Board holds the 64 squares as 8 * row + column, with row 0 the first rank; 0 is empty and 1
    /// to 12 follow "PpNnBbRrQqKk". Enpassant is -1 for none, and Castling holds the bits K=1, Q=2,
    /// k=4, q=8.
    /// </summary>
    class Description : IFastPositionDescription
    {
        public int[] Board { get; } = new int[64];
        public int SideToMove { get; set; }
        public int Enpassant { get; set; } = -1;
        public int Castling { get; set; }
    }

    /// <summary>
    /// Holds preferences in a dictionary so that MoveSequence can save and load within one test;
    /// ints are kept as strings and parsed again on read.
    /// </summary>
    class MemoryPreferences : IPreferences
    {
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        public void WriteString(string key, string value) => _values[key] = value;
        public string ReadString(string key, string defaultValue) => _values.TryGetValue(key, out var v) ? v : defaultValue;
        public void WriteInt(string key, int value) => _values[key] = value.ToString();
        public int ReadInt(string key, int defaultValue) => _values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
    }

    /// <summary>
    /// The halfmove and fullmove fields are ignored. The algebraic flag is handed to
    /// EnumerateMoves: 1 by default, 0 from MoveCounts, which matches what Perft uses.
    /// </summary>
    static Rules FromFen(string fen, int algebraic = 1)
    {
        var parts = fen.Split(' ');
        var d = new Description { SideToMove = parts[1] == "w" ? 0 : 1 };
        int row = 7, column = 0;
        foreach (var c in parts[0])
        {
            // FEN lists rank 8 first, so row starts at 7 and drops at each slash; a digit skips
            // that many empty squares. In "4k3" the k lands on square 8*7+4 = 60 with code 11+1 =
            // 12.
            if (c == '/') { row--; column = 0; }
            else if (char.IsDigit(c)) column += c - '0';
            else d.Board[8 * row + column++] = "PpNnBbRrQqKk".IndexOf(c) + 1;
        }
        // "KQ" sets 1|2 = 3; "-" matches no letter and leaves 0.
        foreach (var c in parts[2])
            if ("KQkq".IndexOf(c) >= 0) d.Castling |= 1 << "KQkq".IndexOf(c);
        // The target square is 8 * (rank - 1) + file, so "d6" gives 8*5+3 = 43.
        if (parts[3] != "-") d.Enpassant = 8 * (parts[3][1] - '1') + parts[3][0] - 'a';
        var rules = new Rules();
        rules.SetFastPositionDescription(d);
        rules.EnumerateMoves(algebraic);
        return rules;
    }

    static void Play(IRules rules, params string[] uci)
    {
        // Each code is looked up in the current move list, so the codes must be legal in order
        // from the position.
        foreach (var m in uci) rules.MakeMove(rules.GetMoveIndexFromUciCode(m), 1);
    }

    /// <summary>
    /// Counts the moves at the leaves of a tree of the given depth, which must be at least 1. At
    /// depth 1 it returns NumMoves without playing anything.
    /// </summary>
    static long Perft(IRules rules, int depth)
    {
        if (depth == 1) return rules.NumMoves;
        long sum = 0;
        // n is read before the loop because every MakeMove replaces the move list.
        var n = rules.NumMoves;
        for (var i = 0; i < n; i++)
        {
            var before = new BoardState(rules);
            rules.MakeMove(i, 0);
            sum += Perft(rules, depth - 1);
            // Restoring the state and enumerating again make index i+1 refer to the parent's moves
            // once more; without this the loop would index the child's list.
            rules.SetBoardState(before);
            rules.EnumerateMoves(0);
        }
        return sum;
    }

    [Theory]
    [InlineData(null, 3, 8902)]
    [InlineData(Kiwipete, 2, 2039)]
    [InlineData(Position4, 3, 9467)]
    public void MoveCounts(string fen, int depth, long expected)
    {
        Rules rules;
        // A null FEN stands for the start position.
        if (fen == null) { rules = new Rules(); rules.NewGame(0); }
        else rules = FromFen(fen, 0);
        Assert.Equal(expected, Perft(rules, depth));
    }

    [Fact]
    public void SanMarksCheckMateAndDisambiguates()
    {
        var rules = new Rules();
        rules.NewGame(1);
        Play(rules, "e2e4", "e7e5", "d1h5", "b8c6", "f1c4", "g8f6");
        var moves = rules.GetMoveStringArray();
        // After 1.e4 e5 2.Qh5 Nc6 3.Bc4 Nf6 the queen takes on f7 with mate, while the bishop
        // takes with check only.
        Assert.Contains("Qxf7#", moves);
        Assert.Contains("Bxf7+", moves);

        rules.NewGame(1);
        Play(rules, "d2d4", "a7a6", "g1f3", "a6a5");
        // Both knights, on b1 and f3, reach d2, so their file letter is added.
        Assert.Contains("Nbd2", rules.GetMoveStringArray());
        Assert.Contains("Nfd2", rules.GetMoveStringArray());

        // The two rooks share the a-file, so the rank digit tells them apart; a5 gives check along
        // the fifth rank to the king on e5.
        moves = FromFen("R7/8/8/4k3/8/8/8/R3K3 w - - 0 1").GetMoveStringArray();
        Assert.Contains("R1a4", moves);
        Assert.Contains("R8a5+", moves);

        moves = FromFen(Special).GetMoveStringArray();
        Assert.Contains("O-O", moves);
        Assert.Contains("O-O-O", moves);
        Assert.Contains("exd6", moves);
        Assert.Contains("g8=Q+", moves);
        // The translator maps the letters in RNBQK order, so R becomes T.
        Assert.Equal("Txd6", new AlgebraicLanguageTranslator("TSLDK").TranslateMove("Rxd6"));
    }

    [Fact]
    public void UciStringsBothWays()
    {
        var rules = FromFen(Special);
        // The promotion shows up as g7g8n in UCI form, next to the castling and en passant codes.
        var uci = Enumerable.Range(0, rules.NumMoves).Select(rules.GetMoveStringUCI).ToList();
        Assert.Contains("e1g1", uci);
        Assert.Contains("e1c1", uci);
        Assert.Contains("e5d6", uci);
        Assert.Contains("g7g8n", uci);
        for (var i = 0; i < uci.Count; i++)
            Assert.Equal(i, rules.GetMoveIndexFromUciCode(uci[i]));
        // A code that is not in the move list gives -1.
        Assert.Equal(-1, rules.GetMoveIndexFromUciCode("e1e3"));

        // A tap lists the moves starting on the square, else those ending on it.
        var tapped = new List<int>();
        // Square 4 is e1. The king has five plain moves and two castlings, 7 in all, and the call
        // returns true when moves start on the square.
        Assert.True(rules.GetMovesInteractingOnSquare(4, tapped));
        Assert.Contains(uci.IndexOf("e1c1"), tapped);
        Assert.Equal(7, tapped.Count);
        // g1 is empty, so the call returns false and lists the moves that end there: short
        // castling and the h1 rook.
        Assert.False(rules.GetMovesInteractingOnSquare(6, tapped));
        Assert.Equal(new[] { "e1g1", "h1g1" }, tapped.Select(i => uci[i]).OrderBy(x => x));

        rules.MakeMove(rules.GetMoveIndexFromUciCode("e5d6"), 1);
        // En passant removes the d5 pawn and clears the target square; the fullmove stays 1
        // because Black is now to move.
        Assert.Equal("4k3/6P1/3P4/8/8/8/8/R3K2R b KQ - 0 1", rules.GetFEN());
    }

    [Fact]
    public void SignatureOfStartAndTranspositions()
    {
        var a = new Rules();
        a.NewGame(1);
        // The start position has a fixed signature. The same position reached by two move orders
        // must give equal signatures, and one more move must change it.
        Assert.Equal(0xBD30FA2F18EFF554UL, a.GetSignature());
        var b = new Rules();
        b.NewGame(1);
        Play(a, "g1f3", "g8f6", "b1c3");
        Play(b, "b1c3", "g8f6", "g1f3");
        Assert.Equal(a.GetSignature(), b.GetSignature());
        Play(b, "e7e5");
        Assert.NotEqual(a.GetSignature(), b.GetSignature());
    }

    [Fact]
    public void PositionKeepsCastlingAndEnpassant()
    {
        var rules = FromFen(Special);
        var copy = new Rules();
        // Copying the position keeps castling rights and the en passant square, so the FEN comes
        // back exactly as Special.
        copy.SetPosition(rules.GetCurrentPosition());
        Assert.Equal(Special, copy.GetFEN());
        Assert.True(ChessPosition.SamePositions(copy.GetCurrentPosition(), rules.GetCurrentPosition()));
        rules.NewGame(0);
        Assert.True(ChessPosition.SamePositions(ChessPosition.NewGamePosition(), rules.GetCurrentPosition()));
    }

    /// <summary>
    /// Wraps the bytes in a FastReader that is told their full length.
    /// </summary>
    static FastReader ReaderOf(byte[] bytes)
    {
        var reader = new FastReader();
        reader.InitReader(new MemoryStream(bytes), bytes.Length);
        return reader;
    }

    [Fact]
    public void PositionBytesRoundTrip()
    {
        var special = FromFen(Special).GetCurrentPosition();
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        ChessPosition.NewGamePosition().Write(writer);
        special.Write(writer);
        var bytes = stream.ToArray();
        // The two written positions together take 52 bytes.
        Assert.Equal(52, bytes.Length);

        var read = new ChessPosition();
        var reader = ReaderOf(bytes);
        // Each Read moves the reader on, so the second call yields the Special position;
        // MarshalArray reads that same second entry from the raw bytes.
        read.Read(reader);
        read.Read(reader);
        Assert.True(ChessPosition.SamePositions(special, read));
        Assert.True(ChessPosition.SamePositions(special, MarshalArray.FromByteArray(bytes).GetPosition(1)));

        var list = new ChessPositionList();
        list.AddPosition(ChessPosition.NewGamePosition());
        list.AddPosition(special);
        // With two positions, -1 and 2 are out of range and are refused with false.
        Assert.False(list.RemovePosition(-1));
        Assert.False(list.RemovePosition(2));
        var copy = new ChessPositionList();
        copy.Read(ReaderOf(list.GetBytes()));
        Assert.Equal(2, copy.Positions.Length);
        Assert.True(ChessPosition.SamePositions(special, copy.Positions[1]));
        Assert.True(list.RemovePosition(0));
        copy.Read(ReaderOf(list.GetBytes()));
        Assert.True(ChessPosition.SamePositions(special, Assert.Single(copy.Positions)));
    }

    [Fact]
    public void MoveSequenceStepsBackCutsOffAndReloads()
    {
        var rules = new Rules();
        rules.NewGame(1);
        var prefs = new MemoryPreferences();
        var seq = new MoveSequence(rules, new NoTranslatingTranslator(), prefs, true);
        void PlayUci(string m)
        {
            // The SAN text and the move come back from MakeMove and are recorded in the sequence
            // along with the board state after the move.
            rules.MakeMove(rules.GetMoveIndexFromUciCode(m), 1, out var san, out var imove);
            seq.PlayMove(imove, san, new BoardState(rules));
        }

        PlayUci("e2e4");
        var afterE4 = rules.GetFEN();
        PlayUci("e7e5");
        // Scroll(false) steps one move back, and UpdateBoardState carries that step onto rules, so
        // the board is again after e4 and Black's replies, d5 among them, are listed.
        seq.Scroll(false);
        seq.UpdateBoardState(rules);
        Assert.Equal(afterE4, rules.GetFEN());
        Assert.Contains("d5", rules.GetMoveStringArray());

        // Playing from the earlier point cuts off e5, so the sequence holds e4 and d5 only.
        PlayUci("d7d5");
        var afterD5 = rules.GetFEN();
        Assert.Equal(new[] { "e4", "d5" }, seq.MoveStrings);
        seq.Scroll(true);
        seq.UpdateBoardState(rules);
        Assert.Equal(afterD5, rules.GetFEN());
        // Two steps back from after d5 reach the start position.
        seq.Scroll(false);
        seq.Scroll(false);
        seq.UpdateBoardState(rules);
        Assert.True(ChessPosition.SamePositions(ChessPosition.NewGamePosition(), seq.GetCurrentPosition()));

        // The sequence is saved under this key in the shared preferences; a second sequence loads
        // it and rebuilds the position after d5 on a fresh Rules, while a key that was never
        // written makes the load return false.
        seq.SetSelection(2);
        seq.SaveMovesWithoutPosition("mabovm");
        var loaded = new Rules();
        var seq2 = new MoveSequence(loaded, new NoTranslatingTranslator(), prefs, true);
        Assert.True(seq2.LoadMovesWithoutPosition("mabovm"));
        Assert.Equal(afterD5, loaded.GetFEN());
        Assert.True(ChessPosition.SamePositions(seq.GetCurrentPosition(), seq2.GetCurrentPosition()));
        Assert.False(new MoveSequence(loaded, new NoTranslatingTranslator(), prefs, true).LoadMovesWithoutPosition("none"));
    }
}
