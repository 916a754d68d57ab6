namespace ActivationTransfer.Errors
{
    /// <summary>
    /// Fehlerarten einer Aktivierung (Client und Aktivierungsserver).
    /// </summary>
    public enum ErrorType
    {
        GeneralError,
        ParseError,
        ActivationCodeInvalid,
        SourceCountExceeded,
        SourceCountExceededAdvanced,
        ACTIVATION_ERROR_form_client_activation,
        ACTIVATION_ERROR_could_not_connect_activation_server
    }
}
