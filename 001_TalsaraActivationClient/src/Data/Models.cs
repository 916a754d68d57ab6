/*
 * Result codes and icon choices for the activation dialogs and the process outcome, passed between
 * the UI factory and its callers.
 */
namespace Talsara.Activation.Client.Data
{
    public enum ActivationDialogAction
    {
        None,
        ActivateCode,
        EmailActivation,
        EnterAdditionalCode,
        Close,
        StartApplication,
        Authentify
    }

    public enum ProcessResult
    {
        None,
        OK,
        StartApplication,
        EndActivation,
        NoActivation,
        WrongActivationVersion
    }

    public enum ActivationMessageIcon
    {
        Information,
        Warning,
        Error
    }
}
