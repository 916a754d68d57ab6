/*
 * Unpacks one stored signed activation and accepts it only if it deserializes to a
 * ConcretActivation and its signature checks out. The Activations getter in
 * ClientActivationContainer calls this method and removes entries that return false.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using ActivationTransfer;
using log4net;

namespace Talsara.Activation.Client.Tools
{
    public sealed class SignServices
    {
        #region IVariables

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion IVariables

        #region SMethods

        /// <summary>
        /// Deserialized ein SignedActivationObject zu einer einzelnen Aktivierung.
        /// </summary>
        public static bool GetConcretActivation(SignedActivationObject oSigned, out ConcretActivation oConcretActivation)
        {
            // Set to null first, so a false return always leaves the out value null.
            oConcretActivation = null;
            MemoryStream oStream = null;
            try
            {
                if (oSigned != null)
                {
                    byte[] DecryptData = CryptographicServices.RijndaelDecrypt(oSigned.Object);
                    byte[] bResult = HelperServices.Decompress(DecryptData);
                    oStream = new MemoryStream();
                    oStream.Write(bResult, 0, bResult.Length);
                    oStream.Flush();
                    oStream.Position = 0;
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    object oSignedObject = binFormatter.Deserialize(oStream);
                    oConcretActivation = oSignedObject as ConcretActivation;
                    if (oConcretActivation != null)
                    {
                        // The signature is checked against oSigned.Object, the bytes still
                        // encrypted, not against the decoded data.
                        if (CryptographicServices.TestSignature(oSigned.Object, oSigned.Signature))
                        {
                            return true;
                        }
                        // A well-formed activation with a bad signature is discarded here.
                        oConcretActivation = null;
                    }
                }
            }
            catch (Exception oEx)
            {
                // Any decode failure only produces a warning and a false result, so one broken
                // entry does not stop the others from loading.
                log.Warn("Fehler beim Deserialisieren des SignedActivationObject", oEx);
            }
            finally
            {
                if (oStream != null)
                    oStream.Close();
            }
            return false;
        }

        #endregion SMethods
    }
}
