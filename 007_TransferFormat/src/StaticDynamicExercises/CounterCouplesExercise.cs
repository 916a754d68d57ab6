using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using TransferFormat.ContentType;
using TransferFormat.LicenceExport;
using TransferFormat.Tools;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TransferFormat.StaticDynamicExercises
{
    /// <summary>
    /// Exercise with two categories and answer lists for A, B and both. Copy copies the categories
    /// and new answer lists; Merge only passes through to the base, so they are not merged here.
    /// </summary>
    [Serializable]
    public class CounterCouplesExercise : StaticDynamicExercise
    {
        private string m_strCategory1; // definiert die erste Kategorie
        private string m_strCategory2; // definiert die zweite Kategorie
        /// <summary>
        /// The answer lists start as null, as no constructor creates them.
        /// </summary>
        private List<string> m_oAnswersA; //List für die Antworten die zum Kategorie 1 gehören
        private List<string> m_oAnswersB; //List für die Antworten die zum Kategoreie 2 gehören
        private List<string> m_oAnswersBoth; //List für Antworten zu beiden Kategorien



        /// <summary>
        /// Erzeugt eine neue Instanz der Klasse CounterCouplesExercise
        /// </summary>
        public CounterCouplesExercise() : this(string.Empty)
        { }

        /// <summary>
        /// Erzeugt eine neue Instanz der Klasse CounterCouplesExercise
        /// </summary>
        /// <param name="strTempPath">Pfad zum temporären Verzeichnis</param>
        public CounterCouplesExercise(string strTempPath) : base(strTempPath)
        {
        }

        [XmlElement(Order = 1)]
        public string Category1
        {
            get { return this.m_strCategory1; }
            set
            {
                if (this.m_strCategory1 != value)
                {
                    this.m_strCategory1 = value;
                    this.OnPropertyChanged("Category1");
                }
            }
        }

        [XmlElement(Order = 2)]
        public string Category2
        {
            get { return this.m_strCategory2; }
            set
            {
                if (this.m_strCategory2 != value)
                {
                    this.m_strCategory2 = value;
                    this.OnPropertyChanged("Category2");
                }
            }
        }

        [XmlElement(Order = 3)]
        public List<string> AnswersA
        {
            get { return this.m_oAnswersA; }
            set
            {
                // This is a reference comparison, so editing the same list in place raises no
                // notification.
                if (this.m_oAnswersA != value)
                {
                    this.m_oAnswersA = value;
                    this.OnPropertyChanged("AnswersA");
                }
            }
        }

        [XmlElement(Order = 4)]
        public List<string> AnswersB
        {
            get { return this.m_oAnswersB; }
            set
            {
                if (this.m_oAnswersB != value)
                {
                    this.m_oAnswersB = value;
                    this.OnPropertyChanged("AnswersB");
                }
            }
        }

        [XmlElement(Order = 5)]
        public List<string> AnswersBoth
        {
            get { return this.m_oAnswersBoth; }
            set
            {
                if (this.m_oAnswersBoth != value)
                {
                    this.m_oAnswersBoth = value;
                    this.OnPropertyChanged("AnswersBoth");
                }
            }
        }

        public override ExerciseType GetExerciseType()
        {
            // Type key is the full runtime type name with version 1.0.0.0. A subclass would report
            // its own name.
            return new ExerciseType(this.GetType().ToString(), new Version(1, 0, 0, 0));
        }

        /// <summary>
        /// Nothing is compressed for this exercise type.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain)
        {
        }

        public override Exercise Copy()
        {
            CounterCouplesExercise oCopy = new CounterCouplesExercise(this.TempPath);
            this.DoCopy(oCopy);
            return oCopy;
        }

        protected void DoCopy(CounterCouplesExercise oCopy)
        {
            base.DoCopy(oCopy);
            oCopy.m_strCategory1 = m_strCategory1;
            oCopy.m_strCategory2 = m_strCategory2;
            oCopy.m_oAnswersA = m_oAnswersA == null ? null : new List<string>(m_oAnswersA);
            oCopy.m_oAnswersB = m_oAnswersB == null ? null : new List<string>(m_oAnswersB);
            oCopy.m_oAnswersBoth = m_oAnswersBoth == null ? null : new List<string>(m_oAnswersBoth);
        }

        public override void Merge(Exercise oMergeobject)
        {
                // An argument of another exercise type becomes null and ends in
                // ArgumentNullException.
                this.DoMerge(oMergeobject as CounterCouplesExercise);
        }

        protected void DoMerge(CounterCouplesExercise oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            base.DoMerge(oMergeobject);
        }
    }
}
