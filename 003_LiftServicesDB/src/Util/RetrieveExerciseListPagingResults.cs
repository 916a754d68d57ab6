using System;
using System.Collections.Generic;

using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Util
{
    /// <summary>
    /// Encapsulates a paging result, which is a list of vw_ExerciseList and supplemental PagingParameters
    /// </summary>
    [Serializable]
    public class RetrieveExerciseListPagingResults : RetrievePagingResults<List<vw_ExerciseList>>
    {
        /// <summary>
        /// A closed generic subclass, so the paging result for exercise lists has a concrete type
        /// name for serialization.
        /// </summary>
        public RetrieveExerciseListPagingResults(List<vw_ExerciseList> oResult, PagingParameters oPagingParameters) : base(oResult, oPagingParameters) { }
    }
}
