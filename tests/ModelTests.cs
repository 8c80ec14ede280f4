/*
 * Checks how a standard card takes its spectrum and colour from a meter record for each wave
 * range. Also checks that three converters translate between enums, matrices and text in the
 * loaded language, both ways.
 */
using System.Globalization;
using System.Linq;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using CalibrateInstrument.Converters;
using CalibrateInstrument.Models;
using CalibrateInstrument.Services;
using MathNet.Numerics.LinearAlgebra;
using SolroVan.LuminanceMeter;
using Xunit;
using Record = SolroVan.LuminanceMeter.Record;

namespace CalibrateInstrument.Tests;

public class ModelTests
{
    [Fact]
    public void A_standard_card_takes_the_range_of_the_spectrum_that_the_meter_measured()
    {
        // Sample i holds i/10000, so each value shows which index a range kept.
        double[] samples = Enumerable.Range(0, 91).Select(i => i / 10000.0).ToArray();
        Record record = new() { SpectralData = samples, Y = 1, x = 0.2, y = 0.3 };

        record.WaveRangeCode = WaveRangeCode.Range400;
        StandardCard range400 = new(Colors.White, record);
        record.WaveRangeCode = WaveRangeCode.Range360;
        StandardCard range360 = new(Colors.White, record);
        record.WaveRangeCode = WaveRangeCode.Range350;
        StandardCard range350 = new(Colors.White, record);
        record.WaveRangeCode = WaveRangeCode.None;
        StandardCard stored = new(Colors.White, record);

        // Range400 starts at index (400 − 350)/5 = 10 and keeps 61 samples, up to 700 nm.
        Assert.Equal((400.0, 61, samples[10]), (range400.Spectrum!.Start, range400.Spectrum.Data.Length, range400.Spectrum[400]));
        // Range360 starts at index 2 and keeps 85 samples. 780 nm is index 86 of the full series.
        Assert.Equal((360.0, 85, samples[86]), (range360.Spectrum!.Start, range360.Spectrum.Data.Length, range360.Spectrum[780]));
        Assert.Equal(samples, range350.Spectrum!.Data);
        // Range350 keeps the whole series and takes Y from it, not the record's Y of 1.
        Assert.Equal(LumiFormula.Spectrum2CIEXYZ(range350.Spectrum).Y, range350.Y);
        Assert.Equal(range350.CIEXYZ.X / range350.CIEXYZ.Y, range350.x / range350.y, 9);
        // With no range, the record's own Y, x and y are kept and the card has no spectrum.
        Assert.Equal((1.0, 0.2, 0.3, null), (stored.Y, stored.x, stored.y, stored.Spectrum));
    }

    [AvaloniaFact]
    public void The_converters_go_both_ways_in_the_language_in_force()
    {
        // The labels below are the English ones.
        Localizer.Instance.LoadLanguage("en");
        CorrectionTypeConverter modes = new();
        EnumToStringConverter names = new();
        MatrixToStringConverter matrices = new();
        CultureInfo culture = CultureInfo.InvariantCulture;

        Assert.Equal("One-point calibration", modes.Convert(CorrectionType.Simple, typeof(string), null, culture));
        Assert.Equal(CorrectionType.Composite, modes.ConvertBack("Composite calibration", typeof(CorrectionType), null, culture));
        // Test mode has no label, so it converts to null.
        Assert.Null(modes.Convert(CorrectionType.Test, typeof(string), null, culture));

        Assert.Equal("Nine colors", names.Convert(CardsType.Nine, typeof(string), null, culture));
        Assert.Equal("WRGB", names.Convert(CardsType.WRGB, typeof(string), null, culture));
        Assert.Equal(CardsType.ThirtyTwo, names.ConvertBack("Thirty-two colors", typeof(CardsType), null, culture));
        Assert.Equal(CardsType.WCMY, names.ConvertBack("WCMY", typeof(CardsType), null, culture));

        string text = (string)matrices.Convert(new[,] { { 1.234567, 2 }, { 3, 4 } }, typeof(string), null, culture)!;
        // Values are rounded, tabs separate columns and newlines separate rows. 1.234567 shows as
        // 1.2346 and reads back as 1.2346, not the original.
        Assert.Equal("1.2346\t2\n3\t4", text);
        Assert.Equal(Matrix<double>.Build.DenseOfArray(new[,] { { 1.2346, 2 }, { 3, 4 } }),
            matrices.ConvertBack(text, typeof(Matrix<double>), null, culture));
        // A null matrix shows as an empty string.
        Assert.Equal(string.Empty, matrices.Convert(null, typeof(string), null, culture));
    }
}
