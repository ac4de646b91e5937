// Stand-in for DevExpress WPF (DevExpress.Xpf.Core.Native helpers), not the real one.
using System.Windows;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>The element with the given name inside the element's logical tree.</summary>
        public static DependencyObject GetElementByName(this DependencyObject element, string name) => LogicalTreeHelper.FindLogicalNode(element, name);
    }
}
