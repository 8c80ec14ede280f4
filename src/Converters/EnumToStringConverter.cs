/*
 * Shows any enum value as its localized display name and turns a displayed string back into a
 * member of the binding's target enum type.
 */
using Avalonia.Data.Converters;
using CalibrateInstrument.Lang;
using CalibrateInstrument.Models;
using System;
using System.ComponentModel.Design;

namespace CalibrateInstrument.Converters
{
    internal class EnumToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            if(value is Enum e)
            {
                return e.GetLocalizedDisplayName();
            }
            return null;
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            if(value is string str)
            {
                // Walks the members in Enum.GetValues order and returns the first one whose
                // declared name or localized display name equals the text, so either form is
                // accepted. No match, or a value that is not a string, gives null.
                foreach (Enum item in Enum.GetValues(targetType))
                {
                    if (Enum.GetName(targetType, item) == str)
                    {
                        return item;
                    }
                    if (item.GetLocalizedDisplayName() == str)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
    }
}
