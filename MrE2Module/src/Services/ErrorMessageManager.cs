/*
 * Shows modal Windows Forms message boxes for errors and for warnings the user may confirm or
 * cancel.
 */
using System.Windows.Forms;

namespace MrE2Module.Services
{
    public class ErrorMessageManager : IErrorMessageManager
    {
        public void ShowErrorMessageBox(string errorMessage, string caption)
        {
            MessageBox.Show(errorMessage, caption,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public bool ShowWarningMessageBox(string warningMessage, string caption)
        {
            var result = MessageBox.Show(warningMessage,
                caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            // Only the OK button returns true; Cancel or closing the box returns false.
            return result == DialogResult.OK;
        }
    }
}
