/*
 * Holds string constants that name the storyboards for cloze, drop-target and crossword
 * animations. Only the string values matter when a storyboard is looked up, not the constant
 * names. Because these are const, their values are compiled into every assembly that uses them, so
 * changing one means rebuilding those callers.
 */
namespace SharedElements.Tools
{
    /// <summary>
    /// This class contains constants that are names of storyboard which are used to trigger certain
    /// animations. 
    /// </summary>
    public static class WPFStoryboardNames
    {
        #region statics

        ///<summary>
        /// Cloze Breach
        ///</summary>
        public const string Cloze_Breach_OnCorrectAnswer = "OnCorrectAnswer";
        /// <summary>
        /// Shares the value "OnWrongAnswer" with DropTarget_OnWrongAnswerDragElement, so changing
        /// one without the other makes the two names refer to different storyboards.
        /// </summary>
        public const string Cloze_Breach_OnWrongAnswer = "OnWrongAnswer";
        public const string Cloze_Breach_OnUserDisplaySolutions = "OnUserDisplaySolutions";
        public const string Cloze_Breach_OnDisplaySolutions = "OnDisplaySolutions";
        public const string Cloze_Breach_OnMouseOverWithDragElement = "OnMouseOverWithDragElement";
        /// <summary>
        /// Unlike the crossword values below, the drop-target values carry no prefix, so they can
        /// coincide with cloze values.
        /// </summary>
        public const string DropTarget_OnNoAnswerStateDragElement = "OnNoAnswerState";
        public const string DropTarget_OnWrongAnswerDragElement = "OnWrongAnswer";
        public const string Cloze_Breach_OnUndefinedState = "OnUndefinedState";
        public const string Cloze_Breach_OnDisplayBlack = "OnDisplayBlack";

        /// <summary>
        /// Crossword Word
        /// </summary>
        public const string Crossword_Character_OnGotFocus = "CrosswordCharacter_OnGotFocus";
        /// <summary>
        /// The focus, mouse-over and normal names for a character line up with the three
        /// HighlightState values Focused, MouseOver and Normal.
        /// </summary>
        public const string Crossword_Character_OnMouseEnter = "CrosswordCharacter_OnMouseEnter";
        public const string Crossword_Character_OnNormalState = "CrosswordCharacter_OnNormalState";
        /// <summary>
        /// These match WordAnswerState Correct, Wrong and HelpDisplayed by name. NotAnswered has no
        /// counterpart here, and OnShowSolution has none in the enum.
        /// </summary>
        public const string Crossword_Character_OnCorrectAnswer = "CrosswordCharacter_OnCorrectAnswer";
        public const string Crossword_Character_OnWrongAnswer = "CrosswordCharacter_OnWrongAnswer";
        public const string Crossword_Character_OnHelpDisplayed = "CrosswordCharacter_OnHelpDisplayed";
        public const string Crossword_Character_OnShowSolution = "CrosswordCharacter_OnShowSolution";

        public const string Crossword_Question_OnGotFocus = "CrosswordQuestion_OnGotFocus";
        public const string Crossword_Question_OnMouseEnter = "CrosswordQuestion_OnMouseEnter";
        public const string Crossword_Question_OnNormalState = "CrosswordQuestion_OnNormalState";

        /// <summary>
        /// The values differ from the constant names: OnGotFocus maps to OnFocusedRow and
        /// OnMouseEnter to OnMouseOverRow, so search by value.
        /// </summary>
        public const string Crossword_RowNumber_OnGotFocus = "CrosswordNumber_OnFocusedRow";
        public const string Crossword_RowNumber_OnMouseEnter = "CrosswordNumber_OnMouseOverRow";
        public const string Crossword_RowNumber_OnNormalState = "CrosswordNumber_OnNormalStateRow";

        /// <summary>
        /// Each column value is the row value with Col in place of Row; for example,
        /// CrosswordNumber_OnFocusedRow becomes CrosswordNumber_OnFocusedCol.
        /// </summary>
        public const string Crossword_ColNumber_OnGotFocus = "CrosswordNumber_OnFocusedCol";
        public const string Crossword_ColNumber_OnMouseEnter = "CrosswordNumber_OnMouseOverCol";
        public const string Crossword_ColNumber_OnNormalState = "CrosswordNumber_OnNormalStateCol";

        public const string Crossword_RowNumber_OnCorrectAnswer = "CrosswordNumber_OnCorrectAnswerRow";
        public const string Crossword_RowNumber_OnWrongAnswer = "CrosswordNumber_OnWrongAnswerRow";
        public const string Crossword_RowNumber_OnShowSolution = "CrosswordNumber_OnShowSolutionRow";
        public const string Crossword_RowNumber_OnHelpDisplayed = "CrosswordNumber_OnHelpDisplayedRow";

        public const string Crossword_ColNumber_OnCorrectAnswer = "CrosswordNumber_OnCorrectAnswerCol";
        public const string Crossword_ColNumber_OnWrongAnswer = "CrosswordNumber_OnWrongAnswerCol";
        public const string Crossword_ColNumber_OnShowSolution = "CrosswordNumber_OnShowSolutionCol";
        public const string Crossword_ColNumber_OnHelpDisplayed = "CrosswordNumber_OnHelpDisplayedCol";

        #endregion
    }
}
