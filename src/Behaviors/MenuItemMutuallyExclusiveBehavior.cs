/*
 * Makes the radio-style child items of a menu item behave as groups. On attach it hooks Click on
 * each direct child MenuItem whose ToggleType is Radio. On a click it checks that item and clears
 * the other radio children that share its GroupName. Detaching unhooks the set returned by the
 * same filter, which is re-queried on each call rather than stored.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Xaml.Interactivity;
using System.Collections.Generic;
using System.Linq;

namespace CalibrateInstrument.Behaviors
{
    /// <summary>
    /// 作用于拥有多个菜单项的菜单，令菜单项的toggle选项的item可以互斥
    /// </summary>
    internal class MenuItemMutuallyExclusiveBehavior : Behavior<MenuItem>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            if (AssociatedObject is not null)
            {
                GetCheckableSubMenuItems(AssociatedObject).ToList().ForEach(item => item.Click += OnClick);
            }
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedObject is not null)
            {
                GetCheckableSubMenuItems(AssociatedObject).ToList().ForEach(item => item.Click -= OnClick);
            }
        }

        /// <summary>
        /// Looks only at direct Items that are MenuItem objects, so nested submenus and
        /// non-MenuItem entries are left out.
        /// </summary>
        private static IEnumerable<MenuItem> GetCheckableSubMenuItems(ItemsControl menuItem)
        {
            return menuItem.Items.OfType<MenuItem>().Where(menuItemCandidate => menuItemCandidate.ToggleType == MenuItemToggleType.Radio);
        }

        private void OnClick(object? sender, RoutedEventArgs e)
        {
            if(sender is MenuItem menuItem)
            {
                // The clicked item is checked, and its checked siblings are cleared.
                if (!menuItem.IsChecked)
                {
                    menuItem.IsChecked = true;
                }
                if (AssociatedObject is not null)
                {
                    // For example, with radio children A, B and C all in group "x", clicking B
                    // checks B and sets A and C to false. A null GroupName equals other null
                    // names, so ungrouped radio items clear each other.
                    GetCheckableSubMenuItems(AssociatedObject)
                        .Where(item => !ReferenceEquals(item,menuItem) && item.GroupName == menuItem.GroupName)
                        .ToList()
                        .ForEach(item => item.IsChecked = false);
                }
            }
        }
    }
}
