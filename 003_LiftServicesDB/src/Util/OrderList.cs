using System.Collections.Generic;
using System.Text;

namespace LiftServicesDB.Util
{
    /// <summary>
    /// List of Class OrderParameter. Special feature: ToString() allows a concatenation of the orderparameters, which can be used to sort entities from the database.
    /// </summary>
    public class OrderList : List<OrderParameter>
    {
        public OrderList()
        {
            
        }
        public OrderList(IEnumerable<OrderParameter> oCollection) :base(oCollection)
        { 
            
        }

        /// <summary>
        /// Return concatenated string in order to set it as parameter for esql-functions like entityCollectionName.OrderBy("{0})", ocOrderList.ToOrderString(typeof(EntityDataModel.ConcreteLearningPlan))).
        /// </summary>
        public override string ToString()
        {
            // The this null check always passes; an empty list yields an empty string.
            StringBuilder oIt = new StringBuilder();
            if (this != null)
            {
                foreach (OrderParameter oOrderParameter in this)
                {
                    if (oIt.Length > 0)
                    {
                        // es sind schon Einträge enthalten...
                        oIt.Append(",");
                    }
                    // Relies on OrderParameter.ToString, without mapping to an entity type, unlike
                    // ToOrderString.
                    oIt.Append(oOrderParameter);
                }
            }
            return oIt.ToString();
        }
    }
}
