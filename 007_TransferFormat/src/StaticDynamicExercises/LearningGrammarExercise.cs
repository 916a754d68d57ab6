using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO.Packaging;
using TransferFormat.LicenceExport;
using TransferFormat.Tools;
using TransferFormat.DynamicExercises;
using TransferFormat.StaticDynamicExercises.Objects;

namespace TransferFormat.StaticDynamicExercises
{
    /// <summary>
    /// XmlInclude lets the XML serializer read and write the Intellego subclass where this base
    /// type is declared.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(LearningGrammarIntellegoExercise))]
    public class LearningGrammarExercise : StaticDynamicExercise
    {
        private DynamicExerciseParamType m_eParamType;

        private List<LearningGrammarExercisePage> m_oPages = null;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="LearningGrammarExercise"/> Klasse.
        /// </summary>
        public LearningGrammarExercise() : this(string.Empty) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="LearningGrammarExercise"/> Klasse.
        /// </summary>
        /// <param name="strTempPath">Temporärer Pfad der Aufgabe.</param>
        public LearningGrammarExercise(string strTempPath) : base(strTempPath) { }

        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.StaticDynamicExercises.LearningGrammarExercise.ParamType"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.StaticDynamicExercises.LearningGrammarExercise.ParamType"/>.</value>
        [XmlElement(Order = 1)]
        public DynamicExerciseParamType ParamType
        {
            get
            {
                return m_eParamType;
            }
            set
            {
                if (this.m_eParamType != value)
                {
                    this.m_eParamType = value;
                    OnPropertyChanged("ParamType");
                }
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.StaticDynamicExercises.LearningGrammarExercise.Pages"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.StaticDynamicExercises.LearningGrammarExercise.Pages"/>.</value>
        [XmlElement(Order = 2)]
        public List<LearningGrammarExercisePage> Pages
        {
            get
            {
                return m_oPages;
            }
            set
            {
                // Notifies only when a different list instance is set.
                if (!ReferenceEquals(this.m_oPages, value))
                {
                    this.m_oPages = value;
                    OnPropertyChanged("Pages");
                }
            }
        }

        /// <summary>
        /// Gibt den Typ der Aufgabe zurück
        /// </summary>
        /// <returns>Typ</returns>
        public override ExerciseType GetExerciseType()
        {
            return new ExerciseType(GetType().ToString(), new Version(1, 0, 0, 0));
        }

        /// <summary>
        /// Komprimiert die Resourcen auf die Zielgröße.
        /// </summary>
        /// <param name="oExerciseChain">Die Aufgabenkette.</param>
        public override void CompressResources(ExerciseChain oExerciseChain) { }
        #region Object members
        #region Copy
        /// <summary>
        /// Erstellt ein Kopie.
        /// </summary>
        /// <returns>Die Kopie.</returns>
        public override Exercise Copy()
        {
            LearningGrammarExercise oCopy = new LearningGrammarExercise(TempPath);
            DoCopy(oCopy);
            return oCopy;
        }
        /// <summary>
        /// Übergibt die Klasse an <see cref="LearningGrammarExercise"/>.
        /// </summary>
        /// <param name="oCopy">Kopie.</param>
        protected virtual void DoCopy(LearningGrammarExercise oCopy)
        {
            // ParamType and Pages are copied along with the base state.
            base.DoCopy(oCopy);
            oCopy.m_eParamType = m_eParamType;
            oCopy.m_oPages = m_oPages == null ? null : new List<LearningGrammarExercisePage>(m_oPages);
        }
        #endregion Copy

        #region Merge
        /// <summary>
        /// Führt die Attribute von zwei Objekten zusammen.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches zusammengefügt werden soll.</param>
        public override void Merge(Exercise oMergeobject)
        {
            DoMerge(oMergeobject as LearningGrammarExercise);
        }
        /// <summary>
        /// Führt die Attribute von zwei Objekten zusammen.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches zusammengefügt werden soll.</param>
        protected virtual void DoMerge(LearningGrammarExercise oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            // ParamType and Pages are not merged.
            base.DoMerge(oMergeobject);
        }
        #endregion Merge
        #endregion Object members
    }
}
