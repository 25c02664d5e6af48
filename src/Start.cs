/*
 * Installs a UI-thread exception handler and gives the shared dialog base class the application
 * name, icon and image. It then sets the trial length and product key and runs the main window. An
 * exception thrown during setup or escaping the message loop is shown in a crash report, and Main
 * returns 1.
 */
using System.Windows.Forms;

using Ixronex.Common;
using Ixronex.Common.Licensing;

namespace Ixronex.ColorHelper {
    class Start {
        /// <summary>
        /// The Windows Forms dialogs and the clipboard calls in the main window need a
        /// single-threaded apartment.
        /// </summary>
        [System.STAThread]
        static int Main() {
            int returnValue = 0;
            try {
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                Application.EnableVisualStyles();

                BaseDialogForm.ApplicationName = Settings.ApplicationName;
                BaseDialogForm.ApplicationIcon = Settings.ColorHelperIcon;
                BaseDialogForm.ApplicationImage = Settings.ColorHelperImage;

                LicenseSettings.DaysInTrial = 30;
                LicenseSettings.ProductKey = Settings.ProductKey;

                MainForm mainForm = new MainForm();
                Application.Run(mainForm);
                // Set to 1 by Application_ThreadException.
                returnValue = System.Environment.ExitCode;
            }
            catch (System.Exception exception) {
                CrashReportForm.Show(exception);
                returnValue = 1;
            }
            return returnValue;
        }

        /// <summary>
        /// Reports the exception, sets exit code 1 for Main to return, and ends the message loop.
        /// </summary>
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
            CrashReportForm.Show(e.Exception);
            System.Environment.ExitCode = 1;
            Application.Exit();
        }
    }
}
