/*
 * Contract a package assembly implements: setup given three directories, and a query for the
 * database version.
 */
namespace LiftTrainerContent.Interfaces
{
    public interface IInitializer
    {
        bool Init(string strExtensionDir, string strApplicationDir, string strProgramFilesDir);
        string GetDBVersion();
    }
}
