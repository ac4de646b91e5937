namespace torneTec.SystemDesk.Components.DiagramManager.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class DiagramManagerSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DiagramManagerSettings defaultInstance = ((DiagramManagerSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DiagramManagerSettings())));
        
        public static DiagramManagerSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int[] CustomColors {
            get {
                return ((int[])(this["CustomColors"]));
            }
            set {
                this["CustomColors"] = value;
            }
        }
    }
}
