using System.ComponentModel;

namespace SharedElements.Exercise.Dictation
{
    /// <summary>
    /// Parent of a dictation editor; raises PropertyChanged so the view follows DictationText as it
    /// changes.
    /// </summary>
    public interface IDictationParent : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the dictation text.
        /// </summary>
        /// <value>The dictation text.</value>
        string DictationText { get; set; }

        #region Methods

        /// <summary>
        /// Undo and Redo change DictationText, so a change notification follows them.
        /// </summary>
        void Undo();
        void Redo();

        #endregion
    }
}
