/*
 * String keys for the dictionary that commanders read and write, kept as constants so both sides
 * use the same text.
 */
namespace SolroRen.Windows.Keys;

public class CommanderKeys
{
    public const string KEY_OUT_ISVALID = "IsValid";
    public const string KEY_OUT_COMMANDER = "Commander";
    public const string KEY_IN_ITEMS = "InItems";
    public const string MENU_HIDE_ANIMATION_TASK = "MenuHideTask";
    public const string KEY_CHANGE_PAGE = "ChangePage";
    public const string KEY_PRESENT_PAGE = "PresentPage";
    public const string KEY_GLYPH_TO_PRESENT_ON_FLOATING_BUTTON = "GlyphOnFlBtn";
    public const string KEY_OBJECT_TO_PRESENT = "ObjectToPresent";
    public const string KEY_SHOW_POPUP = "ShowPopup";
    public const string KEY_TASK_AFTER_CLEAN = "TaskAfterClean";
    /// <summary>
    /// Matches the literal written in SearchPlayerViewModel.OpenSelectedGameAsync, so changing one
    /// without the other breaks the fallback.
    /// </summary>
    public const string KEY_SWITCH_PAGE_FALLBACK = "SwitchPageFallback";
}
