using System;
using System.Collections.Generic;

namespace SolroRen.Util
{
	/// <summary>
	/// Functions involved in name processing in databases.
	/// E.g. changing names "Kowalski Jan" to "Kowalski J"
	/// </summary>
	public class DatabaseNamesUtil
	{
		//------------------------------------------------------------------------------
		// Changes names "Kowalski Jan" to "Kowalski J"
		public static string MakeNameShorter(string name)
		{
			// Null gives an empty string, and a name with no space is returned unchanged.
			if (name == null) return "";

			int i =	name.IndexOf(' ');
			if (i == -1) return name;

			// Keeps everything up to and including the first letter after the first space. A name
			// that ends right at that space stays as it is.
			if (name.Length > i + 2)
			{
				name = name.Remove(i + 2);
			}
			return name;
		}

		//------------------------------------------------------------------------------
		// Changes names "Kowalski Jan" to "Kowalski"
		public static string GetSurname(string name)
		{
			// Null gives an empty string. Otherwise the result is the text before the first space,
			// or the whole name if there is no space.
			if (name == null) return "";

			int i = name.IndexOf(" ");
			if (i == -1) return name;
			return name.Substring(0, i);
		}
	}
}
