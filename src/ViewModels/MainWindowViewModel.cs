/*
 * Backs the main window. Choosing a card set rebuilds the rows, one per colour, and each row takes
 * the standard card already kept in the settings for that colour. Rows get readings either from a
 * MeasureWindow dialog or from an imported JSON file, and export writes those readings back out.
 * Writing the calibration factor passes only the rows that hold both a standard card and a reading
 * to CorrectionServices. Meters are cached by port, so measuring and writing share one Instrument
 * for each port.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalibrateInstrument.Lang;
using CalibrateInstrument.Models;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using MsBox.Avalonia.Models;
using MsBox.Avalonia.ViewModels;
using CalibrateInstrument.Services;
using Newtonsoft.Json;
using SolroVan.LuminanceMeter;
using MessageBox = MsBox.Avalonia.MessageBoxManager;

namespace CalibrateInstrument.ViewModels;

internal partial class MainWindowViewModel : ViewModelBase
{
    /// <summary>
    /// Each meter is opened once, the first time that its port is used.
    /// </summary>
    private readonly Dictionary<string, Instrument> _instruments = [];

    [ObservableProperty]
    private CorrectionType _correctionType = CorrectionType.Normal;

    [ObservableProperty]
    private CardsType _cardsType;

    [ObservableProperty]
    private string _tstPort = string.Empty;

    [ObservableProperty]
    private string _stdPort = string.Empty;

    /// <summary>
    /// The matrix last written into the test meter, as read back from it.
    /// </summary>
    [ObservableProperty]
    private double[,]? _calFactor;

    /// <summary>
    /// Test is not in this list, so check mode cannot be chosen.
    /// </summary>
    public CorrectionType[] CorrectionTypes { get; } = [CorrectionType.Simple, CorrectionType.Normal, CorrectionType.Composite];

    public CardsType[] CardsTypes { get; } = Enum.GetValues<CardsType>();

    public ObservableCollection<RowViewModel> Rows { get; } = [];

    /// <summary>
    /// The grid's selected rows, handed on by DataGridSelectedItemsBehavior.
    /// </summary>
    public IList? SelectedRows { get; set; }

    public MainWindowViewModel()
    {
        // Nine differs from the field's default of WRGB, so setting the property runs
        // OnCardsTypeChanged and the rows are filled at start-up.
        CardsType = CardsType.Nine;
    }

    /// <summary>
    /// Fills the rows with the card set; a row takes the standard card kept for its colour.
    /// </summary>
    partial void OnCardsTypeChanged(CardsType value)
    {
        // A colour with no kept card gets null from FirstOrDefault. If several kept cards match a
        // colour, the first one wins.
        StandardCard[] kept = AppSettings.Default.StandardConfig.StandardCards;
        Color[] colors = ColorCards.GetCards(value);
        // Clearing drops any readings and cards held by the old rows.
        Rows.Clear();
        for (int i = 0; i < colors.Length; i++)
        {
            Color color = colors[i];
            // Index counts from 1, so the third colour gets Index 3.
            Rows.Add(new RowViewModel(color)
            {
                Index = i + 1,
                StandardCard = kept.FirstOrDefault(card => card.Color == color),
            });
        }
    }

    [RelayCommand]
    private void LoadLanguage(string lang)
    {
        Localizer.Instance.LoadLanguage(lang);
    }

    [RelayCommand]
    private Task Measure(Window owner)
    {
        return MeasureRows(owner, Rows.ToArray(), true);
    }

    [RelayCommand]
    private Task MeasureSelectedWithTstColorimeter(Window owner)
    {
        // With no selection an empty array is passed on. Passing false means only the test meter
        // is used.
        return MeasureRows(owner, SelectedRows?.OfType<RowViewModel>().ToArray() ?? [], false);
    }

    /// <summary>
    /// Measures the rows' colours with the test meter and, when asked and its port is set, the
    /// standard meter, whose cards are then kept in the settings.
    /// </summary>
    private async Task MeasureRows(Window owner, RowViewModel[] rows, bool withStandard)
    {
        // The catch block returns, so the window is always assigned once control gets past the
        // try.
        MeasureWindow window;
        Instrument? standard = null;
        try
        {
            // OpenTestMeter has already shown its own warning, so a null result just ends the
            // call.
            Instrument? test = await OpenTestMeter(owner);
            if (test is null)
            {
                return;
            }
            // With StdPort empty, standard stays null and the settings are not saved afterwards.
            if (withStandard && !string.IsNullOrEmpty(StdPort))
            {
                standard = Open(StdPort);
            }
            window = new MeasureWindow(rows.Select(row => row.Color).ToArray(), test, standard);
        }
        catch (Exception exception)
        {
            // Opening a meter or building the window can throw. The message is shown and nothing
            // is measured.
            await Show(owner, Resources.Error, exception.Message, Icon.Error);
            return;
        }

        Exception? failure = null;
        // The handlers are attached before ShowDialog so that they catch the events raised while
        // the dialog is open.
        window.ColorMeasured += (_, e) =>
        {
            // If two rows share a colour, only the first of them gets the reading.
            RowViewModel row = rows.First(row => row.Color == e.Color);
            row.RawResult = e.Sample.RawResult;
            // The kept card is replaced only when the standard meter gave a target.
            if (e.Target is not null)
            {
                row.StandardCard = new StandardCard(e.Color, e.Target);
            }
        };
        // failure stays null unless the window reports an exception.
        window.MeasurementFinished += (_, e) => failure = e.Exception;
        await window.ShowDialog(owner);

        // A cancellation is not shown as an error.
        if (failure is not null and not OperationCanceledException)
        {
            await Show(owner, Resources.Error, failure.Message, Icon.Error);
        }
        if (standard is not null)
        {
            // The whole StandardConfig is rebuilt from the current Rows. Cards kept for colours
            // outside this card set are dropped, and so are rows without a card. This happens even
            // after a failed or cancelled run.
            AppSettings.Default.StandardConfig = new StandardConfig(Rows.Select(row => row.StandardCard).OfType<StandardCard>().ToArray());
            AppSettings.Default.Save();
        }
    }

    [RelayCommand]
    private async Task WriteCalFactor(Window owner)
    {
        // The three arrays built from these rows below stay aligned, so entry i of each describes
        // the same row.
        RowViewModel[] rows = Rows.Where(row => row.StandardCard is not null && row.RawResult is not null).ToArray();
        try
        {
            Instrument? instrument = await OpenTestMeter(owner);
            if (instrument is null)
            {
                return;
            }
            CorrectionServices.Correct(instrument, CorrectionType, rows.Select(row => row.Color).ToArray(),
                rows.Select(row => row.StandardCard!).ToArray(), rows.Select(row => row.RawResult!).ToArray());
            // Composite reads back SensorMatrix, while Simple and Normal read back XyzMatrix.
            CalFactor = CorrectionType == CorrectionType.Composite ? instrument.SensorMatrix : instrument.XyzMatrix;
        }
        catch (Exception exception)
        {
            await Show(owner, Resources.Error, $"{Resources.WriteCalFactorFailed}: {exception.Message}", Icon.Error);
            return;
        }
        // The success message appears only when no exception was caught.
        await Show(owner, Resources.Tip, Resources.WriteCalFactorSuccess, Icon.Success);
    }

    [RelayCommand]
    private async Task ExportData(Window owner)
    {
        IStorageFile? file = await owner.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = Resources.ExportData,
            SuggestedFileName = "TestData.json",
        });
        // A cancelled picker gives null, and a file without a local path is skipped. In either
        // case nothing is written.
        if (file?.TryGetLocalPath() is string path)
        {
            Export(path);
        }
    }

    /// <summary>
    /// Writes the test meter's readings of the rows as a TestData file.
    /// </summary>
    internal void Export(string path)
    {
        // Colours are the keys, so rows without a reading are left out. Two measured rows with the
        // same colour would make ToDictionary throw.
        TestData data = new(Rows.Where(row => row.RawResult is not null).ToDictionary(row => row.Color, row => row.RawResult!));
        // File.WriteAllText overwrites any existing file at that path.
        File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
    }

    [RelayCommand]
    private async Task ImportData(Window owner)
    {
        IReadOnlyList<IStorageFile> files = await owner.StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions
        {
            Title = Resources.ImportData,
        });
        // Only the first chosen file is read, and a cancelled picker gives an empty list.
        if (files.Count > 0 && files[0].TryGetLocalPath() is string path)
        {
            await Import(owner, path);
        }
    }

    /// <summary>
    /// Gives the rows of the colours that a TestData file holds their readings.
    /// </summary>
    internal async Task Import(Window owner, string path)
    {
        Dictionary<Color, RawResult> data;
        try
        {
            // Unreadable text, bad JSON and a null result reaching the ! all throw here and end in
            // the format-error message.
            data = JsonConvert.DeserializeObject<TestData>(File.ReadAllText(path))!.ToDictionary();
        }
        catch (Exception)
        {
            await Show(owner, Resources.Error, Resources.ImportDataFormatError, Icon.Error);
            return;
        }
        // Rows with no matching entry keep their current reading, and entries for colours not in
        // the rows are ignored.
        foreach (RowViewModel row in Rows)
        {
            if (data.TryGetValue(row.Color, out RawResult? rawResult))
            {
                row.RawResult = rawResult;
            }
        }
    }

    /// <summary>
    /// The test meter, or null after telling that its port is not set.
    /// </summary>
    private async Task<Instrument?> OpenTestMeter(Window owner)
    {
        // An empty port counts as not set.
        if (string.IsNullOrEmpty(TstPort))
        {
            await Show(owner, Resources.Tip, Resources.PleaseSelectTstSerial, Icon.Warning);
            return null;
        }
        return Open(TstPort);
    }

    private Instrument Open(string port)
    {
        // If new Instrument throws, nothing is cached, and the callers' catch blocks report the
        // error.
        if (!_instruments.TryGetValue(port, out Instrument? instrument))
        {
            instrument = new Instrument(port);
            _instruments[port] = instrument;
        }
        return instrument;
    }

    private static Task<ButtonResult> Show(Window owner, string title, string text, Icon icon)
    {
        // Only an OK button is shown, and callers just await the result.
        return MessageBox.GetMessageBoxStandard(title, text, ButtonEnum.Ok, icon).ShowWindowDialogAsync(owner);
    }
}

internal enum CollectionState
{
    Stop,
    Pause,
    Running
}

internal enum CalibChannel
{
    /// <summary>
    /// Only Default has a display name. CH0 to CH4 take the values 1 to 5.
    /// </summary>
    [Display(Name = nameof(Resources.Default), ResourceType = typeof(Resources))]

    Default = 0,
    CH0,
    CH1,
    CH2,
    CH3,
    CH4
}
