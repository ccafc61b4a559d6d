namespace Obrabex.Sdx.Creator.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size CreatorFormSize {
            get {
                return ((global::System.Drawing.Size)(this["CreatorFormSize"]));
            }
            set {
                this["CreatorFormSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point CreatorFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["CreatorFormLocation"]));
            }
            set {
                this["CreatorFormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size ViewerFormSize {
            get {
                return ((global::System.Drawing.Size)(this["ViewerFormSize"]));
            }
            set {
                this["ViewerFormSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point ViewerFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["ViewerFormLocation"]));
            }
            set {
                this["ViewerFormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string[] RecentDocuments {
            get {
                return ((string[])(this["RecentDocuments"]));
            }
            set {
                this["RecentDocuments"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool UpdateRequired {
            get {
                return ((bool)(this["UpdateRequired"]));
            }
            set {
                this["UpdateRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CreatorQATLayout {
            get {
                return ((string)(this["CreatorQATLayout"]));
            }
            set {
                this["CreatorQATLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LastExportDirectory {
            get {
                return ((string)(this["LastExportDirectory"]));
            }
            set {
                this["LastExportDirectory"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[{0}] - Switch Package Creator")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CreatorWindowPrefix {
            get {
                return ((string)(this["CreatorWindowPrefix"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[{0}] - {1} Switch Package Reader")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ViewerWindowPrefix {
            get {
                return ((string)(this["ViewerWindowPrefix"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size ComposeFormSize {
            get {
                return ((global::System.Drawing.Size)(this["ComposeFormSize"]));
            }
            set {
                this["ComposeFormSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point ComposeFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["ComposeFormLocation"]));
            }
            set {
                this["ComposeFormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Switch Secure Mail {0}")]
        public string ComposeFormPrefix {
            get {
                return ((string)(this["ComposeFormPrefix"]));
            }
            set {
                this["ComposeFormPrefix"] = value;
            }
        }
        
        public override object this[string propertyName] {
            get {
                try {
                    return base[propertyName];
                }
                catch (System.Configuration.ConfigurationErrorsException e)
                {
                    try {
                        System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal);
                    }
                    catch (System.Configuration.ConfigurationErrorsException err)
                    {
                        if (!string.IsNullOrEmpty(err.Filename))
                        {
                            System.IO.File.Delete(err.Filename);
                        }
                    }

                    throw new ApplicationStartupException(e.Message, e);
                }
            }
            set {
                base[propertyName] = value;
            }
        }
    }
}
