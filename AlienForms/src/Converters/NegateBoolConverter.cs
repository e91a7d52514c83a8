/*
 * Inverts a bound boolean in both directions, so ConvertBack exactly undoes Convert.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace AlienForms.Converters
{
    /// <summary>
    /// Turns true into false and back, both ways.
    /// </summary>
    internal class NegateBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool, because null or any other type makes the cast throw;
            // targetType, parameter and culture are ignored.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
