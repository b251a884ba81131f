using System;
using System.Windows.Controls;
using DALVIZO.AppDesigner.Contracts.Enumerators;
using DALVIZO.AppDesigner.WPF.Helpers;

namespace DALVIZO.AppDesigner.WPF.FlowChartItems
{
    /// <summary>
    /// The selection state that every selectable chart item shares: a selected item shows its
    /// decorator, an item that is not selected shows none.
    /// </summary>
    public abstract class FlowChartItemBase
    {
        /// <summary>
        /// Starts as NotSelected; the enum's default value (0) is MultiSelected.
        /// </summary>
        public SelectionModes IsSelected { get; private set; } = SelectionModes.NotSelected;

        public void SetSingleSelect()
        {
            RemoveDecorator();
            IsSelected = SelectionModes.SingleSelected;
            AddDecorator();
        }

        public void SetMultiSelect()
        {
            RemoveDecorator();
            IsSelected = SelectionModes.MultiSelected;
            AddDecorator();
        }

        public void SetNotSelected()
        {
            RemoveDecorator();
            IsSelected = SelectionModes.NotSelected;
        }

        /// <summary>
        /// The decorator reads IsSelected, so it is built after the mode is set.
        /// </summary>
        protected abstract void AddDecorator();

        protected abstract void RemoveDecorator();

        protected static MenuItem GetMenuItem(string header, System.Drawing.Image icon, Action click)
        {
            var item = new MenuItem
            {
                Header = header,
                Icon = new Image { Source = icon.ToBitmapImage(), Width = 16 }
            };
            item.Click += (sender, e) => click();
            return item;
        }
    }
}
