namespace SharedElements.Exercise.Crossword.BL
{
    using System;

    using SharedElements.Events;
    using SharedElements.Exercise.Crossword.GUI;

    /// <summary>
    /// The CrosswordCharacter interface.
    /// </summary>
    public interface ICrosswordCharacter : ICrosswordCellable
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets CurrentCharacter.
        /// </summary>
        string CurrentCharacter { get; set; }

        /// <summary>
        /// Gets or sets WordAnswerState.
        /// </summary>
        WordAnswerState WordAnswerState { get; set; }

        /// <summary>
        /// The expected letter for this cell, kept apart from CurrentCharacter, which holds what
        /// was entered.
        /// </summary>
        string CorrectCharacter { get; set; }

        /// <summary>
        /// Gets or sets ResolutionNumber.
        /// </summary>
        int? ResolutionNumber { get; set; }

        /// <summary>
        /// Gets or sets HighlightState.
        /// </summary>
        HighlightState HighlightState { get; set; }

        /// <summary>
        /// Gets a value indicating whether IsCharacterFocused. 
        /// </summary>
        bool IsCharacterFocused { get; }

        #endregion

        /// <summary>
        /// Each cell carries its own tooltip text.
        /// </summary>
        string TooltipText { get; set; }

        #region Other Methods

        event EventHandler<EventArgs> FocusEnter;

        event EventHandler<EventArgs> FocusLeave;

        event EventHandler<EventArgs> MouseEntered;

        event EventHandler<EventArgs> MouseLeaved;

        event EventHandler<EventArgs> MouseHover;

        event EventHandler<EventArgs> TextChanged;

        /// <summary>
        /// Key input is split into three events, for navigation keys, control keys and character
        /// keys. A handler subscribes only to the group it needs.
        /// </summary>
        event EventHandler<CrosswordKeyEventArgs> CrosswordNavigationKeyPressed;

        event EventHandler<CrosswordKeyEventArgs> CrosswordControlKeyPressed;

        /// <summary>
        /// Character keys arrive with CrosswordCharacterEventArgs, and the other two key events
        /// with CrosswordKeyEventArgs.
        /// </summary>
        event EventHandler<CrosswordCharacterEventArgs> CrosswordCharacterKeyPressed;

        event EventHandler<EventArgs> ChangeEditDirection;

        event EventHandler<EventArgs> DisplayWordSolution;

        /// <summary>
        /// bNavBack tells the cell whether focus arrives by moving backwards.
        /// </summary>
        void SetFocus(bool bNavBack);

        void DisableContextMenu();

        /// <summary>
        /// Cells and number labels both declare ShowSolution, each for its own part of the grid.
        /// </summary>
        void ShowSolution();

        #endregion
    }
}
