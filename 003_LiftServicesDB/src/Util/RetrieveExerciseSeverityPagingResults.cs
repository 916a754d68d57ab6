/*
 * Closes the generic `RetrievePagingResults` over `List<ExerciseSeverity>` to give a concrete
 * serializable type. The constructor only forwards the result list and paging parameters to the
 * base.
 */
#region

using System;
using System.Collections.Generic;
using LiftServicesDB.EntityDataModel;

#endregion

namespace LiftServicesDB.Util
{
	[Serializable]
	public class RetrieveExerciseSeverityPagingResults : RetrievePagingResults<List<ExerciseSeverity>>
	{
		public RetrieveExerciseSeverityPagingResults(List<ExerciseSeverity> oResult,
			PagingParameters oPagingParameters) : base(oResult, oPagingParameters)
		{
		}
	}
}
