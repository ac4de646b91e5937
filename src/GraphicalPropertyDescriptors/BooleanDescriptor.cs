/*
 * Boolean graphical property. It raises `IsBooleanDescriptor` and always leaves
 * `IgnoreDuringStyleApply` false, since its constructor does not pass it.
 */
using System;

namespace torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors
{
    internal class BooleanDescriptor : AbstractGraphicalPropertyDescriptor<bool>
    {
        public BooleanDescriptor(Action<bool> setFunction, Func<bool> getFunction, string name)
            : base(setFunction, getFunction, name)
        {
        }

        public override bool IsBooleanDescriptor
        {
            get { return true; }
        }
    }
}
