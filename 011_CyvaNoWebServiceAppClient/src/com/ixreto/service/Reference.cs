/*
 * A SOAP client for the application service, with two data classes that the XML serializer fills
 * from responses. Each remote operation has three forms. A blocking method passes its arguments to
 * Invoke, and a Begin/End pair goes through BeginInvoke and EndInvoke. Each result is the first
 * element of the returned array, cast to the operation's type. The constructor sets a default
 * endpoint address that callers may replace before calling.
 */
namespace CyvaNo.WebService.AppClient.com.ixreto.service {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The debugger steps over these members, and the "code" category keeps the class out of the
    /// visual designer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AppClientServiceSoap", Namespace="http://service.ixreto.com/AppClientService/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]
    public class AppClientService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public AppClientService() {
            // A caller can set Url to a different address before the first call to target another
            // server.
            this.Url = "http://service.ixreto.com/AppClientservice.asmx";
        }
        
        /// <summary>
        /// Document/literal wrapped style puts the parameters in an element named after the
        /// operation, in the request namespace; the first string is sent as the SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.ixreto.com/AppClientService/GetSoftInfoByID", RequestNamespace="http://service.ixreto.com/AppClientService/", ResponseNamespace="http://service.ixreto.com/AppClientService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SoftInfo GetSoftInfoByID(string softID) {
            // Arguments are matched to the method's parameters by position, so the array order
            // must follow the parameter list.
            object[] results = this.Invoke("GetSoftInfoByID", new object[] {
                        softID});
            // results[0] holds the deserialized return value; if the response has no element, this
            // is null.
            return ((SoftInfo)(results[0]));
        }
        
        /// <summary>
        /// The call runs in the background; the callback fires on completion, and
        /// EndGetSoftInfoByID must then be given this IAsyncResult to get the value.
        /// </summary>
        public System.IAsyncResult BeginGetSoftInfoByID(string softID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSoftInfoByID", new object[] {
                        softID}, callback, asyncState);
        }
        
        public SoftInfo EndGetSoftInfoByID(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any exception from the remote call, so errors surface here rather
            // than in Begin.
            object[] results = this.EndInvoke(asyncResult);
            return ((SoftInfo)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.ixreto.com/AppClientService/GetLatestUpdateInfoByName", RequestNamespace="http://service.ixreto.com/AppClientService/", ResponseNamespace="http://service.ixreto.com/AppClientService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateInfo GetLatestUpdateInfoByName(string name) {
            // UpdateForm uses this operation for the newest update of a product.
            object[] results = this.Invoke("GetLatestUpdateInfoByName", new object[] {
                        name});
            return ((UpdateInfo)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLatestUpdateInfoByName(string name, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLatestUpdateInfoByName", new object[] {
                        name}, callback, asyncState);
        }
        
        public UpdateInfo EndGetLatestUpdateInfoByName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateInfo)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.ixreto.com/AppClientService/GetAllUpdateInfoByName", RequestNamespace="http://service.ixreto.com/AppClientService/", ResponseNamespace="http://service.ixreto.com/AppClientService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object[] GetAllUpdateInfoByName(string name) {
            object[] results = this.Invoke("GetAllUpdateInfoByName", new object[] {
                        name});
            // Elements come back untyped, so callers must cast each one themselves.
            return ((object[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllUpdateInfoByName(string name, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllUpdateInfoByName", new object[] {
                        name}, callback, asyncState);
        }
        
        public object[] EndGetAllUpdateInfoByName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.ixreto.com/AppClientService/GetCurrentVersionUpdateInfo", RequestNamespace="http://service.ixreto.com/AppClientService/", ResponseNamespace="http://service.ixreto.com/AppClientService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateInfo GetCurrentVersionUpdateInfo(string name, string version) {
            // name then version, matching the parameter order; UpdateForm calls this for the
            // currently installed version.
            object[] results = this.Invoke("GetCurrentVersionUpdateInfo", new object[] {
                        name,
                        version});
            return ((UpdateInfo)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCurrentVersionUpdateInfo(string name, string version, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCurrentVersionUpdateInfo", new object[] {
                        name,
                        version}, callback, asyncState);
        }
        
        public UpdateInfo EndGetCurrentVersionUpdateInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateInfo)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.ixreto.com/AppClientService/AddCustomer", RequestNamespace="http://service.ixreto.com/AppClientService/", ResponseNamespace="http://service.ixreto.com/AppClientService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddCustomer(string name, string softId, string userId, string password, string phone, string region, string address, string postcode, string company, string type, string email, string fax) {
            // Twelve strings are passed by position. Reordering the parameters without also
            // reordering this array would send values under the wrong names.
            object[] results = this.Invoke("AddCustomer", new object[] {
                        name,
                        softId,
                        userId,
                        password,
                        phone,
                        region,
                        address,
                        postcode,
                        company,
                        type,
                        email,
                        fax});
            // The return value is unboxed to int; a missing value would make this cast throw.
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginAddCustomer(string name, string softId, string userId, string password, string phone, string region, string address, string postcode, string company, string type, string email, string fax, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddCustomer", new object[] {
                        name,
                        softId,
                        userId,
                        password,
                        phone,
                        region,
                        address,
                        postcode,
                        company,
                        type,
                        email,
                        fax}, callback, asyncState);
        }
        
        public int EndAddCustomer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
    }
    
    /// <summary>
    /// Each public field becomes a child element of the same name, in the service namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.ixreto.com/AppClientService/")]
    public class SoftInfo {
        public string SerialID;
        
        public string Name;
        
        public string Version;
        
        public string Category;
        
        public string Manufacture;
        
        public string Producer;
        
        /// <summary>
        /// Serialized as a double, so a missing or non-numeric value fails deserialization.
        /// </summary>
        public double Price;
    }
    
    /// <summary>
    /// The response shape for the three update operations; UpdateForm reads its four string fields.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://service.ixreto.com/AppClientService/")]
    public class UpdateInfo {
        /// <summary>
        /// Compared as plain text by UpdateForm.HasUpdateVersion, not parsed as a version number.
        /// </summary>
        public string Version;
        
        /// <summary>
        /// Kept as text, not a DateTime, and shown in the form as received.
        /// </summary>
        public string UpdateTime;
        
        public string Detail;
        
        /// <summary>
        /// UpdateForm opens this only when it is an absolute http or https address.
        /// </summary>
        public string DownloadUrl;
        
        /// <summary>
        /// UpdateForm never reads this field.
        /// </summary>
        public int Flag;
    }
}
