// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
using System;

namespace torneTec.SystemDesk.GuiFoundation.Navigation
{
    /// <summary>A place the user can navigate back to (kept in the host's navigation history).</summary>
    public interface INavigationElement : ICloneable, IDisposable
    {
    }
}
