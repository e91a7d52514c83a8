namespace AlienForms.CustomControls.Board.PaintingPrimitives
{
    /// <summary>
    /// Sizes in pixels of the board being painted. Square 0 (a1) is at the bottom left of a board
    /// seen from White's side.
    /// </summary>
    class BoardMetrics
    {
        public float Size { get; private set; }
        public float SquareSize => Size / 8;

        public void SetBoardMetrics(float widthPx)
        {
            Size = widthPx;
        }

        /// <summary>
        /// Top left corner of the screen square that shows the given square of a board seen from
        /// White's side.
        /// </summary>
        public static SkiaSharp.SKPoint SquareOrigin(int square, float size)
        {
            float squareSize = size / 8;
            return new SkiaSharp.SKPoint(square % 8 * squareSize, (7 - square / 8) * squareSize);
        }
    }
}
