/*
 * A serializable record of a position, related signature indices packed with distances, move and
 * evaluation bytes, and a computed value. Write and Read use one layout: the position, then an int
 * count, that many uints, then seven bytes. ReadEmpty consumes the same layout to skip a record,
 * reading only its position into the given object. CalculateValue combines the two distances with
 * the evaluation gap and the repetition count.
 */
using System;
using System.IO;

using SolroRen.Chess.Internal;
using SolroRen.Util;

namespace SolroRen.Chess.BehaviorModelling
{
    public class FastDecision
    {
        public ChessPosition position;
        /// <summary>
        /// Each entry packs a signature index in its low 19 bits and a distance in its top 8 bits.
        /// The methods here don't read bits 19–23.
        /// </summary>
        public uint[] extraSignatureIndices;
        public byte playedMove;
        public byte mainLine;
        public byte playedMoveEval;
        public byte mainLineEval;
        public byte repetitions;
        public byte year;
        public byte extra;
        public float value;

        /// <summary>
        /// value = 0.99^m + 0.8^n × (mainLineEval − playedMoveEval) × repetitions³. Example: m = 0
        /// gives 1, and n = 2, a gap of 10 and 2 repetitions give 0.64 × 10 × 8 = 51.2, so value is
        /// 52.2. The gap is computed as int and can be negative.
        /// </summary>
        public void CalculateValue(int signatureIndex)
        {
            float n = GetDistanceFromBook();
            float m = GetDistanceFromPosition(signatureIndex);
            float ev = (float)(mainLineEval - playedMoveEval);
            value = (float)(Math.Pow(0.99, m) + Math.Pow(0.8, n) * ev * Math.Pow(repetitions, 3));
        }

        public void Write(BinaryWriter writer)
        {
            position.Write(writer);

            writer.Write(extraSignatureIndices.Length);
            for (var i = 0; i < extraSignatureIndices.Length; i++)
            {
                writer.Write(extraSignatureIndices[i]);
            }

            writer.Write(playedMove);
            writer.Write(mainLine);
            writer.Write(playedMoveEval);
            writer.Write(mainLineEval);
            writer.Write(repetitions);
            writer.Write(year);
            writer.Write(extra);
        }

        /// <summary>
        /// The seven bytes skipped match the seven byte fields that Write emits after the indices.
        /// </summary>
        static public void ReadEmpty(FastReader reader, ChessPosition position)
        {
            position.Read(reader);

            var extraIndicesLength = reader.ReadInt32();

            for (var i = 0; i < extraIndicesLength; i++)
            {
                reader.ReadUInt32();
            }

            for (var i = 0; i < 7; i++)
            {
                reader.ReadByte();
            }
        }

        public void Read(FastReader reader)
        {
            // position must already hold an object, because the method reads into it instead of
            // creating one.
            position.Read(reader);

            var extraSignatureIndicesLength = reader.ReadInt32();

            extraSignatureIndices = new uint[extraSignatureIndicesLength];

            for (var i = 0; i < extraSignatureIndicesLength; i++)
            {
                extraSignatureIndices[i] = reader.ReadUInt32();
            }

            playedMove = reader.ReadByte();
            mainLine = reader.ReadByte();
            playedMoveEval = reader.ReadByte();
            mainLineEval = reader.ReadByte();
            repetitions = reader.ReadByte();
            year = reader.ReadByte();
            extra = reader.ReadByte();
        }

        public int GetDistanceFromPosition(int signatureIndex)
        {
            var si = (uint)signatureIndex;
            for (var i = 0; i < extraSignatureIndices.Length; i++)
            {
                if ((extraSignatureIndices[i] & 0x7FFFF) == si)
                    return (int)(extraSignatureIndices[i] >> 24);
            }

            // An absent signature returns 0, the same as a distance of zero.
            return 0;
        }

        public int GetDistanceFromBook()
        {
            if (extraSignatureIndices.Length == 0) return 0;
            // The last entry's distance is taken as the distance from the book, and an empty array
            // gives 0.
            return (int)(extraSignatureIndices[extraSignatureIndices.Length - 1] >> 24);
        }
    }
}
