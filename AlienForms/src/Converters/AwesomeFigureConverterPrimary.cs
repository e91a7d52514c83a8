/*
 * Converts a non-null GlyphFigure binding value through AwesomeConverter on the Primary glyph
 * plane; null stays null, and conversion back is not supported.
 */
using System;
using System.Globalization;
using SolroRen.Graphics.Glyphs;
using Xamarin.Forms;

namespace AlienForms.Converters
{
    internal class AwesomeFigureConverterPrimary : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // The value is cast directly, so any non-null value that is not a GlyphFigure throws
            // InvalidCastException.
            return AwesomeConverter.Convert((GlyphFigure)value, GlyphPlane.Primary );
        }



        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
