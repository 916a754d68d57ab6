using System;
using System.Windows;
using TransferFormat;

namespace SharedElements
{
    public partial class FormulaEditor : Window
    {
        public FormulaEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameterless constructor runs first so the control exists before the formula is
        /// loaded into it.
        /// </summary>
        public FormulaEditor(string strMathMlCode) : this()
        {
            m_oFormulaEditorControl.LoadXML(strMathMlCode);
        }

        /// <summary>
        /// Used for LoadBitmaps in Client. Simply calls the according method of the internal object
        /// m_oFormulaEditorControl.
        /// </summary>
        /// <param name="fFontsize">Sets the font size of the mathml formula.</param>
        /// <returns>Bitmap</returns>
        public System.Drawing.Bitmap GetFormulaBitmap(float fFontsize)
        {
            // The font size is passed through unchanged; the bitmap comes from the embedded editor
            // control.
            return m_oFormulaEditorControl.GetFormulaBitmap(fFontsize);
        }

        /// <summary>
        /// Used to load mathml formulas in Client. Simply calls the according method of the internal
        /// object m_oFormulaEditorControl.
        /// </summary>
        /// <returns>String with mathml formula.</returns>
        public string GetFormulaMathMl()
        {
            return m_oFormulaEditorControl.GetFormulaMathMl();
        }

        /// <summary>
        /// Used to set enabling in Generator.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<StudentToolEnabling> StudentToolsEnabling
        {
            // Write-only: the window stores nothing itself and forwards the collection to the
            // control on every assignment.
            set
            {
                m_oFormulaEditorControl.StudentToolsEnabling = value;
            }
        }


    }
}
