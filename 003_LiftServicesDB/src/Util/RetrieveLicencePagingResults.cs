using LiftServicesDB.EntityDataModel;
using System.Collections.Generic;

namespace LiftServicesDB.Util
{
    /// <summary>
    /// class to represent paging results
    /// </summary>
    [global::System.Serializable()]
    public class RetrieveLicencePagingResults : RetrievePagingResults<List<Licence>>
    {
        /// <summary>
        /// ctor with initial values
        /// </summary>
        /// <param name="oResult"></param>
        /// <param name="oPagingParameters"></param>
        public RetrieveLicencePagingResults(List<Licence> oResult, PagingParameters oPagingParameters)
            : base(oResult, oPagingParameters) { }
    }
}
