/*
 * Takes an Action and runs it on the user-interface thread.
 */
using System;

namespace SolroRen.Services
{
    public interface IUserInterfaceRunner
    {
        void RunOnUIThread(Action a);
    }
}
