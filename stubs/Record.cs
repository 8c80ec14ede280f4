// Stand-in for the meters' library: what a meter reports. See README.
using System.Linq;

namespace SolroVan.LuminanceMeter;

public enum WaveRangeCode
{
    None,
    Range400,
    Range360,
    Range350,
}

public enum SensorType
{
    None,
    AS7341,
    TCS3430,
}

/// <summary>The uncorrected reading of a colorimeter, with its sensor's raw channels.</summary>
public class RawResult
{
    /// <summary>The wavelengths, in nm, that the 23 extended AS7341 channels stand for.</summary>
    public static readonly double[] AS7341_ExWaves = Enumerable.Range(0, 23).Select(i => 410.0 + 13 * i).ToArray();

    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public float[] RawData { get; set; } = [];
    public SensorType SensorType { get; set; }
}

public class Record
{
    public WaveRangeCode WaveRangeCode { get; set; }

    /// <summary>91 samples at 5 nm from 350 nm when the meter measured a spectrum, else empty.</summary>
    public double[] SpectralData { get; set; } = [];

    public double Y { get; set; }
    public double x { get; set; }
    public double y { get; set; }
    public RawResult RawResult { get; set; } = new();
}
