namespace Talsara.Activation.Client.BL
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="IActivationService")]
    public interface IActivationService
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/ActivateCode", ReplyAction="http://tempuri.org/IActivationService/ActivateCodeResponse")]
        string ActivateCode(string strActivation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/RequestReactivation", ReplyAction="http://tempuri.org/IActivationService/RequestReactivationResponse")]
        string RequestReactivation(string strReactivationRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/RequestAdvancedReactivation", ReplyAction="http://tempuri.org/IActivationService/RequestAdvancedReactivationResponse")]
        string RequestAdvancedReactivation(string strReactivationRequest);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/ReactivateCode", ReplyAction="http://tempuri.org/IActivationService/ReactivateCodeResponse")]
        string ReactivateCode(string strCodeReactivation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IActivationService/GetDemoActivateCode", ReplyAction="http://tempuri.org/IActivationService/GetDemoActivateCodeResponse")]
        string GetDemoActivateCode(string strProductCode);
    }
}
