/*
 * Pairs a result object with its paging parameters in a serializable generic wrapper, plus a
 * subclass that fixes the result to a list of Exercise2SeriesStructure. Paging parameters are
 * stored exactly as passed and may be null.
 */
using System;
using System.Collections.Generic;


namespace LiftServicesDB.Util
{
    [Serializable()]
    public class RetrievePagingResults<T> where T:class ,new()
    {
        private T m_oResult;
        private PagingParameters m_oPagingParameters;

        #region Constructors

        public RetrievePagingResults(T oResult, PagingParameters oPagingParameters)
        {
            // The new() constraint on T makes this fallback possible: for the list subclass a null
            // argument becomes an empty list, so Result.Count is 0 right after construction.
            this.Result = oResult == null ? new T() : oResult;
            this.PagingParameters = oPagingParameters;
        }

        #endregion

        #region Getters

        public PagingParameters PagingParameters { get { return this.m_oPagingParameters; } set { this.m_oPagingParameters = value; } }
        public T Result { get { return this.m_oResult; } set { this.m_oResult = value; } }

        #endregion

    }

    [Serializable()]
    public class RetrieveExercise2SeriesStructurePagingResults : RetrievePagingResults<List<EntityDataModel.Exercise2SeriesStructure>>
    {
        public RetrieveExercise2SeriesStructurePagingResults(List<EntityDataModel.Exercise2SeriesStructure> oResult, PagingParameters oPagingParameters)
            : base(oResult, oPagingParameters)
        {
        }
    }

}
