/*
 * Paints a board as a stack of animated layers on a SkiaSharp surface, and can export a painted
 * frame as a shared PNG. Callers push new state through Update or Reset, which route each item by
 * interface to its layer's animation history, all under one shared timestamp, and then flag a
 * refresh. The paint-surface handler calls PaintBoard, which sizes the metrics from the surface
 * and draws every layer. It keeps requesting frames while any layer reports it still needs them. A
 * share request set by ShareImage forces the next paint and is served right after it, from a
 * snapshot of the finished surface.
 */
using SolroRen.Graphics.Board;
using SolroRen.Graphics.Board.Implementations;
using SolroRen.Graphics.Colors.Themes;
using SolroRen.Graphics.Colors.Themes.Board;
using SolroRen.Services;

using AlienForms.CustomControls.Board.Input;
using AlienForms.CustomControls.Board.PaintingPrimitives;
using AlienForms.CustomControls.Board.PaintingPrimitives.Arrows;
using AlienForms.Graphics.Animations.FrontBack;

using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.IO;

namespace AlienForms.CustomControls.Board
{
    /// <summary>
    /// Uses the opportunity of the paint surface event being called with the correct size to initialize and pass the metrics which are needed for painting
    /// This avoids the need of using OnSizeChanged to re-wire things when the screen is rotated or the page is placed into split screen mode.
    /// </summary>
    class BoardPainting
    {
        /// <summary>
        /// Durations handed to the layer animations; the nibblers layer reuses the arrow duration.
        /// </summary>
        private const int PIECE_ANIMATION_DURATION = 500;
        private const int ARROWS_ANIMATION_DURATION = 350;
        private const int SELECTION_ANIMATION_DURATION = 250;

        private readonly SquareSelectionPainter _squareSelectionPainter;
        private readonly PaintRequesting _paintRequesting;
        private readonly ArrowsPainter _arrowsPainter;
        private readonly NibblersPainter _nibblersPainter;
        private readonly PiecePainter _piecePainter;
        private readonly EmptyBoard _emptyBoard;

        private readonly AnimationWithHistory<IBoardPieces, bool>
            _pieces;
        private readonly AnimationWithHistory<IBoardArrows, bool>
            _arrows;
        private readonly AnimationWithHistory<IBoardNibblers, bool>
            _nibblers;
        private readonly AnimationWithHistory<IBoardSelection, bool>
            _squareSelection;
        
        private readonly IContentSharing _contentSharing;
        private readonly string _tmpBoardImagePath;
        private readonly BoardMetrics _boardMetrics;
        /// <summary>
        /// Set by ShareImage and consumed once by the next PaintBoard, which also paints even when
        /// no refresh was requested.
        /// </summary>
        private bool _shareRequest = false;


        public bool LookingOnWhite { get; private set; }
        public float Size => _boardMetrics.Size;
        public bool IsPainting => _paintRequesting.IsPainting;


        /// <summary>
        /// Requests that the next painting saves a snapshot of the board to a file in the device's MyDocuments folder and shares it
        /// </summary>
        public void ShareImage()
        {
            _shareRequest = true;
        }

        public BoardPainting(IBoardTheme<SKColor> boardTheme, IArrowTheme<SKColor> arrowTheme, IContentSharing contentSharing)
        {
            _tmpBoardImagePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "TmpBoard.png");
            _contentSharing = contentSharing;

            _boardMetrics = new BoardMetrics();
            
            _emptyBoard = new EmptyBoard(boardTheme);
            LookingOnWhite = true;

            _pieces = new AnimationWithHistory<IBoardPieces, bool>(PIECE_ANIMATION_DURATION, AnimationStyle.Exponential2);
            _squareSelection = new AnimationWithHistory<IBoardSelection, bool>(SELECTION_ANIMATION_DURATION, AnimationStyle.Exponential0dot3);
            _arrows = new AnimationWithHistory<IBoardArrows, bool>(ARROWS_ANIMATION_DURATION, AnimationStyle.Linear);
            _nibblers = new AnimationWithHistory<IBoardNibblers, bool>(ARROWS_ANIMATION_DURATION, AnimationStyle.Linear);
            _paintRequesting = new PaintRequesting();

            _piecePainter = new PiecePainter();
            _arrowsPainter = new ArrowsPainter();
            _nibblersPainter = new NibblersPainter(arrowTheme);
            _squareSelectionPainter = new SquareSelectionPainter(boardTheme);
        }

        internal void PaintBoard(SKPaintSurfaceEventArgs args)
        {
            // A frame is skipped when StartPainting reports zero, unless a share is pending,
            // because the snapshot needs a freshly painted surface.
            if (!_shareRequest && _paintRequesting.StartPainting() == 0)
                return;


            // Only the surface width feeds the metrics; the height is never read.
            _boardMetrics.SetBoardMetrics((float)args.Info.Width);
            // True when any layer is still animating, so another paint cycle follows.
            _paintRequesting.RequestRefreshInNextCycle = PaintAllPrimitives(args.Surface.Canvas);
            _paintRequesting.PaintingFinished();


            if (_shareRequest)
            {
                // Cleared before the file work, so the request is served once even if writing
                // throws.
                _shareRequest = false;

                // The snapshot holds every layer drawn above, and File.Create overwrites the
                // previous TmpBoard.png.
                using (var image = args.Surface.Snapshot())
                using (var data = image.Encode(SKEncodedImageFormat.Png, 80))
                using (var stream = File.Create(_tmpBoardImagePath))
                {
                    data.SaveTo(stream);
                }

                // Called after the using block has closed the stream, so the file is complete when
                // shared.
                _contentSharing.ShareImage(_tmpBoardImagePath);
            }
        }

        /// <summary>
        /// Layers not covered by any item keep their current content.
        /// </summary>
        public void Update(params object[] itemsToPaint)
        {
            SetPainters(false, itemsToPaint);
        }

        /// <summary>
        /// Like Update, but every layer that no item covers is set to its empty value.
        /// </summary>
        public void Reset(params object[] itemsToPaint)
        {
            SetPainters(true, itemsToPaint);
        }

        private void SetPainters(bool reset, params object[] itemsToPaint)
        {
            // One timestamp for the whole call, so all layers changed together start animating
            // together.
            var currentInstant = DateTime.Now.ToFileTime();
            foreach (var item in itemsToPaint)
            {
                // A reset empties each layer that no item in the list holds, once, at the last item.
                bool emptyLayers = reset && item == itemsToPaint[itemsToPaint.Length - 1];

                // Orientation is read before the layer checks, so an item that also carries layer
                // data is painted from the new side; items earlier in the list used the previous
                // side.
                if (item is IBoardOrientation boardOrientation && boardOrientation.LookingOnWhite != LookingOnWhite)
                {
                    LookingOnWhite = boardOrientation.LookingOnWhite;
                    // The layers already shown are drawn again as seen from the new side.
                    if (!reset)
                    {
                        _pieces.Repaint(LookingOnWhite, currentInstant);
                        _arrows.Repaint(LookingOnWhite, currentInstant);
                        _nibblers.Repaint(LookingOnWhite, currentInstant);
                        _squareSelection.Repaint(LookingOnWhite, currentInstant);
                    }
                }


                // The four checks are independent, so one item implementing several interfaces
                // feeds several layers.
                if (item is IBoardPieces pieces)
                    _pieces.Paint(pieces, LookingOnWhite, currentInstant);
                else if (emptyLayers && !Array.Exists(itemsToPaint, i => i is IBoardPieces))
                    _pieces.Paint(BoardPieces.EmptyBoard, LookingOnWhite, currentInstant);


                // Example: Reset(pieces, selection) reaches the selection item last, finds no
                // IBoardArrows or IBoardNibblers in the list, and sets those layers to NoArrows
                // and NoNibblers.
                if (item is IBoardArrows arrows)
                    _arrows.Paint(arrows, LookingOnWhite, currentInstant);
                else if (emptyLayers && !Array.Exists(itemsToPaint, i => i is IBoardArrows))
                    _arrows.Paint(BoardArrows.NoArrows, LookingOnWhite, currentInstant);


                if (item is IBoardNibblers nibblers)
                    _nibblers.Paint(nibblers, LookingOnWhite, currentInstant);
                else if (emptyLayers && !Array.Exists(itemsToPaint, i => i is IBoardNibblers))
                    _nibblers.Paint(BoardNibblers.NoNibblers, LookingOnWhite, currentInstant);


                if (item is IBoardSelection selection)
                    _squareSelection.Paint(selection, LookingOnWhite, currentInstant);
                else if (emptyLayers && !Array.Exists(itemsToPaint, i => i is IBoardSelection))
                    _squareSelection.Paint(BoardSelection.NoSelection, LookingOnWhite, currentInstant);
            }

            // Always set, so the next PaintBoard draws the new state even if the last frame
            // reported no need.
            _paintRequesting.RequestRefreshInNextCycle = true;

        }

        /// <summary>
        /// Draw order is stacking order: board, then selection under the pieces, then arrows and
        /// nibblers on top. Returns true if any layer needs more frames.
        /// </summary>
        private bool PaintAllPrimitives(SKCanvas canvas)
        {
            var currentInstant = DateTime.Now.ToFileTime();
            bool refreshRequirement = false;

            URP(ref refreshRequirement, _emptyBoard.Draw(canvas, _boardMetrics));
            URP(ref refreshRequirement, _squareSelectionPainter.Draw(canvas, currentInstant, Size, _squareSelection));
            URP(ref refreshRequirement, _piecePainter.DrawPieces(canvas, currentInstant, Size, _pieces));
            URP(ref refreshRequirement, _arrowsPainter.DrawArrows(canvas, currentInstant, Size, _arrows));
            URP(ref refreshRequirement, _nibblersPainter.DrawNibblers(canvas, currentInstant, Size, _nibblers));

            return refreshRequirement;
        }

        private void URP(ref bool refreshRequirement, bool primitiveNeed)
        {
            /*  URP - Update Refresh Primitive
             *  Keeps the refresh indicator valid during the full painting
             *  One can't use simply refreshRequirement = primitive.Draw(...) because after just one false the result would be lost.
             */

            if (primitiveNeed) refreshRequirement = true;
        }

        /// <summary>
        /// Releases only the empty board and the selection painter.
        /// </summary>
        public void Free()
        {
            _emptyBoard.Free();
            _squareSelectionPainter.Free();
        }
    }
}
