/*
 * Holds one sponsor entry (name, link, message and an optional bitmap) and serialises it in a
 * binary form: a uint id, three strings through FastReader.WriteString, an int byte count and the
 * raw original image bytes. Read restores the fields in that same order and turns the bytes into a
 * bitmap through the given factory.
 */
namespace SolroRen.Misc.Configuration
{
    using SolroRen.Graphics.Bitmap;
    using SolroRen.Util;
    using System.IO;

    public class SponsorData : ISponsorData
    {
        public const uint ALIEN_CHESS_SPONSOR_BINARY_ID = 1464582435u;

        public string Name { get; set; } = "";
        public string Link { get; set; } = "";
        public string Message { get; set; } = "";

        public IBitmap Bitmap { get; set; }

        public void Write(BinaryWriter writer)
        {
            writer.Write(ALIEN_CHESS_SPONSOR_BINARY_ID);
            FastReader.WriteString(writer, Name);
            FastReader.WriteString(writer, Link);
            FastReader.WriteString(writer, Message);
            byte[] data = null;
            if (Bitmap != null)
            {
                data = Bitmap.GetOriginalData();
            }

            // A missing bitmap and one with no original data both write a zero length, and Read
            // then sets Bitmap to null.
            if (data == null || data.Length == 0)
            {
                writer.Write(0);
                return;
            }

            writer.Write(data.Length);
            writer.Write(data);
        }

        public void Read(FastReader reader, IBitmapFactory bitmapFactory, bool readID, float desiredWidth, float desiredHeight, bool preferImageCreation)
        {
            if (readID)
            {
                // The id is read and discarded without comparison. Pass readID false only when the
                // stream is already past it.
                reader.ReadUInt32();
            }

            Name = reader.ReadString();
            Link = reader.ReadString();
            Message = reader.ReadString();
            int length = reader.ReadInt32();
            if (length > 0)
            {
                byte[] imgData = new byte[length];
                reader.ReadBytes(imgData, length);

                Bitmap = bitmapFactory.Create(imgData, desiredWidth, desiredHeight, preferImageCreation);
            }
            else
            {
                Bitmap = null;
            }
        }
    }
}
