/*
 * Base for view models, giving them property-change notification through ObservableObject.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CalibrateInstrument.ViewModels;

public class ViewModelBase : ObservableObject
{
}
