using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using TransferFormat;




[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[ServiceContractAttribute(ConfigurationName = "ITrainerContentLoaderService")]
public interface ITrainerContentLoaderService
{

    [OperationContractAttribute(Action = "http://tempuri.org/ITrainerContentLoaderService/DoLoadTrainerContent", ReplyAction = "http://tempuri.org/ITrainerContentLoaderService/DoLoadTrainerContentResponse")]
    void DoLoadTrainerContent(TrainerStartAction oStartAction);
}

[DebuggerStepThrough()]
[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class TrainerContentLoaderServiceClient : ClientBase<ITrainerContentLoaderService>, ITrainerContentLoaderService
{

    public TrainerContentLoaderServiceClient()
    {
    }

    public TrainerContentLoaderServiceClient(string endpointConfigurationName) :
        base(endpointConfigurationName)
    {
    }

    public TrainerContentLoaderServiceClient(string endpointConfigurationName, string remoteAddress) :
        base(endpointConfigurationName, remoteAddress)
    {
    }

    public TrainerContentLoaderServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
        base(endpointConfigurationName, remoteAddress)
    {
    }

    public TrainerContentLoaderServiceClient(Binding binding, EndpointAddress remoteAddress) :
        base(binding, remoteAddress)
    {
    }



    public void DoLoadTrainerContent(TrainerStartAction oStartAction)
    {
        base.Channel.DoLoadTrainerContent(oStartAction);
    }
}
