/*
 * Maps a list variant, fixed at construction, to the background colour, stack and scroll
 * orientation, and width request a list view uses, reading the values from theme and metric
 * classes.
 */
using SolroRen.UserInterface.ListView;
using AlienForms.Graphics.Themes;
using AlienForms.Graphics.Resolution;
using Xamarin.Forms;

namespace AlienForms.CustomControls.ListView
{
    internal class ListPropertyProvider
    {
        /// <summary>
        /// Read-only, so every getter answers for the same variant for the lifetime of the
        /// provider.
        /// </summary>
        private readonly ListVariant _variant;

        public ListPropertyProvider(ListVariant variant)
        {
            _variant = variant;
        }

        public Color GetBackgroundColor()
        {            
            // Move, master-game and standard lists share the primary colour, plans lists use the
            // strategy background, and all other variants get the primary variant.
            if (_variant == ListVariant.GameMoves ||
                _variant == ListVariant.Masters ||
                _variant == ListVariant.Standard)
                return ListViewTheme.Primary;
            else if (_variant == ListVariant.Plans)
                return StrategyTheme.Background;

            else
                return ListViewTheme.PrimaryVariant;
        }

        public StackOrientation GetStackOrientation()
        {
            // Only the Horizontal variant stacks sideways.
            if (_variant == ListVariant.Horizontal)
                return StackOrientation.Horizontal;

            else
                return StackOrientation.Vertical;
        }

        /// <summary>
        /// Matches GetStackOrientation, so the scroll direction always follows the stack direction.
        /// </summary>
        public ScrollOrientation GetScrollOrientation()
        {
            if (_variant == ListVariant.Horizontal)
                return ScrollOrientation.Horizontal;

            else
                return ScrollOrientation.Vertical;
        }

        /// <summary>
        /// Plans lists are sized to the plan info column, and every other variant spans the screen
        /// width.
        /// </summary>
        public double GetWidthRequest()
        {
            if (_variant == ListVariant.Plans)
                return Metrics.PlanInfoColumnSize;
            else
                return Metrics.ScreenWidth;
        }

    }
}
