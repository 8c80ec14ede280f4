using Avalonia.Media;
using CalibrateInstrument.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using SolroVan.LuminanceMeter;

namespace CalibrateInstrument.ViewModels;

/// <summary>
/// One row of the main window's grid: a colour card, with the reference card that the standard
/// meter gave for it and the raw reading of the test meter.
/// </summary>
internal partial class RowViewModel : ViewModelBase
{
  [ObservableProperty]
  private int _index;

  [ObservableProperty]
  [NotifyPropertyChangedFor(nameof(StandardColor))]
  private StandardCard? _standardCard;

  [ObservableProperty]
  private RawResult? _rawResult;

  public Color Color { get; }

  /// <summary>
  /// The colour that the standard meter saw, transparent until it has measured the card.
  /// </summary>
  public Color StandardColor => StandardCard?.CIEXYZ.ToRGB() ?? Colors.Transparent;

  public RowViewModel()
  {
  }

  public RowViewModel(Color color)
  {
    Color = color;
  }
}
