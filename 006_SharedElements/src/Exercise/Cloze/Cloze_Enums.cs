namespace SharedElements.Exercise.Cloze
{
    /// <summary>
    /// AnswerStateHidden is a separate value from None, the enum default.
    /// </summary>
    public enum ClozeAnswerStatus
    {
        None,
        Correct,
        Wrong,
        Help,
        AnswerStateHidden
    }

    /// <summary>
    /// WrongMarkMissing and WrongMark are separate values, so a missing mark and a wrong mark are
    /// reported apart.
    /// </summary>
    public enum MarkAnswerStatus
    {
        None,
        Correct,
        WrongMarkMissing,
        WrongMark
    }
}
