namespace LiftServicesDB.Util
{
    /// <summary>
    /// Kinds of e-mail notifications; the numbers are set by hand, so keep them stable.
    /// </summary>
    public enum EmailActionCode
    {
        /// <summary>
        /// hier gibt's kein Mapping in den Framework enums
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// ExerciseUploaded2AssignedSubject: Übung von einem Schüler in einen zugeordneten Authorenpool hochgeladen
        /// </summary>
        ExerciseUploaded2AssignedSubject = 1,

        /// <summary>
        /// ExerciseStateChangedInAssignedSubject: Der Status einer Schülerübung in einem zugeordneten Authorenpool geändert
        /// </summary>
        ExerciseStateChangedInAssignedSubject = 2,

        /// <summary>
        /// ExerciseStateChangedInOwnExercise: Der Status einer eigenen Übung verändert
        /// </summary>
        ExerciseStateChangedInOwnExercise = 3,

        /// <summary>
        /// ExerciseCommentChangedInAssignedSubject: ein Kommentar in einer Schülerübung in einem zugeordneten Authorenpool geändert
        /// </summary>
        ExerciseCommentChangedInAssignedSubject = 4,

        /// <summary>
        /// ExerciseCommentChangedInOwnExercise: ein Kommentar in einer eigenen Übung geändert
        /// </summary>
        ExerciseCommentChangedInOwnExercise = 5,

        /// <summary>
        /// LPTCreatedInAssignedSubject: in einem zugeordneten Authorenpool wurde ein Lernplantest erstellt
        /// </summary>
        LPTCreatedInAssignedSubject = 6,

        /// <summary>
        /// OwnExerciseMoved: Eine Schülerübung wird in einen eigenen Authorenpool verschoben
        /// </summary>
        OwnExerciseMoved = 7,

        /// <summary>
        /// The last two codes have no friendly name or description.
        /// </summary>
        NewReactivationSupport = 8,

        ExtensionOfDocumentAbo = 9
    }
}
