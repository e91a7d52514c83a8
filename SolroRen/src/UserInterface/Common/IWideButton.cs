/*
 * A button that also carries a ButtonImportance, either Standard or Outline.
 */
namespace SolroRen.UserInterface.Common
{
    public interface IWideButton : IButton
    {
        ButtonImportance ButtonImportance { get; }
    }
}
