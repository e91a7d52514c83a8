namespace SolroRen.ViewModels.Pages
{
    /// <summary>
    /// Marks the view model of a whole page.
    /// </summary>
    public interface IFullPage
    {
    }
}
