// Stand-in for the meters' library: no device is reached. The port names a text file of readings
// that the meter plays back, one line a measurement, in order (format in README).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ColorIndex;

namespace SolroVan.LuminanceMeter;

public class Instrument
{
    private readonly ConcurrentQueue<Record> _readings = new();
    private CancellationTokenSource _cancellation = new();
    private Task<Record?> _measurement = Task.FromResult<Record?>(null);

    public double[,]? XyzMatrix { get; private set; }
    public double[,]? SensorMatrix { get; private set; }

    public Instrument()
    {
    }

    public Instrument(string port)
    {
        foreach (string line in File.ReadLines(port).Where(line => !string.IsNullOrWhiteSpace(line)))
        {
            _readings.Enqueue(Parse(line));
        }
    }

    /// <summary>Takes a short while, then takes the next reading; ends cancelled after Cancel.</summary>
    public Task MeasureAsync()
    {
        _cancellation = new CancellationTokenSource();
        _measurement = TakeNextAsync(_cancellation.Token);
        return _measurement;
    }

    private async Task<Record?> TakeNextAsync(CancellationToken token)
    {
        await Task.Delay(400, token);
        return _readings.TryDequeue(out Record? record) ? record : null;
    }

    /// <summary>False when the measurement took no reading (the file has run out) or timed out.</summary>
    public async Task<bool> WaitReadyAsync(int timeoutMs)
    {
        await Task.WhenAny(_measurement, Task.Delay(timeoutMs));
        return _measurement.IsCanceled || _measurement is { IsCompletedSuccessfully: true, Result: not null };
    }

    /// <summary>Throws TaskCanceledException when the measurement was cancelled.</summary>
    public Record ReadMeasureResult()
    {
        return _measurement.GetAwaiter().GetResult() ?? throw new InvalidOperationException("No reading was taken");
    }

    public async Task<Record> ReadMeasureResultAsync()
    {
        return await _measurement ?? throw new InvalidOperationException("No reading was taken");
    }

    public void Cancel()
    {
        _cancellation.Cancel();
    }

    public void SetXyzMatrix(double[,] matrix)
    {
        XyzMatrix = matrix;
        Trace.TraceInformation($"XYZ matrix written: {Format(matrix)}");
    }

    public void SetSensorMatrix(double[,] matrix)
    {
        SensorMatrix = matrix;
        Trace.TraceInformation($"Sensor matrix written: {Format(matrix)}");
    }

    private static string Format(double[,] matrix)
    {
        return string.Join(" ", matrix.Cast<double>().Select(value => value.ToString("G5", CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// "Range350 s0 … s90" is a spectral reading; "TCS3430 X Y Z c0 … c3", "AS7341 X Y Z c0 … c22"
    /// and "None X Y Z" are a colorimeter's uncorrected reading with its raw channels.
    /// </summary>
    private static Record Parse(string line)
    {
        string[] words = line.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
        double[] numbers = words.Skip(1).Select(word => double.Parse(word, CultureInfo.InvariantCulture)).ToArray();
        if (Enum.TryParse(words[0], out WaveRangeCode range) && range != WaveRangeCode.None)
        {
            CIEXYZ spectral = LumiFormula.Spectrum2CIEXYZ(new Spectrum(350, 5, numbers));
            return new Record
            {
                WaveRangeCode = range,
                SpectralData = numbers,
                Y = spectral.Y, x = spectral.x, y = spectral.y,
                RawResult = new RawResult { X = spectral.X, Y = spectral.Y, Z = spectral.Z },
            };
        }
        CIEXYZ xyz = new(numbers[0], numbers[1], numbers[2]);
        return new Record
        {
            Y = xyz.Y, x = xyz.x, y = xyz.y,
            RawResult = new RawResult
            {
                X = xyz.X, Y = xyz.Y, Z = xyz.Z,
                RawData = numbers.Skip(3).Select(value => (float)value).ToArray(),
                SensorType = Enum.Parse<SensorType>(words[0]),
            },
        };
    }
}
