/*
 * Lists four lesson categories by word class, named in German.
 */
namespace TransferFormat.LanguageDB.Objects
{
    public enum ArenaLessonType
    {
        SUBSTANTIV,
        ADJEKTIV,
        VERB_INFINITIV,
        PARTIZIP_GERUNDIVUM
    }
}
