using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TransferFormat
{
    /// <summary>
    /// Wird verwendet, um eine Klasse, der zugehörigen SeriesConfiguration und der ApplicationVersion zu enthalten
    /// </summary>
    [Serializable]
    public class VersionInformation
    {
        /// <summary>
        /// eine string-Wert für die verwendete Version der Applikation
        /// </summary>
        private string m_strApplicationVersion;
        /// <value>
        /// eine string-Wert für die verwendete Version der Applikation
        /// </value>
        [XmlElement(Order = 1)]
        public string ApplicationVersion
        {
            set { m_strApplicationVersion = value; }
            get { return m_strApplicationVersion; }
        }

        /// <summary>
        /// eine Klasse, die den verwendeten Übungstyp repräsentiert (Übung aus der eXerciseBase.dll)
        /// </summary>
        private ExerciseType m_oExerciseType;

        /// <value>
        /// eine Klasse, die den verwendeten Übungstyp repräsentiert (Übung aus der eXerciseBase.dll)
        /// </value>
        [XmlElement(Order = 2)]
        public ExerciseType ExerciseType
        {
            get { return m_oExerciseType; }
            set { m_oExerciseType = value; }
        }

        /// <summary>
        /// ein optionales Array mit Übungen (Oberklasse von ExerciseType) aus der eXerciseBase.dll enthalten können
        /// </summary>
        /// <remarks>
        /// zum Beispiel in MultipleChoice: In dem Array wären dann die einzelnen ExerciseTypes enthalten welche nicht zwangsweise gleich sein müssen.
        /// </remarks>
        private List<ExerciseType> m_oInnerExerciseTypes;
        
        /// <value>
        /// ein optionales Array mit Übungen (Oberklasse von ExerciseType) aus der eXerciseBase.dll enthalten können
        /// </value>
        [XmlArray(Order = 3)]
        public List<ExerciseType> InnerExerciseTypes
        {
            set { m_oInnerExerciseTypes = value; }
            get { return m_oInnerExerciseTypes; }
        }

        /// <summary>
        /// diese Funktion gibt einen bool-Wert zurück ob die übergebene VersionInformation Klasse mit der aktuellen gleich ist
        /// </summary>
        /// <param name="oObject">eine Objekt (VersionInformation Klasse) mit der verglichen wird</param>
        /// <returns>bool-Wert ob die Klassen gleich sind</returns>
        public override bool Equals(object oObject)
        {
            // Any object that is not a VersionInformation, including null, compares unequal.
            VersionInformation oVersion = oObject as VersionInformation;

            if (oVersion != null)
            {
                // ApplicationVersion is never compared, so two files written by different
                // application versions still count as equal. ExerciseType must be non-null on
                // this instance, or this line throws. Missing inner lists only match each other.
                if (!ExerciseType.Equals(oVersion.ExerciseType) ||
                    (InnerExerciseTypes == null) != (oVersion.InnerExerciseTypes == null) ||
                    (InnerExerciseTypes != null && InnerExerciseTypes.Count != oVersion.InnerExerciseTypes.Count))
                    return false;

                // Order matters: the same inner types in a different order compare unequal.
                for (int iCount = 0; InnerExerciseTypes != null && iCount < InnerExerciseTypes.Count; iCount++)
                {
                    if (!InnerExerciseTypes[iCount].Equals(oVersion.InnerExerciseTypes[iCount]))
                        return false;
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// This keeps reference-based hashing while Equals compares by value, so two equal
        /// instances can land in different hash buckets.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
