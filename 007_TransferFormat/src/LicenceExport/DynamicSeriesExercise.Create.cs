namespace TransferFormat.LicenceExport
{
    using System.Collections.Generic;

    /// <summary>
    /// descriptor for a dynamic exercise (constructor used by CreateDynamicSeriesExercise)
    /// </summary>
    public partial class DynamicSeriesExercise
    {
        /// <summary>
        /// creates a new exercise description with its chapters and preview images
        /// </summary>
        /// <param name="oType">The type of the exercise</param>
        /// <param name="oParamType">The type of the param type</param>
        /// <param name="eQuestionDir">The direction of the exercise.</param>
        /// <param name="strDisplayName">The display name</param>
        /// <param name="strDescription">The description</param>
        /// <param name="strAdditionalText">The additional text (lessons)</param>
        /// <param name="oChapter">The chapters this exercise works on</param>
        /// <param name="strPreviewImage">Path of the preview image</param>
        /// <param name="strPreviewImageThumb">Path of the preview thumbnail</param>
        public DynamicSeriesExercise(DynamicExerciseType oType, DynamicExerciseParamType oParamType, QuestionDirection eQuestionDir, string strDisplayName, string strDescription, string strAdditionalText, List<SeriesSubChapterElement> oChapter, string strPreviewImage, string strPreviewImageThumb)
            : base(0, strDisplayName, strDescription, strAdditionalText, 1, new List<string>() { strPreviewImage }, new List<string>() { strPreviewImageThumb }, false)
        {
            m_eExerciseType = oType;
            m_oParamType = oParamType;
            m_eQuestionDirection = eQuestionDir;
            m_oChapter = oChapter;
        }
    }
}
