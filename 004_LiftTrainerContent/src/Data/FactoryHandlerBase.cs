/*
 * Abstract handler, held in ContentSettings.DynamicFactoryHandler, that hands out exercise and
 * dictionary factories and per-exercise-type images, and tests database access and whether an
 * exception came from the database.
 */
using System;
using TransferFormat.LicenceExport;
using System.Windows.Media;

namespace LiftTrainerContent.Data
{
    public abstract class FactoryHandlerBase
    {
        public abstract ExerciseFactoryBase GetFactory(DynamicExerciseType oExerciseType);
        public abstract DictionaryFactoryBase GetDictionaryFactory();
        public abstract ImageSource GetImageSource(DynamicExerciseType oExerciseType);
        public abstract bool CheckDBAccess();
        public abstract bool IsDBAccessException(Exception e);
    }
}
