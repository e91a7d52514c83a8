using SolroRen.Chess.Internal;
using SolroRen.Util;

namespace SolroRen.Chess.PositionList
{
    public partial class ChessPositionList
    {
        /// <summary>
        /// Reads what GetBytes writes, replacing the positions held.
        /// </summary>
        public void Read(FastReader reader)
        {
            _positions.Clear();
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
