namespace torneTec.SystemDesk.Components.DiagramManager.Properties
{
    /// <summary>
    /// The user settings of the composition diagram of the older (WinForms) generation: how connections are routed.
    /// </summary>
    internal sealed class CompositionDiagramSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static CompositionDiagramSettings defaultInstance = ((CompositionDiagramSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new CompositionDiagramSettings())));

        public static CompositionDiagramSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Whether the automatic routing places connections that run the same way on top of each other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ConnectionRouting_PlaceConnectionsTogether
        {
            get
            {
                return ((bool)(this["ConnectionRouting_PlaceConnectionsTogether"]));
            }
            set
            {
                this["ConnectionRouting_PlaceConnectionsTogether"] = value;
            }
        }
    }
}
