/*
 * Bitmap abstraction that hands back its original image bytes.
 */
namespace SolroRen.Graphics.Bitmap
{
    public interface IBitmap
    {
        byte[] GetOriginalData();
    }
}
