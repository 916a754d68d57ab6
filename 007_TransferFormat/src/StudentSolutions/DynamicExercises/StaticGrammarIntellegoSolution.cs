using System;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
    /// <summary>
    /// Die Lösung einer Übung der Klasse 815 (Rulebuilding)
    /// </summary>
    [Serializable]
    public class StaticGrammarIntellegoSolution : StaticDynamicExerciseSolution
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public StaticGrammarIntellegoSolution()
        {

        }

        /// <summary>
        /// Gibt das Lösungselement an einer bestimmten Seite an der bestimmten Position im Container zurück
        /// </summary>
        /// <param name="iCurrentPage">Seite auf der sich der Container befindet</param>
        /// <param name="iSolutionIndex">Position im Container</param>
        /// <returns>InputElementSolution mit dem gewünschten Index</returns>
        public InputElementSolution GetSolutionElement(int iCurrentPage, int iSolutionIndex)
        {
            // ID has the form page_index, for example page 2 index 3 gives "2_3".
            String strID = string.Format("{0}_{1}", iCurrentPage, iSolutionIndex);
            if (this.InputElementSolution == null)
            {
                this.InputElementSolution = new System.Collections.Generic.List<InputElementSolution>();
            }

            foreach (InputElementSolution oInputElement in this.InputElementSolution)
            {
                // Throws if a stored element has a null InputElementID.
                if (oInputElement.InputElementID.Equals(strID))
                    return oInputElement;
            }

            // Missing elements are created as TextInputSolution and added, so repeated calls
            // return the same instance.
            TextInputSolution oSolutionElement = new TextInputSolution();
            oSolutionElement.InputElementID = strID;
            this.InputElementSolution.Add(oSolutionElement);
            return oSolutionElement;
        }
    }
}
