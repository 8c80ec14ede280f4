/*
 * Drives the real main window on the headless platform through its controls. It covers choosing
 * card sets, measuring runs played back from example readings files, export and import, the
 * language menu and measuring selected rows. Each test gets a new window and view model, and the
 * shared kept cards are reset first. Runs are played through the measuring window and awaited
 * until it hides. Message boxes are read and closed through TestApp helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.VisualTree;
using Avalonia.Xaml.Interactivity;
using CalibrateInstrument.Behaviors;
using CalibrateInstrument.Lang;
using CalibrateInstrument.Models;
using CalibrateInstrument.ViewModels;
using ColorIndex;
using SolroVan.LuminanceMeter;
using Xunit;
using static CalibrateInstrument.Tests.TestApp;

namespace CalibrateInstrument.Tests;

/// <summary>
/// The main window as the program starts it, driven through its controls.
/// </summary>
public class MainWindowTests
{
    private readonly MainWindow _window;

    private MainWindowViewModel ViewModel => (MainWindowViewModel)_window.DataContext!;

    public MainWindowTests()
    {
        // The kept cards are program-wide settings, so each test starts with none.
        AppSettings.Default.StandardConfig = new StandardConfig();
        _window = new MainWindow { DataContext = new MainWindowViewModel() };
        _window.Show();
    }

    /// <summary>
    /// The example readings files of the meter stand-in.
    /// </summary>
    private static string Example(string name)
    {
        DirectoryInfo? folder = new(AppContext.BaseDirectory);
        // Walks up from the build output folder until it reaches the folder that holds
        // stubs/readings with this file.
        while (!File.Exists(Path.Combine(folder!.FullName, "stubs", "readings", name)))
        {
            folder = folder.Parent;
        }
        return Path.Combine(folder.FullName, "stubs", "readings", name);
    }

    private T Find<T>(Func<T, bool> match) where T : Control
    {
        // Single throws unless exactly one control matches, so an ambiguous lookup fails the test.
        return _window.GetVisualDescendants().OfType<T>().Single(match);
    }

    private void Press(System.Windows.Input.ICommand command)
    {
        // The command is reached through the button bound to it, as a user would reach it, not
        // called directly.
        Click(Find<Button>(button => button.Command == command));
    }

    /// <summary>
    /// Plays the measuring window that a run opened, and waits until it has closed.
    /// </summary>
    private async Task Measure()
    {
        MeasureWindow measure = (MeasureWindow)await WaitForDialog(_window, window => window is MeasureWindow);
        Play(measure);
        // The run's end is the window hiding, the state that a finished run leaves it in.
        await Until(() => !measure.IsVisible);
    }

    [AvaloniaFact]
    public void Choosing_a_card_set_fills_the_rows_with_the_cards_kept_for_their_colours()
    {
        StandardCard red = new(Colors.Red, new CIEXYZ(41, 21, 2));
        AppSettings.Default.StandardConfig = new StandardConfig([red]);

        // Selecting in the combo box drives the view model through its binding.
        Find<ComboBox>(box => box.ItemsSource == ViewModel.CardsTypes).SelectedItem = CardsType.WRGB;

        Assert.Equal(ColorCards.WRGB, ViewModel.Rows.Select(row => row.Color));
        Assert.Equal([1, 2, 3, 4], ViewModel.Rows.Select(row => row.Index));
        // Rows are numbered from 1. The kept red card goes to the row of its colour, the second in
        // WRGB. Rows with no kept card for their colour get null.
        Assert.Equal([null, red, null, null], ViewModel.Rows.Select(row => row.StandardCard));
    }

    [AvaloniaFact]
    public async Task A_run_with_both_meters_fills_every_row_and_the_fit_is_written_into_the_test_meter()
    {
        ViewModel.TstPort = Example("test-nine.txt");
        ViewModel.StdPort = Example("standard-nine.txt");

        Press(ViewModel.MeasureCommand);
        await Measure();

        Assert.All(ViewModel.Rows, row => Assert.True(row.RawResult is not null && row.StandardCard!.Spectrum is not null));
        // The run saves the standard cards in row colour order.
        Assert.Equal(ViewModel.Rows.Select(row => row.Color), AppSettings.Default.StandardConfig.StandardCards.Select(card => card.Color));
        // Row 3, the fourth colour, must measure as clearly red: R above 200, and G and B below
        // 60.
        Color red = ViewModel.Rows[3].StandardColor;
        Assert.True(red.R > 200 && red.G < 60 && red.B < 60, red.ToString());

        // The only read-only text box shows the written coefficients, one line per matrix row.
        TextBox coefficients = Find<TextBox>(box => box.IsReadOnly);
        Press(ViewModel.WriteCalFactorCommand);
        Assert.Contains(Resources.WriteCalFactorSuccess, await WaitForMessage(_window));
        Assert.Equal(3, coefficients.Text!.Split('\n').Length);

        ViewModel.CorrectionType = CorrectionType.Composite;
        Press(ViewModel.WriteCalFactorCommand);
        Assert.Contains(Resources.WriteCalFactorSuccess, await WaitForMessage(_window));
        // Composite writes four rows, the size of the TCS3430 fit.
        Assert.Equal(4, coefficients.Text!.Split('\n').Length);

        ViewModel.CorrectionType = CorrectionType.Simple;
        // With the first row's standard card removed, the Simple write must show the failure
        // message.
        ViewModel.Rows[0].StandardCard = null;
        Press(ViewModel.WriteCalFactorCommand);
        Assert.Contains(await WaitForMessage(_window), text => text.StartsWith(Resources.WriteCalFactorFailed));
    }

    [AvaloniaFact]
    public async Task Exported_readings_come_back_on_import_and_a_malformed_file_is_refused()
    {
        // Only rows 1 and 3 get readings, so the round trip must also keep the empty rows empty.
        ViewModel.Rows[1].RawResult = new RawResult { X = 1, Y = 2, Z = 3, RawData = [4, 5, 6, 7], SensorType = SensorType.TCS3430 };
        ViewModel.Rows[3].RawResult = new RawResult { X = 8, Y = 9, Z = 10 };
        string path = Path.GetTempFileName();
        ViewModel.Export(path);
        // The rows are switched to another set and back before importing, so the values checked
        // below come from the file.
        ViewModel.CardsType = CardsType.WRGB;
        ViewModel.CardsType = CardsType.Nine;

        await ViewModel.Import(_window, path);

        // Readings return to their rows: row 1 with X = 1 and row 3 with X = 8, with nulls
        // elsewhere.
        Assert.Equal([null, 1.0, null, 8.0, null, null, null, null, null], ViewModel.Rows.Select(row => row.RawResult?.X));
        Assert.Equal([4f, 5, 6, 7], ViewModel.Rows[1].RawResult!.RawData);
        Assert.Equal(SensorType.TCS3430, ViewModel.Rows[1].RawResult!.SensorType);

        // The first file has one colour and no readings, and the second is not JSON. Both must
        // bring up the format error.
        foreach (string malformed in new[] { "{\"Colors\":[\"#ffffffff\"],\"RawResults\":[]}", "not a TestData file" })
        {
            File.WriteAllText(path, malformed);
            Task import = ViewModel.Import(_window, path);
            Assert.Contains(Resources.ImportDataFormatError, await WaitForMessage(_window));
            // The import is awaited only after its message box has been read and closed.
            await import;
        }
    }

    [AvaloniaFact]
    public void The_language_menu_switches_the_labels_and_keeps_one_language_checked()
    {
        MenuItem language = Find<MenuItem>(item => item.Name == "LanguageMenu");
        MenuItem[] items = language.Items.OfType<MenuItem>().ToArray();

        // The menu is opened first so that its items are on screen to be clicked at their centres.
        Click(language);
        Click(items[1]);
        Assert.Equal("语言", language.Header);
        // Exactly one item stays checked after each switch.
        Assert.Equal([false, true], items.Select(item => item.IsChecked));

        Click(language);
        Click(items[0]);
        Assert.Equal("Language", language.Header);
        Assert.Equal([true, false], items.Select(item => item.IsChecked));

        // The behavior alone, on radio items with no command to handle the click first.
        MenuItem english = new() { ToggleType = MenuItemToggleType.Radio, GroupName = "Language", IsChecked = true };
        MenuItem chinese = new() { ToggleType = MenuItemToggleType.Radio, GroupName = "Language" };
        MenuItem menu = new() { Items = { english, chinese } };
        Interaction.GetBehaviors(menu).Add(new MenuItemMutuallyExclusiveBehavior());
        // The click event is raised straight on the item, so the behavior alone must leave only
        // Chinese checked.
        chinese.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        Assert.Equal([false, true], new[] { english.IsChecked, chinese.IsChecked });
    }

    [AvaloniaFact]
    public async Task Measuring_the_selected_rows_reads_only_those_with_the_test_meter()
    {
        // Two readings are enough, since only the two selected rows are measured.
        ViewModel.TstPort = Readings("None 1 1 1", "None 2 2 2");
        ViewModel.StdPort = Example("standard-nine.txt");
        DataGrid grid = Find<DataGrid>(_ => true);
        grid.SelectedItems.Add(ViewModel.Rows[2]);
        grid.SelectedItems.Add(ViewModel.Rows[5]);
        // The test waits for the grid selection to reach SelectedRows through its binding.
        await Until(() => ViewModel.SelectedRows?.Count == 2);

        // Right-clicking a selected row opens the grid's context menu. Its single item measures
        // the selection.
        Click(grid.GetVisualDescendants().OfType<DataGridRow>().Single(row => row.DataContext == ViewModel.Rows[5]), MouseButton.Right);
        Click(grid.ContextMenu!.Items.OfType<MenuItem>().Single());
        await Measure();

        // Rows 2 and 5 take the two readings in order.
        Assert.Equal([null, null, 1.0, null, null, 2.0, null, null, null], ViewModel.Rows.Select(row => row.RawResult?.X));
        // Though a standard port is set, no row gets a standard card.
        Assert.All(ViewModel.Rows, row => Assert.Null(row.StandardCard));
    }

    [AvaloniaFact]
    public async Task A_run_without_the_test_meter_port_is_refused()
    {
        // With no test port set, the prompt must show and no measuring window may open.
        Press(ViewModel.MeasureCommand);

        Assert.Contains(Resources.PleaseSelectTstSerial, await WaitForMessage(_window));
        Assert.DoesNotContain(_window.OwnedWindows, window => window is MeasureWindow);
    }
}
