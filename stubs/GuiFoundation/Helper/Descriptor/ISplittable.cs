// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
namespace torneTec.SystemDesk.GuiFoundation.Helper.Descriptor
{
    /// <summary>An element that can be split.</summary>
    public interface ISplittable
    {
        bool IsSplitable { get; }
    }
}
