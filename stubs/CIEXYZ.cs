// Stand-in for the meters' library (ColorIndex): a tristimulus value. See README.
namespace ColorIndex;

public class CIEXYZ(double X, double Y, double Z)
{
    public double X { get; } = X;
    public double Y { get; } = Y;
    public double Z { get; } = Z;

    /// <summary>Chromaticity x = X/(X+Y+Z); 0 for a black reading.</summary>
    public double x => X + Y + Z == 0 ? 0 : X / (X + Y + Z);

    /// <summary>Chromaticity y = Y/(X+Y+Z); 0 for a black reading.</summary>
    public double y => X + Y + Z == 0 ? 0 : Y / (X + Y + Z);
}
