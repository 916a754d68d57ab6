using System;
using System.Globalization;

namespace TransferFormat
{
    /// <summary>
    /// Stellt XmlSerialisierungsNamespaces bereit.
    /// </summary>
    public sealed class RewardNamespace
    {
        /// <summary>
        /// Bereich in der Schola.
        /// </summary>
        public const string AreaArena = "Arena";
        /// <summary>
        /// Bereich in der Tabula.
        /// </summary>
        public const string AreaSchola = "Schola";
        /// <summary>
        /// Bereich in der Tabula.
        /// </summary>
        public const string AreaTabula = "Tabula";
        /// <summary>
        /// Script für Übung Coin.
        /// </summary>
        public const string ExerciseCoin = "Coin";
        /// <summary>
        /// Script für Übung InflectInTime.
        /// </summary>
        public const string ExerciseInflectInTime = "InflectInTime";
        /// <summary>
        /// Script für Übung OneFromFour.
        /// </summary>
        public const string ExerciseOneFromFour = "OneFromFour";
        /// <summary>
        /// Script für Übung CocableTest.
        /// </summary>
        public const string ExerciseCocableTest = "Vocable";
        /// <summary>
        /// Script für Übung ScholaGrammar.
        /// </summary>
        public const string ExerciseScholaGrammar = "Grammar";
        /// <summary>
        /// Wortart.
        /// </summary>
        public const string WordclassSubstantive = "Substantiv";
        /// <summary>
        /// Wortart.
        /// </summary>
        public const string WordclassVerb = "Verb";
        /// <summary>
        /// Wortart.
        /// </summary>
        public const string WordclassAdjective = "Adjektiv";
        /// <summary>
        /// Wortart.
        /// </summary>
        public const string WordclassPronoun = "Pronomina";
        /// <summary>
        /// Wortart.
        /// </summary>
        public const string WordclassPartizipGerundivum = "Partizip_Gerundivum";

        /// <summary>
        /// Initializes a new instance of the <see cref="RewardNamespace"/> class.
        /// </summary>
        private RewardNamespace()
        {

        }

        /// <summary>
        /// Gets the name of the exercise.
        /// </summary>
        /// <param name="strExerciseName">Name of the string exercise.</param>
        /// <param name="strWordclass">The string wordclass.</param>
        /// <returns>der sprechende Name der Übung</returns>
        public static string GetExerciseTitle(string strExerciseName, string strWordclass)
        {
            // An unknown exercise name leaves the title empty; then a known word class alone
            // yields e.g. " für Verben" with a leading space.
            string strExamplePrompt = "";
            // Both parameters must be non-null, since Equals is called on them.
            if (strExerciseName.Equals(ExerciseCoin))
            {
                strExamplePrompt = "Münzwurf";
            }
            else if (strExerciseName.Equals(ExerciseInflectInTime))
            {
                strExamplePrompt = "Flektieren auf Zeit";
            }
            else if (strExerciseName.Equals(ExerciseOneFromFour))
            {
                strExamplePrompt = "Eins aus Vier";
            }
            else if (strExerciseName.Equals(ExerciseCocableTest))
            {
                strExamplePrompt = "Vokabeln testen";
            }
            else if (strExerciseName.Equals(ExerciseScholaGrammar))
            {
                strExamplePrompt = "Grammatik testen";
            }

            // Adds the word-class suffix, e.g. "Coin" and "Verb" give "Münzwurf für Verben"; an
            // unknown word class leaves the title bare.
            if (strWordclass.Equals(WordclassSubstantive))
            {
                strExamplePrompt = String.Format(CultureInfo.CurrentCulture,
                    "{0} für Substantive", strExamplePrompt);
            }
            else if (strWordclass.Equals(WordclassVerb))
            {
                strExamplePrompt = String.Format(CultureInfo.CurrentCulture,
                    "{0} für Verben", strExamplePrompt);
            }
            else if (strWordclass.Equals(WordclassAdjective))
            {
                strExamplePrompt = String.Format(CultureInfo.CurrentCulture,
                    "{0} für Adjektive", strExamplePrompt);
            }
            else if (strWordclass.Equals(WordclassPartizipGerundivum))
            {
                strExamplePrompt = String.Format(CultureInfo.CurrentCulture,
                    "{0} für Partizipien", strExamplePrompt);
            }
            else if (strWordclass.Equals(WordclassPronoun))
            {
                strExamplePrompt = String.Format(CultureInfo.CurrentCulture,
                    "{0} für Pronomina", strExamplePrompt);
            }
            return strExamplePrompt;
        }
    }
}
