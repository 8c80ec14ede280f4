/*
 * Computes calibration matrices that map an instrument's raw readings onto reference card values
 * and passes them to the instrument. Correct validates the inputs, chooses a method by
 * CorrectionType, and hands the result to SetXyzMatrix or, for composite correction, to
 * SetSensorMatrix. The multi-card methods solve a least-squares fit with MathNet's pseudo-inverse,
 * one row per card. Raw readings form the left matrix and target values the right, so a raw row
 * multiplied by the returned matrix approximates its target row.
 */
using CalibrateInstrument.Models;

using ColorIndex;

using SolroVan.LuminanceMeter;

using MathNet.Numerics.LinearAlgebra;

using System;
using System.Diagnostics;
using System.Linq;

namespace CalibrateInstrument.Services
{
    internal class CorrectionServices
    {
        /// <summary>
        /// Builds a diagonal matrix whose entries scale each raw channel to the white card's XYZ.
        /// Example: a target X of 95 against a raw X of 90 gives 1.0556. A raw channel of zero
        /// gives an infinite or NaN factor, because double division does not throw.
        /// </summary>
        public static Matrix<double> SinglePointCorrect(StandardCard targetWhite, RawResult rawWhite)
        {
            var matrix = MathNet.Numerics.LinearAlgebra.Double.DenseMatrix.CreateIdentity(3);
            matrix[0, 0] = targetWhite.CIEXYZ.X / rawWhite.X;
            matrix[1, 1] = targetWhite.CIEXYZ.Y / rawWhite.Y;
            matrix[2, 2] = targetWhite.CIEXYZ.Z / rawWhite.Z;

            return matrix;
        }

        public static Matrix<double> MultiPointCorrect((StandardCard, RawResult)[] tuples)
        {
            // Four or more cards give at least twelve equations for the nine entries of the 3x3
            // matrix.
            if (tuples.Length < 4)
            {
                throw new ArgumentException();
            }
            var matrixA = MathNet.Numerics.LinearAlgebra.Double.DenseMatrix.Create(tuples.Length, 3, 0);
            var matrixB = MathNet.Numerics.LinearAlgebra.Double.DenseMatrix.Create(tuples.Length, 3, 0);
            for (int i = 0;i < tuples.Length;i++)
            {
                var (card, result) = tuples[i];
                matrixA[i, 0] = result.X;
                matrixA[i, 1] = result.Y;
                matrixA[i, 2] = result.Z;

                CIEXYZ xyz = card.CIEXYZ;
                matrixB[i, 0] = xyz.X;
                matrixB[i, 1] = xyz.Y;
                matrixB[i, 2] = xyz.Z;
            }

            // For n cards, A is n x 3 and its pseudo-inverse is 3 x n. Multiplying that by the n x
            // 3 target matrix gives the 3x3 least-squares solution.
            var pseudoInverse = matrixA.PseudoInverse();
            Trace.TraceInformation($"PseudoInverse: {pseudoInverse}");
            var CorrectM = pseudoInverse * matrixB;
            Trace.TraceInformation($"X: {CorrectM}");

            return CorrectM;
        }

        /// <summary>
        /// Fits a 4x4 matrix from the first four raw channels to four targets: X, Y, Z and the sum
        /// of spectrum samples at indices 66 through 90. Every card must carry a Spectrum and at
        /// least four raw values.
        /// </summary>
        public static Matrix<double> CalibrateTCS3430((StandardCard, RawResult)[] tuples)
        {
            if (tuples.Length < 4)
            {
                throw new ArgumentException();
            }
            int cols = 4;
            var raw = new double[tuples.Length, cols];
            var card = new double[tuples.Length, cols];
            for (int i = 0; i < tuples.Length; i++)
            {
                var (targetCard, result) = tuples[i];
                float[] rawData = result.RawData;
                raw[i, 0] = rawData[0];
                raw[i, 1] = rawData[1];
                raw[i, 2] = rawData[2];
                raw[i, 3] = rawData[3];

                CIEXYZ xyz = targetCard.CIEXYZ;

                card[i, 0] = xyz.X;
                card[i, 1] = xyz.Y;
                card[i, 2] = xyz.Z;
                card[i, 3] = Enumerable.Range(66, 25).Select(j => targetCard.Spectrum.Data[j]).Sum();
            }
            var rawMatrix = MathNet.Numerics.LinearAlgebra.Double.DenseMatrix.OfArray(raw);
            var cardMatrix = MathNet.Numerics.LinearAlgebra.Double.DenseMatrix.OfArray(card);

            var pseudoInverse = rawMatrix.PseudoInverse();
            Trace.TraceInformation($"PseudoInverse: {pseudoInverse}");
            var CorrectM = pseudoInverse * cardMatrix;
            Trace.TraceInformation($"X: {CorrectM}");

            return CorrectM;
        }

        /// <summary>
        /// Fits a 23x23 matrix from 23 raw channels to each card's spectrum, sampled at the
        /// positions listed in RawResult.AS7341_ExWaves. This needs at least as many cards as
        /// channels, and a Spectrum on every card.
        /// </summary>
        public static Matrix<double> CalibrateAS7341((StandardCard, RawResult)[] tuples)
        {
            if (tuples.Length < 23)
            {
                throw new ArgumentException();
            }
            int cols = 23;
            var raw = new double[tuples.Length, cols];
            var card = new double[tuples.Length, cols];
            for (int i = 0; i < tuples.Length; i++)
            {
                var (standard, result) = tuples[i];
                float[] rawData = result.RawData;
                Spectrum targetSpectrum = standard.Spectrum;
                for (int j = 0; j < cols; j++)
                {
                    raw[i, j] = rawData[j];
                    card[i, j] = targetSpectrum[RawResult.AS7341_ExWaves[j]];
                }
            }
            var rawMatrix = MathNet.Numerics.LinearAlgebra.Double.DenseMatrix.OfArray(raw);
            var cardMatrix = MathNet.Numerics.LinearAlgebra.Double.DenseMatrix.OfArray(card);

            var pseudoInverse = rawMatrix.PseudoInverse();
            Trace.TraceInformation($"PseudoInverse: {pseudoInverse}");
            var CorrectM = pseudoInverse * cardMatrix;
            Trace.TraceInformation($"X: {CorrectM}");

            return CorrectM;
        }


        /// <summary>
        /// Entry point. The colors, targets and raws arrays are parallel, one entry per card, and
        /// must have equal lengths.
        /// </summary>
        public static void Correct(Instrument instrument, CorrectionType correctionType, Avalonia.Media.Color[] colors, StandardCard[] targets, RawResult[] raws)
        {
            if (colors.Length != targets.Length || colors.Length != raws.Length)
            {
                throw new ArgumentException();
            }
            // Correct
            if (correctionType == CorrectionType.Simple)
            {
                // Simple correction needs a white card. Array.IndexOf uses the first white if
                // several are present, and a set without white is rejected.
                if (colors.Contains(Avalonia.Media.Colors.White))
                {
                    var index = Array.IndexOf(colors, Avalonia.Media.Colors.White);
                    var matrix = SinglePointCorrect(targets[index], raws[index]);
                    instrument.SetXyzMatrix(matrix.ToArray());
                }
                else
                {
                    throw new ArgumentException();
                }
            }
            else if (correctionType == CorrectionType.Normal)
            {
                if (colors.Length < 4)
                {
                    throw new ArgumentException("The length of colors must be greater than 3");
                }
                (StandardCard, RawResult)[] tuples = targets.Zip(raws).ToArray();
                var Xyz_M = MultiPointCorrect(tuples);
                instrument.SetXyzMatrix(Xyz_M.ToArray());
            }
            else if (correctionType == CorrectionType.Composite)
            {
                (StandardCard, RawResult)[] tuples = targets.Zip(raws).ToArray();
                // The sensor type is read from the first raw result only and applies to the whole
                // set. An empty set makes First throw InvalidOperationException.
                var rawResult = tuples.First().Item2;
                if (rawResult.SensorType == SensorType.AS7341)
                {
                    // AS7341 needs at least 24 cards at this point; TCS3430 needs at least 9.
                    if (colors.Length < 24)
                    {
                        throw new ArgumentException("The length of colors must be greater than 23");
                    }
                    ComposeCorrectAS7341(instrument, tuples);
                }
                else if (rawResult.SensorType == SensorType.TCS3430)
                {
                    if (colors.Length < 9)
                    {
                        throw new ArgumentException("The length of colors must be greater than 8");
                    }
                    ComposeCorrectTCS3430(instrument, tuples);
                }
                else
                {
                    throw new ArgumentException("The sensor type of raws is not supported");
                }
            }
            else
            {
                throw new ArgumentException($"Unknow {nameof(correctionType)} value `{correctionType}`");
            }
        }

        /// <summary>
        /// Repeats the minimum-count check, fits the 4x4 matrix and stores it with SetSensorMatrix.
        /// </summary>
        private static void ComposeCorrectTCS3430(Instrument instrument, (StandardCard, RawResult)[] tuples)
        {
            if (tuples.Length < 4)
            {
                throw new ArgumentException();
            }
            var M = CalibrateTCS3430(tuples);
            instrument.SetSensorMatrix(M.ToArray());
        }

        /// <summary>
        /// Repeats the minimum-count check, fits the 23-channel matrix and stores it with
        /// SetSensorMatrix.
        /// </summary>
        private static void ComposeCorrectAS7341(Instrument instrument, (StandardCard, RawResult)[] tuples)
        {
            if (tuples.Length < 23)
            {
                throw new ArgumentException();
            }
            var M = CalibrateAS7341(tuples);
            instrument.SetSensorMatrix(M.ToArray());
        }
    }
}
