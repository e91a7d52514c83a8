/*
 * Byte array helpers: a copying extension method that passes null through, and concatenation of
 * two arrays into a new one.
 */
using System;

namespace SolroRen.Util
{
	public static class ByteUtils
	{
		//------------------------------------------------------------------------------
		public static byte[] CloneByteArray(this byte[] source)
		{
			if (source == null) return null;
			byte[] result = new byte[source.Length];
			Array.Copy(source, result, source.Length);
			return result;
		}

		//------------------------------------------------------------------------------
		public static byte[] JoinArrays(byte[] array1, byte[] array2)
		{
			// The result holds array1 followed by array2; lengths 3 and 2 give 5 bytes with the
			// second array starting at index 3. A null argument throws on .Length.
			byte[] result = new byte[array1.Length + array2.Length];
			Array.Copy(array1, 0, result, 0, array1.Length);
			Array.Copy(array2, 0, result, array1.Length, array2.Length);
			return result;
		}
	}
}
