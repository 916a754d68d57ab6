using System;
using System.Text;
using System.Reflection;

namespace Talsara.Services.Tools
{
    /// <summary>
    /// Diese Klasse ermöglicht das dynamische Erstellen einer Objektinstanz einer Klasse aus einer bestimmten Assembly. 
    /// Verwenden Sie hierzu die überladenen Methoden CreateInstance.
    /// </summary>
    public class CompositeServices
    {
        #region Konstruktoren

        /// <summary>
        /// Liefert eine Instanz eines Objektes der Klasse, deren Name als Argument übergeben wurde.
        /// </summary>
        /// <param name="strAssembly">Name der Managed-DLL, in der die Klasse gesucht wird.</param>
        /// <param name="strClassname">Name der Klasse</param>
        /// <param name="oParams">Übergibt die Parameter, die für den entsprechenden Konstruktoraufruf notwendig sind. Falls die zu erzeugende Klasse keine Konstruktoren definiert,
        /// darf für die Typ-Parameter elemente der Parameter-Array<name>oParams</name> nicht verwendet werden.</param>
        /// <returns>Gibt eine Instanz einer Klasse zurück.</returns>
        public static Object CreateInstance(string strAssembly, string strClassname, params object[] oParams)
        {
            // Assembly.LoadFile needs an absolute path, and the type name must be
            // namespace-qualified for GetType to find it.
            Assembly oAssembly = Assembly.LoadFile(strAssembly);
            Type oType = oAssembly.GetType(strClassname);

            // An unknown class name yields null rather than an exception, so callers must check
            // the result.
            if (oType != null)
                return CreateInstance<object>(oType, oParams);

            return null;
        }

        /// <summary>
        /// Same as the path overload, for an assembly the caller has already loaded.
        /// </summary>
        public static Object CreateInstance(Assembly oAssembly, string strClassname, params object[] oParams)
        {
            Type oType = oAssembly.GetType(strClassname);

            if (oType != null)
                return CreateInstance<object>(oType, oParams);

            return null;
        }

        /// <summary>
        /// Sucht in der angegebenen Assembly nach einer Klasse, die die vorgegebene Schnittstelle implementiert, und gibt eine Instanz derselben zurück.
        /// </summary>
        /// <typeparam name="T">Schnittstelle, die die Klasse definieren muss.
        /// <para><strong>Achtung</strong>: Dieser Parameter muss mit dem Rückgabewert angewendet werden. z.B. <c>IFax oFax = CompositeServices.CreateInstance&lt;IFax&gt;(...);</c></para>
        /// </typeparam>
        /// <param name="strAssembly">ist der Name der zu durchsuchenden Managed-DLL.</param>
        /// <param name="oParams">Konstruktorparameter</param>
        /// <returns></returns>
        public static T CreateInstance<T>(string strAssembly, params object[] oParams)
        {
            Assembly oAssembly = Assembly.LoadFile(strAssembly);
            return CreateInstance<T>(oAssembly, oParams);
        }

        /// <summary>
        /// Returns the first type in GetTypes order whose interfaces include T, so with several
        /// implementers the one chosen depends on declaration order in the assembly.
        /// </summary>
        public static T CreateInstance<T>(Assembly oAssembly, params object[] oParams)
        {
            foreach (Type oType in oAssembly.GetTypes())
            {
                // GetInterface matches by full type name, so an interface of the same name from
                // another loaded copy of the assembly also matches.
                if (oType.GetInterface(typeof(T).ToString()) != null)
                {
                    return CreateInstance<T>(oType, oParams);
                }
            }

            // Null for reference types when no implementer is found, or when the implementer has
            // no constructor fitting oParams.
            return default(T);
        }

        /// <summary>
        /// Sucht in der angegebenen Assembly nach einer Klasse, die die vorgegebene Schnittstelle implementiert und starte eine statische Methode.
        /// </summary>
        /// <typeparam name="T">ist die Schnittstelle, die die Klasse definieren muss.</typeparam>
        /// <param name="strAssembly">ist der Name der zu durchsuchenden Managed-DLL.</param>
        /// <param name="strMethod">Name der statischen Methode</param>
        /// <param name="oParams">Methodenparameter</param>
        /// <returns></returns>
        public static Object RunStaticMethod<T>(string strAssembly, string strMethod, params object[] oParams)
        {
            Assembly oAssembly = Assembly.LoadFile(strAssembly);

            return RunStaticMethod<T>(oAssembly, strMethod, oParams );
        }

        /// <summary>
        /// Looks for a public static method with exactly the runtime types of oParams; an argument
        /// declared as a base type or interface will not match.
        /// </summary>
        public static Object RunStaticMethod<T>(Assembly oAssembly, string strMethod, params object[] oParams)
        {
            Type[] oParamTypes = new Type[0];
            if (oParams != null)
            {
                oParamTypes = new Type[oParams.Length];
                for (int i = 0; i < oParams.Length; i++)
                {
                    // A null element throws NullReferenceException here, because its type cannot
                    // be read for the signature lookup.
                    oParamTypes[i] = oParams[i].GetType();
                }
            }

            foreach (Type oType in oAssembly.GetTypes())
            {
                if (oType.GetInterface(typeof(T).ToString()) != null)
                {
                    MethodInfo oMethod = oType.GetMethod(strMethod,oParamTypes);
                    // Types implementing T without a matching method are skipped, and the first
                    // that has one is invoked.
                    if (oMethod != null)
                        return oMethod.Invoke(null, oParams);
                }
            }

            // Reached when no implementer of T exposes the method, including when the assembly has
            // no implementer at all.
            throw new ArgumentException("Die Klasse des Typs '" + typeof(T) + "' implementiert die Methode '" + strMethod + "' nicht");
        }

        /// <summary>
        /// Diese Methode gibt eine Instanz einer Subklasse der Klasse <typeparamref name="T"/>, die in der angegebenen Assembly untergebracht ist,
        /// falls in der <see cref=" oAssembly">Assembly</see> genau eine Subklasse deklariert ist.
        /// </summary>
        /// <typeparam name="T">Basisklasse</typeparam>
        /// <param name="oAssembly">Assembly</param>
        /// <param name="oConstructorParams">Konstruktorparameter für den Aufruf des Konstruktors der Subklasse..</param>
        /// <returns></returns>
        public static Object GetSubclassObject<T>(Assembly oAssembly, params object[] oConstructorParams)
        {
            try
            {
                foreach (Type oType in oAssembly.GetTypes())
                {
                    // Only the first subclass found is used, even when the assembly declares
                    // several.
                    if (oType.IsSubclassOf(typeof(T)))
                    {
                        Type[] oConstParams = new Type[oConstructorParams.Length];

                        for (int i = 0; i < oConstructorParams.Length; i++)
                        {
                            oConstParams[i] = oConstructorParams[i].GetType();
                        }
                        // Constructor lookup uses exact runtime argument types, so null arguments
                        // throw before the lookup.
                        ConstructorInfo oConstructor = oType.GetConstructor(oConstParams);
                        if (oConstructor != null)
                            return oConstructor.Invoke(oConstructorParams);
                        else
                            throw new ArgumentException("Die Klasse des Typs '" + typeof(T) + "' implementiert den angegebenen Konstruktor nicht");
                    }
                }
            }
            catch (ReflectionTypeLoadException e)
            {
                StringBuilder oBuilder = new StringBuilder();
                oBuilder.AppendLine();
                oBuilder.AppendLine("Ex: " + e.Message);
                if (e.InnerException != null)
                    oBuilder.AppendLine("InnerEx: " + e.InnerException.Message);
                foreach (Exception oLoaderException in e.LoaderExceptions)
                {
                    oBuilder.AppendLine("LoaderEx: " + oLoaderException.Message);
                }
                // Loader exceptions are written out one by one because the outer message does not
                // include them.
                s_oLog.Fatal(oBuilder.ToString(), e);
            }
            return null;
        }

        /// <summary>
        /// Sucht in der angegebenen <strong>Assembly</strong> nach einer Klasse, die die vorgegebene <strong>Schnittstelle</strong> implementiert und gibt eine Instanz derselben
        /// falls in der <see cref=" oAssembly">Assembly</see> genau eine Subklasse deklariert ist.
        /// <para><strong>Achtung</strong>: Dieser <strong>Generische</strong> Parameter muss mit dem <strong>Rückgabewert</strong> angewendet werden. z.B.: <c>IFax oFax = CompositeServices.GetInstance&lt;IFax&gt;();</c> </para>
        /// </summary>
        /// <typeparam name="Singleton">ist die Schnittstelle, welche die Klasse muss implementieren.</typeparam>
        /// <param name="oAssembly">Assembly</param>
        /// <returns></returns>
        public static Singleton GetInstance<Singleton>(Assembly oAssembly)
        {
            return GetInstance<Singleton>(oAssembly, true);
        }

        /// <summary>
        /// bLogErrors only controls logging of type-load failures; the result is default(Singleton)
        /// either way.
        /// </summary>
        public static Singleton GetInstance<Singleton>(Assembly oAssembly, bool bLogErrors)
        {
            try
            {
                foreach (Type oType in oAssembly.GetTypes())
                {
                    if (oType.GetInterface(typeof(Singleton).ToString()) != null)
                    {
                        // The "Instance" property is searched up the base-type chain, so it may be
                        // declared on a base class.
                        PropertyInfo oPropertyInfo = GetProperty(oType,"Instance");
                        if (oPropertyInfo != null)
                        {
                            MethodInfo oGetMethod = oPropertyInfo.GetGetMethod();
                            if (oGetMethod != null)
                            {
                                // Invoked with a null target, so "Instance" must be static; a
                                // non-static getter throws here.
                                return (Singleton)oGetMethod.Invoke(null, null);
                            }
                        }
                        // Thrown for the first implementer lacking a readable "Instance", without
                        // checking later types.
                        throw new ArgumentException("Die Klasse des Typs '" + typeof(Singleton) + "' implementiert die Eigenschaft 'Instance' nicht");
                    }
                }
            }
            catch (ReflectionTypeLoadException e)
            {
                if (bLogErrors)
                {
                    StringBuilder oBuilder = new StringBuilder();
                    oBuilder.AppendLine();
                    oBuilder.AppendLine("Ex: " + e.Message);
                    if (e.InnerException != null)
                        oBuilder.AppendLine("InnerEx: " + e.InnerException.Message);
                    foreach (Exception oLoaderException in e.LoaderExceptions)
                    {
                        oBuilder.AppendLine("LoaderEx: " + oLoaderException.Message);
                    }
                    s_oLog.Fatal(oBuilder.ToString(), e);
                }
            }
            return default(Singleton);
        }

        /// <summary>
        /// Recurses through BaseType until a public property of that name is found or the chain
        /// reaches object.
        /// </summary>
        private static PropertyInfo GetProperty(Type oType, string strPropertyName)
        {
            PropertyInfo oPropertyInfo = oType.GetProperty(strPropertyName);
            if (oPropertyInfo != null)
                return oPropertyInfo;
            if (oType.BaseType != null)
                return GetProperty(oType.BaseType, strPropertyName);
            return null;
        }

        /// <summary>
        /// Sucht in der <strong>Assembly</strong> mit dem Namen <typeparamref name="strAssembly"/> nach einer Klasse, die die vorgegebene <strong>Schnittstelle</strong> implementiert und gibt eine Instanz derselben
        /// falls in der <see cref=" oAssembly">Assembly</see> genau eine Subklasse deklariert ist.
        /// <para><strong>Achtung</strong>: Dieser <strong>Generische</strong> Parameter muss mit dem <strong>Rückgabewert</strong> angewendet werden. z.B.: <c>IFax oFax = CompositeServices.GetInstance&lt;IFax&gt;(...);</c> </para>
        /// </summary>
        /// <typeparam name="Singleton">ist die Schnittstelle, welche die Klasse muss implementieren.</typeparam>
        /// <param name="strAssembly">Name der DLL (absoluter Pfad).</param>
        /// <returns></returns>
        public static Singleton GetInstance<Singleton>(string strAssembly)
        {
            Assembly oAssembly = Assembly.LoadFile(strAssembly);
            return GetInstance<Singleton>(oAssembly);
        }

        /// <summary>
        /// Diese Methode gibt eine Instanz einer Klasse eines bestimmten Typs zurück. 
        /// </summary>
        /// <typeparam name="T">ist der Typ der Instanz.</typeparam>
        /// <param name="oType">Objekt vom Typ <see cref="Type">Type</see> und welches den Typen beschreibt.</param>
        /// <param name="oConstParams">Übergibt die Parameter, die für den entsprechenden Konstruktoraufruf notwendig sind. Falls die zu erzeugende Klasse keine Konstruktoren definiert,
        /// darf für die Typ-Parameter elemente der Parameter-Array<paramref name="oConstParams"/> nicht verwendet werden.</param>
        /// <returns></returns>
        private static T CreateInstance<T>(Type oType, params object[] oConstParams)
        {
            // Null elements in oConstParams throw NullReferenceException, because their types are
            // needed to select the constructor.
            Type[] oParamTypes = new Type[oConstParams.Length];

            for (int i = 0; i < oConstParams.Length; i++)
            {
                oParamTypes[i] = oConstParams[i].GetType();
            }
            ConstructorInfo oConstructor = oType.GetConstructor(oParamTypes);
            if (oConstructor != null)
                return (T)oConstructor.Invoke(oConstParams);

            return default(T);
        }
        #endregion

        #region Logging
        private static readonly log4net.ILog s_oLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Logging
    }
}
