/*
 * Holds two serializable SeriesStructure references, one of them named Root. Both are null until
 * set, and nothing links the two.
 */
namespace LiftServicesDB.Util
{
    using System;
    using LiftServicesDB.EntityDataModel;

    [Serializable]
    public class SeriesStructureResult
    {
        #region Member

        SeriesStructure m_oSeriesStructure;
        SeriesStructure m_oRoot;

        #endregion

        #region Properties

        public SeriesStructure SeriesStructure
        {
            get { return m_oSeriesStructure; }
            set { m_oSeriesStructure = value; }
        }

        public SeriesStructure Root
        {
            get { return m_oRoot; }
            set { m_oRoot = value; }
        }

        #endregion
    }
}
