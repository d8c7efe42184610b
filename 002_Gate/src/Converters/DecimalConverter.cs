/*
 * WPF value converter between numbers and text that can be written inline in XAML as a markup
 * extension, because ProvideValue returns the instance itself.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Gate.Converters
{
    public class DecimalConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A converter parameter of "true" makes unparsable input convert to null; any other
            // parameter, or none, leaves isNull false, so unparsable input becomes 0.
            bool.TryParse(parameter?.ToString(), out bool isNull);
            bool isParsed = double.TryParse(value?.ToString(), out double output);
            if (!isParsed && isNull)
                return null;
            return output;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unparsable text converts back to 0m, since TryParse leaves output at zero.
            decimal.TryParse(value?.ToString(), out decimal output);
            return output;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
            => this;
    }
}
