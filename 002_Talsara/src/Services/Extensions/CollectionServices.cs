/*
 * Extension methods that filter a sequence down to its items of type T and return them in a new
 * List<T>, keeping their order. One overload is for IEnumerable<object> and the other for the
 * non-generic IEnumerable.
 */
using System.Collections.Generic;

namespace Talsara.Services.Extensions
{
    /// <summary>
    /// Dient zum Bereitstellen von zusätzlichen Serviceeigenschaften für Auflistungen
    /// </summary>
    public static class CollectionServices
    {
        public static List<T> GetAsTypedList<T>(this IEnumerable<object> oCollection)
        {
            List<T> oList = new List<T>();
            foreach (object oItem in oCollection)
            {
                // The is test drops nulls and items of other types. With T = int, [1, "a", null,
                // 2] gives [1, 2].
                if (oItem is T)
                    oList.Add(((T)oItem));
            }
            return oList;
        }

        public static List<T> GetAsTypedList<T>(this System.Collections.IEnumerable oCollection)
        {
            List<T> oList = new List<T>();
            foreach (object oItem in oCollection)
            {
                if (oItem is T)
                    oList.Add(((T)oItem));
            }
            return oList;
        }
    }
}
