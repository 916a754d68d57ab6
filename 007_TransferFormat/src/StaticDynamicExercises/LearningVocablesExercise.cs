using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TransferFormat.StaticDynamicExercises.Objects;
using TransferFormat;
using TransferFormat.LicenceExport;

namespace TransferFormat.StaticDynamicExercises
{
    /// <summary>
    /// Vocabulary exercise holding question pages, a question direction and a language.
    /// </summary>
    [Serializable]
    public class LearningVocablesExercise : StaticDynamicExercise
    {
        /// <summary>
        /// Die Seiten mit den Fragen.
        /// </summary>
        private List<LearningVocablesExercisePage> m_oPages = null;
        /// <summary>
        /// Die Richtung der Frage.
        /// </summary>
        private QuestionDirection m_eDirection;
        /// <summary>
        /// Die Sprache.
        /// </summary>
        private string m_strLanguage = null;
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="LearningVocablesExercise"/> Klasse.
        /// </summary>
        public LearningVocablesExercise()
            : this(string.Empty)
        { }
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="LearningVocablesExercise"/> Klasse.
        /// </summary>
        /// <param name="strTempPath">Temporärer Pfad der Aufgabe.</param>
        public LearningVocablesExercise(string strTempPath)
            :base(strTempPath)
        {

        }

        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.StaticDynamicExercises.LearningVocablesExercise.Pages"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.StaticDynamicExercises.LearningVocablesExercise.Pages"/>.</value>
        [XmlElement(Order = 1)]
        public List<LearningVocablesExercisePage> Pages
        {
            get
            {
                return m_oPages;
            }
            set
            {
                // Replacing the page list notifies by reference only; changes inside the list
                // raise nothing.
                if (!ReferenceEquals(this.m_oPages, value))
                {
                    this.m_oPages = value;
                    OnPropertyChanged("Pages");
                }
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.StaticDynamicExercises.LearningVocablesExercise.Direction"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.StaticDynamicExercises.LearningVocablesExercise.Direction"/>.</value>
        [XmlElement(Order = 2)]
        public QuestionDirection Direction
        {
            get
            {
                return m_eDirection;
            }
            set
            {
                if (this.m_eDirection != value)
                {
                    this.m_eDirection = value;
                    OnPropertyChanged("Direction");
                }
            }
        }
        /// <summary>
        /// Gets or sets <see cref="P:TransferFormat.StaticDynamicExercises.LearningVocablesExercise.Language"/>.
        /// </summary>
        /// <value><see cref="P:TransferFormat.StaticDynamicExercises.LearningVocablesExercise.Language"/>.</value>
        [XmlElement(Order = 3)]
        public string Language
        {
            get
            {
                return m_strLanguage;
            }
            set
            {
                if (this.m_strLanguage != value)
                {
                    this.m_strLanguage = value;
                    OnPropertyChanged("Language");
                }
            }
        }
        
        /// <summary>
        /// Gibt den Typ der Aufgabe zurück
        /// </summary>
        /// <returns>Typ</returns>
        public override ExerciseType GetExerciseType()
        {
            // Type identity is the runtime type name, so a subclass reports its own name at
            // version 1.0.0.0.
            return new ExerciseType(this.GetType().ToString(), new Version(1, 0, 0, 0));
        }
        
        /// <summary>
        /// Komprimiert die Resourcen auf die Zielgröße.
        /// </summary>
        /// <param name="oExerciseChain">Die Aufgabenkette.</param>
        public override void CompressResources(ExerciseChain oExerciseChain)
        {
            
        }
        #region Object members
        #region Copy
        /// <summary>
        /// Erstellt ein Kopie.
        /// </summary>
        /// <returns>Die Kopie.</returns>
        public override Exercise Copy()
        {
            // The copy keeps the same temp path, so both point at the same resource folder.
            LearningVocablesExercise oCopy = new LearningVocablesExercise(this.TempPath);
            this.DoCopy(oCopy);
            return oCopy;
        }
        /// <summary>
        /// Übergibt die Klasse an <see cref="LearningVocablesExercise"/>.
        /// </summary>
        /// <param name="oCopy">Kopie.</param>
        protected void DoCopy(LearningVocablesExercise oCopy)
        {
            // Pages, direction and language are copied along with the base state.
            base.DoCopy(oCopy);
            oCopy.m_oPages = this.m_oPages != null ? new List<LearningVocablesExercisePage>(this.m_oPages) : null;
            oCopy.m_eDirection = this.m_eDirection;
            oCopy.m_strLanguage = this.m_strLanguage;
        }
        #endregion Copy
        
        #region Merge
        /// <summary>
        /// Führt die Attribute von zwei Objekten zusammen.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches zusammengefügt werden soll.</param>
        public override void Merge(Exercise oMergeobject)
        {
            // A merge object of another type arrives as null and leads to ArgumentNullException.
            this.DoMerge(oMergeobject as LearningVocablesExercise);
        }
        /// <summary>
        /// Führt die Attribute von zwei Objekten zusammen.
        /// </summary>
        /// <param name="oMergeobject">Das Objekt, welches zusammengefügt werden soll.</param>
        protected void DoMerge(LearningVocablesExercise oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            // Only the base state is merged; pages, direction and language stay as they are.
            base.DoMerge(oMergeobject);
        }
        #endregion Merge
        #endregion Object members
    }
}
