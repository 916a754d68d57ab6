/*
 * Holds the database names of word classes and their abbreviations as string constants. Static
 * helpers map a full name to its abbreviation and test whether a name, full or abbreviated, is one
 * of the infinite forms. Participle and Gerund only group the constant names of their output
 * categories.
 */
using System;

namespace TransferFormat.LanguageDB.Objects
{
    // Wortartenklassifizierung in der Datenbank
    public sealed class WordClass
    {
        // Wortarten:
        public const string ADJECTIVE = "Adjektiv";
        public const string VERBFINIT = "Verb";
        public const string SUBSTANTIVE = "Substantiv";
        public const string PRONOUN = "Pronomina";

        // infinite Wortarten:
        public const string GERUND = "Gerundium";
        public const string INFINITIVE = "Infinitiv";
        public const string PARTICIPLE = "Partizip";
        public const string GERUNDIVE = "Gerundivum";

        /// <summary>
        /// Neither NUMERALIA nor UNFLECTED has an abbreviation, so shortName gives an empty string
        /// for both.
        /// </summary>
        public const string NUMERALIA = "Numeralia";    
        public const string UNFLECTED = "Unflektiert";   // nur für VerbMapping!

        // Kurzbezeichnungen
        public const string ADJECTIVE_SHORT = "Adj.";
        public const string VERBFINIT_SHORT = "Ve.";
        public const string SUBSTANTIVE_SHORT = "Subst.";
        public const string PRONOUN_SHORT = "Pro.";

        public const string GERUND_SHORT = "Gerund";
        public const string INFINITIVE_SHORT = "Inf.";
        public const string PARTICIPLE_SHORT = "Part.";
        public const string GERUNDIVE_SHORT = "Gerundiv";

        /// <summary>
        /// The private constructor blocks instances, so the class is used only through its
        /// constants and static methods.
        /// </summary>
        private WordClass() { }

        // Abkürzung für die Wortarten
        public static string shortName(string strWordClass)
        {
            // Starts empty, so names outside the eight mapped classes, such as NUMERALIA,
            // UNFLECTED or any unknown text, return an empty string. Matching is exact and
            // case-sensitive: "Partizip" gives "Part." while "partizip" gives an empty string. A
            // null argument falls to the default case.
            string strClassName = "";

            switch (strWordClass)
            {
                case WordClass.ADJECTIVE:
                    strClassName = WordClass.ADJECTIVE_SHORT;
                    break;
                case WordClass.VERBFINIT:
                    strClassName = WordClass.VERBFINIT_SHORT;
                    break;
                case WordClass.SUBSTANTIVE:
                    strClassName = WordClass.SUBSTANTIVE_SHORT;
                    break;
                case WordClass.PRONOUN:
                    strClassName = WordClass.PRONOUN_SHORT;
                    break;
                case WordClass.INFINITIVE:
                    strClassName = WordClass.INFINITIVE_SHORT;
                    break;
                case WordClass.PARTICIPLE:
                    strClassName = WordClass.PARTICIPLE_SHORT;
                    break;
                case WordClass.GERUNDIVE:
                    strClassName = WordClass.GERUNDIVE_SHORT;
                    break;
                case WordClass.GERUND:
                    strClassName = WordClass.GERUND_SHORT;
                    break;
                default :break;
            }

            return strClassName;
        }


        // infiniten Wortarten: 
        public static bool isInfiniteWordClass(string strWordClass)
        {
            // Accepts both forms, so "Inf." and "Infinitiv" both give true while "Verb" gives
            // false. Comparison is ordinal and case-sensitive, and the argument must not be null
            // because Equals is called on it.
            if (((strWordClass.Equals(WordClass.INFINITIVE))) || 
                (strWordClass.Equals(WordClass.PARTICIPLE)) ||
                (strWordClass.Equals(WordClass.GERUNDIVE)) ||
                (strWordClass.Equals(WordClass.GERUND)) ||
                (strWordClass.Equals(WordClass.INFINITIVE_SHORT)) ||
                (strWordClass.Equals(WordClass.PARTICIPLE_SHORT)) ||
                (strWordClass.Equals(WordClass.GERUNDIVE_SHORT)) ||
                (strWordClass.Equals(WordClass.GERUND_SHORT)))
            {
                return true;
            }

            return false;
        }
    }

    // Wortart Partizip:
    public class Participle
    {
        // für die Ausgabesteuerung in TranslateForms:
        public const string DIATHESE = "Diathese";
        /// <summary>
        /// CASE and NUMERUS carry the same values as the constants of the same name in Gerund.
        /// </summary>
        public const string DEPONENTIA = "Deponentia";
        public const string TEMPUS = "Tempus";
        public const string CASE = "Kasus";
        public const string NUMERUS = "Numerus";

        public Participle() { }
    }

    // Wortart Gerundium
    public class Gerund
    {
        // für die Ausgabesteuerung in TranslateForms:
        public const string CASE = "Kasus";
        public const string NUMERUS = "Numerus";

        public Gerund() { }
    }
}
