using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Talsara.Activation.Client.Tools
{
	/// <summary>
	/// Hilfsklasse zum ent-/verschlüsseln von .NET Activation Manager Ativierungscodes.
	/// </summary>
  public sealed class CryptographicServices
  {
		//prefix für das passwort, das zur ver-/entschlüsselung für das symmetrische verfahren benutzt wird
		private const string			c_strPrefix = "PASSWORD_PREFIX_PLACEHOLDER";
		//initialisierungsvektor für das symmetrische verfahren
		private const string 			c_strInitVector = "@1H684kfCDGR5932";
    //keysize für das symmetrische verfahren
    private const int         SYM_KEYSIZE = 256;
		//keysize des aktivierungservers (2048 bit, da verschlüsselung immerhin mit 256 zeichen + sonderzeichen arbeitet) für das asymmetrische verfahren
		private const int 			  KEYSIZE = 2048;
		//dieser wert wird zum password prefix hinzugefügt
		private const int 			  c_iAppendix = 2108;

    // die instanz der klasse
    private static CryptographicServices s_oInstance = null;
    // KeyContainer der des Cryptoserviceproviders für die Ver- und Entschlüsselung
		private static RSACryptoServiceProvider s_oActivationServerProvider = null;
		//Root für den symmetrischen Algorithmus
		private static string						s_strPwdRoot = null;
		private static string						s_strSalt = null;

    public static void Init( string strPublic
													 , string strExponent
													 , string strPwdRoot
													 , string strSalt
													 )
    {
      s_oActivationServerProvider = new RSACryptoServiceProvider( KEYSIZE );
			s_oActivationServerProvider.FromXmlString( string.Format( "<RSAKeyValue><Modulus>{0}</Modulus><Exponent>{1}</Exponent></RSAKeyValue>" , strPublic , strExponent) );

			s_strPwdRoot = strPwdRoot;
			s_strSalt = strSalt;
    }

    private CryptographicServices()
    {
    }
  
    #region Public Methods

    /// <summary>
    /// Gibt die Instanz der crypographic services zurück
    /// </summary>
    public static CryptographicServices Instance
    {
      get
      {
        if( s_oInstance == null )
        {
          if( s_oActivationServerProvider == null )
          {
            throw new Exception( "Die CryptographicServices wurden nicht initialisiert. Bitte erst die statische Methode Init() aufrufen, bevor eine Instanz verwendet wird." );
          }
          s_oInstance = new CryptographicServices();
        }

        return s_oInstance;    
      }
    }
  
    /// <summary>
    /// Verschlüsselt einen Inputstring.
    /// </summary>
    /// <param name="strInputValue"></param>
    public static string EncryptString( string strInputValue )
    {
			return EncryptBytes( Encoding.UTF32.GetBytes( strInputValue ) );
    }
  
    /// <summary>
    /// Verschlüsselt ein Bytearray.
    /// </summary>
    /// <param name="oDataToEncrypt"></param>
    public static string EncryptBytes( byte[] oDataToEncrypt )
    {    
      StringBuilder oEncryptedData = new StringBuilder();

			try
			{
				int iOptLength = SYM_KEYSIZE - 42;
				int iDataToEncryptLength = oDataToEncrypt.Length;

				int iMaxIterations = iDataToEncryptLength / iOptLength;
				for( int i = 0 ; i <= iMaxIterations ; i++ )
				{
					byte[] oBuffer = new byte[ ( iDataToEncryptLength - ( iOptLength * i ) ) > iOptLength ? iOptLength : ( iDataToEncryptLength - ( iOptLength * i ) ) ];
					Buffer.BlockCopy( oDataToEncrypt , ( iOptLength * i ) , oBuffer , 0 , oBuffer.Length );

					byte[] oBufferEncryped = s_oActivationServerProvider.Encrypt( oBuffer , true );
					Array.Reverse( oBufferEncryped );
					oEncryptedData.Append( Convert.ToBase64String( oBufferEncryped ) );
				}
			}
			catch( Exception oException )
			{
				log.Error( "Beim verschlüsseln ist ein Fehler aufgetreten!" , oException  );
				throw;
			}
      
			return oEncryptedData.ToString();
    }

		public static bool TestSignature( string strInputValue
																	  , string strSignature
																	  )
		{
			bool isOk=false;

			try
			{
				SHA1Managed oHasher = new SHA1Managed();
				// das oEncoding muss UTF32 sein - so wird in der Signatur normalisiert
				byte[] HashValue = oHasher.ComputeHash( Encoding.UTF32.GetBytes( strInputValue ) );
				byte[] aSignature = Convert.FromBase64String( strSignature );

				// Signatur prüfen
				isOk=s_oActivationServerProvider.VerifyHash( HashValue , CryptoConfig.MapNameToOID("SHA1") , aSignature );
			}
			catch( Exception oException )
			{
				log.Error( "Beim TestSignature ist ein Fehler aufgetreten!" , oException  );
				throw;
			}			

			return isOk;
		}

		public static bool TestSignature( byte[] aInputValue
																	  , string   strSignature
																	  )
		{
			bool isOk=false;

			try
			{
				SHA1Managed oHasher = new SHA1Managed();
				byte[] HashValue = oHasher.ComputeHash( aInputValue );
				byte[] aSignature = Convert.FromBase64String( strSignature );

				// Signatur prüfen
				isOk=s_oActivationServerProvider.VerifyHash( HashValue , CryptoConfig.MapNameToOID("SHA1") , aSignature );
			}
			catch( Exception oException )
			{
				log.Error( "Beim TestSignature ist ein Fehler aufgetreten!" , oException  );
				throw;
			}			

			return isOk;
		}

		// Verschlüsselt einen Stream in CBC-Modus
		public static byte[] RijndaelEncrypt( 	byte[] aData )
		{
			MemoryStream oDataStream = null;
			CryptoStream oEncryptStream = null;

			try
			{
				byte[] aInitVector = System.Text.Encoding.ASCII.GetBytes( c_strInitVector );
				byte[] aSalt = System.Text.Encoding.ASCII.GetBytes( s_strSalt );

				// Passwort für den Schlüssel
				PasswordDeriveBytes oPasswordGenerator = new PasswordDeriveBytes( c_strPrefix + s_strPwdRoot + c_iAppendix , aSalt , "SHA1" , 2 );

				// generiere Schlüssel
				byte[] aKey = oPasswordGenerator.GetBytes( SYM_KEYSIZE / 8 ); // Schlüssellänge in byte

				// initialisiere symetrischen Algorithmus
				RijndaelManaged oSymAlgorithm = new RijndaelManaged();
				oSymAlgorithm.Mode = CipherMode.CBC;

				// erstelle Encryptor
				ICryptoTransform oEncryptor = oSymAlgorithm.CreateEncryptor( aKey , aInitVector );

				// erstelle Stream
				oDataStream = new MemoryStream();
				oEncryptStream = new CryptoStream( oDataStream , oEncryptor , CryptoStreamMode.Write );

				// verschlüssele die Daten
				oEncryptStream.Write( aData , 0 , aData.Length );
				oEncryptStream.FlushFinalBlock();

				return oDataStream.ToArray();
			}
			catch (Exception oException)
			{
				log.Error( "Fehler während des symmetrischen Verschlüsselung." , oException  );

				// wenn nichts klapppt, dann gebe ein leeres Array zurück
				return new byte[0] ;
			}
			finally
			{
				if( oDataStream != null )
				{
					oDataStream.Close();
				}

				if( oEncryptStream != null )
				{
					oEncryptStream.Close();
				}
			}
			
		}

		// Entschlüsselt einen Stream im CBC-Modus
		public static byte[] RijndaelDecrypt( 	byte[] aData )
		{
			MemoryStream oDataStream = null;
			CryptoStream oDecryptStream = null;

			try
			{
				byte[] aInitVector = System.Text.Encoding.ASCII.GetBytes( c_strInitVector );
				byte[] aSalt = System.Text.Encoding.ASCII.GetBytes( s_strSalt );

				// Passwort für den Schlüssel
				PasswordDeriveBytes oPasswordGenerator = new PasswordDeriveBytes( c_strPrefix + s_strPwdRoot + c_iAppendix , aSalt , "SHA1" , 2 );

				// generiere Schlüssel
				byte[] aKey = oPasswordGenerator.GetBytes( SYM_KEYSIZE / 8 ); // Schlüssellänge in byte

				// initialisiere symetrischen Algorithmus
				RijndaelManaged oSymAlgorithm = new RijndaelManaged();
				oSymAlgorithm.Mode = CipherMode.CBC;

				// erstelle Decryptor
				ICryptoTransform oDecryptor = oSymAlgorithm.CreateDecryptor( aKey , aInitVector );

				// erstelle Stream
				oDataStream = new MemoryStream( aData );
				oDecryptStream = new CryptoStream( oDataStream , oDecryptor , CryptoStreamMode.Read );

				// entschlüssele die Daten
				byte[] aDecryptedData = new byte[ aData.Length ];
				oDecryptStream.Read( aDecryptedData , 0 , aDecryptedData.Length );

				return aDecryptedData;
			}
			catch (Exception oException)
			{
				log.Error( "Fehler während des symmetrischen Entschlüsselung." , oException  );
        
				// wenn nichts klapppt, dann gebe ein leeres Array zurück
				return new byte[0] ;
			}
			finally
			{
				if( oDataStream != null )
				{
					oDataStream.Close();
				}

				if( oDecryptStream != null )
				{
					oDecryptStream.Close();
				}
			}
			
		}

    private static log4net.ILog log = log4net.LogManager.GetLogger( typeof( CryptographicServices ) );
		#endregion
  }
}
