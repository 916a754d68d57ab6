using System;
using System.Xml.Serialization;
using LiftServicesDB.Util;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.IncludeProfiles
{
    /// <summary>
    /// All flags start as false and the packet below as null, so a new profile asks for no related
    /// data.
    /// </summary>
    [Serializable()]
    public class LearningPlanTemplateIncludeProfile
    {
        #region constructors
        public LearningPlanTemplateIncludeProfile()
        {
        }
        #endregion

        #region properties
        #region IncludeCategoryRecursive

        /// <summary>
        /// Include .Category und rekursiv HomeAreas, HomeArea.Lessons, Category.LearningPlacesInDimension, xRWCategory
        /// </summary>
        public bool IncludeCategoryRecursive { get; set; }
        #endregion
        #region IncludeLicencePackets
        /// <summary>
        /// Include LicencePackets
        /// </summary>
        public bool IncludeLicencePackets { get; set; }
        #endregion
        #region IncludeCategory
        /// <summary>
        /// Include Category (nicht rekursiv)
        /// </summary>
        public bool IncludeCategory { get; set; }
        #endregion
        #region IncludeLPT2ExerciseCollection
        /// <summary>
        /// Include LPTxExercices (nicht rekursiv)
        /// </summary>
        public bool IncludeLPT2ExerciseCollection { get; set; }
        #endregion
        #region IncludeExercises
        /// <summary>
        /// auch .Exercise includieren
        /// </summary>
        public bool IncludeExercises { get; set; }
        #endregion
        #region IncludeExercisesDynamicType
        /// <summary>
        /// auch .Exercise includieren
        /// </summary>
        public bool IncludeExercisesDynamicType { get; set; }
        #endregion
        #region IncludeExerciseSeverities
        /// <summary>
        /// includiert ExerciseSeverities 
        /// </summary>
        public LicencePacket IncludeExerciseSeverities { get; set; }
        #endregion
        #endregion
    }
}
