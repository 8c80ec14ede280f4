/*
 * Runs a measurement session in a window whose position and size are restored from application
 * settings and saved back to them. The constructor builds a view model from the colors and
 * instruments. The window then passes that view model's color-measured and measurement-finished
 * events on to its own subscribers through a handler list keyed by event name. On close it stores
 * its bounds, unhooks from the view model and disposes the list.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using SolroVan.LuminanceMeter;
using CalibrateInstrument.ViewModels;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace CalibrateInstrument;

public partial class MeasureWindow : Window
{
    /// <summary>
    /// Holds the subscribers of both events, keyed by event name, so the relay methods can look
    /// them up.
    /// </summary>
    private readonly EventHandlerList _handlerList = new();

    public MeasureWindow()
    {
        InitializeComponent();
    }

    public MeasureWindow(Avalonia.Media.Color[] colors, Instrument testInst, Instrument targetInst = null)
    {
        // A stored coordinate of -1 means no position was saved, so the default placement is kept.
        if (AppSettings.Default.MeasWndPosX != -1 && AppSettings.Default.MeasWindPosY != -1)
        {
            this.Position = new PixelPoint(AppSettings.Default.MeasWndPosX, AppSettings.Default.MeasWindPosY);
        }

        // Size is restored only when both saved dimensions are positive, so zero or unset values
        // leave the default size.
        if(AppSettings.Default.MeasWndWidth > 0 && AppSettings.Default.MeasWndHeight > 0)
        {
            this.Width = AppSettings.Default.MeasWndWidth;
            this.Height = AppSettings.Default.MeasWndHeight;
        }

        InitializeComponent();

        MeasureViewModel measureViewModel = new(colors, testInst, targetInst);
        measureViewModel.ColorMeasured += OnColorMeasured;
        measureViewModel.MeasurementFinished += OnMeasurementFinished;

        this.DataContext = measureViewModel;
    }

    private void OnMeasurementFinished(object sender, MeasurementFinishedEventArgs e)
    {
        // Passes on the view model's sender and arguments unchanged, and invokes nothing when no
        // handler was added.
        _handlerList[nameof(MeasurementFinished)]?.DynamicInvoke(sender, e);
    }

    private void OnColorMeasured(object sender, ColorMeasuredEventArgs e)
    {
        _handlerList[nameof(ColorMeasured)]?.DynamicInvoke(sender, e);
    }

    internal event EventHandler<ColorMeasuredEventArgs> ColorMeasured
    {
        add
        {
            // Handlers added or removed while DataContext is not a MeasureViewModel, as after the
            // parameterless constructor, are silently ignored.
            if(this.DataContext is MeasureViewModel)
            {
                _handlerList.AddHandler(nameof(ColorMeasured), value);
            }
           
        }
        remove
        {
            if(this.DataContext is MeasureViewModel)
            {
                _handlerList.RemoveHandler(nameof(ColorMeasured), value);
            }
        }
    }

    internal event EventHandler<MeasurementFinishedEventArgs> MeasurementFinished
    {
        add
        {
            if(this.DataContext is MeasureViewModel)
            {
                _handlerList.AddHandler(nameof(MeasurementFinished), value);
            }
        }
        remove
        {
            if(this.DataContext is MeasureViewModel)
            {
                _handlerList.RemoveHandler(nameof(MeasurementFinished), value);
            }
        }
    }

    protected override void OnClosing(WindowClosingEventArgs e)
    {
        AppSettings.Default.MeasWndPosX = this.Position.X;
        AppSettings.Default.MeasWindPosY = this.Position.Y;
        // Casting truncates the value, so a width of 812.6 is stored as 812.
        AppSettings.Default.MeasWndWidth = (int)this.Bounds.Width;
        AppSettings.Default.MeasWndHeight = (int)this.Bounds.Height;
        AppSettings.Default.Save();

        base.OnClosing(e);
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);

        var viewModel = this.DataContext as MeasureViewModel;
        if(viewModel != null)
        {
            viewModel.MeasurementFinished -= OnMeasurementFinished;
            viewModel.ColorMeasured -= OnColorMeasured;
        }
   
        
        // Runs after the view model's events are unhooked, so the relay methods are no longer
        // called into the disposed list.
        _handlerList.Dispose();
    }

    ~MeasureWindow() => Trace.TraceInformation("Measure Window Destroyed");
}
