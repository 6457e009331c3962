#pragma warning disable 1591

namespace VSFBEditor.PSLEWsir {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PSLEWsir.PSLELICWSSoap")]
    public interface PSLELICWSSoap {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetLicense", ReplyAction="*")]
        VSFBEditor.PSLEWsir.GetLicenseResponse GetLicense(VSFBEditor.PSLEWsir.GetLicenseRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetLicense", ReplyAction="*")]
        System.Threading.Tasks.Task<VSFBEditor.PSLEWsir.GetLicenseResponse> GetLicenseAsync(VSFBEditor.PSLEWsir.GetLicenseRequest request);
    }
}
namespace VSFBEditor.PSLEWsir {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetLicenseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLicense", Namespace="http://tempuri.org/", Order=0)]
        public VSFBEditor.PSLEWsir.GetLicenseRequestBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetLicenseRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string pGUID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pMACID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string pSite;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetLicenseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLicenseResponse", Namespace="http://tempuri.org/", Order=0)]
        public VSFBEditor.PSLEWsir.GetLicenseResponseBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetLicenseResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetLicenseResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PSLELICWSSoapClient : System.ServiceModel.ClientBase<VSFBEditor.PSLEWsir.PSLELICWSSoap>, VSFBEditor.PSLEWsir.PSLELICWSSoap {
        
        public PSLELICWSSoapClient() {
        }
        
        public PSLELICWSSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PSLELICWSSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PSLELICWSSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PSLELICWSSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VSFBEditor.PSLEWsir.GetLicenseResponse VSFBEditor.PSLEWsir.PSLELICWSSoap.GetLicense(VSFBEditor.PSLEWsir.GetLicenseRequest request) {
            return base.Channel.GetLicense(request);
        }
        
        public string GetLicense(string pGUID, string pMACID, string pSite) {
            VSFBEditor.PSLEWsir.GetLicenseRequest inValue = new VSFBEditor.PSLEWsir.GetLicenseRequest();
            inValue.Body = new VSFBEditor.PSLEWsir.GetLicenseRequestBody();
            inValue.Body.pGUID = pGUID;
            inValue.Body.pMACID = pMACID;
            inValue.Body.pSite = pSite;
            VSFBEditor.PSLEWsir.GetLicenseResponse retVal = ((VSFBEditor.PSLEWsir.PSLELICWSSoap)(this)).GetLicense(inValue);
            return retVal.Body.GetLicenseResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<VSFBEditor.PSLEWsir.GetLicenseResponse> VSFBEditor.PSLEWsir.PSLELICWSSoap.GetLicenseAsync(VSFBEditor.PSLEWsir.GetLicenseRequest request) {
            return base.Channel.GetLicenseAsync(request);
        }
        
        public System.Threading.Tasks.Task<VSFBEditor.PSLEWsir.GetLicenseResponse> GetLicenseAsync(string pGUID, string pMACID, string pSite) {
            VSFBEditor.PSLEWsir.GetLicenseRequest inValue = new VSFBEditor.PSLEWsir.GetLicenseRequest();
            inValue.Body = new VSFBEditor.PSLEWsir.GetLicenseRequestBody();
            inValue.Body.pGUID = pGUID;
            inValue.Body.pMACID = pMACID;
            inValue.Body.pSite = pSite;
            return ((VSFBEditor.PSLEWsir.PSLELICWSSoap)(this)).GetLicenseAsync(inValue);
        }
    }
}
#pragma warning restore 1591
