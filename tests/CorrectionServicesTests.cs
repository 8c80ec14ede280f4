/*
 * Tests CorrectionServices.Correct by working backwards from cards and a matrix to the raw
 * readings that would produce them. A seeded random source makes the matrices and spectra the same
 * on every run. Simple and Normal fits are checked in the meter's XYZ matrix, and Composite fits
 * in its sensor matrix. Inputs that cannot be fitted must throw without writing either matrix.
 */
using System;
using System.Linq;
using Avalonia.Media;
using CalibrateInstrument.Models;
using CalibrateInstrument.Services;
using ColorIndex;
using MathNet.Numerics.LinearAlgebra;
using SolroVan.LuminanceMeter;
using Xunit;

namespace CalibrateInstrument.Tests;

/// <summary>
/// Each fit gets readings made from known cards through a known matrix, and must give that
/// matrix back to the test meter.
/// </summary>
public class CorrectionServicesTests
{
    /// <summary>
    /// Seed 7 gives the same matrices and spectra on every run, so a failing fit reproduces.
    /// </summary>
    private readonly Random _random = new(7);
    /// <summary>
    /// A meter built with no port has no readings; here it only receives the written matrices.
    /// </summary>
    private readonly Instrument _meter = new();

    private Matrix<double> RandomMatrix(int size)
    {
        // Each diagonal entry lies in [1, 1.2) and each off-diagonal entry in [0, 0.2).
        return Matrix<double>.Build.Dense(size, size, (i, j) => (i == j ? 1 : 0) + 0.2 * _random.NextDouble());
    }

    private Spectrum RandomSpectrum()
    {
        // There are 91 samples at 5 nm steps from 350 nm, ending at 350 + 90·5 = 800 nm, the
        // layout of a spectral reading.
        return new Spectrum(350, 5, Enumerable.Range(0, 91).Select(_ => _random.NextDouble() / 1000).ToArray());
    }

    private static Color[] Cards(int count)
    {
        // Colours differ only in the red byte, so up to 256 cards get distinct colours.
        return Enumerable.Range(0, count).Select(i => Color.FromRgb((byte)i, 0, 0)).ToArray();
    }

    /// <summary>
    /// The raw channels that give the card's target row through the matrix.
    /// </summary>
    private static RawResult Raw(double[] target, Matrix<double> matrix, SensorType sensor)
    {
        // This solves Mᵀ·raw = target, so the row vector raw times M gives the target row, which
        // is the direction the fit must recover. The same values fill X, Y, Z and RawData, so the
        // 3x3 fit reads the first three and the sensor fits read them all.
        double[] raw = matrix.Transpose().Solve(Vector<double>.Build.DenseOfArray(target)).ToArray();
        return new RawResult { X = raw[0], Y = raw[1], Z = raw[2], RawData = raw.Select(v => (float)v).ToArray(), SensorType = sensor };
    }

    /// <summary>
    /// The raw channels are single precision, so the fit is close, not exact.
    /// </summary>
    private static void AssertClose(Matrix<double> expected, double[,]? written)
    {
        Matrix<double> actual = Matrix<double>.Build.DenseOfArray(written!);
        // The infinity norm is the largest absolute row sum of the difference. When it fails, the
        // message shows the matrix that was written.
        Assert.True((expected - actual).InfinityNorm() < 1e-3, actual.ToString());
    }

    [Fact]
    public void Simple_scales_each_channel_of_white_onto_its_card()
    {
        StandardCard white = new(Colors.White, new CIEXYZ(95, 100, 108));
        RawResult raw = new() { X = 50, Y = 80, Z = 54 };

        CorrectionServices.Correct(_meter, CorrectionType.Simple, [Colors.Red, Colors.White],
            [new StandardCard(Colors.Red, new CIEXYZ(1, 1, 1)), white], [new RawResult { X = 1, Y = 1, Z = 1 }, raw]);

        // Each diagonal entry is the white card over the white raw reading: 95/50 = 1.9, 100/80 =
        // 1.25 and 108/54 = 2. The red pair, with raw 1,1,1, must not affect it.
        AssertClose(Matrix<double>.Build.DenseOfDiagonalArray([1.9, 1.25, 2]), _meter.XyzMatrix);
    }

    [Fact]
    public void Normal_fits_the_3x3_matrix_from_raw_XYZ_to_the_cards()
    {
        Matrix<double> matrix = RandomMatrix(3);
        // Five cards is two above the three that Normal refuses, so the fit is overdetermined but
        // still exact on this data.
        StandardCard[] cards = Cards(5).Select(color => new StandardCard(color, RandomSpectrum())).ToArray();
        // Targets are each card's XYZ. Sensor None marks a reading with no raw channels beyond
        // XYZ.
        RawResult[] raws = cards.Select(card => Raw([card.CIEXYZ.X, card.CIEXYZ.Y, card.CIEXYZ.Z], matrix, SensorType.None)).ToArray();

        CorrectionServices.Correct(_meter, CorrectionType.Normal, Cards(5), cards, raws);

        AssertClose(matrix, _meter.XyzMatrix);
    }

    [Fact]
    public void Composite_fits_4x4_for_TCS3430_onto_XYZ_and_the_red_end_of_the_spectrum()
    {
        Matrix<double> matrix = RandomMatrix(4);
        // Nine cards is one above the eight refused for TCS3430.
        StandardCard[] cards = Cards(9).Select(color => new StandardCard(color, RandomSpectrum())).ToArray();
        RawResult[] raws = cards.Select(card => Raw(
            [card.CIEXYZ.X, card.CIEXYZ.Y, card.CIEXYZ.Z, card.Spectrum!.Data[66..91].Sum()], matrix, SensorType.TCS3430)).ToArray();

        CorrectionServices.Correct(_meter, CorrectionType.Composite, Cards(9), cards, raws);

        AssertClose(matrix, _meter.SensorMatrix);
        // The meter was new, so a null XYZ matrix shows that Composite wrote only the sensor
        // matrix.
        Assert.Null(_meter.XyzMatrix);
    }

    [Fact]
    public void Composite_fits_23x23_for_AS7341_onto_the_spectrum_at_its_wavelengths()
    {
        Matrix<double> matrix = RandomMatrix(23);
        // There are 24 cards, one above the 23 refused for AS7341.
        StandardCard[] cards = Cards(24).Select(color => new StandardCard(color, RandomSpectrum())).ToArray();
        RawResult[] raws = cards.Select(card => Raw(
            RawResult.AS7341_ExWaves.Select(wave => card.Spectrum![wave]).ToArray(), matrix, SensorType.AS7341)).ToArray();

        CorrectionServices.Correct(_meter, CorrectionType.Composite, Cards(24), cards, raws);

        AssertClose(matrix, _meter.SensorMatrix);
    }

    [Fact]
    public void Correct_refuses_what_it_cannot_fit()
    {
        StandardCard card = new(Colors.Red, new CIEXYZ(1, 2, 3));
        RawResult raw = new() { X = 1, Y = 2, Z = 3, RawData = [1, 2, 3, 4] };
        Color[] nine = Cards(9);
        StandardCard[] cards = Enumerable.Repeat(card, 9).ToArray();
        RawResult[] raws = Enumerable.Repeat(raw, 9).ToArray();

        // No white for one point.
        Assert.Throws<ArgumentException>(() => CorrectionServices.Correct(_meter, CorrectionType.Simple, nine, cards, raws));
        // Too few cards: three for multi-point, eight for TCS3430, 23 for AS7341.
        Assert.Throws<ArgumentException>(() => CorrectionServices.Correct(_meter, CorrectionType.Normal, nine[..3], cards[..3], raws[..3]));
        // These TCS3430 readings carry four raw channels yet must still be refused, since there
        // are only eight cards.
        Assert.Throws<ArgumentException>(() => CorrectionServices.Correct(_meter, CorrectionType.Composite, nine[..8], cards[..8],
            Enumerable.Repeat(new RawResult { SensorType = SensorType.TCS3430, RawData = [1, 2, 3, 4] }, 8).ToArray()));
        // The AS7341 case uses 23 identical cards and readings with empty raw data.
        Assert.Throws<ArgumentException>(() => CorrectionServices.Correct(_meter, CorrectionType.Composite, Cards(23), Enumerable.Repeat(card, 23).ToArray(),
            Enumerable.Repeat(new RawResult { SensorType = SensorType.AS7341 }, 23).ToArray()));
        // A sensor with no composite fit, and a mode with no fit.
        Assert.Throws<ArgumentException>(() => CorrectionServices.Correct(_meter, CorrectionType.Composite, nine, cards, raws));
        // Test mode has no fit, so it must throw even on nine readings.
        Assert.Throws<ArgumentException>(() => CorrectionServices.Correct(_meter, CorrectionType.Test, nine, cards, raws));
        // Arrays that do not pair up.
        Assert.Throws<ArgumentException>(() => CorrectionServices.Correct(_meter, CorrectionType.Normal, nine, cards[..8], raws));
        // None of the refusals above may write anything to the meter.
        Assert.Null(_meter.XyzMatrix);
        Assert.Null(_meter.SensorMatrix);
    }
}
