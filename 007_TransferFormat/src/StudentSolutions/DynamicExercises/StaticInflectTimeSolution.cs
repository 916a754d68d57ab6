using System;
using System.Collections.Generic;
using TransferFormat.StaticDynamicExercises.Objects;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
    /// <summary>
    /// Dynamic Exercis Student Solutions for StaticInflectTime Exercise
    /// </summary>
    [Serializable]
    public class StaticInflectTimeSolution : DynamicTimeExerciseStudentSolution
    {
        public StaticInflectTimeSolution() {}

        #region "Methods"

        /// <summary>
        /// Get the inputSolution with the defined PageIndex, ColumnIndex, RowIndex.
        /// If the solution doesnt exists new one should be created with the answer ""
        /// </summary>
        /// <return></return>
        public InputElementSolution GetSolutionElement(int iPage, int iColumn, int iRow)
        {
            string strID = string.Format("{0}_{1}_{2}", iPage, iColumn, iRow);
            
            if(InputElementSolution == null)
                InputElementSolution = new List<InputElementSolution>();

            foreach (InputElementSolution oSolution in InputElementSolution)
            {
                // Any stored solution with a null InputElementID makes this comparison throw.
                if (oSolution.InputElementID.Equals(strID))
                {
                    return oSolution;
                }
            }

            //if element with inputIDs wasnt found as solution --> create new one
            TextInputSolution oNewSolution = new TextInputSolution();
            oNewSolution.InputElementID = strID;
            
            InputElementSolution.Add(oNewSolution);
            
            return oNewSolution;
            
        }

        #endregion
    }
}
