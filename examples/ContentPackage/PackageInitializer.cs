using System;
using System.Runtime.CompilerServices;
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

        /// <summary>
        /// Der FactoryHandler trägt mit GetImageSource ein WPF-Bild (PresentationCore) in seiner
        /// Signatur; wo WPF fehlt (Mono), lässt er sich nicht laden und DynamicFactoryHandler bleibt null.
        /// </summary>
        public override bool Init(string strExtensionDir, string strApplicationDir, string strProgramFilesDir)
        {
            base.Init(strExtensionDir, strApplicationDir, strProgramFilesDir);
            if (Type.GetType("System.Windows.Media.ImageSource, PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null)
                SetDynamicFactoryHandler();
            return true;
        }

        /// <summary>
        /// Eigene Methode, damit Init auch ohne WPF übersetzt werden kann.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetDynamicFactoryHandler()
        {
            ContentSettings.DynamicFactoryHandler = new PackageFactoryHandler();
        }

        public override string GetDBVersion()
        {
            return "1.0";
        }
    }
}
