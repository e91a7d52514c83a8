/*
 * A typed local file, read through a caller loader that is given a FastReader, or fetched whole as
 * bytes.
 */
using SolroRen.Util;
using System;
using System.Threading.Tasks;

namespace SolroRen.Files
{
    /// <summary>
    /// Values start at 1, so a default value of zero names no member.
    /// </summary>
    public enum LocalFileType
    {
        PlayerBase = 1,
        PositionList = 2,
    }

    public interface ILocalFileProvider
    {
        string DisplayName { get; }
        LocalFileType Type { get; }
        Task OpenFileAsync(Func<FastReader, Task> loadData);
        byte[] GetBytes();
    }
}
