/*
 * Holds string keys for pronoun attributes: the kind, case and number keys, with the allowed
 * values for the kind grouped in the nested Kind class.
 */
using System.Xml.Serialization;

namespace TransferFormat.LanguageDB.Objects
{
    public class Pronoun
    {
        public const string KIND = "Art";
        /// <summary>
        /// Values that the KIND attribute can take.
        /// </summary>
        public class Kind
        {
            public const string ADJECTIVE = "Adjektive";
            public const string DEMONSTRATE = "Demonstrativa";
            public const string INDEF = "Indefinitiva";
            public const string INTER = "Interrogativa";
            public const string PERSON = "Personalia";
            public const string POSSES = "Possesiva";
            public const string RELATIVE = "Relativa";
        }
        public const string CASE = "Kasus";
        public const string NUMERUS = "Numerus";
    }
}
