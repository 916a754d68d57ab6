using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Media;
using TransferFormat.Crossword;

namespace SharedElements.Exercise.Crossword.BL
{
    /// <summary>
    /// Crossword exercise as handed to the view: grid size, cells keyed by string, words, focus and
    /// mouse-over state, and the brushes and font the grid is drawn with.
    /// </summary>
    public interface ITransferCrosswordExercise : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the work instruction used by the system.
        /// </summary>
        /// <value>The work instruction.</value>
        FlowDocument WorkInstruction { get; }

        /// <summary>
        /// Exercise in the transfer format this instance was built from.
        /// </summary>
        CrosswordExercise CrosswordExercise { get; }

        /// <summary>
        /// Gets the cell informations.
        /// </summary>
        /// <value>The cell informations.</value>
        SortedList<string, ITransferCellInformation> CellInformations { get; }

        /// <summary>
        /// Gets a number of columns.
        /// </summary>
        /// <value>The number of columns.</value>
        int NumberOfColumns { get; }

        /// <summary>
        /// Gets a number of rows.
        /// </summary>
        /// <value>The number of rows.</value>
        int NumberOfRows { get; }

        /// <summary>
        /// Gets the word used to resolve the puzzle.
        /// </summary>
        /// <value>The resolution word.</value>
        ITransferCrosswordWord ResolutionWord { get; }

        /// <summary>
        /// Gets or sets the focused word.
        /// </summary>
        /// <value>The focused word.</value>
        ITransferCrosswordWord FocusedWord { get; set; }

        /// <summary>
        /// Gets or sets the mouse over word.
        /// </summary>
        /// <value>The mouse over word.</value>
        ITransferCrosswordWord MouseOverWord { get; set; }

        /// <summary>
        /// Gets the crossword words.
        /// </summary>
        /// <value>The crossword words.</value>
        List<ITransferCrosswordWord> CrosswordWords { get; }

        /// <summary>
        /// Gets the scrollbar color brush.
        /// </summary>
        /// <value>The scrollbar color brush.</value>
        Brush ScrollbarColorBrush { get; }

        /// <summary>
        /// Gets the character box brush.
        /// </summary>
        /// <value>The character box brush.</value>
        Brush CharacterBoxBrush { get; }

        /// <summary>
        /// Gets the solution box brush.
        /// </summary>
        /// <value>The solution box brush.</value>
        Brush SolutionBoxBrush { get; }

        /// <summary>
        /// Gets the character font.
        /// </summary>
        /// <value>The character font.</value>
        System.Windows.Media.FontFamily CharacterFont { get; }

        /// <summary>
        /// Gets the character brush.
        /// </summary>
        /// <value>The character brush.</value>
        Brush CharacterBrush { get; }

        /// <summary>
        /// Gets the image URI of the custom background image defined in the work instruction document. Is null
        /// if the work instruction does not use such an image.
        /// </summary>
        /// <value>The image URI of the custom background image defined in the work instruction document.</value>
        Uri WorkInstructionBackgroundImageUri { get; }

        #endregion
    }
}
