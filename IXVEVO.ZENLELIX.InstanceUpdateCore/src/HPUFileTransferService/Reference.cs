/*
 * SOAP client for the file transfer service, offering each operation both as a blocking call and
 * as an event-based asynchronous call. Asynchronous calls go through InvokeAsync with a cached
 * SendOrPostCallback. On completion, the callback wraps the InvokeCompletedEventArgs in a typed
 * event-args object and raises the matching event, whose Result rethrows any failure. The class
 * also shadows Url and UseDefaultCredentials, so default credentials switch on automatically for a
 * localhost endpoint on port 1024 or above. They switch off again when the URL moves away from
 * such an endpoint, unless the caller set them explicitly.
 */
namespace IXVEVO.ZENLELIX.InstanceUpdateCore.HPUFileTransferService {
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="FileTransferServiceSoap", Namespace="http://services.example/ediags/FileTransfer")]
    public partial class FileTransferService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Created on the first GetDownloadContentAsync call and reused for every later one.
        /// </summary>
        private System.Threading.SendOrPostCallback GetDownloadContentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUploadContentOperationCompleted;
        
        /// <summary>
        /// False only while UseDefaultCredentials holds the value turned on automatically for a
        /// local URL; the Url setter reads it to decide whether that automatic value may be undone.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public FileTransferService() {
            this.Url = global::IXVEVO.ZENLELIX.InstanceUpdateCore.Properties.Settings.Default.hpbcsiInstanceUpdateCore_HPUFileTransferService_FileTransferService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                // This assignment goes through the shadowing setter, which marks the flag as
                // explicit, so the next statement must reset it to false to record an automatic
                // value. Swapping the two would make later Url changes keep the credentials.
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // A non-local starting URL counts as an explicit choice, so later moves to or from
                // localhost never change UseDefaultCredentials by themselves.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    // Writes the base property directly so the explicit flag stays false.
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                // Any caller assignment, even of the current value, pins the credentials so the
                // Url setter no longer touches them.
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GetDownloadContentCompletedEventHandler GetDownloadContentCompleted;
        
        /// <remarks/>
        public event GetUploadContentCompletedEventHandler GetUploadContentCompleted;
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.example/ediags/FileTransfer/GetDownloadContent", RequestNamespace="http://services.example/ediags/FileTransfer", ResponseNamespace="http://services.example/ediags/FileTransfer", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute(Namespace="http://services.example/ediags/PackageCatalog", IsNullable=true)]
        public DownloadContent GetDownloadContent(string ContentIds, int LanguageId) {
            // Blocking call. The response element is read in the PackageCatalog namespace that
            // DownloadContent is declared in, not in the service's own namespace. A null element
            // yields null, and faults are thrown from Invoke.
            object[] results = this.Invoke("GetDownloadContent", new object[] {
                        ContentIds,
                        LanguageId});
            return ((DownloadContent)(results[0]));
        }
        
        /// <remarks/>
        public void GetDownloadContentAsync(string ContentIds, int LanguageId) {
            // Delegates with a null userState, so the completion event reports UserState as null.
            this.GetDownloadContentAsync(ContentIds, LanguageId, null);
        }
        
        /// <remarks/>
        public void GetDownloadContentAsync(string ContentIds, int LanguageId, object userState) {
            // Lazy creation keeps one delegate per proxy instead of one per call.
            if ((this.GetDownloadContentOperationCompleted == null)) {
                this.GetDownloadContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDownloadContentOperationCompleted);
            }
            // Returns at once; the callback below runs when the call finishes, with results, error
            // and cancellation packed in its argument.
            this.InvokeAsync("GetDownloadContent", new object[] {
                        ContentIds,
                        LanguageId}, this.GetDownloadContentOperationCompleted, userState);
        }
        
        private void OnGetDownloadContentOperationCompleted(object arg) {
            // Without a subscriber, the outcome, including any error, is discarded.
            if ((this.GetDownloadContentCompleted != null)) {
                // The argument InvokeAsync hands to this callback is an InvokeCompletedEventArgs,
                // which carries the results array, error, cancel flag and user state.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and cancel state are forwarded unchanged; subscribers see them through
                // Result, which throws when either is set.
                this.GetDownloadContentCompleted(this, new GetDownloadContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.example/ediags/FileTransfer/GetUploadContent", RequestNamespace="http://services.example/ediags/FileTransfer", ResponseNamespace="http://services.example/ediags/FileTransfer", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute(Namespace="http://services.example/ediags/FileTransfer/", IsNullable=true)]
        public UploadContent GetUploadContent(string ContentIds, int LanguageId) {
            // Same contract as GetDownloadContent, but here the response element is read in the
            // FileTransfer namespace with a trailing slash, the namespace UploadContent is
            // declared in.
            object[] results = this.Invoke("GetUploadContent", new object[] {
                        ContentIds,
                        LanguageId});
            return ((UploadContent)(results[0]));
        }
        
        /// <remarks/>
        public void GetUploadContentAsync(string ContentIds, int LanguageId) {
            // Delegates with a null userState.
            this.GetUploadContentAsync(ContentIds, LanguageId, null);
        }
        
        /// <remarks/>
        public void GetUploadContentAsync(string ContentIds, int LanguageId, object userState) {
            // Created once and reused, as for the download callback.
            if ((this.GetUploadContentOperationCompleted == null)) {
                this.GetUploadContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUploadContentOperationCompleted);
            }
            this.InvokeAsync("GetUploadContent", new object[] {
                        ContentIds,
                        LanguageId}, this.GetUploadContentOperationCompleted, userState);
        }
        
        private void OnGetUploadContentOperationCompleted(object arg) {
            // As for downloads, the result is dropped when nobody subscribes.
            if ((this.GetUploadContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUploadContentCompleted(this, new GetUploadContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            // Forwards to the base class, which cancels the pending asynchronous call started with
            // the same userState.
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                // Null or empty means no URL yet and counts as not local, without parsing.
                return false;
            }
            // Needs an absolute URL; a relative or malformed one throws UriFormatException here,
            // and so from the constructor or the Url setter.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", global::System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetDownloadContentCompletedEventHandler(object sender, GetDownloadContentCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetDownloadContentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetDownloadContentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DownloadContent Result {
            get {
                // Throws for a failed or cancelled call before results[0] is touched.
                this.RaiseExceptionIfNecessary();
                return ((DownloadContent)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUploadContentCompletedEventHandler(object sender, GetUploadContentCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUploadContentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUploadContentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public UploadContent Result {
            get {
                // Same guard as for DownloadContent.
                this.RaiseExceptionIfNecessary();
                return ((UploadContent)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
