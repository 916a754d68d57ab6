/*
 * Holds an exercise with three category labels (A, B, C) and three lists of answer strings, one
 * list per category. Each property setter stores the new value and raises a property-changed
 * notification only when the value really differs. The Order attributes fix the element sequence
 * when the object is written to XML. Copy builds a new instance on the same temp path and fills it
 * through DoCopy, while Merge passes only the base-class state on to the base merge.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using TransferFormat.ContentType;

namespace TransferFormat.StaticDynamicExercises
{
    [Serializable]
    public class Assign2CategoryExercise : StaticDynamicExercise
    {
        private string m_strCategoryA;
        private string m_strCategoryB;
        private string m_strCategoryC;
        private List<string> m_oBoxAnswersA;
        private List<string> m_oBoxAnswersB;
        private List<string> m_oBoxAnswersC;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it chains to the other one with an
        /// empty temp path.
        /// </summary>
        public Assign2CategoryExercise() : this(string.Empty) { }
        public Assign2CategoryExercise(string strTempPath) : base(strTempPath) { }

        #region Properties

        [XmlElement(Order = 1)]
        public string CategoryA
        {
            get { return m_strCategoryA; }
            set
            {
                // For strings, != compares the text, so assigning equal text raises no
                // notification.
                if (m_strCategoryA != value)
                {
                    m_strCategoryA = value;
                    OnPropertyChanged("CategoryA");
                }
            }
        }

        [XmlElement(Order = 2)]
        public string CategoryB
        {
            get { return m_strCategoryB; }
            set
            {
                if (m_strCategoryB != value)
                {
                    m_strCategoryB = value;
                    OnPropertyChanged("CategoryB");
                }
            }
        }
        [XmlElement(Order = 3)]
        public string CategoryC
        {
            get { return m_strCategoryC; }
            set
            {
                if (m_strCategoryC != value)
                {
                    m_strCategoryC = value;
                    OnPropertyChanged("CategoryC");
                }
            }
        }

        /// <summary>
        /// With XmlElement on a list, each entry is written as its own BoxAnswersA element, with no
        /// wrapping element around them.
        /// </summary>
        [XmlElement(Order = 4)]
        public List<string> BoxAnswersA
        {
            get { return m_oBoxAnswersA; }
            set
            {
                // The check is by reference: assigning a different list with the same entries
                // still notifies, while adding to or removing from the current list raises
                // nothing.
                if (!ReferenceEquals(m_oBoxAnswersA, value))
                {
                    m_oBoxAnswersA = value;
                    OnPropertyChanged("BoxAnswersA");
                }
            }
        }

        [XmlElement(Order = 5)]
        public List<string> BoxAnswersB
        {
            get { return m_oBoxAnswersB; }
            set
            {
                if (!ReferenceEquals(m_oBoxAnswersB, value))
                {
                    m_oBoxAnswersB = value;
                    OnPropertyChanged("BoxAnswersB");
                }
            }
        }

        [XmlElement(Order = 6)]
        public List<string> BoxAnswersC
        {
            get { return m_oBoxAnswersC; }
            set
            {
                if (!ReferenceEquals(m_oBoxAnswersC, value))
                {
                    m_oBoxAnswersC = value;
                    OnPropertyChanged("BoxAnswersC");
                }
            }
        }

        #endregion

        #region Interface Methods
        public override ExerciseType GetExerciseType()
        {
            // GetType() gives the runtime type's full name, so a subclass reports its own name
            // with version 1.0.0.0.
            return new ExerciseType(GetType().ToString(), new Version(1, 0, 0, 0));
        }

        public override void CompressResources(ExerciseChain oExerciseChain)
        {
            // In dieser Übung gibt es keine zu komprimierende Ressourcen.
        }

        public override Exercise Copy()
        {
            // The copy gets the same temp path. DoCopy copies base-class state, the categories
            // and new lists holding the box answers.
            Assign2CategoryExercise oCopyClass = new Assign2CategoryExercise(TempPath);
            DoCopy(oCopyClass);
            return oCopyClass;
        }

        protected void DoCopy(Assign2CategoryExercise oCopy)
        {
            base.DoCopy(oCopy);
            oCopy.m_strCategoryA = m_strCategoryA;
            oCopy.m_strCategoryB = m_strCategoryB;
            oCopy.m_strCategoryC = m_strCategoryC;
            // Each list is copied, so later edits to either list don't show in the other; a null
            // list stays null.
            oCopy.m_oBoxAnswersA = m_oBoxAnswersA == null ? null : new List<string>(m_oBoxAnswersA);
            oCopy.m_oBoxAnswersB = m_oBoxAnswersB == null ? null : new List<string>(m_oBoxAnswersB);
            oCopy.m_oBoxAnswersC = m_oBoxAnswersC == null ? null : new List<string>(m_oBoxAnswersC);
        }

        public override void Merge(Exercise oMergeobject)
        {
            // The as cast yields null for any argument of another type, and DoMerge then throws
            // ArgumentNullException.
            DoMerge(oMergeobject as Assign2CategoryExercise);
        }

        protected void DoMerge(Assign2CategoryExercise oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            // Only the base-class state is merged; the argument's categories and box answers are
            // not taken over.
            base.DoMerge(oMergeobject);
        }
        #endregion
    }
}
