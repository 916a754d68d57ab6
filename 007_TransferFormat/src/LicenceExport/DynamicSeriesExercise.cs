/*
 * Describes one dynamic exercise in a series: its exercise type, parameter type, question
 * direction, language name and the chapters it draws on. XmlSerializer writes the first four of
 * these in a fixed order, while chapters are kept in memory only. CreateDynamicSeriesExercise
 * derives preview image paths from the application directory and the exercise type, and builds the
 * lesson caption from the chapters' lesson numbers. GetMainTitle turns type, parameter type,
 * direction and language into a title from the resource strings, and the constructor uses it to
 * set Name. AddChapter grows the chapter list without duplicate lesson numbers, and
 * IsMedalExercise narrows the base rule to at most one chapter.
 */
namespace TransferFormat.LicenceExport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;

    /// <summary>
    /// descriptor for a dynamic exercise
    /// </summary>
    [Serializable]
    public partial class DynamicSeriesExercise : SeriesExercise
    {
        #region Members

        /// <summary>
        /// the type of this dynamic exercise
        /// </summary>
        private DynamicExerciseType m_eExerciseType;

        /// <summary>
        /// the param type for this exercise
        /// </summary>
        private DynamicExerciseParamType m_oParamType;

        /// <summary>
        /// the direction of this exercise
        /// </summary>
        private QuestionDirection m_eQuestionDirection;

        /// <summary>
        /// the chapter for this exercise
        /// </summary>
        private List<SeriesSubChapterElement> m_oChapter;

        /// <summary>
        /// the language this exercis uses
        /// </summary>
        private string m_strLanguageName;

        #endregion // Members

        #region Constructor

        /// <summary>
        /// creates a new exercise description
        /// </summary>
        public DynamicSeriesExercise()
            : base()
        {
            // Nothing to do here
        }

        /// <summary>
        /// creates a new exercise description
        /// </summary>
        /// <param name="oType">The type of the exercise</param>
        /// <param name="oParamType">The type of the param type</param>
        /// <param name="eQuestionDir">The direction of the exercise.</param>
        /// <param name="iLesson">The lesson to be added with this exercise</param>
        public DynamicSeriesExercise(DynamicExerciseType oType, DynamicExerciseParamType oParamType, QuestionDirection eQuestionDir, Int32 iLesson, string strLanguage)
        {
            // The fields are set directly rather than through the setters, so no PropertyChanged
            // fires during construction.
            m_eExerciseType = oType;
            m_oParamType = oParamType;
            m_eQuestionDirection = eQuestionDir;
            // Must be stored before the title is built, because the instance GetMainTitle reads
            // m_strLanguageName; assigned later, vocabulary and one-from-four titles would get an
            // empty language name.
            m_strLanguageName = strLanguage;
            // Builds the title without a line break, e.g. a vocabulary exercise asked from foreign
            // to native language gives the vocabulary title, a space and the parenthesised pair of
            // language name and native-language text.
            Name = GetMainTitle(oType, oParamType, eQuestionDir, false);
            // Captions only the single lesson passed in; Chapters is not filled by this
            // constructor, so it stays null until AddChapter or the setter runs.
            this.AdditionalText = string.Format(Properties.Resources.TextLesson, iLesson);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the type of the exercise.
        /// </summary>
        /// <value>The type of the exercise.</value>
        [XmlElement(Order = 1)]
        public DynamicExerciseType ExerciseType
        {
            get
            {
                return this.m_eExerciseType;
            }
            set
            {
                // Enum comparison: setting the current type again raises no notification.
                if (m_eExerciseType != value)
                {
                    m_eExerciseType = value;
                    OnPropertyChanged("ExerciseType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the param.
        /// </summary>
        /// <value>The type of the param.</value>
        [XmlElement(Order = 2)]
        public DynamicExerciseParamType ParamType
        {
            get
            {
                return m_oParamType;
            }
            set
            {
                // Same change check as the other enum setters; an equal value raises nothing.
                if (m_oParamType != value)
                {
                    m_oParamType = value;
                    OnPropertyChanged("ParamType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the direction of the exercise.
        /// </summary>
        /// <value>The direction.</value>
        [XmlElement(Order = 3)]
        public QuestionDirection QuestionDirection
        {
            get
            {
                return m_eQuestionDirection;
            }
            set
            {
                if (m_eQuestionDirection != value)
                {
                    m_eQuestionDirection = value;
                    OnPropertyChanged("QuestionDirection");
                }
            }
        }

        /// <summary>
        /// Gets or sets the language name this exercise uses
        /// </summary>
        [XmlElement(Order = 4)]
        public string Language
        {
            get
            {
                return m_strLanguageName;
            }

            set
            {
                // String equality: null and an empty string count as different, so switching
                // between them notifies.
                if (m_strLanguageName != value)
                {
                    m_strLanguageName = value;
                    OnPropertyChanged("Language");
                }
            }
        }

        /// <summary>
        /// Gets or sets the chapter this exercise works on
        /// </summary>
        [XmlIgnore]
        public List<SeriesSubChapterElement> Chapters
        {
            // Because the property is marked XmlIgnore, chapters are not part of the XML; of the
            // elements declared in this class only ExerciseType, ParamType, QuestionDirection and
            // Language are written, in that order.
            get
            {
                return m_oChapter;
            }

            set
            {
                // Reference comparison only, so changes made to the list itself, including through
                // AddChapter, do not notify.
                if (m_oChapter != value)
                {
                    m_oChapter = value;
                    OnPropertyChanged("Chapters");
                }
            }
        }

        /// <summary>
        /// Gets the lesson numbers of the chapters this exercise works on
        /// </summary>
        [XmlIgnore]
        public List<int> ChapterLessonnumbers
        {
            get
            {
                // A new list is built on every read, so adding to the result leaves the chapters
                // unchanged; with no chapter list it is empty rather than null. Order follows the
                // chapters, e.g. chapters for lessons 4 and 7 give [4, 7].
                List<int> oLessonnumbers = new List<int>();
                if (m_oChapter != null)
                {
                    foreach (SeriesSubChapterElement oItem in m_oChapter)
                    {
                        oLessonnumbers.Add(oItem.Lessonnumber);
                    }
                }

                return oLessonnumbers;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is medal resuilt exercise.
        /// </summary>
        /// <value></value>
        [XmlIgnore]
        public override bool IsMedalExercise
        {
            get
            {
                // Needs the base rule and at most one chapter: null or a single chapter keep the
                // base answer, two or more give false, and an empty list also gives false because
                // its count is 0.
                return base.IsMedalExercise && (Chapters == null || Chapters.Count == 1);
            }
        }

        #endregion Properties

        /// <summary>
        /// Creates a dynamic series exercise.
        /// </summary>
        /// <param name="oType">The type.</param>
        /// <param name="oParamType">Type of the param.</param>
        /// <param name="eQuestionDirection">The question direction.</param>
        /// <param name="strDisplayName">Display name of the str.</param>
        /// <param name="oChapter">The chapter.</param>
        /// <param name="strApplicationBaseDir">The application base dir.</param>
        /// <returns>a dynamic series exercise</returns>
        public static DynamicSeriesExercise CreateDynamicSeriesExercise(DynamicExerciseType oType, DynamicExerciseParamType oParamType, QuestionDirection eQuestionDirection, string strDisplayName, string strLanguage, List<SeriesSubChapterElement> oChapter, string strApplicationBaseDir)
        {
            // Joins the base directory and the enum name with backslashes, e.g. base X and type
            // Memory give X\res\images\DynamicPreview\Memory.png; the thumbnail path differs only
            // by the Thumb suffix.
            string strPreviewImage = string.Format(@"{0}\res\images\DynamicPreview\{1}.png", strApplicationBaseDir, oType.ToString());
            string strPreviewImageThumb = string.Format(@"{0}\res\images\DynamicPreview\{1}Thumb.png", strApplicationBaseDir, oType.ToString());
            // Stays empty when the chapter list is empty; oChapter must not be null, because its
            // Count is read right away.
            string strAdditionalText = string.Empty;
            // With several chapters the lesson numbers are joined in list order, e.g. lessons 2, 3
            // and 5 give "2, 3, 5" inside the plural lesson text; repeated numbers are not removed
            // here.
            if (oChapter.Count > 1)
            {
                StringBuilder oBuilder = new StringBuilder();
                foreach (SeriesSubChapterElement item in oChapter)
                {
                    // A separator is written only before each number after the first, so the
                    // joined text has no leading or trailing comma.
                    if (oBuilder.Length > 0)
                    {
                        oBuilder.Append(", ");
                    }

                    oBuilder.Append(item.Lessonnumber);
                }

                strAdditionalText = string.Format(Properties.Resources.TextLessons, oBuilder.ToString());
            }
            else if (oChapter.Count == 1)
            {
                // A single chapter uses the singular lesson text, the same resource the instance
                // constructor formats.
                strAdditionalText = string.Format(Properties.Resources.TextLesson, oChapter[0].Lessonnumber);
            }

            // The caller's display name is passed on as given instead of a title from
            // GetMainTitle. The constructor call receives no language argument; Language is
            // assigned by the initializer only after it returns.
            return new DynamicSeriesExercise(oType, oParamType, eQuestionDirection, strDisplayName, string.Empty, strAdditionalText, oChapter, strPreviewImage, strPreviewImageThumb) { Language = strLanguage };
        }

        /// <summary>
        /// adds a chapter to this exercise.
        /// </summary>
        /// <param name="oChapter">The chapter to add</param>
        public void AddChapter(SeriesSubChapterElement oChapter)
        {
            // Created lazily, so an exercise built without chapters gets a list on the first add.
            if (m_oChapter == null)
            {
                m_oChapter = new List<SeriesSubChapterElement>();
            }

            // With the comparer set to compare by lesson number, a second element for an already
            // present lesson is ignored. The list is changed in place, so no PropertyChanged is
            // raised for Chapters.
            if (!m_oChapter.Contains(oChapter, new SeriesSubChapterElementComparer() { CompareBy = SeriesSubChapterElementComparer.CompareField.Lessonnumber }))
            {
                m_oChapter.Add(oChapter);
            }
        }

        /// <summary>
        /// Gets the main title.
        /// </summary>
        /// <param name="oExerciseType">Type of the exercise.</param>
        /// <param name="oParamType">Type of the param.</param>
        /// <param name="oDirection">The direction of the exercise.</param>
        /// <param name="bIncludesLineBreak">if set to <c>true</c> [b includes line break].</param>
        /// <returns>The main title</returns>
        private string GetMainTitle(DynamicExerciseType oExerciseType, DynamicExerciseParamType oParamType, QuestionDirection oDirection, bool bIncludesLineBreak)
        {
            // Forwards to the static overload with this instance's stored language name, which is
            // why the constructor stores the language before calling this.
            return DynamicSeriesExercise.GetMainTitle(oExerciseType, oParamType, oDirection, m_strLanguageName, bIncludesLineBreak);
        }

        /// <summary>
        /// Gets the main title.
        /// </summary>
        /// <param name="oExerciseType">Type of the exercise.</param>
        /// <param name="oParamType">Type of the param.</param>
        /// <param name="oDirection">The direction of the exercise.</param>
        /// <param name="strLanguageName">Name of the language.</param>
        /// <param name="bIncludesLineBreak">if set to <c>true</c> [b includes line break].</param>
        /// <returns>The main title</returns>
        public static string GetMainTitle(DynamicExerciseType oExerciseType, DynamicExerciseParamType oParamType, QuestionDirection oDirection, string strLanguageName, bool bIncludesLineBreak)
        {
            // Picks a resource title per exercise type. Some types add a parenthesised suffix,
            // placed after a space or, when bIncludesLineBreak is true, after Environment.NewLine.
            switch (oExerciseType)
            {
                case DynamicExerciseType.LearningVocables:
                    // Foreign-to-native puts the language name first, native-to-foreign puts the
                    // native-language text first, and any other direction yields the bare title.
                    // E.g. language Latin, foreign-to-native, no break: title, then " (Latin - ",
                    // native-language text and ")".
                    if (oDirection == QuestionDirection.ForeignLanguage2NativeLanguage)
                    {
                        return string.Format("{0}{1}({2} - {3})", Properties.Resources.LearningVocablesExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ",
                                        strLanguageName, Properties.Resources.TextNativeLanguage);
                    }
                    else if (oDirection == QuestionDirection.NativeLanguage2ForeignLanguage)
                    {
                        return string.Format("{0}{1}({2} - {3})", Properties.Resources.LearningVocablesExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ",
                                        Properties.Resources.TextNativeLanguage, strLanguageName);
                    }
                    else
                    {
                        // Reached for any direction other than the two language pairs; no suffix
                        // is added.
                        return Properties.Resources.LearningVocablesExerciseTitle;
                    }
                // Appends the word kind for Substantive, Adjective, Pronoun or Verb; any other
                // parameter type gives the title alone.
                case DynamicExerciseType.LearningGrammerFormo:
                    if (oParamType == DynamicExerciseParamType.Substantive)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.LearningGrammerFormoExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextSubstantive);
                    }
                    else if (oParamType == DynamicExerciseParamType.Adjective)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.LearningGrammerFormoExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextAdjectiv);
                    }
                    else if (oParamType == DynamicExerciseParamType.Pronoun)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.LearningGrammerFormoExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextPronoun);
                    }
                    else if (oParamType == DynamicExerciseParamType.Verb)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.LearningGrammerFormoExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextVerb);
                    }
                    else
                    {
                        return Properties.Resources.LearningGrammerFormoExerciseTitle;
                    }

                // Same four word kinds as the form exercise, with the Intellego title.
                case DynamicExerciseType.LearningGrammarIntellego:
                    if (oParamType == DynamicExerciseParamType.Substantive)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.LearningGrammarIntellegoExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextSubstantive);
                    }
                    else if (oParamType == DynamicExerciseParamType.Adjective)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.LearningGrammarIntellegoExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextAdjectiv);
                    }
                    else if (oParamType == DynamicExerciseParamType.Pronoun)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.LearningGrammarIntellegoExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextPronoun);
                    }
                    else if (oParamType == DynamicExerciseParamType.Verb)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.LearningGrammarIntellegoExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextVerb);
                    }
                    else
                    {
                        return Properties.Resources.LearningGrammarIntellegoExerciseTitle;
                    }

                // Mirrors the vocabulary case: direction decides the order of language name and
                // native-language text.
                case DynamicExerciseType.OneFromFour:
                    if (oDirection == QuestionDirection.ForeignLanguage2NativeLanguage)
                    {
                        return string.Format("{0}{1}({2} - {3})", Properties.Resources.OneFromFourExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ",
                                        strLanguageName, Properties.Resources.TextNativeLanguage);
                    }
                    else if (oDirection == QuestionDirection.NativeLanguage2ForeignLanguage)
                    {
                        return string.Format("{0}{1}({2} - {3})", Properties.Resources.OneFromFourExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ",
                                        Properties.Resources.TextNativeLanguage, strLanguageName);
                    }
                    else
                    {
                        return Properties.Resources.OneFromFourExerciseTitle;
                    }

                // Unlike the grammar cases, Participle takes the place of Pronoun here, so a
                // Pronoun parameter ends in the bare title.
                case DynamicExerciseType.FlippingTheCoin:
                    if (oParamType == DynamicExerciseParamType.Substantive)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.FlippingTheCoinExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextSubstantive);
                    }
                    else if (oParamType == DynamicExerciseParamType.Adjective)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.FlippingTheCoinExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextAdjectiv);
                    }
                    else if (oParamType == DynamicExerciseParamType.Participle)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.FlippingTheCoinExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextParticiple);
                    }
                    else if (oParamType == DynamicExerciseParamType.Verb)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.FlippingTheCoinExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextVerb);
                    }
                    else
                    {
                        return Properties.Resources.FlippingTheCoinExerciseTitle;
                    }

                // Same four word kinds as the grammar cases, with the inflection title.
                case DynamicExerciseType.InflectTime:
                    if (oParamType == DynamicExerciseParamType.Substantive)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.InflectTimeExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextSubstantive);
                    }
                    else if (oParamType == DynamicExerciseParamType.Adjective)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.InflectTimeExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextAdjectiv);
                    }
                    else if (oParamType == DynamicExerciseParamType.Pronoun)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.InflectTimeExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextPronoun);
                    }
                    else if (oParamType == DynamicExerciseParamType.Verb)
                    {
                        return string.Format("{0}{1}({2})", Properties.Resources.InflectTimeExerciseTitle, bIncludesLineBreak ? Environment.NewLine : " ", Properties.Resources.TextVerb);
                    }
                    else
                    {
                        return Properties.Resources.InflectTimeExerciseTitle;
                    }

                // From here on each type maps to one fixed title, ignoring parameter type,
                // direction, language and the line-break flag.
                case DynamicExerciseType.Memory:
                    return Properties.Resources.MemoryExerciseTitle;
                case DynamicExerciseType.AssignThingFields:
                    return Properties.Resources.AssignThingFieldsExerciseTitle;
                case DynamicExerciseType.AssignWordFields:
                    return Properties.Resources.AssignWordFieldsExerciseTitle;
                case DynamicExerciseType.AssignWordFamily:
                    return Properties.Resources.AssignWordFamilyExerciseTitle;
                case DynamicExerciseType.AssignBasisForm:
                    return Properties.Resources.AssignBasisFormExerciseTitle;
                case DynamicExerciseType.AssignVerbPerfectCreation:
                    return Properties.Resources.AssignVerbPerfectCreationExerciseTitle;
                case DynamicExerciseType.AssignSubstantiveGenus:
                    return Properties.Resources.AssignSubstantiveGenusExerciseTitle;
                case DynamicExerciseType.AssignVocableThingFields:
                    return Properties.Resources.AssignVocableThingFieldsExerciseTitle;
                case DynamicExerciseType.AssignVocableWordFields:
                    return Properties.Resources.AssignVocableWordFieldsExerciseTitle;
                case DynamicExerciseType.AssignVocableWordFamily:
                    return Properties.Resources.AssignVocableWordFamilyExerciseTitle;
                case DynamicExerciseType.AssignVocableWordKind:
                    return Properties.Resources.AssignVocableWordKindExerciseTitle;
                case DynamicExerciseType.AssignVocablePerfectCreation:
                    return Properties.Resources.AssignVocablePerfectCreationExerciseTitle;
                case DynamicExerciseType.AssignVocableGenus:
                    return Properties.Resources.AssignVocableGenusExerciseTitle;
                case DynamicExerciseType.AssignWordkindForms:
                    return Properties.Resources.AssignWordkindFormsExerciseTitle;
                case DynamicExerciseType.AssignSubstantiveDeclension:
                    return Properties.Resources.AssignSubstantiveDeclensionExerciseTitle;
                case DynamicExerciseType.AssignSubstantiveCase:
                    return Properties.Resources.AssignSubstantiveCaseExerciseTitle;
                case DynamicExerciseType.AssignVerbForms:
                    return Properties.Resources.AssignVerbFormsExerciseTitle;
                case DynamicExerciseType.AssignVerbConjugation:
                    return Properties.Resources.AssignVerbConjugationExerciseTitle;
                case DynamicExerciseType.AssignVerbTense:
                    return Properties.Resources.AssignVerbTenseExerciseTitle;
                case DynamicExerciseType.AssignVerbMood:
                    return Properties.Resources.AssignVerbMoodExerciseTitle;
                case DynamicExerciseType.AssignGenusVerbi:
                    return Properties.Resources.AssignGenusVerbiExerciseTitle;
                default:
                    // Any exercise type without a case ends in NotSupportedException whose message
                    // begins with the type name, so a new enum member needs a case here before a
                    // title can be built for it.
                    throw new NotSupportedException(oExerciseType + " wird nicht unterstützt");
            }
        }
    }
}
