namespace SolroRen.UserInterface.Toolbar
{
    /// <summary>
    /// Marks a toolbar button.
    /// </summary>
    public interface IToolbarButton
    {
    }
}
