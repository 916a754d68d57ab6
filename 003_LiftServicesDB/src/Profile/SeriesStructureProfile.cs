/*
 * Serializable holder of a single CountExercises flag, false by default, with a one-line ToString.
 */
using System;
using System.Text;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;

namespace LiftServicesDB.Profile
{
    [Serializable]
    public  class SeriesStructureProfile
    {

        private bool m_bCountExercises;

        public bool CountExercises
        {
            get { return m_bCountExercises; }
            set
            { m_bCountExercises = value; }
        }

        /// <summary>
        /// Writes only the CountExercises line, formatted by ObjectServices.GetParamsString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder oBuilder = new StringBuilder();
            oBuilder.AppendLine(ObjectServices.GetParamsString("CountExercises", this.CountExercises));
            return oBuilder.ToString();
        }

        /// <summary>
        /// Keeps the reference-based hash of object.GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
