/*
 * Tests the activation client at its public entry points, with a HostActivationFactory standing in
 * for the hosting program. The business layer calls back into that factory for each dialog and
 * message box, and the factory passes server calls on to ActivationServerCommunicater. Every
 * dialog answer is scripted in advance: email codes come from a queue and every other dialog
 * closes. Each message box shown is recorded with its icon, so a test can assert the exact texts.
 * Helpers build codes and server replies by binary-serializing objects, which reaches the parsing
 * paths for a wrong form, a wrong object type and a failed signature without a server.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using ActivationTransfer;
using ActivationTransfer.Errors;
using Talsara.Activation.Client.BL;
using Talsara.Activation.Client.Data;
using Talsara.Activation.Client.Interfaces;
using Talsara.Activation.Client.Tools;
using Xunit;

namespace Lift.Tests
{
    public class ActivationTests
    {
        /// <summary>
        /// Plays the hosting program: answers the dialogs with the codes given, passes server calls on.
        /// </summary>
        private class HostActivationFactory : IClientActivationFactory
        {
            /// <summary>
            /// Email codes handed out one per email dialog, in queue order; once the queue is empty
            /// the dialog answers Close, which ends a test after its scripted codes are used.
            /// </summary>
            public readonly Queue<string> Codes = new Queue<string>();
            /// <summary>
            /// Holds the text of every message box, plus the marker "code dialog" whenever the code
            /// activation dialog opens, so asserting the whole list also shows whether that dialog
            /// opened.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Icons in the same order as the message boxes; the code dialog adds no icon, so this
            /// list can be shorter than Messages.
            /// </summary>
            public readonly List<ActivationMessageIcon> Icons = new List<ActivationMessageIcon>();

            public ActivationResult DoActivateCodeOnline(string strCode, List<string> oProductIds)
            {
                // The hardware is read from the ClientActivationContainer singleton, so this call
                // sees whatever that shared state holds when the business layer reaches it.
                return ActivationServerCommunicater.ActivateCode(new ActivationObject(oProductIds, strCode, ClientActivationContainer.Instance.CurrentHardware));
            }

            public ActivationResult DoRequestReactivation(ReactivationRequest oReactivationRequest)
            {
                // Picks the server call by the runtime type of the request: an advanced request
                // has its own call.
                AdvancedReactivationRequest oAdvanced = oReactivationRequest as AdvancedReactivationRequest;
                return oAdvanced != null ? ActivationServerCommunicater.RequestAdvancedReactivation(oAdvanced)
                                         : ActivationServerCommunicater.RequestReactivation(oReactivationRequest);
            }

            public ActivationResult DoReactivateCode(string strData)
            {
                return ActivationServerCommunicater.ReactivateCode(strData);
            }

            public ActivationDialogAction DoDisplayOfflineActivationDlg(string strData) { return ActivationDialogAction.Close; }

            public ActivationDialogAction DoDisplayEmailActivationDlg(ref string strCode)
            {
                // With an empty queue the dialog closes, so a test never gets more codes than it
                // enqueued.
                if (Codes.Count == 0) return ActivationDialogAction.Close;
                strCode = Codes.Dequeue();
                return ActivationDialogAction.ActivateCode;
            }

            public ActivationDialogAction DoDisplayTooMuchActivationsEmailDlg(string strErrorMessage, ref string strEmail, ref string strEmailRepeat) { return ActivationDialogAction.Close; }

            public ActivationDialogAction DoDisplayTooMuchActivationsAdressDlg(string strErrorMessage, ref string strFirstname, ref string strLastname, ref string strStreet, ref string strHouseNumber, ref string strPLZ, ref string strCity, ref string strEmail, ref string strPhone, ref string strCustomerNumber) { return ActivationDialogAction.Close; }

            public ActivationDialogAction DoDisplayReactivationCodeDlg(out bool bNoDisplayAgain, out string strData)
            {
                bNoDisplayAgain = false;
                strData = null;
                return ActivationDialogAction.Close;
            }

            public ActivationDialogAction DoDisplayCodeActivationDlg(ref string strKey)
            {
                Messages.Add("code dialog");
                return ActivationDialogAction.Close;
            }

            public void DoDisplayMessageBox(string strMessage, string strTitle, ActivationMessageIcon oIcon)
            {
                Messages.Add(strMessage);
                Icons.Add(oIcon);
            }
        }

        private static readonly List<string> s_aProductIds = new List<string> { "LIFT" };

        private static HardwareInformation Hardware()
        {
            return new HardwareInformation(new Collection<string> { "00-11-22-33-44-55" }, "Board", "CPU");
        }

        /// <summary>
        /// Serializes an object with BinaryFormatter; the tests use these bytes as a forged
        /// activation code or server reply.
        /// </summary>
        private static byte[] Binary(object oObject)
        {
            using (MemoryStream oStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(oStream, oObject);
                return oStream.ToArray();
            }
        }

        /// <summary>
        /// A signed object with a four-byte payload and a 256-byte signature; the tests that use it
        /// expect it to be refused.
        /// </summary>
        private static SignedActivationObject Unverified()
        {
            return new SignedActivationObject { Object = new byte[] { 1, 2, 3, 4 }, Signature = Convert.ToBase64String(new byte[256]) };
        }

        [Fact]
        public void InitApplicationWithHostFactoryEndsRefused()
        {
            HostActivationFactory oHost = new HostActivationFactory();

            // The start is refused with exactly one error message; because Messages would also
            // hold "code dialog", the exact list also shows that no code dialog opened.
            Assert.False(ActivationBL.InitApplication("LIFT", oHost));
            Assert.Equal(new[] { "Notwendigen Daten zum Starten des Programms konnten nicht ermittelt werden. Das Programm kann nicht gestartet werden." }, oHost.Messages);
            Assert.Equal(ActivationMessageIcon.Error, Assert.Single(oHost.Icons));
        }

        [Theory]
        [InlineData("wrong form", "Der eingegebene Schlüssel ist ungültig. Bitte geben Sie einen gültigen Code für die Schlüsselaktivierung ein.")]
        [InlineData("other object", "Der eingegebene Schlüssel ist ungültig. Bitte geben Sie einen gültigen Schlüssel für die Schlüsselaktivierung ein.")]
        [InlineData("unverified signature", "Der eingegebene Schlüssel ist ungültig. Bitte geben Sie einen gültigen Code für die Schlüsselaktivierung ein.")]
        public void EmailCodeIsRefused(string strKind, string strExpected)
        {
            string strCode = "XY-123-Z";
            // "wrong form" keeps the plain code text. The other kinds serialize an object and
            // write its bytes as hex, two uppercase digits per byte, with CRLF after every 25
            // bytes. Example: 30 bytes give 50 hex digits, a line break, then 10 digits.
            if (strKind != "wrong form")
            {
                // A HardwareInformation is a readable object of the wrong type, while the
                // unverified signed object has the expected type; the expected texts show that
                // only the wrong type gets the second wording.
                byte[] aBytes = Binary(strKind == "other object" ? (object)Hardware() : Unverified());
                StringBuilder oHex = new StringBuilder();
                for (int i = 0; i < aBytes.Length; i++)
                {
                    oHex.Append(aBytes[i].ToString("X2"));
                    if ((i + 1) % 25 == 0) oHex.Append("\r\n");
                }
                strCode = oHex.ToString();
            }
            HostActivationFactory oHost = new HostActivationFactory();
            // One code is queued; if the email dialog opens again, the empty queue closes it and
            // the call ends with NoActivation.
            oHost.Codes.Enqueue(strCode);

            Assert.Equal(ProcessResult.NoActivation, ActivationBL.DoActivateCodePerMail(s_aProductIds, oHost));
            Assert.Equal(new[] { strExpected }, oHost.Messages);
            Assert.Equal(ActivationMessageIcon.Error, Assert.Single(oHost.Icons));
        }

        [Fact]
        public void StoredSignedObjectThatDoesNotVerifyIsRefused()
        {
            ConcretActivation oConcret;
            // Besides returning false, the refusal leaves the out value null, so no activation
            // comes back with it.
            Assert.False(SignServices.GetConcretActivation(Unverified(), out oConcret));
            Assert.Null(oConcret);
        }

        [Theory]
        [InlineData("activate")]
        [InlineData("reactivation")]
        public void ServerRequestIsRefusedBeforeItLeavesWithoutServerKeys(string strRequest)
        {
            // Both requests must come back as failed results carrying the client-side error type
            // and no activation.
            ActivationResult oResult = strRequest == "activate"
                ? ActivationServerCommunicater.ActivateCode(new ActivationObject(s_aProductIds, "CODE", Hardware()))
                : ActivationServerCommunicater.RequestReactivation(new ReactivationRequest(s_aProductIds, "CODE", Hardware(), "a@b.de"));

            Assert.True(oResult.IsFailed);
            Assert.Equal(ErrorType.ACTIVATION_ERROR_form_client_activation, oResult.Error.ErrorType);
            Assert.Null(oResult.Activation);
        }

        [Theory]
        [InlineData("not base64", ErrorType.ParseError)]
        [InlineData("other object", ErrorType.ParseError)]
        [InlineData("failed result", ErrorType.SourceCountExceeded)]
        public void ServerReplyIsRead(string strKind, ErrorType oExpected)
        {
            // Three replies: text with '#', which Base64 decoding rejects; Base64 of a serialized
            // object of the wrong type; and Base64 of a serialized failed ActivationResult.
            string strReply = strKind == "not base64" ? "#no reply#"
                : Convert.ToBase64String(Binary(strKind == "other object" ? (object)Hardware()
                                                : new ActivationResult(new ActivationError(ErrorType.SourceCountExceeded, "Zu viele Aktivierungen."))));

            ActivationResult oResult = HelperServices.GetActivationResultFromString(strReply);

            // The first two fail as ParseError, while a well-formed failed result comes back with
            // its own error type, SourceCountExceeded, instead of a parse error.
            Assert.True(oResult.IsFailed);
            Assert.Equal(oExpected, oResult.Error.ErrorType);
        }
    }
}
