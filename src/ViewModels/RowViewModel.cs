using Avalonia.Media;

namespace CalibrateInstrument.ViewModels;

/// <summary>
/// Row placeholder; the color argument is ignored.
/// </summary>
internal class RowViewModel : ViewModelBase
{
  public RowViewModel()
  {
  }

  public RowViewModel(Color color)
  {
  }
}
