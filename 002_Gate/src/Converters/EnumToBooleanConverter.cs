/*
 * Binds an enum value to a boolean: the converter parameter names the member that means true, and
 * converting back yields that member.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Gate.Converters
{
    public class EnumToBooleanConverter : IValueConverter
    {
        public Type EnumType { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is string enumString)
            {
                // A value that is not a defined member of EnumType yields false before the
                // parameter is parsed.
                if (!Enum.IsDefined(EnumType, value))
                {
                    return false;
                }
                object enumValue = Enum.Parse(EnumType, enumString);
                return enumValue.Equals(value);
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is string enumString)
            {
                // Returns the parameter's member whatever the incoming boolean is.
                return Enum.Parse(EnumType, enumString);
            }

            return null;
        }
    }
}
