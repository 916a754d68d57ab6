using System.ComponentModel;
using System.Text;
using System;

namespace LiftServicesDB.Util
{
    /// <summary>
    /// Extension of class orderList - uses method ToOrderString.
    /// </summary>
    public static class OrderListExtensions
    {
        /// <summary>
        /// Return concatenated string consisting of OrderParameter-objects as string (e.g. &lt;ordername&gt; &lt;asc|desc&gt;) as override to allow sorting in esql-functions.
        /// </summary>
        /// <param name="oThis">OrderList containing Elements of Type OrderParameter</param>
        /// <param name="oType">Type of Entity to Order by -in example Conretelearningplan</param>
        public static string ToOrderString(this OrderList oThis, System.Type oType)
        {
            StringBuilder oIt = new StringBuilder();
            if (oThis != null)
            {
                foreach (OrderParameter oOrderParameter in oThis)
                {
                    // The mapper may return an empty string for a parameter it cannot map for this
                    // type. The separator is only added before a non-empty part, so no leading or
                    // doubled commas appear.
                    string strOrder = OrderParameterMapper.GetOrderStringForType(oOrderParameter, oType);
                    if (oIt.Length > 0 && !String.IsNullOrEmpty(strOrder))
                    {
                        oIt.Append(",");
                    }
                    oIt.Append(strOrder);
                }
            }
            // A null or fully unmappable list still gets a fallback sort, since paging with Skip
            // and Take in Entity SQL requires an ORDER BY.
            if (oIt.Length == 0)
            {
                // These two types are sorted by ExerciseId because the fallback takes ExerciseId
                // for them instead of Id.
                if (oType == typeof(LiftServicesDB.EntityDataModel.ExerciseSeverity) || oType == typeof(LiftServicesDB.EntityDataModel.Exercise2SeriesStructure))
                {
                    oIt.Append(OrderParameterMapper.GetOrderStringForType(new OrderParameter() { Name = "ExerciseId", Direction = ListSortDirection.Ascending }, oType));
                }
                else
                {
                    oIt.Append(OrderParameterMapper.GetOrderStringForType(new OrderParameter() { Name = "Id", Direction = ListSortDirection.Ascending }, oType));
                }
            }
            return oIt.ToString();
        }
    }
}
