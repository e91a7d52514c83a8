/*
 * Holds photo bytes with a description and serialises them, one at a time or as a counted list,
 * through FastReader's photo read and write methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SolroRen.Util
{
    public class PhotoDescription
    {
        public static bool lastImageCreatedAsPng;
        public byte[] byteData;
        public string description="";
        public void Write(BinaryWriter writer)
        {
            FastReader.WritePhotoDescription(writer, this);
        }
        public void Read(FastReader reader)
        {
            reader.ReadPhotoDescription(this);
        }
    }
    public class PhotoList : List<PhotoDescription>
    {
        public void Write(BinaryWriter writer)
        {
            // Read uses this count prefix to know how many entries follow, so both sides must keep
            // this order.
            writer.Write(this.Count);
            for (int i = 0; i < this.Count; i++)
            {
                FastReader.WritePhotoDescription(writer, this[i]);
            }
        }
        public void Read(FastReader reader)
        {
            // Clearing first makes Read replace the list's contents rather than append to them.
            Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                PhotoDescription pd = new PhotoDescription();
                reader.ReadPhotoDescription(pd);
                this.Add(pd);
            }
        }
    }
}
