using System;

namespace TransferFormat.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TransferFormat.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zuordnen einer Flexionsform Aufgabe ähnelt.
        /// </summary>
        internal static string AssignBasisFormExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignBasisFormExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Genus verbi Zuordnen Aufgabe ähnelt.
        /// </summary>
        internal static string AssignGenusVerbiExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignGenusVerbiExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kasus zuordnen Aufgabe ähnelt.
        /// </summary>
        internal static string AssignSubstantiveCaseExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignSubstantiveCaseExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deklinationsklasse Zuordnen Aufgabe ähnelt.
        /// </summary>
        internal static string AssignSubstantiveDeclensionExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignSubstantiveDeclensionExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Genus Zuordnen Aufgabe ähnelt.
        /// </summary>
        internal static string AssignSubstantiveGenusExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignSubstantiveGenusExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sprachfelderkundung ähnelt.
        /// </summary>
        internal static string AssignThingFieldsExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignThingFieldsExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konjugationsklasse Zuordnen Aufgabe ähnelt.
        /// </summary>
        internal static string AssignVerbConjugationExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVerbConjugationExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Formenkunde Aufgabe ähnelt.
        /// </summary>
        internal static string AssignVerbFormsExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVerbFormsExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Modi zuordnen Aufgabe ähnelt.
        /// </summary>
        internal static string AssignVerbMoodExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVerbMoodExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Perfektbildung Aufgabe ähnelt.
        /// </summary>
        internal static string AssignVerbPerfectCreationExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVerbPerfectCreationExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiten prüfen / zuordnen Aufgabe ähnelt.
        /// </summary>
        internal static string AssignVerbTenseExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVerbTenseExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Genus Zuordnen Aufgabe ähnelt.
        /// </summary>
        internal static string AssignVocableGenusExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVocableGenusExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Perfektbildung Aufgabe ähnelt.
        /// </summary>
        internal static string AssignVocablePerfectCreationExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVocablePerfectCreationExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sprachfelderkundung Aufgabe ähnelt.
        /// </summary>
        internal static string AssignVocableThingFieldsExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVocableThingFieldsExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wortfamilien kennenlernen ähnelt.
        /// </summary>
        internal static string AssignVocableWordFamilyExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVocableWordFamilyExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wortfelder kennenlernen ähnelt.
        /// </summary>
        internal static string AssignVocableWordFieldsExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVocableWordFieldsExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wortarten kennenlernen ähnelt.
        /// </summary>
        internal static string AssignVocableWordKindExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignVocableWordKindExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wortfamilien Aufgabe ähnelt.
        /// </summary>
        internal static string AssignWordFamilyExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignWordFamilyExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wortfelder Aufgabe ähnelt.
        /// </summary>
        internal static string AssignWordFieldsExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignWordFieldsExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wortartformenkunde Aufgabe ähnelt.
        /// </summary>
        internal static string AssignWordkindFormsExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("AssignWordkindFormsExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Flipping the coin ähnelt.
        /// </summary>
        internal static string FlippingTheCoinExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("FlippingTheCoinExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiten Aufgabe ähnelt.
        /// </summary>
        internal static string InflectTimeExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("InflectTimeExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grammatik intellego Aufgabe ähnelt.
        /// </summary>
        internal static string LearningGrammarIntellegoExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("LearningGrammarIntellegoExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grammatik formo Aufgabe ähnelt.
        /// </summary>
        internal static string LearningGrammerFormoExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("LearningGrammerFormoExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vokabeln lernen ähnelt.
        /// </summary>
        internal static string LearningVocablesExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("LearningVocablesExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Memory ähnelt.
        /// </summary>
        internal static string MemoryExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("MemoryExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eines aus vier Aufgabe ähnelt.
        /// </summary>
        internal static string OneFromFourExerciseTitle
        {
            get
            {
                return ResourceManager.GetString("OneFromFourExerciseTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adjektive ähnelt.
        /// </summary>
        internal static string TextAdjectiv
        {
            get
            {
                return ResourceManager.GetString("TextAdjectiv", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lektion ähnelt.
        /// </summary>
        internal static string TextLesson
        {
            get
            {
                return ResourceManager.GetString("TextLesson", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lektionen ähnelt.
        /// </summary>
        internal static string TextLessons
        {
            get
            {
                return ResourceManager.GetString("TextLessons", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Muttersprache ähnelt.
        /// </summary>
        internal static string TextNativeLanguage
        {
            get
            {
                return ResourceManager.GetString("TextNativeLanguage", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Partizipien ähnelt.
        /// </summary>
        internal static string TextParticiple
        {
            get
            {
                return ResourceManager.GetString("TextParticiple", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pronomen ähnelt.
        /// </summary>
        internal static string TextPronoun
        {
            get
            {
                return ResourceManager.GetString("TextPronoun", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Substantive ähnelt.
        /// </summary>
        internal static string TextSubstantive
        {
            get
            {
                return ResourceManager.GetString("TextSubstantive", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verben ähnelt.
        /// </summary>
        internal static string TextVerb
        {
            get
            {
                return ResourceManager.GetString("TextVerb", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Winkel markieren ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolAngleMarking
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolAngleMarking", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Winkel messen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolAngleMeasuring
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolAngleMeasuring", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bereich ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolArea
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolArea", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pfeil einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolArrow
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolArrow", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeichenmap ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolCharMap
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolCharMap", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kreis einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolCircle
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolCircle", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bogen einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolCircleArc
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolCircleArc", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kreis über Radius einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolCircleByRadius
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolCircleByRadius", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen von Geometrieelementen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolDeleteGeometryElements
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolDeleteGeometryElements", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die horizontales Diagramm einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolDiagramHorizontalBar
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolDiagramHorizontalBar", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gerade einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolDiagramLine
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolDiagramLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Koordinatensystem verschieben ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolDiagramMoveOrigin
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolDiagramMoveOrigin", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punkt einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolDiagramPoint
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolDiagramPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die vertikales Diagramm einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolDiagramVerticalBar
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolDiagramVerticalBar", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abhängigkeiten anzeigen / einblenden ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolDisplayDependencies
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolDisplayDependencies", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abstand ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolDistance
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolDistance", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Klammer einfügen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolEquationBracket
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolEquationBracket", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exponent einfügen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolEquationExponent
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolEquationExponent", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bruch einfügen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolEquationFraction
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolEquationFraction", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die tiefgestellt einfügen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolEquationIndex
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolEquationIndex", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die mathematische Zeichen einfügen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolEquationMathSymbols
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolEquationMathSymbols", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wurzel einfügen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolEquationSqrt
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolEquationSqrt", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eckige Klammer einfügen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolEquationSquaredBracket
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolEquationSquaredBracket", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Formeltext einfügen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolEquationText
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolEquationText", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gerade einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolLine
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittelpunkt einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolMidPoint
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolMidPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Parallele einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolParallel
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolParallel", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Orthogonale einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolPerpendicular
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolPerpendicular", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punkt einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolPoint
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzeichnen eines Punktes anhand von Koordinaten ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolPointCoordinates
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolPointCoordinates", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Polygon einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolPolygon
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolPolygon", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Halbgerade einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolRay
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolRay", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spiegelung einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolReflection
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolReflection", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Strecke einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolSegment
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolSegment", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punktspiegelung einzeichnen ähnelt.
        /// </summary>
        internal static string TooltipTextStudentToolSymPoint
        {
            get
            {
                return ResourceManager.GetString("TooltipTextStudentToolSymPoint", resourceCulture);
            }
        }
    }
}
