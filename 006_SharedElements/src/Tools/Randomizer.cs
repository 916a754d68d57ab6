using System;
using System.Windows;
using TransferFormat;

namespace SharedElements.Tools
{
	/// <summary>
	/// Allgemein benötigte Funktionen.
	/// In Client und Generator
	/// </summary>
	public sealed class Randomizer : Random
	{
        #region members

        /// <summary>
        /// Created lazily on first access; all callers share one instance and one sequence.
        /// </summary>
        private static Randomizer s_oInstance;

        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Randomizer));

        #endregion

        #region constructur logic etc

        /// <summary>
        /// Constructor.
        /// Initializes the randomizer.
        /// </summary>
        /// <param name="iSeed">Seed of the random number generator.</param>
        private Randomizer(Int32 iSeed) : base(iSeed) 
		{ 
		}

        /// <summary>
        /// Returns a singleton instance of a randomizer.
        /// </summary>
        public static Randomizer Instance
        {
            get
            {
                // Initialisieren.
                if (s_oInstance == null) s_oInstance = new Randomizer((Int32)DateTime.Now.Ticks);

                return s_oInstance;
            }
        }

		#endregion
	}
}
