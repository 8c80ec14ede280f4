/*
 * Shows each colour of Entries in turn and collects a reading for it from the test meter, plus the
 * target meter when one is given. Start pulls results from GetResultsAsync. For each colour, that
 * method posts the colour to CurrentBrush, waits, and then calls MeasureAsync. Each result is
 * raised as ColorMeasured and advances Position. PauseMeasurement cancels both meters and clears
 * IsMeasuring, so a later Start resumes from Position. MeasurementFinished ends the run after the
 * last colour, after an error, or on Escape while idle, and the window then closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SolroVan.LuminanceMeter;
using MvvmHelpers;
using Instrument = SolroVan.LuminanceMeter.Instrument;

namespace CalibrateInstrument.ViewModels;

/// <summary>
/// Target is null when the run has no target meter.
/// </summary>
internal class ColorMeasuredEventArgs(Avalonia.Media.Color color, Record sample, Record? target = null)
  : EventArgs
{
  public Avalonia.Media.Color Color { get; } = color;

  public Record Sample { get; } = sample;

  public Record? Target { get; } = target;
}

/// <summary>
/// A null Exception means every colour was measured, and Escape passes an
/// OperationCanceledException.
/// </summary>
internal class MeasurementFinishedEventArgs(Exception? exception = null)
  : EventArgs
{
  public Exception? Exception { get; } = exception;
}

internal partial class MeasureViewModel : ViewModelBase
{
  #region Fields

  private readonly Instrument _instrument;
  /// <summary>
  /// When null, only the test meter reads and every result carries a null target.
  /// </summary>
  private readonly Instrument? _targetInstrument;
  private readonly WeakEventManager _eventManager = new();

  #endregion

  #region Properties

  [ObservableProperty]
  private SolidColorBrush _currentBrush = new(Colors.White);

  [ObservableProperty]
  private int _position;

  [ObservableProperty]
  private bool _isMeasuring;

  /// <summary>
  /// Position indexes into this array, so it counts the colours already reported.
  /// </summary>
  public Avalonia.Media.Color[] Entries { get; set; }

  public Exception? Exception { get; private set; }

  #endregion

  #region Events

  public event EventHandler<ColorMeasuredEventArgs>? ColorMeasured
  {
    add => _eventManager.AddEventHandler(value);
    remove => _eventManager.RemoveEventHandler(value);
  }

  public event EventHandler<MeasurementFinishedEventArgs>? MeasurementFinished
  {
    add => _eventManager.AddEventHandler(value);
    remove => _eventManager.RemoveEventHandler(value);
  }
  #endregion

  public MeasureViewModel(Avalonia.Media.Color[] colors, Instrument testInst, Instrument? targetInst = null)
  {
    _instrument = testInst;
    _targetInstrument = targetInst;

    Entries = colors;
  }

  [RelayCommand]
  private void Escape(Window window)
  {
    if (IsMeasuring)
    {
      PauseMeasurement(window);
    }
    else
    {
      _eventManager.HandleEvent(this,
        new MeasurementFinishedEventArgs(new OperationCanceledException()),
        nameof(MeasurementFinished));

      window.Close();
    }
  }

  [RelayCommand]
  private async Task Start(Window window)
  {
    window.Cursor = new Cursor(StandardCursorType.None);
    IsMeasuring = true;

    try
    {
      // The slice starts at Position, so a resumed run skips reported colours: with 4 entries and
      // Position 2, only entries 2 and 3 are measured.
      await foreach ((Record record, Record? target) in GetResultsAsync(Entries[Position..]))
      {
        // Because the slice began at Position, Entries[Position] is the colour whose result just
        // arrived.
        Color color = Entries[Position++];
        _eventManager.HandleEvent(this,
          new ColorMeasuredEventArgs(color, record, target),
          nameof(ColorMeasured));

        // Checked after reporting, so a pause that lands during a reading still keeps that result
        // before the loop stops.
        if (IsMeasuring is false)
        {
          break;
        }
      }

      // 当循环结束时检查是都为最后一个元素
      if (Position == Entries.Length)
      {
        // A break caused by a pause leaves Position short of the end, so the window stays open for
        // resuming.
        _eventManager.HandleEvent(this,
          new MeasurementFinishedEventArgs(),
          nameof(MeasurementFinished));

        window.Close();
      }
    }
    catch (OperationCanceledException) when (IsMeasuring is false)
    {
      // Paused while a meter was reading: the run stays open, and the next Start measures that
      // color again.
    }
    catch (Exception exception)
    {
      // Any other failure, including a cancellation while IsMeasuring is still true, ends the run.
      _eventManager.HandleEvent(this,
        new MeasurementFinishedEventArgs(exception),
        nameof(MeasurementFinished));

      window.Close();
    }
  }

  [RelayCommand(CanExecute = nameof(IsMeasuring))]
  public void PauseMeasurement(Window window)
  {
    Trace.TraceInformation(Lang.Resources.PauseMeasurement);
    _instrument.Cancel();
    _targetInstrument?.Cancel();
    // Start's catch filter reads this flag to treat the resulting cancellation as a pause rather
    // than a failure.
    IsMeasuring = false;
    window.Cursor = new Cursor(StandardCursorType.Arrow);
  }

  private async Task<(Record, Record?)> MeasureAsync()
  {
    try
    {
      // The meter is triggered, then checked for readiness with a 15000 limit, and a false
      // readiness becomes an exception before the result is read.
      Task<Record> test = _instrument
        .MeasureAsync()
        .ContinueWith(t => _instrument.WaitReadyAsync(15000)).Unwrap()
        .ContinueWith(isOk =>
        {
          if (isOk.Result is false)
          {
            throw new Exception(Lang.Resources.TstColorimeterFailedMeasure);
          }

          return _instrument.ReadMeasureResultAsync();
        }).Unwrap();

      // Both meters measure at the same time; the test result is awaited first.
      if (_targetInstrument is not null)
      {
        var target = _targetInstrument
          .MeasureAsync()
          .ContinueWith(t => _targetInstrument.WaitReadyAsync(15000)).Unwrap()
          .ContinueWith(isOk =>
          {
            if (isOk.Result is false)
            {
              throw new Exception(Lang.Resources.StdColorimeterFailedMeasure);
            }

            return _targetInstrument.ReadMeasureResult();
          });

        return (await test, await target);
      }
      else
      {
        return (await test, null);
      }
    }
    catch (TaskCanceledException)
    {
      Trace.TraceError("Measurement canceled");
      // Rethrown as OperationCanceledException, which Start's filter can treat as a pause.
      throw new OperationCanceledException(Lang.Resources.MeasurementCanceled);
    }
    catch (Exception exception)
    {
      Trace.TraceError("Failed to measure: " + exception.Message);
      throw;
    }
  }

  /// <summary>
  /// Lazy: each colour is shown only when Start asks for the next result.
  /// </summary>
  private async IAsyncEnumerable<(Record, Record?)> GetResultsAsync(IEnumerable<Avalonia.Media.Color> colors)
  {
    foreach (Color rgb in colors)
    {
      // CurrentBrush is bound to the view, so it is set on the UI thread.
      Dispatcher.UIThread.Post(() =>
      {
        // 只在测量的时候显示的颜色
        CurrentBrush = new SolidColorBrush(rgb, 1.0);
      });

      // Gives a 500 ms gap between posting the colour and starting the meters.
      await Task.Delay(500);
      yield return await MeasureAsync();
    }
  }
}
