/*
 * Holds an exercise made of a list of pages, a question direction and a language, on top of the
 * state kept by StaticDynamicExercise, and is serialized to XML in the element order given on each
 * property. Each setter raises a change notification only when the new value differs from the
 * stored one. Copy creates an instance with the same temp path, and DoCopy fills in the base state
 * first and then the three fields. Merge passes its argument to DoMerge, which checks it and then
 * merges the base state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

using log4net;
using TransferFormat.Tools;
using TransferFormat.StaticDynamicExercises.Objects;
using TransferFormat.LicenceExport;


namespace TransferFormat.StaticDynamicExercises {
    [System.Serializable()]
    public class OneFromFourExercise : StaticDynamicExercise {
        /// <summary>
        /// Stays null until Pages is set, because neither constructor creates a list.
        /// </summary>
        private System.Collections.Generic.List<TransferFormat.StaticDynamicExercises.Objects.OneFromFourExercisePage> m_oPages;
        private QuestionDirection m_eDirection;
        private string m_strLanguage;

        public OneFromFourExercise()
            : this(string.Empty) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OneFromFourExercise"/> class.
        /// </summary>
        public OneFromFourExercise(string strTempPath)
            : base(strTempPath) {

        }

        #region Properties
        [XmlElement(Order = 1)]
        public System.Collections.Generic.List<TransferFormat.StaticDynamicExercises.Objects.OneFromFourExercisePage> Pages {
            get {
                return m_oPages;
            }
            set {
                // This is a reference comparison. Assigning the same list instance again raises
                // nothing, and adding or removing pages in the list raises nothing either.
                if (m_oPages != value) {
                    m_oPages = value;
                    this.OnPropertyChanged("Pages");
                }
            }
        }

        [XmlElement(Order = 2)]
        public TransferFormat.LicenceExport.QuestionDirection Direction {
            get {
                return m_eDirection;
            }
            set {
                if (m_eDirection != value) {
                    m_eDirection = value;
                    this.OnPropertyChanged("Direction");
                }
            }
        }

        [XmlElement(Order = 3)]
        public string Language {
            get {
                return m_strLanguage;
            }
            set {
                // The string != operator compares content, so setting an equal string raises no
                // notification.
                if (m_strLanguage != value) {
                    m_strLanguage = value;
                    this.OnPropertyChanged("Language");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the type of the exercise.
        /// </summary>
        /// <returns></returns>
        public override ExerciseType GetExerciseType() {
            // The runtime type is used, so a subclass reports its own type name, always with
            // version 1.0.0.0.
            return new ExerciseType(this.GetType().ToString(), new Version(1, 0, 0, 0));
        }

        /// <summary>
        /// Compresses the resources style behind exercise element.
        /// </summary>
        /// <param name="oExerciseChain">The canonical namespace.</param>
        public override void CompressResources(ExerciseChain oExerciseChain) {
        }

        /// <see cref="Exercise.Copy"/>
        public override Exercise Copy() {
            // The copy gets the same temp path. The base state, Pages, Direction and Language
            // are copied.
            OneFromFourExercise oCopy = new OneFromFourExercise(this.TempPath);
            DoCopy(oCopy);
            return oCopy;
        }

        protected void DoCopy(OneFromFourExercise oCopy) {
            base.DoCopy(oCopy);
            // Makes a new list that holds the same page objects, so the original and the copy
            // share their pages. A null list stays null.
            oCopy.Pages = m_oPages == null ? null : new List<OneFromFourExercisePage>(m_oPages);
            oCopy.Direction = m_eDirection;
            oCopy.Language = m_strLanguage;
        }

        /// <see cref="TransferFormat.Exercise.Merge"/>
        public override void Merge(Exercise oMergeobject) {
            // The as cast gives null when the argument is not a OneFromFourExercise, so a wrong
            // type ends in the same ArgumentNullException as a null argument.
            DoMerge(oMergeobject as OneFromFourExercise);
        }

        /// <summary>
        /// Merges it with the eventually loaded Exercise from Disc...
        /// </summary>
        protected void DoMerge(OneFromFourExercise oMergeobject) {
            if (oMergeobject == null) {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
        }
        #endregion
    }
}
