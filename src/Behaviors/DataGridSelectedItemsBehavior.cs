/*
 * Mirrors a DataGrid's selection into a bindable SelectedItems property. Attaching subscribes to
 * the grid's SelectionChanged event and detaching removes that handler. Each selection change
 * queues a UI-thread callback that copies the grid's SelectedItems list into the property.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Threading;
using Avalonia.Xaml.Interactivity;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace CalibrateInstrument.Behaviors
{
    /// <summary>
    /// 支持绑定源数据的DataGrid选中项
    /// </summary>
    internal class DataGridSelectedItemsBehavior : Behavior<DataGrid>
    {
        /// <summary>
        /// This is a direct property: its value lives in the _selectedItems field, and the two
        /// lambdas route Avalonia's reads and writes through the CLR property below.
        /// </summary>
        public static readonly DirectProperty<DataGridSelectedItemsBehavior, IList?> SelectedItemsProperty
            = AvaloniaProperty.RegisterDirect<DataGridSelectedItemsBehavior, IList?>("SelectedItems"
                , o => o.SelectedItems
                , (o, v) => o.SelectedItems = v);

        private IList? _selectedItems;

        public IList? SelectedItems
        {
            get => _selectedItems;
            // SetAndRaise stores the value and raises a change notification only when it differs
            // from the stored reference.
            set => SetAndRaise(SelectedItemsProperty, ref _selectedItems, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            if(AssociatedObject is not null)
            {
                AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged; 
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedObject is not null)
            {
                AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
            }
        }
        private void AssociatedObject_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            // The copy runs on a later dispatcher pass rather than inside the event, so it reads
            // the grid's selection after this handler has returned.
            Dispatcher.UIThread.Post(() =>
            {
                SelectedItems = AssociatedObject?.SelectedItems;
            });
        }
    }
}
