/*
 * Describes a reference card by its display color, its luminance Y and its chromaticity x and y,
 * optionally with a spectrum, and derives CIE XYZ from those three numbers. The constructors
 * accept XYZ, a spectrum or a meter record, and spectra are converted with LumiFormula.
 * StandardConfig wraps an array of cards for data-contract serialization.
 */
using Avalonia.Media;

using ColorIndex;

using SolroVan.LuminanceMeter;

using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace CalibrateInstrument.Models
{
    [DataContract]
    internal class StandardCard
    {
        [DataMember]
        public Color Color { get; set; }
        [DataMember]
        public double Y { get; set; }
        [DataMember]
        public double x { get; set; }
        [DataMember]
        public double y { get; set; }
        [DataMember]
        public Spectrum? Spectrum { get; set; }
        [IgnoreDataMember]
        public bool IsValid => Y > 0 && x >= 0 && x <= 1 && y >= 0 && y <= 1 && x + y <= 1;

        /// <summary>
        /// Rebuilds XYZ from Yxy using X = xY/y and Z = (1-x-y)Y/y. Example: x 0.3127, y 0.3290 and
        /// Y 100 give a factor of 303.95, so X is about 95.05 and Z about 108.9. The y == 0 guard
        /// avoids dividing by zero and returns black.
        /// </summary>
        public CIEXYZ CIEXYZ
        {
            get
            {
                if (y == 0)
                {
                    return new CIEXYZ(0, 0, 0);
                }
                double factor = Y / y;
                return new CIEXYZ(x * factor, Y, (1 - x - y) * factor);
            }
        }

        public StandardCard()
        {
            Color = Colors.Black;
            Spectrum = null;
        }

        public StandardCard(Color color, CIEXYZ xyz)
        {
            Color = color;
            Y = xyz.Y;
            x = xyz.x;
            y = xyz.y;
        }

        public StandardCard(Color color, Spectrum spectrum)
        {
            Color = color;
            Spectrum = spectrum;
            CIEXYZ xyz = LumiFormula.Spectrum2CIEXYZ(spectrum);
            Y = xyz.Y;
            x = xyz.x;
            y = xyz.y;
        }

        public StandardCard(Color color, Record record)
        {
            Color = color;
            // Range400 keeps indices 10 to 70 (61 values) with start 400 and step 5. Range360
            // keeps indices 2 to 86 (85 values) with start 360. Range350 passes the whole array.
            // Any other code copies the record's own Y, x and y and leaves Spectrum null.
            switch (record.WaveRangeCode)
            {
                case WaveRangeCode.Range400:
                    Spectrum = new(400, 5, record.SpectralData[10..71]);
                    break;
                case WaveRangeCode.Range360:
                    Spectrum = new(360, 5, record.SpectralData[2..87]);
                    break;
                case WaveRangeCode.Range350:
                    Spectrum = new(350, 5, record.SpectralData);
                    break;
                default:
                    Y = record.Y; x = record.x; y = record.y;
                    return;
            }
            CIEXYZ xyz = LumiFormula.Spectrum2CIEXYZ(Spectrum);
            Y = xyz.Y;
            x = xyz.x;
            y = xyz.y;
        }
    }

    [DataContract]
    internal class StandardConfig
    {
        [DataMember]
        public StandardCard[] StandardCards { get; set; } = [];

        public StandardConfig() { }

        public StandardConfig(StandardCard[] standardCards)
        {
            StandardCards = standardCards;
        }
    }
}
