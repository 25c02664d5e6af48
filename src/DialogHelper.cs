/*
 * Keeps one ColorDialog each for pen, brush and background for the life of the process, so each
 * dialog remembers its last colour and its custom colours between openings. The custom-colour
 * properties let the main form load and save those lists. The about and activation forms are built
 * anew on every use, while the help window is reused until it is disposed. The colour Show methods
 * return null unless the user confirms with OK.
 */
using System.Drawing;
using System.Windows.Forms;

using Ixronex.Common.Licensing;
using Ixronex.Common.Help;

namespace Ixronex.ColorHelper {
    internal static class DialogHelper {
        public static int[] PenCustomColors {
            get {
                return PenColorDialog.CustomColors;
            }
            set {
                PenColorDialog.CustomColors = value;
            }
        }

        public static int[] BrushCustomColors {
            get {
                return BrushColorDialog.CustomColors;
            }
            set {
                BrushColorDialog.CustomColors = value;
            }
        }

        public static int[] BackgroundCustomColors {
            get {
                return BackgroundColorDialog.CustomColors;
            }
            set {
                BackgroundColorDialog.CustomColors = value;
            }
        }

        /// <summary>
        /// A new form is built on each read, so two reads give two separate forms.
        /// </summary>
        private static Ixronex.Common.Licensing.AboutForm AboutForm {
            get {
                return new AboutForm(LicenseSettings.License, LicenseSettings.InstallDate, LicenseSettings.DaysInTrial, Settings.RegistrationUrl, Settings.SupportMail, false, false);
            }
        }

        private static ActivationForm ActivationForm {
            get {
                return new ActivationForm(Settings.RegistrationUrl, Settings.SupportMail);
            }
        }

        /// <summary>
        /// A new help form is created only when none exists or the last one was disposed, for
        /// example by being closed. The help stream is opened once for each new form.
        /// </summary>
        private static Ixronex.Common.Help.HelpForm HelpForm {
            get {
                if (_helpForm == null || _helpForm.IsDisposed) {
                    _helpForm = new HelpForm(false);
                    _helpForm.OpenStream(Settings.ColorHelperHelpFile);
                    _helpForm.Text = Settings.ApplicationName + " Help";
                }

                return _helpForm;
            }
        }

        /// <summary>
        /// The dialog is created on first use and then kept, so the colour and custom colours set
        /// on it survive between calls. The brush and background dialogs below follow the same
        /// pattern.
        /// </summary>
        private static System.Windows.Forms.ColorDialog PenColorDialog {
            get {
                if (_penColorDialog == null) {
                    _penColorDialog = new System.Windows.Forms.ColorDialog();
                }

                return _penColorDialog;
            }
        }

        private static System.Windows.Forms.ColorDialog BrushColorDialog {
            get {
                if (_brushColorDialog == null) {
                    _brushColorDialog = new System.Windows.Forms.ColorDialog();
                }

                return _brushColorDialog;
            }
        }

        private static System.Windows.Forms.ColorDialog BackgroundColorDialog {
            get {
                if (_backgroundColorDialog == null) {
                    _backgroundColorDialog = new System.Windows.Forms.ColorDialog();
                }

                return _backgroundColorDialog;
            }
        }

        public static void ShowAboutForm() {
            AboutForm.ShowDialog();
        }

        /// <summary>
        /// Show keeps the help window modeless, and Focus brings an already open window forward.
        /// Both reads of HelpForm yield the same instance, because the first read creates it if
        /// needed.
        /// </summary>
        public static void ShowHelpForm() {
            HelpForm.Show();
            HelpForm.Focus();
        }

        public static DialogResult ShowActivationForm() {
            return ActivationForm.ShowDialog();
        }

        /// <summary>
        /// Cancel, or any result other than OK, returns null, so the caller keeps its colour. On
        /// OK, the dialog also keeps the picked colour for its next opening.
        /// </summary>
        public static Color? ShowPenColorDialog() {
            DialogResult result = PenColorDialog.ShowDialog();
            if (result != DialogResult.OK) {
                return null;
            }
            return PenColorDialog.Color;
        }

        public static Color? ShowBrushColorDialog() {
            DialogResult result = BrushColorDialog.ShowDialog();
            if (result != DialogResult.OK) {
                return null;
            }
            return BrushColorDialog.Color;
        }

        public static Color? ShowBackgroundColorDialog() {
            DialogResult result = BackgroundColorDialog.ShowDialog();
            if (result != DialogResult.OK) {
                return null;
            }
            return BackgroundColorDialog.Color;
        }

        /// <summary>
        /// Presets the colour the pen dialog opens with next time.
        /// </summary>
        public static void SetPenColor(Color color) {
            PenColorDialog.Color = color;
        }

        public static void SetBrushColor(Color color) {
            BrushColorDialog.Color = color;
        }

        public static void SetBackgroundColor(Color color) {
            BackgroundColorDialog.Color = color;
        }

        private static Ixronex.Common.Help.HelpForm _helpForm;

        private static System.Windows.Forms.ColorDialog _penColorDialog;
        private static System.Windows.Forms.ColorDialog _brushColorDialog;
        private static System.Windows.Forms.ColorDialog _backgroundColorDialog;
    }
}
