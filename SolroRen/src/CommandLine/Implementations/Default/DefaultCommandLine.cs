/*
 * Dispatches a typed command to one action class by matching the trimmed text. Four commands must
 * match exactly and the rest are matched by prefix. Unknown text returns a completed task and does
 * nothing.
 */
using SolroRen.CommandLine.Implementations.Default.Actions;
using System;
using System.Threading.Tasks;

namespace SolroRen.CommandLine.Implementations.Default
{
    public class DefaultCommandLine : ICommandLine
    {
        public Task ExecuteAsync(string command, Action<string> updateUI)
        {
            // Null becomes empty text and spaces are trimmed, so the actions can index into the
            // text by fixed offsets.
            command = (command ?? string.Empty).Trim();
            // These four must match exactly, so "dtwic now" falls through every check and does
            // nothing.
            if (command == "dtwic")
                return DefaultCmdActionDTWIC.RunAsync();
            if (command == "rtwic")
                return DefaultCmdActionRTWIC.RunAsync();
            if (command == "dsscr")
                return DefaultCmdActionDSSCR.RunAsync();
            if (command == "rsscr")
                return DefaultCmdActionRSSCR.RunAsync();
            // Prefix checks run in this order and the first match wins. For example, "lbx" goes to
            // LB, which then ignores it because "x" is not a number.
            if (command.StartsWith("lb"))
                return DefaultCmdActionLB.RunAsync(command);
            if (command.StartsWith("cpl"))
                return DefaultCmdActionCPL.RunAsync(command);
            if (command.StartsWith("rpl"))
                return DefaultCmdActionRPL.RunAsync();
            if (command.StartsWith("addp"))
                return DefaultCmdActionADDP.RunAsync();
            if (command.StartsWith("remp"))
                return DefaultCmdActionREMP.RunAsync();
            // Because the text is trimmed, a match here has at least six characters, which
            // AuthAdmin's Substring(5) relies on.
            if (command.StartsWith("auth "))
                return DefaultCmdActionAuthAdmin.RunAsync(command);
            if (command.StartsWith("backup"))
                return DefaultCmdActionBackup.RunAsync();
            if (command.StartsWith("restore"))
                return DefaultCmdActionRestore.RunAsync();
            return Task.CompletedTask;
        }
    }
}
