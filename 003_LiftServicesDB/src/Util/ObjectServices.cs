/*
 * Turns any object into readable multi-line text. Null values, lists and strings each get their
 * own format. Any other object is expanded one level by reflection over its public properties, and
 * list-valued members are itemized through GetListString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Collections;


namespace LiftServicesDB.Util
{
    public class ObjectServices
    {
        /// <summary>
        /// Every line in the result ends with a newline. The checks run in the order null, IList,
        /// string, then other; a string is not an IList, so it never reaches the list branch.
        /// </summary>
        public static string GetParamsString(string strParamName, object oParamValue)
        {
            StringBuilder oResultBuilder = new StringBuilder();
            IList oList = oParamValue as IList;
            string sText = oParamValue as string;
            if (oParamValue == null)
            {
                oResultBuilder.AppendLine(strParamName + " : <null>");
            }
            else if (oList != null)
            {
                oResultBuilder.Append(GetListString(strParamName, oList, ""));
            }
            else if (sText != null)
            {
                oResultBuilder.AppendLine(strParamName + " : " + sText);
            }
            else
            {

                // Types without public properties, such as int or bool, take the else branch
                // below: GetParamsString("Id", 5) yields one line with the name, the type
                // System.Int32 and 5.
                PropertyInfo[] oProperties = oParamValue.GetType().GetProperties();
                if (oProperties.Length > 0)
                {

                    oResultBuilder.AppendLine(String.Format("{0} (Typ '{1}') :", strParamName, oParamValue.GetType()));
                    foreach (PropertyInfo oProperty in oProperties)
                    {
                        MethodInfo oGetMethodInfo = oProperty.GetGetMethod();
                        // Skips write-only properties and indexers, since an indexer's getter
                        // takes parameters and cannot be invoked without arguments.
                        if (oGetMethodInfo != null
                         && oGetMethodInfo.GetParameters().Length == 0)
                        {
                            object oPropertyValue = oGetMethodInfo.Invoke(oParamValue, null);
                            if (oPropertyValue == null)
                            {
                                // Replacing null with text before the IList test keeps a null
                                // property from being treated as a list.
                                oPropertyValue = "<null>";
                            }

                            // List-valued properties are expanded one level with a two-space
                            // prefix; any other value prints through its own ToString.
                            if (oPropertyValue is IList)
                            {
                                oResultBuilder.Append(GetListString(oProperty.Name, oPropertyValue as IList, "  "));
                            }
                            else
                            {
                                oResultBuilder.AppendLine(String.Format(" - {0} : {1}", oProperty.Name, oPropertyValue)); ;
                            }



                        }


                    }
                }
                else
                {
                    oResultBuilder.AppendLine(String.Format("{0} (Typ '{1}') : {2}", strParamName, oParamValue.GetType(), oParamValue.ToString()));
                }


            }
            return oResultBuilder.ToString();

        }

        /// <summary>
        /// Writes a header with the name, the list's runtime type and its count, then one line per
        /// element showing the element's runtime type and ToString. An empty list produces only the
        /// header, and elements are never expanded further, even when they are lists.
        /// </summary>
        private static string GetListString(string strParamName, IList oList, string strPrefix)
        {
            StringBuilder oResult = new StringBuilder();
            oResult.AppendLine(String.Format(" - {0} vom Typ '{1}' besitzt {2} Elemente", strParamName, oList.GetType(), oList.Count));
            foreach (var item in oList)
            {
                if (item == null)
                {
                    oResult.AppendLine(strPrefix + " - <null>");
                }
                else
                {
                    oResult.AppendLine(strPrefix + " - " + item.GetType() + " : " + item.ToString());
                }
            }
            return oResult.ToString();
        }


    }
}
