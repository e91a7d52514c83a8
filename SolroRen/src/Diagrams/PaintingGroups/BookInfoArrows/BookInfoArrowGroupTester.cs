/*
 * Reports whether an object is one of the five book-info painting group types; a null item matches
 * none of them, so it gives false.
 */
namespace SolroRen.Diagrams.PaintingGroups.BookInfoArrows
{
    public class BookInfoArrowGroupTester
    {
        public static bool IsArrowGroup(object item)
        {
            return 
                item is LeelaTipsPaintingGroup ||
                item is TricksPaintingGroup ||
                item is EmptyTipPaintingGroup ||
                item is CrossroadsPaintingGroup ||
                item is BookInfoNibblerGroup;
        }
    }
}
