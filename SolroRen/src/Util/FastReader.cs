/*
 * Reads binary values in sequence from a stream or a MarshalArray through one reused 131072-byte
 * buffer. InitReader picks the source and resets the position. Every typed read then goes through
 * ReadNumber (small values into an 8-byte scratch array) or ReadBytes (bulk copies), and both
 * refill the buffer through LoadBytes whenever the absolute position currentIndex lands on a
 * multiple of the chunk size. A read that would pass the limit set at initialization throws before
 * any byte is consumed. The static writers produce the length-prefixed string and photo formats
 * that ReadString and ReadPhotoDescription read back.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace SolroRen.Util
{

	/// <summary>
	/// A class for reading files efficiently.
	/// It loads up to 128KB from source into a buffer.
	/// And then all Read functions are very fast.
	/// </summary>
	public class FastReader
	{
		const string TOO_LONG_READ_EXCEPTION = "Reading too much bytes from file!";

		/// <summary>
		/// 131072 bytes is 128 KiB; an absolute position maps into the buffer as currentIndex %
		/// chunkSize.
		/// </summary>
		private const int chunkSize = 131072;
		private byte[] buffer = new byte[chunkSize];
		/// <summary>
		/// Scratch space for ReadNumber; each typed read overwrites it, so its content holds only
		/// until the next read.
		/// </summary>
		private byte[] number = new byte[8];
		private Stream stream = null;
		private MarshalArray marshal;

		/// <summary>
		/// Absolute count of bytes consumed since the last InitReader, across all chunks; 0 or any
		/// multiple of chunkSize makes the next read load a new chunk.
		/// </summary>
		public int currentIndex = 0;
        /// <summary>
        /// How far into the MarshalArray data LoadBytes has copied; used only in MarshalArray mode.
        /// </summary>
        private int currentMarshalPosition;

        /// <summary>
        /// Limit that currentIndex plus a requested size must not pass: the allocated size for a
        /// MarshalArray, or maxSize for a stream.
        /// </summary>
        private int streamLength = 0;


		//------------------------------------------------------------------------------
		// Adjusts immediately to read a file or a stream
		public void InitReader(Stream s, int maxSize = int.MaxValue)
		{
			marshal = null;
			stream = s;
			currentIndex = 0;
			streamLength = maxSize;
		}

		//------------------------------------------------------------------------------
		// Adjusts immediately to read a MarshalArray
		public void InitReader(MarshalArray ma)
		{
			marshal = ma;
			stream = null;
			currentIndex = 0;
            currentMarshalPosition = 0;
			streamLength = ma.GetAllocatedSize();
		}


		//------------------------------------------------------------------------------
		// Loads "chunkSize" bytes from either file or MarshalArray
		private void LoadBytes()
		{

			if (stream != null)
            {
				// A stream may deliver less than asked in one call, so it is read until the chunk
				// is full or the stream ends.
				int read = 0, n;
				while (read < chunkSize && (n = stream.Read(buffer, read, chunkSize - read)) > 0)
					read += n;
			}
            else
            {
                // At most one chunk is copied and never past the allocated size; with 200000 bytes
                // the first load copies 131072 and the second 68928.
                int amountToRead = chunkSize;
                if (currentMarshalPosition + chunkSize > streamLength)
                {
                    amountToRead = streamLength - currentMarshalPosition;
                }

                // When nothing remains (amountToRead is 0) no copy is made.
                if (amountToRead > 0)
				{
					// The source address is the array's start advanced by the bytes already
					// copied.
					Marshal.Copy(IntPtr.Add(marshal.GetData(), currentMarshalPosition), buffer, 0, amountToRead);
                    currentMarshalPosition += amountToRead;
				}
			}
		}
		//------------------------------------------------------------------------------
		// Read MyBitArray
		public MyBitArray LoadMyBitArray()
		{
			// Format: an Int32 bit count, then the packed bytes rounded up to whole bytes; 10 bits
			// read 2 bytes.
			int bits = ReadInt32();
            int bytes = MyBitArray.BytesFromBits(bits);
			byte[] data = new byte[bytes];
			this.ReadBytes(data, bytes);
			return new MyBitArray(data, bits);
		}





		//------------------------------------------------------------------------------
		// A function reading bytes into number array
		private void ReadNumber(int bytesCount) {
			// Checked once for the whole value, so a value is either read entirely or not at all.
			if (bytesCount + currentIndex > streamLength) throw new Exception(TOO_LONG_READ_EXCEPTION);
			for (int i=0; i<bytesCount; i++) {
				// A value straddling a chunk boundary is assembled byte by byte across the refill;
				// an Int32 starting at 131070 takes 2 bytes from this chunk and 2 from the next.
				int bufferIndex = currentIndex % chunkSize;
				if (bufferIndex == 0) {
					LoadBytes();
				}
				number[i] = buffer[bufferIndex];
				currentIndex++;
			}
		}


		//------------------------------------------------------------------------------
		public int ReadInt32() {
			ReadNumber(4);
			// BitConverter decodes the first bytes of number in the machine's byte order.
			return BitConverter.ToInt32(number, 0);
		}
		//------------------------------------------------------------------------------
		public short ReadInt16() {
			ReadNumber(2);
			return BitConverter.ToInt16(number, 0);
		}
		//------------------------------------------------------------------------------
		public char ReadChar() {
			ReadNumber(2);
			return BitConverter.ToChar(number, 0);
		}
		//------------------------------------------------------------------------------
		public UInt64 ReadUInt64() {
			ReadNumber(8);
			return BitConverter.ToUInt64(number, 0);
		}
		//------------------------------------------------------------------------------
		public Int64 ReadInt64() {
			ReadNumber(8);
			return BitConverter.ToInt64(number, 0);
		}
		//------------------------------------------------------------------------------
		public UInt32 ReadUInt32() {
			ReadNumber(4);
			return BitConverter.ToUInt32(number, 0);
		}
		//------------------------------------------------------------------------------
		public UInt16 ReadUInt16() {
			ReadNumber(2);
			return BitConverter.ToUInt16(number, 0);
		}
		//------------------------------------------------------------------------------
		public bool ReadBoolean() {
			ReadNumber(1);
			// BitConverter.ToBoolean gives true for any nonzero byte.
			return BitConverter.ToBoolean(number, 0);
		}
		//------------------------------------------------------------------------------
		public byte ReadByte() {
			ReadNumber(1);
			return number[0];
		}

		//------------------------------------------------------------------------------
		public double ReadDouble() {
			ReadNumber(8);
			return BitConverter.ToDouble(number, 0);
		}

		//------------------------------------------------------------------------------
		// single precission
		// same memory usage as integer
		public float ReadFloat() {
			ReadNumber(4);
			return BitConverter.ToSingle(number, 0);
		}
        //------------------------------------------------------------------------------
		public string ReadString()
		{
			// Same format as WriteString: a UInt16 count of UTF-16 code units, then 2 bytes per
			// unit; a count of 0 returns an empty string without reading further.
			int len = ReadUInt16();
			if (len == 0) return "";
			byte[] bs = new byte[2 * len];
			ReadBytes(bs, len * 2);
			return Encoding.Unicode.GetString(bs);
		}


		//------------------------------------------------------------------------------
		// STRING
		public static void WriteString(BinaryWriter writer, string str)
		{
			if (str == null) str = "";
			// The length counts chars, not bytes; Encoding.Unicode writes 2 bytes per char, which
			// ReadString relies on when it reads len * 2 bytes.
			writer.Write((UInt16)str.Length);
			writer.Write(Encoding.Unicode.GetBytes(str));
		}


		//------------------------------------------------------------------------------------
		// PHOTO DESCRIPTION
		// save zero-length array if no image, faster this way
		public static void WritePhotoDescription(BinaryWriter writer, PhotoDescription photo)
		{
			// A null image is written as length 0; an empty array is written the same way, so both
			// read back as null in ReadPhotoDescription.
			if (photo.byteData == null)
			{
				writer.Write(0);
				FastReader.WriteString(writer, photo.description);
			} else
			{
				writer.Write(photo.byteData.Length);
				writer.Write(photo.byteData);
				FastReader.WriteString(writer, photo.description);
			}
		}


		public void ReadPhotoDescription(PhotoDescription pd)
		{
			// The Int32 length comes first; the description is read after the image bytes,
			// matching the order WritePhotoDescription uses.
			int len = ReadInt32();
			if (len == 0)
			{
				pd.description = ReadString();
				pd.byteData = null;	
			}
			else
			{
				byte[] dt = new byte[len];
				ReadBytes(dt, len);
				pd.byteData = dt;
				pd.description = ReadString();

			}
		}




        //------------------------------------------------------------------------------
        // Read enough number of bytes.

        public void ReadBytes(byte[] targetBuffer, int bytesToRead)
		{
			// Reads that cross a chunk boundary are copied in several pieces. The bound check at
			// the start guarantees the loop ends; a read of no bytes loads nothing.
			if (bytesToRead + currentIndex > streamLength) throw new Exception(TOO_LONG_READ_EXCEPTION);

			// With currentIndex 131000 and 200 bytes requested, 72 bytes come from the current
			// chunk, then the next chunk is loaded and 128 more are copied.
			int result = 0;
			while (result != bytesToRead) {
				int bufferIndex = currentIndex % chunkSize;
				if (bufferIndex == 0) {
					LoadBytes();
				}
				int availableBytesInBuffer = chunkSize - bufferIndex;
				int bytesToCopy = bytesToRead - result;
				if (bytesToCopy > availableBytesInBuffer){
					bytesToCopy = availableBytesInBuffer;
				}
				Array.Copy(buffer, bufferIndex, targetBuffer, result, bytesToCopy);
				currentIndex += bytesToCopy;
				result += bytesToCopy;
			}
		}


	}
}
