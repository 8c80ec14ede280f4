using System;
using System.IO;
using CalibrateInstrument.Models;
using Newtonsoft.Json;

namespace CalibrateInstrument;

/// <summary>
/// The program's settings, kept as a small JSON file in the user's configuration folder. A
/// position of -1 and a size of 0 mean that nothing has been saved yet.
/// </summary>
internal class AppSettings
{
    private static readonly string FilePath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CalibrateInstrument", "settings.json");

    public static AppSettings Default { get; } = Load();

    public int MeasWndPosX { get; set; } = -1;
    public int MeasWindPosY { get; set; } = -1;
    public int MeasWndWidth { get; set; }
    public int MeasWndHeight { get; set; }

    /// <summary>
    /// The standard meter's cards of the last run, given back to rows of the same colour.
    /// </summary>
    public StandardConfig StandardConfig { get; set; } = new();

    private static AppSettings Load()
    {
        return File.Exists(FilePath) ? JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(FilePath)) ?? new() : new();
    }

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
    }
}
