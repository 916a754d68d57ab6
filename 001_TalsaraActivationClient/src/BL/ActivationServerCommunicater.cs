using System;
using System.Reflection;
using System.ServiceModel;
using ActivationTransfer;
using ActivationTransfer.Errors;
using Talsara.Activation.Client.Tools;

namespace Talsara.Activation.Client.BL
{
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ActivationServiceClient : System.ServiceModel.ClientBase<IActivationService>, IActivationService {
    /// <summary>
			/// Erstellt einen Client für das Activation-Interface
    /// </summary>
    public ActivationServiceClient()  {
    }

		/// <summary>
    /// Erstellt einen Client für das Activation-Interface
    /// </summary>
		public ActivationServiceClient(string endpointConfigurationName) : 
				base(endpointConfigurationName) {
    }

		/// <summary>
    /// Erstellt einen Client für das Activation-Interface
    /// </summary>
		public ActivationServiceClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
    }

		/// <summary>
    /// Erstellt einen Client für das Activation-Interface
    /// </summary>
		public ActivationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
    }

		/// <summary>
    /// Erstellt einen Client für das Activation-Interface
    /// </summary>
		public ActivationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress) {
    }

		/// <summary>
    /// Aktiviert einen Aktivierungscode beim Activation-Server. Der Activation-Server entschlüsselt den Aktivierungsstring übergebenen die Daten dem Productmanagement. 
		/// Falls die Aktivierung zulässig ist (principal Wert noch nicht ausgeschöpft), gibt der Activation-Server einen verschlüsselten Resultcode zurück.
		/// </summary>
		/// <param name="strActivation">XML-Aktivierungsdaten, die verschlüsselt zum Activation-Interface übertragen werden.</param>
		/// <returns>(verschlüsselt übertragener) ActivationResult</returns>
    public string ActivateCode(string strActivation) {
      return base.Channel.ActivateCode(strActivation);
    }
			
		/// <summary>
    /// Fordert beim Activation-Server eine Reaktivierung an.
    /// </summary>
		/// <param name="strReactivationRequest">ReactivationRequest</param>
    public string RequestReactivation(string strReactivationRequest) {
      return base.Channel.RequestReactivation(strReactivationRequest);
    }			

		/// <summary>
    /// Fordert beim Activation-Server eine erweiterte Reaktivierung an.
    /// </summary>
		/// <param name="strReactivationRequest">AdvancedReactivationRequest</param>
    public string RequestAdvancedReactivation(string strReactivationRequest) {
      return base.Channel.RequestAdvancedReactivation(strReactivationRequest);
    }			

		/// <summary>
    /// Reaktiviert einen Code, falls der Anwender bereits einen Aktivierungscode empfangen hat.
		/// Der Activation-Server stellt fest, ob der Kunde ein gültiges Reaktivierungsrecht für den Aktivierungscode besitzt. Der Server prüft den Resultcode und liefert im Erfolgsfall den Aktivierungscode verschlüsselt mit einer etwaigen Gültigkeitsdauer für diesen Aktivierungscode zurück. 
		/// Im Fehlerfall liefert der Server einen Fehlercode verschlüsselt zurück.
    /// </summary>
		/// <param name="strCodeReactivation">verschlüsselter Resultcode</param>
    public string ReactivateCode(string strCodeReactivation) {
      return base.Channel.ReactivateCode(strCodeReactivation);
    }			

		/// <summary>
		/// Liefert einen ActivationCode für einen Demo Lizenz. Der Code ist nur für eine Arbeitsplatz gültig.
		/// </summary>
    public string GetDemoActivateCode(string strProductCode) {
      return base.Channel.GetDemoActivateCode(strProductCode);
    }
	}

  public sealed class ActivationServerCommunicater
  {
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

    public static ActivationResult ActivateCode( ActivationObject oActivation )
    {
			ActivationResult oActivationResult;

      string strContent = HelperServices.GetObjectString( oActivation );
      if( string.IsNullOrEmpty( strContent ) )
			{
				oActivationResult = new ActivationResult( new ActivationError( ErrorType.ACTIVATION_ERROR_form_client_activation , "Fehler bei der Serveranfrage. Versuchen Sie es erneut oder wenden Sie sich an den Support." ) );
        return oActivationResult;
      }

			ActivationServiceClient client = new ActivationServiceClient();
			client.ClientCredentials.UserName.UserName = "ACTIVATION_SERVICE_USER";
			client.ClientCredentials.UserName.Password = "ACTIVATION_SERVICE_PASSWORD";

			try
			{
				client.Open();
				oActivationResult = HelperServices.GetActivationResultFromString( client.ActivateCode( strContent ) );
			}
			catch( Exception oException )
			{
				log.Error( "Fehler bei der Anfrage des Aktivierungsservers." , oException  );
				oActivationResult = new ActivationResult( new ActivationError( ErrorType.ACTIVATION_ERROR_could_not_connect_activation_server , "Der Aktivierungsserver konnte nicht erreicht werden. Versuchen Sie es erneut oder wenden Sie sich an den Support." ) );
			}

			return oActivationResult;
    }

    public static ActivationResult RequestReactivation( ReactivationRequest oReactivationRequest )
    {
			ActivationResult oActivationResult;

			string strContent = HelperServices.GetCryptObjektString( oReactivationRequest );
			if( string.IsNullOrEmpty( strContent ) )
			{
				oActivationResult = new ActivationResult( new ActivationError( ErrorType.ACTIVATION_ERROR_form_client_activation , "Fehler bei der Serveranfrage. Versuchen Sie es erneut oder wenden Sie sich an den Support." ) );
				return oActivationResult;
			}

			ActivationServiceClient client = new ActivationServiceClient();
			client.ClientCredentials.UserName.UserName = "ACTIVATION_SERVICE_USER";
			client.ClientCredentials.UserName.Password = "ACTIVATION_SERVICE_PASSWORD";

			try
			{
				client.Open();
				oActivationResult = HelperServices.GetActivationResultFromString( client.RequestReactivation( strContent ) );
			}
			catch( Exception oException )
			{
				log.Error( "Fehler bei der Anfrage des Aktivierungsservers." , oException  );
				oActivationResult = new ActivationResult( new ActivationError( ErrorType.ACTIVATION_ERROR_could_not_connect_activation_server , "Der Aktivierungsserver konnte nicht erreicht werden. Versuchen Sie es erneut oder wenden Sie sich an den Support." ) );
			}
			return oActivationResult;
    }

		public static ActivationResult RequestAdvancedReactivation( AdvancedReactivationRequest oReactivationRequest )
		{
			ActivationResult oActivationResult;

			string strContent = HelperServices.GetCryptObjektString( oReactivationRequest );
			if( string.IsNullOrEmpty( strContent ) )
			{
				oActivationResult = new ActivationResult( new ActivationError( ErrorType.ACTIVATION_ERROR_form_client_activation , "Fehler bei der Serveranfrage. Versuchen Sie es erneut oder wenden Sie sich an den Support." ) );
				return oActivationResult;
			}

			ActivationServiceClient client = new ActivationServiceClient();
			client.ClientCredentials.UserName.UserName = "ACTIVATION_SERVICE_USER";
			client.ClientCredentials.UserName.Password = "ACTIVATION_SERVICE_PASSWORD";

			try
			{
				client.Open();
				oActivationResult = HelperServices.GetActivationResultFromString( client.RequestAdvancedReactivation( strContent ) );
			}
			catch( Exception oException )
			{
				log.Error( "Fehler bei der Anfrage des Aktivierungsservers." , oException  );
				oActivationResult = new ActivationResult( new ActivationError( ErrorType.ACTIVATION_ERROR_could_not_connect_activation_server , "Der Aktivierungsserver konnte nicht erreicht werden. Versuchen Sie es erneut oder wenden Sie sich an den Support." ) );
			}
			return oActivationResult;
		}

		public static ActivationResult ReactivateCode( string strUserInput )
		{
			ActivationResult oActivationResult;

			ActivationServiceClient client = new ActivationServiceClient();
			client.ClientCredentials.UserName.UserName = "ACTIVATION_SERVICE_USER";
			client.ClientCredentials.UserName.Password = "ACTIVATION_SERVICE_PASSWORD";

			try
			{
				client.Open();
				oActivationResult = HelperServices.GetActivationResultFromString( client.ReactivateCode( strUserInput ) );
			}
			catch( Exception ex )
			{
				log.Error( "Fehler bei der Anfrage des Aktivierungsservers." , ex  );
				oActivationResult = new ActivationResult( new ActivationError( ErrorType.ACTIVATION_ERROR_could_not_connect_activation_server , "Der Aktivierungsserver konnte nicht erreicht werden. Versuchen Sie es erneut oder wenden Sie sich an den Support." ) );
			}
			return oActivationResult;
		}

		public static string GetDemoActivateCode( string strProductCode )
		{
      ActivationServiceClient client = new ActivationServiceClient();
      client.ClientCredentials.UserName.UserName = "ACTIVATION_SERVICE_USER";
			client.ClientCredentials.UserName.Password = "ACTIVATION_SERVICE_PASSWORD";

			try
      {
        client.Open();
				return client.GetDemoActivateCode( strProductCode );
      }
      catch(Exception oException)
      {
				log.Error( "Fehler bei der Anfrage des Aktivierungsservers." , oException  );
				return null;
      }
		}

  }
}
