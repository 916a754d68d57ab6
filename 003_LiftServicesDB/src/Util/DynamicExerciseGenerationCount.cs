namespace LiftServicesDB.Util
{
    using global::System.Runtime.Serialization;
    using LiftServicesDB.EntityDataModel;

    /// <summary>
    /// Dynamische Übung und Anzahl an benötigten Übungen.
    /// </summary>
    [DataContract]
    public class DynamicExerciseGenerationCount
    {
        private int m_iCount;
        private int m_iMaxCount;
        private DynamicExercise m_oDynamicExercise;

        /// <summary>
        /// The parameterless constructor is kept for data-contract deserialization; it leaves every
        /// value at its default.
        /// </summary>
        public DynamicExerciseGenerationCount() { }

        /// <summary>
        /// Count starts at 0 and is raised by the caller as exercises are assigned; MaxCount is the
        /// target.
        /// </summary>
        public DynamicExerciseGenerationCount(DynamicExercise oDynEx, int iMaxCount)
        {
            this.m_oDynamicExercise = oDynEx;
            this.m_iMaxCount = iMaxCount;
        }

        /// <summary>
        /// Anzahl an Einträgen der bereits zugeordneten Übungen
        /// </summary>
        [DataMember]
        public int Count
        {
            get { return this.m_iCount; }
            set { this.m_iCount = value; }
        }

        /// <summary>
        /// Anzahl an benötigten Übungen
        /// </summary>
        [DataMember]
        public int MaxCount
        {
            get { return this.m_iMaxCount; }
            set { this.m_iMaxCount = value; }
        }

        /// <summary>
        /// Dynamische Übung
        /// </summary>
        [DataMember]
        public DynamicExercise DynamicExercise
        {
            get { return this.m_oDynamicExercise; }
            set { this.m_oDynamicExercise = value; }
        }
    }
}
