/*
 * Converts in both directions between CorrectionType values and their localized labels from the
 * language resources, for use in bindings.
 */
using Avalonia.Data.Converters;
using CalibrateInstrument.Models;
using CalibrateInstrument.ViewModels;
using System.Diagnostics.CodeAnalysis;
using System;
using CalibrateInstrument.Lang;

namespace CalibrateInstrument.Converters
{
    internal class CorrectionTypeConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a CorrectionType, or an enum member other than the three
            // handled, yields null.
            if (value is CorrectionType mode)
            {
                return mode switch
                {
                    CorrectionType.Simple => Lang.Resources.OnePointCal,
                    CorrectionType.Normal => Lang.Resources.MultiPointCal,
                    CorrectionType.Composite => Lang.Resources.CompositeCal,
                    _ => null
                };
            }
            return null;
        }

        /// <summary>
        /// Compares the text with the resource strings as resolved at call time, so only labels
        /// from the same culture map back; for example, the MultiPointCal text returns Normal.
        /// </summary>
        public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            if(value is string str)
            {
                // The checks run in the order Simple, Normal, Composite, so if two resource texts
                // were equal the earlier member would win. Non-strings and unmatched text give
                // null.
                if(str == Lang.Resources.OnePointCal)
                {
                    return CorrectionType.Simple;
                }
                if (str == Lang.Resources.MultiPointCal)
                {
                    return CorrectionType.Normal;
                }
                if (str == Lang.Resources.CompositeCal)
                {
                    return CorrectionType.Composite;
                }
            }
            return null;
        }
    }
}
