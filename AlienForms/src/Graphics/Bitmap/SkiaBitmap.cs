/*
 * Wraps image bytes as a SkiaSharp bitmap and keeps a private copy of the encoded bytes. The
 * factory builds one such wrapper per call with the given size.
 */
using SolroRen.Graphics.Bitmap;
using AlienForms.Graphics.Resolution;
using SkiaSharp;
using System;

namespace AlienForms.Graphics.Bitmap
{
    class SkiaBitmap : IBitmap
    {
        readonly byte[] _originalData;
        readonly SKBitmap _bitmap;

        public SkiaBitmap(byte[] data, float width, float height, bool preferBitmapCreation)
        {
            // Copying here and in GetOriginalData keeps the stored bytes apart from any array a
            // caller holds.
            _originalData = new byte[data.Length];
            Array.Copy(data, _originalData, data.Length);

            _bitmap = SKBitmap.Decode(data);

            // Resizing needs both sizes positive. They are truncated to whole numbers and used
            // directly as pixel dimensions, so 99.7 by 50 gives 99 by 50; otherwise the decoded
            // size stays.
            if (width > 0 && height > 0)
            {
                SKBitmap decoded = _bitmap;
                _bitmap = decoded.Resize(new SKImageInfo((int)width, (int)height), SKFilterQuality.High);
                decoded.Dispose();
            }
        }

        public SKBitmap GetBitmap()
        {
            return _bitmap;
        }

        public byte[] GetOriginalData()
        {
            byte[] data = new byte[_originalData.Length];
            Array.Copy(_originalData, data, data.Length);
            return data;
        }
    }

    class SkiaBitmapFactory : IBitmapFactory
    {
        public IBitmap Create(byte[] imageData, float pointsWidth, float pointsHeight, bool preferCreatingBitmap)
        {
            return new SkiaBitmap(imageData, pointsWidth, pointsHeight, preferCreatingBitmap);
        }
    }
}
