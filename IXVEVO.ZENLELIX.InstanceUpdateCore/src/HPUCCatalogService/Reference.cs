/*
 * SOAP client for the package catalog service, with typed completion arguments for its
 * asynchronous results. Each proxy method packs its parameters into an object array in declaration
 * order and hands it to SoapHttpClientProtocol.Invoke with the operation name. It then casts
 * element 0 of the returned array to the declared result type. The endpoint comes from application
 * settings when the proxy is built, and assigning Url changes it for that instance. The two
 * event-args classes keep the raw results array and expose it only after checking whether the
 * operation failed or was cancelled.
 */
namespace IXVEVO.ZENLELIX.InstanceUpdateCore.HPUCCatalogService {

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="CCatalogServiceSoap", Namespace="http://services.example/ediags/PackageCatalog")]
    public partial class CCatalogService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public CCatalogService() {
            // Every new proxy starts at the configured URL; assign Url afterwards to point one
            // instance elsewhere.
            this.Url = global::IXVEVO.ZENLELIX.InstanceUpdateCore.Properties.Settings.Default.hpbcsiInstanceUpdateCore_HPUCCatalogService_CCatalogService;
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.example/ediags/PackageCatalog/GetOSLanguageCountryId", RequestNamespace="http://services.example/ediags/PackageCatalog", ResponseNamespace="http://services.example/ediags/PackageCatalog", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SystemIdType GetOSLanguageCountryId(string OS, string Language, string Country) {
            // The array order must match this method's parameter order, because Invoke maps it
            // onto the wrapped request message described by the attribute above. A SOAP fault or
            // transport error is thrown from here.
            object[] results = this.Invoke("GetOSLanguageCountryId", new object[] {
                        OS,
                        Language,
                        Country});
            // Element 0 is the return value; the response element is nullable, so callers can get
            // null and must check for it.
            return ((SystemIdType)(results[0]));
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.example/ediags/PackageCatalog/GetCatalogByOid", RequestNamespace="http://services.example/ediags/PackageCatalog", ResponseNamespace="http://services.example/ediags/PackageCatalog", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CCatalog GetCatalogByOid(int OS, int Language, int Country, string ProductMasterOids, string ContentTypes) {
            // Unlike GetOSLanguageCountryId, this operation takes the OS, language and country as
            // integers, and the product ids and content types each travel as a single string.
            object[] results = this.Invoke("GetCatalogByOid", new object[] {
                        OS,
                        Language,
                        Country,
                        ProductMasterOids,
                        ContentTypes});
            // As above, a null response element gives a null catalog.
            return ((CCatalog)(results[0]));
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetCatalogByOidCompletedEventHandler(object sender, GetCatalogByOidCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetOSLanguageCountryIdCompletedEventHandler(object sender, GetOSLanguageCountryIdCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCatalogByOidCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Raw output of the asynchronous call; element 0 holds the return value once the call has
        /// succeeded.
        /// </summary>
        private object[] results;
        
        internal GetCatalogByOidCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public CCatalog Result {
            get {
                // Throws instead of returning when the operation was cancelled
                // (InvalidOperationException) or failed (TargetInvocationException wrapping the
                // error), so results[0] is only read after a successful call.
                this.RaiseExceptionIfNecessary();
                return ((CCatalog)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetOSLanguageCountryIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetOSLanguageCountryIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public SystemIdType Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Same guard as the catalog result: check Error and Cancelled first, or be ready
                // for the exception.
                return ((SystemIdType)(this.results[0]));
            }
        }
    }
}
