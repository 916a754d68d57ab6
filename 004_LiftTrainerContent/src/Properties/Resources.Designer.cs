using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace LiftTrainerContent.Properties
{   
    [DebuggerNonUserCode]
    [CompilerGenerated]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    var manager = new ResourceManager("LiftTrainerContent.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string String
        {
            get { return ResourceManager.GetString("String", resourceCulture); }
        }

        internal static string TestWaitForBasismodulInstall
        {
            get { return ResourceManager.GetString("TestWaitForBasismodulInstall", resourceCulture); }
        }

        internal static string TextPrepareBasismodulInstall
        {
            get { return ResourceManager.GetString("TextPrepareBasismodulInstall", resourceCulture); }
        }
    }
}
