namespace IXVEVO.XMLSchemaObjects.ZENLELIX {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class InstallerConfigXML {
        
        private cfgProductInfo cfgProductInfoField;
        
        private cfgInstallationInfo cfgInstallationInfoField;
        
        private cfgLocalizationLanguageType[] cfgSupportedLanguagesField;
        
        private cfgNavPageItem[] cfgNavPageItemsField;
        
        private cfgSystemConditionItems cfgSystemConditionItemsField;
        
        private cfgSystemCheckConditions cfgSystemCheckConditionsField;
        
        private cfgConnectionItem[] cfgConnectionItemsField;
        
        private cfgPDUEngineItem[] cfgPDUEngineItemsField;
        
        private cfgPDUItem[] cfgPDUItemsField;
        
        private cfgWirelessCommunicationModel cfgWirelessCommunicationModelField;
        
        private cfgDeviceCommunicationObjects cfgDeviceCommunicationObjectsField;
        
        /// <remarks/>
        public cfgProductInfo cfgProductInfo {
            get {
                return this.cfgProductInfoField;
            }
            set {
                this.cfgProductInfoField = value;
            }
        }
        
        /// <remarks/>
        public cfgInstallationInfo cfgInstallationInfo {
            get {
                return this.cfgInstallationInfoField;
            }
            set {
                this.cfgInstallationInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("cfgLocalizationLanguageType", IsNullable=false)]
        public cfgLocalizationLanguageType[] cfgSupportedLanguages {
            get {
                return this.cfgSupportedLanguagesField;
            }
            set {
                this.cfgSupportedLanguagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("cfgNavPageItem", IsNullable=false)]
        public cfgNavPageItem[] cfgNavPageItems {
            get {
                return this.cfgNavPageItemsField;
            }
            set {
                this.cfgNavPageItemsField = value;
            }
        }
        
        /// <remarks/>
        public cfgSystemConditionItems cfgSystemConditionItems {
            get {
                return this.cfgSystemConditionItemsField;
            }
            set {
                this.cfgSystemConditionItemsField = value;
            }
        }
        
        /// <remarks/>
        public cfgSystemCheckConditions cfgSystemCheckConditions {
            get {
                return this.cfgSystemCheckConditionsField;
            }
            set {
                this.cfgSystemCheckConditionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("cfgConnectionItem", IsNullable=false)]
        public cfgConnectionItem[] cfgConnectionItems {
            get {
                return this.cfgConnectionItemsField;
            }
            set {
                this.cfgConnectionItemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("cfgPDUEngineItem", IsNullable=false)]
        public cfgPDUEngineItem[] cfgPDUEngineItems {
            get {
                return this.cfgPDUEngineItemsField;
            }
            set {
                this.cfgPDUEngineItemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("cfgPDUItem", IsNullable=false)]
        public cfgPDUItem[] cfgPDUItems {
            get {
                return this.cfgPDUItemsField;
            }
            set {
                this.cfgPDUItemsField = value;
            }
        }
        
        /// <remarks/>
        public cfgWirelessCommunicationModel cfgWirelessCommunicationModel {
            get {
                return this.cfgWirelessCommunicationModelField;
            }
            set {
                this.cfgWirelessCommunicationModelField = value;
            }
        }
        
        /// <remarks/>
        public cfgDeviceCommunicationObjects cfgDeviceCommunicationObjects {
            get {
                return this.cfgDeviceCommunicationObjectsField;
            }
            set {
                this.cfgDeviceCommunicationObjectsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class cfgProductInfo {
        
        private string titleField;
        
        private string titleLocField;
        
        private string instanceBuildNameField;
        
        private string instanceIDField;
        
        private string parentInstanceIDField;
        
        private string instanceVersionField;
        
        private string instanceDateCodeField;
        
        private string programGroupTitleField;
        
        private bool showSkipPnPCheckboxField;
        
        private bool showSkipPnPCheckboxFieldSpecified;

        private bool showUnReachableActionItemsField;
        
        private bool showEPrintTextField;
        
        private bool showEPrintTextFieldSpecified;
        
        private string finishScreenCommentStringKeyField;
        
        private bool includeWPSPathField;
        
        private bool includeWPSPathFieldSpecified;
        
        private cfgLaunchActionItem[] productLaunchActionItemsField;
        
        private string additionalSWConfigFileNameField;
        
        private bool documentationOnlyInstallField;
        
        private bool documentationOnlyInstallFieldSpecified;
        
        private string commentsField;
        
        private cfgProductInfoFinishEventName[] coInstallerFinishEventField;
        
        private cfgProductInfoModels modelsField;
        
        private bool supportsSmartInstallField;
        
        private bool supportsSmartInstallFieldSpecified;
        
        private string wsowRegExMatchStringField;
        
        private bool supportsPostInstallManagerField;
        
        private bool supportsPostInstallManagerFieldSpecified;
        
        private cfgProductInfoPostInstallManagerLaunchActionItems postInstallManagerLaunchActionItemsField;
        
        private cfgProductInfoWebServicesOptInSupport webServicesOptInSupportField;

        public cfgProductInfo() {
            this.showUnReachableActionItemsField = false;
        }
        /// <remarks/>
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        public string TitleLoc {
            get {
                return this.titleLocField;
            }
            set {
                this.titleLocField = value;
            }
        }
        
        /// <remarks/>
        public string InstanceBuildName {
            get {
                return this.instanceBuildNameField;
            }
            set {
                this.instanceBuildNameField = value;
            }
        }
        
        /// <remarks/>
        public string InstanceID {
            get {
                return this.instanceIDField;
            }
            set {
                this.instanceIDField = value;
            }
        }
        
        /// <remarks/>
        public string ParentInstanceID {
            get {
                return this.parentInstanceIDField;
            }
            set {
                this.parentInstanceIDField = value;
            }
        }
        
        /// <remarks/>
        public string InstanceVersion {
            get {
                return this.instanceVersionField;
            }
            set {
                this.instanceVersionField = value;
            }
        }
        
        /// <remarks/>
        public string InstanceDateCode {
            get {
                return this.instanceDateCodeField;
            }
            set {
                this.instanceDateCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ProgramGroupTitle {
            get {
                return this.programGroupTitleField;
            }
            set {
                this.programGroupTitleField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowSkipPnPCheckbox {
            get {
                return this.showSkipPnPCheckboxField;
            }
            set {
                this.showSkipPnPCheckboxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowSkipPnPCheckboxSpecified {
            get {
                return this.showSkipPnPCheckboxFieldSpecified;
            }
            set {
                this.showSkipPnPCheckboxFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ShowUnReachableActionItems {
            get {
                return this.showUnReachableActionItemsField;
            }
            set {
                this.showUnReachableActionItemsField = value;
            }
        }
        
        /// <remarks/>
        public bool ShowEPrintText {
            get {
                return this.showEPrintTextField;
            }
            set {
                this.showEPrintTextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowEPrintTextSpecified {
            get {
                return this.showEPrintTextFieldSpecified;
            }
            set {
                this.showEPrintTextFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string FinishScreenCommentStringKey {
            get {
                return this.finishScreenCommentStringKeyField;
            }
            set {
                this.finishScreenCommentStringKeyField = value;
            }
        }
        
        /// <remarks/>
        public bool IncludeWPSPath {
            get {
                return this.includeWPSPathField;
            }
            set {
                this.includeWPSPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncludeWPSPathSpecified {
            get {
                return this.includeWPSPathFieldSpecified;
            }
            set {
                this.includeWPSPathFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("cfgLaunchActionItem", IsNullable=false)]
        public cfgLaunchActionItem[] ProductLaunchActionItems {
            get {
                return this.productLaunchActionItemsField;
            }
            set {
                this.productLaunchActionItemsField = value;
            }
        }
        
        /// <remarks/>
        public string AdditionalSWConfigFileName {
            get {
                return this.additionalSWConfigFileNameField;
            }
            set {
                this.additionalSWConfigFileNameField = value;
            }
        }
        
        /// <remarks/>
        public bool DocumentationOnlyInstall {
            get {
                return this.documentationOnlyInstallField;
            }
            set {
                this.documentationOnlyInstallField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentationOnlyInstallSpecified {
            get {
                return this.documentationOnlyInstallFieldSpecified;
            }
            set {
                this.documentationOnlyInstallFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string Comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("FinishEventName", IsNullable=false)]
        public cfgProductInfoFinishEventName[] CoInstallerFinishEvent {
            get {
                return this.coInstallerFinishEventField;
            }
            set {
                this.coInstallerFinishEventField = value;
            }
        }
        
        /// <remarks/>
        public cfgProductInfoModels Models {
            get {
                return this.modelsField;
            }
            set {
                this.modelsField = value;
            }
        }
        
        /// <remarks/>
        public bool SupportsSmartInstall {
            get {
                return this.supportsSmartInstallField;
            }
            set {
                this.supportsSmartInstallField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupportsSmartInstallSpecified {
            get {
                return this.supportsSmartInstallFieldSpecified;
            }
            set {
                this.supportsSmartInstallFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string WsowRegExMatchString {
            get {
                return this.wsowRegExMatchStringField;
            }
            set {
                this.wsowRegExMatchStringField = value;
            }
        }
        
        /// <remarks/>
        public bool SupportsPostInstallManager {
            get {
                return this.supportsPostInstallManagerField;
            }
            set {
                this.supportsPostInstallManagerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupportsPostInstallManagerSpecified {
            get {
                return this.supportsPostInstallManagerFieldSpecified;
            }
            set {
                this.supportsPostInstallManagerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public cfgProductInfoPostInstallManagerLaunchActionItems PostInstallManagerLaunchActionItems {
            get {
                return this.postInstallManagerLaunchActionItemsField;
            }
            set {
                this.postInstallManagerLaunchActionItemsField = value;
            }
        }
        
        /// <remarks/>
        public cfgProductInfoWebServicesOptInSupport WebServicesOptInSupport {
            get {
                return this.webServicesOptInSupportField;
            }
            set {
                this.webServicesOptInSupportField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class cfgLaunchActionItem {
        
        private string uRLDefaultField;
        
        private string uRLBaseField;
        
        private bool uRLAddLangParamsField;
        
        private bool uRLAddLangParamsFieldSpecified;
        
        private bool uRLAddCCParamsField;
        
        private bool uRLAddCCParamsFieldSpecified;
        
        private bool uRLAddClientParamField;
        
        private bool uRLAddClientParamFieldSpecified;
        
        private string uRLClientParamValueField;
        
        private string fileNameDefaultField;
        
        private string fileNameBaseField;
        
        private string fileExtensionField;
        
        private string filePathField;
        
        private bool fileAddLangField;
        
        private bool fileAddLangFieldSpecified;
        
        private string commandField;
        
        private string commandPathField;
        
        private string commandOptionsField;
        
        private bool commandAppendInstallDataParamsField;
        
        private bool commandAppendInstallDataParamsFieldSpecified;
        
        private bool commandAppendDefaultParamsField;
        
        private bool commandAppendDefaultParamsFieldSpecified;
        
        private string nameField;
        
        private bool enabledField;
        
        private string nameLocField;
        
        private string descrField;
        
        private string descrLocField;
        
        private string ifField;
        
        private string notIfField;
        
        /// <remarks/>
        public string URLDefault {
            get {
                return this.uRLDefaultField;
            }
            set {
                this.uRLDefaultField = value;
            }
        }
        
        /// <remarks/>
        public string URLBase {
            get {
                return this.uRLBaseField;
            }
            set {
                this.uRLBaseField = value;
            }
        }
        
        /// <remarks/>
        public bool URLAddLangParams {
            get {
                return this.uRLAddLangParamsField;
            }
            set {
                this.uRLAddLangParamsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool URLAddLangParamsSpecified {
            get {
                return this.uRLAddLangParamsFieldSpecified;
            }
            set {
                this.uRLAddLangParamsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool URLAddCCParams {
            get {
                return this.uRLAddCCParamsField;
            }
            set {
                this.uRLAddCCParamsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool URLAddCCParamsSpecified {
            get {
                return this.uRLAddCCParamsFieldSpecified;
            }
            set {
                this.uRLAddCCParamsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool URLAddClientParam {
            get {
                return this.uRLAddClientParamField;
            }
            set {
                this.uRLAddClientParamField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool URLAddClientParamSpecified {
            get {
                return this.uRLAddClientParamFieldSpecified;
            }
            set {
                this.uRLAddClientParamFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string URLClientParamValue {
            get {
                return this.uRLClientParamValueField;
            }
            set {
                this.uRLClientParamValueField = value;
            }
        }
        
        /// <remarks/>
        public string FileNameDefault {
            get {
                return this.fileNameDefaultField;
            }
            set {
                this.fileNameDefaultField = value;
            }
        }
        
        /// <remarks/>
        public string FileNameBase {
            get {
                return this.fileNameBaseField;
            }
            set {
                this.fileNameBaseField = value;
            }
        }
        
        /// <remarks/>
        public string FileExtension {
            get {
                return this.fileExtensionField;
            }
            set {
                this.fileExtensionField = value;
            }
        }
        
        /// <remarks/>
        public string FilePath {
            get {
                return this.filePathField;
            }
            set {
                this.filePathField = value;
            }
        }
        
        /// <remarks/>
        public bool FileAddLang {
            get {
                return this.fileAddLangField;
            }
            set {
                this.fileAddLangField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileAddLangSpecified {
            get {
                return this.fileAddLangFieldSpecified;
            }
            set {
                this.fileAddLangFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string Command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
            }
        }
        
        /// <remarks/>
        public string CommandPath {
            get {
                return this.commandPathField;
            }
            set {
                this.commandPathField = value;
            }
        }
        
        /// <remarks/>
        public string CommandOptions {
            get {
                return this.commandOptionsField;
            }
            set {
                this.commandOptionsField = value;
            }
        }
        
        /// <remarks/>
        public bool CommandAppendInstallDataParams {
            get {
                return this.commandAppendInstallDataParamsField;
            }
            set {
                this.commandAppendInstallDataParamsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommandAppendInstallDataParamsSpecified {
            get {
                return this.commandAppendInstallDataParamsFieldSpecified;
            }
            set {
                this.commandAppendInstallDataParamsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool CommandAppendDefaultParams {
            get {
                return this.commandAppendDefaultParamsField;
            }
            set {
                this.commandAppendDefaultParamsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommandAppendDefaultParamsSpecified {
            get {
                return this.commandAppendDefaultParamsFieldSpecified;
            }
            set {
                this.commandAppendDefaultParamsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NameLoc {
            get {
                return this.nameLocField;
            }
            set {
                this.nameLocField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Descr {
            get {
                return this.descrField;
            }
            set {
                this.descrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DescrLoc {
            get {
                return this.descrLocField;
            }
            set {
                this.descrLocField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string If {
            get {
                return this.ifField;
            }
            set {
                this.ifField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NotIf {
            get {
                return this.notIfField;
            }
            set {
                this.notIfField = value;
            }
        }
    }
}
