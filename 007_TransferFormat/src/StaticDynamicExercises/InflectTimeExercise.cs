/*
 * Static dynamic exercise that stores a LicenceExport parameter type and a list of
 * InflectTimeExercisePage objects on top of the StaticDynamicExercise base. Both setters call
 * OnPropertyChanged only when the value or the list instance changes. Copy builds a new exercise
 * with the same temp path and copies the base members along with its own. Merge checks the source
 * type and hands the rest to the base class.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TransferFormat.StaticDynamicExercises.Objects;

namespace TransferFormat.StaticDynamicExercises
{
    [Serializable]
    public class InflectTimeExercise : StaticDynamicExercise
    {
        #region Member

        private LicenceExport.DynamicExerciseParamType m_eParamType;
        private List<InflectTimeExercisePage> m_oPages;

        #endregion

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, which uses an empty temp path.
        /// </summary>
        public InflectTimeExercise()
            : this(string.Empty)
        {
        }

        public InflectTimeExercise(string strTempPath)
            : base(strTempPath)
        {
        }

        #region Properties

        [XmlElement(Order = 1)]
        public LicenceExport.DynamicExerciseParamType ParamType
        {
            get { return m_eParamType; }
            set
            {
                if (this.m_eParamType != value)
                {
                    this.m_eParamType = value;
                    this.OnPropertyChanged("ParamType");
                }
            }
        }

        [XmlElement(Order = 2)]
        public List<InflectTimeExercisePage> Pages
        {
            get
            {
                return this.m_oPages;
            }
            set
            {
                // Only a different list instance triggers OnPropertyChanged; adding pages to or
                // removing them from the current list triggers nothing.
                if (!Object.ReferenceEquals(this.m_oPages, value))
                {
                    this.m_oPages = value;
                    this.OnPropertyChanged("Pages");
                }
            }
        }

        #endregion

        public override ExerciseType GetExerciseType()
        {
            return new ExerciseType(this.GetType().ToString(), new Version(1, 0, 0, 0));
        }

        public override void CompressResources(ExerciseChain oExerciseChain)
        {
        }

        public override Exercise Copy()
        {
            // The copy keeps the temp path; ParamType and Pages are copied along with the base
            // members.
            InflectTimeExercise oReturn = new InflectTimeExercise(this.TempPath);
            DoCopy(oReturn);

            return oReturn;
        }

        protected void DoCopy(InflectTimeExercise oCopy)
        {
            base.DoCopy(oCopy);
            oCopy.m_eParamType = m_eParamType;
            // The page list is a new list holding the same page objects. Later adds or removes on
            // one list do not affect the other, but changes to a page show up in both.
            oCopy.m_oPages = m_oPages == null ? null : new List<InflectTimeExercisePage>(m_oPages);
        }

        public override void Merge(Exercise oMergeobject)
        {
            this.DoMerge((oMergeobject as InflectTimeExercise));
        }

        protected void DoMerge(InflectTimeExercise oMergeobject)
        {
            if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);
        }
    }
}
