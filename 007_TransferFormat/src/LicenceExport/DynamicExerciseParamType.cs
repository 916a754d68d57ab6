/*
 * Lists word classes, with None as the default zero value.
 */
namespace TransferFormat.LicenceExport
{
    public enum DynamicExerciseParamType
    {
        None,
        Substantive,
        Pronoun,
        Adjective,
        Verb,
        Participle
    }
}
