namespace TransferFormat.LanguageDB.Objects
{
    /// <summary>
    /// String constants compared against language database values; the strings must match stored
    /// text exactly, including case and umlauts.
    /// </summary>
    public class Substantive
    {
        /// <summary>
        /// Deklination
        /// </summary>
        public const string DECLENSION = "Deklination";
        /// <summary>
        /// i-Stämme
        /// </summary>
        public const string ITRUNK = "i-Stämme";
        /// <summary>
        /// das Neutrum
        /// </summary>
        public const string NEUTRA = "neutrum";
        /// <summary>
        /// Pluralia tantum
        /// </summary>
        public const string PLURALIA = "Pluralia";
        /// <summary>
        /// -er Sonderfall
        /// </summary>
        public const string ER = "er";

        /// <summary>
        /// Kasus
        /// </summary>
        public const string CASE = "Kasus";

        /// <summary>
        /// Numerus
        /// </summary>
        public const string NUMERUS = "Numerus";

        #region Internal types
        /// <summary>
        /// Deklinationen
        /// </summary>
        public class Declinsion
        {
            /// <summary>
            /// 3. Deklination
            /// </summary>
            public const string THIRD = "3. Deklination";
            /// <summary>
            /// o-Deklination
            /// </summary>
            public const string O = "o-Deklination";
            /// <summary>
            /// e-Deklination
            /// </summary>
            public const string E = "e-Deklination";
            /// <summary>
            /// u-Deklination
            /// </summary>
            public const string U = "u-Deklination";
            /// <summary>
            /// a-Deklination
            /// </summary>
            public const string A = "a-Deklination";
        }

        #endregion
    }
}
