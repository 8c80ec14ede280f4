/*
 * Formats a double[,] or a MathNet Matrix<double> as tab-separated rows joined by newlines, and
 * parses such text back into a dense MathNet matrix. The separators used by ConvertBack include
 * those written by Convert, so Convert's output can be parsed again, but only with the rounded
 * values it shows.
 */
using Avalonia.Data.Converters;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalibrateInstrument.Converters
{
    internal class MatrixToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            if(value is double[,] arr2d)
            {
                var rows = new List<string>();
                for (int i = 0; i < arr2d.GetLength(0); i++)
                {
                    var rowStrings = new string[arr2d.GetLength(1)];
                    for (int j = 0; j < arr2d.GetLength(1); j++)
                    {
                        // G5 keeps five significant digits, for example 1.234567 becomes "1.2346",
                        // formatted with the current culture.
                        rowStrings[j] = arr2d[i, j].ToString("G5");
                    }
                    rows.Add(string.Join('\t', rowStrings));
                }
                return string.Join('\n', rows);
            }
            if(value is Matrix<double> matrix)
            {
                var rows = new List<string>();
                for (int i = 0; i < matrix.RowCount; i++)
                {
                    var rowStrings = new string[matrix.ColumnCount];
                    for (int j = 0; j < matrix.ColumnCount; j++)
                    {
                        rowStrings[j] = matrix[i, j].ToString("G5");
                    }
                    rows.Add(string.Join('\t', rowStrings));
                }
                return string.Join('\n', rows);
            }
            // Any other input, null included, displays as an empty string.
            return string.Empty;
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            if(value is string str)
            {
                // Empty lines are dropped, so a trailing newline adds no row. Text with no
                // non-empty line gives null.
                var lines = str.Split(['\n'], StringSplitOptions.RemoveEmptyEntries);
                if(lines.Length > 0)
                {
                    double[][] array = new double[lines.Length][];
                    for (int i = 0; i < lines.Length; i++)
                    {
                        // Columns may be split by tabs or spaces, and runs of these count as one
                        // separator. For example, "1 2", a newline, then "3", tab, "4" yields a
                        // 2×2 matrix. A token that double.Parse cannot read throws.
                        array[i] = lines[i].Split(['\t', ' '], StringSplitOptions.RemoveEmptyEntries)
                            .Select(double.Parse).ToArray();
                    }
                    return Matrix<double>.Build.DenseOfRowArrays(array);
                }
            }
            return null;
        }
    }
}
