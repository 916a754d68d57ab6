using System;
using System.Collections.Generic;
using TransferFormat;

namespace LiftServicesShared.Util
{
    /// <summary>
    /// Zufallsfunktionen für Listen (gewichtete Auswahl).
    /// </summary>
    public sealed class RandomServices
    {
        #region members

        private static RandomServices s_oInstance;

        private static readonly object s_oLock = new object();

        private readonly Random m_oRandom = new Random();

        #endregion

        private RandomServices()
        {
        }

        /// <summary>
        /// Returns the singleton instance.
        /// </summary>
        public static RandomServices Instance
        {
            get
            {
                lock (s_oLock)
                {
                    if (s_oInstance == null) s_oInstance = new RandomServices();
                    return s_oInstance;
                }
            }
        }

        /// <summary>
        /// Picks one element at random, each weighted by its GetWeighting(iMaxLesson); the list is
        /// not changed. All weights zero: every element is equally likely. Empty list: default(T).
        /// </summary>
        public T GetWeightedElement<T>(List<T> oList, int iMaxLesson) where T : IWeightable
        {
            if (oList.Count == 0) return default(T);

            double dTotal = 0;
            double[] aWeights = new double[oList.Count];
            for (int i = 0; i < oList.Count; i++)
            {
                aWeights[i] = Math.Max(0, oList[i].GetWeighting(iMaxLesson));
                dTotal += aWeights[i];
            }

            if (dTotal <= 0) return oList[m_oRandom.Next(oList.Count)];

            double dPick = m_oRandom.NextDouble() * dTotal;
            for (int i = 0; i < oList.Count; i++)
            {
                dPick -= aWeights[i];
                if (dPick < 0 && aWeights[i] > 0) return oList[i];
            }

            // Rounding: the last element with a weight.
            for (int i = oList.Count - 1; i >= 0; i--)
            {
                if (aWeights[i] > 0) return oList[i];
            }
            return oList[oList.Count - 1];
        }
    }
}
