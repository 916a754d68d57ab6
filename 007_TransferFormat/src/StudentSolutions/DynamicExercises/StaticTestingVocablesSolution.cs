/*
 * Stores a student's answers to a static vocabulary test as a list of input element solutions.
 * Each answer is keyed by an ID built from a page number and a translation count, and
 * GetSolutionElement finds the entry for an ID or creates it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using TransferFormat.StaticDynamicExercises.Objects;
using TransferFormat.DynamicExercises;
using System.Windows;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
    [Serializable()]
    public class StaticTestingVocablesSolution : StaticDynamicExerciseSolution
    {
        public StaticTestingVocablesSolution()
        {
        }
        /// <summary>
        /// Builds the ID "{iPage}_{iTranslationsCount}", so page 2 with count 3 gives "2_3".
        /// Repeated calls with the same arguments return the same stored object.
        /// </summary>
        public InputElementSolution GetSolutionElement(int iPage, int iTranslationsCount)
        {
            string strElementID = string.Format("{0}_{1}", iPage, iTranslationsCount);
            // Creates the list lazily, so lookup also works on an instance whose list was never
            // set.
            if (InputElementSolution == null)
            {
                InputElementSolution = new System.Collections.Generic.List<InputElementSolution>();
            }
            foreach (InputElementSolution oExpression in InputElementSolution)
            {
                if (oExpression.InputElementID.Equals(strElementID))
                {
                    return oExpression;
                }
            }
            // When no entry matches, a new TextInputSolution is added with the ID, so later calls
            // find it.
            TextInputSolution oNewTextInput = new TextInputSolution();
            oNewTextInput.InputElementID = strElementID;
            this.InputElementSolution.Add(oNewTextInput);
            return oNewTextInput;
        }
    }
}
