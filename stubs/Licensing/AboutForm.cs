// Stands in for the maker's library Ixronex.Common, which cannot be had: the About dialog.
using System;
using System.Windows.Forms;

namespace Ixronex.Common.Licensing {
    /// <summary>
    /// Shows the application's name, its licence or trial state, and where to buy and get support.
    /// </summary>
    public class AboutForm : BaseDialogForm {
        /// <summary>
        /// The two flags are kept for the callers and have no meaning here.
        /// </summary>
        public AboutForm(License license, DateTime installDate, int daysInTrial, string registrationUrl, string supportMail, bool flag1, bool flag2) {
            Text = "About " + ApplicationName;
            SetUp(460, 200);
            int daysLeft = LicenseSettings.TrialDaysLeft(installDate, daysInTrial);
            string state = daysLeft > 0 ? "Trial version, days left: " + daysLeft + "." : "The trial period has expired.";
            if (license != null && LicenseSettings.IsCodeValid(license.Code)) {
                state = "Licensed, license code " + license.Code + ".";
            }
            AddLabel(state, 40, 1);
            AddLabel("Buy a license at: " + registrationUrl, 68, 2);
            AddLabel("Support: " + supportMail, 108, 1);
            AcceptButton = CancelButton = AddButton("OK", 0, DialogResult.OK);
        }
    }
}
