/*
 * Measure run over white, red, green and blue with one test instrument.
 */
using Avalonia.Media;
using SolroVan.LuminanceMeter;

namespace CalibrateInstrument.ViewModels;

internal class DesignMeasureViewModel()
  : MeasureViewModel([Colors.White, Colors.Red, Colors.Green, Colors.Blue], new Instrument());
