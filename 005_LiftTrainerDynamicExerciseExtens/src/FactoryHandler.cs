/*
 * Supplies the preview image for a dynamic exercise type from the application's base directory.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using LiftTrainerContent.Data;
using LiftTrainerContent.Data.Objects;

using TransferFormat.LicenceExport;

namespace LiftTrainerDynamicExerciseExtension
{
    public abstract class FactoryHandler : FactoryHandlerBase
    {
        #region [IFactoryHandler]

        /// <summary>
        /// The file is named after the exercise type's enum name plus .png under
        /// res\images\DynamicPreview. A missing file gives null rather than an exception.
        /// </summary>
        public override System.Windows.Media.ImageSource GetImageSource(DynamicExerciseType oExerciseType)
        {
            string strImagePath = String.Format(@"{0}\res\images\DynamicPreview\{1}.png", ContentSettings.ApplicationBaseDir, oExerciseType);

            if (File.Exists(strImagePath)) return new ImageSourceConverter().ConvertFromString(strImagePath) as ImageSource;

            return null;
        }

        #endregion [IFactoryHandler]
    }
}
