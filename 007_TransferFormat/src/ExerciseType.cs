using System;
using System.Xml.Serialization;
using System.Xml;

namespace TransferFormat
{
    /// <summary>
    /// Used to save the exercise type for a specific exercise.
    /// E.g. an exercise can be saved with version 1.2, but you want to open 
    /// it with version 1.1. You want to see multiple choice instead of 
    /// only one possible answer. 
    /// </summary>
    [Serializable]
    public class ExerciseType
    {
        #region Konstruktoren

        public ExerciseType() { }

        /// <summary>
        /// The version is stored as given; null is allowed and then serializes as an empty string.
        /// </summary>
        public ExerciseType(string strExerciseName, Version oExerciseVersion)
        {
            this.m_strExerciseName = strExerciseName;
            this.m_oExerciseVersion = oExerciseVersion;
        }

        #endregion

        #region Mitgliedsvariablen

        /// <summary>
        /// Section_1_2_3...
        /// </summary>
        private string m_strExerciseName;

        /// <summary>
        /// The version of the exercise. Version 1.1 and 1.2 should return
        /// an equal value. Only a change within column 1_1_1 is an exercise type.
        /// </summary>
        private Version m_oExerciseVersion;

        /// <summary>
        /// The version 1.2 exercise contains more information what a cloze type is.
        /// But we want to display the cloze type 1 and 2 for both versions
        /// </summary>
        private string m_strComment;

        #endregion
        /// <summary>
        /// Section_1_2_3...
        /// </summary>
        [XmlElement(Order = 1)]
        public string ExerciseName
        {
            get { return m_strExerciseName; }
            set { m_strExerciseName = value; }
        }

        /// <summary>
        /// Version itself is not XML-serializable, so it travels as ExerciseVersionString instead.
        /// </summary>
        [XmlIgnore]
        public Version ExerciseVersion
        {
            get { return m_oExerciseVersion; }
            set { m_oExerciseVersion = value; }
        }

        [XmlElement(Order = 2)]
        public string ExerciseVersionString
        {
            get
            {
                // A null version is written as an empty string, which on reading turns back into
                // null through the catch below.
                if (this.m_oExerciseVersion != null)
                    return this.m_oExerciseVersion.ToString();

                return string.Empty;
            }
            set
            {
                // Any string the Version constructor rejects, including null, empty, "1" or
                // out-of-range parts, leaves the version null instead of failing deserialization.
                try
                {
                    m_oExerciseVersion = new Version(value);
                }
                catch (ArgumentException)
                {
                    m_oExerciseVersion = null;
                }
                catch (FormatException)
                {
                    m_oExerciseVersion = null;
                }
                catch (OverflowException)
                {
                    m_oExerciseVersion = null;
                }
            }
        }

        [XmlElement(Order = 3)]
        public string Comment
        {
            get { return m_strComment; }
            set { m_strComment = value; }
        }

        public override bool Equals(object obj)
        {
            ExerciseType oEt = obj as ExerciseType;

            if (oEt == null || !string.Equals(this.ExerciseName, oEt.ExerciseName))
                return false;

            // Two null versions match each other; a null and a non-null version never match.
            if (this.ExerciseVersion == null || oEt.ExerciseVersion == null)
                return this.ExerciseVersion == oEt.ExerciseVersion;

            // Only Major and Minor are compared, so 1.2.0 and 1.2.5 count as the same exercise
            // type; Build and Revision never matter.
            if (this.ExerciseVersion.Major == oEt.ExerciseVersion.Major && this.ExerciseVersion.Minor == oEt.ExerciseVersion.Minor)
                return true;

            // version 1.1 can open the exercise type of version 1.2
            if (this.ExerciseVersion.Major == 1 && oEt.ExerciseVersion.Major == 1
                && this.ExerciseVersion.Minor == 1 && oEt.ExerciseVersion.Minor == 2)
                return true;

            return false;
        }

        /// <summary>
        /// Hashes on the name alone, because Equals can treat different versions as equal; the hash
        /// must not depend on the version.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ExerciseName != null ? this.ExerciseName.GetHashCode() : 0;
        }
    }
}
