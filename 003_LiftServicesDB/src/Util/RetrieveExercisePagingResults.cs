/*
 * Ties the generic paging result type to a list of Exercise entities, passing the list and paging
 * parameters unchanged to its base.
 */
using System;
using System.Collections.Generic;

using LiftServicesDB.EntityDataModel;


namespace LiftServicesDB.Util
{
	[Serializable ()]
	public class RetrieveExercisePagingResults : RetrievePagingResults <List <Exercise>>
	{
		public RetrieveExercisePagingResults(List <Exercise> oResult, PagingParameters oPagingParameters)
			: base( oResult, oPagingParameters )
		{
		}
	}
}
