using System;
using System.Windows.Documents;

namespace SharedElements.Exercise.Crossword.BL
{
    /// <summary>
    /// An ITransferCrosswordQuestion operates as the question for a crossword word. So
    /// a crossword word refers to a question which holds a "Number", "Question" and a "QuestionObject"
    /// which is the reference to the current question entity.
    /// The Transfer Crossword Question can be used in collections.
    /// </summary>
    public interface ITransferCrosswordQuestion : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>The number.</value>
        int Number { get; set; }

        /// <summary>
        /// Gets or sets the question.
        /// </summary>
        /// <value>The question.</value>
        FlowDocument Question { get; set; }

        /// <summary>
        /// Gets or sets the question object.
        /// </summary>
        /// <value>The question object.</value>
        IQuestionable QuestionObject { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Registers for gui events.
        /// </summary>
        void RegisterGUIEvents();

        /// <summary>
        /// Deregisters from gui events.
        /// </summary>
        void DeregisterGUIEvents();

        #endregion
    }
}
