namespace TransferFormat.LanguageDB.Objects
{
    /// <summary>
    /// Adjectiv parsen
    /// </summary>
    public class Adjective
    {
        /// <summary>
        /// Deklination
        /// </summary>
        public const string DECLENSION = "Deklination";

        /// <summary>
        /// unregelmaessige stehgrung
        /// </summary>
        public const string IREGULAR_COMPARISON = "unregelm. Steigerung";

        /// <summary>
        /// Endung
        /// 
        /// possible Values:
        /// Endung=einendige;
        /// Endung=zweiendige;
        ///  Endung=dreiendige}
        /// </summary>
        public const string ENDING = "Endung";

        /// <summary>
        /// Steigerung
        /// 
        /// possible Values
        /// Steigerung={Positiv}
        /// Steigerung={Komparativ}
        /// Steigerung={Superlativ}
        /// </summary>
        public const string COMPARISON = "Steigerung";

        /// <summary>
        /// Adverb
        /// </summary>
        public const string ADVERB = "Adverb";

        /// <summary>
        /// Kasus
        /// </summary>
        public const string CASE = "Kasus";

        /// <summary>
        /// Numerus
        /// </summary>
        public const string NUMERUS = "Numerus";

        /// <summary>
        /// Declinsion
        /// </summary>
        public class Declinsion
        {
            /// <summary>
            /// dritte deklination
            /// </summary>
            public const string THIRD = "3. Deklination";

            /// <summary>
            /// a/o deklination
            /// </summary>
            public const string AO = "a/o-Deklination";
        }


        /// <summary>
        /// needed values for ENDING
        /// </summary>
        public class Ending
        {
            /// <summary>
            /// einendige
            /// </summary>
            public const string ONE = "einendige";

            /// <summary>
            /// zweiendige
            /// </summary>
            public const string TWO = "zweiendige";

            /// <summary>
            /// dreiendige
            /// </summary>
            public const string THREE = "dreiendige";
        }

        /// <summary>
        /// needed values for COMPARISON
        /// </summary>
        public class ComparisonFormValue
        {
            /// <summary>
            /// probive
            /// </summary>
            public const string POSITIVE = "Positiv";

            /// <summary>
            /// comparativ
            /// </summary>
            public const string COMPARATIV = "Komparativ";

            /// <summary>
            /// superlativ
            /// </summary>
            public const string SUPERLATIV = "Superlativ";
        }

        /// <summary>
        /// needed values for COMPARISON
        /// </summary>
        public class ComparisonClassValue
        {
            /// <summary>
            /// comparativ
            /// </summary>
            public const string COMPARATIV = "Komparative";

            /// <summary>
            /// superlativ
            /// </summary>
            public const string SUPERLATIV = "Superlative";
        }
    }
}
