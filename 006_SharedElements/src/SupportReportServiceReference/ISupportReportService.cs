namespace SharedElements.SupportReportServiceReference {
    using LiftServicesShared.ExceptionData;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.lift.telrerio.de", ConfigurationName="SupportReportServiceReference.ISupportReportService")]
    public interface ISupportReportService {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lift.telrerio.de/ISupportReportService/ReportCustomerProblem", ReplyAction="http://www.lift.telrerio.de/ISupportReportService/ReportCustomerProblemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(LiftServicesShared.ExceptionData.FaultData), Action="http://www.lift.telrerio.de/ISupportReportService/ReportCustomerProblemFaultDataFau" +
            "lt", Name="FaultData", Namespace="http://schemas.datacontract.org/2004/07/LiftServicesShared.ExceptionData")]
        [System.ServiceModel.FaultContractAttribute(typeof(LiftServicesShared.ExceptionData.ExpectedFault), Action="http://www.lift.telrerio.de/ISupportReportService/ReportCustomerProblemExpected" +
            "FaultFault", Name="ExpectedFault", Namespace="http://schemas.datacontract.org/2004/07/LiftServicesShared.ExceptionData")]
        void ReportCustomerProblem(LiftServicesShared.Data.CustomerProblemReport oCustomerReport);
    }
}
