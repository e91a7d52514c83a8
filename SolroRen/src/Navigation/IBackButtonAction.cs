/*
 * Handles a back-button press and returns a bool, given the default handler as a function that
 * also returns a bool.
 */
using System;

namespace SolroRen.Navigation
{
    public interface IBackButtonAction
    {
        bool BackButtonPressed(Func<bool> baseAction);
    }
}
