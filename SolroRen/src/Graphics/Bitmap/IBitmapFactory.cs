/*
 * Builds an IBitmap from image bytes and a size in points.
 */
namespace SolroRen.Graphics.Bitmap
{
    public interface IBitmapFactory
    {
        IBitmap Create(byte[] imageData, float pointsWidth, float pointsHeight, bool preferCreatingBitmap);
    }
}
