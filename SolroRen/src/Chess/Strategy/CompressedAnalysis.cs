using System.Collections.Generic;
using System.IO;
using SolroRen.Chess.Internal;
using SolroRen.Util;

namespace SolroRen.Chess.Strategy
{
    /// <summary>
    /// The plans of one book position, read from a maneuvers file. Layout: an Int32 entry count E,
    /// E Int32 offsets (0 = no plans for that signature index), and at each offset the position's
    /// game count, a byte M, M maneuvers (position, UInt16 maneuver code, Int32 games, a byte L and
    /// L route squares) and M x M Int32 counts of games that played both plans. Anything after the
    /// last record is ignored, so the file may be padded.
    /// </summary>
    public class CompressedAnalysis
    {
        private string _path;
        private int[] _offsets = new int[0];
        private readonly List<CompressedManeuver> _maneuvers = new List<CompressedManeuver>();

        public List<Transfer> Transfers { get; } = new List<Transfer>();
        public int[,] GamesTogether { get; private set; } = new int[0, 0];
        public int Games { get; private set; }

        public void Open(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var reader = new FastReader();
                reader.InitReader(stream, (int)stream.Length);
                var offsets = new int[reader.ReadInt32()];
                for (var i = 0; i < offsets.Length; i++)
                {
                    offsets[i] = reader.ReadInt32();
                }
                _offsets = offsets;
                _path = path;
            }
        }

        /// <summary>
        /// Replaces the plans held with those of the signature index; none when it has no record.
        /// </summary>
        public void Read(int signatureIndex)
        {
            _maneuvers.Clear();
            Transfers.Clear();
            GamesTogether = new int[0, 0];
            Games = 0;
            if (signatureIndex < 0 || signatureIndex >= _offsets.Length || _offsets[signatureIndex] == 0)
            {
                return;
            }

            using (var stream = new FileStream(_path, FileMode.Open, FileAccess.Read))
            {
                stream.Seek(_offsets[signatureIndex], SeekOrigin.Begin);
                var reader = new FastReader();
                reader.InitReader(stream, (int)(stream.Length - stream.Position));
                Games = reader.ReadInt32();
                int count = reader.ReadByte();
                for (var i = 0; i < count; i++)
                {
                    var position = new ChessPosition();
                    position.Read(reader);
                    _maneuvers.Add(new CompressedManeuver(position, reader.ReadUInt16()));
                    var transfer = new Transfer { games = reader.ReadInt32() };
                    int squares = reader.ReadByte();
                    for (var j = 0; j < squares; j++)
                    {
                        transfer.route.Add(reader.ReadByte());
                    }
                    Transfers.Add(transfer);
                }

                GamesTogether = new int[count, count];
                for (var i = 0; i < count; i++)
                {
                    for (var j = 0; j < count; j++)
                    {
                        GamesTogether[i, j] = reader.ReadInt32();
                    }
                }
            }
        }

        public int Count => _maneuvers.Count;

        public CompressedManeuver GetCompressedManeuver(int index)
        {
            return _maneuvers[index];
        }
    }
}
