using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Statistic
{
    /// <summary>
    /// Keeps running averages per exercise, so results can be added one at a time without storing
    /// them.
    /// </summary>
    public class LPExerciseResult
    {
        private Exercise m_oExercise;
        private double m_dAvrResult;
        private int m_iResultCount;
        private int m_iPointsPossible;
        private int m_iPointsAchieved;

        public LPExerciseResult(){}

        public LPExerciseResult(LiftServicesDB.EntityDataModel.Exercise oExercise)
            : this()
        {
            m_oExercise = oExercise;
        }
        /// <summary>
        /// Übung
        /// </summary>
        public Exercise Exercise
        {
            get { return this.m_oExercise; }
            set { this.m_oExercise = value; }
        }

        /// <summary>
        /// Durchschnittsergebnis der Übung
        /// </summary>
        public double AvrResult
        {
            get { return this.m_dAvrResult; }
            set { this.m_dAvrResult = value; }
        }

        /// <summary>
        /// Durchschnittlich erreichbare Punktzahl
        /// </summary>
        public int AvrPointsPossible
        {
            get { return this.m_iPointsPossible; }
            set { this.m_iPointsPossible = value; }
        }
        /// <summary>
        /// Durchschnittlich erreichte Punktzahl
        /// </summary>
        public int AvrPointsAchieved
        {
            get { return this.m_iPointsAchieved; }
            set { this.m_iPointsAchieved = value; }
        }

        /// <summary>
        /// Anzahl an Einträgen der ermittelten Ergebnisse
        /// </summary>
        public int ResultCount
        {
            get { return this.m_iResultCount; }
            set { this.m_iResultCount = value; }
        }

        /// <summary>
        /// Fügt dem Objekt ein neues Ergebnis hinzu und erhöht die ResultCount um 1.
        /// </summary>
        /// <param name="iPointsPossible">ermöglichte Punkte</param>
        /// <param name="iPointsAchieved">Erreichte Punkte</param>
        /// <param name="dResult">Ergebnis in %</param>
        public void AddResult(int iPointsPossible, int iPointsAchieved, double dResult)
        {
            // Running mean: with average 50 over 2 results, adding 80 gives (50*2+80)/3 = 60.
            // ResultCount must be raised after the three averages, not before.
            AvrResult = ((AvrResult * ResultCount) + dResult) / (ResultCount + 1);
            // Integer division truncates at each step. Average 3 over 1, adding 4, gives 7/2 = 3,
            // and the error adds up.
            AvrPointsPossible = ((AvrPointsPossible * ResultCount) + iPointsPossible) / (ResultCount + 1);
            AvrPointsAchieved = ((AvrPointsAchieved * ResultCount) + iPointsAchieved) / (ResultCount + 1);
            ResultCount++;
        }
        /// <summary>
        /// Fügt dem Objekt ein neues Ergebnis hinzu und erhöht die ResultCount um 1.
        /// </summary>
        /// <param name="dResult">Ergebnis in %</param>
        public void AddResult(double dResult)
        {
            // This overload leaves the point averages untouched, so mixing the two overloads makes
            // those averages cover fewer results than ResultCount says.
            AvrResult = ((AvrResult * ResultCount) + dResult) / (ResultCount + 1);
            ResultCount++;
        }
    }
}
