/*
 * Keeps an ordered list of positions and turns it into bytes and back: GetBytes writes an Int32
 * count and then each position through ChessPosition.Write, and Read takes that layout back from a
 * FastReader.
 */
using System.Collections.Generic;
using System.IO;
using SolroRen.Chess.Internal;
using SolroRen.Util;

namespace SolroRen.Chess.PositionList
{
    /// <summary>
    /// The positions of a position list file. Its bytes are the count followed by the 26-byte
    /// positions.
    /// </summary>
    public class ChessPositionList
    {
        private readonly List<ChessPosition> _positions = new List<ChessPosition>();

        /// <summary>
        /// ToArray builds a new array on each access, so edits to it do not reach the list; change
        /// it only through AddPosition and RemovePosition.
        /// </summary>
        public ChessPosition[] Positions => _positions.ToArray();

        public void AddPosition(ChessPosition position)
        {
            _positions.Add(position);
        }

        public bool RemovePosition(int index)
        {
            // An index outside 0..Count - 1 returns false and leaves the list unchanged.
            if (index < 0 || index >= _positions.Count)
                return false;

            _positions.RemoveAt(index);
            return true;
        }

        public byte[] GetBytes()
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(_positions.Count);
                foreach (var position in _positions)
                    position.Write(writer);
                // Flushing before ToArray makes sure the writer's buffered bytes are in the
                // stream.
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads what GetBytes writes, replacing the positions held.
        /// </summary>
        public void Read(FastReader reader)
        {
            _positions.Clear();
            // A count of zero or below reads no positions and leaves the list empty.
            var count = reader.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var position = new ChessPosition();
                position.Read(reader);
                _positions.Add(position);
            }
        }
    }
}
