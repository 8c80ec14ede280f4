// Stand-in for the meters' library: a sampled spectrum. See README.
namespace SolroVan.LuminanceMeter;

public class Spectrum(double start, double step, double[] data)
{
    public double Start { get; } = start;
    public double Step { get; } = step;
    public double[] Data { get; } = data;

    /// <summary>The value at a wavelength in nm, linear between samples and 0 outside them.</summary>
    public double this[double wavelength]
    {
        get
        {
            double position = (wavelength - Start) / Step;
            if (position < 0 || position > Data.Length - 1)
            {
                return 0;
            }
            int i = (int)position;
            if (i == Data.Length - 1)
            {
                return Data[i];
            }
            return Data[i] + (Data[i + 1] - Data[i]) * (position - i);
        }
    }
}
