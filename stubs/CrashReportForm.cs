// Stands in for the maker's library Ixronex.Common, which cannot be had: the crash report dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixronex.Common {
    /// <summary>
    /// Shows an unexpected exception's message and stack trace.
    /// </summary>
    public class CrashReportForm : BaseDialogForm {
        public CrashReportForm(Exception exception) {
            SetUp(560, 360);
            AddLabel("The program has stopped because of an unexpected error:", 40, 1);
            Controls.Add(new TextBox {
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
                Text = exception.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n"), Bounds = new Rectangle(ContentLeft, 62, 460, 248)
            });
            Button close = AddButton("Close", 0, DialogResult.OK);
            AcceptButton = CancelButton = close;
            ActiveControl = close;
        }

        /// <summary>
        /// Shows the report modally. Under Mono a failed Application.Run leaves a message that
        /// ends the next modal loop at once; DoEvents takes it up first.
        /// </summary>
        public static void Show(Exception exception) {
            Application.DoEvents();
            using (CrashReportForm form = new CrashReportForm(exception)) {
                form.ShowDialog();
            }
        }
    }
}
