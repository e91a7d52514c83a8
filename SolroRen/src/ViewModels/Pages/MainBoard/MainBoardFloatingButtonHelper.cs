using SolroRen.Graphics.Glyphs;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Services;
using SolroRen.UserInterface.Commands;
using SolroRen.UserInterface.Commands.Implementations.Animations;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using System;
using System.Threading.Tasks;

namespace SolroRen.ViewModels.Pages.MainBoard
{
    /// <summary>
    /// Logic of the board's floating button. Each time the board sends its view model, the button
    /// shows the glyph of what a tap does and gets the commander for it: the data-files or engine
    /// page while the app has an integrity problem, the book-info page while the position is in the
    /// book, and the engine's next power otherwise.
    /// </summary>
    public class MainBoardFloatingButtonHelper
    {
        private readonly ITempDictionary _dataHolder;
        private readonly IAppIntegrity _appIntegrity;
        private readonly Action<GlyphButtonDefinition> _setGlyph;
        private readonly Action<IAnimatedCommander> _setAnimationCommander;
        private readonly Func<Task> _animatedClickAsync;

        public MainBoardFloatingButtonHelper(
            ITempDictionary dataHolder,
            IAppIntegrity appIntegrity,
            Action<GlyphButtonDefinition> setGlyph,
            Action<IAnimatedCommander> setAnimationCommander,
            Func<Task> animatedClickAsync)
        {
            _dataHolder = dataHolder;
            _appIntegrity = appIntegrity;
            _setGlyph = setGlyph;
            _setAnimationCommander = setAnimationCommander;
            _animatedClickAsync = animatedClickAsync;
        }

        /// <summary>
        /// Must run on the UI thread, since the glyph is redrawn at once.
        /// </summary>
        public void SendData(object data)
        {
            var viewModel = data as MainBoardViewModel;
            if (viewModel == null)
                return;

            if (_appIntegrity.HasIntegrityProblem)
            {
                var page = _appIntegrity.DataFilesIntegrityProblem ? TargetPage.DataFiles : TargetPage.EngineInstall;
                var figure = _appIntegrity.DataFilesIntegrityProblem ? GlyphFigure.Database : GlyphFigure.Cpu;
                SetPageSwitch(viewModel, new GlyphButtonDefinition(figure, AwesomeStyles.FloatingAction), page, () =>
                {
                    // The page reached returns to the board.
                    _dataHolder.SetTempData(TempDictionaryKeys.IntegrityPageToReturn, TargetPage.Board);
                    return Task.CompletedTask;
                });
            }
            else if (viewModel.BookVisibility)
            {
                var signatureIndex = viewModel.BookSignatureIndex;
                SetPageSwitch(viewModel, new GlyphButtonDefinition(GlyphFigure.Books, AwesomeStyles.FloatingAction), TargetPage.BookInfo, () =>
                {
                    _dataHolder.SetTempData(TempDictionaryKeys.MainBoardSignatureIndex, signatureIndex);
                    return Task.CompletedTask;
                });
            }
            else if (viewModel.EngineAnalysisActivator != null)
            {
                _setGlyph(viewModel.EngineAnalysisActivator.Logic.SelectedGlyph);
                _setAnimationCommander(new ThreePartsAnimationCommander(new SimpleCommander(null, viewModel.CycleEnginePowerAsync), _animatedClickAsync));
            }
        }

        private void SetPageSwitch(MainBoardViewModel viewModel, GlyphButtonDefinition glyph, TargetPage page, Func<Task> beforeSwitch)
        {
            var buttonAnimator = new ButtonAnimator(viewModel.ShadingBox);

            _setGlyph(glyph);
            _setAnimationCommander(new ThreePartsAnimationCommander(
                new SimpleCommanderForPageSwitch(page, beforeSwitch),
                _animatedClickAsync,
                buttonAnimator.PreparePresentActionAsync,
                buttonAnimator.PresentAnimationAsync));
        }
    }
}
