/*
 * Builds a crossword grid from an exercise and later shows the evaluation or the solution on it.
 * InitializeCrossword adds one NumberControl or CharacterControl per cell and stores it in that
 * cell's CellObject. DisplayAnalysis and DisplaySolution reach the controls only through
 * CellObject, so InitializeCrossword must run first on the same exercise. DisplayAnalysis walks
 * every word and colours its cells by the word's AnswerState. It uses GetUserAnswer to rebuild the
 * typed word for the tooltips. DisplaySolution reveals the correct letter in every character cell.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SharedElements.Exercise.Crossword.BL;
using SharedElements.Tools;

namespace SharedElements.Exercise.Crossword.GUI
{
    /// <summary>
    /// Interaktionslogik für CrosswordControl.xaml
    /// </summary>
    public partial class CrosswordControl : UserControl
    {
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public CrosswordControl()
        {
            InitializeComponent();
        }

        public void InitializeCrossword(ITransferCrosswordExercise oExercise)
        {
            // BeginInit and EndInit bracket all row, column and child changes so the grid
            // processes them as one batch.
            m_oCrosswordGrid.BeginInit();

            // The definitions are cleared so the grid can be built again for another exercise with
            // a different size.
            m_oCrosswordGrid.RowDefinitions.Clear();
            m_oCrosswordGrid.ColumnDefinitions.Clear();

            for (int i = 0; i < oExercise.NumberOfRows; i++)
            {
                RowDefinition oDef = new RowDefinition();
                oDef.Height = new GridLength(1, GridUnitType.Star);
                m_oCrosswordGrid.RowDefinitions.Add(oDef);
            }

            for (int i = 0; i < oExercise.NumberOfColumns; i++)
            {
                ColumnDefinition oDef = new ColumnDefinition();
                oDef.Width = new GridLength(1, GridUnitType.Star);

                m_oCrosswordGrid.ColumnDefinitions.Add(oDef);
            }

            // Each cell is 40 units because the star rows and columns share the fixed size
            // equally. For example, 10 columns and 8 rows give a 400 by 320 grid of 40 by 40
            // cells.
            m_oCrosswordGrid.Width = (double)(oExercise.NumberOfColumns * 40.0);
            m_oCrosswordGrid.Height = (double)(oExercise.NumberOfRows * 40.0);

            // Every cell gets exactly one control, chosen by IsNumberField.
            foreach (ITransferCellInformation oCell in oExercise.CellInformations.Values)
            {
                if (oCell.IsNumberField)
                {
                    NumberControl oControl = new NumberControl(oExercise);
                    // Storing the control in CellObject is the only link that DisplayAnalysis,
                    // DisplaySolution and GetUserAnswer later use to find it.
                    oCell.CellObject = oControl;

                    m_oCrosswordGrid.Children.Add(oControl);
                    oControl.Row = oCell.Row;
                    oControl.Column = oCell.Column;

                    // One number cell can start both a column word and a row word, so each word
                    // number is copied only when that word exists.
                    if (oCell.ColumnWord != null)
                    {
                        oControl.ColWordNumber = oCell.ColumnWord.Question.Number;
                    }
                    if (oCell.RowWord != null)
                    {
                        oControl.RowWordNumber = oCell.RowWord.Question.Number;
                    }
                }
                else
                {
                    CharacterControl oControl = new CharacterControl(oExercise);
                    // Starting empty makes GetUserAnswer report this cell as "_" until the user
                    // types a letter.
                    oControl.CurrentCharacter = string.Empty;
                    oControl.Margin = new Thickness(5, 5, 5, 5);
                    oControl.ResolutionNumber = oCell.ResolutionNumber;
                    oCell.CellObject = oControl;
                    m_oCrosswordGrid.Children.Add(oControl);

                    oControl.Row = oCell.Row;
                    oControl.Column = oCell.Column;
                }
            }

            m_oCrosswordGrid.EndInit();
        }


        /// <summary>
        /// Zeigt die Auswertung an
        /// </summary>
        public static void DisplayAnalysis(ITransferCrosswordExercise oExercise, bool bPlaySeriell)
        {
            foreach (ITransferCrosswordWord oWord in oExercise.CrosswordWords)
            {
                // In serial mode, a new parallel list is started on the shared storyboard player
                // before each word's cells are updated.
                if (bPlaySeriell)
                {
                    ParallelStoryboardPlayer.Instance.MakeNewParallelList();
                }
                foreach (ITransferCellInformation oCellInfo in oWord.CellList)
                {
                    if (!oCellInfo.IsNumberField)
                    {
                        ICrosswordCharacter oCharacter = oCellInfo.CellObject as ICrosswordCharacter;
                        // A character cell shared by crossing words is visited once per word. The
                        // conditions give HelpDisplayed the highest precedence, then Correct, then
                        // Wrong, so a later word never downgrades a cell. Correct does not replace
                        // HelpDisplayed, and Wrong replaces neither of the other two.
                        if (oWord.AnswerState == WordAnswerState.Correct && oCharacter.WordAnswerState != WordAnswerState.HelpDisplayed)
                        {
                            oCharacter.CorrectCharacter = oCellInfo.CorrectCharacter.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                            oCharacter.WordAnswerState = WordAnswerState.Correct;
                        }
                        else if (oWord.AnswerState == WordAnswerState.HelpDisplayed)
                        {
                            oCharacter.CorrectCharacter = oCellInfo.CorrectCharacter.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                            oCharacter.WordAnswerState = WordAnswerState.HelpDisplayed;
                            oCharacter.TooltipText = "Für dieses Wort hast du dir die Hilfe anzeigen lassen.";
                        }
                        else if (oWord.AnswerState == WordAnswerState.Wrong && oCharacter.WordAnswerState != WordAnswerState.Correct &&
                            oCharacter.WordAnswerState != WordAnswerState.HelpDisplayed)
                        {
                            oCharacter.CorrectCharacter = oCellInfo.CorrectCharacter.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                            oCharacter.WordAnswerState = WordAnswerState.Wrong;
                            // The user answer is rebuilt once for each character cell of a wrong
                            // word.
                            string strUserAnswer = CrosswordControl.GetUserAnswer(oWord);
                            // Blank cells come back as underscores, so removing them leaves
                            // nothing only when no letter was typed. "___" becomes empty and gives
                            // the no-answer tooltip, while "_A_" is shown as typed.
                            if (string.IsNullOrEmpty(strUserAnswer.Trim('_')))
                            {
                                oCharacter.TooltipText = "Hier hast du keine Antwort eingegeben";
                            }
                            else
                            {
                                oCharacter.TooltipText = "Deine Antwort war: " + strUserAnswer;
                            }
                        }
                    }
                    else
                    {
                        // Number cells keep separate states and tooltips for their column word and
                        // their row word.
                        ICrosswordNumber oNumber = oCellInfo.CellObject as ICrosswordNumber;
                        if (oWord.AnswerState == WordAnswerState.Correct)
                        {
                            // Reference equality decides which word this is. Any word that is not
                            // the cell's column word is treated as its row word.
                            if (object.ReferenceEquals(oCellInfo.ColumnWord, oWord))
                            {
                                oNumber.WordAnswerStateCol = WordAnswerState.Correct;
                            }
                            else
                            {
                                oNumber.WordAnswerStateRow = WordAnswerState.Correct;
                            }
                        }
                        else if (oWord.AnswerState == WordAnswerState.HelpDisplayed)
                        {
                            if (object.ReferenceEquals(oCellInfo.ColumnWord, oWord))
                            {
                                oNumber.WordAnswerStateCol = WordAnswerState.HelpDisplayed;
                                oNumber.TooltipTextCol = "Für dieses Wort hast du dir die Hilfe anzeigen lassen.";
                            }
                            else
                            {
                                oNumber.WordAnswerStateRow = WordAnswerState.HelpDisplayed;
                                oNumber.TooltipTextRow = "Für dieses Wort hast du dir die Hilfe anzeigen lassen.";
                            }

                        }
                        else if (oWord.AnswerState == WordAnswerState.Wrong)
                        {
                            // For number cells, the column or row state and tooltip are set for
                            // Wrong with no precedence check, unlike for character cells.
                            string strUserAnswer = CrosswordControl.GetUserAnswer(oWord);
                            if (object.ReferenceEquals(oCellInfo.ColumnWord, oWord))
                            {
                                oNumber.WordAnswerStateCol = WordAnswerState.Wrong;
                                if (string.IsNullOrEmpty(strUserAnswer.Trim('_')))
                                {
                                    oNumber.TooltipTextCol = "Hier hast du keine Antwort eingegeben";
                                }
                                else
                                {
                                    oNumber.TooltipTextCol = "Deine Antwort war: " + strUserAnswer;
                                }
                            }
                            else
                            {
                                oNumber.WordAnswerStateRow = WordAnswerState.Wrong;
                                if (string.IsNullOrEmpty(strUserAnswer.Trim('_')))
                                {
                                    oNumber.TooltipTextRow = "Hier hast du keine Antwort eingegeben";
                                }
                                else
                                {
                                    oNumber.TooltipTextRow = "Deine Antwort war: " + strUserAnswer;
                                }
                            }

                        }
                    }

                }
            }
        }


        /// <summary>
        /// Zeigt die Lösung an
        /// </summary>
        /// <param name="oExercise"></param>
        public static void DisplaySolution(ITransferCrosswordExercise oExercise)
        {
            // All cells are visited, not only those belonging to words. The as-casts skip any
            // CellObject that is neither a character nor a number control.
            foreach (ITransferCellInformation oCellInfo in oExercise.CellInformations.Values)
            {
                ICrosswordCharacter oCharacter = oCellInfo.CellObject as ICrosswordCharacter;
                ICrosswordNumber oNumber = oCellInfo.CellObject as ICrosswordNumber;

                if (!object.ReferenceEquals(oCharacter, null))
                {
                    // The correct letter is upper-cased with the current culture, the same way as
                    // in DisplayAnalysis.
                    oCharacter.CorrectCharacter = oCellInfo.CorrectCharacter.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                    oCharacter.ShowSolution();
                }
                else if (!object.ReferenceEquals(oNumber, null))
                {
                    oNumber.ShowSolution();
                }
            }
        }

        /// <summary>
        /// Ermittelt aus dem übergebenen Wort die User-Antwort
        /// </summary>
        /// <param name="oWord"></param>
        /// <returns></returns>
        private static String GetUserAnswer(ITransferCrosswordWord oWord)
        {
            // The result joins the CurrentCharacter of each CharacterControl in the word's cell
            // order, with "_" for an empty cell. Number cells are skipped. For example, cells A,
            // empty and C give "A_C".
            String strResult = String.Empty;
            foreach (ITransferCellInformation oCell in oWord.CellList)
            {
                if (oCell.CellObject is CharacterControl)
                {
                    String strTmp = (oCell.CellObject as CharacterControl).CurrentCharacter;
                    if (String.IsNullOrEmpty(strTmp))
                    {
                        strResult += "_";
                    }
                    else
                    {
                        strResult += strTmp;
                    }
                }
            }

            return strResult;
        }
    }
}
