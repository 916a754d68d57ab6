/*
 * Licenses the client by matching stored activations against this machine's hardware and the
 * requested product IDs, and runs the activation dialogs when nothing matches. Hardware comes from
 * WMI: IP-enabled network adapters, the first processor ID and the board name. Dialogs, message
 * boxes and server calls all go through the IClientActivationFactory passed in. Shared state lives
 * in the ClientActivationContainer singleton, whose CurrentHardware InitApplication must fill
 * before keys are decoded or requests built. Typed keys are hex text decoded by
 * GetObjectFromUserInput, and GenerateEmailActivationRequest builds outgoing hex the opposite way.
 */
using Talsara.Activation.Client.Data;
using Talsara.Activation.Client.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Globalization;
using System.Management;
using System.Text;
using ActivationTransfer;
using ActivationTransfer.Errors;
using System.Reflection;
using log4net;
using System.Linq;

namespace Talsara.Activation.Client.BL
{
    /// <summary>
    /// Die BL-Klasse für die Activation. 
    /// Hier befindet sich die gesamte Logik der Anwendung.
    /// Parameter und Rückgabewerte sind per Transfer- oder interface Klassen gekapselt.
    /// Die Logik wird über Referenzen von Tranfer- bzw. Interfaces-Objekten gesteuert.
    /// </summary>
    public sealed class ActivationBL
    {
        #region Privat
        #region Logger
        /// <summary>
        /// Shared static logger keyed on the declaring type found through reflection; every method
        /// here writes its warnings and errors to it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Objektmanagement
        /// <summary>
        /// Liefert ein deserialisiertes Objekt zurück, welches als Byte-String im Schlüssel vorliegt.
        /// </summary>
        /// <param name="strData">Die Zeichenfolge des Schlüssels.</param>
        /// <param name="aProductIDs">Die gültigen ProductIDs</param>
        /// <returns>Ggf. vorhandenes deserialisiertes Objekt</returns>
        static private object GetObjectFromUserInput(string strData, List<string> aProductIDs)
        {
            // Callers of this overload do not need the signed wrapper, so it is received through
            // the out parameter and dropped.
            SignedActivationObject oSigned = null;

            // Returns exactly what the full overload returns: an ActivationError, a Reactivation
            // or a ConcretActivation.
            return GetObjectFromUserInput(strData, aProductIDs, out oSigned);
        }

        /// <summary>
        /// Liefert ein deserialisiertes Objekt zurück, welches als Byte-String im Schlüssel vorliegt.
        /// </summary>
        /// <param name="strData">Die Zeichenfolge des Schlüssels.</param>
        /// <param name="aProductIDs">Die gültigen ProductIDs</param>
        /// <param name="oSigned">Das signierte Activationobjekt.</param>
        /// <returns>Ggf. vorhandenes deserialisiertes Objekt. Falls ein Fehler auftritt wird ein ActivationError zurückgeliefert.</returns>
        static private object GetObjectFromUserInput(string strData, List<string> aProductIDs, out SignedActivationObject oSigned)
        {
            // Pasted keys may carry surrounding white space and the CRLF pairs that
            // GenerateEmailActivationRequest inserts after every 50 hex characters. Both are
            // removed before decoding, so each remaining pair of characters stands for one byte.
            strData = strData.Trim();
            strData = strData.Replace("\r\n", "");
            // The out value must be set on every path, including the early error returns and the
            // catch block. It therefore starts as null and is filled only once the outer object
            // has been read.
            oSigned = null;
            // Declared outside the try so the finally block can close whichever stream oMS holds
            // at that point, including the second stream created for the inner payload.
            MemoryStream oMS = null;

            try
            {
                #region Schlüsselwert in eine Bytefolge umwandeln
                oMS = new MemoryStream();
                List<byte> aByte = new List<byte>();
                // Reads two characters per step: at i = 1 it takes characters 0 and 1, at i = 3
                // characters 2 and 3. "0A1F" becomes the bytes 0x0A and 0x1F. A character that is
                // not a hex digit makes Convert.ToByte throw, and the catch turns that into an
                // invalid-key error.
                for (int i = 1; i < strData.Length; i += 2)
                {
                    aByte.Add(Convert.ToByte(String.Format(CultureInfo.InvariantCulture, "{0}{1}", strData[i - 1], strData[i]), 16));
                }
                byte[] bytes = aByte.ToArray();
                oMS.Write(bytes, 0, bytes.Length);
                oMS.Flush();
                // Writing leaves the position at the end of the stream, and Deserialize reads from
                // the current position, so the stream is rewound first.
                oMS.Position = 0;
                #endregion

                #region Objekt deserialisieren

                // Deserialisierung der Bytes in das Objekt [SignedActivationObject]
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The outer layer is expected to be a SignedActivationObject. Any other type falls
                // to the else branch below, and a read failure falls to the catch.
                object deserializedObject = formatter.Deserialize(oMS);
                oMS.Close();
                // The wrapper is assigned to the out parameter before verification, so the caller
                // can see it even if a later check returns an error.
                oSigned = deserializedObject as SignedActivationObject;

                if (oSigned != null)
                {
                    #region signiertes Objekt prüfen und verifizieren
                    // The signature is checked over the still encrypted Object bytes before any of
                    // them are decrypted or deserialized. A mismatch returns the "key was changed"
                    // error.
                    if (Tools.CryptographicServices.TestSignature(oSigned.Object, oSigned.Signature))
                    {
                        // Decrypts first and then decompresses, which reverses the
                        // compress-then-encrypt order GenerateEmailActivationRequest uses for its
                        // own request.
                        byte[] decryptedBytes = Tools.CryptographicServices.RijndaelDecrypt(oSigned.Object);
                        byte[] desizedBytes = Tools.HelperServices.Decompress(decryptedBytes);
                        // A fresh stream is needed because the first one is already closed. The
                        // finally block closes this second stream on every exit.
                        oMS = new MemoryStream();
                        oMS.Write(desizedBytes, 0, desizedBytes.Length);
                        oMS.Flush();
                        oMS.Position = 0;
                        deserializedObject = formatter.Deserialize(oMS);
                        // Both casts are tried, at most one can succeed, and the Reactivation
                        // branch is tested first.
                        Reactivation oReactivation = deserializedObject as Reactivation;
                        ConcretActivation oActivation = deserializedObject as ConcretActivation;

                        #region Objekttyp prüfen
                        if (oReactivation != null)
                        {
                            // A reactivation key can list several products, so any
                            // case-insensitive overlap with the accepted IDs is enough. This
                            // differs from the exact List.Contains test used for a
                            // ConcretActivation below.
                            if (HasIntersection(aProductIDs, oReactivation.PossibleProductIDs))
                            {
                                // Hardwarevergleich
                                if (CheckHardwareInformation(ClientActivationContainer.Instance.CurrentHardware, oReactivation.HardwareInformation))
                                {
                                    // The decoded object is handed back only when both the product
                                    // and the hardware match. Callers tell success from failure by
                                    // the returned type alone.
                                    return oReactivation;
                                }
                                else
                                {
                                    // A hardware mismatch is logged as a warning, and the user is
                                    // told to activate again.
                                    log.Warn("Die Hardwareinformationen im Reactivation-Objekt stimmen nicht mit den aktuell vorhandenen Hardwarekomponenten überein.");
                                    return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Code bezieht sich auf eine andere Hardwarekonfiguration Ihres Computers. Sollte sich die Hardware geändert habe, führen Sie erneute eine Aktivierung durch.");
                                }
                            }
                            else
                            {
                                log.Warn("Der eingegebene Code bezieht sich auf eine falsche ApplicationID!");
                                // The message quotes the ActivationCode read from the decoded
                                // object, not the raw text the user typed.
                                return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Schlüssel '" + oReactivation.ActivationCode + "' ist ungültig. Bitte geben Sie einen gültigen Code für diese Anwendung ein.");
                            }
                        }
                        else if (oActivation != null)
                        {
                            // A concrete activation names a single product. List.Contains compares
                            // ordinally and case-sensitively, so an ID that differs only in case
                            // is refused here even though HasIntersection would accept it.
                            if (aProductIDs.Contains(oActivation.ActivatedProductId))
                            {
                                // Hardwarevergleich
                                if (CheckHardwareInformation(ClientActivationContainer.Instance.CurrentHardware, oActivation.HardwareInformation))
                                {
                                    return oActivation;
                                }
                                else
                                {
                                    log.Warn("Die Hardwareinformationen im ConcretActivation-Objektes stimmen nicht mit den aktuell vorhandenen Hardwarekomponenten überein.");
                                    return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Code bezieht sich auf eine andere Hardwarekonfiguration Ihres Computers. Sollte sich die Hardware geändert habe, führen Sie erneute eine Aktivierung durch.");
                                }
                            }
                            else
                            {
                                log.Warn("Der eingegebene Code bezieht sich auf eine falsche ApplicationID: " + oActivation.ActivatedProductId);
                                return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Schlüssel '" + oActivation.ActivationCode + "' ist ungültig. Bitte geben Sie einen gültigen Code für diese Anwendung ein.");
                            }
                        }
                        else
                        {
                            // The signature was valid and the payload decoded, but it is neither a
                            // Reactivation nor a ConcretActivation; this is logged as an error
                            // rather than a warning.
                            log.Error("Aus dem eingegebenen Schlüssel konnte ein Objekt deserialisiert werden, jedoch wurde dieses Objekt nicht erwartet.");
                            return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Schlüssel konnte nicht korrekt interpretiert werden. Bitte geben Sie einen gültigen Schlüssel für die Schlüsselaktivierung ein.");
                        }
                        #endregion
                    }
                    else
                    {
                        log.Warn("Die Signatur eines Reactivation-Objektes war ungültig für die enthaltenen Werte");
                        return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Schlüssel ist ungültig. Vermutlich wurde der Schlüssel verändert. Bitte geben Sie einen gültigen Schlüssel für die Schlüsselaktivierung ein.");
                    }
                    #endregion
                }
                else
                {
                    // Reached when the outer bytes deserialize without error into some type other
                    // than SignedActivationObject.
                    log.Warn("Aus dem eingegebenen User-Code konnte kein SignedActivationObject generiert werden.");
                    return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Schlüssel ist ungültig. Bitte geben Sie einen gültigen Schlüssel für die Schlüsselaktivierung ein.");
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any exception from hex parsing, deserialization, decryption, decompression or
                // the hardware comparison lands here. It is reported as the same invalid-key
                // error, so callers never receive an exception from this method.
                log.Warn("Fehler beim Deserialisieren des User-Codes", ex);
                return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Schlüssel ist ungültig. Bitte geben Sie einen gültigen Code für die Schlüsselaktivierung ein.");
            }
            finally
            {
                // On the success paths this closes the second stream. Closing a MemoryStream that
                // is already closed has no further effect.
                if (oMS != null)
                {
                    oMS.Close();
                }
            }
        }

        /// <summary>
        /// Prüft, ob die beiden Listen einen Schnittmenge haben dh nur Enthaltungen
        /// von String identischer Buchstabe
        /// </summary>
        /// <param name="aListA"> aListA Ist eine Liste von String </param>
        /// <param name="aListB"> aListB Ist eine Liste von String </param>
        /// <returns> True wenn eine Schnittmenge vorhanden ist oder False wenn eine Schnittmenge nicht zutrifft </returns>
        private static bool HasIntersection(List<string> aListA, List<string> aListB)
        {
            // First-match test. It returns true as soon as any pair agrees ignoring case, e.g.
            // {"AB"} and {"x","ab"} gives true. An empty list on either side gives false.
            foreach (string StrA in aListA)
            {
                foreach (string StrB in aListB)
                {
                    if (String.Equals(StrA, StrB, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reaktiviert einen Code
        /// </summary>
        /// <param name="strData"> Der String zum reaktivieren </param>
        /// <param name="aProductIDs">Die gültigen ProductIDs</param>
        /// <param name="oCAF">Hier ist das Interface, mit dem der Aktivierungsvorgang gesteuert wird.</param>
        /// <returns>Ein ActivationResult-Objekt, im Fehlerfalle mit geschachtelter Fehlerbeschreibung.</returns>
        static private ActivationResult ReactivateCode(string strData, List<string> aProductIDs, IClientActivationFactory oCAF)
        {
            // Only the error from local decoding is used here. The decoded Reactivation is
            // dropped, and the raw key string goes on to the factory.
            ActivationError oError;
            GetReactivationObject(strData, aProductIDs, out oError);
            if (oError == null)
            {
                // The server call is made only after the key passed the local signature, product
                // and hardware checks.
                return oCAF.DoReactivateCode(strData);
            }
            else
            {
                return new ActivationResult(oError);
            }
        }

        /// <summary>
        /// Liefert das Reactivationobject, was im Schlüssel übergeben wurde, wenn es existiert.
        /// </summary>
        /// <param name="strData">Der Schlüssel.</param>
        /// <param name="aProductIDs">Die gültigen ProductIDs</param>
        /// <param name="oError">Sollte der Schlüssel fehlerhaft sein wird hier das ActivationErrror-Objekt geliefert.</param>
        /// <returns>Ein Reactivationobject, Null im Fehlerfalle.</returns>
        static private Reactivation GetReactivationObject(string strData, List<string> aProductIDs, out ActivationError oError)
        {
            // GetObjectFromUserInput has already checked signature, product overlap and hardware,
            // so only the returned type is left to sort out.
            object oCode = GetObjectFromUserInput(strData, aProductIDs);
            if (oCode is ActivationError)
            {
                // Errors from decoding are passed through unchanged, so the caller shows the same
                // text GetObjectFromUserInput produced.
                oError = oCode as ActivationError;
                return null;
            }
            else if (oCode is Reactivation)
            {
                oError = null;
                // Das Objekt ist formal in Ordnung
                return oCode as Reactivation;
            }
            else
            {
                // Reached when the key decodes to a valid ConcretActivation. Such a key is
                // well-formed but is not a reactivation key, so it is refused here.
                oError = new ActivationError(ErrorType.ActivationCodeInvalid, "Bei dem eingegebenen Code handelt es sich nicht um einen Schlüssel für die Schlüsselaktivierung.");
                return null;
            }
        }

        /// <summary>
        /// Prüft die aktivierten Schlüssel ob die Hardware noch mit der letzten Hardware übereinstimmt.
        /// Ist dem nicht so, wird die Datei geleehrt und muss neu aktiviert werden.
        /// </summary>
        /// <param name="oActivations"> oActivations ist ein ActivationContainer</param>
        /// <param name="oSignedConcretActivations"> oSignedConcretActivations ist eine Auflistung von SignedConcretActivations</param>
        /// <returns> False, wenn irgendetwas fehlerhaft ist, ansonsten True</returns>
        static private bool CheckExistingActivations(ActivationContainer oActivations, Collection<SignedConcretActivation> oSignedConcretActivations)
        {
            #region Start

            //! <p>Wenn die Hardware geändert wurde, werden listen neu befüllt</p>
            bool bIsEqual = CheckHardwareInformation(oActivations, oSignedConcretActivations, ClientActivationContainer.Instance.CurrentHardware);

            // The pruned container is assigned back and saved, so activations dropped for foreign
            // hardware also disappear from storage. The save happens even when nothing was
            // removed.
            ClientActivationContainer.Instance.ActivationContainer = oActivations;
            ClientActivationContainer.Instance.StoreLocalActivations();

            // InvalidActivations is a flag on the singleton. When it is set, the method reports
            // failure even if every remaining activation matched the hardware.
            return bIsEqual && !ClientActivationContainer.Instance.InvalidActivations;

            #endregion
        }

        /// <summary>
        /// Vergleich der Hardwarekomponenten untereinander wenn mehr als eine Aktivierung vorhanden ist.
        /// </summary>
        /// <param name="oActivations"> oActivations ist der ActivationContainer, aus dem ungültige Aktivierungen entfernt werden </param>
        /// <param name="oSignedConcretActivations"> oSignedConcretActivations sind die vorhandenen Aktivierungen </param>
        /// <param name="oCurrentHI"> oCurrentHI ist die aktuelle Hardwareinformation </param>
        /// <returns>True wenn alle Aktivierungen zur aktuellen Hardware passen, ansonsten False</returns>
        static private bool CheckHardwareInformation(ActivationContainer oActivations, Collection<SignedConcretActivation> oSignedConcretActivations, HardwareInformation oCurrentHI)
        {
            #region Locals
            // Mismatches are gathered first and removed in a second loop, so ActivatedKeys stays
            // unchanged while the activations are being walked.
            Collection<SignedActivationObject> aInvalidActivations = new Collection<SignedActivationObject>();
            #endregion

            #region Die Hardwaredaten der bisherigen Aktivierungen vergleichen
            foreach (SignedConcretActivation sca in oSignedConcretActivations)
            {
                // Each stored activation is compared on its own against the current hardware,
                // using the MAC, processor and board rules of the two-argument overload.
                if (!CheckHardwareInformation(oCurrentHI, sca.ConcretActivation.HardwareInformation))
                {
                    // The signed object is collected, not the unwrapped ConcretActivation, because
                    // ActivatedKeys holds SignedActivationObject entries.
                    aInvalidActivations.Add(sca.SignedObject);
                }
            }
            #endregion

            #region Für nicht mehr aktivierte Schlüssel den Hardwarewerte flusshen.
            foreach (SignedActivationObject oSAO in aInvalidActivations)
            {
                // Removing an entry that is not in the list leaves the list unchanged.
                oActivations.ActivatedKeys.Remove(oSAO);
            }
            #endregion

            // True only when no stored activation was dropped. An empty collection of activations
            // also yields true.
            return (aInvalidActivations.Count == 0);
        }

        /// <summary>
        /// Vergleich des aktuellen und der vorhandenen Hardwarekomponenten
        /// </summary>
        /// <param name="oCurrent"> oCurrent ist die aktuelle/neue Hardwareinformation </param>
        /// <param name="oActivation"> oActivation ist eine vorhandene Hardwareinformation aus einer anderen Idlager-Client Aktivierung </param>
        /// <returns>True wenn Schnittmenge der Hardware-Informationen vorhanden, ansonsten False</returns>
        static private bool CheckHardwareInformation(HardwareInformation oCurrent, HardwareInformation oActivation)
        {
            // A stored activation without MAC addresses counts as matching on this part; otherwise
            // one shared address is enough. Example: stored {A, B} against current {B, C} matches
            // through B, while stored {A} against current {C} fails.
            bool bIsMACAddress = (oActivation.MACAdresses.Count == 0);
            foreach (string strMAC in oActivation.MACAdresses)
            {
                if (oCurrent.MACAdresses.Contains(strMAC))
                {
                    bIsMACAddress = true;
                    break;
                }
            }

            // Processor ID and board name must be equal after trimming, ignoring case. All three
            // parts must hold, so a changed board alone fails the comparison even when the network
            // card is the same.
            bool bIsProzessorID = oActivation.ProcessorID.Trim().Equals(oCurrent.ProcessorID.Trim(), StringComparison.InvariantCultureIgnoreCase);
            bool bIsBoard = oActivation.BoardName.Trim().Equals(oCurrent.BoardName.Trim(), StringComparison.InvariantCultureIgnoreCase);

            return bIsMACAddress && bIsProzessorID && bIsBoard;
        }

        /// <summary>
        /// Ermittelt die für die Aktivierung notwendigen aktuellen Hardwarekomponenten.
        /// </summary>
        /// <returns>Gibt ein HardwareInformation-Objekt mit den verwendeten Hardware-Informationen zurück.</returns>
        static private HardwareInformation IdentifyCurrentHardwareInformation()
        {
            // The argument order (MACs, board, processor) follows the HardwareInformation
            // constructor. WMI exceptions raised here propagate to InitApplication, which catches
            // them.
            return new HardwareInformation(GetMACAdresses(), GetBoardName(), GetFirstProcessorID());
        }

        /// <summary>
        /// Liefert eine Liste von String, das sind die MAC Adressen des PC.
        /// </summary>
        /// <returns>Eine Collection von MAC-Adressen (als String).</returns>
        static private Collection<string> GetMACAdresses()
        {
            Collection<string> aRes = new Collection<string>();

            // Only adapters with IP enabled are queried, so disabled or unbound adapters add no
            // addresses. The result can be empty, and then the MAC test fails for any stored
            // activation that lists addresses.
            ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
            ManagementObjectCollection queryCollection = query.Get();
            foreach (ManagementObject mo in queryCollection)
            {
                object oMACAddress = mo["MACAddress"];

                if (oMACAddress != null)
                {
                    // Trimmed so that padding in the WMI value cannot break the exact Contains
                    // comparison in CheckHardwareInformation.
                    aRes.Add(oMACAddress.ToString().Trim());
                }
            }

            return aRes;
        }

        /// <summary>
        /// Liefert den ersten Prozessor dieses PC.
        /// </summary>
        /// <returns>Bei erfolg, eine ProcessorID, ansonsten Empty.</returns>
        static private string GetFirstProcessorID()
        {
            string strRes = string.Empty;

            // WMI returns every processor; the first one with a non-empty ProcessorID wins and the
            // loop stops. If none reports one, string.Empty is returned and compared as such.
            ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            ManagementObjectCollection queryCollection = query.Get();
            foreach (ManagementObject mo in queryCollection)
            {
                object oProcessorID = mo["ProcessorID"];
                if (oProcessorID != null && !String.IsNullOrEmpty(oProcessorID.ToString()))
                {
                    strRes = oProcessorID.ToString().Trim();
                    break;
                }
            }

            return strRes;
        }

        /// <summary>
        /// Liefert den Namen des Motherboards
        /// </summary>
        /// <returns>Name Motherboard</returns>
        static private string GetBoardName()
        {
            string strRes = string.Empty;

            // Uses the same first-non-empty rule for the board's Product property. string.Empty is
            // returned when no board reports one.
            ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
            ManagementObjectCollection queryCollection = query.Get();
            foreach(ManagementObject mo in queryCollection)
            {
                object oProduct = mo["Product"];
                if (oProduct != null && !string.IsNullOrEmpty(oProduct.ToString()))
                {
                    strRes = oProduct.ToString().Trim();
                    break;
                }
            }

            return strRes;
        }
        #endregion

        #region Aktivierungssteuerung
        /// <summary>
        /// Gibt den Status für die Schlüsselaktivierung online zurück
        /// </summary>
        /// <param name="strCode">Der Activation-Schlüssel.</param>
        /// <param name="aProductId">Liste der akzeptierten programminterne Produktschlüssel.</param>
        /// <param name="oCAF">oCAF ist ein IClientActivationFactory-Objekt</param>
        /// <returns> ProCodeProcessingStates.OK, wenn die Aktivierung fehlerfrei war.
        /// </returns>
        static public ProcessResult DoActivateCodeOnline(string strCode, List<string> aProductId, IClientActivationFactory oCAF)
        {
            // A key already stored for an accepted product is refused locally, before any server
            // call.
            if (IsCodeAlreadyActivated(strCode, aProductId, oCAF))
            {
                oCAF.DoDisplayMessageBox("Der eingegebene Aktivierungscode wurde bereits aktiviert.",
                                         "Aktivierung bereits vorhanden",
                                         ActivationMessageIcon.Information);
                return ProcessResult.NoActivation;
            }

            // The factory performs the server round trip; its result carries either the signed
            // activation and a message, or an error with a type.
            ActivationResult oResult = oCAF.DoActivateCodeOnline(strCode, aProductId);

            if (!oResult.IsFailed)
            {
                // Aktivierung war erfolgreich
                if (ClientActivationContainer.Instance.ActivationContainer == null)
                {
                    // Falls noch keine Activierungsdatei vorhanden ist, wird eine neue Datei angelegt
                    ClientActivationContainer.Instance.ActivationContainer = new ActivationContainer();
                }
                ConcretActivation oConcretActivation;
                // Tools.SignServices.GetConcretActivation unwraps the signed answer. A false
                // result and a null output are both treated as an unreadable server reply.
                if (Tools.SignServices.GetConcretActivation(oResult.Activation, out oConcretActivation))
                {
                    if (oConcretActivation != null)
                    {
                        SignedConcretActivation oSignedConcretActivation = new SignedConcretActivation(oResult.Activation, oConcretActivation);
                        // The duplicate check uses ConcretActivationsEqualsComparer, which
                        // compares key and product data rather than references. An equal entry is
                        // not added a second time, but the success message and OK are still
                        // returned.
                        if (!ClientActivationContainer.Instance.Activations.Contains(oSignedConcretActivation, new ConcretActivationsEqualsComparer()))
                        {
                            // The signed form from the server is stored, not the unwrapped object,
                            // so later reads can unwrap it again.
                            ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Add(oResult.Activation);
                            ClientActivationContainer.Instance.StoreLocalActivations();
                        }

                        oCAF.DoDisplayMessageBox(oResult.Message,
                                                 "Aktivierung erfolgreich",
                                                 ActivationMessageIcon.Information);
                        return ProcessResult.OK;
                    }
                    else
                    {
                        oCAF.DoDisplayMessageBox("Die Aktivierung konnte nicht durchgeführt werden, da die Antwort vom Aktivierungsserver nicht interpretiert werden konnte. Versuchen Sie es erneut oder wenden Sie sich an den Support.",
                                                 "Aktivierung fehlgeschlagen",
                                                 ActivationMessageIcon.Error);
                        return ProcessResult.NoActivation;
                    }

                }
                else
                {
                    oCAF.DoDisplayMessageBox("Die Aktivierung konnte nicht durchgeführt werden, da die Antwort vom Aktivierungsserver nicht interpretiert werden konnte. Versuchen Sie es erneut oder wenden Sie sich an den Support.",
                                             "Aktivierung fehlgeschlagen",
                                             ActivationMessageIcon.Error);
                    return ProcessResult.NoActivation;
                }

            }
            else if (oResult.Error.ErrorType == ErrorType.GeneralError)
            {
                // On a GeneralError the flow switches to the offline path. The user gets a hex
                // request string, built from the key, product IDs and current hardware, to send by
                // e-mail.
                string strEmailActivationCode = GenerateEmailActivationRequest(strCode, aProductId);

                // Only EmailActivation continues on to entering a mailed key. Every other dialog
                // answer ends with NoActivation.
                switch (oCAF.DoDisplayOfflineActivationDlg(strEmailActivationCode))
                {
                    case ActivationDialogAction.EmailActivation:
                        return DoActivateCodePerMail(aProductId, oCAF);
                    default:
                        return ProcessResult.NoActivation;
                }
            }
            else if (oResult.Error.ErrorType == ErrorType.SourceCountExceeded)
            {
                // Both exceeded-count handlers run their own dialogs and report nothing back. This
                // method returns NoActivation either way, and DisplayCodeActivation then shows its
                // dialog again.
                HandleTooMuchActivation(oResult.Message, strCode, aProductId, oCAF);
                return ProcessResult.NoActivation;
            }
            else if (oResult.Error.ErrorType == ErrorType.SourceCountExceededAdvanced)
            {
                HandleTooMuchActivationAdvanced(oResult.Message, strCode, aProductId, oCAF);
                return ProcessResult.NoActivation;
            }
            else
            {
                // Any other error type just shows the server message.
                oCAF.DoDisplayMessageBox(oResult.Message, "Fehler bei der Aktivierung",
                                         ActivationMessageIcon.Error);
                return ProcessResult.NoActivation;
            }
        }


        /// <summary>
        /// Ergibt True wenn der eingegebenen Schlüssel bereits aktiviert wurde.
        /// </summary>
        /// <param name="strCode">Der Schlüssel.</param>
        /// <param name="aProductId">Liste der akzeptierten Produkt-IDs.</param>
        /// <param name="oCAF">Das Controlobjekt.</param>
        /// <returns>True, falls der Schlüssel bereits aktiviert wurde.</returns>
        public static bool IsCodeAlreadyActivated(string strCode, List<string> aProductId, IClientActivationFactory oCAF)
        {
            // Both the container and the activation list must exist; otherwise nothing counts as
            // activated.
            if (ClientActivationContainer.Instance.ActivationContainer != null && ClientActivationContainer.Instance.Activations != null)
            {
                foreach (SignedConcretActivation oSignedConcretActivation in ClientActivationContainer.Instance.Activations)
                {
                    // The code comparison is ordinal and case-sensitive.
                    if (oSignedConcretActivation.ConcretActivation.ActivationCode.Equals(strCode))
                    {
                        // The first stored activation with this code decides. If its product is
                        // not accepted, the loop stops and false is returned without checking
                        // later entries that carry the same code.
                        if (!aProductId.Contains(oSignedConcretActivation.ConcretActivation.ActivatedProductId))
                        {
                            break;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Verarbeitet die Situation: Anzahl der möglichen Aktivierungen annäherend oder vollständig ausgeschöpft.
        /// </summary>
        /// <param name="strErrorMessage">Fehlermeldung</param>
        /// <param name="strActivationCode">Der Activation-Schlüssel.</param>
        /// <param name="aProductId">Liste der akzeptierten programminterne Produktschlüssel.</param>
        /// <param name="oCAF">Das Controlinterface</param>
        static private void HandleTooMuchActivation(string strErrorMessage, string strActivationCode, List<string> aProductId, IClientActivationFactory oCAF)
        {
            // Kept outside the loop and passed by ref, so the dialog shows the last typed values
            // when it reappears after an error.
            string strEmailAdress = string.Empty;
            string strCustomerNo = string.Empty;

            while (true)
            {
                // Loops until a branch returns. A GeneralError, or any dialog result other than
                // Authentify and Close, shows the dialog again.
                var cDialogResult = oCAF.DoDisplayTooMuchActivationsEmailDlg(strErrorMessage, ref strEmailAdress,
                                                                              ref strCustomerNo);
                switch (cDialogResult)
                {
                    case ActivationDialogAction.Authentify:
                        {
                            // The request carries the accepted product IDs, the key, the current
                            // hardware and the e-mail address.
                            ReactivationRequest oRequest = new ReactivationRequest(aProductId,
                                                                                    strActivationCode,
                                                                                    ClientActivationContainer.Instance.CurrentHardware, strEmailAdress);

                            ActivationResult aResult = oCAF.DoRequestReactivation(oRequest);
                            if (!aResult.IsFailed)
                            {
                                if (ClientActivationContainer.Instance.ActivationContainer == null)
                                {
                                    ClientActivationContainer.Instance.ActivationContainer = new ActivationContainer();
                                }
                                // A successful request does not activate the key yet.
                                // WaitForReactivation is set and saved, so the next
                                // InitApplication with product IDs opens the reactivation-code
                                // dialog through DoReactivationHandling.
                                ClientActivationContainer.Instance.ActivationContainer.WaitForReactivation = true;

                                ClientActivationContainer.Instance.StoreLocalActivations();

                                oCAF.DoDisplayMessageBox(aResult.Message, "Schlüsselaktivierung",
                                                         ActivationMessageIcon.Information);
                                return;
                            }
                            else if (aResult.Error.ErrorType == ErrorType.GeneralError)
                            {
                                oCAF.DoDisplayMessageBox(aResult.Message, "Fehler bei der Aktivierung",
                                                                                         ActivationMessageIcon.Error);
                                // This break leaves only the switch, so the while loop shows the
                                // same dialog again with the earlier input.
                                break;
                            }
                            else if (aResult.Error.ErrorType == ErrorType.SourceCountExceededAdvanced)
                            {
                                // When the server asks for the fuller address form, that handler
                                // takes over and this one ends.
                                HandleTooMuchActivationAdvanced(aResult.Message, strActivationCode,
                                                                aProductId, oCAF);
                                return;
                            }
                            else
                            {
                                oCAF.DoDisplayMessageBox(aResult.Message, "Fehler bei der Aktivierung",
                                                         ActivationMessageIcon.Error);
                                return;
                            }
                        }
                    // Close ends the handler without a request; nothing is saved.
                    case ActivationDialogAction.Close:
                        return;
                }
            }

        }

        /// <summary>
        /// Verarbeitet die Situation: Anzahl der möglichen Aktivierungen annäherend oder vollständig ausgeschöpft.
        /// Aktiviert den Schlüssel jedoch mit allen für den Dialog erforderlichen Angaben
        /// </summary>
        /// <param name="strErrorMessage">Fehlermeldung</param>
        /// <param name="strActivationCode">Der Activation-Schlüssel.</param>
        /// <param name="aProductId">Liste der akzeptierten programminterne Produktschlüssel.</param>
        /// <param name="oCAF">Das Controlinterface</param>
        static private void HandleTooMuchActivationAdvanced(string strErrorMessage, string strActivationCode,
                                                            List<string> aProductId, IClientActivationFactory oCAF)
        {
            // As in HandleTooMuchActivation, every field lives outside the loop and is passed by
            // ref, so typed values survive a retry.
            string strEmailAdress = string.Empty;
            string strCountry = string.Empty;
            string strCompany = string.Empty;
            string strSalutation = string.Empty;
            string strName = string.Empty;
            string strForename = string.Empty;
            string strStreet = string.Empty;
            string strCity = string.Empty;
            string strZip = string.Empty;

            while (true)
            {
                // The dialog fills all nine fields through ref parameters; they go into the
                // request only when the user chooses Authentify.
                var cDialogResult = oCAF.DoDisplayTooMuchActivationsAdressDlg(strErrorMessage, ref strEmailAdress,
                                                                              ref strCountry,
                                                                              ref strCompany, ref strSalutation,
                                                                              ref strName, ref strForename,
                                                                              ref strStreet, ref strCity, ref strZip);
                switch (cDialogResult)
                {
                    case ActivationDialogAction.Authentify:
                        {
                            AdvancedReactivationRequest oAdvancedRequest = new AdvancedReactivationRequest(aProductId,
                                                                                    strActivationCode,
                                                                                    ClientActivationContainer.Instance.CurrentHardware,
                                                                                    strEmailAdress, strCountry,
                                                                                    strCompany, strSalutation,
                                                                                    strName, strForename, strStreet, strCity, strZip);

                            ActivationResult aResult = oCAF.DoRequestReactivation(oAdvancedRequest);
                            if (!aResult.IsFailed)
                            {
                                oCAF.DoDisplayMessageBox(aResult.Message, "Schlüsselaktivierung",
                                                         ActivationMessageIcon.Information);
                                // Success shows the server message and ends the handler.
                                return;
                            }
                            else if (aResult.Error.ErrorType == ErrorType.GeneralError)
                            {
                                oCAF.DoDisplayMessageBox(aResult.Message,
                                                         "Fehler bei der Schlüsselaktivierung",
                                                         ActivationMessageIcon.Error);
                                // Leaves only the switch, so after a GeneralError the address
                                // dialog is shown again with the earlier input.
                                break;
                            }
                            else
                            {
                                oCAF.DoDisplayMessageBox(aResult.Message,
                                                         "Fehler bei der Schlüsselaktivierung",
                                                         ActivationMessageIcon.Error);
                                return;
                            }
                        }
                    case ActivationDialogAction.Close:
                        return;
                }
            }

        }

        /// <summary>
        /// Importiert einen Code, der ggf. durch einen Reaktivierungsvorgang erst erzeugt wird.
        /// </summary>
        /// <param name="strEmailActivationcode">Der Code, Client- oder EMail-Schlüssel</param>
        /// <param name="aProductIDs">Die geltigen Produktschlüssel</param>
        /// <param name="oCAF">Das Controlobjekt</param>
        /// <returns>Ein ActivationError oder ein SignedConcretActivation.</returns>
        static private object ImportActivationCode(string strEmailActivationcode, List<string> aProductIDs, IClientActivationFactory oCAF)
        {
            // The signed wrapper is kept because a concrete activation key is stored in its
            // original signed form.
            SignedActivationObject oSigned;
            object oCode = GetObjectFromUserInput(strEmailActivationcode, aProductIDs, out oSigned);
            if (oCode is ActivationError)
            {
                return oCode as ActivationError;
            }
            else if (oCode is Reactivation)
            {
                // A reactivation key is not stored as it is. It goes to the server, and the signed
                // answer is unwrapped and returned together with its ConcretActivation.
                ActivationResult oResult = oCAF.DoReactivateCode(strEmailActivationcode);
                if (oResult.IsFailed)
                {
                    // A failed server call returns its own ActivationError, which
                    // DoActivateCodePerMail then displays.
                    return oResult.Error;
                }
                else
                {
                    ConcretActivation oConcretActivation;
                    if (Tools.SignServices.GetConcretActivation(oResult.Activation, out oConcretActivation))
                    {
                        return new SignedConcretActivation(oResult.Activation, oConcretActivation);
                    }
                    else
                    {
                        return new ActivationError(ErrorType.ActivationCodeInvalid, "Der eingegebene Schlüssel ist ungültig.");
                    }
                }
            }
            else if (oCode is ConcretActivation)
            {
                // A concrete activation key is already signed and checked against the product IDs
                // and hardware, so it is wrapped with the outer signed object read from the input,
                // without any server call.
                return new SignedConcretActivation(oSigned, oCode as ConcretActivation);
            }
            return null;
        }

        /// <summary>
        /// Steuert die Anzeige und die Behandlung der Code-Eingabe, zuzüglich aller Spezialfällen im 
        /// Zusammenhang mit der Eingabe.
        /// </summary>
        /// <param name="aProductIDs">Die geltigen Produkt-IDs</param>
        /// <param name="oCAF">Das Controlobjekt</param>
        /// <returns>Die Activationstati OK -> soll das Programm gestartet werden, EndActivation bedeutete cancel des Dialogs -> soll
        /// das Programm beendet werden oder NoActivation.</returns>
        static private ProcessResult DisplayCodeActivation(List<string> aProductIDs, IClientActivationFactory oCAF)
        {
            // The last typed key is kept across loop turns and passed by ref, so the dialog shows
            // it again after a failed attempt.
            string strActivationCode = string.Empty;
            while (true)
            {
                ActivationDialogAction cDialogResult = oCAF.DoDisplayCodeActivationDlg(ref strActivationCode);
                switch (cDialogResult)
                {
                    case ActivationDialogAction.ActivateCode:
                        {
                            // NoActivation keeps the dialog loop going; any other result, such as
                            // OK, ends it and goes to the caller.
                            ProcessResult cRes = DoActivateCodeOnline(strActivationCode, aProductIDs, oCAF);
                            if (cRes != ProcessResult.NoActivation)
                                return cRes;
                            break;

                        }
                    case ActivationDialogAction.EmailActivation:
                        {
                            ProcessResult cRes = DoActivateCodePerMail(aProductIDs, oCAF);
                            if (cRes != ProcessResult.NoActivation)
                                return cRes;
                            break;
                        }
                    case ActivationDialogAction.EnterAdditionalCode:
                        {
                            // EnterAdditionalCode only redisplays the dialog.
                            break;
                        }
                    case ActivationDialogAction.Close:
                        {
                            // Close ends with EndActivation. InitApplication and
                            // DoAnotherActivation both return false on it.
                            return ProcessResult.EndActivation;
                        }

                }
            }
        }

        /// <summary>
        /// Prüft den aktuellen Status der Aktivierungen, ob zumindest eine 
        /// gültige Aktivierung für eine der angegebenen AntwendungsIDs
        /// vorhanden ist.
        /// </summary>
        /// <param name="aProductIDs">Liste an ApplicationIDs die abgerfagt wird</param>
        /// <returns>ApplicationIDs gefunden</returns>
        static private ProcessResult CanStartApplication(List<string> aProductIDs)
        {
            // An activation counts when its product ID is in the list, or, when exactly one ID is
            // given, when its Secret's text starts with that ID. Example: with the list {"P1"}, an
            // entry whose Secret text begins with "P1" passes even if its ActivatedProductId
            // differs.
            if (ClientActivationContainer.Instance.ActivationContainer != null && ClientActivationContainer.Instance.Activations.Count > 0)
            {
                foreach (SignedConcretActivation oSignedConcretActivation in ClientActivationContainer.Instance.Activations)
                {
                    if (aProductIDs.Contains(oSignedConcretActivation.ConcretActivation.ActivatedProductId) ||
                        (aProductIDs.Count == 1 && oSignedConcretActivation.ConcretActivation.Secret.ToString().StartsWith(aProductIDs[0])))
                    {
                        return ProcessResult.StartApplication;
                    }
                }
            }
            // Also returned when no container exists or it holds no activations.
            return ProcessResult.NoActivation;
        }

        /// <summary>
        /// Behandelt den Reaktivierungsdialog, ist man nach der Abfolge der Dialogbehandlungen im reaktivierten
        /// Status, dann wird die Aktivierung im Container gespeichert.
        /// </summary>
        /// <param name="aProductIDs">Die gültigen GroupIDs</param>
        /// <param name="oCAF">Das Controlobjekt</param>
        static private void DoReactivationHandling(List<string> aProductIDs, IClientActivationFactory oCAF)
        {
            // The dialog repeats until a key is stored, the exceeded-count handler has run, or the
            // dialog is closed. A failed key shows its error, and then the dialog appears again.
            bool bWorkDone = false;
            do
            {
                bool bIsAborted;
                string strActivationCode;
                // bIsAborted is read only in the Close branch.
                ActivationDialogAction cRes = oCAF.DoDisplayReactivationCodeDlg(out bIsAborted, out strActivationCode);
                switch (cRes)
                {
                    case ActivationDialogAction.ActivateCode:
                        {
                            #region Aktivierungscode wird behandelt
                            // The key is sent to the server before any local decoding; local
                            // decoding happens only for the exceeded-count error below.
                            ActivationResult oActivation = oCAF.DoReactivateCode(strActivationCode);
                            if (oActivation.IsFailed)
                            {
                                if (oActivation.Error.ErrorType == ErrorType.SourceCountExceededAdvanced)
                                {
                                    ActivationError oError;
                                    // The key is decoded locally only to get its ActivationCode
                                    // for the address form. If that fails, the decode error is
                                    // shown and the dialog returns.
                                    Reactivation oReactivation = GetReactivationObject(strActivationCode, aProductIDs, out oError);
                                    if (oError != null)
                                    {
                                        oCAF.DoDisplayMessageBox(oError.Message,
                                                                 "Fehler bei der Schlüsselaktivierung",
                                                                 ActivationMessageIcon.Error);
                                    }
                                    else
                                    {
                                        HandleTooMuchActivationAdvanced(oActivation.Message, oReactivation.ActivationCode, aProductIDs, oCAF);
                                        bWorkDone = true;
                                    }
                                }
                                else
                                {
                                    oCAF.DoDisplayMessageBox(oActivation.Message,
                                                             "Fehler bei der Schlüsselaktivierung",
                                                             ActivationMessageIcon.Error);
                                }
                            }
                            else
                            {
                                ConcretActivation oConcretActivation;
                                if (Tools.SignServices.GetConcretActivation(oActivation.Activation, out oConcretActivation))
                                {
                                    bWorkDone = true;
                                    // Assumes ActivationContainer exists. InitApplication calls
                                    // this method only after reading WaitForReactivation from that
                                    // same container.
                                    ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Add(oActivation.Activation);
                                    // Clearing the flag and saving keeps the reactivation dialog
                                    // from opening at the next start.
                                    ClientActivationContainer.Instance.ActivationContainer.WaitForReactivation = false;
                                    ClientActivationContainer.Instance.StoreLocalActivations();
                                    oCAF.DoDisplayMessageBox("Das Programm wurde erfolgreich aktiviert.",
                                                             "Schlüsselaktivierung erfolgreich",
                                                             ActivationMessageIcon.Information);
                                }
                                else
                                {
                                    oCAF.DoDisplayMessageBox("Die Schlüsselaktivierung konnte nicht durchgeführt werden, da die Antwort vom Aktivierungsserver nicht interpretiert werden konnte. Versuchen Sie es erneut oder wenden Sie sich an den Support.",
                                                             "Schlüsselaktivierung fehlgeschlagen",
                                                             ActivationMessageIcon.Error);
                                }
                            } 
                            #endregion
                            break;
                        }
                    case ActivationDialogAction.Close:
                        {
                            bWorkDone = true;
                            // Only an aborted close gives up the wait. A close without abort keeps
                            // WaitForReactivation set, so the dialog returns at the next start.
                            if (bIsAborted)
                            {
                                //! <p>Der Abbruch eines Dialoges führt zur Beendigung des Wartens auf eine Reaktivierung</p> 
                                ClientActivationContainer.Instance.ActivationContainer.WaitForReactivation = false;
                                ClientActivationContainer.Instance.StoreLocalActivations();
                            }
                            break;
                        }
                }
            }
            while (!bWorkDone);
        }
        #endregion

        #region Eingabemethoden
        /// <summary>
        /// Aktiviert einen Code, der vom Ownserver per Mail versandt wurde.
        /// </summary>
        /// <param name="aProductIDs">Liste der akzeptierten programminterne Produktschlüssel.</param>
        /// <param name="oCAF">Das Controlobjekt.</param>
        /// <returns>OK, falls die Aktivierung erfolgreich war, ansonsten NoActivation.</returns>
        public static ProcessResult DoActivateCodePerMail(List<string> aProductIDs, IClientActivationFactory oCAF)
        {
            // The last entered text is kept across retries through the ref parameter of the
            // dialog.
            string strEmailActivationCode = string.Empty;
            while (true)
            {
                switch (oCAF.DoDisplayEmailActivationDlg(ref strEmailActivationCode))
                {
                    case ActivationDialogAction.ActivateCode:
                        {
                            // ImportActivationCode returns an ActivationError, a
                            // SignedConcretActivation or null. An error shows a message and null
                            // just redisplays; both continue through the break.
                            object oCode = ImportActivationCode(strEmailActivationCode, aProductIDs, oCAF);
                            if (oCode is ActivationError)
                            {
                                oCAF.DoDisplayMessageBox((oCode as ActivationError).Message,
                                                         "Fehler bei der Codeaktivierung",
                                                         ActivationMessageIcon.Error);
                            }
                            else if (oCode is SignedConcretActivation)
                            {
                                SignedConcretActivation oActivation = oCode as SignedConcretActivation;
                                if (ClientActivationContainer.Instance.ActivationContainer == null)
                                {
                                    // A mailed key may be the first activation on this machine, so
                                    // the container is created when it is missing.
                                    ClientActivationContainer.Instance.ActivationContainer = new ActivationContainer();
                                }
                                // Storing a mailed key also ends any pending wait for
                                // reactivation.
                                ClientActivationContainer.Instance.ActivationContainer.WaitForReactivation = false;
                                ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Add(oActivation.SignedObject);
                                ClientActivationContainer.Instance.StoreLocalActivations();
                                oCAF.DoDisplayMessageBox("Das Programm wurde erfolgreich aktiviert.",
                                                         "Aktivierung erfolgreich",
                                                         ActivationMessageIcon.Information);
                                return ProcessResult.OK;
                            }
                            break;
                        }
                    case ActivationDialogAction.Close:
                        {
                            return ProcessResult.NoActivation;
                        }
                    // Every action other than ActivateCode ends the method with NoActivation.
                    default:
                        {
                            return ProcessResult.NoActivation;
                        }
                }
            }
        }
        #endregion
        #endregion

        #region Öffentlich

        #region Generierung des E-Mail-Aktivierungscodes
        /// <summary>
        /// Erzeugt den Email-Schlüssel durch den Aufruf von GenerateEmailActivationRequest(strCode, oProductIDs)
        /// </summary>
        /// <param name="strCode"> strCode ist ein Aktivierungsschlüssel ohne Hardware</param>
        /// <param name="strProductID"></param>
        /// <returns> Liefert einen kompletten EMail-Activation-String zurück </returns>
        static public string GenerateEmailActivationRequest(string strCode, string strProductID)
        {
            // Wraps the single ID in a list for the main overload; the code string is passed on
            // unchanged.
            string strTempCode = strCode;
            List<string> oProductIDs = new List<string>();
            oProductIDs.Add(strProductID);
            return GenerateEmailActivationRequest(strTempCode, oProductIDs);
        }

        /// <summary>
        /// Erzeugt den Email-Schlüssel
        /// </summary>
        /// <param name="strCode"></param>
        /// <param name="aProductIDs"></param>
        /// <returns> Liefert einen kompletten EMail-Activation-String zurück </returns>
        static public string GenerateEmailActivationRequest(string strCode, List<string> aProductIDs)
        {
            // CurrentHardware must already be filled by InitApplication, because it goes into the
            // request together with the product IDs and the key.
            ActivationObject oAO = new ActivationObject(aProductIDs, strCode, ClientActivationContainer.Instance.CurrentHardware);

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, oAO);

            // The serialized bytes are compressed and then encrypted, the order that
            // GetObjectFromUserInput undoes for its inner payload. No signature is added.
            byte[] buf = Tools.HelperServices.Compress(ms.ToArray());
            byte[] encryptedBuf = Tools.CryptographicServices.RijndaelEncrypt(buf);

            StringBuilder strResult = new StringBuilder();
            for (int i = 0; i < encryptedBuf.Length; i++)
            {
                // Each byte becomes two upper-case hex digits, e.g. 10 becomes "0A" and 255
                // becomes "FF". After every 25th byte a CRLF is added, so full lines hold 50
                // characters.
                strResult.Append(String.Format(CultureInfo.InvariantCulture, "{0:x2}", encryptedBuf[i]).ToUpper());
                if ((i + 1) % 25 == 0)
                    strResult.Append("\r\n");
            }
            ms.Close();
            return strResult.ToString();
        }
        #endregion

        #region Statusabfrage

        /// <summary>
        /// Prüft den aktuellen Status der Aktivierungen. Ist keine Aktivierung
        /// vorhanden, werden die Wege zur Aktivierung aufgezeigt.
        /// Das Anwendungs-Produkt-Schlüssel wird dabei explizit nicht geprüft,
        /// hierzu wird die InitApplication-Methode verwendet.
        /// </summary>
        /// <returns> Wenn true zurückkommt kann die Idlager-Applikation gestartet werden</returns>
        public static bool InitApplication(IClientActivationFactory oCAF)
        {
            // An empty list makes the main overload skip the product checks. It returns true once
            // hardware detection and the check of stored activations have run.
            List<string> aProductIDs = new List<string>();
            return InitApplication(aProductIDs, oCAF);
        }

        /// <summary>
        /// Ermittelt für eine spezielle Anwendung (ApplicationID) ob diese berechtigt für 
        /// die Ausführung ist. Wird keine Aktivierung gefunden, werden die Wege zur Aktivierung
        /// aufgezeigt.
        /// </summary>
        /// <param name="strProductID"> Ist eine ProductId um zu prüfen welches Produkt freigeschaltet werden soll </param>
        /// <returns>Wenn true, dann kann die Anwendung gestartet werden</returns>
        public static bool InitApplication(string strProductID, IClientActivationFactory oCAF)
        {
            List<string> aProductIDs = new List<string>();
            aProductIDs.Add(strProductID);
            // Delegates to the list overload with the single ID.
            return InitApplication(aProductIDs, oCAF);
        }

        /// <summary>
        /// Ermittelt für eine spezielle Anwendung (ApplicationID) ob diese berechtigt für 
        /// die Ausführung ist. Wird keine Aktivierung gefunden, werden die Wege zur Aktivierung
        /// aufgezeigt.
        /// </summary>
        /// <param name="aProductIDs"> Ist eine ProductId um zu prüfen welches Produkt freigeschaltet werden soll </param>
        /// <returns>Wenn true, dann kann die Anwendung gestartet werden</returns>
        public static bool InitApplication(List<string> aProductIDs, IClientActivationFactory oCAF)
        {
            // Activation dialogs are allowed on this path.
            return InitApplication(aProductIDs, true, oCAF);
        }

        /// <summary>
        /// Ermittelt für eine spezielle Anwendung (ApplicationID) ob diese berechtigt für 
        /// die Ausführung ist. Wird keine Aktivierung gefunden, werden die Wege zur Aktivierung
        /// aufgezeigt.
        /// </summary>
        /// <param name="aProductIDs"> Ist eine ProductId um zu prüfen welches Produkt freigeschaltet werden soll </param>
        /// <param name="bDisplayActivationDialogIfNecessary"> Wenn der aktuelle Status eine Reaktivierung notwendig macht, dann wel der
        /// Anwender ein Dialog angezeigt, was er zu tun hat (Hardwareschlüssel als E-Mail senden / warten auf E-Mail Schüssel).
        /// Um die den Dialog nicht zu zeien, muss der Wert False sein.</param>
        /// <returns>Wenn true, dann kann die Anwendung gestartet werden</returns>
        public static bool InitApplication(List<string> aProductIDs, bool bDisplayActivationDialogIfNecessary, IClientActivationFactory oCAF)
        {
            #region Hardwareinformationen ermitteln
            // Hardware detection comes first because the stored-activation check, key decoding and
            // request building all read CurrentHardware.
            try
            {
                ClientActivationContainer.Instance.CurrentHardware = IdentifyCurrentHardwareInformation();
            }
            catch (Exception ex)
            {
                // Any detection failure stops the start with a fatal log entry and a message box.
                log.Fatal("Fehler bei der Ermittlung der aktuellen Hardware", ex);
                oCAF.DoDisplayMessageBox("Notwendigen Daten zum Starten des Programms konnten nicht ermittelt werden. Das Programm kann nicht gestartet werden.",
                                         "Fehler!",
                                         ActivationMessageIcon.Error);
                return false;
            }
            // Also covers detection that returns without an exception but produces no object.
            if (ClientActivationContainer.Instance.CurrentHardware == null)
            {
                log.Fatal("Fehler bei der Ermittlung der aktuellen Hardware");
                oCAF.DoDisplayMessageBox("Notwendigen Daten zum Starten des Programms konnten nicht ermittelt werden. Das Programm kann nicht gestartet werden.",
                                         "Fehler!",
                                         ActivationMessageIcon.Error);
                return false;
            }

            #endregion

            #region Reaktivierung wird gestartet
            if (ClientActivationContainer.Instance.ActivationContainer != null)
            {
                // Stored activations are checked when there are any, and also when
                // InvalidActivations is set even though the list is empty.
                if (ClientActivationContainer.Instance.Activations.Count > 0 || ClientActivationContainer.Instance.InvalidActivations)
                {
                    // The check removes activations bound to other hardware and saves the result.
                    // The user only gets a warning here; whether the start is allowed is decided
                    // by the product checks below.
                    if (!CheckExistingActivations(ClientActivationContainer.Instance.ActivationContainer, ClientActivationContainer.Instance.Activations))
                    {
                        oCAF.DoDisplayMessageBox("Die Lizenz wurde mit einer anderen Hardwarekonfiguration aktiviert oder manipuliert. Die Lizenz muss erneut aktiviert werden.",
                                                 "Lizenzfehler",
                                                 ActivationMessageIcon.Warning);
                    }
                } 
            }
            #endregion

            // A null or empty product list skips everything below and returns true.
            if (aProductIDs != null && aProductIDs.Count > 0)
            {
            #region Behandlung der Reaktivierung
                // A pending reactivation is handled before the start check, so a key stored there
                // already counts in the first CanStartApplication call.
                if (ClientActivationContainer.Instance.ActivationContainer != null &&
                    ClientActivationContainer.Instance.ActivationContainer.WaitForReactivation)
                {
                    //! <p>Warten auf Reaktivierung passt nicht mehr, wird ausgeglichen</p> 
                    DoReactivationHandling(aProductIDs, oCAF);
                }
            #endregion

            #region Prüfung kann gestartet werden 
                // Loops until an activation fits. After each dialog round that did not end in
                // EndActivation, CanStartApplication is asked again. With dialogs turned off, the
                // first miss ends in false.
                while(true)
                {
                    ProcessResult oRes = CanStartApplication(aProductIDs);
                    if (oRes == ProcessResult.StartApplication)
                    {
                        return true;
                    }
                    else
                    {
                        if (bDisplayActivationDialogIfNecessary)
                        {
                            //! <p>Ist die Aktivierung nicht gefunden worden, versucht man eine Aktivierung zu bekommen</p> 
                            ProcessResult oActRes = DisplayCodeActivation(aProductIDs, oCAF);
                            // Only an explicit close of the code dialog ends the start attempt;
                            // other results lead to another check.
                            if (oActRes == ProcessResult.EndActivation)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            #endregion             
                // Reached only through the break, when dialogs are turned off and no activation
                // fits.
                return false;
            }
            return true;
        }
        #endregion

        #region Weitere Aktivierung

        /// <summary>
        /// Ruft die Activierungsdialoge auf um eine weitere Aktivierung auszuführen
        /// </summary>
        /// <returns> Wenn false, dann hat der Anwender die Aktivierungsmaske nicht beendet</returns>
        public static bool DoAnotherActivation(List<string> aProductIDs, IClientActivationFactory oCAF)
        {
            // Repeats the code dialog until it ends with EndActivation, which returns false, or
            // OK, which returns true.
            do
            {
                ProcessResult oActRes = DisplayCodeActivation(aProductIDs, oCAF);
                if (oActRes == ProcessResult.EndActivation)
                {
                    return false;
                }
                else if (oActRes == ProcessResult.OK)
                {
                    return true;
                }
            }
            while (true);
        }
        #endregion

        #region Get-Methoden

        /// <summary>
        /// Eine ConcretActivation über den index ermitteln.
        /// </summary>
        /// <param name="iIndex"> Index gibt den Speicherplatz des ConcretActivations bzw. des SignedActivations wieder
        /// über den Index kann dann die Plialisation herausgelöst werden</param>
        /// <returns> Die herausgelöste ConcretActivation instanz wenn sie gefunden wird, ansonsten null</returns>
        public static ConcretActivation GetConcretActivationObject(int iIndex)
        {
            // An index beyond the count logs an error and returns null. An entry that cannot be
            // unwrapped also returns null, but without a log entry.
            if (ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Count > iIndex)
            {
                SignedActivationObject oSao = ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys[iIndex];
                ConcretActivation oReturnValue;

                if (Tools.SignServices.GetConcretActivation(oSao, out oReturnValue))
                {
                    return oReturnValue;
                }
            }
            else
            {
                log.Error("GetConcretActivationObject: Der angegebene Index ist größer als die Anzahl der aktivierten Lizenzen");
            }

            return null;
        }

        /// <summary>
        /// Returns the first stored activation whose product ID equals strProductId, compared
        /// ordinally and case-sensitively. Entries that cannot be unwrapped are skipped, and an
        /// empty store logs an error.
        /// </summary>
        public static ConcretActivation GetConcretActivationObject(string strProductId)
        {
            if (ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Count > 0)
            {
                for (int i = 0; i < ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Count; i++)
                {
                    SignedActivationObject oSao = ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys[i];
                    ConcretActivation oReturnValue;

                    if (Tools.SignServices.GetConcretActivation(oSao, out oReturnValue))
                    {
                        if (oReturnValue.ActivatedProductId.Equals(strProductId))
                        {
                            return oReturnValue;
                        }
                    }
                }
            }
            else
            {
                log.Error("GetConcretActivationObject: Der angegebene Index ist größer als die Anzahl der aktivierten Lizenzen");
            }

            return null;
        }

        /// <summary>
        /// Collects every activation that can be unwrapped, in ActivatedKeys order. The result is
        /// an empty list, not null, when nothing is stored.
        /// </summary>
        public static List<ConcretActivation> GetConcretActivationObjectList()
        {
            List<ConcretActivation> oReturnValue = new List<ConcretActivation>();

            if (ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Count > 0)
            {
                for (int i = 0; i < ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Count; i++)
                {
                    SignedActivationObject oSao = ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys[i];
                    ConcretActivation oConcretActivation;

                    if (Tools.SignServices.GetConcretActivation(oSao, out oConcretActivation))
                    {
                        oReturnValue.Add(oConcretActivation);
                    }
                }
            }
            else
            {
                log.Error("GetConcretActivationObject: Der angegebene Index ist größer als die Anzahl der aktivierten Lizenzen");
            }

            return oReturnValue;
        }

        /// <summary>
        /// Same as the string overload, except that any ID in the array matches, through LINQ's
        /// Contains over the array.
        /// </summary>
        public static ConcretActivation GetConcretActivationObject(string[] aProductIds)
        {
            if (ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Count > 0)
            {
                for (int i = 0; i < ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Count; i++)
                {
                    SignedActivationObject oSao = ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys[i];
                    ConcretActivation oReturnValue;

                    if (Tools.SignServices.GetConcretActivation(oSao, out oReturnValue))
                    {
                        if (aProductIds.Contains(oReturnValue.ActivatedProductId))
                        {
                            return oReturnValue;
                        }
                    }
                }
            }
            else
            {
                log.Error("GetConcretActivationObject: Der angegebene Index ist größer als die Anzahl der aktivierten Lizenzen");
            }

            return null;
        }
        #endregion

        #region FreirufNummer-Lösch-Methoden
        /// <summary>
        /// Löscht eine ConcretActivation aus dem ConcretActivationsContainer. Anhand dieser Löschung verschwindet dann der
        /// eventuell zum gleichen Aktivierungsschlüssel verwendete Freiruf aus der Auswahl
        /// </summary>
        /// <param name="oConcretActivation"> oConcretActivation Objekt, was aus dem ConcretActivationsContainer gelöscht werden soll </param>
        /// <returns>Liefert True zurück, wenn die ConcretActivation gefunden wurde, andernfalls False</returns>
        public static bool RemoveConcretActivation(ConcretActivation oConcretActivation)
        {
            // A null argument returns false without searching.
            if (oConcretActivation != null)
            {
                // Nullable so that "not found" can be told apart from index 0.
                int? iIndexToRemove = null;

                // Alle ConcretActivations aus dem ActivationContainer durchsuchen und auf Gleichheit prüfen
                for (int i = 0; i < ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.Count; i++)
                {
                    // Goes through the index overload, so each entry is unwrapped again and
                    // entries that fail to unwrap are skipped.
                    ConcretActivation oActivation = GetConcretActivationObject(i);

                    if (oActivation != null)
                    {
                        // Every listed field must match, including ActivationCode, which
                        // ConcretActivationsEqualsComparer does not compare. Only the first match
                        // is removed.
                        if (String.Equals(oActivation.ActivatedProductId, oConcretActivation.ActivatedProductId) &&
                            String.Equals(oActivation.ActivationCode, oConcretActivation.ActivationCode) &&
                            String.Equals(oActivation.Exponent, oConcretActivation.Exponent) &&
                            String.Equals(oActivation.Private, oConcretActivation.Private) &&
                            String.Equals(oActivation.Public, oConcretActivation.Public) &&
                            Object.Equals(oActivation.Secret, oConcretActivation.Secret) &&
                            DateTime.Equals(oActivation.ValidUntilDate, oConcretActivation.ValidUntilDate))
                        {
                            iIndexToRemove = i;
                            break;
                        }
                    }
                }

                // Falls die ConcretActivation gefunden wurde, wird diese aus der Container gelöscht
                if (iIndexToRemove.HasValue)
                {
                    // Only the in-memory ActivatedKeys list changes; nothing is saved in this
                    // method.
                    ClientActivationContainer.Instance.ActivationContainer.ActivatedKeys.RemoveAt(iIndexToRemove.Value);
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Vergleich von Aktivierungen
        /// <summary>
        /// Equality used by the duplicate check in DoActivateCodeOnline. Two wrappers are equal
        /// when both are null, when both inner activations are null, or when key fields, Secret,
        /// validity date and product ID all agree; ActivationCode is not part of it.
        /// </summary>
        public class ConcretActivationsEqualsComparer : IEqualityComparer<SignedConcretActivation>
        {
            public bool Equals(SignedConcretActivation oA, SignedConcretActivation oB)
            {
                if (oA == null && oB == null) return true;
                else if (oA == null && oB != null) return false;
                else if (oA != null && oB == null) return false;

                ConcretActivation oAct = oA.ConcretActivation;
                ConcretActivation oBct = oB.ConcretActivation;

                // A wrapper without an inner activation equals only another wrapper without one.
                if (oAct == null && oBct == null) return true;
                else if (oAct == null && oBct != null) return false;
                else if (oAct != null && oBct == null) return false;
                return (oAct.Public == oBct.Public &&
                        oAct.Exponent == oBct.Exponent &&
                        oAct.Private == oBct.Private &&
                        oAct.Secret == oBct.Secret &&
                        oAct.ValidUntilDate == oBct.ValidUntilDate &&
                        oAct.ActivatedProductId == oBct.ActivatedProductId);
            }

            /// <summary>
            /// The hash joins Public, Exponent, Private, Secret and ActivatedProductId into one
            /// string and hashes it. ValidUntilDate is left out, and equal objects still get equal
            /// hashes because every field used here is also compared in Equals. A null wrapper or
            /// inner activation hashes to 0.
            /// </summary>
            public int GetHashCode(SignedConcretActivation obj)
            {
                if (obj != null && obj.ConcretActivation != null)
                {
                    ConcretActivation oAct = obj.ConcretActivation;
                    return string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}",
                                                        oAct.Public,
                                                        oAct.Exponent,
                                                        oAct.Private,
                                                        oAct.Secret,
                                                        oAct.ActivatedProductId).GetHashCode();
                }
                return 0;
            }
        }

        #endregion
        #endregion
    } // class ActivationBL
} // namespace
