/*
 * Strips accents by splitting characters into base letter plus combining marks (FormD), dropping
 * the nonspacing marks and recomposing (FormC); "é" becomes "e".
 */
using System.Text;
using System.Globalization;

namespace SolroRen.Util
{
	static class DiacriticsNormalizer
	{
		public static string RemoveDiacritics(this string text) 
        {

        // Normalization is needed

            var normalizedString = text.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();

            foreach (char c in normalizedString)
            {
                var unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(c);
                if (unicodeCategory != UnicodeCategory.NonSpacingMark)
                {
                    stringBuilder.Append(c);
                }
            }

            // Letters with no canonical decomposition, such as "ł", pass through unchanged.
            return stringBuilder.ToString().Normalize(NormalizationForm.FormC);
        }
		
	}
}
