namespace torneTec.SystemDesk.Components.DiagramManager.Properties
{
    /// <summary>
    /// The user settings of the diagrams: what is shown and the default appearance of new diagram elements.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowIncompatibleConnections
        {
            get
            {
                return ((bool)(this["ShowIncompatibleConnections"]));
            }
            set
            {
                this["ShowIncompatibleConnections"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowIncompatibleConnectionSymbol
        {
            get
            {
                return ((bool)(this["ShowIncompatibleConnectionSymbol"]));
            }
            set
            {
                this["ShowIncompatibleConnectionSymbol"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowConnectedPortPrototypes
        {
            get
            {
                return ((bool)(this["ShowConnectedPortPrototypes"]));
            }
            set
            {
                this["ShowConnectedPortPrototypes"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowComponentIcons
        {
            get
            {
                return ((bool)(this["ShowComponentIcons"]));
            }
            set
            {
                this["ShowComponentIcons"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowWatermarks
        {
            get
            {
                return ((bool)(this["ShowWatermarks"]));
            }
            set
            {
                this["ShowWatermarks"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Segoe UI")]
        public string AppearanceSwComponentFontFamily
        {
            get
            {
                return ((string)(this["AppearanceSwComponentFontFamily"]));
            }
            set
            {
                this["AppearanceSwComponentFontFamily"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public int AppearanceSwComponentFontSize
        {
            get
            {
                return ((int)(this["AppearanceSwComponentFontSize"]));
            }
            set
            {
                this["AppearanceSwComponentFontSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF000000")]
        public string AppearanceSwComponentFontColor
        {
            get
            {
                return ((string)(this["AppearanceSwComponentFontColor"]));
            }
            set
            {
                this["AppearanceSwComponentFontColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF000000")]
        public string AppearanceSwComponentBorderColor
        {
            get
            {
                return ((string)(this["AppearanceSwComponentBorderColor"]));
            }
            set
            {
                this["AppearanceSwComponentBorderColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int AppearanceSwComponentBorderThickness
        {
            get
            {
                return ((int)(this["AppearanceSwComponentBorderThickness"]));
            }
            set
            {
                this["AppearanceSwComponentBorderThickness"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AppearanceSwComponentShowName
        {
            get
            {
                return ((bool)(this["AppearanceSwComponentShowName"]));
            }
            set
            {
                this["AppearanceSwComponentShowName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AppearanceSwComponentShowCategory
        {
            get
            {
                return ((bool)(this["AppearanceSwComponentShowCategory"]));
            }
            set
            {
                this["AppearanceSwComponentShowCategory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Center")]
        public string AppearanceSwComponentHorizontalAlignment
        {
            get
            {
                return ((string)(this["AppearanceSwComponentHorizontalAlignment"]));
            }
            set
            {
                this["AppearanceSwComponentHorizontalAlignment"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Center")]
        public string AppearanceSwComponentVerticalAlignment
        {
            get
            {
                return ((string)(this["AppearanceSwComponentVerticalAlignment"]));
            }
            set
            {
                this["AppearanceSwComponentVerticalAlignment"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Segoe UI")]
        public string AppearancePortPrototypeFontFamily
        {
            get
            {
                return ((string)(this["AppearancePortPrototypeFontFamily"]));
            }
            set
            {
                this["AppearancePortPrototypeFontFamily"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int AppearancePortPrototypeFontSize
        {
            get
            {
                return ((int)(this["AppearancePortPrototypeFontSize"]));
            }
            set
            {
                this["AppearancePortPrototypeFontSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF000000")]
        public string AppearancePortPrototypeFontColor
        {
            get
            {
                return ((string)(this["AppearancePortPrototypeFontColor"]));
            }
            set
            {
                this["AppearancePortPrototypeFontColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AppearancePortPrototypeShowName
        {
            get
            {
                return ((bool)(this["AppearancePortPrototypeShowName"]));
            }
            set
            {
                this["AppearancePortPrototypeShowName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Segoe UI")]
        public string AppearancePortInterfaceFontFamily
        {
            get
            {
                return ((string)(this["AppearancePortInterfaceFontFamily"]));
            }
            set
            {
                this["AppearancePortInterfaceFontFamily"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int AppearancePortInterfaceFontSize
        {
            get
            {
                return ((int)(this["AppearancePortInterfaceFontSize"]));
            }
            set
            {
                this["AppearancePortInterfaceFontSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF000000")]
        public string AppearancePortInterfaceFontColor
        {
            get
            {
                return ((string)(this["AppearancePortInterfaceFontColor"]));
            }
            set
            {
                this["AppearancePortInterfaceFontColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public string AppearancePortInterfaceBackgroundColor
        {
            get
            {
                return ((string)(this["AppearancePortInterfaceBackgroundColor"]));
            }
            set
            {
                this["AppearancePortInterfaceBackgroundColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF000000")]
        public string AppearancePortInterfaceBorderColor
        {
            get
            {
                return ((string)(this["AppearancePortInterfaceBorderColor"]));
            }
            set
            {
                this["AppearancePortInterfaceBorderColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int AppearancePortInterfaceBorderThickness
        {
            get
            {
                return ((int)(this["AppearancePortInterfaceBorderThickness"]));
            }
            set
            {
                this["AppearancePortInterfaceBorderThickness"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF000000")]
        public string AppearanceSwConnectorBackgroundColor
        {
            get
            {
                return ((string)(this["AppearanceSwConnectorBackgroundColor"]));
            }
            set
            {
                this["AppearanceSwConnectorBackgroundColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int AppearanceSwConnectorThickness
        {
            get
            {
                return ((int)(this["AppearanceSwConnectorThickness"]));
            }
            set
            {
                this["AppearanceSwConnectorThickness"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public string AppearanceSwConnectorRoutingKind
        {
            get
            {
                return ((string)(this["AppearanceSwConnectorRoutingKind"]));
            }
            set
            {
                this["AppearanceSwConnectorRoutingKind"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RecomputeDelegationPortPrototypeTextSideAfterMove
        {
            get
            {
                return ((bool)(this["RecomputeDelegationPortPrototypeTextSideAfterMove"]));
            }
            set
            {
                this["RecomputeDelegationPortPrototypeTextSideAfterMove"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastUsedFilePaths
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastUsedFilePaths"]));
            }
            set
            {
                this["LastUsedFilePaths"] = value;
            }
        }
    }
}
