/*
 * Wraps MessageBox.Show with fixed buttons, icons and captions. Captions are always looked up in
 * the resources. ShowMessage and ShowConfirmYesNoCancelBox treat their argument as a resource key.
 * ShowErrorMessage, ShowConfirmBox and ShowWarningBox show their argument exactly as given.
 */
using System.Windows.Forms;

namespace ExcelDesigner.From.Common
{
    public class CMessageBox
    {
        /// <summary>
        /// ShowInformation
        /// </summary>
        /// <param name="message">Message</param>
        public static void ShowMessage(string message)
        {
            // The argument here is a resource key, not display text; the lookup returns null for
            // an unknown key.
            MessageBox.Show(CommonFunction.GetLocalString(message),
                CommonFunction.GetLocalString("MSG_Information"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Shows the text exactly as passed, without looking it up; the caption is the same
        /// information title that ShowMessage uses.
        /// </summary>
        public static void ShowErrorMessage(string message)
        {
            MessageBox.Show(message,
                CommonFunction.GetLocalString("MSG_Information"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// ShowConfirm
        /// </summary>
        /// <param name="message">Message</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowConfirmBox(string message)
        {
           // Returns DialogResult.Yes or No; the message is shown as given.
           return MessageBox.Show(message,
                CommonFunction.GetLocalString("MSG_Confirm"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
        }

        /// <summary>
        /// ShowConfirm
        /// </summary>
        /// <param name="message">Message</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowConfirmYesNoCancelBox(string message)
        {
            // The argument is a resource key here; the result can also be Cancel, which is also
            // what closing the box returns.
            return MessageBox.Show(CommonFunction.GetLocalString(message),
                 CommonFunction.GetLocalString("MSG_Confirm"),
                 MessageBoxButtons.YesNoCancel,
                 MessageBoxIcon.Question);
        }

        /// <summary>
        /// ShowWarningBox
        /// </summary>
        /// <param name="message">Message</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowWarningBox(string message)
        {
            return MessageBox.Show(message,
                CommonFunction.GetLocalString("MSG_Warning"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }
    }
}
