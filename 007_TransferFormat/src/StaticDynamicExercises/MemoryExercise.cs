/*
 * A StaticDynamicExercise whose own data is a list of MemoryElement pairs written as one XML
 * element. Copy builds a new exercise with the same temp path and calls DoCopy. DoCopy copies the
 * base data and then gives the copy its own list of the same pairs. Merge passes only base data on
 * to the base class and leaves the pairs untouched.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;
using TransferFormat;
using TransferFormat.StaticDynamicExercises.Objects; 

#endregion Namespaces

namespace TransferFormat.StaticDynamicExercises
{
    [Serializable]
    public class MemoryExercise : StaticDynamicExercise
    {
        #region Variables

        /// <summary>
        /// Starts null, because neither constructor here assigns it.
        /// </summary>
        private List<MemoryElement> m_oPairs;

        #endregion Variables
 
        #region Constructors

        /// <summary>
        /// Chains to the other constructor with an empty temp path; XmlSerializer needs this
        /// parameterless form.
        /// </summary>
        public MemoryExercise()
            : this(string.Empty)
        {
        }

        public MemoryExercise(string strTempPath)
            : base(strTempPath)
        {
        } 

        #endregion Constructors

        #region Properties

        [XmlElement(Order = 1)]
        public List<MemoryElement> Pairs
        {
            get { return m_oPairs; }
            set
            {
                if (m_oPairs != value)
                {
                    m_oPairs = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        public override ExerciseType GetExerciseType()
        {
            return new ExerciseType(this.GetType().ToString(), new Version(1, 0, 0, 0));
        }

        /// <summary>
        /// Does nothing, so calling it leaves this exercise and the chain unchanged.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain)
        {
        }

        public override Exercise Copy()
        {
            MemoryExercise oCopy = new MemoryExercise(this.TempPath);
            // The base data and the list of pairs are copied.
            this.DoCopy(oCopy);
            return oCopy;
        }

        /// <summary>
        /// The new list holds the same MemoryElement references. Editing an element through either
        /// exercise affects both, but adding or removing pairs does not. A null list leaves the
        /// copy's Pairs null.
        /// </summary>
        protected void DoCopy(MemoryExercise oCopy)
        {
            base.DoCopy(oCopy as StaticDynamicExercise);
            if (m_oPairs != null)
                oCopy.Pairs = new List<MemoryElement>(m_oPairs);
        }

        /// <summary>
        /// The as cast yields null for any object that is not a MemoryExercise, and DoMerge then
        /// throws ArgumentNullException.
        /// </summary>
        public override void Merge(Exercise oMergeobject)
        {
            this.DoMerge(oMergeobject as MemoryExercise);
        }

        protected void DoMerge(MemoryExercise oMergeobject)
        {
            if (oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");

            // Only base data is merged; this exercise's Pairs list is not changed.
            base.DoMerge(oMergeobject as StaticDynamicExercise);
        }

        #endregion Methods
    }
}
