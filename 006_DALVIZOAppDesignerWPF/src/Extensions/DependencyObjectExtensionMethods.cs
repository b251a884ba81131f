/*
 * Searches the WPF visual tree below a node. FindChild does a depth-first search for the first
 * FrameworkElement with a given Name. GetVisualChildCollection gathers descendants of type T
 * through a private recursive overload that fills one shared list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DALVIZO.AppDesigner.WPF.Extensions
{
    public static class DependencyObjectExtensionMethods
    {
        public static T FindChild<T>(this DependencyObject that, string elementName)
            where T : FrameworkElement
        {
            int count = VisualTreeHelper.GetChildrenCount(that);

            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(that, i);

                FrameworkElement fe = child as FrameworkElement;

                // A child is matched before its own subtree is searched. Children that are not
                // FrameworkElements are neither matched nor descended into.
                if (fe != null && elementName == fe.Name)
                    return (T)fe;

                // A recursive search into this child's subtree; null from every branch means no
                // element with that name exists.
                if (fe != null && (fe = (FrameworkElement)FindChild<T>(fe, elementName)) != null)
                    return (T)fe;
            }

            return null;
        }

        public static IList<T> GetVisualChildCollection<T>(this DependencyObject that) where T : Visual
        {
            List<T> visualCollection = new List<T>();
            GetVisualChildCollection<T>(that, visualCollection);
            return (visualCollection);
        }

        private static void GetVisualChildCollection<T>(DependencyObject parent, List<T> visualCollection) where T : Visual
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                T castedChild = child as T;

                // Once a child is of type T its subtree is not searched, so a T nested inside
                // another T is not collected.
                if (castedChild != null) visualCollection.Add(castedChild);
                else if (child != null) GetVisualChildCollection<T>(child, visualCollection);
            }
        }
    }
}
