// Stands in for the maker's library Ixronex.Common, which cannot be had: the dialog that takes a licence code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.Common.Licensing {
    /// <summary>
    /// Asks for a licence code. OK keeps a valid code and closes; a refused code is reported in the dialog.
    /// </summary>
    public class ActivationForm : BaseDialogForm {
        public ActivationForm(string registrationUrl, string supportMail) {
            Text = "Activate " + ApplicationName;
            SetUp(460, 250);
            AddLabel("Enter your license code:", 40, 1);
            _codeBox = new TextBox { Bounds = new Rectangle(ContentLeft, 60, 360, 20) };
            Controls.Add(_codeBox);
            _messageLabel = AddLabel("", 88, 1);
            _messageLabel.ForeColor = Color.Red;
            AddLabel("Buy a license at: " + registrationUrl, 116, 2);
            AddLabel("Support: " + supportMail, 156, 1);
            Button ok = AddButton("OK", 1, DialogResult.None);
            ok.Click += new EventHandler(Ok_Click);
            AcceptButton = ok;
            CancelButton = AddButton("Cancel", 0, DialogResult.Cancel);
            ActiveControl = _codeBox;
        }

        private void Ok_Click(object sender, EventArgs e) {
            string code = _codeBox.Text.Trim();
            if (LicenseSettings.IsCodeValid(code)) {
                LicenseSettings.SetLicense(code);
                DialogResult = DialogResult.OK;
            }
            else {
                _messageLabel.Text = "This license code was refused.";
            }
        }

        private TextBox _codeBox;
        private Label _messageLabel;
    }
}
