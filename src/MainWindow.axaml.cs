/*
 * Code-behind for the main window, which only loads its XAML layout.
 */
using Avalonia.Controls;

namespace CalibrateInstrument;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }
}
