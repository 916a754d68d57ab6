/*
 * Lets the activation logic reach the server and show its dialogs without depending on a concrete
 * UI. Online calls return an ActivationResult. Dialog calls return the ActivationDialogAction the
 * user chose and pass the entered values back through ref and out parameters.
 */
using System.Collections.Generic;
using Talsara.Activation.Client.Data;
namespace Talsara.Activation.Client.Interfaces
{
    public interface IClientActivationFactory
    {
        #region IMethods

        ActivationTransfer.ActivationResult DoActivateCodeOnline(string strCode, List<string> oProductIds);

        ActivationTransfer.ActivationResult DoRequestReactivation(ActivationTransfer.ReactivationRequest oReactivationRequest);

        ActivationTransfer.ActivationResult DoReactivateCode(string strData);

        ActivationDialogAction DoDisplayOfflineActivationDlg(string strData);

        /// <summary>
        /// strCode goes in as the current value and comes back as whatever the user entered.
        /// </summary>
        ActivationDialogAction DoDisplayEmailActivationDlg(ref string strCode);

        ActivationDialogAction DoDisplayTooMuchActivationsEmailDlg(string strErrorMessage, ref string strEmail, ref string strEmailRepeat);

        ActivationDialogAction DoDisplayTooMuchActivationsAdressDlg(string strErrorMessage, ref string strFirstname, ref string strLastname, ref string strStreet, ref string strHouseNumber, ref string strPLZ, ref string strCity, ref string strEmail, ref string strPhone, ref string strCustomerNumber);

        /// <summary>
        /// Both out values must be assigned by the implementation, even when the dialog is
        /// cancelled.
        /// </summary>
        ActivationDialogAction DoDisplayReactivationCodeDlg(out bool bNoDisplayAgain, out string strData);

        ActivationDialogAction DoDisplayCodeActivationDlg(ref string strKey);

        void DoDisplayMessageBox(string strMessage, string strTitle, ActivationMessageIcon oIcon);

        #endregion IMethods
    }
}
