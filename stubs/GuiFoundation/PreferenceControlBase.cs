// Stand-in for the SystemDesk GUI foundation (torneTec.SystemDesk.GuiFoundation), not the real one.
using System.Windows.Controls;

namespace torneTec.SystemDesk.GuiFoundation
{
    /// <summary>A page of the preferences dialog; the host's preference manager calls its methods.</summary>
    public abstract class PreferenceControlBase : UserControl
    {
        protected PreferenceControlBase(string header, bool isProjectSpecific)
        {
            Header = header;
            IsProjectSpecific = isProjectSpecific;
        }

        public string Header { get; }
        public bool IsProjectSpecific { get; }
        public bool EnableHelpButton { get; set; }

        public virtual void Initialize() { }
        public virtual bool CanApply() => true;
        public virtual void Apply() { }
        public virtual bool CanClose() => true;
        public virtual void Ok() => Apply();
        public virtual void Help() { }
    }
}
