using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.VisualTree;
using CalibrateInstrument.ViewModels;
using SolroVan.LuminanceMeter;
using Xunit;
using static CalibrateInstrument.Tests.TestApp;

namespace CalibrateInstrument.Tests;

public class MeasureWindowTests
{
    private readonly List<ColorMeasuredEventArgs> _measured = [];
    /// <summary>
    /// RunContinuationsAsynchronously keeps the awaiting test code from running inline inside the
    /// window's event handler.
    /// </summary>
    private readonly TaskCompletionSource<Exception?> _finished = new(TaskCreationOptions.RunContinuationsAsynchronously);

    private MeasureWindow Open(Color[] colors, Instrument test, Instrument? standard = null)
    {
        // Test-only runs pass a null standard meter.
        MeasureWindow window = new(colors, test, standard!);
        window.ColorMeasured += (_, e) => _measured.Add(e);
        window.MeasurementFinished += (_, e) => _finished.TrySetResult(e.Exception);
        window.Show();
        return window;
    }

    [AvaloniaFact]
    public async Task A_run_reads_both_meters_on_every_colour_and_finishes()
    {
        Instrument test = new(Readings("None 1 2 3", "TCS3430 4 5 6 7 8 9 10"));
        // The standard meter plays back two flat spectra, the second twice the first.
        Instrument standard = new(Readings(SpectralLine(0.001), SpectralLine(0.002)));
        MeasureWindow window = Open([Colors.White, Colors.Red], test, standard);

        Play(window);

        Assert.Null(await _finished.Task.WaitAsync(TimeSpan.FromSeconds(20)));
        Assert.Equal([Colors.White, Colors.Red], _measured.Select(e => e.Color));
        Assert.Equal([1.0, 4.0], _measured.Select(e => e.Sample.RawResult.X));
        Assert.Equal([7f, 8, 9, 10], _measured[1].Sample.RawResult.RawData);
        // A flat spectrum at twice the level gives twice the luminance, checked to 9 places.
        Assert.Equal(2 * _measured[0].Target!.Y, _measured[1].Target!.Y, 9);
        Assert.False(window.IsVisible);
    }

    [AvaloniaFact]
    public async Task Escape_pauses_a_reading_and_play_measures_that_colour_again()
    {
        // Escape cancels the stub's 400 ms delay before it dequeues, so White still gets reading 1
        // after Play.
        MeasureWindow window = Open([Colors.White, Colors.Red], new Instrument(Readings("None 1 1 1", "None 2 2 2")));

        Play(window);
        // 500 ms show the patch, then the meter takes 400 ms: Escape falls inside the reading.
        await Task.Delay(650);
        window.KeyPressQwerty(PhysicalKey.Escape, RawInputModifiers.None);
        await Task.Delay(500);

        Assert.True(window.IsVisible);
        Assert.False(_finished.Task.IsCompleted);
        Play(window);

        Assert.Null(await _finished.Task.WaitAsync(TimeSpan.FromSeconds(20)));
        Assert.Equal([(Colors.White, 1.0), (Colors.Red, 2.0)], _measured.Select(e => (e.Color, e.Sample.RawResult.X)));
    }

    [AvaloniaFact]
    public async Task A_meter_that_fails_ends_the_run_with_its_exception()
    {
        // There is one reading for two colours, so the second measurement finds the file run out
        // and the run ends.
        MeasureWindow window = Open([Colors.White, Colors.Red], new Instrument(Readings("None 1 2 3")));

        Play(window);

        Exception? exception = await _finished.Task.WaitAsync(TimeSpan.FromSeconds(20));
        Assert.Equal(Lang.Resources.TstColorimeterFailedMeasure, exception?.Message);
        // The first colour is still reported before the failure.
        Assert.Single(_measured);
        Assert.False(window.IsVisible);
    }

    [AvaloniaFact]
    public void Escape_while_stopped_cancels_and_closes()
    {
        MeasureWindow window = Open([Colors.White], new Instrument(Readings("None 1 2 3")));

        window.KeyPressQwerty(PhysicalKey.Escape, RawInputModifiers.None);

        // Escape before Play ends the run at once. The finished event has already been raised when
        // the key press returns, so Result does not block.
        Assert.IsType<OperationCanceledException>(_finished.Task.Result);
        Assert.False(window.IsVisible);
    }

    [AvaloniaFact]
    public void Closing_saves_the_geometry_that_the_next_window_takes()
    {
        MeasureWindow window = new([Colors.White], new Instrument()) { Width = 640, Height = 480 };
        window.Show();
        window.Position = new Avalonia.PixelPoint(30, 40);
        window.Close();

        // The new window is only constructed, not shown, yet it already takes the saved geometry.
        MeasureWindow next = new([Colors.White], new Instrument());

        Assert.Equal((30, 40, 640, 480), (AppSettings.Default.MeasWndPosX, AppSettings.Default.MeasWindPosY,
            AppSettings.Default.MeasWndWidth, AppSettings.Default.MeasWndHeight));
        Assert.Equal((new Avalonia.PixelPoint(30, 40), 640.0, 480.0), (next.Position, next.Width, next.Height));
    }
}
