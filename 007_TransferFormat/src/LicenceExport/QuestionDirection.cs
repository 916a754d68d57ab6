/*
 * Gives whether a question runs native to foreign language or back.
 */
namespace TransferFormat.LicenceExport
{
    public enum QuestionDirection
    {
        None,
        NativeLanguage2ForeignLanguage,
        ForeignLanguage2NativeLanguage
    }
}
