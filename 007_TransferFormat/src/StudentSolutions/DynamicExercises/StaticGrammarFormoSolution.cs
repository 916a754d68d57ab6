/*
 * Looks up, or creates, the text-input solution entry for one page of a grammar-form exercise.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TransferFormat.StudentSolutions.DynamicExercises 
{
	/// <summary>
	/// Summary description for StaticGrammarFormSolution.
	/// </summary>
	[Serializable]
	public class StaticGrammarFormoSolution  : StaticDynamicExerciseSolution
	{
		#region Konstruktor

		public StaticGrammarFormoSolution()
		{
		}

		#endregion
		
		
		#region Methoden
		
		/// <summary>
		/// The ID is the page number as a decimal string, for example page 3 gives "3". The first
		/// matching entry is returned. Otherwise a new TextInputSolution is added and returned, so
		/// repeated calls for the same page return the same object.
		/// </summary>
		public InputElementSolution GetSolutionElement(int iPage)
		{
			InputElementSolution oRetInputElement;
			
			string strID=String.Format("{0}",iPage);
			

			// A null list is created on first use.
			if (this.InputElementSolution==null)
				this.InputElementSolution=new System.Collections.Generic.List<InputElementSolution>();

			foreach(InputElementSolution oInputElementSolution in this.InputElementSolution)
			{
				if (oInputElementSolution.InputElementID.Equals(strID))
				{
					oRetInputElement=oInputElementSolution;
					return oRetInputElement;
				}
			}

			oRetInputElement=new TextInputSolution();
			oRetInputElement.InputElementID=strID;
			this.InputElementSolution.Add(oRetInputElement);
			
			return oRetInputElement;
			
		}
		
		#endregion
	}
}
