// Stand-in for the SystemDesk host framework (the preference manager), not the real one. It keeps the preference
// pages and tabs the components register; automation reaches the preferences through the registered tabs.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.PreferenceManager;
using torneTec.SystemDesk.GuiFoundation;

namespace torneTec.SystemDesk.Components.PreferenceManager
{
    /// <summary>A tab of named preferences that automation scripts read and write.</summary>
    public interface IPreferenceTab
    {
        string Name { get; }

        string[] Preferences { get; }

        void CallMethod(string name, object[] parameters);

        IPreferenceCollection GetCollection(string name);

        object GetPreference(string name);

        void SetPreference(string name, object value);
    }

    public interface IPreferenceCollection
    {
    }
}

namespace torneTec.SystemDesk.Components.PreferenceManager.Exceptions
{
    using torneTec.SystemDesk.Core.Exceptions;

    public static class PreferenceHelper
    {
        /// <summary>The name under which a caption is reached by automation: its letters and digits.</summary>
        public static string ConvertToPreferenceName(string caption) => new string(caption.Where(char.IsLetterOrDigit).ToArray());
    }

    public class MethodNotFoundException : BaseException { public MethodNotFoundException(string name) : base(name) { } }

    public class CollectionNotFoundException : BaseException { public CollectionNotFoundException(string name) : base(name) { } }

    public class PropertyNotFoundException : BaseException { public PropertyNotFoundException(string name) : base(name) { } }

}

namespace torneTec.SystemDesk.Core
{
    public interface IPreference
    {
        /// <summary>Set while a preference page has changes not yet applied.</summary>
        bool PreferencesModified { get; set; }

        void RegisterPreferenceControl(string caption, string description, Func<PreferenceControlBase> createControl);

        void RegisterPreferenceTab(IPreferenceTab tab);
    }

    public class PreferenceRegistry : IPreference
    {
        public bool PreferencesModified { get; set; }

        /// <summary>The pages of the host's preferences dialog, which makes a page's control when it shows the page.</summary>
        public IList<(string Caption, string Description, Func<PreferenceControlBase> CreateControl)> Controls { get; } = new List<(string, string, Func<PreferenceControlBase>)>();

        /// <summary>The tabs that automation reaches by name.</summary>
        public IList<IPreferenceTab> Tabs { get; } = new List<IPreferenceTab>();

        public void RegisterPreferenceControl(string caption, string description, Func<PreferenceControlBase> createControl) => Controls.Add((caption, description, createControl));

        public void RegisterPreferenceTab(IPreferenceTab tab) => Tabs.Add(tab);
    }
}

namespace torneTec.SystemDesk.Components
{
    using torneTec.SystemDesk.Core;

    public static class PreferenceManagerComponentAccess
    {
        public static IPreference Preference { get; set; } = new PreferenceRegistry();
    }
}
