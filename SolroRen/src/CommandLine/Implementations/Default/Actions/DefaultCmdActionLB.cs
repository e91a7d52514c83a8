/*
 * Parses the number after the two-letter prefix and, if it lies from 0 to 100000, stores it as the
 * integer preference sgdplb.
 */
using SolroRen.Services;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default.Actions
{
    static class DefaultCmdActionLB
    {
        public static Task RunAsync(string command)
        {
            // int.TryParse accepts surrounding spaces, so "lb500" and "lb 500" both give 500. Text
            // that is not a number is ignored.
            if (!int.TryParse(command.Substring(2), out int numGamesMax))
                return Task.CompletedTask;
            if (numGamesMax < 0 || numGamesMax > 100000)
                return Task.CompletedTask;
            IOC.Resolve<IPreferences>().WriteInt("sgdplb", numGamesMax);
            return Task.CompletedTask;
        }
    }
}
