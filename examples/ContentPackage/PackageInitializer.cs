using LiftTrainerContent.BL;
using LiftTrainerContent.Data;

namespace ContentPackage
{
    /// <summary>
    /// Initializer des Pakets: LiftHomeContent findet ihn im Ordner ProgramFiles und ruft Init auf.
    /// </summary>
    public class PackageInitializer : ContentInitializer
    {
        public PackageInitializer()
        { }

        public override bool Init(string strExtensionDir, string strApplicationDir, string strProgramFilesDir)
        {
            base.Init(strExtensionDir, strApplicationDir, strProgramFilesDir);
            ContentSettings.DynamicFactoryHandler = new PackageFactoryHandler();
            return true;
        }

        public override string GetDBVersion()
        {
            return "1.0";
        }
    }
}
