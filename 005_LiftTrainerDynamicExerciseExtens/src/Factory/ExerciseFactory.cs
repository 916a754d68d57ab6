/*
 * Common base of the exercise factories. It adds a helper that turns an inflection element into a
 * matrix element, and a Dispose that has nothing of its own to release and forwards to the base
 * unless Disposed is set.
 */
using LiftTrainerContent.Data;
using LiftTrainerContent.Data.Objects;
using LiftTrainerDynamicExerciseExtension.Interfaces;
using TransferFormat;
using TransferFormat.DynamicExercises;
using TransferFormat.LicenceExport;
using TransferFormat.StaticDynamicExercises.Objects;
using log4net;
using LiftServicesShared.Util;

namespace LiftTrainerDynamicExerciseExtension.Factory
{
    public class ExerciseFactory : ExerciseFactoryBase
    {
        #region [UTILS]

        /// <summary>
        /// Copies the element's value, learn flag, show flag and existing flag, in that order, into
        /// a new matrix element.
        /// </summary>
        protected static FlectionFolderMatrixElement GetMatrixElement(IFlectionElement oElement)
        {
            return new FlectionFolderMatrixElement(oElement.FlectionValue, oElement.IsLearnFlection, oElement.IsShowValue, oElement.IsExisting);
        }

        #endregion [UTILS]

        #region Destructor

        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                }

                // Base class must be called after(!) all unmanaged resources have been released.
                base.Dispose(disposing);
            }
        }

        #endregion Destructor
    }
}
