/*
 * Static helpers that turn activation objects into transferable strings and turn server replies
 * back into objects. Outgoing objects are binary-serialized, gzip-compressed and then encrypted
 * through CryptographicServices. GetObjectString also Base64-encodes the result. Server replies
 * are only Base64-decoded and binary-deserialized, with no decompression or decryption. Failures
 * are logged and become null results or ParseError results instead of exceptions.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using ActivationTransfer;
using ActivationTransfer.Errors;
using log4net;

namespace Talsara.Activation.Client.Tools
{
    public sealed class HelperServices
    {
        #region IVariables

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion IVariables

        #region SMethods

        /// <summary>
        /// Dekomprimiert ein byte[]-Array
        /// </summary>
        /// <param name="data">Daten.</param>
        /// <returns>Daten dekomprimiert.</returns>
        public static byte[] Decompress(byte[] data)
        {
            // The input is copied into its own stream and rewound to position 0 so that the
            // GZipStream reads it from the start.
            MemoryStream localStream = new MemoryStream();
            localStream.Write(data, 0, data.Length);
            localStream.Position = 0;
            GZipStream gzStream = new GZipStream(localStream, CompressionMode.Decompress, true);
            MemoryStream processStream = new MemoryStream();
            byte[] bytes = new byte[64];
            int position = -1;
            // Reads the decompressed output in 64-byte chunks until Read returns 0; for example,
            // 150 decompressed bytes could arrive as reads of 64, 64 and 22, followed by 0.
            position = gzStream.Read(bytes, 0, bytes.Length);
            while (position > 0)
            {
                processStream.Write(bytes, 0, position);
                position = gzStream.Read(bytes, 0, bytes.Length);
            }
            gzStream.Close();
            return processStream.ToArray();
        }

        /// <summary>
        /// Komprimiert ein byte[]-Array
        /// </summary>
        /// <param name="data">Daten.</param>
        /// <returns>Daten komprimiert.</returns>
        public static byte[] Compress(byte[] data)
        {
            MemoryStream localStream = new MemoryStream();
            GZipStream gzStream = new GZipStream(localStream, CompressionMode.Compress, true);
            gzStream.Write(data, 0, data.Length);
            // Closing the GZipStream writes the remaining compressed data; leaveOpen true keeps
            // localStream open for ToArray.
            gzStream.Close();
            return localStream.ToArray();
        }

        /// <summary>
        /// Erstellt die zu codierende Anfrage für eine Reaktivierung.
        /// Format:
        /// Byte-Array komprimiert.
        /// </summary>
        /// <param name="oReactivationRequest">Reaktivierungsanfrage.</param>
        /// <returns>Byte-Array als String.</returns>
        public static string GetCryptObjektString(ReactivationRequest oReactivationRequest)
        {
            MemoryStream localStream = null;
            try
            {
                localStream = new MemoryStream();
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(localStream, oReactivationRequest);
                byte[] bResult = Compress(localStream.ToArray());
                // Unlike GetObjectString, the encrypted result is passed back from EncryptBytes as
                // a string as-is, with no Base64 step here.
                string Result = CryptographicServices.EncryptBytes(bResult);

                return Result;
            }
            catch (System.Exception ex)
            {
                log.Fatal("Fehler bei der Umsetzung eines ReactivationRequest in einen String.", ex);
                // Callers get null for any failure in serializing, compressing or encrypting.
                return null;
            }
            finally
            {
                if (localStream != null)
                { localStream.Close(); }
            }
        }

        /// <summary>
        /// Gibt ein Aktivierungsobjekt als Stringrepräsentation im Format:
        /// Base64&lt;codedstring&gt;
        /// 
        /// codedstring-Format:
        /// Byte-Array komprimiert und verschlüsselt.
        /// </summary>
        /// <param name="oActivation">Data für Stringrepräsentation.</param>
        /// <returns>Stringrepräsentation des Objektes.</returns>
        public static string GetObjectString(ActivationObject oActivation)
        {
            MemoryStream localStream = null;
            try
            {
                localStream = new MemoryStream();
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(localStream, oActivation);
                byte[] bResult = Compress(localStream.ToArray());
                // Serialized, then compressed, then encrypted. SignServices.GetConcretActivation
                // undoes the same steps in reverse order: decrypt, decompress, deserialize.
                byte[] encrypt = CryptographicServices.RijndaelEncrypt(bResult);
                localStream.Close();
                return Convert.ToBase64String(encrypt);
            }
            catch (System.Exception ex)
            {
                log.Fatal("Fehler bei der Umsetzung eines ActivationObject in einen String.", ex);
                return null;
            }
            finally
            {
                if (localStream != null)
                { localStream.Close(); }
            }
        }

        /// <summary>
        /// Decodes a Base64 server reply into an ActivationResult. It never returns null: a reply
        /// of another type, bad Base64 or a failed deserialization all produce an ActivationResult
        /// carrying a ParseError.
        /// </summary>
        public static ActivationResult GetActivationResultFromString(string strServerReply)
        {
            MemoryStream oStream = null;
            try
            {
                byte[] bData = Convert.FromBase64String(strServerReply);
                oStream = new MemoryStream();
                oStream.Write(bData, 0, bData.Length);
                oStream.Flush();
                // The stream has to be rewound after writing, or Deserialize would start reading
                // at the end.
                oStream.Position = 0;
                BinaryFormatter binFormatter = new BinaryFormatter();
                object oActivationResult = (object)binFormatter.Deserialize(oStream);
                oStream.Close();
                ActivationResult oResult = oActivationResult as ActivationResult;
                if (oResult != null)
                {
                    return oResult;
                }
                return new ActivationResult(new ActivationError(ErrorType.ParseError, "Die Antwort vom Aktivierungsserver konnte nicht interpretiert werden. Versuchen Sie es erneut oder wenden Sie sich an den Support."));
            }
            catch (Exception oEx)
            {
                log.Fatal("Die Antwort vom Server konnte nicht interpretiert werden.", oEx);
                return new ActivationResult(new ActivationError(ErrorType.ParseError, "Die Antwort vom Aktivierungsserver konnte nicht interpretiert werden. Versuchen Sie es erneut oder wenden Sie sich an den Support."));
            }
            finally
            {
                if (oStream != null)
                    oStream.Close();
            }
        }

        #endregion SMethods
    }
}
