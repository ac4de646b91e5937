/*
 * Graphical property holding a `SolidColorBrush`, marked through `IsBrushDescriptor`. It never
 * sets `IgnoreDuringStyleApply`.
 */
using System;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    internal class BrushDescriptor : AbstractGraphicalPropertyDescriptor<SolidColorBrush>
    {
        public BrushDescriptor(Action<SolidColorBrush> setFunction, Func<SolidColorBrush> getFunction, string name)
            : base(setFunction, getFunction, name)
        {
        }

        public override bool IsBrushDescriptor
        {
            get { return true; }
        }
    }
}
