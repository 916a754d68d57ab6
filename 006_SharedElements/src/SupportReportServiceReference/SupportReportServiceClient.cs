/*
 * WCF client proxy for the support report service: the constructors choose how the endpoint is
 * configured, and ReportCustomerProblem sends a customer problem report through the channel that
 * ClientBase opens.
 */
namespace SharedElements.SupportReportServiceReference {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SupportReportServiceClient : System.ServiceModel.ClientBase<ISupportReportService>, ISupportReportService {
        
        /// <summary>
        /// Uses the endpoint configured in the application config for the ISupportReportService
        /// contract.
        /// </summary>
        public SupportReportServiceClient() {
        }
        
        public SupportReportServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SupportReportServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SupportReportServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Takes binding and address directly, so no endpoint configuration section is needed.
        /// </summary>
        public SupportReportServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Forwards the report unchanged; any exception from the channel call reaches the caller,
        /// since nothing here catches it.
        /// </summary>
        public void ReportCustomerProblem(LiftServicesShared.Data.CustomerProblemReport oCustomerReport) {
            base.Channel.ReportCustomerProblem(oCustomerReport);
        }
    }
}
