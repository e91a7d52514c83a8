/*
 * Builds four ready-to-run actions, one for each opening method. Each has its own
 * ArrowObjectProvider and helper over the shared temp dictionary, behavior and presenter. Running
 * an action prepares and then presents within a single awaited call, so a tile needs only that one
 * delegate.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Chess.BehaviorModelling;
using SolroRen.Chess.BehaviorModelling.ArrowProviders.Factories;
using SolroRen.Diagrams.ObjectProviders;
using SolroRen.Misc;
using SolroRen.Presenters;
using SolroRen.Presenters.Implementations;
using SolroRen.UserInterface.Commands;

namespace SolroRen.ViewModels.Pages.BookInfo
{
    /// <summary>
    /// What the four arrow tiles run: each press presents the next position of its kind reachable
    /// from the book-info position.
    /// </summary>
    public class BookInfoPositionInitializers
    {
        public Func<ICommanderDictionary, Task> LeelaTipHelper { get; }
        public Func<ICommanderDictionary, Task> TricksHelper { get; }
        public Func<ICommanderDictionary, Task> CrossroadsHelper { get; }
        public Func<ICommanderDictionary, Task> NibblersHelper { get; }

        public BookInfoPositionInitializers(ITempDictionary tempDictionary, Behavior behavior, IObjectPresenter presenter)
        {
            LeelaTipHelper = GetHelper(tempDictionary, behavior, presenter, OpeningObjectMethod.LeelaTips);
            TricksHelper = GetHelper(tempDictionary, behavior, presenter, OpeningObjectMethod.EngineTricks);
            CrossroadsHelper = GetHelper(tempDictionary, behavior, presenter, OpeningObjectMethod.Crossroads);
            NibblersHelper = GetHelper(tempDictionary, behavior, presenter, OpeningObjectMethod.Nibblers);
        }

        private static Func<ICommanderDictionary, Task> GetHelper(ITempDictionary tempDictionary, Behavior behavior, IObjectPresenter presenter, OpeningObjectMethod method)
        {
            // The helper is created once and captured by the closure, so every press of a tile
            // reuses the same provider and whatever state it keeps. The navigation is always null.
            var helper = new NavigationBasedObjectAnimatedCommanderHelper(new ArrowObjectProvider(tempDictionary, behavior, method), presenter, null);
            return async commanderDictionary =>
            {
                // Presentation waits for preparation. If preparation throws, presentation is
                // skipped and the action's task fails.
                await helper.PrepareObjectAsync(commanderDictionary);
                await helper.PresentObjectAsync(commanderDictionary);
            };
        }
    }
}
