namespace M3PailletteForms.Properties {

    /// <summary>
    /// User settings of the paillette properties window: its size, minimum size, position and minimised state.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("340, 426")]
        public global::System.Drawing.Size PailletteProperties_SavedSize {
            get {
                return ((global::System.Drawing.Size)(this["PailletteProperties_SavedSize"]));
            }
            set {
                this["PailletteProperties_SavedSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("340, 0")]
        public global::System.Drawing.Size PailletteProperties_MinimumSize {
            get {
                return ((global::System.Drawing.Size)(this["PailletteProperties_MinimumSize"]));
            }
            set {
                this["PailletteProperties_MinimumSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100, 100")]
        public global::System.Drawing.Point PailletteProperties_Location {
            get {
                return ((global::System.Drawing.Point)(this["PailletteProperties_Location"]));
            }
            set {
                this["PailletteProperties_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PailletteProperties_IsMinimized {
            get {
                return ((bool)(this["PailletteProperties_IsMinimized"]));
            }
            set {
                this["PailletteProperties_IsMinimized"] = value;
            }
        }
    }
}
