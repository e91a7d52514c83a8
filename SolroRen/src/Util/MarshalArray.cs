/*
 * Holds a block of unmanaged memory from Marshal.AllocHGlobal together with its logical size, and
 * reads typed values straight out of it. A block is filled either from a byte array or from a
 * FastReader. It can be saved with Write, whose size-prefixed layout Read loads back; WriteData
 * saves the leading bytes without a size. Transfers to and from streams pass through an 8192-byte
 * managed cache in pieces. Free releases the block and clears the pointer; otherwise the finalizer
 * releases it. Indexes given to the getters must stay inside the allocation, because each getter
 * reads whatever address it computes.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using SolroRen.Chess.Internal;


namespace SolroRen.Util
{

    //--------------------------s----------------------------------------------------------------
    /// <summary>
    /// Bytes in a memory allocated by functions from the Marshal class.
    /// We use this class (not managed memory) to save memory.
    /// If we use managed memory, to operate on a game, we need to deconstruct it into bytes
    /// and reconstruct again to read.
    /// This way is better.
    /// </summary>
    public class MarshalArray
    {
        // pointer to Marshal Array
        IntPtr _data = new IntPtr();
        /// <summary>
        /// Logical size in bytes; the allocation can be larger by the extraBytes passed to Init,
        /// and those bytes are neither counted here nor saved by Write.
        /// </summary>
        int _size = 0;
        public int GetAllocatedSize()
        {
            return _size;
        }
        public IntPtr GetData()
        {
            return _data;
        }
        
        /// Auxiliary buffer for .NET's Marshal.Copy command.
        /// This way we avoid allocating a nyw array every time we copy.
        byte[] cache = new byte[8192];


        //------------------------------------------------------------------------------
        public static MarshalArray FromByteArray(byte[] source)
        {
            var ma = new MarshalArray();
            // Copies source into a new block with no extra bytes; an empty source leaves _data at
            // IntPtr.Zero.
            ma.Init(source);
            return ma;
        }

        //------------------------------------------------------------------------------
        public void Write(BinaryWriter writer)
        {
            // Layout: an Int32 size, then the bytes; a size of 0 writes only the prefix.
            writer.Write(this._size);
            if (this._size == 0) return;
            // Ceiling of size / 8192; 20000 bytes give 3 pieces of 8192, 8192 and 3616, and only
            // the last piece is shorter.
            int cachePutsCount = this._size / cache.Length + (this._size % cache.Length > 0 ? 1 : 0);
            for (int i = 0; i < cachePutsCount; i++)
            {
                int amountToCopy = cache.Length;
                if (i == cachePutsCount - 1)
                {
                    amountToCopy = this._size - i * cache.Length;
                }
                Marshal.Copy(IntPtr.Add(this._data, i * cache.Length), cache, 0, amountToCopy);
                writer.Write(cache, 0, amountToCopy);
            }
        }


        //------------------------------------------------------------------------------
        public void Read(FastReader reader)
        {
            // Reads the size prefix that Write stores, then the bytes, with no extra allocation.
            int sizeInBytes = reader.ReadInt32();
            Init(reader, sizeInBytes);
        }




        //------------------------------------------------------------------------------
        public byte[] ToByteArray()
        {
            byte[] result = new byte[this._size];
            // With size 0 no copy is made and an empty array comes back, even when _data is
            // IntPtr.Zero.
            if (_size > 0)
            {
                Marshal.Copy(_data, result, 0, _size);
            }

            return result;
        }

        //------------------------------------------------------------------------------
        public void Init(FastReader reader, int sizeInBytes, int extraBytes = 0)
        {
            this._size = sizeInBytes;
            // The extraBytes are allocated past the data but not filled here; a size of 0 still
            // calls AllocHGlobal, unlike Init(byte[]).
            this._data = Marshal.AllocHGlobal(sizeInBytes + extraBytes);
            int cachePutsCount = sizeInBytes / cache.Length + (sizeInBytes % cache.Length > 0 ? 1 : 0);
            for (int i = 0; i < cachePutsCount; i++)
            {
                int amountToCopy = cache.Length;
                if (i == cachePutsCount - 1)
                {
                    amountToCopy = sizeInBytes - i * cache.Length;
                }
                // Each piece passes through the managed cache because Marshal.Copy moves data
                // between a managed array and a pointer; pieces land at consecutive 8192-byte
                // offsets.
                reader.ReadBytes(cache, amountToCopy);
                Marshal.Copy(cache, 0, IntPtr.Add(this._data, i * cache.Length), amountToCopy);

            }
        }


        //------------------------------------------------------------------------------
        public void Init(byte[] source, int extraBytes = 0)
        {
            this._size = source.Length;
            // An empty source sets size 0 and allocates nothing, leaving _data as it was.
            if (this._size == 0) return;
            this._data = Marshal.AllocHGlobal(this._size + extraBytes);
            Marshal.Copy(source, 0, this._data, this._size);

        }

        //------------------------------------------------------------------------------
        // Writes only numBytes amount of bites, 
        // these bytes are essential, before they lie extra helper bytes
        public void WriteData(BinaryWriter writer, int numBytes)
        {
            // No size prefix is written, so the reader must learn numBytes another way; numBytes
            // is not compared with _size, so the caller keeps it within the allocation.
            int cachePutsCount = numBytes / cache.Length + (numBytes % cache.Length > 0 ? 1 : 0);
            for (int i = 0; i < cachePutsCount; i++)
            {
                int amountToCopy = cache.Length;
                if (i == cachePutsCount - 1)
                {
                    amountToCopy = numBytes - i * cache.Length;
                }
                Marshal.Copy(IntPtr.Add(this._data, i * cache.Length), cache, 0, amountToCopy);
                writer.Write(cache, 0, amountToCopy);
            }

        }


        //------------------------------------------------------------------------------
        public void Free()
        {
            // Clearing the pointer after freeing stops the finalizer from freeing the same block
            // again. A block of size 0 is freed too.
            if (this._data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this._data);
            }
            this._size = 0;
            this._data = IntPtr.Zero;
        }

        //------------------------------------------------------------------------------
        public byte GetByte(int index)
        {
            return Marshal.ReadByte(this._data, index);
        }

        //------------------------------------------------------------------------------
        public bool GetBitBool(int index)
        {
            // Bits are numbered from the lowest bit of each byte: index 13 reads byte 1, shifts
            // right by 5 and keeps the low bit.
            return ((Marshal.ReadByte(this._data, index / 8) >> (index % 8)) % 2) == 1;
        }

        //------------------------------------------------------------------------------
        public ulong GetUlong(int index)
        {
            // index counts 8-byte elements, not bytes: index 2 reads bytes 16 to 23.
            return (ulong)Marshal.ReadInt64(this._data, 8 * index);
        }

        //------------------------------------------------------------------------------
        public ushort GetUshort(int index)
        {
            // index counts 2-byte elements: index 3 reads bytes 6 and 7.
            return (ushort)Marshal.ReadInt16(this._data, 2 * index);
        }
        //------------------------------------------------------------------------------
        //  reads a ushort at the specified byte offset
        public ushort GetUshortUsingByteOffset(int byteOffset)
        {
            // Unlike GetUshort, the offset is in bytes and need not be even.
            return (ushort)Marshal.ReadInt16(this._data, byteOffset);
        }
        //------------------------------------------------------------------------------
        public int GetInt(int index)
        {
            // index counts 4-byte elements: index 3 reads bytes 12 to 15.
            return Marshal.ReadInt32(this._data, 4 * index);
        }

        //------------------------------------------------------------------------------
        public UInt32 GetUint(int index)
        {
            // Same bytes as GetInt, reinterpreted as unsigned through the cast.
            return (uint)Marshal.ReadInt32(this._data, 4 * index);
        }

        //------------------------------------------------------------------------------
        public float GetFloat(int index)
        {

            // The 4 bytes are read as an int and reinterpreted bit for bit as a float through
            // BitConverter, which allocates a small array on each call.
            int floatAsInt = Marshal.ReadInt32(this._data, 4 * index);
            byte[] intBytes = BitConverter.GetBytes(floatAsInt);
            return BitConverter.ToSingle(intBytes, 0);
        }

        //------------------------------------------------------------------------------
        public ChessPosition GetPosition(int index)
        {
            var pos = new ChessPosition();
            // Each position record takes 26 bytes: 8 for bitBoard, 1 each for extra and
            // sideToMove, and 8 each for pieces0 and pieces1; record 3 starts at byte 78.
            var offset = 26 * index;
            pos.bitBoard = (UInt64)Marshal.ReadInt64(_data, offset);
            pos.extra = Marshal.ReadByte(_data, offset + 8);
            pos.sideToMove = Marshal.ReadByte(_data, offset + 9);
            pos.pieces0 = (UInt64)Marshal.ReadInt64(_data, offset + 10);
            pos.pieces1 = (UInt64)Marshal.ReadInt64(_data, offset + 18);
            return pos;
        }

        //------------------------------------------------------------------------------
        // Overload that does not create too much garbage for the garbage collector
        public void GetPosition(int index, out ChessPosition pos)
        {
            // Same 26-byte layout as the other overload; every field of pos is assigned before
            // return.
            var offset = 26 * index;
            pos.bitBoard = (UInt64)Marshal.ReadInt64(_data, offset);
            pos.extra = Marshal.ReadByte(_data, offset + 8);
            pos.sideToMove = Marshal.ReadByte(_data, offset + 9);
            pos.pieces0 = (UInt64)Marshal.ReadInt64(_data, offset + 10);
            pos.pieces1 = (UInt64)Marshal.ReadInt64(_data, offset + 18);
        }

        //------------------------------------------------------------------------------
        // Destructor for memory safe
        ~MarshalArray()
        {
            // Blocks already released by Free have a zero pointer and are skipped here.
            if (_data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_data);
            }

        }
    }
}
