/*
 * Refresh takes a theme ID and returns a bool.
 */
namespace SolroRen.Graphics.Colors.Themes.Menu
{
    public interface IThemeRefreshing
    {
        bool Refresh(int themeID);
    }
}
