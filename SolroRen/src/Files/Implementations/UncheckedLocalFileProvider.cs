/*
 * Reads and writes local files that start with a header: a 32-bit marker, the display name and the
 * type as a 32-bit integer, followed by the payload. The file-name and byte-array constructors
 * read only the header. When the marker differs they stop, leaving DisplayName null and Type at
 * its default. OpenFileAsync reopens the file, skips the header and hands the reader to a loader.
 */
using System.IO;
using System;
using System.Threading.Tasks;
using SolroRen.Util;

namespace SolroRen.Files.Implementations
{
    public class UncheckedLocalFileProvider : ILocalFileProvider
    {
        const uint FILE_STARTER = 0xabcde124;
        readonly string _fileName;

        public UncheckedLocalFileProvider(string displayName, LocalFileType type)
        {
            DisplayName = displayName;
            Type = type;
        }

        public UncheckedLocalFileProvider(string fileName)
        {
            _fileName = fileName;

            using (var stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read))
            {
                var reader = new FastReader();
                reader.InitReader(stream, int.MaxValue);

                if (reader.ReadUInt32() != FILE_STARTER)
                {
                    return;
                }

                DisplayName = reader.ReadString();
                Type = (LocalFileType)reader.ReadInt32();
            }
        }

        /// <summary>
        /// No file name is set here, so OpenFileAsync on such an instance returns without calling
        /// the loader.
        /// </summary>
        public UncheckedLocalFileProvider(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                var reader = new FastReader();
                reader.InitReader(stream, int.MaxValue);

                if (reader.ReadUInt32() != FILE_STARTER)
                {
                    return;
                }

                DisplayName = reader.ReadString();
                Type = (LocalFileType)reader.ReadInt32();
            }
        }

        #region ILocalFileProvider

        public string DisplayName { get; private set; }

        public LocalFileType Type { get; private set; }

        public void Save(string fileName, byte[] data)
        {
            // FileMode.Create replaces any existing file with that name.
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using (var writer = new BinaryWriter(stream))
            {
                Write(writer, data);
            }
        }

        /// <summary>
        /// Field order must match what the constructors and OpenFileAsync read back.
        /// </summary>
        public void Write(BinaryWriter writer, byte[] data)
        {
            writer.Write(FILE_STARTER);
            FastReader.WriteString(writer, DisplayName);
            writer.Write((int)Type);
            writer.Write(data);
        }

        public async Task OpenFileAsync(Func<FastReader, Task> loadData)
        {
            if (_fileName == null)
            {
                return;
            }

            using (var stream = new FileStream(_fileName, FileMode.Open, FileAccess.Read))
            {
                var reader = new FastReader();
                reader.InitReader(stream, int.MaxValue);

                if (reader.ReadUInt32() != FILE_STARTER)
                {
                    return;
                }

                // These header fields are read and discarded only to move the reader to the
                // payload.
                reader.ReadString();
                reader.ReadInt32();

                // The stream stays open until the loader's task finishes, because the using block
                // encloses the await.
                await loadData(reader);
            }
        }

        /// <summary>
        /// Returns the whole file, header included, in the form the byte-array constructor reads.
        /// </summary>
        public byte[] GetBytes()
        {
            return File.ReadAllBytes(_fileName);
        }
        #endregion
    }
}
