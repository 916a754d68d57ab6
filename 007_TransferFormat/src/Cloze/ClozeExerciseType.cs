/*
 * Names the kinds of cloze exercise; it is serializable, and None is the default value 0.
 */
using System;

namespace TransferFormat.Cloze
{
    /// <summary>
    /// Type of Clozeexercise
    /// </summary>
    [Serializable]
    public enum ClozeExerciseType
    {
        None,
        MarkerExercise,
        ClozeExercise,
        SelectboxExercise,
        DragDropExercise
    }
}
