/*
 * Graphical property holding a `FontFamily`, marked through `IsFontDescriptorDescriptor`. It never
 * sets `IgnoreDuringStyleApply`.
 */
using System;
using System.Windows.Media;

namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    internal class FontDescriptor : AbstractGraphicalPropertyDescriptor<FontFamily>
    {
        public FontDescriptor(Action<FontFamily> setFunction, Func<FontFamily> getFunction, string name)
            : base(setFunction, getFunction, name)
        {
        }

        public override bool IsFontDescriptorDescriptor
        {
            get { return true; }
        }
    }
}
