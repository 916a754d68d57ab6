using System;
using System.Collections.Generic;
using System.Reflection;

namespace Talsara.Services.Tools
{
    public class ReflectionServices
    {
        /// <summary>
        /// Führt eine Methode eines Objektes aus.
        /// </summary>
        /// <param name="obj">Das Objekt.</param>
        /// <param name="strMethodname">Der Methodenname.</param>
        /// <param name="oParams">Die Parameter.</param>
        /// <returns>Der Rückgabewert der Methode.</returns>
        public static object Invoke(object obj, string strMethodname, params object[] oParams)
        {
            // GetMethod by name alone finds public methods only and throws AmbiguousMatchException
            // when the name is overloaded.
            MethodInfo oMethod =
                obj.GetType().GetMethod(strMethodname);
            if (oMethod != null)
            {
                return oMethod.Invoke(obj, oParams);
            }
            throw new ArgumentException("Die Methode '" + strMethodname + "' existiert nicht auf dem Objekt des Typs: " + obj.GetType());
        }


        /// <summary>
        /// Erzeugt ein neues Objekt eines bestimmten Typs.
        /// </summary>
        /// <param name="oType">Der Typ.</param>
        /// <param name="oParams">Die Parameter des Konsturktors</param>
        /// <returns>Das neue Objekt.</returns>
        public static object CreateObject(Type oType, params object[] oParams)
        {
            // Constructor lookup is by the runtime types of the arguments, so an argument of a
            // derived type does not match a constructor declared for its base type.
            List<Type> oParamTypes = new List<Type>();
            foreach (object oParam in oParams)
            {
                // A null argument is looked up as type object, so only a constructor with an
                // object parameter in that position can be found.
                if (oParam == null)
                {
                    oParamTypes.Add(typeof(object));
                }
                else
                {
                    oParamTypes.Add(oParam.GetType());
                }
            }


            ConstructorInfo oConstructor = oType.GetConstructor(oParamTypes.ToArray());
            if (oConstructor != null)
            {
                return oConstructor.Invoke(oParams);

            }
            // When no constructor matches, null is returned instead of throwing, unlike Invoke.
            return null;
        }
    }
}
