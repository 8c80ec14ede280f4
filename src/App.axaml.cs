/*
 * Loads the application's XAML and picks the interface language. On a desktop lifetime it then
 * opens the main window with a fresh view model. The language is loaded before that window is
 * built.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using CalibrateInstrument.Services;
using CalibrateInstrument.ViewModels;
using System.Globalization;
using System.Linq;

namespace CalibrateInstrument;

public partial class App : Application
{
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        // The system's language when it is offered, else English.
        string system = CultureInfo.CurrentUICulture.Name;
        // The match is on the full culture name, so a regional name such as en-GB falls back to
        // "en" unless the list holds en-GB itself.
        Localizer.Instance.LoadLanguage(Localizer.Instance.Languages.Any(lang => lang.Name == system) ? system : "en");

        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            // Under any other lifetime, no main window is created here.
            desktop.MainWindow = new MainWindow { DataContext = new MainWindowViewModel() };
        }

        base.OnFrameworkInitializationCompleted();
    }
}
