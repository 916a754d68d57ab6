/*
 * Answers the host's factory requests for this package. Only the one-from-four type gets a
 * factory, and each call creates a new one. The database checks report access as working and treat
 * no exception as a database exception.
 */
using System;
using LiftTrainerContent.Data;
using LiftTrainerDynamicExerciseExtension;
using TransferFormat.LicenceExport;

namespace ContentPackage
{
    /// <summary>
    /// Liefert die Fabriken des Pakets; das Paket kennt nur "1 aus 4" und keine Datenbank.
    /// </summary>
    public class PackageFactoryHandler : FactoryHandler
    {
        public override ExerciseFactoryBase GetFactory(DynamicExerciseType oExerciseType)
        {
            if (oExerciseType == DynamicExerciseType.OneFromFour) return new PackageOneFromFourFactory();
            // Every other exercise type gives null, so callers must check the result.
            return null;
        }

        public override DictionaryFactoryBase GetDictionaryFactory()
        {
            return null;
        }

        public override bool CheckDBAccess()
        {
            return true;
        }

        public override bool IsDBAccessException(Exception e)
        {
            return false;
        }
    }
}
