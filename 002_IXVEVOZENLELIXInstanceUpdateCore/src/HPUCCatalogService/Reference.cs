namespace IXVEVO.ZENLELIX.InstanceUpdateCore.HPUCCatalogService {

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetCatalogByOidCompletedEventHandler(object sender, GetCatalogByOidCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetOSLanguageCountryIdCompletedEventHandler(object sender, GetOSLanguageCountryIdCompletedEventArgs e);
}
