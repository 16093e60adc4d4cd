namespace IXVEVO.ZENLELIX.InstanceUpdateCore.Properties {
    
    /// <summary>
    /// The web-service URLs of the two SOAP proxies. Application-scoped: the exe's config can
    /// override them in its applicationSettings section.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://services.example/ediags/PackageCatalog/CCatalogService.asmx")]
        public string hpbcsiInstanceUpdateCore_HPUCCatalogService_CCatalogService {
            get {
                return ((string)(this["hpbcsiInstanceUpdateCore_HPUCCatalogService_CCatalogService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://services.example/ediags/FileTransfer/FileTransferService.asmx")]
        public string hpbcsiInstanceUpdateCore_HPUFileTransferService_FileTransferService {
            get {
                return ((string)(this["hpbcsiInstanceUpdateCore_HPUFileTransferService_FileTransferService"]));
            }
        }
    }
}
