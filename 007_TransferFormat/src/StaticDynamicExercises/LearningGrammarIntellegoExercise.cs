using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TransferFormat.DynamicExercises;

namespace TransferFormat.StaticDynamicExercises
{
    /// <summary>
    /// Grammar exercise that also holds a list of word classes.
    /// </summary>
    [Serializable]
    public class LearningGrammarIntellegoExercise : LearningGrammarExercise
    {
        private List<IntellegoWordclass> m_oWordclasses = null;

        public LearningGrammarIntellegoExercise() : this(string.Empty) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="LearningGrammarIntellegoExercise"/> Klasse.
        /// </summary>
        /// <param name="strTempPath">Temporärer Pfad der Aufgabe.</param>
        public LearningGrammarIntellegoExercise(string strTempPath) : base(strTempPath) { }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.StaticDynamicExercises.LearningGrammarIntellegoExercise.Wordclasses"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.StaticDynamicExercises.LearningGrammarIntellegoExercise.Wordclasses"/>.</value>
        [XmlElement(Order = 1)]
        public List<IntellegoWordclass> Wordclasses
        {
            get
            {
                return m_oWordclasses;
            }
            set
            {
                if (!ReferenceEquals(this.m_oWordclasses, value))
                {
                    this.m_oWordclasses = value;
                    OnPropertyChanged("Wordclasses");
                }
            }
        }

        /// <summary>
        /// Gibt den Typ der Aufgabe zurück
        /// </summary>
        /// <returns>Typ</returns>
        public override ExerciseType GetExerciseType()
        {
            return new ExerciseType(this.GetType().ToString(), new Version(1, 0, 0, 0));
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
            // Typed as the base class so the virtual DoCopy override is called.
            LearningGrammarExercise oCopy = new LearningGrammarIntellegoExercise(this.TempPath);
            this.DoCopy(oCopy);
            return oCopy;
        }
        /// <summary>
        /// Übergibt die Klasse an <see cref="LearningGrammarIntellegoExercise"/>.
        /// </summary>
        /// <param name="oCopy">Kopie.</param>
        protected override void DoCopy(LearningGrammarExercise oCopy)
        {
            // Word classes are copied into a new list.
            base.DoCopy(oCopy);
            LearningGrammarIntellegoExercise oIntellegoCopy = oCopy as LearningGrammarIntellegoExercise;
            if (oIntellegoCopy != null && this.m_oWordclasses != null)
            {
                oIntellegoCopy.m_oWordclasses = new List<IntellegoWordclass>(this.m_oWordclasses);
            }
        }
        #endregion Copy

        #region Merge
        /// <summary>
        /// Führt die Attribute von zwei Objekten zusammen.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches zusammengefügt werden soll.</param>
        public override void Merge(Exercise oMergeobject)
        {
            // Cast to the base type so the overriding DoMerge is picked; any other type arrives as
            // null and throws.
            this.DoMerge(oMergeobject as LearningGrammarExercise);
        }
        /// <summary>
        /// Führt die Attribute von zwei Objekten zusammen.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches zusammengefügt werden soll.</param>
        protected override void DoMerge(LearningGrammarExercise oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            base.DoMerge(oMergeobject);
        }
        #endregion Merge
        #endregion Object members
    }
}
