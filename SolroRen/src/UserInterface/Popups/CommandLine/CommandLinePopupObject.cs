namespace SolroRen.UserInterface.Popups.CommandLine
{
    /// <summary>
    /// Asks for the command-line popup; it carries nothing else.
    /// </summary>
    public class CommandLinePopupObject
    {
    }
}
