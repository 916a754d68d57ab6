using System;
using System.Collections.Generic;

using System.Deployment;
using System.Deployment.Application;

namespace Talsara.Services.Tools
{
    public static class ApplicationServices
    {

        /// <summary>
        /// Returns the command-line arguments without the executable path and, for network-deployed
        /// applications, appends the activation data.
        /// </summary>
        public static string[] GetStartupArgs()
        {
            //get the command line args
            List<string> commandLineArgs = new List<string>(Environment.GetCommandLineArgs());

            // the first arg which we get back from GetCommandLineArgs() is
            // apptitle.exe so we remove it to get rid of it since we do not 
            // want it
            if (commandLineArgs.Count > 0)
            {
                commandLineArgs.RemoveAt(0); //remove first item          
            }

            // now see if the application is NetworkDeployed
            // only then would we want to check the arguments sent via URL
            if (ApplicationDeployment.IsNetworkDeployed)
            {

                AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;


                //see if there are any activation parameters
                if ((setup.ActivationArguments != null) &&
                  (setup.ActivationArguments.ActivationData != null) &&
                  (setup.ActivationArguments.ActivationData.Length > 0))
                {
                    // Activation data is appended after the ordinary arguments, so callers should
                    // not rely on their order.
                    commandLineArgs.AddRange(setup.ActivationArguments.ActivationData);
                }
            }

            return commandLineArgs.ToArray();
        }



    }
}
