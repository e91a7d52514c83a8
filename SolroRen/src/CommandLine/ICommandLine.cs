using System;
using System.Threading.Tasks;

namespace SolroRen.CommandLine
{
    /// <summary>
    /// Allows to send typed console commands
    /// </summary>
    public interface ICommandLine
    {
        /// <summary>
        /// Executes a console command
        /// </summary>
        /// <param name="command">the command to execute</param>
        /// <param name="updateUI">optional action to update the UI</param>
        Task ExecuteAsync(string command, Action<string> updateUI);
    }
}
