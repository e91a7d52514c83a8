/*
 * Sets up the book-info page from the main board's state and then loads it. The constructor reads
 * the main board's book index and orientation from the temp dictionary and puts one rules instance
 * on that position. It then builds the behavior model, the two providers that share that rules
 * instance, and the toolbar. Run later initializes the views and providers in the background,
 * presents the book view, waits for the behavior simulation and reports completion. Plan clicks
 * change _selectedPlan, which both the plan list order and the strategy presentation read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using SolroRen.Board;
using SolroRen.Chess.BehaviorModelling;
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;
using SolroRen.Chess.Book;
using SolroRen.Chess.Database;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;
using SolroRen.Chess.Internal.DefaultRules;
using SolroRen.Chess.Moves;
using SolroRen.Chess.Strategy;
using SolroRen.Diagrams.Implementations;
using SolroRen.Diagrams.ObjectProviders;
using SolroRen.Graphics.Board.Implementations;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Glyphs;
using SolroRen.Misc;
using SolroRen.Navigation;
using SolroRen.Presenters;
using SolroRen.Presenters.Implementations;
using SolroRen.Services;
using SolroRen.UserInterface;
using SolroRen.UserInterface.Board;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders;
using SolroRen.UserInterface.Commands.Implementations.SimpleCommanders.OneTask;
using SolroRen.UserInterface.ListView;
using SolroRen.UserInterface.Toolbar;

namespace SolroRen.ViewModels.Pages.BookInfo
{
    /// <summary>
    /// The book-info page's work: the main board's position in the book, its master games and
    /// engine line, its plans, and the arrow searches from it. The toolbar switches between the
    /// three views; the page's init completes once, when everything is loaded.
    /// </summary>
    internal class BookInfoInitializer
    {
        private readonly IListView _lvPlans;
        private readonly IBoardView _boardView;
        private readonly SynchronizedDiagramPresenter _presenter;
        private readonly IStrategyProvider _strategyProvider;
        private readonly Action _onCalculationsCompleted;
        private readonly ISpecialControl _infoView;
        private readonly IThemeFactory<Color> _themeFactory;
        private readonly Action _updateBindingContext;
        private readonly int _signatureIndex;
        private readonly Behavior _behavior;
        private readonly OriginalBookInfoObjectProvider _originalProvider;
        private readonly StrategyTypePositionObjectProvider _strategyObjectProvider;
        /// <summary>
        /// -1 means no plan is selected; otherwise it holds a plan's OriginalIndex, not its row in
        /// the list.
        /// </summary>
        private int _selectedPlan = -1;

        public BookInfoPositionInitializers PositionInitializers { get; }
        public bool LookingOnWhite { get; }

        public BookInfoInitializer(
            BookInfoViewModel viewModel,
            IListView lvPlans,
            IBoardView boardView,
            SynchronizedDiagramPresenter presenter,
            IStrategyProvider strategyProvider,
            ITempDictionary tempDictionary,
            Action onCalculationsCompleted,
            IExtendedBookInfo ebi,
            IBitTree book,
            IMasterBase masterBase,
            ISpecialControl infoView,
            IBoardSharing boardSharing,
            IThemeFactory<Color> themeFactory,
            IAppEnabling appEnabling,
            IEngineProvider engineProvider,
            Action updateBindingContext)
        {
            _lvPlans = lvPlans;
            _boardView = boardView;
            _presenter = presenter;
            _strategyProvider = strategyProvider;
            _onCalculationsCompleted = onCalculationsCompleted;
            _infoView = infoView;
            _themeFactory = themeFactory;
            _updateBindingContext = updateBindingContext;

            // The main board leaves its position's book index; without it the start position is
            // shown.
            IRules rules = new Rules();
            rules.NewGame(0);
            // The fallback index comes from the rules' signature right after NewGame, so the reset
            // must come before this line.
            _signatureIndex = (int)tempDictionary.GetTempData(TempDictionaryKeys.MainBoardSignatureIndex, book.GetSignatureIndex(rules.GetSignature()), false);
            // With no sequence stored, or a value of another type, the as-cast gives null and the
            // board faces White.
            LookingOnWhite = (tempDictionary.GetTempData(TempDictionaryKeys.MainBoardMoveSequence, null, false) as MoveSequence)?.LookingOnWhite ?? true;
            // The rules are set to the book position and its moves are enumerated before both
            // providers below receive this same instance.
            rules.SetPosition(book.GetPosition(_signatureIndex));
            rules.EnumerateMoves(0);

            // One behavior instance serves the tiles' initializers and the arrow toolbar button;
            // Run starts its initialization.
            _behavior = new Behavior(ebi, book, _signatureIndex);
            PositionInitializers = new BookInfoPositionInitializers(tempDictionary, _behavior, presenter);
            _originalProvider = new OriginalBookInfoObjectProvider(ebi, book, masterBase, rules, _signatureIndex);
            _strategyObjectProvider = new StrategyTypePositionObjectProvider(rules, strategyProvider.CompressedAnalysis);

            // The same commander drives the toolbar's board button and the back action, so both
            // return to the board the same way.
            var goBack = new SimpleCommanderForPageSwitch(TargetPage.Board);
            viewModel.Toolbar = new Toolbar { Buttons = new List<IToolbarButtonDescription>
            {
                Button(_originalProvider, null, GlyphFigure.Books),
                Button(_strategyObjectProvider, -1, GlyphFigure.Strategy),
                Button(new ArrowObjectProvider(tempDictionary, _behavior, OpeningObjectMethod.Empty), null, GlyphFigure.BookInfoArrows),
                new ToolbarButtonDescription(new SimpleCommanderForOneTask(TaskTiming.IsPresentAction, boardSharing.ShareBoardImage), string.Empty, null, GlyphFigure.Share, Color.Transparent),
                new ToolbarButtonDescription(goBack, string.Empty, null, GlyphFigure.GoToBoard, Color.Transparent)
            } };
            viewModel.BackButtonAction = new BackButtonAction(goBack, viewModel.ShadingBox, appEnabling);

            _lvPlans.ClickEvent += OnPlanClick;
        }

        /// <summary>
        /// A button that presents what the provider gives for the navigation.
        /// </summary>
        private ToolbarButtonDescription Button(IObjectProvider provider, object navigation, GlyphFigure glyph)
        {
            // Preparation and presentation are handed to the commander as its two stages, in that
            // order.
            var helper = new NavigationBasedObjectAnimatedCommanderHelper(provider, _presenter, navigation);
            return new ToolbarButtonDescription(new SimpleCommander(helper.PrepareObjectAsync, helper.PresentObjectAsync), string.Empty, null, glyph, Color.Transparent);
        }

        /// <summary>
        /// Loads in the background, so the view model's constructor has returned before the page
        /// binds to it.
        /// </summary>
        public void Run()
        {
            Task.Run(async () =>
            {
                // The behavior's initialization starts here but is awaited only at the end, so it
                // runs alongside all the loading below.
                var simulation = _behavior.InitializeAsync();
                // The three views initialize concurrently, and all must finish before the info
                // view is drawn.
                await Task.WhenAll(_lvPlans.BackgroundInitializationAsync(), _boardView.BackgroundInitializationAsync(), _infoView.BackgroundInitializationAsync());
                // The view model draws the plans and the board first; the info view is drawn here.
                _infoView.OnFirstDraw();
                await _originalProvider.InitAsync();
                // The strategy provider is loaded only after the original provider. ReadAnalysis
                // then takes this position's index, so ShowPlans sorts the plans of the right
                // position.
                await _strategyProvider.TryInitAsync();
                _strategyProvider.ReadAnalysis(_signatureIndex);
                ShowPlans();

                // Bindings are refreshed only after the plans are in the list, and then the board
                // takes the main board's orientation.
                _updateBindingContext();
                _boardView.Update(BoardOrientation.FromBoolean(LookingOnWhite));
                // A null navigation is the same request the book toolbar button makes, so the page
                // opens on the book view.
                await _presenter.PresentAsync(await _originalProvider.RequestItemAsync(null));
                await simulation;
                // Runs only after both the first presentation and the behavior's initialization
                // have finished.
                _onCalculationsCompleted();
            });
        }

        private void ShowPlans()
        {
            // The sort receives the current selection, -1 when none. The list is rebuilt on each
            // call, so a click re-sorts it.
            var plans = _strategyProvider.SortAnalysis(_selectedPlan);
            foreach (var plan in plans)
            {
                // The highlight theme is read from the factory on each call, so every rebuild uses
                // the current theme.
                plan.SetBackground(_themeFactory.ThemeProvider.PlanHighlightTheme);
            }
            _lvPlans.SetItemsSource(plans);
        }

        /// <summary>
        /// A plan shows its maneuver and how often the others go with it; pressing it again
        /// returns to the position.
        /// </summary>
        private async void OnPlanClick(int index)
        {
            // The row is mapped to the plan's OriginalIndex because the sorted row order can
            // differ from the analysis order.
            var plan = (PlanInfo)_lvPlans.GetItem(index);
            // Example: with plan 2 selected, clicking plan 2 gives -1, and clicking plan 5 gives
            // 5.
            _selectedPlan = plan.OriginalIndex == _selectedPlan ? -1 : plan.OriginalIndex;
            ShowPlans();
            // With -1, the request equals the one the strategy toolbar button makes, so the
            // position without a plan is shown again.
            await _presenter.PresentAsync(await _strategyObjectProvider.RequestItemAsync(_selectedPlan));
        }
    }
}
