using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.VisualTree;
using Xunit;

[assembly: Avalonia.Headless.AvaloniaTestApplication(typeof(CalibrateInstrument.Tests.TestApp))]
// The language and the settings are shared by the whole program, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalibrateInstrument.Tests;

/// <summary>
/// Starts the program's own App on Avalonia's headless platform, with the settings file in a
/// folder of the test run.
/// </summary>
public static class TestApp
{
    [ModuleInitializer]
    internal static void KeepSettingsAside()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("CalibrateInstrument").FullName);
    }

    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    /// <summary>
    /// Writes a readings file for a stand-in meter and gives its path, the meter's port.
    /// </summary>
    public static string Readings(params string[] lines)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, lines);
        return path;
    }

    public static string SpectralLine(double level) => "Range350 " + string.Join(" ", Enumerable.Repeat(level, 91));

    /// <summary>
    /// Lets the UI run until the owner has opened a dialog that matches, and gives it.
    /// </summary>
    public static async Task<Window> WaitForDialog(Window owner, Func<Window, bool> match)
    {
        await Until(() => owner.OwnedWindows.Any(match));
        return owner.OwnedWindows.First(match);
    }

    /// <summary>
    /// Waits for the message box that the owner shows, closes it and gives its texts.
    /// </summary>
    public static async Task<string[]> WaitForMessage(Window owner)
    {
        Window box = await WaitForDialog(owner, window => window is not MeasureWindow);
        string[] texts = box.GetVisualDescendants().Select(text => (text as TextBox)?.Text ?? (text as TextBlock)?.Text ?? "").ToArray();
        box.Close();
        return texts;
    }

    /// <summary>
    /// A left click, or a right one, in the middle of the control, as a user gives it.
    /// </summary>
    public static void Click(Control control, MouseButton button = MouseButton.Left)
    {
        TopLevel top = TopLevel.GetTopLevel(control)!;
        Point point = control.TranslatePoint(new Point(control.Bounds.Width / 2, control.Bounds.Height / 2), top)!.Value;
        top.MouseDown(point, button);
        top.MouseUp(point, button);
    }

    /// <summary>
    /// Clicks the measuring window's Play button.
    /// </summary>
    public static void Play(MeasureWindow window)
    {
        Click(window.GetVisualDescendants().OfType<Button>().Single());
    }

    /// <summary>
    /// Lets the UI run until the condition holds, for 20 s at most.
    /// </summary>
    public static async Task Until(Func<bool> condition)
    {
        for (int i = 0; i < 400 && !condition(); i++)
        {
            await Task.Delay(50);
        }
        Assert.True(condition());
    }
}
