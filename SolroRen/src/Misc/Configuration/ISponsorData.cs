/*
 * Holds a sponsor's name, message, link and bitmap. An implementer fills them from a FastReader,
 * creating the bitmap through a factory with a desired width and height, and writes them back with
 * a BinaryWriter.
 */
using System.IO;
using SolroRen.Graphics.Bitmap;
using SolroRen.Util;

namespace SolroRen.Misc.Configuration
{
    public interface ISponsorData
    {
        IBitmap Bitmap { get; set; }
        string Link { get; set; }
        string Message { get; set; }
        string Name { get; set; }
        void Read(FastReader reader, IBitmapFactory bitmapFactory, bool readID, float desiredWidth, float desiredHeight, bool preferImageCreation);
        void Write(BinaryWriter writer);
    }
}
